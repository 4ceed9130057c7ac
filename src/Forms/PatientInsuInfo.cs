using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Forms
{
    /// <summary>
    /// 患者参保信息（09010054 编码转换后的 baseinfo、insuinfo、idetinfo），选择本次使用的参保和身份信息
    /// </summary>
    public partial class PatientInsuInfo : Form
    {
        public Label lblBaseInfo = new Label { Dock = DockStyle.Top, Height = 30 };
        public DataGridView dgvInsuInfo = Grid(), dgvIdetInfo = Grid();
        public FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };

        public PatientInsuInfo(JObject convertedInfo)
        {
            Text = "参保信息";
            Width = 800;
            Height = 480;
            lblBaseInfo.Text = "姓名：" + JsonHelper.getDestValue(convertedInfo, "baseinfo.psn_name")
                + "  证件号码：" + JsonHelper.getDestValue(convertedInfo, "baseinfo.certno")
                + "  性别：" + JsonHelper.getDestValue(convertedInfo, "baseinfo.gend")
                + "  出生日期：" + JsonHelper.getDestValue(convertedInfo, "baseinfo.brdy");
            dgvInsuInfo.DataSource = convertedInfo["insuinfo"]?.ToObject<DataTable>();
            dgvIdetInfo.DataSource = convertedInfo["idetinfo"]?.ToObject<DataTable>();
            dgvIdetInfo.Dock = DockStyle.Bottom;
            dgvIdetInfo.Height = 120;
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            pnlBottom.Controls.AddRange(new Control[] { btnCancel, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { dgvInsuInfo, dgvIdetInfo, pnlBottom, lblBaseInfo });
        }

        /// <summary>
        /// 选中的参保信息行
        /// </summary>
        public int insuInfoIndex
        {
            get { return dgvInsuInfo.CurrentRow == null ? 0 : dgvInsuInfo.CurrentRow.Index; }
        }

        /// <summary>
        /// 选中的身份信息行
        /// </summary>
        public int idInfoIndex
        {
            get { return dgvIdetInfo.CurrentRow == null ? 0 : dgvIdetInfo.CurrentRow.Index; }
        }

        static DataGridView Grid()
        {
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        }
    }
}
