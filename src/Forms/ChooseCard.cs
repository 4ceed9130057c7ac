/*
 * Builds a dialog where the user picks a visit credential type, ID number, certificate type, card
 * generation and business code. The result is read back through the properties after the OK or
 * Cancel button closes the dialog. Each credential type's code is kept in its radio button's Tag,
 * and the certificate types are loaded from a dictionary keyed by the current interface.
 */
using System.Linq;
using System.Windows.Forms;
using Sunny.UI;
using DordaVik.FormSetter;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 选择就诊凭证：01电子凭证 02身份证 03社保卡 04其他证件 05刷脸
    /// </summary>
    public class ChooseCard : Form
    {
        public TextBox tbID = new TextBox { Width = 260 };
        public ComboBox cbCardLevel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public UIComboBox cbPsnCertType = new UIComboBox { Width = 260, Height = 24 };
        public ComboBox cbBusinessType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        public CheckBox chkYDSBK = new CheckBox { Text = "异地社保卡", AutoSize = true };
        public RadioButton[] rbCardType;
        ComboxSetter setter = new ComboxSetter();

        public ChooseCard()
        {
            Text = "选择就诊凭证";
            Width = 420;
            Height = 330;
            // Tag is "0" plus the one-based index, so index 0 gets "01" and index 4 gets "05".
            // cardType reads and matches these Tags.
            rbCardType = new[] { "电子凭证", "身份证", "社保卡", "其他证件", "刷脸" }
                .Select((t, i) => new RadioButton { Text = t, Tag = "0" + (i + 1), AutoSize = true }).ToArray();
            // Checking "03" up front means cardType's First always finds a checked button.
            rbCardType[2].Checked = true;
            cbCardLevel.Items.AddRange(new object[] { "第一代", "第二代", "第三代" });
            cbCardLevel.SelectedIndex = 2;
            cbBusinessType.Items.AddRange(new object[] { "01101 挂号", "01103 入院登记", "01301 结算" });
            cbBusinessType.SelectedIndex = 0;
            setter.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "psn_cert_type", cbPsnCertType);

            FlowLayoutPanel types = new FlowLayoutPanel { AutoSize = true };
            types.Controls.AddRange(rbCardType);
            // Setting DialogResult makes either button close the dialog and report that result to
            // ShowDialog.
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            TableLayoutPanel pnl = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            // With two columns the table fills row by row, so each label sits beside the control
            // after it. The blank Label keeps the checkbox in the second column.
            pnl.Controls.AddRange(new Control[] {
                new Label { Text = "凭证类型", AutoSize = true }, types,
                new Label { Text = "证件号码", AutoSize = true }, tbID,
                new Label { Text = "证件类型", AutoSize = true }, cbPsnCertType,
                new Label { Text = "卡类别", AutoSize = true }, cbCardLevel,
                new Label { Text = "用码业务", AutoSize = true }, cbBusinessType,
                new Label(), chkYDSBK,
                btnOK, btnCancel });
            Controls.Add(pnl);
        }

        public string cardType
        {
            get { return (string)rbCardType.First(r => r.Checked).Tag; }
            // A value that matches no Tag makes First throw.
            set { rbCardType.First(r => (string)r.Tag == value).Checked = true; }
        }

        public string ID
        {
            get { return tbID.Text; }
        }

        /// <summary>
        /// 电子凭证用码业务类型
        /// </summary>
        public string businessType
        {
            // The first five characters hold the code, so "01103 入院登记" gives "01103".
            get { return cbBusinessType.Text.Substring(0, 5); }
        }

        public string psnCertType
        {
            // An empty selected code falls back to "01".
            get { string code = setter.getCbxSelectedValue(cbPsnCertType, "code"); return code == "" ? "01" : code; }
        }

        public bool bYDSBK
        {
            get { return chkYDSBK.Checked; }
        }
    }
}
