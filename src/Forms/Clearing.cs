/*
 * Sets up and drives a multi-tab form that checks settlement totals and runs clearing queries
 * against a center picked from interface combo boxes. On load it fills the interface and
 * dictionary combo boxes, sets grid headers, default selections and month-wide date ranges,
 * maximizes the window and fixes the download folder. Picking an interface in any of the three
 * interface combos copies that row's hospital number, name, center URL and area code, plus fixed
 * operator and version values, into the shared Global.inf and Global.user state that later calls
 * read. The single check menu item runs Check_Single and reports its result.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DordaVik.FormSetter;
using DordaVik.Variables;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using Sunny.UI.Win32;
using DordaVik;
using DordaVik.Business.Clearing;
using DordaVik.Business;
using DordaVik.Helper;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        string txtPath, txtName;
        string finalAchPath;
        /// <summary>
        /// Assigned only in Clearing_Load, so it stays null until the form has loaded.
        /// </summary>
        string fileDir;
        string fileQuryNo;
        int totalrow;
        DataTable datatable;

        private UITabControl uiTabControl1;
        private TabPage tabPage1;
        private UIPanel uiPanel2;
        private UIPanel uiPanel1;
        private TabPage tabPage3;
        private UITabControl uiTabControl3;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private UITabControl uiTabControl2;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private UIGroupBox uiGroupBox1;
        private UIButton btnClose;
        private UIButton btnBatchCheck;
        private UIGroupBox gbDateTime;
        private UIDatetimePicker dpED;
        private UIDatetimePicker dpST;
        private UIGroupBox gbConditionSet;
        private UICheckBoxGroup cbgGroupSet;
        private UILabel uiLabel1;
        private UIComboBox cbxValid;
        private UILabel uiLabel5;
        private UILabel uiLabel4;
        private UIComboBox cbxClrType;
        private UILabel uiLabel3;
        private UIComboBox cbxInsuType;
        private UILabel uiLabel2;
        private UIDataGridView dgvHisSettlRec;
        private UIDataGridView dgvCenterSettlRec;
        private UIDataGridView dgvSettlSummary;
        private UIRichTextBox rtbCheckDetailLog;
        private UIRichTextBox rtbCheckLog;
        private UITextBox tbSettlOption;
        private UIContextMenuStrip cmsCheck;
        private ToolStripMenuItem tsmCheck_Single;
        private ToolStripMenuItem tsmCheckDetail_Single;
        private ToolStripMenuItem tsmCheck_Batch;
        private ToolStripMenuItem tsmCheckDetail_Batch;
        private ToolStripMenuItem tsmHisRecord;
        private ToolStripMenuItem tsmAICheck;
        private UIComboBox cbxInterface;
        private ToolStripMenuItem 导出TXTToolStripMenuItem;
        private ToolStripMenuItem tsmExport;
        private ToolStripMenuItem tsmCompress;
        private ToolStripMenuItem tsmUploadZIP;
        private ToolStripMenuItem tsm3202;
        private ToolStripMenuItem tsmDownload;
        private ToolStripMenuItem tsmUnCompress;
        private ToolStripMenuItem tsmImport;
        private ToolStripMenuItem tsmZIPToSDec;
        private UISymbolButton btnReduceOndDay;
        private UISymbolButton btnAddOneDay;
        private TabPage tabPage2;
        private UIPanel uiPanel4;
        private UITabControl uiTabControl4;
        private TabPage tabPage9;
        private UIDataGridView dgvHisSettlRec_2;
        private UITabControl uiTabControl5;
        private TabPage tabPage12;
        private UIDataGridView dgvClearingSum;
        private UIPanel uiPanel3;
        private UIGroupBox uiGroupBox4;
        private UISymbolButton btnReduceMonth;
        private UISymbolButton btnAddMonth;
        private UIDatetimePicker dpED_2;
        private UIDatetimePicker dpST_2;
        private UIContextMenuStrip cmsClearing;
        private ToolStripMenuItem tmsClearing_2;
        private ToolStripMenuItem tmsHisSettlRecord_2;
        private UIDataGridView dgvClearingData;
        private UIPanel uiPanel5;
        private UIButton btnClose_3;
        private UIButton btnQueryClearing;
        private UIGroupBox uiGroupBox5;
        private UIDatetimePicker dpED_3;
        private UIDatetimePicker dpST_3;
        private UIRadioButtonGroup rbgTimeWay;
        private UIGroupBox uiGroupBox6;
        private UIComboBox cbInterface_3;
        private UIComboBox cbValid_3;
        private UILabel uiLabel13;
        private UILabel uiLabel17;
        private UIButton btnCancleClearing;
        private TabPage tabPage10;
        private UIPanel uiPanel7;
        private UITabControl uiTabControl6;
        private TabPage tabPage14;
        private UIRichTextBox rtbOthCheckResultRecord;
        private UITabControl uiTabControl7;
        private TabPage tabPage15;
        private UIDataGridView dgvOthCheck;
        private UIPanel uiPanel6;
        private UIGroupBox uiGroupBox7;
        private UITextBox uiTextBox1;
        private UIComboBox cbxValid_O;
        private UILabel uiLabel12;
        private UILabel uiLabel14;
        private UIComboBox cbxClrType_O;
        private UILabel uiLabel15;
        private UIComboBox uiComboBox4;
        private UILabel uiLabel16;
        private UIGroupBox uiGroupBox8;
        private UIButton uiButton1;
        private UIButton uiButton2;
        private UIButton uiButton3;
        private UIGroupBox uiGroupBox9;
        private UISymbolButton uiSymbolButton1;
        private UISymbolButton uiSymbolButton2;
        private UIDatetimePicker dpED_O;
        private UIDatetimePicker dpST_O;
        private UIContextMenuStrip cmdOthPlcCheck;
        private ToolStripMenuItem tsmOthPlcCheck;
        private ToolStripMenuItem tsmHandCheck;
        private UIButton btnQuerySettlSummary;
        private UIGroupBox uiGroupBox3;
        private UIButton btnClose_2;
        private UIButton btnPatchClr;
        private UIButton btnQueryClrSum;
        private UIGroupBox uiGroupBox10;
        private UIButton uiButton4;
        private UIButton uiButton5;
        private UIButton Btn_Query;
        private UIContextMenuStrip uiContextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private UIGroupBox uiGroupBox2;
        private UITextBox tbInsuPlc;
        private UILabel uiLabel18;
        private UIComboBox cbOtherPlaceFlag;
        private UILabel uiLabel19;
        private UIComboBox cbClrWay_2;
        private UILabel uiLabel11;
        private UIComboBox cbInterface_2;
        private UITextBox tbSettlOption_2;
        private UIComboBox cbValid_2;
        private UILabel uiLabel6;
        private UILabel uiLabel7;
        private UIComboBox cbClrType_2;
        private UILabel uiLabel8;
        private UIComboBox cbInsutype_2;
        private UILabel uiLabel9;
        private UILabel uiLabel10;
        private UICheckBox ckbFilterSumEqualCash;
        private UIComboBox cbConfirmFlag;
        private UILabel uiLabel20;
        private UIComboBox cbReservelFlag;
        private UILabel uiLabel21;
        private TabPage tabPage11;
        private UIPanel uiPanel8;
        private UIButton btnResultCheck;
        private UIButton uiButton7;
        private UIButton btnQuery;
        private UIContextMenuStrip cmsOtherLocSettleClear;
        private ToolStripMenuItem ToolStripMenuItemSingle;
        private ToolStripMenuItem ToolStripMenuItemSingleCancel;
        private ToolStripMenuItem ToolStripMenuItemAllCancel;
        private UILabel uiLabel22;
        private UIDatetimePicker dpt_Date;
        private UIButton btnCancelResultCheck;
        private UISplitContainer uiSplitContainer1;
        private UITitlePanel tpInsuRecord;
        /// <summary>
        /// Declared public, unlike the other controls, so code outside this form can reach these
        /// two grids directly.
        /// </summary>
        public UIDataGridView dgvMedInsuSettleRecord;
        private UITitlePanel tpHISRecord;
        public UIDataGridView dgvSettlRecord;

        private UIDataGridViewFooter dgvHisSettlRecFooter = new UIDataGridViewFooter();
        private JObject jo9102Rtn = new JObject();
        private string msg = "";
        /// <summary>
        /// Field initializers run before the constructor body, so each form instance gets its own
        /// helper objects before InitializeComponent is called.
        /// </summary>
        private OutOfAreaPatientClearing oopc = new OutOfAreaPatientClearing();
        private InvokeHelper invoker = new InvokeHelper();
        private MIIrisServices mIS = new MIIrisServices();
        private IContainer components = null;

        /// <summary>
        /// Builds the controls first, then asks to be centered on the parent; Clearing_Load later
        /// maximizes the window, which replaces that starting position once the form loads.
        /// </summary>
        public Clearing()
        {
            InitializeComponent();
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Runs once when the form loads and puts every tab into a usable starting state before the
        /// user picks anything.
        /// </summary>
        private void Clearing_Load(object sender, EventArgs e)
        {
            ComboxSetter combox = new ComboxSetter();
            combox.setCbxInterfaceDataSource(cbxInterface);
            combox.setCbxInterfaceDataSource(cbInterface_2);
            combox.setCbxInterfaceDataSource(cbInterface_3);
            // These dictionary combos read Global.inf.interfaceDr as it stands when the form
            // opens, before any interface is picked here; cbxClrType_O is always loaded with "1"
            // instead of the current interface.
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(),"insutype", cbxInsuType);
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "clr_type", cbxClrType);
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "clr_type", cbClrType_2);
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "clr_way", cbClrWay_2);
            combox.setCbxDictionaryDataSource("1", "clr_type", cbxClrType_O);
            
            // The change handlers are attached only after the data sources above are set, so the
            // binding done in this method does not run them or overwrite the global state.
            cbxInterface.SelectedValueChanged += new System.EventHandler(this.cbxInterface_SelectedValueChanged);
            cbInterface_2.SelectedValueChanged += new System.EventHandler(cbInterface_2_SelectedValueChanged);
            cbInterface_3.SelectedValueChanged += new System.EventHandler(this.cbInterface_3_SelectedValueChanged);

            GridViewSetter gridSetter = new GridViewSetter();
            gridSetter.SetHeaderTextOfCheck(dgvSettlSummary);
            gridSetter.SetHeaderTextOfClearing(dgvClearingSum);
            gridSetter.SetHeaderTextOfClearingData(dgvClearingData);
            gridSetter.SetHeaderTextOfOthPlcCheck(dgvOthCheck);
            gridSetter.SetHeaderTextOfQueryDetail(dgvSettlRecord);
            gridSetter.SetHeaderTextOfMedInsuSettlList(dgvMedInsuSettleRecord);
            // All items are checked first and then item 4 is cleared; the reverse order would
            // check item 4 again.
            cbgGroupSet.SelectAll();
            cbgGroupSet.SetItemCheckState(4, false); //异地就医默认不选中

            // cbValid_2 starts on its second entry, while the other two validity combos start on
            // their first.
            cbxValid.SelectedIndex = 0;
            cbValid_2.SelectedIndex = 1;
            cbValid_3.SelectedIndex = 0;
            rbgTimeWay.SelectedIndex = 0;
            cbOtherPlaceFlag.SelectedIndex = 2; //报销类型 3 全部
            cbReservelFlag.SelectedIndex = 2; //冲正标志 3 全部
            cbConfirmFlag.SelectedIndex = 1; //全部
            // The start pickers are set through Text with the day forced to 01, so they begin on
            // the first day of the current month.
            dpST.Text = DateTime.Now.ToString("yyyy-MM-01");
            // Gives the last day of the current month. On day 15 of a 30-day month, AddDays(-14)
            // yields day 1, AddMonths(1) yields day 1 of the next month, and AddDays(-1) yields
            // day 30. The value keeps the current time of day from DateTime.Now.
            this.dpED.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(1).AddDays(-1);
            this.dpST_2.Text = DateTime.Now.ToString("yyyy-MM-01");
            this.dpED_2.Value = DateTime.Now.AddDays(1 - DateTime.Now.Day).AddMonths(1).AddDays(-1);
            // The third tab's end picker defaults to the current moment and its start picker is
            // left at the designer value.
            this.dpED_3.Value = DateTime.Now;

            WindowState = FormWindowState.Maximized;


            // The Download folder of the working directory, where the center's files are
            // downloaded and unpacked.
            fileDir = Environment.CurrentDirectory + "\\Download";

        }

        /// <summary>
        /// Copies the selected interface row into the shared global state and then reloads
        /// cbxInsuType and cbxClrType for that interface. It reads the bound DataTable by
        /// SelectedIndex, so an item must be selected and the table must contain the HospitalNO,
        /// HospitalName, CenterURL, AreaCode and ID columns.
        /// </summary>
        private void cbxInterface_SelectedValueChanged(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbxInterface.DataSource;            
            int index = this.cbxInterface.SelectedIndex;
            Global.inf.hospitalNO = dt.Rows[index]["HospitalNO"].ToString();
            Global.inf.hospitalName = dt.Rows[index]["HospitalName"].ToString();
            Global.inf.centerURL = dt.Rows[index]["CenterURL"].ToString();
            Global.inf.areaCode = dt.Rows[index]["AreaCode"].ToString();
            // The user and request fields get the same fixed values on every selection, replacing
            // whatever an earlier selection or another tab wrote, because Global is shared by all
            // three tabs.
            Global.user.name = "0";
            Global.user.ID = "0";
            Global.inf.operatoType = "3"; //操作员类型
            Global.inf.version = "v1.0";
            Global.inf.recivedSystem = "SY";
            // int.Parse throws if the ID column does not hold an integer, and in that case the
            // dictionary reload below does not run.
            Global.inf.interfaceDr = int.Parse(dt.Rows[index]["ID"].ToString());
            ComboxSetter combox = new ComboxSetter();
            // The raw ID text is passed here; it holds the same value just stored in interfaceDr.
            combox.setCbxDictionaryDataSource(dt.Rows[index]["ID"].ToString(), "insutype", cbxInsuType);
            combox.setCbxDictionaryDataSource(dt.Rows[index]["ID"].ToString(), "clr_type", cbxClrType);
        }

        /// <summary>
        /// Mirrors cbxInterface_SelectedValueChanged for the second tab, but reloads cbClrType_2
        /// and cbClrWay_2, using interfaceDr as it was just set from the selected row.
        /// </summary>
        private void cbInterface_2_SelectedValueChanged(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbInterface_2.DataSource;            
            int index = this.cbInterface_2.SelectedIndex;
            Global.inf.hospitalNO = dt.Rows[index]["HospitalNO"].ToString();
            Global.inf.hospitalName = dt.Rows[index]["HospitalName"].ToString();
            Global.inf.centerURL = dt.Rows[index]["CenterURL"].ToString();
            Global.inf.areaCode = dt.Rows[index]["AreaCode"].ToString();
            Global.user.name = "0";
            Global.user.ID = "0";
            Global.inf.operatoType = "3"; //操作员类型
            Global.inf.version = "v1.0";
            Global.inf.recivedSystem = "SY";
            Global.inf.interfaceDr = int.Parse(dt.Rows[index]["ID"].ToString());
            ComboxSetter combox = new ComboxSetter();
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "clr_type", cbClrType_2);
            combox.setCbxDictionaryDataSource(Global.inf.interfaceDr.ToString(), "clr_way", cbClrWay_2);
        }
        /// <summary>
        /// For the third tab it writes the center fields and the fixed user and request values
        /// only. Global.inf.interfaceDr and the dictionary combos keep the values left by the last
        /// selection in another tab.
        /// </summary>
        private void cbInterface_3_SelectedValueChanged(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbInterface_3.DataSource;
            int index = this.cbInterface_3.SelectedIndex;
            Global.inf.hospitalNO = dt.Rows[index]["HospitalNO"].ToString();
            Global.inf.hospitalName = dt.Rows[index]["HospitalName"].ToString();
            Global.inf.centerURL = dt.Rows[index]["CenterURL"].ToString();
            Global.inf.areaCode = dt.Rows[index]["AreaCode"].ToString();
            Global.user.name = "0";
            Global.user.ID = "0";
            Global.inf.operatoType = "3"; //操作员类型
            Global.inf.version = "v1.0";
            Global.inf.recivedSystem = "SY";
        }

        /// <summary>
        /// Leaves e.Cancel untouched, so the check context menu opens without any condition.
        /// </summary>
        private void cmsCheck_Opening(object sender, CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs the summary check for the current selection and shows the outcome in a message box.
        /// </summary>
        private void tsmCheck_Single_Click(object sender, EventArgs e)
        {
            string err_msg = "";
            // Any non-zero return counts as failure, and the text placed in err_msg is appended to
            // the failure message; only zero is treated as success.
            if (Check_Single(out err_msg) != 0)
            {
                MessageBox.Show("对总账失败：" + err_msg);
            }
            else
            {
                // Clears the red that a failed batch check left on the checked summary row.
                if (this.dgvSettlSummary.SelectedIndex != -1)
                {
                    dgvSettlSummary.Rows[this.dgvSettlSummary.SelectedIndex].DefaultCellStyle.BackColor = Color.White;
                }
                MessageBox.Show("对总账成功");
            }
        }

    }
}
