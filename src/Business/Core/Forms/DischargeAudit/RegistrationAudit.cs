/*
 * Shared layout and state for the admission and discharge registration audit pages. AddCombox
 * builds six lookup comboboxes in two columns of three. Each selection writes the chosen row's
 * Code, and for some boxes its Name, into a string property that the caller reads back. The caller
 * sets the Dt tables and then calls InitComboxDatasource to bind them. The two tri-state
 * checkboxes map to "1", "0" or an empty string. AdmissionRegistration hides the checkboxes and
 * adds an update button, while DischargeRegistration keeps the base layout.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PTControl;

namespace DordaVik.Business.Core.Forms.DischargeAudit
{
    /// <summary>
    /// 入院登记、出院登记审核页的共同部分：险种、医疗类别、结算方式、病种、手术、病种类型的选择，
    /// 个人账户与中途结算标志，诊断列表与保存
    /// </summary>
    public class RegistrationAudit : Form
    {
        public Panel panel1 = new Panel { Name = "panel1", Dock = DockStyle.Top, Height = 170 };
        public DBLookupCombox dblkcbxInsuranceType, dblkcbxMedicalType, dblkcbxSettelmentWay, dblkcbxDisease, dblkcbxOperation, dblkcbxDiseaseType;
        public CheckBox chkPersonAccountUsed = new CheckBox { Text = "使用个人账户", ThreeState = true, Left = 10, Top = 100, AutoSize = true },
            chkHalfwaySettlement = new CheckBox { Text = "中途结算", ThreeState = true, Left = 140, Top = 100, AutoSize = true };
        public Label lblHint = new Label { Text = "本页审核信息尚未保存，请核对后保存", ForeColor = Color.Red, Left = 280, Top = 104, AutoSize = true };
        public Button btnSave = new Button { Text = "保存", Left = 10, Top = 132 };
        /// <summary>
        /// Diagnoses are shown read-only and are bound through DtDiagnose.
        /// </summary>
        public DataGridView dgvDiagnose = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public event EventHandler SaveClicked;

        public DataTable DtDisease { get; set; }
        public DataTable DtDiseaseType { get; set; }
        public DataTable DtInsuranceType { get; set; }
        public DataTable DtMedicalType { get; set; }
        public DataTable DtOperation { get; set; }
        public DataTable DtSettlementWay { get; set; }
        public DataTable DtDiagnose
        {
            get { return dgvDiagnose.DataSource as DataTable; }
            set { dgvDiagnose.DataSource = value; }
        }
        public bool IsHintVisible
        {
            get { return lblHint.Visible; }
            set { lblHint.Visible = value; }
        }

        public string insuType { get; set; } = "";
        public string med_type { get; set; } = "";
        public string psn_setlway { get; set; } = "";
        public string diseCodg { get; set; } = "";
        public string diseName { get; set; } = "";
        public string oprn_oprt_code { get; set; } = "";
        public string oprn_oprt_name { get; set; } = "";
        /// <summary>
        /// The disease type code and name change only through the combobox selection.
        /// </summary>
        public string dise_type_code { get; private set; } = "";
        public string dise_type_name { get; private set; } = "";

        /// <summary>"1" 是，"0" 否，未设置时为空</summary>
        public string personAccountUsedFlag
        {
            get { return GetFlag(chkPersonAccountUsed); }
            set { SetFlag(chkPersonAccountUsed, value); }
        }
        public string halfwaySettlementFlag
        {
            get { return GetFlag(chkHalfwaySettlement); }
            set { SetFlag(chkHalfwaySettlement, value); }
        }

        public RegistrationAudit()
        {
            // Each callback fills its matching property, so these properties stay empty until the
            // user picks a row.
            dblkcbxInsuranceType = AddCombox("dblkcbxInsuranceType", "险种类型", 0, 0, (c, n) => insuType = c);
            dblkcbxMedicalType = AddCombox("dblkcbxMedicalType", "医疗类别", 0, 1, (c, n) => med_type = c);
            dblkcbxSettelmentWay = AddCombox("dblkcbxSettelmentWay", "个人结算方式", 0, 2, (c, n) => psn_setlway = c);
            dblkcbxDisease = AddCombox("dblkcbxDisease", "病种", 1, 0, (c, n) => { diseCodg = c; diseName = n; });
            dblkcbxOperation = AddCombox("dblkcbxOperation", "手术操作", 1, 1, (c, n) => { oprn_oprt_code = c; oprn_oprt_name = n; });
            dblkcbxDiseaseType = AddCombox("dblkcbxDiseaseType", "病种类型", 1, 2, (c, n) => { dise_type_code = c; dise_type_name = n; });
            panel1.Controls.AddRange(new Control[] { chkPersonAccountUsed, chkHalfwaySettlement, lblHint, btnSave });
            // The fill-docked grid is added before the top panel, so the panel takes the top edge
            // first.
            Controls.Add(dgvDiagnose);
            Controls.Add(panel1);
            btnSave.Click += (s, e) => SaveClicked?.Invoke(this, e);
        }

        public void InitComboxDatasource()
        {
            GridViewSetter setter = new GridViewSetter();
            // 下拉按 Code、SearchCode 查找：表里没有 SearchCode 时以 Code 充当
            foreach (DataTable dt in new[] { DtInsuranceType, DtMedicalType, DtSettlementWay, DtDisease, DtOperation, DtDiseaseType })
                if (dt != null && !dt.Columns.Contains("SearchCode")) dt.Columns.Add("SearchCode", typeof(string), "Code");
            // Binding goes through the base setter, which takes each combobox by ref.
            setter.SetDBLKCombox(ref dblkcbxInsuranceType, DtInsuranceType);
            setter.SetDBLKCombox(ref dblkcbxMedicalType, DtMedicalType);
            setter.SetDBLKCombox(ref dblkcbxSettelmentWay, DtSettlementWay);
            setter.SetDBLKCombox(ref dblkcbxDisease, DtDisease);
            setter.SetDBLKCombox(ref dblkcbxOperation, DtOperation);
            setter.SetDBLKCombox(ref dblkcbxDiseaseType, DtDiseaseType);
        }

        private DBLookupCombox AddCombox(string name, string text, int col, int row, Action<string, string> picked)
        {
            // Column 0 starts at x=100 and column 1 at x=520. Rows sit 30 pixels apart, so row 2
            // is at y=70, above the checkboxes at y=100.
            DBLookupCombox cbx = new DBLookupCombox { Name = name, Left = 100 + col * 420, Top = 10 + row * 30, Width = 300, Height = 24 };
            panel1.Controls.Add(new Label { Text = text, Left = 10 + col * 420, Top = 13 + row * 30, Width = 90 });
            panel1.Controls.Add(cbx);
            cbx.AfterSelector += (s, e) =>
            {
                // The selector passes the chosen grid row. Its bound item must have Code and Name
                // columns, so every bound table needs both.
                DataRowView row = (DataRowView)((DataGridViewRow)e.Value).DataBoundItem;
                // The insurance type, medical type and settlement way boxes keep only the code and
                // ignore the name.
                picked(row["Code"].ToString(), row["Name"].ToString());
            };
            return cbx;
        }

        private static string GetFlag(CheckBox chk)
        {
            // Indeterminate maps to an empty string, so an unset flag can be told apart from "0".
            return chk.CheckState == CheckState.Indeterminate ? "" : chk.Checked ? "1" : "0";
        }

        private static void SetFlag(CheckBox chk, string value)
        {
            // Any value other than "1" or "0", including null or empty, is shown as indeterminate.
            chk.CheckState = value == "1" ? CheckState.Checked : value == "0" ? CheckState.Unchecked : CheckState.Indeterminate;
        }
    }

    /// <summary>
    /// 入院登记审核页
    /// </summary>
    public class AdmissionRegistration : RegistrationAudit
    {
        public Button btnUpdate = new Button { Text = "更新中心登记", Left = 100, Top = 132, Width = 120 };

        public event EventHandler UpdateClicked;

        public AdmissionRegistration(AuditForm auditForm)
        {
            // The account and halfway-settlement flags are shown only on the discharge page.
            chkPersonAccountUsed.Visible = chkHalfwaySettlement.Visible = false;
            panel1.Controls.Add(btnUpdate);
            btnUpdate.Click += (s, e) => UpdateClicked?.Invoke(this, e);
        }
    }

    /// <summary>
    /// 出院登记审核页（结算时取其个人结算方式、个人账户与中途结算标志）
    /// </summary>
    public class DischargeRegistration : RegistrationAudit
    {
        public DischargeRegistration(AuditForm auditForm)
        {
        }
    }
}
