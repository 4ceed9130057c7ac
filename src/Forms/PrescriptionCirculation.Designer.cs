using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace DordaVik.Forms
{
    partial class PrescriptionCirculation
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            // 放入容器：名称、文字、位置（dock 不为 None 时停靠，size 为停靠方向上的大小）
            T Put<T>(T c, Control parent, string name, string text, int x, int y, int w, int h, DockStyle dock = DockStyle.None) where T : Control
            {
                c.Name = name;
                c.Text = text;
                c.SetBounds(x, y, w, h);
                c.Dock = dock;
                parent.Controls.Add(c);
                return c;
            }
            UILabel Lbl(Control p, string name, string text, int x, int y = 12) => Put(new UILabel(), p, name, text, x, y, 70, 25);
            UIButton Btn(Control p, string name, string text, int x, EventHandler click, int y = 10)
            {
                UIButton b = Put(new UIButton(), p, name, text, x, y, 110, 30);
                b.Click += click;
                return b;
            }
            UIDatetimePicker Date(Control p, string name, int x, int y = 10)
            {
                UIDatetimePicker d = Put(new UIDatetimePicker(), p, name, "", x, y, 180, 29);
                d.DateFormat = "yyyy-MM-dd HH:mm:ss";
                return d;
            }
            UIPanel Bar(Control p, string name, int h = 50) => Put(new UIPanel(), p, name, "", 0, 0, 100, h, DockStyle.Top);
            UIGroupBox Group(Control p, string name, string text, DockStyle dock)
            {
                UIGroupBox g = Put(new UIGroupBox(), p, name, text, 0, 0, 100, 250, dock);
                g.Padding = new Padding(1, 32, 1, 1);
                return g;
            }
            UIDataGridView Grid(Control p, string name)
            {
                UIDataGridView g = Put(new UIDataGridView(), p, name, "", 0, 0, 100, 100, DockStyle.Fill);
                g.AllowUserToAddRows = false;
                g.ReadOnly = true;
                g.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                return g;
            }
            TabPage Page(TabControl tc, string name, string text) => Put(new TabPage(), tc, name, text, 0, 0, 100, 100);
            UITabControl Tabs(Control p, string name) => Put(new UITabControl(), p, name, "", 0, 0, 100, 100, DockStyle.Fill);

            tc_Main = Tabs(this, "tc_Main");

            // 电子处方上传：查询就诊与处方，7101 预核验、7102 签名、7103 上传
            tb_PresUpload = Page(tc_Main, "tb_PresUpload", "电子处方上传");
            gb_Prescription = Group(tb_PresUpload, "gb_Prescription", "处方信息", DockStyle.Fill);
            dgv_PrescriptionInfo = Grid(gb_Prescription, "dgv_PrescriptionInfo");
            gb_HISInsuReg = Group(tb_PresUpload, "gb_HISInsuReg", "HIS就诊信息", DockStyle.Top);
            dgv_HISRegInfo = Grid(gb_HISInsuReg, "dgv_HISRegInfo");
            dgv_HISRegInfo.CellClick += dgv_HISRegInfo_CellClick;
            uiPanel1 = Bar(tb_PresUpload, "uiPanel1");
            uiLabel1 = Lbl(uiPanel1, "uiLabel1", "开始时间", 10);
            dtST = Date(uiPanel1, "dtST", 80);
            uiLabel2 = Lbl(uiPanel1, "uiLabel2", "结束时间", 270);
            dtED = Date(uiPanel1, "dtED", 340);
            tb_CertNo = Put(new UITextBox(), uiPanel1, "tb_CertNo", "", 530, 10, 200, 29);
            btnGetInfo = Btn(uiPanel1, "btnGetInfo", "查询", 740, btnGetInfo_Click);
            btnUpload_Pre = Btn(uiPanel1, "btnUpload_Pre", "上传预核验", 860, btnUpload_Pre_Click);
            btnElcSign = Btn(uiPanel1, "btnElcSign", "电子签名", 980, btnElcSign_Click);
            btnPresUpload = Btn(uiPanel1, "btnPresUpload", "处方上传", 1100, btnPresUpload_Click);
            btnClose = Btn(uiPanel1, "btnClose", "关闭", 1220, btnClose_Click);

            // 电子处方撤销（7104）
            tb_CancelPres = Page(tc_Main, "tb_CancelPres", "电子处方撤销");
            dgv_Master = Grid(tb_CancelPres, "dgv_Master");
            uiPanel2 = Bar(tb_CancelPres, "uiPanel2", 150);
            uiLabel3 = Lbl(uiPanel2, "uiLabel3", "开始时间", 10);
            dt_St = Date(uiPanel2, "dt_St", 80);
            uiLabel4 = Lbl(uiPanel2, "uiLabel4", "结束时间", 270);
            dt_Et = Date(uiPanel2, "dt_Et", 340);
            tb_CertnoQuery = Put(new UITextBox(), uiPanel2, "tb_CertnoQuery", "", 530, 10, 200, 29);
            btnQuery = Btn(uiPanel2, "btnQuery", "查询", 740, btnQuery_Click);
            label4 = Put(new Label(), uiPanel2, "label4", "撤销医师", 10, 55, 70, 25);
            cbx_DocInfo = Put(new PTControl.DBLookupCombox(), uiPanel2, "cbx_DocInfo", "", 80, 52, 180, 29);
            cbx_DocInfo.AfterSelector += cbx_DocInfo_AfterSelector;
            rtb_CancelReason = Put(new UIRichTextBox(), uiPanel2, "rtb_CancelReason", "请输入撤销原因", 270, 52, 460, 80);
            btnCancel = Btn(uiPanel2, "btnCancel", "撤销", 740, btnCancel_Click, 52);
            uiButton3 = Btn(uiPanel2, "uiButton3", "关闭", 740, btnClose_Click, 94);
            rg_type = Put(new UIRadioButtonGroup(), uiPanel2, "rg_type", "上传状态", 870, 2, 170, 145);
            rg_type.Padding = new Padding(0, 30, 0, 0);
            rg_type.Items.AddRange(new object[] { "全部", "已上传", "未上传" });

            // 电子处方信息查询（7105）
            tb_PresInfo = Page(tc_Main, "tb_PresInfo", "电子处方信息查询");
            uiGroupBox4 = Group(tb_PresInfo, "uiGroupBox4", "医保处方信息", DockStyle.Fill);
            uiTabControl2 = Tabs(uiGroupBox4, "uiTabControl2");
            tp_PresMain = Page(uiTabControl2, "tp_PresMain", "处方信息");
            dgv_Main_tb = Grid(tp_PresMain, "dgv_Main_tb");
            tp_DetlList = Page(uiTabControl2, "tp_DetlList", "处方明细");
            dgv_DetlList_tb = Grid(tp_DetlList, "dgv_DetlList_tb");
            tp_Otpinfo = Page(uiTabControl2, "tp_Otpinfo", "就诊信息");
            dgv_Otpinfo_tb = Grid(tp_Otpinfo, "dgv_Otpinfo_tb");
            tp_DiseList = Page(uiTabControl2, "tp_DiseList", "诊断信息");
            dgv_DiseList_tb = Grid(tp_DiseList, "dgv_DiseList_tb");
            uiGroupBox3 = Group(tb_PresInfo, "uiGroupBox3", "上传预核验记录", DockStyle.Top);
            dgv_PresPreChekInfo = Grid(uiGroupBox3, "dgv_PresPreChekInfo");
            uiPanel4 = Bar(tb_PresInfo, "uiPanel4");
            uiLabel7 = Lbl(uiPanel4, "uiLabel7", "开始时间", 10);
            dt_ST_PPC = Date(uiPanel4, "dt_ST_PPC", 80);
            uiLabel8 = Lbl(uiPanel4, "uiLabel8", "结束时间", 270);
            dt_ET_PPC = Date(uiPanel4, "dt_ET_PPC", 340);
            tb_PresCertNo = Put(new UITextBox(), uiPanel4, "tb_PresCertNo", "", 530, 10, 200, 29);
            tb_QueryPresPreCheck = Btn(uiPanel4, "tb_QueryPresPreCheck", "查询预核验", 740, tb_QueryPresPreCheck_Click);
            btn_InsuQuery = Btn(uiPanel4, "btn_InsuQuery", "医保处方查询", 860, btn_InsuQuery_Click);
            uiButton6 = Btn(uiPanel4, "uiButton6", "关闭", 980, btnClose_Click);

            // 审核结果（7106）与取药结果（7107）
            tb_PresToExaInfo = Page(tc_Main, "tb_PresToExaInfo", "审核与取药结果");
            uiGroupBox2 = Group(tb_PresToExaInfo, "uiGroupBox2", "查询结果", DockStyle.Fill);
            tbc_3 = Tabs(uiGroupBox2, "tbc_3");
            tpAuthResult = Page(tbc_3, "tpAuthResult", "审核结果");
            dgv_PresAuditResults = Grid(tpAuthResult, "dgv_PresAuditResults");
            tpTakeDrugResult = Page(tbc_3, "tpTakeDrugResult", "取药结果");
            dgvTakeDrugResult = Grid(tpTakeDrugResult, "dgvTakeDrugResult");
            panel1 = Put(new Panel(), tpTakeDrugResult, "panel1", "", 0, 0, 100, 80, DockStyle.Top);
            uiLabel12 = Put(new UILabel(), panel1, "uiLabel12", "医保处方编号", 10, 10, 100, 25);
            tbHiRxNO_3 = Put(new UITextBox(), panel1, "tbHiRxNO_3", "", 110, 8, 220, 29);
            uiLabel13 = Put(new UILabel(), panel1, "uiLabel13", "结算时间", 340, 10, 100, 25);
            tbSettlTime_3 = Put(new UITextBox(), panel1, "tbSettlTime_3", "", 440, 8, 220, 29);
            uiLabel14 = Put(new UILabel(), panel1, "uiLabel14", "处方状态代码", 10, 45, 100, 25);
            tbRxStateCode = Put(new UITextBox(), panel1, "tbRxStateCode", "", 110, 43, 80, 29);
            label111 = Put(new UILabel(), panel1, "label111", "处方状态名称", 200, 45, 100, 25);
            tbRxStateName_3 = Put(new UITextBox(), panel1, "tbRxStateName_3", "", 300, 43, 120, 29);
            uiLabel16 = Put(new UILabel(), panel1, "uiLabel16", "使用状态代码", 430, 45, 100, 25);
            tbRxUseStateNO_3 = Put(new UITextBox(), panel1, "tbRxUseStateNO_3", "", 530, 43, 80, 29);
            uiLabel17 = Put(new UILabel(), panel1, "uiLabel17", "使用状态名称", 620, 45, 100, 25);
            tbRxUseStateName_3 = Put(new UITextBox(), panel1, "tbRxUseStateName_3", "", 720, 43, 120, 29);
            uiGroupBox1 = Group(tb_PresToExaInfo, "uiGroupBox1", "电子处方上传记录", DockStyle.Top);
            dgv_PresUploadInfo = Grid(uiGroupBox1, "dgv_PresUploadInfo");
            uiPanel3 = Bar(tb_PresToExaInfo, "uiPanel3");
            uiLabel5 = Lbl(uiPanel3, "uiLabel5", "开始时间", 10);
            dt_ST_Process = Date(uiPanel3, "dt_ST_Process", 80);
            uiLabel6 = Lbl(uiPanel3, "uiLabel6", "结束时间", 270);
            dt_ET_Process = Date(uiPanel3, "dt_ET_Process", 340);
            uiTextBox1 = Put(new UITextBox(), uiPanel3, "uiTextBox1", "", 530, 10, 200, 29);
            btn_QueryUploadInfo = Btn(uiPanel3, "btn_QueryUploadInfo", "查询", 740, btn_QueryUploadInfo_Click);
            uiButton5 = Btn(uiPanel3, "uiButton5", "审核结果查询", 860, uiButton5_Click);
            btnTakeDrug = Btn(uiPanel3, "btnTakeDrug", "取药结果查询", 980, btnTakeDrug_Click);
            uiButton4 = Btn(uiPanel3, "uiButton4", "关闭", 1100, btnClose_Click);

            // 处方及药店库存查询
            tb_QueryDrug = Page(tc_Main, "tb_QueryDrug", "处方及药店库存查询");
            gbStoreAndDrug = Group(tb_QueryDrug, "gbStoreAndDrug", "药店及库存", DockStyle.Fill);
            uiTabControl1 = Tabs(gbStoreAndDrug, "uiTabControl1");
            tabPage1 = Page(uiTabControl1, "tabPage1", "定点药店");
            dgvStore = Grid(tabPage1, "dgvStore");
            tabPage2 = Page(uiTabControl1, "tabPage2", "药品库存");
            dgvInventory = Grid(tabPage2, "dgvInventory");
            gbRxInfo = Group(tb_QueryDrug, "gbRxInfo", "处方明细", DockStyle.Top);
            dgvRxDetail = Grid(gbRxInfo, "dgvRxDetail");
            uiPanel5 = Bar(tb_QueryDrug, "uiPanel5");
            uiLabel9 = Put(new UILabel(), uiPanel5, "uiLabel9", "医保处方编号", 10, 12, 100, 25);
            tbHiRxno = Put(new UITextBox(), uiPanel5, "tbHiRxno", "", 110, 10, 260, 29);
            btnQueryRxInfo = Btn(uiPanel5, "btnQueryRxInfo", "查询处方", 380, btnQueryRxInfo_Click);
            btnQueryDrugStoreInfo = Btn(uiPanel5, "btnQueryDrugStoreInfo", "查询药店库存", 500, btnQueryDrugStoreInfo_Click);
            btnClose_5 = Btn(uiPanel5, "btnClose_5", "关闭", 620, btnClose_5_Click);

            Name = "PrescriptionCirculation";
            Text = "医保电子处方流转";
            ClientSize = new Size(1360, 720);
            StartPosition = FormStartPosition.CenterScreen;
            Load += PrescriptionCirculation_Load;
            Shown += PrescriptionCirculation_Shown;
        }
    }
}
