namespace DordaVik.Forms
{
    public partial class Clearing : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            uiTabControl1 = new Sunny.UI.UITabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            uiPanel2 = new Sunny.UI.UIPanel();
            uiTabControl3 = new Sunny.UI.UITabControl();
            tabPage6 = new System.Windows.Forms.TabPage();
            dgvHisSettlRec = new Sunny.UI.UIDataGridView();
            tabPage7 = new System.Windows.Forms.TabPage();
            dgvCenterSettlRec = new Sunny.UI.UIDataGridView();
            tabPage8 = new System.Windows.Forms.TabPage();
            rtbCheckDetailLog = new Sunny.UI.UIRichTextBox();
            uiTabControl2 = new Sunny.UI.UITabControl();
            tabPage4 = new System.Windows.Forms.TabPage();
            dgvSettlSummary = new Sunny.UI.UIDataGridView();
            cmsCheck = new Sunny.UI.UIContextMenuStrip();
            tsmCheck_Single = new System.Windows.Forms.ToolStripMenuItem();
            tsmCheckDetail_Single = new System.Windows.Forms.ToolStripMenuItem();
            tsmCheck_Batch = new System.Windows.Forms.ToolStripMenuItem();
            tsmCheckDetail_Batch = new System.Windows.Forms.ToolStripMenuItem();
            tsmHisRecord = new System.Windows.Forms.ToolStripMenuItem();
            tsmAICheck = new System.Windows.Forms.ToolStripMenuItem();
            导出TXTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tsmExport = new System.Windows.Forms.ToolStripMenuItem();
            tsmCompress = new System.Windows.Forms.ToolStripMenuItem();
            tsmZIPToSDec = new System.Windows.Forms.ToolStripMenuItem();
            tsmUploadZIP = new System.Windows.Forms.ToolStripMenuItem();
            tsm3202 = new System.Windows.Forms.ToolStripMenuItem();
            tsmDownload = new System.Windows.Forms.ToolStripMenuItem();
            tsmUnCompress = new System.Windows.Forms.ToolStripMenuItem();
            tsmImport = new System.Windows.Forms.ToolStripMenuItem();
            tsmHandCheck = new System.Windows.Forms.ToolStripMenuItem();
            tabPage5 = new System.Windows.Forms.TabPage();
            rtbCheckLog = new Sunny.UI.UIRichTextBox();
            uiPanel1 = new Sunny.UI.UIPanel();
            gbConditionSet = new Sunny.UI.UIGroupBox();
            cbReservelFlag = new Sunny.UI.UIComboBox();
            uiLabel21 = new Sunny.UI.UILabel();
            cbConfirmFlag = new Sunny.UI.UIComboBox();
            uiLabel20 = new Sunny.UI.UILabel();
            ckbFilterSumEqualCash = new Sunny.UI.UICheckBox();
            cbxInterface = new Sunny.UI.UIComboBox();
            tbSettlOption = new Sunny.UI.UITextBox();
            cbxValid = new Sunny.UI.UIComboBox();
            uiLabel5 = new Sunny.UI.UILabel();
            uiLabel4 = new Sunny.UI.UILabel();
            cbxClrType = new Sunny.UI.UIComboBox();
            uiLabel3 = new Sunny.UI.UILabel();
            cbxInsuType = new Sunny.UI.UIComboBox();
            uiLabel2 = new Sunny.UI.UILabel();
            uiLabel1 = new Sunny.UI.UILabel();
            cbgGroupSet = new Sunny.UI.UICheckBoxGroup();
            uiGroupBox1 = new Sunny.UI.UIGroupBox();
            uiGroupBox10 = new Sunny.UI.UIGroupBox();
            uiButton4 = new Sunny.UI.UIButton();
            uiButton5 = new Sunny.UI.UIButton();
            Btn_Query = new Sunny.UI.UIButton();
            btnQuerySettlSummary = new Sunny.UI.UIButton();
            btnClose = new Sunny.UI.UIButton();
            btnBatchCheck = new Sunny.UI.UIButton();
            gbDateTime = new Sunny.UI.UIGroupBox();
            btnReduceOndDay = new Sunny.UI.UISymbolButton();
            btnAddOneDay = new Sunny.UI.UISymbolButton();
            dpED = new Sunny.UI.UIDatetimePicker();
            dpST = new Sunny.UI.UIDatetimePicker();
            tabPage10 = new System.Windows.Forms.TabPage();
            uiPanel7 = new Sunny.UI.UIPanel();
            uiTabControl6 = new Sunny.UI.UITabControl();
            tabPage14 = new System.Windows.Forms.TabPage();
            rtbOthCheckResultRecord = new Sunny.UI.UIRichTextBox();
            uiTabControl7 = new Sunny.UI.UITabControl();
            tabPage15 = new System.Windows.Forms.TabPage();
            dgvOthCheck = new Sunny.UI.UIDataGridView();
            cmdOthPlcCheck = new Sunny.UI.UIContextMenuStrip();
            tsmOthPlcCheck = new System.Windows.Forms.ToolStripMenuItem();
            uiPanel6 = new Sunny.UI.UIPanel();
            uiGroupBox7 = new Sunny.UI.UIGroupBox();
            uiTextBox1 = new Sunny.UI.UITextBox();
            cbxValid_O = new Sunny.UI.UIComboBox();
            uiLabel12 = new Sunny.UI.UILabel();
            uiLabel14 = new Sunny.UI.UILabel();
            cbxClrType_O = new Sunny.UI.UIComboBox();
            uiLabel15 = new Sunny.UI.UILabel();
            uiComboBox4 = new Sunny.UI.UIComboBox();
            uiLabel16 = new Sunny.UI.UILabel();
            uiGroupBox8 = new Sunny.UI.UIGroupBox();
            uiButton1 = new Sunny.UI.UIButton();
            uiButton2 = new Sunny.UI.UIButton();
            uiButton3 = new Sunny.UI.UIButton();
            uiGroupBox9 = new Sunny.UI.UIGroupBox();
            uiSymbolButton1 = new Sunny.UI.UISymbolButton();
            uiSymbolButton2 = new Sunny.UI.UISymbolButton();
            dpED_O = new Sunny.UI.UIDatetimePicker();
            dpST_O = new Sunny.UI.UIDatetimePicker();
            tabPage2 = new System.Windows.Forms.TabPage();
            uiPanel4 = new Sunny.UI.UIPanel();
            uiTabControl4 = new Sunny.UI.UITabControl();
            tabPage9 = new System.Windows.Forms.TabPage();
            dgvHisSettlRec_2 = new Sunny.UI.UIDataGridView();
            uiTabControl5 = new Sunny.UI.UITabControl();
            tabPage12 = new System.Windows.Forms.TabPage();
            dgvClearingSum = new Sunny.UI.UIDataGridView();
            cmsClearing = new Sunny.UI.UIContextMenuStrip();
            tmsClearing_2 = new System.Windows.Forms.ToolStripMenuItem();
            tmsHisSettlRecord_2 = new System.Windows.Forms.ToolStripMenuItem();
            uiPanel3 = new Sunny.UI.UIPanel();
            uiGroupBox2 = new Sunny.UI.UIGroupBox();
            tbInsuPlc = new Sunny.UI.UITextBox();
            uiLabel18 = new Sunny.UI.UILabel();
            cbOtherPlaceFlag = new Sunny.UI.UIComboBox();
            uiLabel19 = new Sunny.UI.UILabel();
            cbClrWay_2 = new Sunny.UI.UIComboBox();
            uiLabel11 = new Sunny.UI.UILabel();
            cbInterface_2 = new Sunny.UI.UIComboBox();
            tbSettlOption_2 = new Sunny.UI.UITextBox();
            cbValid_2 = new Sunny.UI.UIComboBox();
            uiLabel6 = new Sunny.UI.UILabel();
            uiLabel7 = new Sunny.UI.UILabel();
            cbClrType_2 = new Sunny.UI.UIComboBox();
            uiLabel8 = new Sunny.UI.UILabel();
            cbInsutype_2 = new Sunny.UI.UIComboBox();
            uiLabel9 = new Sunny.UI.UILabel();
            uiLabel10 = new Sunny.UI.UILabel();
            uiGroupBox3 = new Sunny.UI.UIGroupBox();
            btnClose_2 = new Sunny.UI.UIButton();
            btnPatchClr = new Sunny.UI.UIButton();
            btnQueryClrSum = new Sunny.UI.UIButton();
            uiGroupBox4 = new Sunny.UI.UIGroupBox();
            btnReduceMonth = new Sunny.UI.UISymbolButton();
            btnAddMonth = new Sunny.UI.UISymbolButton();
            dpED_2 = new Sunny.UI.UIDatetimePicker();
            dpST_2 = new Sunny.UI.UIDatetimePicker();
            tabPage3 = new System.Windows.Forms.TabPage();
            dgvClearingData = new Sunny.UI.UIDataGridView();
            uiPanel5 = new Sunny.UI.UIPanel();
            btnCancleClearing = new Sunny.UI.UIButton();
            uiGroupBox6 = new Sunny.UI.UIGroupBox();
            cbInterface_3 = new Sunny.UI.UIComboBox();
            cbValid_3 = new Sunny.UI.UIComboBox();
            uiLabel13 = new Sunny.UI.UILabel();
            uiLabel17 = new Sunny.UI.UILabel();
            rbgTimeWay = new Sunny.UI.UIRadioButtonGroup();
            btnClose_3 = new Sunny.UI.UIButton();
            btnQueryClearing = new Sunny.UI.UIButton();
            uiGroupBox5 = new Sunny.UI.UIGroupBox();
            dpED_3 = new Sunny.UI.UIDatetimePicker();
            dpST_3 = new Sunny.UI.UIDatetimePicker();
            tabPage11 = new System.Windows.Forms.TabPage();
            uiSplitContainer1 = new Sunny.UI.UISplitContainer();
            tpInsuRecord = new Sunny.UI.UITitlePanel();
            dgvMedInsuSettleRecord = new Sunny.UI.UIDataGridView();
            tpHISRecord = new Sunny.UI.UITitlePanel();
            dgvSettlRecord = new Sunny.UI.UIDataGridView();
            cmsOtherLocSettleClear = new Sunny.UI.UIContextMenuStrip();
            ToolStripMenuItemSingle = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemSingleCancel = new System.Windows.Forms.ToolStripMenuItem();
            ToolStripMenuItemAllCancel = new System.Windows.Forms.ToolStripMenuItem();
            uiPanel8 = new Sunny.UI.UIPanel();
            btnCancelResultCheck = new Sunny.UI.UIButton();
            uiLabel22 = new Sunny.UI.UILabel();
            dpt_Date = new Sunny.UI.UIDatetimePicker();
            btnResultCheck = new Sunny.UI.UIButton();
            uiButton7 = new Sunny.UI.UIButton();
            btnQuery = new Sunny.UI.UIButton();
            uiContextMenuStrip1 = new Sunny.UI.UIContextMenuStrip();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            uiTabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            uiPanel2.SuspendLayout();
            uiTabControl3.SuspendLayout();
            tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvHisSettlRec).BeginInit();
            tabPage7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvCenterSettlRec).BeginInit();
            tabPage8.SuspendLayout();
            uiTabControl2.SuspendLayout();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvSettlSummary).BeginInit();
            cmsCheck.SuspendLayout();
            tabPage5.SuspendLayout();
            uiPanel1.SuspendLayout();
            gbConditionSet.SuspendLayout();
            uiGroupBox1.SuspendLayout();
            uiGroupBox10.SuspendLayout();
            gbDateTime.SuspendLayout();
            tabPage10.SuspendLayout();
            uiPanel7.SuspendLayout();
            uiTabControl6.SuspendLayout();
            tabPage14.SuspendLayout();
            uiTabControl7.SuspendLayout();
            tabPage15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvOthCheck).BeginInit();
            cmdOthPlcCheck.SuspendLayout();
            uiPanel6.SuspendLayout();
            uiGroupBox7.SuspendLayout();
            uiGroupBox8.SuspendLayout();
            uiGroupBox9.SuspendLayout();
            tabPage2.SuspendLayout();
            uiPanel4.SuspendLayout();
            uiTabControl4.SuspendLayout();
            tabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvHisSettlRec_2).BeginInit();
            uiTabControl5.SuspendLayout();
            tabPage12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvClearingSum).BeginInit();
            cmsClearing.SuspendLayout();
            uiPanel3.SuspendLayout();
            uiGroupBox2.SuspendLayout();
            uiGroupBox3.SuspendLayout();
            uiGroupBox4.SuspendLayout();
            tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvClearingData).BeginInit();
            uiPanel5.SuspendLayout();
            uiGroupBox6.SuspendLayout();
            uiGroupBox5.SuspendLayout();
            tabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)uiSplitContainer1).BeginInit();
            uiSplitContainer1.Panel1.SuspendLayout();
            uiSplitContainer1.Panel2.SuspendLayout();
            uiSplitContainer1.SuspendLayout();
            tpInsuRecord.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvMedInsuSettleRecord).BeginInit();
            tpHISRecord.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvSettlRecord).BeginInit();
            cmsOtherLocSettleClear.SuspendLayout();
            uiPanel8.SuspendLayout();
            uiContextMenuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // uiTabControl1
            // 
            uiTabControl1.Controls.Add(tabPage1);
            uiTabControl1.Controls.Add(tabPage10);
            uiTabControl1.Controls.Add(tabPage2);
            uiTabControl1.Controls.Add(tabPage3);
            uiTabControl1.Controls.Add(tabPage11);
            uiTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            uiTabControl1.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl1.ItemSize = new System.Drawing.Size(150, 30);
            uiTabControl1.Location = new System.Drawing.Point(0, 0);
            uiTabControl1.MainPage = "";
            uiTabControl1.Name = "uiTabControl1";
            uiTabControl1.SelectedIndex = 0;
            uiTabControl1.Size = new System.Drawing.Size(1321, 728);
            uiTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            uiTabControl1.TabIndex = 0;
            uiTabControl1.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(uiPanel2);
            tabPage1.Controls.Add(uiPanel1);
            tabPage1.Location = new System.Drawing.Point(0, 30);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new System.Drawing.Size(1321, 698);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "本地对账";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // uiPanel2
            // 
            uiPanel2.Controls.Add(uiTabControl3);
            uiPanel2.Controls.Add(uiTabControl2);
            uiPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            uiPanel2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiPanel2.Location = new System.Drawing.Point(228, 0);
            uiPanel2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiPanel2.MinimumSize = new System.Drawing.Size(1, 1);
            uiPanel2.Name = "uiPanel2";
            uiPanel2.Size = new System.Drawing.Size(1093, 698);
            uiPanel2.TabIndex = 3;
            uiPanel2.Text = null;
            uiPanel2.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiPanel2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTabControl3
            // 
            uiTabControl3.Controls.Add(tabPage6);
            uiTabControl3.Controls.Add(tabPage7);
            uiTabControl3.Controls.Add(tabPage8);
            uiTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            uiTabControl3.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            uiTabControl3.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl3.ItemSize = new System.Drawing.Size(150, 25);
            uiTabControl3.Location = new System.Drawing.Point(0, 424);
            uiTabControl3.MainPage = "";
            uiTabControl3.Name = "uiTabControl3";
            uiTabControl3.SelectedIndex = 0;
            uiTabControl3.Size = new System.Drawing.Size(1093, 274);
            uiTabControl3.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            uiTabControl3.TabIndex = 1;
            uiTabControl3.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl3.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(dgvHisSettlRec);
            tabPage6.Location = new System.Drawing.Point(0, 25);
            tabPage6.Name = "tabPage6";
            tabPage6.Size = new System.Drawing.Size(1093, 249);
            tabPage6.TabIndex = 0;
            tabPage6.Text = "HIS结算记录";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // dgvHisSettlRec
            // 
            dgvHisSettlRec.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvHisSettlRec.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dgvHisSettlRec.BackgroundColor = System.Drawing.Color.White;
            dgvHisSettlRec.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvHisSettlRec.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            dgvHisSettlRec.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvHisSettlRec.DefaultCellStyle = dataGridViewCellStyle3;
            dgvHisSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvHisSettlRec.EnableHeadersVisualStyles = false;
            dgvHisSettlRec.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvHisSettlRec.GridColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dgvHisSettlRec.Location = new System.Drawing.Point(0, 0);
            dgvHisSettlRec.Name = "dgvHisSettlRec";
            dgvHisSettlRec.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dataGridViewCellStyle4.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvHisSettlRec.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dgvHisSettlRec.RowHeadersWidth = 51;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvHisSettlRec.RowsDefaultCellStyle = dataGridViewCellStyle5;
            dgvHisSettlRec.RowTemplate.Height = 23;
            dgvHisSettlRec.SelectedIndex = -1;
            dgvHisSettlRec.Size = new System.Drawing.Size(1093, 249);
            dgvHisSettlRec.StripeOddColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvHisSettlRec.TabIndex = 1;
            dgvHisSettlRec.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            dgvHisSettlRec.RowStateChanged += dgvHisSettlRec_RowStateChanged;
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(dgvCenterSettlRec);
            tabPage7.Location = new System.Drawing.Point(0, 25);
            tabPage7.Name = "tabPage7";
            tabPage7.Size = new System.Drawing.Size(1093, 249);
            tabPage7.TabIndex = 1;
            tabPage7.Text = "中心结算记录";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // dgvCenterSettlRec
            // 
            dgvCenterSettlRec.AllowUserToAddRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvCenterSettlRec.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            dgvCenterSettlRec.BackgroundColor = System.Drawing.Color.White;
            dgvCenterSettlRec.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle7.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvCenterSettlRec.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            dgvCenterSettlRec.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvCenterSettlRec.DefaultCellStyle = dataGridViewCellStyle8;
            dgvCenterSettlRec.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvCenterSettlRec.EnableHeadersVisualStyles = false;
            dgvCenterSettlRec.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvCenterSettlRec.GridColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dgvCenterSettlRec.Location = new System.Drawing.Point(0, 0);
            dgvCenterSettlRec.Name = "dgvCenterSettlRec";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dataGridViewCellStyle9.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle9.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvCenterSettlRec.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dgvCenterSettlRec.RowHeadersWidth = 51;
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvCenterSettlRec.RowsDefaultCellStyle = dataGridViewCellStyle10;
            dgvCenterSettlRec.RowTemplate.Height = 23;
            dgvCenterSettlRec.SelectedIndex = -1;
            dgvCenterSettlRec.Size = new System.Drawing.Size(1093, 249);
            dgvCenterSettlRec.StripeOddColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvCenterSettlRec.TabIndex = 1;
            dgvCenterSettlRec.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage8
            // 
            tabPage8.Controls.Add(rtbCheckDetailLog);
            tabPage8.Location = new System.Drawing.Point(0, 25);
            tabPage8.Name = "tabPage8";
            tabPage8.Size = new System.Drawing.Size(1093, 249);
            tabPage8.TabIndex = 2;
            tabPage8.Text = "对明细账结果记录";
            tabPage8.UseVisualStyleBackColor = true;
            // 
            // rtbCheckDetailLog
            // 
            rtbCheckDetailLog.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbCheckDetailLog.FillColor = System.Drawing.Color.White;
            rtbCheckDetailLog.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            rtbCheckDetailLog.Location = new System.Drawing.Point(0, 0);
            rtbCheckDetailLog.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            rtbCheckDetailLog.MinimumSize = new System.Drawing.Size(1, 1);
            rtbCheckDetailLog.Name = "rtbCheckDetailLog";
            rtbCheckDetailLog.Padding = new System.Windows.Forms.Padding(2);
            rtbCheckDetailLog.ShowText = false;
            rtbCheckDetailLog.Size = new System.Drawing.Size(1093, 249);
            rtbCheckDetailLog.Style = Sunny.UI.UIStyle.Custom;
            rtbCheckDetailLog.TabIndex = 0;
            rtbCheckDetailLog.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            rtbCheckDetailLog.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiTabControl2
            // 
            uiTabControl2.Controls.Add(tabPage4);
            uiTabControl2.Controls.Add(tabPage5);
            uiTabControl2.Dock = System.Windows.Forms.DockStyle.Top;
            uiTabControl2.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            uiTabControl2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl2.ItemSize = new System.Drawing.Size(150, 25);
            uiTabControl2.Location = new System.Drawing.Point(0, 0);
            uiTabControl2.MainPage = "";
            uiTabControl2.Name = "uiTabControl2";
            uiTabControl2.SelectedIndex = 0;
            uiTabControl2.Size = new System.Drawing.Size(1093, 424);
            uiTabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            uiTabControl2.TabIndex = 0;
            uiTabControl2.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiTabControl2.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(dgvSettlSummary);
            tabPage4.Location = new System.Drawing.Point(0, 25);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new System.Drawing.Size(1093, 399);
            tabPage4.TabIndex = 0;
            tabPage4.Text = "结算汇总数据";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // dgvSettlSummary
            // 
            dgvSettlSummary.AllowUserToAddRows = false;
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvSettlSummary.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle11;
            dgvSettlSummary.BackgroundColor = System.Drawing.Color.White;
            dgvSettlSummary.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle12.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle12.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvSettlSummary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle12;
            dgvSettlSummary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSettlSummary.ContextMenuStrip = cmsCheck;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle13.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvSettlSummary.DefaultCellStyle = dataGridViewCellStyle13;
            dgvSettlSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvSettlSummary.EnableHeadersVisualStyles = false;
            dgvSettlSummary.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvSettlSummary.GridColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dgvSettlSummary.Location = new System.Drawing.Point(0, 0);
            dgvSettlSummary.Name = "dgvSettlSummary";
            dgvSettlSummary.ReadOnly = true;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dataGridViewCellStyle14.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 134);
            dataGridViewCellStyle14.ForeColor = System.Drawing.Color.FromArgb(48, 48, 48);
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.FromArgb(80, 160, 255);
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvSettlSummary.RowHeadersDefaultCellStyle = dataGridViewCellStyle14;
            dgvSettlSummary.RowHeadersWidth = 30;
            dgvSettlSummary.RowHeight = 30;
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            dgvSettlSummary.RowsDefaultCellStyle = dataGridViewCellStyle15;
            dgvSettlSummary.RowTemplate.Height = 30;
            dgvSettlSummary.SelectedIndex = -1;
            dgvSettlSummary.Size = new System.Drawing.Size(1093, 399);
            dgvSettlSummary.StripeOddColor = System.Drawing.Color.FromArgb(235, 243, 255);
            dgvSettlSummary.TabIndex = 0;
            dgvSettlSummary.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            dgvSettlSummary.RowStateChanged += dgvSettlSummary_RowStateChanged;
            dgvSettlSummary.CellDoubleClick += dgvSettlSummary_CellDoubleClick;
            // 
            // cmsCheck
            // 
            cmsCheck.BackColor = System.Drawing.Color.FromArgb(243, 249, 255);
            cmsCheck.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cmsCheck.ImageScalingSize = new System.Drawing.Size(20, 20);
            cmsCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmCheck_Single, tsmCheckDetail_Single, tsmCheck_Batch, tsmCheckDetail_Batch, tsmHisRecord, tsmAICheck, 导出TXTToolStripMenuItem });
            cmsCheck.Name = "cmsCheck";
            cmsCheck.Size = new System.Drawing.Size(220, 208);
            cmsCheck.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            cmsCheck.Opening += cmsCheck_Opening;
            // 
            // tsmCheck_Single
            // 
            tsmCheck_Single.Name = "tsmCheck_Single";
            tsmCheck_Single.Size = new System.Drawing.Size(219, 26);
            tsmCheck_Single.Text = "单条对总账-3201";
            tsmCheck_Single.Click += tsmCheck_Single_Click;
            // 
            // tsmCheckDetail_Single
            // 
            tsmCheckDetail_Single.Name = "tsmCheckDetail_Single";
            tsmCheckDetail_Single.Size = new System.Drawing.Size(219, 26);
            tsmCheckDetail_Single.Text = "单条对明细账-3202";
            tsmCheckDetail_Single.Click += tsmCheckDetail_Single_Click;
            // 
            // tsmCheck_Batch
            // 
            tsmCheck_Batch.Name = "tsmCheck_Batch";
            tsmCheck_Batch.Size = new System.Drawing.Size(219, 26);
            tsmCheck_Batch.Text = "批量对总账";
            tsmCheck_Batch.Click += tsmCheck_Batch_Click;
            // 
            // tsmCheckDetail_Batch
            // 
            tsmCheckDetail_Batch.Name = "tsmCheckDetail_Batch";
            tsmCheckDetail_Batch.Size = new System.Drawing.Size(219, 26);
            tsmCheckDetail_Batch.Text = "批量对明细账";
            // 
            // tsmHisRecord
            // 
            tsmHisRecord.Name = "tsmHisRecord";
            tsmHisRecord.Size = new System.Drawing.Size(219, 26);
            tsmHisRecord.Text = "查看HIS记录明细 ";
            tsmHisRecord.Click += tsmHisRecord_Click;
            // 
            // tsmAICheck
            // 
            tsmAICheck.Name = "tsmAICheck";
            tsmAICheck.Size = new System.Drawing.Size(219, 26);
            tsmAICheck.Text = "智能比对";
            tsmAICheck.Click += tsmAICheck_Click;
            // 
            // 导出TXTToolStripMenuItem
            // 
            导出TXTToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmExport, tsmCompress, tsmZIPToSDec, tsmUploadZIP, tsm3202, tsmDownload, tsmUnCompress, tsmImport, tsmHandCheck });
            导出TXTToolStripMenuItem.Name = "导出TXTToolStripMenuItem";
            导出TXTToolStripMenuItem.Size = new System.Drawing.Size(219, 26);
            导出TXTToolStripMenuItem.Text = "附属功能";
            // 
            // tsmExport
            // 
            tsmExport.Name = "tsmExport";
            tsmExport.Size = new System.Drawing.Size(217, 26);
            tsmExport.Text = "导出TXT";
            tsmExport.Click += tsmExport_Click;
            // 
            // tsmCompress
            // 
            tsmCompress.Name = "tsmCompress";
            tsmCompress.Size = new System.Drawing.Size(217, 26);
            tsmCompress.Text = "TXT压缩为ZIP";
            tsmCompress.Click += tsmCompress_Click;
            // 
            // tsmZIPToSDec
            // 
            tsmZIPToSDec.Name = "tsmZIPToSDec";
            tsmZIPToSDec.Size = new System.Drawing.Size(217, 26);
            tsmZIPToSDec.Text = "ZIP转为有符号整数";
            tsmZIPToSDec.Click += tsmZIPToSDec_Click;
            // 
            // tsmUploadZIP
            // 
            tsmUploadZIP.Name = "tsmUploadZIP";
            tsmUploadZIP.Size = new System.Drawing.Size(217, 26);
            tsmUploadZIP.Text = "上传ZIP";
            tsmUploadZIP.Click += tsmUploadZIP_Click;
            // 
            // tsm3202
            // 
            tsm3202.Name = "tsm3202";
            tsm3202.Size = new System.Drawing.Size(217, 26);
            tsm3202.Text = "明细对账(3202)";
            tsm3202.Click += tsm3202_Click;
            // 
            // tsmDownload
            // 
            tsmDownload.Name = "tsmDownload";
            tsmDownload.Size = new System.Drawing.Size(217, 26);
            tsmDownload.Text = "下载文件";
            tsmDownload.Click += tsmDownload_Click;
            // 
            // tsmUnCompress
            // 
            tsmUnCompress.Name = "tsmUnCompress";
            tsmUnCompress.Size = new System.Drawing.Size(217, 26);
            tsmUnCompress.Text = "解压文件";
            tsmUnCompress.Click += tsmUnCompress_Click;
            // 
            // tsmImport
            // 
            tsmImport.Name = "tsmImport";
            tsmImport.Size = new System.Drawing.Size(217, 26);
            tsmImport.Text = "导入文件";
            tsmImport.Click += tsmImport_Click;
            // 
            // tsmHandCheck
            // 
            tsmHandCheck.Name = "tsmHandCheck";
            tsmHandCheck.Size = new System.Drawing.Size(217, 26);
            tsmHandCheck.Text = "手工对账";
            tsmHandCheck.Click += tsmHandCheck_Click;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(rtbCheckLog);
            tabPage5.Location = new System.Drawing.Point(0, 25);
            tabPage5.Name = "tabPage5";
            tabPage5.Size = new System.Drawing.Size(1093, 399);
            tabPage5.TabIndex = 1;
            tabPage5.Text = "对总账结果记录";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // rtbCheckLog
            // 
            rtbCheckLog.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbCheckLog.FillColor = System.Drawing.Color.White;
            rtbCheckLog.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            rtbCheckLog.Location = new System.Drawing.Point(0, 0);
            rtbCheckLog.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            rtbCheckLog.MinimumSize = new System.Drawing.Size(1, 1);
            rtbCheckLog.Name = "rtbCheckLog";
            rtbCheckLog.Padding = new System.Windows.Forms.Padding(2);
            rtbCheckLog.ShowText = false;
            rtbCheckLog.Size = new System.Drawing.Size(1093, 399);
            rtbCheckLog.Style = Sunny.UI.UIStyle.Custom;
            rtbCheckLog.TabIndex = 1;
            rtbCheckLog.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            rtbCheckLog.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiPanel1
            // 
            uiPanel1.Controls.Add(gbConditionSet);
            uiPanel1.Controls.Add(cbgGroupSet);
            uiPanel1.Controls.Add(uiGroupBox1);
            uiPanel1.Controls.Add(gbDateTime);
            uiPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            uiPanel1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiPanel1.Location = new System.Drawing.Point(0, 0);
            uiPanel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            uiPanel1.MinimumSize = new System.Drawing.Size(1, 1);
            uiPanel1.Name = "uiPanel1";
            uiPanel1.Size = new System.Drawing.Size(228, 698);
            uiPanel1.TabIndex = 2;
            uiPanel1.Text = null;
            uiPanel1.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            uiPanel1.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // gbConditionSet
            // 
            gbConditionSet.Controls.Add(cbReservelFlag);
            gbConditionSet.Controls.Add(uiLabel21);
            gbConditionSet.Controls.Add(cbConfirmFlag);
            gbConditionSet.Controls.Add(uiLabel20);
            gbConditionSet.Controls.Add(ckbFilterSumEqualCash);
            gbConditionSet.Controls.Add(cbxInterface);
            gbConditionSet.Controls.Add(tbSettlOption);
            gbConditionSet.Controls.Add(cbxValid);
            gbConditionSet.Controls.Add(uiLabel5);
            gbConditionSet.Controls.Add(uiLabel4);
            gbConditionSet.Controls.Add(cbxClrType);
            gbConditionSet.Controls.Add(uiLabel3);
            gbConditionSet.Controls.Add(cbxInsuType);
            gbConditionSet.Controls.Add(uiLabel2);
            gbConditionSet.Controls.Add(uiLabel1);
            gbConditionSet.Dock = System.Windows.Forms.DockStyle.Top;
            gbConditionSet.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            gbConditionSet.Location = new System.Drawing.Point(0, 267);
            gbConditionSet.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            gbConditionSet.MinimumSize = new System.Drawing.Size(1, 1);
            gbConditionSet.Name = "gbConditionSet";
            gbConditionSet.Padding = new System.Windows.Forms.Padding(0, 26, 0, 0);
            gbConditionSet.Size = new System.Drawing.Size(228, 308);
            gbConditionSet.TabIndex = 24;
            gbConditionSet.TabStop = false;
            gbConditionSet.Text = "条件设置";
            gbConditionSet.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            gbConditionSet.TitleTop = 10;
            gbConditionSet.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbReservelFlag
            // 
            cbReservelFlag.DataSource = null;
            cbReservelFlag.FillColor = System.Drawing.Color.White;
            cbReservelFlag.FilterMaxCount = 50;
            cbReservelFlag.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cbReservelFlag.ItemHeight = 20;
            cbReservelFlag.Items.AddRange(new object[] { "全部", "已冲正", "未冲正" });
            cbReservelFlag.Location = new System.Drawing.Point(67, 236);
            cbReservelFlag.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            cbReservelFlag.MinimumSize = new System.Drawing.Size(63, 0);
            cbReservelFlag.Name = "cbReservelFlag";
            cbReservelFlag.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            cbReservelFlag.Size = new System.Drawing.Size(153, 25);
            cbReservelFlag.TabIndex = 16;
            cbReservelFlag.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            cbReservelFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel21
            // 
            uiLabel21.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel21.Location = new System.Drawing.Point(4, 239);
            uiLabel21.Name = "uiLabel21";
            uiLabel21.Size = new System.Drawing.Size(78, 23);
            uiLabel21.TabIndex = 15;
            uiLabel21.Text = "冲正标志";
            uiLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel21.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbConfirmFlag
            // 
            cbConfirmFlag.DataSource = null;
            cbConfirmFlag.FillColor = System.Drawing.Color.White;
            cbConfirmFlag.FilterMaxCount = 50;
            cbConfirmFlag.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cbConfirmFlag.ItemHeight = 20;
            cbConfirmFlag.Items.AddRange(new object[] { "全部", "包含已确认", "所有未确认" });
            cbConfirmFlag.Location = new System.Drawing.Point(67, 201);
            cbConfirmFlag.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            cbConfirmFlag.MinimumSize = new System.Drawing.Size(63, 0);
            cbConfirmFlag.Name = "cbConfirmFlag";
            cbConfirmFlag.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            cbConfirmFlag.Size = new System.Drawing.Size(153, 25);
            cbConfirmFlag.TabIndex = 14;
            cbConfirmFlag.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            cbConfirmFlag.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // uiLabel20
            // 
            uiLabel20.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            uiLabel20.Location = new System.Drawing.Point(4, 204);
            uiLabel20.Name = "uiLabel20";
            uiLabel20.Size = new System.Drawing.Size(78, 23);
            uiLabel20.TabIndex = 13;
            uiLabel20.Text = "确认标志";
            uiLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            uiLabel20.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // ckbFilterSumEqualCash
            // 
            ckbFilterSumEqualCash.Cursor = System.Windows.Forms.Cursors.Hand;
            ckbFilterSumEqualCash.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            ckbFilterSumEqualCash.Location = new System.Drawing.Point(8, 269);
            ckbFilterSumEqualCash.MinimumSize = new System.Drawing.Size(1, 1);
            ckbFilterSumEqualCash.Name = "ckbFilterSumEqualCash";
            ckbFilterSumEqualCash.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
            ckbFilterSumEqualCash.Size = new System.Drawing.Size(208, 29);
            ckbFilterSumEqualCash.TabIndex = 12;
            ckbFilterSumEqualCash.Text = "过滤总金额与现金支付相等的数据";
            ckbFilterSumEqualCash.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // cbxInterface
            // 
            cbxInterface.DataSource = null;
            cbxInterface.FillColor = System.Drawing.Color.White;
            cbxInterface.FilterMaxCount = 50;
            cbxInterface.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            cbxInterface.ItemHeight = 20;
            cbxInterface.Items.AddRange(new object[] { "1", "2" });
            cbxInterface.Location = new System.Drawing.Point(67, 30);
            cbxInterface.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            cbxInterface.MinimumSize = new System.Drawing.Size(63, 0);
            cbxInterface.Name = "cbxInterface";
            cbxInterface.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            cbxInterface.Size = new System.Drawing.Size(153, 25);
            cbxInterface.TabIndex = 11;
            cbxInterface.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            cbxInterface.ZoomScaleRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            // 
            // tbSettlOption
            // 
            tbSettlOption.Cursor = System.Windows.Forms.Cursors.IBeam;
            tbSettlOption.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
            tbSettlOption.Location = new System.Drawing.Point(67, 135);
            tbSettlOption.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            tbSettlOption.MinimumSize = new System.Drawing.Size(1, 16);
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }
    }
}
