/*
 * Runs the electronic prescription circulation workflow against the insurance center for one
 * patient at a time. The user finds the patient's HIS registrations and prescription fees, then
 * runs pre-check (7101), signature (7102) and upload (7103). Upload records can then be queried
 * and revoked (7104). The selected registration is kept in the public fields presNo, presAdmID,
 * presAdmDoc and presAdmLoc, and in Global.pat.adm_Dr; each button handler reads that state.
 * Signature and upload each read back, by presNo, what the earlier steps stored, so the steps must
 * run in order for a prescription. Each service helper returns 0 on success and otherwise puts the
 * error text in its string out or ref parameter.
 */
using Newtonsoft.Json.Linq;
using PTControl;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        private Sunny.UI.UITabControl tc_Main;
        private System.Windows.Forms.TabPage tb_PresUpload;
        private Sunny.UI.UIPanel uiPanel1;
        private Sunny.UI.UIButton btnClose;
        private Sunny.UI.UIButton btnPresUpload;
        private System.Windows.Forms.TabPage tb_CancelPres;
        private System.Windows.Forms.TabPage tb_PresInfo;
        private System.Windows.Forms.TabPage tb_PresToExaInfo;
        private Sunny.UI.UIButton btnUpload_Pre;
        private Sunny.UI.UIButton btnGetInfo;
        private Sunny.UI.UIGroupBox gb_Prescription;
        private Sunny.UI.UITextBox tb_CertNo;
        private Sunny.UI.UILabel uiLabel2;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UIDatetimePicker dtED;
        private Sunny.UI.UIDatetimePicker dtST;
        private Sunny.UI.UIDataGridView dgv_PrescriptionInfo;
        private Sunny.UI.UIGroupBox gb_HISInsuReg;
        private Sunny.UI.UIDataGridView dgv_Master;
        private Sunny.UI.UIButton btnElcSign;
        private Sunny.UI.UIGroupBox uiGroupBox1;
        private Sunny.UI.UIDataGridView dgv_PresUploadInfo;
        private Sunny.UI.UIGroupBox uiGroupBox4;
        private Sunny.UI.UITabControl uiTabControl2;
        private System.Windows.Forms.TabPage tp_PresMain;
        private Sunny.UI.UIDataGridView dgv_Main_tb;
        private System.Windows.Forms.TabPage tp_DetlList;
        private Sunny.UI.UIDataGridView dgv_DetlList_tb;
        private System.Windows.Forms.TabPage tp_Otpinfo;
        private Sunny.UI.UIDataGridView dgv_Otpinfo_tb;
        private System.Windows.Forms.TabPage tp_DiseList;
        private Sunny.UI.UIDataGridView dgv_DiseList_tb;
        private Sunny.UI.UIGroupBox uiGroupBox3;
        private Sunny.UI.UIDataGridView dgv_PresPreChekInfo;
        private Sunny.UI.UIPanel uiPanel4;
        private System.Windows.Forms.TabPage tb_QueryDrug;
        private Sunny.UI.UIPanel uiPanel2;
        public PTControl.DBLookupCombox cbx_DocInfo;
        private System.Windows.Forms.Label label4;
        private Sunny.UI.UIRichTextBox rtb_CancelReason;
        private Sunny.UI.UIRadioButtonGroup rg_type;
        private Sunny.UI.UILabel uiLabel3;
        private Sunny.UI.UILabel uiLabel4;
        private Sunny.UI.UIDatetimePicker dt_Et;
        private Sunny.UI.UIDatetimePicker dt_St;
        private Sunny.UI.UITextBox tb_CertnoQuery;
        private Sunny.UI.UIButton btnQuery;
        private Sunny.UI.UIButton uiButton3;
        private Sunny.UI.UIButton btnCancel;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UILabel uiLabel8;
        private Sunny.UI.UIDatetimePicker dt_ET_PPC;
        private Sunny.UI.UIDatetimePicker dt_ST_PPC;
        private Sunny.UI.UITextBox tb_PresCertNo;
        private Sunny.UI.UIPanel uiPanel3;
        private Sunny.UI.UIButton btnTakeDrug;
        private Sunny.UI.UIButton btn_QueryUploadInfo;
        private Sunny.UI.UIButton uiButton4;
        private Sunny.UI.UIButton uiButton5;
        private Sunny.UI.UIGroupBox uiGroupBox2;
        private Sunny.UI.UITabControl tbc_3;
        private System.Windows.Forms.TabPage tpAuthResult;
        private Sunny.UI.UIDataGridView dgv_PresAuditResults;
        private System.Windows.Forms.TabPage tpTakeDrugResult;
        private Sunny.UI.UIDataGridView dgvTakeDrugResult;
        private System.Windows.Forms.Panel panel1;
        private Sunny.UI.UILabel uiLabel17;
        private Sunny.UI.UITextBox tbRxUseStateName_3;
        private Sunny.UI.UILabel uiLabel16;
        private Sunny.UI.UITextBox tbRxUseStateNO_3;
        private Sunny.UI.UILabel label111;
        private Sunny.UI.UITextBox tbRxStateName_3;
        private Sunny.UI.UILabel uiLabel14;
        private Sunny.UI.UITextBox tbRxStateCode;
        private Sunny.UI.UILabel uiLabel13;
        private Sunny.UI.UITextBox tbSettlTime_3;
        private Sunny.UI.UILabel uiLabel12;
        private Sunny.UI.UITextBox tbHiRxNO_3;
        private Sunny.UI.UILabel uiLabel5;
        private Sunny.UI.UILabel uiLabel6;
        private Sunny.UI.UIDatetimePicker dt_ET_Process;
        private Sunny.UI.UIDatetimePicker dt_ST_Process;
        private Sunny.UI.UITextBox uiTextBox1;
        private Sunny.UI.UIButton tb_QueryPresPreCheck;
        private Sunny.UI.UIButton uiButton6;
        private Sunny.UI.UIButton btn_InsuQuery;
        private Sunny.UI.UIGroupBox gbStoreAndDrug;
        private Sunny.UI.UITabControl uiTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private Sunny.UI.UIDataGridView dgvStore;
        private System.Windows.Forms.TabPage tabPage2;
        private Sunny.UI.UIDataGridView dgvInventory;
        private Sunny.UI.UIPanel uiPanel5;
        private Sunny.UI.UITextBox tbHiRxno;
        private Sunny.UI.UILabel uiLabel9;
        private Sunny.UI.UIGroupBox gbRxInfo;
        private Sunny.UI.UIDataGridView dgvRxDetail;
        private Sunny.UI.UIDataGridView dgv_HISRegInfo;
        private Sunny.UI.UIButton btnQueryRxInfo;
        private Sunny.UI.UIButton btnClose_5;
        private Sunny.UI.UIButton btnQueryDrugStoreInfo;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// A non-empty PatInfo is the patient key passed to GetHISRegInfo and shown in tb_CertNo;
        /// the first registration row is then loaded as if it had been clicked. With the default
        /// empty string only the grids and date range are prepared.
        /// </summary>
        public PrescriptionCirculation(string PatInfo = "")
        {
            InitializeComponent();
            // The initialize-then-autosize pair is called again, in the same order, in
            // PrescriptionCirculation_Load after the window size changes.
            asc.controllInitializeSize(this);
            asc.controlAutoSize(this);

            grdSetter.SetHeaderTextOfHISRegister(dgv_HISRegInfo);
            grdSetter.SetHeaderTextOfHISPrescFee(dgv_PrescriptionInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_HISRegInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_PrescriptionInfo);
            // The default range runs from the first of the current month at midnight to the end of
            // today; on the 17th, for example, it spans the 1st 00:00:00 to the 17th 23:59:59. The
            // pickers' Text values are what GetHISRegInfo receives below.
            dtST.Text = System.DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            dtED.Text = System.DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            if (PatInfo != "")
            {
                string strMsg = "";
                DataTable dtRegInfo = null;
                // Any non-zero return shows strMsg and leaves both grids unbound, so the button
                // handlers' DataSource checks stop later actions.
                if (GetHISRegInfo(dtST.Text, dtED.Text, PatInfo, ref strMsg, ref dtRegInfo) != 0)
                {
                    MessageBox.Show(strMsg);
                    return;
                }
                dgv_HISRegInfo.DataSource = dtRegInfo;
                tb_CertNo.Text = PatInfo;
                // With no rows the code stops before the first row is read below.
                if (dtRegInfo.Rows.Count == 0) return;
                // A first row with an empty ID cell is not treated as a registration, and nothing
                // is preloaded from it.
                if (dgv_HISRegInfo.Rows[0].Cells["ID"].Value.ToString() == "") return;

                DataTable dtPrescFeeInfo = null;
                // These assignments set the shared selection read by the pre-check, signature and
                // upload handlers; dgv_HISRegInfo_CellClick performs the same steps for a clicked
                // row.
                presAdmDoc = dgv_HISRegInfo.Rows[0].Cells["doc"].Value.ToString();
                presAdmLoc = dgv_HISRegInfo.Rows[0].Cells["loc"].Value.ToString();
                presNo = dgv_HISRegInfo.Rows[0].Cells["prescNo"].Value.ToString();

                presAdmID = dgv_HISRegInfo.Rows[0].Cells["admID"].Value.ToString();
                // int.Parse throws a FormatException when the admID cell is not an integer string,
                // and nothing here catches it.
                Global.pat.adm_Dr = int.Parse(presAdmID);

                // presNo has already been overwritten at this point, so an empty prescription
                // number clears the previous selection while dgv_PrescriptionInfo keeps showing
                // nothing.
                if (presNo == "") return;
                if (GetHISPrescFeeInfo(presNo, ref strMsg, ref dtPrescFeeInfo) != 0)
                {
                    MessageBox.Show(strMsg);
                    return;
                }
                dgv_PrescriptionInfo.DataSource = dtPrescFeeInfo;
            }
        }
        /// <summary>
        /// Public fields that the handlers share; presNo is written by registration selection and
        /// also by btnCancel_Click, which sets it from the revoked upload record.
        /// </summary>
        public string patInfo = "";
        public string ReadCardOutParam = "";
        public string CertNo = "";
        public string presAdmLoc = "";
        public string presAdmDoc = "";
        public string presAdmID = "";
        public string presNo = "";
        /// <summary>
        /// hiRxno is passed unchanged to updateHISPrecNoStatus after a successful upload.
        /// </summary>
        public string hiRxno = "";
        /// <summary>
        /// The four doctor fields are filled by cbx_DocInfo_AfterSelector and read by
        /// btnCancel_Click; they keep the last selection until another doctor is picked.
        /// </summary>
        public string DrCode = "";
        public string DrName = "";
        public string DrInsuCode = "";
        public string DrCertNo = "";
        public string HospRxno = "";
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Service helpers live as long as the form; every handler below goes through these
        /// instances.
        /// </summary>
        private CenterBusiness cBus = new CenterBusiness();
        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
        private MIIrisServices mIS = new MIIrisServices();
        private InvokeHelper invoker = new InvokeHelper();
        GridViewSetter grdSetter = new GridViewSetter();
        private AutoResizeForm asc = new AutoResizeForm();
        private void PrescriptionCirculation_Load(object sender, EventArgs e)
        {

            // The 1500×800 size is set before maximizing, and the resize helper then runs again so
            // its measurements follow the final window size.
            this.Height = 800;
            this.Width = 1500;
            this.WindowState = FormWindowState.Maximized;
            //自动调整窗体大小
            this.asc.controllInitializeSize(this);
            this.asc.controlAutoSize(this);
        }

        /// <summary>
        /// 设置医师选择列表
        /// </summary>
        private void SetDBLKCombox(ref DBLookupCombox dblcbx, DataTable dtUserInfo)
        {
            // The four field names follow the column order that the index-based renames below rely
            // on: Code, descripts, insuUserCode and credNo become columns 0 to 3.
            dblcbx.sDisplayField = "Code,descripts,insuUserCode,credNo";
            dblcbx.sDisplayMember = "姓名";
            dblcbx.sKeyWords = "Code,descripts";
            dblcbx.DataSource = dtUserInfo;
            dblcbx.RowFilterVisible = true;
            dblcbx.TextBox.Width = 400;
            dblcbx.DataGridView.Width = 400;
            // Renaming by index needs the dropdown grid to hold at least four columns once
            // DataSource is set. Only the grid's column names change; cbx_DocInfo_AfterSelector
            // reads values by the source table's column names.
            dblcbx.DataGridView.Columns[0].Name = "编码";
            dblcbx.DataGridView.Columns[1].Name = "姓名";
            dblcbx.DataGridView.Columns[2].Name = "医保医师代码";
            dblcbx.DataGridView.Columns[3].Name = "证件号码";
            dblcbx.DataGridView.Columns[0].Width = 55;
            dblcbx.DataGridView.Columns[1].Width = 55;
            dblcbx.DataGridView.Columns[2].Width = 115;
            dblcbx.DataGridView.Columns[3].Width = 200;
        }

        /// <summary>
        /// 患者特定日期内挂号信息
        /// </summary>
        private void dgv_HISRegInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Before a search the grid is unbound and a click does nothing.
            if (dgv_HISRegInfo.DataSource == null) return;
            // The row comes from CurrentRow, not the clicked cell's row index, so a click on a
            // header cell acts on whatever row is current.
            if (dgv_HISRegInfo.Rows[dgv_HISRegInfo.CurrentRow.Index].Cells["ID"].Value.ToString() == "") return;
            
            string strMsg = "";
            DataTable dtPrescFeeInfo = null;

            // Same shared-state assignments as the constructor's preload, applied to the current
            // row.
            presAdmDoc = dgv_HISRegInfo.Rows[dgv_HISRegInfo.CurrentRow.Index].Cells["doc"].Value.ToString();
            presAdmLoc = dgv_HISRegInfo.Rows[dgv_HISRegInfo.CurrentRow.Index].Cells["loc"].Value.ToString();
            presNo = dgv_HISRegInfo.Rows[dgv_HISRegInfo.CurrentRow.Index].Cells["prescNo"].Value.ToString();

            presAdmID = dgv_HISRegInfo.Rows[dgv_HISRegInfo.CurrentRow.Index].Cells["admID"].Value.ToString();
            Global.pat.adm_Dr = int.Parse(presAdmID);
            // presNo is assigned before this check, so a registration without a prescription still
            // replaces the previous selection.
            if (presNo == "") return;
            if ( GetHISPrescFeeInfo(presNo, ref strMsg, ref dtPrescFeeInfo) != 0)
            {
                MessageBox.Show(strMsg);
                return;
            }
            dgv_PrescriptionInfo.DataSource = dtPrescFeeInfo;           
        }

        /// <summary>
        /// 电子处方流转业务上传预核验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpload_Pre_Click(object sender, EventArgs e)
        {
            string strMsg;
            string strResult;
            string strOutParam = "";

            // Both grids only need to be bound; a bound but empty table passes this check.
            if (dgv_HISRegInfo.DataSource == null || dgv_PrescriptionInfo.DataSource == null)
            {
                MessageBox.Show("请先查询该患者就诊处方信息！");
                return;
            }
            // presNo is empty until a registration with a prescription number has been loaded;
            // after that it keeps the last value, including one set by btnCancel_Click.
            if (presNo == "")
            {
                MessageBox.Show("请选择处方就诊记录！");
                return;
            }

            // On success strOutParam must hold JSON text, because JObject.Parse reads it next and
            // throws on anything else.
            if (GetPreVerificationInput(presAdmID, presNo, ref strOutParam) != 0)
            {
                MessageBox.Show("【医保电子处方流转业务】获取电子处方上传预核验业务入参失败1：" + strOutParam);
                return;
            }

            JObject joInParam = JObject.Parse(strOutParam);
            // The converted prescription is checked with parseIrisRtnValue; its result member
            // becomes the body of the pre-check request.
            JObject joOutDesc = mIS.ConvertPrescriptionDetail(joInParam);
            if (JsonHelper.parseIrisRtnValue(joOutDesc, out strOutParam) != 0)
            {
                MessageBox.Show("【医保电子处方流转业务】获取电子处方上传预核验业务入参失败2：" + strOutParam);
                return;
            }

            //获取医保挂号ID
            Global.pat.mdtrtID = "";
            // mdtrtID is cleared first so an ID left from an earlier patient is not sent. A zero
            // return skips the fallback. On a non-zero return GetPresCirInsuRegID runs only if
            // mdtrtID is still empty, so an ID set by a failed HIS lookup is still used.
            if (this.GetInsuRegIDFromHIS(presAdmID) != 0)
            {
                //没有HIS平台挂上诊号的就走医保窗口挂上诊号，需要身份证或社保卡号或银行卡信息
                if (String.IsNullOrEmpty(Global.pat.mdtrtID))
                {
                    int iRet = GetPresCirInsuRegID(out Global.pat.mdtrtID, out strMsg);
                    if (iRet != 0)
                    {
                        MessageBox.Show("【医保电子处方流转业务】医保挂号失败：" + strMsg);
                        return;
                    }
                }
            }
            // FromObject builds a separate JObject from the result token. The indexer writes below
            // need mdtrtinfo and mdtrtinfo.extras to exist; indexing a missing member yields null,
            // and the next write throws a NullReferenceException.
            JObject joPresUploadChk = JObject.FromObject(joOutDesc["result"]);
            joPresUploadChk["mdtrtinfo"]["mdtrtId"] = Global.pat.mdtrtID;
            joPresUploadChk["mdtrtinfo"]["fixmedinsCode"] = Global.inf.hospitalNO;
            joPresUploadChk["mdtrtinfo"]["fixmedinsName"] = Global.inf.hospitalName;
            joPresUploadChk["mdtrtinfo"]["psnNo"] = Global.pat.psn_no;
            joPresUploadChk["mdtrtinfo"]["medType"] = Global.pat.medType;
            joPresUploadChk["mdtrtinfo"]["diseCodg"] = Global.pat.DiseasecCode;
            joPresUploadChk["mdtrtinfo"]["diseName"] = Global.pat.DiseasecName;
            joPresUploadChk["mdtrtinfo"]["extras"]["insutype"] = Global.pat.insuType;
            // insuPlcNo and insuAdmdvs both take Global.pat.insuplc_admdvs. The card, token and
            // auth fields go out empty, and rxExraAttrCode is a fixed code.
            joPresUploadChk["insuPlcNo"] = Global.pat.insuplc_admdvs;
            joPresUploadChk["cardSn"] = "";
            joPresUploadChk["ecToken"] = "";
            joPresUploadChk["authNo"] = "";
            joPresUploadChk["insuAdmdvs"] = Global.pat.insuplc_admdvs;
            joPresUploadChk["rxExraAttrCode"] = "01";
            joPresUploadChk["mdtrtareaNo"] = Global.inf.areaCode;
            // ToSnakeCase turns mdtrtareaNo into mdtrtarea_no. The Replace then restores that one
            // key in the serialized text, so it reaches the center in camelCase while the other
            // keys stay snake case. The Replace works on the whole JSON text, so a value
            // containing mdtrtarea_no changes as well.
            JObject joInput = tools.ToSnakeCase(joPresUploadChk);
            string str = joInput.ToString();
            str = str.Replace("mdtrtarea_no", "mdtrtareaNo");
            JObject joRtnValue = invoker.invokeCenterService(TradeEnum.RxUploadChk, JObject.Parse(str));
            // A non-zero result means the center rejected the pre-check; nothing is stored.
            if (JsonHelper.parseCenterRtnValue(joRtnValue, out strResult) != 0)
            {
                MessageBox.Show("【7101】电子处方上传预核验失败:" + strResult + "\r\n");
                return;
            }

            //操作数据库插入表
            JObject joOutput = tools.ToCamelCase(JObject.FromObject(joRtnValue["output"]));
            // The stored record pairs the camelCase request with the camelCased output. The
            // signature and upload handlers query pre-check information by presNo and stop when
            // that query fails, so a failed insert here blocks them even though the center
            // accepted the pre-check.
            if (insertPresCirPreResult(joPresUploadChk, joOutput, out strMsg) != 0)
            {
                MessageBox.Show("【7101】电子处方上传预核验成功，调用IRIS服务插入记录失败：" + strMsg);
            }
            else
            {
                MessageBox.Show("电子处方上传预核验成功！");
            }
        }

        /// <summary>
        /// 医保电子签名
        /// </summary>
        private void btnElcSign_Click(object sender, EventArgs e)
        {
            string strMsg;

            // Only the registration grid is checked here, unlike the pre-check handler, which also
            // checks the prescription grid.
            if (dgv_HISRegInfo.DataSource == null)
            {
                MessageBox.Show("请先查询该患者就诊处方信息！");
                return;
            }
            if (presNo == "")
            {
                MessageBox.Show("请选择处方记录！");
                return;
            }
            // On success strMsg holds the stored pre-check data, which MontageElcSignParam turns
            // into the signature parameters; strMsg is then reused for the replies of the later
            // calls.
            if (mIS.GetPresCirPreCheckInfo(presNo, out strMsg) != 0)
            {
                MessageBox.Show("查询电子处方上传预核验信息失败：" + strMsg);
                return;
            }

            //医保电子签名加密参数
            JObject joElectronicSignatureWithoutEncrypt = MontageElcSignParam(strMsg);
            // originalValue is Base64Encrypt's result for the indented JSON text that ToString
            // produces. The unencoded object is kept as well, because both are stored after the
            // center call.
            string originalValue = Base64Encrypt(joElectronicSignatureWithoutEncrypt.ToString());

            //处方签名需要传电子处方pdf的base64字符串,处方PDF需要自己生成
            if (hIS.GetPrescPDFBase64Str("处方笺", presNo, Global.inf.hisHospitalDr.ToString(), out strMsg) != 0)
            {
                MessageBox.Show("【7102】电子处方医保电子签名GetPrescPDFBase64Str失败, :" + strMsg);
                return;
            }
            // The reply's result member is read as a string and parsed again as JSON before
            // base64Str is taken from it.
            JObject joBase64 = JObject.Parse(JsonHelper.getDestValue(JObject.Parse(strMsg), "result"));
            string originalRxFile = JsonHelper.getDestValue(joBase64, "base64Str");

            // An empty base64Str means there is no PDF content to sign; the message shows the
            // whole PDF reply for diagnosis.
            if (originalRxFile == "")
            {
                MessageBox.Show("【7102】电子处方医保电子签名失败,电子处方PDF生成Base64Str失败 :" + strMsg);
                return;
            }
            //中心电子签名
            JObject joInput = new JObject();
            joInput.Add("fixmedinsCode", Global.inf.hospitalNO);
            joInput.Add("originalValue", originalValue);
            joInput.Add("originalRxFile", originalRxFile);
            joInput.Add("extras", "1");

            JObject joInput1 = new JObject();
            // Only the inner object is snake-cased; the wrapper key rx_sign_info is already in the
            // center's form.
            joInput1.Add("rx_sign_info", tools.ToSnakeCase(joInput));
            JObject joRtnValue = invoker.invokeCenterService(TradeEnum.RxFixmedinsSign, joInput1);
            if (JsonHelper.parseCenterRtnValue(joRtnValue, out strMsg) != 0)
            {
                MessageBox.Show("【7102】电子处方医保电子签名失败 :" + strMsg);
                return;
            }
            
            // Stores the plain parameters, encoded value, PDF and full center reply;
            // btnPresUpload_Click reads signature information back by presNo and asks for a new
            // signature when that read fails.
            if (insertPresCirSignResult(joElectronicSignatureWithoutEncrypt, originalValue, originalRxFile, joRtnValue, out strMsg) != 0)
            {
                MessageBox.Show("【7102】电子处方医保电子签名成功，调用IRIS服务插入记录失败：" + strMsg);
            }
            else
            {
                MessageBox.Show("电子处方医保电子签名成功！");
            }
        }

        /// <summary>
        /// Uploads the signed prescription (7103). It needs both the stored pre-check and the
        /// stored signature for presNo, then records the upload and marks the HIS prescription with
        /// status B.
        /// </summary>
        private void btnPresUpload_Click(object sender, EventArgs e)
        {
            string strMsg;

            if (dgv_HISRegInfo.DataSource == null)
            {
                MessageBox.Show("请先查询该患者就诊处方信息！");
                return;
            }
            if (presNo == "")
            {
                MessageBox.Show("请选择处方记录！");
                return;
            }
            if (mIS.GetPresCirPreCheckInfo(presNo, out strMsg) != 0)
            {
                MessageBox.Show("查询电子处方上传预核验信息失败：" + strMsg);
                return;
            }
            string strSignInfo;
            if (mIS.GetPresCirElectronicSignatureInfo(presNo, out strSignInfo) != 0)
            {
                MessageBox.Show("查询电子处方电子签名信息失败,请重新执行一次电子签名操作：" + strSignInfo);
                return;
            }

            //利用 电子处方上传预核验业务 与 电子签名医保业务 的业务明细获取 电子处方上传的入参
            JObject joPresCiruUploadPreCheckResult = JObject.Parse(strMsg);
            JObject joSign = JObject.Parse(strSignInfo);
            // MontagePresCiruUploadParam builds the upload body from the two stored results;
            // unlike the earlier steps, no fresh HIS data is read.
            JObject joIn = MontagePresCiruUploadParam(joPresCiruUploadPreCheckResult, joSign);

            //电子处方上传
            JObject joIn1 = new JObject();
            joIn1.Add("rx_upload_info", tools.ToSnakeCase(joIn));
            JObject joRtnValue = invoker.invokeCenterService(TradeEnum.RxFileUpld, joIn1);
            if (JsonHelper.parseCenterRtnValue(joRtnValue, out strMsg) != 0)
            {
                MessageBox.Show("【7103】电子处方上传失败 :" + strMsg);
                return;
            }
            // The HIS status update runs only after the record insert succeeds, so a failed insert
            // leaves the HIS status unchanged even though the center accepted the upload. Each
            // message names the steps that already went through.
            if (insertPresCirUploadRecord(joIn, joRtnValue, out strMsg) != 0)
            {
                MessageBox.Show("【7103】电子处方上传成功，调用IRIS服务插入记录失败：" + strMsg);
            }
            else if (hIS.updateHISPrecNoStatus(presNo, hiRxno, "B", out strMsg) != 0)
            {
                MessageBox.Show("【7103】电子处方上传成功，调用IRIS服务插入记录成功，更新HIS处方状态失败：" + strMsg);
            }
            else
            {
                MessageBox.Show("【7103】电子处方上传成功！");
            }
        }

        /// <summary>
        /// Lists upload records from BS_MedInsuPresCiruUploadRecord for this hospital and interface
        /// into dgv_Master, which btnCancel_Click revokes from.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            string sqlStr = " SELECT * FROM BS_MedInsuPresCiruUploadRecord ";
            sqlStr += "WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sqlStr += " and Interface_Dr= " + Global.inf.interfaceDr.ToString();
            // Both OccurTime bounds are exclusive. Single quotes inside the typed text are doubled
            // before being placed in a literal, so an input ab'c becomes ab''c.
            sqlStr += " and OccurTime>'" + dt_St.Text.Replace("'", "''") + "'";
            sqlStr += " and OccurTime<'" + dt_Et.Text.Replace("'", "''") + "'";
            if (tb_CertnoQuery.Text != "")
            {
                sqlStr += " and Certno='" + tb_CertnoQuery.Text.Replace("'", "''") + "'";
            }
            // Index 1 keeps Upload='Y' and index 2 keeps 'N'; any other index, including 0 or no
            // selection, adds no filter.
            switch (rg_type.SelectedIndex)
            {
                case 1:
                    sqlStr += " and Upload='Y'";
                    break;
                case 2:
                    sqlStr += " and Upload='N'";
                    break;
                default:
                    break;
            }

            // The request body has the form {"params":[{"sqlStr":...}],"code":"09010100"} and is
            // sent as text through invokeInsuService.
            JObject joParam = new JObject();
            joParam.Add("sqlStr", sqlStr);
            JArray ja = new JArray();
            ja.Add(joParam);
            JObject jo = new JObject();
            jo.Add("params", ja);
            jo.Add("code", "09010100");
            JObject joRtnValue = invoker.invokeInsuService(jo.ToString(), "查询电子处方上传信息");
            if (JsonHelper.parseIrisRtnValue(joRtnValue, out string strMsg) != 0) { MessageBox.Show("查询电子处方上传信息失败：" + strMsg); return; }
            // result.data is converted to a DataTable. An empty result unbinds the grid, so
            // btnCancel_Click's null check then asks for a new query.
            DataTable data = (DataTable)joRtnValue["result"]["data"].ToObject(typeof(DataTable));
            dgv_Master.DataSource = data;
            if (data.Rows.Count <= 0)
            {
                dgv_Master.DataSource = null;
            }
        }

        /// <summary>
        /// 撤销医师选择栏下拉选择事件
        /// </summary>
        private void cbx_DocInfo_AfterSelector(object sender, AfterSelectorEventArgs e)
        {
            // e.Value is cast to the chosen dropdown row. Its values come from the bound
            // DataRowView by source column name, so the display renames in SetDBLKCombox do not
            // affect them.
            DataGridViewRow row = e.Value as DataGridViewRow;
            DataRowView view = row.DataBoundItem as DataRowView;

            DrCode = view["Code"].ToString().Trim();
            DrName = view["descripts"].ToString().Trim();
            DrInsuCode = view["insuUserCode"].ToString().Trim();
            DrCertNo = view["credNo"].ToString().Trim();

            // btnCancel_Click only checks that this text is not empty; the revoke request itself
            // uses the Dr fields set above.
            cbx_DocInfo.Text = this.DrName;
        }

        /// <summary>
        /// 电子处方平台撤销
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            string strMsg;
            string strResult;

            // The grid is null when nothing has been queried or the last query returned no rows.
            if (dgv_Master.DataSource == null)
            {
                MessageBox.Show("请先查询电子处方信息！");
                return;
            }
            // The placeholder prompt text counts as an empty reason.
            if (rtb_CancelReason.Text == "" || rtb_CancelReason.Text == "请输入撤销原因")
            {
                MessageBox.Show("请输入撤销原因！");
                return;
            }
            // Only the box text is checked; DrInsuCode, DrName and DrCertNo hold whatever the last
            // dropdown selection set.
            if (cbx_DocInfo.Text == "")
            {
                MessageBox.Show("请选择撤销医师！");
                return;
            }
            // Revokes the record behind the grid's current row, also when the grid is sorted. The
            // casts hold because btnQuery binds a DataTable.
            int row = ((DataTable)dgv_Master.DataSource).Rows.IndexOf(((DataRowView)dgv_Master.CurrentRow.DataBoundItem).Row);
            DataTable dt = (DataTable)dgv_Master.DataSource;
            string strHiRxno = dt.Rows[row]["HiRxno"].ToString();
            string strFixmedinsCode = dt.Rows[row]["FixmedinsCode"].ToString();
            string strPresCirUploadId = dt.Rows[row]["ID"].ToString();
            // presNo is overwritten with the record's HospRxno, and later pre-check, signature or
            // upload actions read this value.
            presNo = dt.Rows[row]["HospRxno"].ToString();

            JObject joParam = new JObject();
            joParam.Add("hiRxno", strHiRxno);
            joParam.Add("fixmedinsCode", strFixmedinsCode);
            joParam.Add("drCode", DrInsuCode);
            joParam.Add("undoDrName", DrName);
            // The certificate type is a fixed code; the certificate number comes from the selected
            // doctor.
            joParam.Add("undoDrCertType", "01");
            joParam.Add("undoDrCertno", DrCertNo);
            joParam.Add("undoRea", rtb_CancelReason.Text);
            // undoTime is the local clock at the moment of the request.
            joParam.Add("undoTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            JObject joInput = new JObject();
            joInput.Add("rx_cancel_info", tools.ToSnakeCase(joParam));
            // The center revoke comes first; the local record update and the HIS status change to
            // C follow in that order, each only if the previous step succeeded.
            JObject joRtnvalue = invoker.invokeCenterService(TradeEnum.RxUndo, joInput);
            if (JsonHelper.parseCenterRtnValue(joRtnvalue, out strMsg) != 0)
            {
                MessageBox.Show("【7104】电子处方撤销！" + strMsg);
                return;
            }

            //操作数据库更新电子处方流转记录表
            if (mIS.cancelPresCirUpload(joRtnvalue, strPresCirUploadId, strHiRxno, strFixmedinsCode, rtb_CancelReason.Text, DrInsuCode, DrName, DrCertNo, out strResult) != 0)
            {
                MessageBox.Show("【7104】电子处方撤销成功,IRIS服务更新处方上传记录表失败!" + strResult);
                return;
            }
            //处方状态变为C-撤销
            else if (hIS.updateHISPrecNoStatus(presNo, strHiRxno, "C", out strResult) != 0)
            {
                // Reaching here means the center and the upload record already show the revoke,
                // and only the HIS prescription status is out of step.
                MessageBox.Show("【7104】电子处方撤销成功,IRIS服务更新处方上传记录表成功，更新HIS处方状态失败：" + strResult);
                return;
            }
            else
            {
                MessageBox.Show("【7104】医保电子处方撤销成功！");
            }
        }

    }
}
