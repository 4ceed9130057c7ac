/*
 * Shows the center's pre- and in-process analysis results in a grid. Pressing continue records
 * handling way 1 and the typed reason in Global.Set for the later feedback, while cancel leaves
 * both unchanged. JrID gives the selected row's jr_id.
 */
using System.Data;
using System.Windows.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 事前事中分析结果（中心返回 output.result），继续（处理方式 1，原因取自处理原因框）、取消终止
    /// </summary>
    public class PreAndInProcessAnalysisForm : Form
    {
        public DataGridView dgvResult = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        public TextBox txtReason = new TextBox { Width = 360 };

        public PreAndInProcessAnalysisForm(JObject centerReply)
        {
            Text = "事前事中分析提示";
            Width = 800;
            Height = 420;
            // Expects output.result in the reply; a reply without output throws here, before the
            // form is shown.
            dgvResult.DataSource = centerReply["output"]["result"].ToObject<DataTable>();
            Button btnOK = new Button { Text = "继续", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            // 3103 反馈的处理方式与原因
            btnOK.Click += (s, e) => { Global.Set.dspoWay = "1"; Global.Set.dspoWayRea = txtReason.Text; };
            FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            pnlBottom.Controls.AddRange(new Control[] { btnCancel, btnOK, txtReason, new Label { Text = "处理原因", AutoSize = true, Margin = new Padding(3, 8, 3, 0) } });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { dgvResult, pnlBottom });
        }

        /// <summary>
        /// 选中提示的违规标识 jr_id（反馈 3103 用）
        /// </summary>
        public string JrID
        {
            // Returns an empty string when no row is current.
            get { return dgvResult.CurrentRow == null ? "" : ((DataRowView)dgvResult.CurrentRow.DataBoundItem)["jr_id"].ToString(); }
        }
    }
}
