/*
 * Handles the prescription circulation form's drug pickup query, its startup setup, outpatient
 * insurance registration helpers and Base64 file helpers. The pickup button reads the selected
 * uploaded prescription row and runs a pre-check lookup through the insurance service, which
 * stores the insured area on Global.pat. It then queries the center's settlement service and shows
 * the result in text boxes and a grid. The Shown handler sets grid headers, column widths, default
 * date ranges and the doctor list. The registration helpers report status as 0 or -1 with a
 * message, and GetInsuRegIDFromHIS copies the newest valid registration into Global.pat.
 */
using Newtonsoft.Json.Linq;
using PTControl;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.FormSetter;
using DordaVik.Helper;
using DordaVik.Variables;
using Sunny.UI;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        /// <summary>
        /// Needs a queried upload grid with a current row, otherwise it warns and returns. It reads
        /// the row's prescription fields, runs the pre-check lookup, then calls the center query
        /// and fills the pickup tab.
        /// </summary>
        private void btnTakeDrug_Click(object sender, EventArgs e)
        {
            string errMsg;
            if (dgv_PresUploadInfo.DataSource == null || dgv_PresUploadInfo.CurrentRow == null)
            {
                MessageBox.Show("请先查询电子处方信息！");
                return;
            }
            // The tab switches before any query runs, so the pickup tab stays shown even when the
            // center query fails.
            tbc_3.SelectedIndex = 1;
            // The row index into the bound DataTable is that of the record behind the grid's
            // current row, so a sorted grid still reads the row it shows.
            int rowindex = ((DataTable)dgv_PresUploadInfo.DataSource).Rows.IndexOf(((DataRowView)dgv_PresUploadInfo.CurrentRow.DataBoundItem).Row);
            DataTable presInfo = (DataTable)dgv_PresUploadInfo.DataSource;
            string hiRxno = presInfo.Rows[rowindex]["HiRxno"].ToString();
            string fixmedinsCode = presInfo.Rows[rowindex]["FixmedinsCode"].ToString();
            string MedInsuPresCirID = presInfo.Rows[rowindex]["ID"].ToString();
            string MdtrtID = presInfo.Rows[rowindex]["MdtrtId"].ToString();
            string PatnName = presInfo.Rows[rowindex]["PatnName"].ToString();
            string PsnCertType = presInfo.Rows[rowindex]["PsnCertType"].ToString();
            string Certno = presInfo.Rows[rowindex]["Certno"].ToString();
            string RxTraceCode = presInfo.Rows[rowindex]["RxTraceCode"].ToString();


            // Quotes in user text are doubled before being placed in the literal. Both date bounds
            // are exclusive, and the certificate filter is added only when tb_PresCertNo is not
            // empty.
            string sqlstr = " SELECT * FROM BS_MedInsuPresCiruUploadPreCheck ";
            sqlstr += " WHERE Hospital_Dr=" + Global.inf.hospitalDr;
            sqlstr += " and Interface_Dr= " + Global.inf.interfaceDr;
            sqlstr += " and OccurTime>'" + dt_ST_PPC.Text.Replace("'", "''") + "'";
            sqlstr += " and OccurTime<'" + dt_ET_PPC.Text.Replace("'", "''") + "'";
            sqlstr += " and RxTraceCode='" + RxTraceCode.Replace("'", "''") + "'";
            if (tb_PresCertNo.Text != "") sqlstr += " and CertNo='" + tb_PresCertNo.Text.Replace("'", "''") + "'";

            //查询电子处方上传预核验信息
            JObject joParam = new JObject();
            // The insurance service request has the shape {"params":[{"sqlStr":...}],"code":...},
            // with one parameter object holding the SQL.
            joParam.Add("sqlStr", sqlstr);
            JArray jaParams = new JArray();
            jaParams.Add(joParam);
            JObject joRequest = new JObject();
            joRequest.Add("params", jaParams);
            joRequest.Add("code", "09010101");
            JObject joRtnValue = invoker.invokeInsuService(joRequest.ToString(), "查询电子处方上传预核验信息");
            // Stores the insured area from result.dataSingle on the shared patient object before
            // the center call below.
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joRtnValue, "result.dataSingle.InsuPlcNo");

            //01：身份证；02：职业资格证；03：执业资格证
            if (PsnCertType == "") PsnCertType = "01";

            // Request fields come from the selected upload row, except psnCertType, which may have
            // been defaulted above.
            JObject data = new JObject();
            data.Add("hiRxno", hiRxno);
            data.Add("fixmedinsCode", fixmedinsCode);
            data.Add("mdtrtId", MdtrtID);
            data.Add("psnName", PatnName);
            data.Add("psnCertType", PsnCertType);
            data.Add("certno", Certno);


            JObject OutClientParams = new JObject();

            OutClientParams.Add("rx_setl_query", tools.ToSnakeCase(data));//电子处方结算信息查询入参

            JObject outRoot = invoker.invokeCenterService(TradeEnum.RxSetlInfoQuery, OutClientParams);

            // Any nonzero parse result counts as failure. The message is shown and the text boxes
            // and grid keep their earlier values.
            if (JsonHelper.parseCenterRtnValue(outRoot, out errMsg) != 0)
            {
                MessageBox.Show("电子处方取药结果查询失败！" + errMsg);
                return;
            }
            //医药机构处方号	Hi_Rxno	String	Y	0	
            //处方状态代码	Rx_Stas_Codg	String	Y	2	可参照附录里的字典表处理
            //处方状态名称	Rx_Stas_Name	String	Y	30	
            //处方使用状态代码	Rx_Used_Stas_Codg	String	Y	2	可参照附录里的字典表处理
            //处方使用状态名称	Rx_Used_Stas_Name	String	Y	50	
            this.tbHiRxNO_3.Text = outRoot["output"]["hi_rxno"].ToString();
            // The code and name pairs for prescription status and usage status are copied as
            // returned.
            this.tbRxStateCode.Text = outRoot["output"]["rx_stas_codg"].ToString();
            this.tbRxStateName_3.Text = outRoot["output"]["rx_stas_name"].ToString();
            this.tbRxUseStateNO_3.Text = outRoot["output"]["rx_used_stas_codg"].ToString();
            this.tbRxUseStateName_3.Text = outRoot["output"]["rx_used_stas_name"].ToString();
            // The seltdelts array in the output becomes a DataTable, with columns taken from its
            // JSON fields, and is bound to the result grid.
            DataTable dt = (DataTable)outRoot["output"]["seltdelts"].ToObject(typeof(DataTable));
            dgvTakeDrugResult.DataSource = dt;
        }

        /// <summary>
        /// Runs after the form is first shown, when every grid exists, so headers and widths can be
        /// applied before any data is loaded.
        /// </summary>
        private void PrescriptionCirculation_Shown(object sender, EventArgs e)
        {
            grdSetter.SetHeaderTextOfHISRegister(dgv_HISRegInfo);
            grdSetter.SetHeaderTextOfHISPrescFee(dgv_PrescriptionInfo);
            grdSetter.SetHeaderTextOfPresUploadInfo(dgv_Master);
            grdSetter.SetHeaderTextOfPresUploadProcessInfo(dgv_PresUploadInfo);
            grdSetter.SetHeaderTextOfPresPresAuditResults(dgv_PresAuditResults);
            grdSetter.SetHeaderTextOfPresPresCheckInfo(dgv_PresPreChekInfo);
            grdSetter.SetHeaderTextOfPresDataInfo(dgv_Main_tb);
            grdSetter.SetHeaderTextOfPresDetlListInfo(dgv_DetlList_tb);
            grdSetter.SetHeaderTextOfPresOtpinfoInfo(dgv_Otpinfo_tb);
            grdSetter.SetHeaderTextOfPresDiseListInfo(dgv_DiseList_tb);
            grdSetter.SetHeaderTextOfStore(dgvStore);
            grdSetter.SetHeaderTextOfTakeDrug(dgvTakeDrugResult);
            grdSetter.SetHeaderTextOfPresDetlListInfo(dgvRxDetail);

            grdSetter.DatagridviewColumnWidthAdaptation(dgv_HISRegInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_PrescriptionInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_Master);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_PresUploadInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_PresAuditResults);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_PresPreChekInfo);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_Main_tb);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_DetlList_tb);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_Otpinfo_tb);
            grdSetter.DatagridviewColumnWidthAdaptation(dgv_DiseList_tb);
            grdSetter.DatagridviewColumnWidthAdaptation(dgvRxDetail);

            grdSetter.DatagridviewColumnWidthAdaptation(dgvTakeDrugResult);
            // Each date range runs from midnight on the first of the current month to the end of
            // today. On the 15th, for example, the range is the 1st at 00:00:00 through the 15th
            // at 23:59:59.
            this.dtST.Text = DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            this.dtED.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            dt_St.Text = DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            dt_Et.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");

            this.dt_ST_Process.Text = DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            this.dt_ET_Process.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            this.dt_ST_PPC.Text = DateTime.Now.ToString("yyyy-MM-01 00:00:00");
            this.dt_ET_PPC.Text = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
            // Selects the first option of rg_type as the default.
            this.rg_type.SelectedIndex = 0;


            // The user list comes from result.rows of the HIS call, made with an empty argument,
            // and is loaded into the doctor combo box.
            JObject DocList = hIS.GetHosUserInfo("");
            DataTable dt1 = (DataTable)DocList["result"]["rows"].ToObject(typeof(DataTable));
            SetDBLKCombox(ref cbx_DocInfo, dt1);
        }

        /// <summary>
        /// Reads the card first and registers only if that succeeds. Either failure returns -1 with
        /// a prefixed message, and MdtrtIDNew holds the new visit ID only on success.
        /// </summary>
        public int GetPresCirInsuRegID(out string MdtrtIDNew, out string OutMsg)
        {
            MdtrtIDNew = "";
            string sPsnInfo = "";
            int iRtn;

            // On a nonzero return, the text left in sPsnInfo becomes the error message.
            iRtn = GetPersonInfo(ref sPsnInfo);
            if (iRtn != 0)
            {
                OutMsg = "读卡失败：" + sPsnInfo;
                return -1;
            }

            // The personal info string from the card read is passed unchanged to registration and
            // visit upload.
            iRtn = MedInsuRegisterAndVisitUpload(sPsnInfo, out MdtrtIDNew, out OutMsg);

            if (iRtn != 0)
            {
                OutMsg = "医保挂号和医保就诊信息上传失败：" + OutMsg;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// All three IDs must be non-empty, otherwise no request is sent. On success, OutMsg is
        /// replaced with a fixed success text.
        /// </summary>
        public int CancelInsuReg(string PsnNo, string MdtrtID, string IptotpNo, out string OutMsg)
        {

            if (PsnNo == "" || MdtrtID == "" || IptotpNo == "")
            {
                OutMsg = "撤销医保挂号PsnNo或MdtrtID或IptotpNo入参不能为空";
                return -1;
            }
            JObject dataObj = new JObject();
            dataObj.Add("psn_no", PsnNo);
            dataObj.Add("mdtrt_id", MdtrtID);
            dataObj.Add("ipt_otp_no", IptotpNo);

            JObject OutClientParams = new JObject();
            OutClientParams.Add("data", dataObj);

            // The center payload wraps psn_no, mdtrt_id and ipt_otp_no in a "data" object.
            JObject outRoot = invoker.invokeCenterService(TradeEnum.OutpatientRegistionCancel, OutClientParams);

            //解析取消门诊挂号交易
            if (JsonHelper.parseCenterRtnValue(outRoot, out OutMsg) != 0)
            {
                OutMsg = "取消医保挂号失败：" + OutMsg;
                return -1;
            }
            OutMsg = "取消挂号成功";
            return 0;
        }

        /// <summary>
        /// Returns 0 after copying the newest matching registration into Global.pat. An empty AdmID
        /// or an empty result gives -1 and leaves Global.pat as it was, while an exception clears
        /// mdtrtID before returning -1.
        /// </summary>
        public int GetInsuRegIDFromHIS(string AdmID)
        {
            if (AdmID == "")
            {

                return -1;
            }
            //validFlag
            //  1 --收费后
            //0 --记录撤销数据，用于区分特殊情况下，未缴费但医院取消登记的情况

            string sqlstr = " SELECT Top 1 * FROM  BS_MedInsuRegisterInfo  WHERE Type=6 And RegState=1 and OccurTime> '" + dtST.Text.Replace("'", "''") + "' And OccurTime<'" + dtED.Text.Replace("'", "''") + "' AND CertificateType='01'  and Hospital_Dr='" + Global.inf.hospitalDr.ToString() + "' and Adm_Dr='" + AdmID?.Replace("'", "''") + "' and ValidFlag= 1  Order By OccurTime DESC ";
            JObject joParam = new JObject();
            joParam.Add("sqlStr", sqlstr);

            JArray jaParams = new JArray();
            jaParams.Add(joParam);


            JObject joRequest = new JObject();
            joRequest.Add("params", jaParams);

            joRequest.Add("code", "09010081");

            JObject joRtnValue = invoker.invokeInsuService(joRequest.ToString(), "查询门诊挂号");

            try
            {
                // An empty JSON array serializes as "[]", so this string compare detects a query
                // with no rows.
                if (joRtnValue["result"]["data"].ToString() == "[]")
                {
                    return -1;
                }
                DataTable dt = (DataTable)joRtnValue["result"]["data"].ToObject(typeof(DataTable));
                // All fields come from the single returned row, including the visit ID, insured
                // area, personal number, medical type and diagnosis.
                Global.pat.mdtrtID = dt.Rows[0]["InsuRegID"].ToString();

                Global.pat.insuplc_admdvs = dt.Rows[0]["InsuranceAreaCode"].ToString();
                Global.pat.psn_no = dt.Rows[0]["PersonalNO"].ToString();
                Global.pat.medType = dt.Rows[0]["MedicalType"].ToString();
                Global.pat.DiseasecCode = dt.Rows[0]["DiseasecCode"].ToString();
                Global.pat.DiseasecName = dt.Rows[0]["DiseasecName"].ToString();

                return 0;
            }
            catch (Exception)
            {
                Global.pat.mdtrtID = "";
                return -1;
            }
        }

        //字符串的Base64加密
        public static string Base64Encrypt(string str)
        {
            // Encodes the string as UTF-8 bytes, so "é" becomes two bytes and encodes to "w6k=".
            byte[] strBytes = Encoding.UTF8.GetBytes(str);
            return Convert.ToBase64String(strBytes);
        }

        //字符串的Base64解密
        public static string Base64Decrypt(string str)
        {
            // Reverses Base64Encrypt. Input that is not valid Base64 throws FormatException.
            byte[] outputb = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(outputb);
        }

        //以二进制方式读取文档，并转化为Base64字符串
        public string DocumentToBase64Str(string fileName)
        {
            // FileMode.Open needs the file to exist. The whole file is read into one buffer sized
            // by the stream length and returned as one Base64 string.
            FileStream fs = new FileStream(fileName, FileMode.Open);
            //二进制读取文本数据
            byte[] b = new byte[fs.Length];
            fs.Read(b, 0, b.Length);
            string base64Str = Convert.ToBase64String(b);
            fs.Close();
            return base64Str;
        }

        //把base64字符串转换为文件，并在指定路径下保存文件
        //fileFullPath: D:\UpLoad
        //fileName:     test.txt
        public bool Base64StringToFile(string base64String, string fileFullPath, string fileName)
        {
            // Creates the folder if needed and joins the path with a backslash. FileMode.Create
            // overwrites an existing file, and any exception is shown in a message box with false
            // returned.
            bool bFlag = false;
            try
            {
                if (!Directory.Exists(fileFullPath))
                {
                    Directory.CreateDirectory(fileFullPath);
                }
                MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String));

                FileStream fs = new FileStream(fileFullPath + "\\" + fileName, FileMode.Create, FileAccess.Write);
                byte[] bytes = ms.ToArray();
                fs.Write(bytes, 0, bytes.Length);
                fs.Close();
                bFlag = true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Base64字符串转文件并保存异常" + e.Message);

            }
            return bFlag;
        }

        /// <summary>
        /// Releases the designer components container when disposing, then lets the base Form
        /// finish disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
