/*
 * A fee list page embedded in the audit window: a read-only grid below a button panel. The two
 * buttons are raised as events so the caller can fetch and upload fees.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business.Core.Forms
{
    /// <summary>
    /// 出院审核的费用明细页：获取费用、上传费用
    /// </summary>
    public class FeeDetail : Form
    {
        public DataGridView dgvFeeDetail = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        public Button btnGetFee = new Button { Text = "获取费用", Left = 10, Top = 8 }, btnUploadFee = new Button { Text = "上传费用", Left = 100, Top = 8 };

        public event EventHandler GetFeeClicked, UploadFeeClicked;

        public JArray jaFeeDetail
        {
            // The array is converted to a DataTable for the grid, and a null array clears the
            // grid.
            set { dgvFeeDetail.DataSource = value?.ToObject<DataTable>(); }
        }

        public FeeDetail()
        {
            Panel pnlTop = new Panel { Dock = DockStyle.Top, Height = 40 };
            pnlTop.Controls.AddRange(new Control[] { btnGetFee, btnUploadFee });
            Controls.Add(dgvFeeDetail);
            Controls.Add(pnlTop);
            btnGetFee.Click += (s, e) => GetFeeClicked?.Invoke(this, e);
            btnUploadFee.Click += (s, e) => UploadFeeClicked?.Invoke(this, e);
        }

        /// <summary>
        /// Only chains to the parameterless constructor.
        /// </summary>
        public FeeDetail(AuditForm auditForm) : this()
        {
        }
    }
}
