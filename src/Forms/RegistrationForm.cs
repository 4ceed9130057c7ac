/*
 * Builds a shared registration dialog: a patient info line, four drop-downs, three flag checkboxes
 * and a read-only diagnosis grid. Each drop-down is made by Lookup, which adds a label and combo
 * to the two-column field panel and, when a row is picked, writes that row's code (and for
 * disease, its name) into a public string field. Callers read those fields and the flag properties
 * after the dialog returns OK.
 */
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using PTControl;
using DordaVik.Business;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 门诊、住院登记界面共用部分：患者信息、险种、医疗类别、结算方式、病种、标志、诊断
    /// </summary>
    public class RegistrationForm : Form
    {
        public DBLookupCombox dblkcbxInsuranceType, dblkcbxMedicalType, dblkcbxSettelmentWay, dblkcbxDisease;
        public CheckBox Chk_TraumaFlag = new CheckBox { Text = "外伤", AutoSize = true }, Chk_RelTtpFlag = new CheckBox { Text = "涉及第三方", AutoSize = true };
        public CheckBox chkAcctUsed = new CheckBox { Text = "使用个人账户", Checked = true, AutoSize = true };
        /// <summary>
        /// These start empty and are set only by the Lookup callbacks, so they stay empty until the
        /// user picks a row in the matching drop-down.
        /// </summary>
        public string insuType = "", med_type = "", psn_setlway = "", diseCodg = "", diseName = "";
        protected Label lblBaseInfo = new Label { Dock = DockStyle.Top, Height = 30 };
        protected TableLayoutPanel pnlFields = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
        DataGridView dgvDiagnose = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        GridViewSetterBase setter = new GridViewSetterBase();

        public RegistrationForm()
        {
            Width = 680;
            Height = 560;
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            pnlBottom.Controls.AddRange(new Control[] { btnCancel, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Controls later in this list are docked first, so the label sits at the very top, the
            // field panel below it, the buttons at the bottom, and the grid, added first, fills
            // what is left.
            Controls.AddRange(new Control[] { dgvDiagnose, pnlBottom, pnlFields, lblBaseInfo });

            // Rows appear in the two-column panel in call order, since each Lookup adds its label
            // then its combo; the flag row added below comes last.
            dblkcbxInsuranceType = Lookup("险种类型", Dictionary("insutype"), r => insuType = r["Code"].ToString());
            dblkcbxMedicalType = Lookup("医疗类别", Dictionary("med_type"), r => med_type = r["Code"].ToString());
            dblkcbxSettelmentWay = Lookup("结算方式", Dictionary("psn_setlway"), r => psn_setlway = r["Code"].ToString());
            dblkcbxDisease = Lookup("病种", setter.GetDBLKComboxTable("SELECT Code, Name, Code AS SearchCode FROM HB_MedInsuDirectory WHERE UseFlag='1' AND HisType=7"),
                r => { diseCodg = r["Code"].ToString(); diseName = r["Name"].ToString(); });
            FlowLayoutPanel flags = new FlowLayoutPanel { AutoSize = true };
            flags.Controls.AddRange(new Control[] { Chk_TraumaFlag, Chk_RelTtpFlag, chkAcctUsed });
            pnlFields.Controls.Add(new Label { Text = "标志", AutoSize = true });
            pnlFields.Controls.Add(flags);
        }

        /// <summary>
        /// Maps the checkbox to a "1"/"0" flag; any value set other than "1", including null,
        /// unchecks it.
        /// </summary>
        public string traumaFlag
        {
            get { return Chk_TraumaFlag.Checked ? "1" : "0"; }
            set { Chk_TraumaFlag.Checked = value == "1"; }
        }

        public string relTtpFlag
        {
            get { return Chk_RelTtpFlag.Checked ? "1" : "0"; }
            set { Chk_RelTtpFlag.Checked = value == "1"; }
        }

        public string personAccountUsedFlag
        {
            get { return chkAcctUsed.Checked ? "1" : "0"; }
        }

        public DataTable DtDiagnose
        {
            get { return (DataTable)dgvDiagnose.DataSource; }
            set { dgvDiagnose.DataSource = value; }
        }

        /// <summary>
        /// getDestValue returns an empty string for missing paths, so absent patient data leaves a
        /// blank after a caption rather than failing.
        /// </summary>
        public void initBaseInfo(JObject patInfo)
        {
            lblBaseInfo.Text = "姓名：" + JsonHelper.getDestValue(patInfo, "output.baseinfo.psn_name")
                + "  证件号码：" + JsonHelper.getDestValue(patInfo, "output.baseinfo.certno")
                + "  险种：" + JsonHelper.getDestValue(patInfo, "selectedInsuInfo.insutype")
                + "  参保地：" + JsonHelper.getDestValue(patInfo, "selectedInsuInfo.insuplc_admdvs");
        }

        /// <summary>
        /// 医保平台字典（code、name），SearchCode 供下拉查找
        /// </summary>
        protected static DataTable Dictionary(string dicType)
        {
            JObject rtn = new InsuServices().getSpecDictionary(Global.inf.interfaceDr.ToString(), dicType);
            DataTable dt = (DataTable)JArray.Parse(JsonHelper.getDestValue(rtn, "result.data")).ToObject(typeof(DataTable));
            // Adds an expression column copying code, so dictionary tables carry the same
            // SearchCode column that the disease query gets from Code AS SearchCode.
            dt.Columns.Add("SearchCode", typeof(string), "code");
            return dt;
        }

        /// <summary>
        /// 加一行“标签+下拉”，选中后回调该行
        /// </summary>
        protected DBLookupCombox Lookup(string label, DataTable dt, System.Action<DataRow> chosen)
        {
            DBLookupCombox cbx = new DBLookupCombox { Width = 400, Height = 24 };
            setter.SetDBLKCombox(ref cbx, dt);
            // The event's Value is cast to a grid row whose bound item is a DataRowView; its
            // underlying DataRow is what the callback receives.
            cbx.AfterSelector += (s, e) => chosen(((DataRowView)((DataGridViewRow)e.Value).DataBoundItem).Row);
            pnlFields.Controls.Add(new Label { Text = label, AutoSize = true });
            pnlFields.Controls.Add(cbx);
            return cbx;
        }
    }
}
