/*
 * Shows a settlement result for the caller to confirm: scalar properties of setlinfo become
 * name/value rows in the main grid, and the setldetail array is bound to a fixed-height grid at
 * the bottom. OK and Cancel only set the dialog result.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 结算信息展示：setlinfo 各项金额与 setldetail 基金支付明细，确定继续、取消放弃
    /// </summary>
    public class SettlementForm : Form
    {
        public DataGridView dgvSetlInfo = Grid(), dgvSetlDetail = Grid();

        public SettlementForm(JObject settlement)
        {
            Text = "结算信息";
            Width = 720;
            Height = 520;
            // A missing or non-object setlinfo gives an empty table instead of failing.
            JObject setlinfo = settlement["setlinfo"] as JObject ?? new JObject();
            DataTable dt = new DataTable();
            dt.Columns.Add("项目");
            dt.Columns.Add("值");
            // Only JValue properties are listed; nested objects or arrays inside setlinfo are
            // skipped.
            foreach (JProperty p in setlinfo.Properties().Where(p => p.Value is JValue))
                dt.Rows.Add(p.Name, p.Value.ToString());
            dgvSetlInfo.DataSource = dt;
            dgvSetlDetail.DataSource = settlement["setldetail"].ToObject<DataTable>();
            dgvSetlDetail.Dock = DockStyle.Bottom;
            dgvSetlDetail.Height = 160;
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            pnlBottom.Controls.AddRange(new Control[] { btnCancel, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // The bottom button panel is docked first, the detail grid above it, and the info grid
            // fills the rest.
            Controls.AddRange(new Control[] { dgvSetlInfo, dgvSetlDetail, pnlBottom });
        }

        static DataGridView Grid()
        {
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        }
    }
}
