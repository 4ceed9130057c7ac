/*
 * Shows a WinForms dialog for entering or editing one catalog entry and packs the entered values
 * into a JObject for the caller. The typed constructors select the business type in cbxDirecType,
 * then initForm fills the list-type and charge-item-type combos from the dictionary tables for the
 * current interface. The DataRow constructor then loads an existing entry through setValue. On
 * confirm, AssignToJoParam copies every control into joPamam and sets DialogResult to OK, so the
 * caller should read joPamam only after an OK result.
 */
using Newtonsoft.Json.Linq;
using DordaVik.FormSetter;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik
{
    /// <summary>
    /// 新增目录
    /// </summary>
    public class AddSingleDirectory : Form
    {
        //业务类型（药品、诊疗、材料、病种）
        private int direcType;
        // 存储业务类型编码、业务类型名称
        public JObject joPamam = new JObject();
        /// <summary>
        /// Helper used only in initForm. Its SetCombox is given a query, the display column Name
        /// and the value column Code for each dictionary combo.
        /// </summary>
        GridViewSetterBase grdSetterBase = new GridViewSetterBase();

        /// <summary>
        /// 初始化
        /// </summary>
        public AddSingleDirectory()
        {
            // Only builds the controls; initForm is not run, so both dictionary combos stay empty
            // and cbxDirecType has no selection. AssignToJoParam would then send HisType 0,
            // because SelectedIndex -1 plus 1 gives 0.
            InitializeComponent();
           
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="direcType">业务类型</param>
        public AddSingleDirectory(int direcType)
        {
            InitializeComponent();
            this.direcType = direcType;
            // direcType must be 0 to 8, the nine designer items of cbxDirecType; WinForms throws
            // ArgumentOutOfRangeException for any other index.
            cbxDirecType.SelectedIndex = this.direcType;
            initForm();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="direcType">业务类型</param>
        /// <param name="dr">目录数据</param>
        public AddSingleDirectory(int direcType,DataRow dr)
        {
            InitializeComponent();
            this.direcType = direcType;
            cbxDirecType.SelectedIndex = this.direcType;
            // initForm must run before setValue, because setValue matches SelectedValue against
            // the combo items that initForm loads; in the other order both combos would stay
            // unselected.
            initForm();
            setValue(dr);
        }

        /// <summary>
        /// 放弃
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes it; joPamam stays empty on this path.
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// 设置输入框可用状态
        /// </summary>
        /// <param name="b"></param>
        private void setTextBoxEnabled(bool b)
        {
            // Only direct children of pnlClient are visited. The rich text boxes sit inside group
            // boxes and are not TextBox instances, and the checkboxes live in pnlTop, so none of
            // these change.
            Control.ControlCollection c = pnlClient.Controls;
            foreach (var item in c)
            {
                if (item is TextBox)
                    ((TextBox)item).Enabled = b;
            }
        }
        /// <summary>
        /// 0否，1是
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private  bool getFlag(string value)
        {
            // Only the exact string "1" yields true; "", "0", "true" or " 1" all yield false. This
            // mirrors AssignToJoParam, which writes checkboxes back as 0 or 1.
            if (value=="")
            {
                return false;
            }
            else if(value=="1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 初始化界面内容

        /// <summary>
        /// Runs once per typed constructor, after InitializeComponent, so that the controls exist.
        /// </summary>
        private void initForm()
        {
            setTextBoxEnabled(true);           
            // Index 0 is 药品 and index 2 is 材料 in cbxDirecType; both turn the drug-specific labels
            // red, and every other type keeps the designer colours.
            switch (direcType)
            {
                case 0:
                    initDrugForm();
                    break;
                case 2:
                    initDrugForm();
                    break;
                default:
                    break;
            }
            // Single quotes in interfaceDr are doubled so the value sits inside one SQL string
            // literal, e.g. O'1 becomes 'O''1'. The same filter is appended to both queries.
            string sqlWhere = " and A.Interface_Dr = '" + Variables.Global.inf.interfaceDr.ToString().Replace("'", "''") + "'";
            // Joins each dictionary header to its detail rows and returns Code plus Descripts
            // renamed to Name, the two columns SetCombox is told to bind.
            string strSql = @" SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr" +
                         "   WHERE  A.InsuCode = 'list_type'" + sqlWhere;
            grdSetterBase.SetCombox(ref cbxListType, strSql, "Name", "Code");

             // Same query shape as above, for the med_chrgitm_type dictionary.
             strSql = @" SELECT B.Code,B.Descripts AS Name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr" +
                          "   WHERE  A.InsuCode = 'med_chrgitm_type'" + sqlWhere;
            grdSetterBase.SetCombox(ref cbxChargeItemType, strSql, "Name", "Code");

        }

        /// <summary>
        /// Selects the first item whose Name column equals targetName exactly. Items that are not
        /// DataRowView are skipped, and with no match the current selection is left as it was.
        /// </summary>
        private void SetSelectValue(ComboBox cbx,string targetName)
        {
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                var view = cbx.Items[i] as DataRowView;
                if (view != null)
                {
                    if (view["Name"].ToString() == targetName)
                    {
                        cbx.SelectedIndex = i;
                        break;
                    }
                }

            }
        } 
        /// <summary>
        /// Each column is read by name, so a DataRow lacking any of them throws ArgumentException.
        /// The catch below reports it, and controls after the failing column keep their earlier
        /// contents.
        /// </summary>
        private void setValue(DataRow dr)
        {
            try
            {
                tbCode.Text = dr["Code"].ToString();
                tbName.Text = dr["Name"].ToString();
                tbLocateCode.Text = dr["LocateCode"].ToString();
                tbLocateName.Text = dr["LocateName"].ToString();
                tbSafetyCode.Text = dr["DrugSafetyStandardCode"].ToString();
                tbDosageName.Text = dr["DosageFormName"].ToString();
                tbDosageCode.Text = dr["DosageFormCode"].ToString();
                tbCategory.Text = dr["CategoryName"].ToString();
                tbSpecification.Text = dr["Specification"].ToString();
                tbUnitOfPackag.Text = dr["UnitOfPackag"].ToString();
                tbUnitOfValuation.Text = dr["UnitOfValuation"].ToString();
                tbStartDate.Text = dr["StartDate"].ToString();
                tbEndDate.Text = dr["EndDate"].ToString();
                tbPinyinSearchCode.Text = dr["PinyinSearchCode"].ToString();
                rtbInstructions.Text = dr["Instructions"].ToString();
                rtbExceptContent.Text = dr["ExceptContent"].ToString();
                rtbConnotation.Text = dr["Connotation"].ToString();
                rtbLimitRange.Text = dr["LimitRange"].ToString();
                tbNote.Text = dr["Note"].ToString();
                tbApprovalNO.Text = dr["ApprovalNO"].ToString();
                tbVersionNO.Text = dr["VersionNO"].ToString();
                tbVersionName.Text = dr["VersionName"].ToString();
                cbUseFlag.Checked=getFlag(dr["UseFlag"].ToString()) ;
                cbSpecialFlag.Checked= getFlag(dr["SpecialFlag"].ToString());
                cbLimitFlag.Checked= getFlag(dr["LimitFlag"].ToString());
                cbValidFlag.Checked= getFlag(dr["ValidFlag"].ToString());
                // The child-medication checkbox is loaded from the CumulativeNegativeBurdenFlag
                // column, and AssignToJoParam writes it back under the same key.
                cbChildFlag.Checked = getFlag(dr["CumulativeNegativeBurdenFlag"].ToString());
                tbUniqueRecordNO.Text = dr["UniqueRecordNO"].ToString();
                tbNationalCode.Text = dr["NationalCode"].ToString();
                tbNationalName.Text = dr["NationalName"].ToString();
                tbManufacturers.Text = dr["Manufacturers"].ToString();
                tbMinPackagingQuantity.Text= dr["MinPackagingQuantity"].ToString();
                tbCompany.Text = dr["Company"].ToString();
                // Both combos are matched by their Code value through SelectedValue, as
                // AssignToJoParam stores the codes.
                cbxListType.SelectedValue= dr["ListType"].ToString();
                cbxChargeItemType.SelectedValue= dr["ChargeItemType"].ToString();
                // The stored level is the 1-based code that AssignToJoParam writes: "02" parses to
                // 2 and becomes index 1 (乙类). Non-numeric text, or a number outside 1 to 3,
                // throws, and the catch below handles it.
                if (dr["ChargeItemLevel"].ToString()!="")
                {
                    cbxChargeItemLevel.SelectedIndex = int.Parse(dr["ChargeItemLevel"].ToString())-1;
                }
                else
                {
                    // Reached only when the column is empty, so this clears any typed text in the
                    // level combo.
                    cbxChargeItemLevel.Text= dr["ChargeItemLevel"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("setDrugInfo"+ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// 存储一条目录的某些参数
        /// 用于添加目录调用的接口参数
        /// </summary>
        private void AssignToJoParam()
        {
            // Encodes the level as "0" plus the 1-based index: 丙类 at index 2 gives "03", which
            // setValue parses back to index 2. Text typed without a selection gives SelectedIndex
            // -1 and so "00"; an empty box stays "".
            string strChargeItemLevel = cbxChargeItemLevel.Text;
            if (strChargeItemLevel!="")
            {
                strChargeItemLevel = "0" + (cbxChargeItemLevel.SelectedIndex + 1).ToString();
            }
            // JObject.Add throws ArgumentException on a repeated property name, so joPamam must
            // not yet hold any of these keys when this runs.
            joPamam.Add("Code", tbCode.Text);
            joPamam.Add("Name", tbName.Text);
            // HisType is 1-based: index 0 (药品) is sent as 1 and index 8 as 9, while HisTypeName
            // carries the displayed text.
            joPamam.Add("HisType", cbxDirecType.SelectedIndex + 1);
            joPamam.Add("HisTypeName", cbxDirecType.Text);
            joPamam.Add("LocateCode", tbLocateCode.Text);
            joPamam.Add("LocateName", tbLocateName.Text);
            joPamam.Add("DrugSafetyStandardCode", tbSafetyCode.Text);
            joPamam.Add("DosageFormCode", tbDosageCode.Text);
            joPamam.Add("DosageFormName", tbDosageName.Text);
            // CategoryCode and SpecificationCode are always sent as empty strings; only the
            // matching names come from the form.
            joPamam.Add("CategoryCode", "");
            joPamam.Add("CategoryName", tbCategory.Text);
            joPamam.Add("Specification", tbSpecification.Text);
            joPamam.Add("SpecificationCode", "");
            joPamam.Add("UnitOfPackag", tbUnitOfPackag.Text);
            joPamam.Add("UnitOfValuation", tbUnitOfValuation.Text);
            joPamam.Add("StartDate", tbStartDate.Text);
            joPamam.Add("EndDate", tbEndDate.Text);
            joPamam.Add("PinyinSearchCode", tbPinyinSearchCode.Text);
            joPamam.Add("Instructions", rtbInstructions.Text);
            joPamam.Add("ExceptContent", rtbExceptContent.Text);
            joPamam.Add("Connotation", rtbConnotation.Text);
            joPamam.Add("Note", tbNote.Text);
            // Checkbox states go out as 1 or 0, the form getFlag turns back into a checked state.
            joPamam.Add("ValidFlag", Convert.ToInt32(cbValidFlag.Checked));
            joPamam.Add("ApprovalNO", tbApprovalNO.Text);
            joPamam.Add("VersionNO", tbVersionNO.Text);
            joPamam.Add("VersionName", tbVersionName.Text);
            joPamam.Add("UseFlag", Convert.ToInt32(cbUseFlag.Checked));
            joPamam.Add("SpecialFlag", Convert.ToInt32(cbSpecialFlag.Checked));
            joPamam.Add("LimitFlag", Convert.ToInt32(cbLimitFlag.Checked));
            joPamam.Add("LimitRange", rtbLimitRange.Text);
            joPamam.Add("UniqueRecordNO", tbUniqueRecordNO.Text);
            joPamam.Add("NationalCode", tbNationalCode.Text);
            joPamam.Add("NationalName", tbNationalName.Text);
            joPamam.Add("Manufacturers", tbManufacturers.Text);
            // Stamped from the local clock at confirm time, in 24-hour format.
            joPamam.Add("UpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joPamam.Add("ChargeItemLevel", strChargeItemLevel);
            joPamam.Add("Company", tbCompany.Text);
            joPamam.Add("CumulativeNegativeBurdenFlag", Convert.ToInt32(cbChildFlag.Checked));
            joPamam.Add("MinPackagingQuantity", tbMinPackagingQuantity.Text);
            // The ?. yields null when nothing is selected, so the key is still added without a
            // code; SelectedValue is the Code column bound in initForm.
            joPamam.Add("ChargeItemType", cbxChargeItemType.SelectedValue?.ToString());
            joPamam.Add("ListType", cbxListType.SelectedValue?.ToString());


        }

    /// <summary>
    /// 药品目录界面初始化
    /// </summary>
    private void initDrugForm()
        {
            // Turns five drug-related labels red, matching lbCode and lbName, which the designer
            // already shows in red.
            lbApprovalNO.ForeColor = Color.Red;
            lbSpecification.ForeColor = Color.Red;
            lbManufacturers.ForeColor = Color.Red;
            lbUnitOfPackag.ForeColor = Color.Red;
            lbCompany.ForeColor = Color.Red;
        }
        /// <summary>
        /// 确定：存储目录参数并关闭窗口
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            // Values are captured before DialogResult is set, so joPamam is complete by the time
            // the modal caller resumes.
            AssignToJoParam();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// components is never assigned in this class, so only base.Dispose does any work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout: pnlTop holds the type combo and five flag checkboxes, pnlBottom holds
        /// the two buttons, and pnlClient fills the rest with the text fields and two bottom-docked
        /// rows of rich text boxes. cbValidFlag and cbUseFlag start checked, so a new entry sends 1
        /// for both unless they are cleared.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.cbChildFlag = new System.Windows.Forms.CheckBox();
            this.cbValidFlag = new System.Windows.Forms.CheckBox();
            this.cbLimitFlag = new System.Windows.Forms.CheckBox();
            this.cbSpecialFlag = new System.Windows.Forms.CheckBox();
            this.cbUseFlag = new System.Windows.Forms.CheckBox();
            this.cbxDirecType = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnYes = new System.Windows.Forms.Button();
            this.lbCode = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.lbLocateCode = new System.Windows.Forms.Label();
            this.tbLocateCode = new System.Windows.Forms.TextBox();
            this.lbDosageName = new System.Windows.Forms.Label();
            this.tbDosageName = new System.Windows.Forms.TextBox();
            this.lbCategory = new System.Windows.Forms.Label();
            this.tbCategory = new System.Windows.Forms.TextBox();
            this.lbSpecification = new System.Windows.Forms.Label();
            this.tbSpecification = new System.Windows.Forms.TextBox();
            this.lbEndDate = new System.Windows.Forms.Label();
            this.tbEndDate = new System.Windows.Forms.TextBox();
            this.lbPinyinSearchCode = new System.Windows.Forms.Label();
            this.tbPinyinSearchCode = new System.Windows.Forms.TextBox();
            this.lbApprovalNO = new System.Windows.Forms.Label();
            this.tbApprovalNO = new System.Windows.Forms.TextBox();
            this.lbVersionNO = new System.Windows.Forms.Label();
            this.tbVersionNO = new System.Windows.Forms.TextBox();
            this.lbVersionName = new System.Windows.Forms.Label();
            this.tbVersionName = new System.Windows.Forms.TextBox();
            this.lbUniqueRecordNO = new System.Windows.Forms.Label();
            this.tbUniqueRecordNO = new System.Windows.Forms.TextBox();
            this.lbManufacturers = new System.Windows.Forms.Label();
            this.tbManufacturers = new System.Windows.Forms.TextBox();
            this.lbNationalName = new System.Windows.Forms.Label();
            this.tbNationalName = new System.Windows.Forms.TextBox();
            this.lbNationalCode = new System.Windows.Forms.Label();
            this.tbNationalCode = new System.Windows.Forms.TextBox();
            this.lbChargeItemLevel = new System.Windows.Forms.Label();
            this.lbLocateName = new System.Windows.Forms.Label();
            this.tbLocateName = new System.Windows.Forms.TextBox();
            this.lbSafetyCode = new System.Windows.Forms.Label();
            this.tbSafetyCode = new System.Windows.Forms.TextBox();
            this.lbDosageCode = new System.Windows.Forms.Label();
            this.tbDosageCode = new System.Windows.Forms.TextBox();
            this.lbUnitOfPackag = new System.Windows.Forms.Label();
            this.tbUnitOfPackag = new System.Windows.Forms.TextBox();
            this.lbUnitOfValuation = new System.Windows.Forms.Label();
            this.tbUnitOfValuation = new System.Windows.Forms.TextBox();
            this.lbStartDate = new System.Windows.Forms.Label();
            this.tbStartDate = new System.Windows.Forms.TextBox();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.cbxListType = new System.Windows.Forms.ComboBox();
            this.cbxChargeItemType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbMinPackagingQuantity = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxChargeItemLevel = new System.Windows.Forms.ComboBox();
            this.tbCompany = new System.Windows.Forms.TextBox();
            this.lbCompany = new System.Windows.Forms.Label();
            this.tbNote = new System.Windows.Forms.TextBox();
            this.lbNote = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbExceptContent = new System.Windows.Forms.GroupBox();
            this.rtbExceptContent = new System.Windows.Forms.RichTextBox();
            this.gbInstructions = new System.Windows.Forms.GroupBox();
            this.rtbInstructions = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rtbLimitRange = new System.Windows.Forms.RichTextBox();
            this.gbConnotation = new System.Windows.Forms.GroupBox();
            this.rtbConnotation = new System.Windows.Forms.RichTextBox();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlClient.SuspendLayout();
            this.panel2.SuspendLayout();
            this.gbExceptContent.SuspendLayout();
            this.gbInstructions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbConnotation.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTop.Controls.Add(this.cbChildFlag);
            this.pnlTop.Controls.Add(this.cbValidFlag);
            this.pnlTop.Controls.Add(this.cbLimitFlag);
            this.pnlTop.Controls.Add(this.cbSpecialFlag);
            this.pnlTop.Controls.Add(this.cbUseFlag);
            this.pnlTop.Controls.Add(this.cbxDirecType);
            this.pnlTop.Controls.Add(this.label24);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(4);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(1424, 51);
            this.pnlTop.TabIndex = 0;
            // 
            // cbChildFlag
            // 
            this.cbChildFlag.AutoSize = true;
            this.cbChildFlag.ForeColor = System.Drawing.Color.Red;
            this.cbChildFlag.Location = new System.Drawing.Point(891, 15);
            this.cbChildFlag.Name = "cbChildFlag";
            this.cbChildFlag.Size = new System.Drawing.Size(116, 19);
            this.cbChildFlag.TabIndex = 80;
            this.cbChildFlag.Text = "儿童用药标志";
            this.cbChildFlag.UseVisualStyleBackColor = true;
            // 
            // cbValidFlag
            // 
            this.cbValidFlag.AutoSize = true;
            this.cbValidFlag.Checked = true;
            this.cbValidFlag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbValidFlag.ForeColor = System.Drawing.Color.Red;
            this.cbValidFlag.Location = new System.Drawing.Point(789, 15);
            this.cbValidFlag.Name = "cbValidFlag";
            this.cbValidFlag.Size = new System.Drawing.Size(86, 19);
            this.cbValidFlag.TabIndex = 79;
            this.cbValidFlag.Text = "有效标志";
            this.cbValidFlag.UseVisualStyleBackColor = true;
            // 
            // cbLimitFlag
            // 
            this.cbLimitFlag.AutoSize = true;
            this.cbLimitFlag.ForeColor = System.Drawing.Color.Red;
            this.cbLimitFlag.Location = new System.Drawing.Point(653, 15);
            this.cbLimitFlag.Name = "cbLimitFlag";
            this.cbLimitFlag.Size = new System.Drawing.Size(116, 19);
            this.cbLimitFlag.TabIndex = 78;
            this.cbLimitFlag.Text = "限制目录标志";
            this.cbLimitFlag.UseVisualStyleBackColor = true;
            // 
            // cbSpecialFlag
            // 
            this.cbSpecialFlag.AutoSize = true;
            this.cbSpecialFlag.ForeColor = System.Drawing.Color.Red;
            this.cbSpecialFlag.Location = new System.Drawing.Point(505, 15);
            this.cbSpecialFlag.Name = "cbSpecialFlag";
            this.cbSpecialFlag.Size = new System.Drawing.Size(116, 19);
            this.cbSpecialFlag.TabIndex = 77;
            this.cbSpecialFlag.Text = "特殊药品标志";
            this.cbSpecialFlag.UseVisualStyleBackColor = true;
            // 
            // cbUseFlag
            // 
            this.cbUseFlag.AutoSize = true;
            this.cbUseFlag.Checked = true;
            this.cbUseFlag.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbUseFlag.ForeColor = System.Drawing.Color.Red;
            this.cbUseFlag.Location = new System.Drawing.Point(387, 15);
            this.cbUseFlag.Name = "cbUseFlag";
            this.cbUseFlag.Size = new System.Drawing.Size(86, 19);
            this.cbUseFlag.TabIndex = 76;
            this.cbUseFlag.Text = "使用标志";
            this.cbUseFlag.UseVisualStyleBackColor = true;
            // 
            // cbxDirecType
            // 
            this.cbxDirecType.FormattingEnabled = true;
            this.cbxDirecType.Items.AddRange(new object[] {
            "药品",
            "诊疗",
            "材料",
            "疾病诊断",
            "手术",
            "门诊慢特病种",
            "DRGs",
            "日间手术",
            "字典表"});
            this.cbxDirecType.Location = new System.Drawing.Point(103, 13);
            this.cbxDirecType.Margin = new System.Windows.Forms.Padding(4);
            this.cbxDirecType.Name = "cbxDirecType";
            this.cbxDirecType.Size = new System.Drawing.Size(228, 23);
            this.cbxDirecType.TabIndex = 7;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(37, 16);
            this.label24.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(37, 15);
            this.label24.TabIndex = 6;
            this.label24.Text = "类型";
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.btnNo);
            this.pnlBottom.Controls.Add(this.btnYes);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 604);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(4);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(1424, 63);
            this.pnlBottom.TabIndex = 2;
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNo.Location = new System.Drawing.Point(1277, 10);
            this.btnNo.Margin = new System.Windows.Forms.Padding(4);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(127, 43);
            this.btnNo.TabIndex = 1;
            this.btnNo.Text = "放    弃";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYes.Location = new System.Drawing.Point(1122, 10);
            this.btnYes.Margin = new System.Windows.Forms.Padding(4);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(127, 43);
            this.btnYes.TabIndex = 0;
            this.btnYes.Text = "确    定";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // lbCode
            // 
            this.lbCode.AutoSize = true;
            this.lbCode.ForeColor = System.Drawing.Color.Red;
            this.lbCode.Location = new System.Drawing.Point(32, 32);
            this.lbCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCode.Name = "lbCode";
            this.lbCode.Size = new System.Drawing.Size(37, 15);
            this.lbCode.TabIndex = 0;
            this.lbCode.Text = "国码";
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(103, 26);
            this.tbCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(228, 25);
            this.tbCode.TabIndex = 1;
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.ForeColor = System.Drawing.Color.Red;
            this.lbName.Location = new System.Drawing.Point(354, 31);
            this.lbName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(97, 15);
            this.lbName.TabIndex = 2;
            this.lbName.Text = "国码对应名称";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(453, 26);
            this.tbName.Margin = new System.Windows.Forms.Padding(4);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(225, 25);
            this.tbName.TabIndex = 3;
            // 
            // lbLocateCode
            // 
            this.lbLocateCode.AutoSize = true;
            this.lbLocateCode.Location = new System.Drawing.Point(700, 31);
            this.lbLocateCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbLocateCode.Name = "lbLocateCode";
            this.lbLocateCode.Size = new System.Drawing.Size(37, 15);
            this.lbLocateCode.TabIndex = 4;
            this.lbLocateCode.Text = "省码";
            // 
            // tbLocateCode
            // 
            this.tbLocateCode.Location = new System.Drawing.Point(797, 26);
            this.tbLocateCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbLocateCode.Name = "tbLocateCode";
            this.tbLocateCode.Size = new System.Drawing.Size(225, 25);
            this.tbLocateCode.TabIndex = 5;
            // 
            // lbDosageName
            // 
            this.lbDosageName.AutoSize = true;
            this.lbDosageName.Location = new System.Drawing.Point(700, 66);
            this.lbDosageName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbDosageName.Name = "lbDosageName";
            this.lbDosageName.Size = new System.Drawing.Size(67, 15);
            this.lbDosageName.TabIndex = 6;
            this.lbDosageName.Text = "剂型名称";
            // 
            // tbDosageName
            // 
            this.tbDosageName.Location = new System.Drawing.Point(797, 61);
            this.tbDosageName.Margin = new System.Windows.Forms.Padding(4);
            this.tbDosageName.Name = "tbDosageName";
            this.tbDosageName.Size = new System.Drawing.Size(225, 25);
            this.tbDosageName.TabIndex = 7;
            // 
            // lbCategory
            // 
            this.lbCategory.AutoSize = true;
            this.lbCategory.Location = new System.Drawing.Point(1042, 61);
            this.lbCategory.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCategory.Name = "lbCategory";
            this.lbCategory.Size = new System.Drawing.Size(37, 15);
            this.lbCategory.TabIndex = 8;
            this.lbCategory.Text = "类别";
            // 
            // tbCategory
            // 
            this.tbCategory.Location = new System.Drawing.Point(1150, 61);
            this.tbCategory.Margin = new System.Windows.Forms.Padding(4);
            this.tbCategory.Name = "tbCategory";
            this.tbCategory.Size = new System.Drawing.Size(248, 25);
            this.tbCategory.TabIndex = 9;
            // 
            // lbSpecification
            // 
            this.lbSpecification.AutoSize = true;
            this.lbSpecification.Location = new System.Drawing.Point(32, 102);
            this.lbSpecification.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSpecification.Name = "lbSpecification";
            this.lbSpecification.Size = new System.Drawing.Size(37, 15);
            this.lbSpecification.TabIndex = 10;
            this.lbSpecification.Text = "规格";
            // 
            // tbSpecification
            // 
            this.tbSpecification.Location = new System.Drawing.Point(103, 96);
            this.tbSpecification.Margin = new System.Windows.Forms.Padding(4);
            this.tbSpecification.Name = "tbSpecification";
            this.tbSpecification.Size = new System.Drawing.Size(228, 25);
            this.tbSpecification.TabIndex = 11;
            // 
            // lbEndDate
            // 
            this.lbEndDate.AutoSize = true;
            this.lbEndDate.Location = new System.Drawing.Point(354, 137);
            this.lbEndDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbEndDate.Name = "lbEndDate";
            this.lbEndDate.Size = new System.Drawing.Size(67, 15);
            this.lbEndDate.TabIndex = 12;
            this.lbEndDate.Text = "结束日期";
            // 
            // tbEndDate
            // 
            this.tbEndDate.Location = new System.Drawing.Point(453, 131);
            this.tbEndDate.Margin = new System.Windows.Forms.Padding(4);
            this.tbEndDate.Name = "tbEndDate";
            this.tbEndDate.Size = new System.Drawing.Size(225, 25);
            this.tbEndDate.TabIndex = 13;
            // 
            // lbPinyinSearchCode
            // 
            this.lbPinyinSearchCode.AutoSize = true;
            this.lbPinyinSearchCode.Location = new System.Drawing.Point(1042, 96);
            this.lbPinyinSearchCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbPinyinSearchCode.Name = "lbPinyinSearchCode";
            this.lbPinyinSearchCode.Size = new System.Drawing.Size(82, 15);
            this.lbPinyinSearchCode.TabIndex = 14;
            this.lbPinyinSearchCode.Text = "拼音助记码";
            // 
            // tbPinyinSearchCode
            // 
            this.tbPinyinSearchCode.Location = new System.Drawing.Point(1150, 96);
            this.tbPinyinSearchCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbPinyinSearchCode.Name = "tbPinyinSearchCode";
            this.tbPinyinSearchCode.Size = new System.Drawing.Size(248, 25);
            this.tbPinyinSearchCode.TabIndex = 15;
            // 
            // lbApprovalNO
            // 
            this.lbApprovalNO.AutoSize = true;
            this.lbApprovalNO.ForeColor = System.Drawing.Color.Black;
            this.lbApprovalNO.Location = new System.Drawing.Point(700, 136);
            this.lbApprovalNO.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbApprovalNO.Name = "lbApprovalNO";
            this.lbApprovalNO.Size = new System.Drawing.Size(67, 15);
            this.lbApprovalNO.TabIndex = 26;
            this.lbApprovalNO.Text = "批准文号";
            // 
            // tbApprovalNO
            // 
            this.tbApprovalNO.Location = new System.Drawing.Point(797, 131);
            this.tbApprovalNO.Margin = new System.Windows.Forms.Padding(4);
            this.tbApprovalNO.Name = "tbApprovalNO";
            this.tbApprovalNO.Size = new System.Drawing.Size(225, 25);
            this.tbApprovalNO.TabIndex = 27;
            // 
            // lbVersionNO
            // 
            this.lbVersionNO.AutoSize = true;
            this.lbVersionNO.Location = new System.Drawing.Point(32, 170);
            this.lbVersionNO.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbVersionNO.Name = "lbVersionNO";
            this.lbVersionNO.Size = new System.Drawing.Size(52, 15);
            this.lbVersionNO.TabIndex = 28;
            this.lbVersionNO.Text = "版本号";
            // 
            // tbVersionNO
            // 
            this.tbVersionNO.Location = new System.Drawing.Point(103, 166);
            this.tbVersionNO.Margin = new System.Windows.Forms.Padding(4);
            this.tbVersionNO.Name = "tbVersionNO";
            this.tbVersionNO.Size = new System.Drawing.Size(228, 25);
            this.tbVersionNO.TabIndex = 29;
            // 
            // lbVersionName
            // 
            this.lbVersionName.AutoSize = true;
            this.lbVersionName.Location = new System.Drawing.Point(354, 171);
            this.lbVersionName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbVersionName.Name = "lbVersionName";
            this.lbVersionName.Size = new System.Drawing.Size(67, 15);
            this.lbVersionName.TabIndex = 30;
            this.lbVersionName.Text = "版本名称";
            // 
            // tbVersionName
            // 
            this.tbVersionName.Location = new System.Drawing.Point(453, 166);
            this.tbVersionName.Margin = new System.Windows.Forms.Padding(4);
            this.tbVersionName.Name = "tbVersionName";
            this.tbVersionName.Size = new System.Drawing.Size(225, 25);
            this.tbVersionName.TabIndex = 31;
            // 
            // lbUniqueRecordNO
            // 
            this.lbUniqueRecordNO.AutoSize = true;
            this.lbUniqueRecordNO.Location = new System.Drawing.Point(354, 205);
            this.lbUniqueRecordNO.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbUniqueRecordNO.Name = "lbUniqueRecordNO";
            this.lbUniqueRecordNO.Size = new System.Drawing.Size(82, 15);
            this.lbUniqueRecordNO.TabIndex = 40;
            this.lbUniqueRecordNO.Text = "唯一记录号";
            // 
            // tbUniqueRecordNO
            // 
            this.tbUniqueRecordNO.Location = new System.Drawing.Point(453, 201);
            this.tbUniqueRecordNO.Margin = new System.Windows.Forms.Padding(4);
            this.tbUniqueRecordNO.Name = "tbUniqueRecordNO";
            this.tbUniqueRecordNO.Size = new System.Drawing.Size(225, 25);
            this.tbUniqueRecordNO.TabIndex = 41;
            // 
            // lbManufacturers
            // 
            this.lbManufacturers.AutoSize = true;
            this.lbManufacturers.Location = new System.Drawing.Point(32, 204);
            this.lbManufacturers.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbManufacturers.Name = "lbManufacturers";
            this.lbManufacturers.Size = new System.Drawing.Size(67, 15);
            this.lbManufacturers.TabIndex = 42;
            this.lbManufacturers.Text = "生产厂家";
            // 
            // tbManufacturers
            // 
            this.tbManufacturers.Location = new System.Drawing.Point(103, 201);
            this.tbManufacturers.Margin = new System.Windows.Forms.Padding(4);
            this.tbManufacturers.Name = "tbManufacturers";
            this.tbManufacturers.Size = new System.Drawing.Size(228, 25);
            this.tbManufacturers.TabIndex = 43;
            // 
            // lbNationalName
            // 
            this.lbNationalName.AutoSize = true;
            this.lbNationalName.Location = new System.Drawing.Point(1042, 166);
            this.lbNationalName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbNationalName.Name = "lbNationalName";
            this.lbNationalName.Size = new System.Drawing.Size(97, 15);
            this.lbNationalName.TabIndex = 44;
            this.lbNationalName.Text = "国家项目名称";
            // 
            // tbNationalName
            // 
            this.tbNationalName.Location = new System.Drawing.Point(1150, 164);
            this.tbNationalName.Margin = new System.Windows.Forms.Padding(4);
            this.tbNationalName.Name = "tbNationalName";
            this.tbNationalName.Size = new System.Drawing.Size(248, 25);
            this.tbNationalName.TabIndex = 45;
            // 
            // lbNationalCode
            // 
            this.lbNationalCode.AutoSize = true;
            this.lbNationalCode.Location = new System.Drawing.Point(700, 171);
            this.lbNationalCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbNationalCode.Name = "lbNationalCode";
            this.lbNationalCode.Size = new System.Drawing.Size(97, 15);
            this.lbNationalCode.TabIndex = 46;
            this.lbNationalCode.Text = "国家项目编码";
            // 
            // tbNationalCode
            // 
            this.tbNationalCode.Location = new System.Drawing.Point(797, 166);
            this.tbNationalCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbNationalCode.Name = "tbNationalCode";
            this.tbNationalCode.Size = new System.Drawing.Size(225, 25);
            this.tbNationalCode.TabIndex = 47;
            // 
            // lbChargeItemLevel
            // 
            this.lbChargeItemLevel.AutoSize = true;
            this.lbChargeItemLevel.Location = new System.Drawing.Point(1042, 131);
            this.lbChargeItemLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbChargeItemLevel.Name = "lbChargeItemLevel";
            this.lbChargeItemLevel.Size = new System.Drawing.Size(97, 15);
            this.lbChargeItemLevel.TabIndex = 48;
            this.lbChargeItemLevel.Text = "收费项目等级";
            // 
            // lbLocateName
            // 
            this.lbLocateName.AutoSize = true;
            this.lbLocateName.Location = new System.Drawing.Point(1042, 26);
            this.lbLocateName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbLocateName.Name = "lbLocateName";
            this.lbLocateName.Size = new System.Drawing.Size(97, 15);
            this.lbLocateName.TabIndex = 60;
            this.lbLocateName.Text = "省码对应名称";
            // 
            // tbLocateName
            // 
            this.tbLocateName.Location = new System.Drawing.Point(1150, 26);
            this.tbLocateName.Margin = new System.Windows.Forms.Padding(4);
            this.tbLocateName.Name = "tbLocateName";
            this.tbLocateName.Size = new System.Drawing.Size(248, 25);
            this.tbLocateName.TabIndex = 61;
            // 
            // lbSafetyCode
            // 
            this.lbSafetyCode.AutoSize = true;
            this.lbSafetyCode.Location = new System.Drawing.Point(32, 68);
            this.lbSafetyCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSafetyCode.Name = "lbSafetyCode";
            this.lbSafetyCode.Size = new System.Drawing.Size(52, 15);
            this.lbSafetyCode.TabIndex = 62;
            this.lbSafetyCode.Text = "本位码";
            // 
            // tbSafetyCode
            // 
            this.tbSafetyCode.Location = new System.Drawing.Point(103, 61);
            this.tbSafetyCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbSafetyCode.Name = "tbSafetyCode";
            this.tbSafetyCode.Size = new System.Drawing.Size(228, 25);
            this.tbSafetyCode.TabIndex = 63;
            // 
            // lbDosageCode
            // 
            this.lbDosageCode.AutoSize = true;
            this.lbDosageCode.Location = new System.Drawing.Point(354, 69);
            this.lbDosageCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbDosageCode.Name = "lbDosageCode";
            this.lbDosageCode.Size = new System.Drawing.Size(67, 15);
            this.lbDosageCode.TabIndex = 64;
            this.lbDosageCode.Text = "剂型编码";
            // 
            // tbDosageCode
            // 
            this.tbDosageCode.Location = new System.Drawing.Point(453, 61);
            this.tbDosageCode.Margin = new System.Windows.Forms.Padding(4);
            this.tbDosageCode.Name = "tbDosageCode";
            this.tbDosageCode.Size = new System.Drawing.Size(225, 25);
            this.tbDosageCode.TabIndex = 65;
            // 
            // lbUnitOfPackag
            // 
            this.lbUnitOfPackag.AutoSize = true;
            this.lbUnitOfPackag.Location = new System.Drawing.Point(354, 103);
            this.lbUnitOfPackag.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbUnitOfPackag.Name = "lbUnitOfPackag";
            this.lbUnitOfPackag.Size = new System.Drawing.Size(67, 15);
            this.lbUnitOfPackag.TabIndex = 66;
            this.lbUnitOfPackag.Text = "包装单位";
            // 
            // tbUnitOfPackag
            // 
            this.tbUnitOfPackag.Location = new System.Drawing.Point(453, 96);
            this.tbUnitOfPackag.Margin = new System.Windows.Forms.Padding(4);
            this.tbUnitOfPackag.Name = "tbUnitOfPackag";
            this.tbUnitOfPackag.Size = new System.Drawing.Size(225, 25);
            this.tbUnitOfPackag.TabIndex = 67;
            // 
            // lbUnitOfValuation
            // 
            this.lbUnitOfValuation.AutoSize = true;
            this.lbUnitOfValuation.Location = new System.Drawing.Point(700, 101);
            this.lbUnitOfValuation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbUnitOfValuation.Name = "lbUnitOfValuation";
            this.lbUnitOfValuation.Size = new System.Drawing.Size(67, 15);
            this.lbUnitOfValuation.TabIndex = 68;
            this.lbUnitOfValuation.Text = "计价单位";
            // 
            // tbUnitOfValuation
            // 
            this.tbUnitOfValuation.Location = new System.Drawing.Point(797, 96);
            this.tbUnitOfValuation.Margin = new System.Windows.Forms.Padding(4);
            this.tbUnitOfValuation.Name = "tbUnitOfValuation";
            this.tbUnitOfValuation.Size = new System.Drawing.Size(225, 25);
            this.tbUnitOfValuation.TabIndex = 69;
            // 
            // lbStartDate
            // 
            this.lbStartDate.AutoSize = true;
            this.lbStartDate.Location = new System.Drawing.Point(32, 136);
            this.lbStartDate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbStartDate.Name = "lbStartDate";
            this.lbStartDate.Size = new System.Drawing.Size(67, 15);
            this.lbStartDate.TabIndex = 70;
            this.lbStartDate.Text = "开始日期";
            // 
            // tbStartDate
            // 
            this.tbStartDate.Location = new System.Drawing.Point(103, 131);
            this.tbStartDate.Margin = new System.Windows.Forms.Padding(4);
            this.tbStartDate.Name = "tbStartDate";
            this.tbStartDate.Size = new System.Drawing.Size(228, 25);
            this.tbStartDate.TabIndex = 71;
            // 
            // pnlClient
            // 
            this.pnlClient.Controls.Add(this.cbxListType);
            this.pnlClient.Controls.Add(this.cbxChargeItemType);
            this.pnlClient.Controls.Add(this.label3);
            this.pnlClient.Controls.Add(this.label2);
            this.pnlClient.Controls.Add(this.tbMinPackagingQuantity);
            this.pnlClient.Controls.Add(this.label1);
            this.pnlClient.Controls.Add(this.cbxChargeItemLevel);
            this.pnlClient.Controls.Add(this.tbCompany);
            this.pnlClient.Controls.Add(this.lbCompany);
            this.pnlClient.Controls.Add(this.tbNote);
            this.pnlClient.Controls.Add(this.lbNote);
            this.pnlClient.Controls.Add(this.panel2);
            this.pnlClient.Controls.Add(this.tbStartDate);
            this.pnlClient.Controls.Add(this.lbStartDate);
            this.pnlClient.Controls.Add(this.tbUnitOfValuation);
            this.pnlClient.Controls.Add(this.lbUnitOfValuation);
            this.pnlClient.Controls.Add(this.tbUnitOfPackag);
            this.pnlClient.Controls.Add(this.lbUnitOfPackag);
            this.pnlClient.Controls.Add(this.tbDosageCode);
            this.pnlClient.Controls.Add(this.lbDosageCode);
            this.pnlClient.Controls.Add(this.tbSafetyCode);
            this.pnlClient.Controls.Add(this.lbSafetyCode);
            this.pnlClient.Controls.Add(this.tbLocateName);
            this.pnlClient.Controls.Add(this.lbLocateName);
            this.pnlClient.Controls.Add(this.lbChargeItemLevel);
            this.pnlClient.Controls.Add(this.tbNationalCode);
            this.pnlClient.Controls.Add(this.lbNationalCode);
            this.pnlClient.Controls.Add(this.tbNationalName);
            this.pnlClient.Controls.Add(this.lbNationalName);
            this.pnlClient.Controls.Add(this.tbManufacturers);
            this.pnlClient.Controls.Add(this.lbManufacturers);
            this.pnlClient.Controls.Add(this.tbUniqueRecordNO);
            this.pnlClient.Controls.Add(this.lbUniqueRecordNO);
            this.pnlClient.Controls.Add(this.tbVersionName);
            this.pnlClient.Controls.Add(this.lbVersionName);
            this.pnlClient.Controls.Add(this.tbVersionNO);
            this.pnlClient.Controls.Add(this.lbVersionNO);
            this.pnlClient.Controls.Add(this.tbApprovalNO);
            this.pnlClient.Controls.Add(this.lbApprovalNO);
            this.pnlClient.Controls.Add(this.tbPinyinSearchCode);
            this.pnlClient.Controls.Add(this.lbPinyinSearchCode);
            this.pnlClient.Controls.Add(this.tbEndDate);
            this.pnlClient.Controls.Add(this.lbEndDate);
            this.pnlClient.Controls.Add(this.tbSpecification);
            this.pnlClient.Controls.Add(this.lbSpecification);
            this.pnlClient.Controls.Add(this.tbCategory);
            this.pnlClient.Controls.Add(this.lbCategory);
            this.pnlClient.Controls.Add(this.tbDosageName);
            this.pnlClient.Controls.Add(this.lbDosageName);
            this.pnlClient.Controls.Add(this.tbLocateCode);
            this.pnlClient.Controls.Add(this.lbLocateCode);
            this.pnlClient.Controls.Add(this.tbName);
            this.pnlClient.Controls.Add(this.lbName);
            this.pnlClient.Controls.Add(this.tbCode);
            this.pnlClient.Controls.Add(this.lbCode);
            this.pnlClient.Controls.Add(this.panel1);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.pnlClient.Location = new System.Drawing.Point(0, 51);
            this.pnlClient.Margin = new System.Windows.Forms.Padding(4);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(1424, 553);
            this.pnlClient.TabIndex = 1;
            // 
            // cbxListType
            // 
            this.cbxListType.FormattingEnabled = true;
            this.cbxListType.Location = new System.Drawing.Point(797, 240);
            this.cbxListType.Name = "cbxListType";
            this.cbxListType.Size = new System.Drawing.Size(225, 23);
            this.cbxListType.TabIndex = 95;
            // 
            // cbxChargeItemType
            // 
            this.cbxChargeItemType.FormattingEnabled = true;
            this.cbxChargeItemType.Location = new System.Drawing.Point(453, 240);
            this.cbxChargeItemType.Name = "cbxChargeItemType";
            this.cbxChargeItemType.Size = new System.Drawing.Size(225, 23);
            this.cbxChargeItemType.TabIndex = 94;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(698, 244);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 93;
            this.label3.Text = "目录类别";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(354, 244);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 15);
            this.label2.TabIndex = 92;
            this.label2.Text = "收费项目类别";
            // 
            // tbMinPackagingQuantity
            // 
            this.tbMinPackagingQuantity.Location = new System.Drawing.Point(152, 240);
            this.tbMinPackagingQuantity.Margin = new System.Windows.Forms.Padding(4);
            this.tbMinPackagingQuantity.Name = "tbMinPackagingQuantity";
            this.tbMinPackagingQuantity.Size = new System.Drawing.Size(179, 25);
            this.tbMinPackagingQuantity.TabIndex = 91;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 244);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 15);
            this.label1.TabIndex = 90;
            this.label1.Text = "最小包装转换数";
            // 
            // cbxChargeItemLevel
            // 
            this.cbxChargeItemLevel.FormattingEnabled = true;
            this.cbxChargeItemLevel.Items.AddRange(new object[] {
            "甲类",
            "乙类",
            "丙类"});
            this.cbxChargeItemLevel.Location = new System.Drawing.Point(1150, 131);
            this.cbxChargeItemLevel.Name = "cbxChargeItemLevel";
            this.cbxChargeItemLevel.Size = new System.Drawing.Size(248, 23);
            this.cbxChargeItemLevel.TabIndex = 82;
            // 
            // tbCompany
            // 
            this.tbCompany.Location = new System.Drawing.Point(1150, 199);
            this.tbCompany.Margin = new System.Windows.Forms.Padding(4);
            this.tbCompany.Name = "tbCompany";
            this.tbCompany.Size = new System.Drawing.Size(248, 25);
            this.tbCompany.TabIndex = 81;
            // 
            // lbCompany
            // 
            this.lbCompany.AutoSize = true;
            this.lbCompany.Location = new System.Drawing.Point(1043, 201);
            this.lbCompany.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbCompany.Name = "lbCompany";
            this.lbCompany.Size = new System.Drawing.Size(67, 15);
            this.lbCompany.TabIndex = 80;
            this.lbCompany.Text = "销售公司";
            // 
            // tbNote
            // 
            this.tbNote.Location = new System.Drawing.Point(797, 201);
            this.tbNote.Margin = new System.Windows.Forms.Padding(4);
            this.tbNote.Name = "tbNote";
            this.tbNote.Size = new System.Drawing.Size(225, 25);
            this.tbNote.TabIndex = 79;
            // 
            // lbNote
            // 
            this.lbNote.AutoSize = true;
            this.lbNote.Location = new System.Drawing.Point(700, 206);
            this.lbNote.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbNote.Name = "lbNote";
            this.lbNote.Size = new System.Drawing.Size(37, 15);
            this.lbNote.TabIndex = 78;
            this.lbNote.Text = "备注";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbExceptContent);
            this.panel2.Controls.Add(this.gbInstructions);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 293);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1424, 125);
            this.panel2.TabIndex = 77;
            // 
            // gbExceptContent
            // 
            this.gbExceptContent.Controls.Add(this.rtbExceptContent);
            this.gbExceptContent.Dock = System.Windows.Forms.DockStyle.Right;
            this.gbExceptContent.Location = new System.Drawing.Point(752, 0);
            this.gbExceptContent.Name = "gbExceptContent";
            this.gbExceptContent.Size = new System.Drawing.Size(672, 125);
            this.gbExceptContent.TabIndex = 78;
            this.gbExceptContent.TabStop = false;
            this.gbExceptContent.Text = "除外内容ExceptContent";
            // 
            // rtbExceptContent
            // 
            this.rtbExceptContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbExceptContent.Location = new System.Drawing.Point(3, 21);
            this.rtbExceptContent.Name = "rtbExceptContent";
            this.rtbExceptContent.Size = new System.Drawing.Size(666, 101);
            this.rtbExceptContent.TabIndex = 0;
            this.rtbExceptContent.Text = "";
            // 
            // gbInstructions
            // 
            this.gbInstructions.Controls.Add(this.rtbInstructions);
            this.gbInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbInstructions.Location = new System.Drawing.Point(0, 0);
            this.gbInstructions.Name = "gbInstructions";
            this.gbInstructions.Size = new System.Drawing.Size(1424, 125);
            this.gbInstructions.TabIndex = 77;
            this.gbInstructions.TabStop = false;
            this.gbInstructions.Text = "说明Instructions";
            // 
            // rtbInstructions
            // 
            this.rtbInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbInstructions.Location = new System.Drawing.Point(3, 21);
            this.rtbInstructions.Name = "rtbInstructions";
            this.rtbInstructions.Size = new System.Drawing.Size(1418, 101);
            this.rtbInstructions.TabIndex = 0;
            this.rtbInstructions.Text = "";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox3);
            this.panel1.Controls.Add(this.gbConnotation);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 418);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1424, 135);
            this.panel1.TabIndex = 76;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rtbLimitRange);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBox3.Location = new System.Drawing.Point(752, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(672, 135);
            this.groupBox3.TabIndex = 78;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "限制范围";
            // 
            // rtbLimitRange
            // 
            this.rtbLimitRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbLimitRange.Location = new System.Drawing.Point(3, 21);
            this.rtbLimitRange.Name = "rtbLimitRange";
            this.rtbLimitRange.Size = new System.Drawing.Size(666, 111);
            this.rtbLimitRange.TabIndex = 0;
            this.rtbLimitRange.Text = "";
            // 
            // gbConnotation
            // 
            this.gbConnotation.Controls.Add(this.rtbConnotation);
            this.gbConnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbConnotation.Location = new System.Drawing.Point(0, 0);
            this.gbConnotation.Name = "gbConnotation";
            this.gbConnotation.Size = new System.Drawing.Size(1424, 135);
            this.gbConnotation.TabIndex = 77;
            this.gbConnotation.TabStop = false;
            this.gbConnotation.Text = "项目内涵";
            // 
            // rtbConnotation
            // 
            this.rtbConnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbConnotation.Location = new System.Drawing.Point(3, 21);
            this.rtbConnotation.Name = "rtbConnotation";
            this.rtbConnotation.Size = new System.Drawing.Size(1418, 111);
            this.rtbConnotation.TabIndex = 0;
            this.rtbConnotation.Text = "";
            // 
            // AddSingleDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(1424, 667);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlTop);
            this.Font = new System.Drawing.Font("宋体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HelpButton = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AddSingleDirectory";
            this.Text = "单条目录维护";
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlClient.ResumeLayout(false);
            this.pnlClient.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.gbExceptContent.ResumeLayout(false);
            this.gbInstructions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.gbConnotation.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lbCode;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.Label lbLocateCode;
        private System.Windows.Forms.TextBox tbLocateCode;
        private System.Windows.Forms.Label lbDosageName;
        private System.Windows.Forms.TextBox tbDosageName;
        private System.Windows.Forms.Label lbCategory;
        private System.Windows.Forms.TextBox tbCategory;
        private System.Windows.Forms.Label lbSpecification;
        private System.Windows.Forms.TextBox tbSpecification;
        private System.Windows.Forms.Label lbEndDate;
        private System.Windows.Forms.TextBox tbEndDate;
        private System.Windows.Forms.Label lbPinyinSearchCode;
        private System.Windows.Forms.TextBox tbPinyinSearchCode;
        private System.Windows.Forms.Label lbApprovalNO;
        private System.Windows.Forms.TextBox tbApprovalNO;
        private System.Windows.Forms.Label lbVersionNO;
        private System.Windows.Forms.TextBox tbVersionNO;
        private System.Windows.Forms.Label lbVersionName;
        private System.Windows.Forms.TextBox tbVersionName;
        private System.Windows.Forms.Label lbUniqueRecordNO;
        private System.Windows.Forms.TextBox tbUniqueRecordNO;
        private System.Windows.Forms.Label lbManufacturers;
        private System.Windows.Forms.TextBox tbManufacturers;
        private System.Windows.Forms.Label lbNationalName;
        private System.Windows.Forms.TextBox tbNationalName;
        private System.Windows.Forms.Label lbNationalCode;
        private System.Windows.Forms.TextBox tbNationalCode;
        private System.Windows.Forms.Label lbChargeItemLevel;
        private System.Windows.Forms.Label lbLocateName;
        private System.Windows.Forms.TextBox tbLocateName;
        private System.Windows.Forms.Label lbSafetyCode;
        private System.Windows.Forms.TextBox tbSafetyCode;
        private System.Windows.Forms.Label lbDosageCode;
        private System.Windows.Forms.TextBox tbDosageCode;
        private System.Windows.Forms.Label lbUnitOfPackag;
        private System.Windows.Forms.TextBox tbUnitOfPackag;
        private System.Windows.Forms.Label lbUnitOfValuation;
        private System.Windows.Forms.TextBox tbUnitOfValuation;
        private System.Windows.Forms.Label lbStartDate;
        private System.Windows.Forms.TextBox tbStartDate;
        private System.Windows.Forms.Panel pnlClient;
        private System.Windows.Forms.Button btnNo;
        private System.Windows.Forms.Button btnYes;
        /// <summary>
        /// Its nine fixed items define the direcType range; the selected index plus 1 is sent as
        /// HisType.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxDirecType;
        private System.Windows.Forms.CheckBox cbLimitFlag;
        private System.Windows.Forms.CheckBox cbSpecialFlag;
        private System.Windows.Forms.CheckBox cbUseFlag;
        private System.Windows.Forms.CheckBox cbValidFlag;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox gbExceptContent;
        private System.Windows.Forms.RichTextBox rtbExceptContent;
        private System.Windows.Forms.GroupBox gbInstructions;
        private System.Windows.Forms.RichTextBox rtbInstructions;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RichTextBox rtbLimitRange;
        private System.Windows.Forms.GroupBox gbConnotation;
        private System.Windows.Forms.RichTextBox rtbConnotation;
        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.Label lbNote;
        private System.Windows.Forms.TextBox tbCompany;
        private System.Windows.Forms.Label lbCompany;
        /// <summary>
        /// Holds three fixed items; the selected index plus 1, zero-padded, is the ChargeItemLevel
        /// code.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxChargeItemLevel;
        private System.Windows.Forms.CheckBox cbChildFlag;
        /// <summary>
        /// Bound in initForm to the list_type dictionary; its SelectedValue is sent as ListType.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxListType;
        /// <summary>
        /// Bound in initForm to the med_chrgitm_type dictionary; its SelectedValue is sent as
        /// ChargeItemType.
        /// </summary>
        private System.Windows.Forms.ComboBox cbxChargeItemType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbMinPackagingQuantity;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Stays null here, which makes the guard in Dispose skip its branch.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
