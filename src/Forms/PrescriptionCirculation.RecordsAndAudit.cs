/*
 * Handles the prescription-circulation steps that talk to the local IRIS store and to the center.
 * One method assembles the 7101 upload body from a stored pre-check record and a signature record.
 * Two methods save pre-check results (09010096) and signature results (09010097) through
 * invoker.invokeInsuService. The tab handlers query stored upload records (09010100) and pre-check
 * records (09010101) by building SQL text for the service to run, and the 7106 handler asks the
 * center for an upload's audit result and writes it back through mIS.UpdatePresCirUpload. State is
 * shared through the HospRxno field and Global.pat: MontagePresCiruUploadParam writes them and the
 * insert methods read whatever was last left there.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        #region 医保相关服务
        /// <summary>
        /// 7101处方上传
        /// 用于设定处方上传7101中间库入库参数
        /// </summary>
        /// <param name="joPreCheckInfo"></param>JSON对象数据
        /// <param name="joElectronicSignatureInfo"></param>JSON对象数据
        private JObject MontagePresCiruUploadParam(JObject joPreCheckInfo, JObject joElectronicSignatureInfo)
        {
            // Besides building the body, these lines overwrite Global.pat.mdtrtID, Global.pat.name
            // and HospRxno from the pre-check record, and later saves read those values.
            JObject joRtn = new JObject();
            Global.pat.mdtrtID = JsonHelper.getDestValue(joPreCheckInfo, "MdtrtID");
            HospRxno = JsonHelper.getDestValue(joPreCheckInfo, "HospRxno");
            Global.pat.name = JsonHelper.getDestValue(joPreCheckInfo, "PatnName");
            // Output keys are camelCase while the source record uses PascalCase names; for
            // example, RxTraceCode becomes rxTraceCode.
            joRtn.Add("rxTraceCode", JsonHelper.getDestValue(joPreCheckInfo, "RxTraceCode"));
            joRtn.Add("hiRxno", JsonHelper.getDestValue(joPreCheckInfo, "HiRxno"));
            joRtn.Add("mdtrtId", JsonHelper.getDestValue(joPreCheckInfo, "MdtrtID"));
            joRtn.Add("patnName", JsonHelper.getDestValue(joPreCheckInfo, "PatnName"));
            joRtn.Add("psnCertType", JsonHelper.getDestValue(joPreCheckInfo, "PsnCertType"));
            joRtn.Add("certno", JsonHelper.getDestValue(joPreCheckInfo, "Certno"));
            // The institution name and code come from Global.inf, not from the pre-check record.
            joRtn.Add("fixmedinsName", Global.inf.hospitalName);
            joRtn.Add("fixmedinsCode", Global.inf.hospitalNO);
            joRtn.Add("drCode", JsonHelper.getDestValue(joPreCheckInfo, "DrCode"));
            joRtn.Add("prscDrName", JsonHelper.getDestValue(joPreCheckInfo, "PrscDrName"));
            joRtn.Add("pharDeptName", JsonHelper.getDestValue(joPreCheckInfo, "PharDeptName"));
            joRtn.Add("pharDeptCode", JsonHelper.getDestValue(joPreCheckInfo, "PharDeptCode"));
            // The pharmacist title, certificate type, certificate number and practising
            // certificate number are always sent as empty strings.
            joRtn.Add("pharProfttlCodg", "");
            joRtn.Add("pharProfttlName", "");
            joRtn.Add("pharCode", JsonHelper.getDestValue(joPreCheckInfo, "PharCode"));
            joRtn.Add("pharCertType", "");
            joRtn.Add("pharCertno", "");
            joRtn.Add("pharName", JsonHelper.getDestValue(joPreCheckInfo, "PharName"));
            joRtn.Add("pharPracCertNo", "");
            joRtn.Add("pharChkTime", JsonHelper.getDestValue(joPreCheckInfo, "PharChkTime"));
            // Only rxFile, signDigest and extras come from the signature record; every other field
            // comes from the pre-check record or from Global.inf.
            joRtn.Add("rxFile", JsonHelper.getDestValue(joElectronicSignatureInfo, "RxFile"));
            joRtn.Add("signDigest", JsonHelper.getDestValue(joElectronicSignatureInfo, "SignDigest"));
            joRtn.Add("extras", JsonHelper.getDestValue(joElectronicSignatureInfo, "Extras"));
            return joRtn;
        }

        /// <summary>
        /// 插入电子处方上传预核验信息
        /// </summary>
        public int insertPresCirPreResult(JObject JoInput, JObject JoRtn, out string OutMsg)
        {
            // Returns 0 with the full IRIS reply in OutMsg on success, or -1 with the service
            // message or the exception text on failure.
            string IrisMsg = "";
            try
            {
                JObject inpar = new JObject();
                inpar.Add("Hospital_Dr", Global.inf.hospitalDr);
                inpar.Add("Interface_Dr", Global.inf.interfaceDr);
                // The visit and admission IDs are taken from Global.pat rather than from JoInput,
                // so they reflect whichever patient was set last.
                inpar.Add("MdtrtID", Global.pat.mdtrtID);
                inpar.Add("Adm_Dr", Global.pat.adm_Dr);
                inpar.Add("HospRxno", JsonHelper.getDestValue(JoInput, "hospRxno"));
                inpar.Add("MdtrtCertType", JsonHelper.getDestValue(JoInput, "mdtrtCertType"));
                inpar.Add("MdtrtCertNo", JsonHelper.getDestValue(JoInput, "mdtrtCertNo"));
                // When the input has no insuPlcNo, this falls back to Global.pat.insuplc_admdvs,
                // which the 7106 handler also writes.
                if (JsonHelper.getDestValue(JoInput, "insuPlcNo") == "")
                    inpar.Add("InsuPlcNo", Global.pat.insuplc_admdvs);
                else
                    inpar.Add("InsuPlcNo", JsonHelper.getDestValue(JoInput, "insuPlcNo"));
                inpar.Add("InitRxno", JsonHelper.getDestValue(JoInput, "initRxno"));
                inpar.Add("RxTypeCode", JsonHelper.getDestValue(JoInput, "rxTypeCode"));
                inpar.Add("PrscTime", JsonHelper.getDestValue(JoInput, "prscTime"));
                inpar.Add("RxDrugCnt", JsonHelper.getDestValue(JoInput, "rxDrugCnt"));
                inpar.Add("ValiDays", JsonHelper.getDestValue(JoInput, "valiDays"));
                inpar.Add("ValiEndTime", JsonHelper.getDestValue(JoInput, "valiEndTime"));
                // Keys prefixed with mdtrtinfo. are read from the nested mdtrtinfo object of
                // JoInput.
                inpar.Add("MedType", JsonHelper.getDestValue(JoInput, "mdtrtinfo.medType"));
                inpar.Add("IptOtpNo", JsonHelper.getDestValue(JoInput, "mdtrtinfo.iptOtpNo"));
                inpar.Add("OtpIptFlag", JsonHelper.getDestValue(JoInput, "mdtrtinfo.otpIptFlag"));
                inpar.Add("PsnNo", JsonHelper.getDestValue(JoInput, "mdtrtinfo.psnNo"));
                inpar.Add("PatnName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.patnName"));
                // An empty certificate type is stored as 01, the same default the 7106 handler
                // applies.
                if (JsonHelper.getDestValue(JoInput, "mdtrtinfo.psnCertType") == "")
                    inpar.Add("PsnCertType", "01");
                else
                    inpar.Add("PsnCertType", JsonHelper.getDestValue(JoInput, "mdtrtinfo.psnCertType"));
                inpar.Add("Certno", JsonHelper.getDestValue(JoInput, "mdtrtinfo.certno"));
                inpar.Add("PatnAge", JsonHelper.getDestValue(JoInput, "mdtrtinfo.patnAge"));
                inpar.Add("Gend", JsonHelper.getDestValue(JoInput, "mdtrtinfo.gend"));
                inpar.Add("PrscDeptName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.prscDeptName"));
                inpar.Add("PrscDeptCode", JsonHelper.getDestValue(JoInput, "mdtrtinfo.prscDeptCode"));
                inpar.Add("DrCode", JsonHelper.getDestValue(JoInput, "mdtrtinfo.drCode"));
                inpar.Add("PrscDrName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.prscDrName"));
                inpar.Add("DrProfttlCodg", JsonHelper.getDestValue(JoInput, "mdtrtinfo.drProfttlCodg"));
                inpar.Add("DrProfttlName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.drProfttlName"));
                inpar.Add("MdtrtTime", JsonHelper.getDestValue(JoInput, "mdtrtinfo.mdtrtTime"));
                inpar.Add("DiseCodg", JsonHelper.getDestValue(JoInput, "mdtrtinfo.diseCodg"));
                inpar.Add("DiseName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.diseName"));
                inpar.Add("SpDiseFlag", JsonHelper.getDestValue(JoInput, "mdtrtinfo.spDiseFlag"));
                inpar.Add("MaindiagCode", JsonHelper.getDestValue(JoInput, "mdtrtinfo.maindiagCode"));
                inpar.Add("MaindiagName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.maindiagName"));
                // OccurTime is the local time of saving, and the query handlers compare it against
                // their start and end pickers.
                inpar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // The trace code and the center prescription number come from the top level of the
                // center reply JoRtn.
                inpar.Add("RxTraceCode", JsonHelper.getDestValue(JoRtn, "rxTraceCode"));
                inpar.Add("HiRxno", JsonHelper.getDestValue(JoRtn, "hiRxno"));
                inpar.Add("UpdateUserID", Global.user.ID);
                inpar.Add("PharCode", JsonHelper.getDestValue(JoInput, "mdtrtinfo.pharCode"));
                inpar.Add("PharName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.pharName"));
                inpar.Add("PharChkTime", JsonHelper.getDestValue(JoInput, "mdtrtinfo.pharChkTime"));
                inpar.Add("PharDeptCode", JsonHelper.getDestValue(JoInput, "mdtrtinfo.pharDeptCode"));
                inpar.Add("PharDeptName", JsonHelper.getDestValue(JoInput, "mdtrtinfo.pharDeptName"));

                // JsonHelper.setIrisInpar wraps inpar under code 09010096; parseIrisRtnValue
                // returns nonzero, with the message, when the service reports failure.
                JObject joRtnValue = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010096", inpar).ToString(), "插入电子处方上传预核验信息");
                if (JsonHelper.parseIrisRtnValue(joRtnValue, out IrisMsg) != 0)
                {
                    OutMsg = IrisMsg;
                    return -1;
                }
                OutMsg = joRtnValue.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception while building or sending becomes -1, with the step name placed
                // before its message.
                OutMsg = "插入电子处方上传预核验信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 插入电子处方医保电子签名信息
        /// </summary>
        public int insertPresCirSignResult(JObject JoInput, string originalValue, string originalRxFile, JObject JoRtn, out string OutMsg)
        {
            // Uses the same return convention as insertPresCirPreResult, but saves under code
            // 09010097.
            string IrisMsg = "";
            try
            {
                JObject inpar = new JObject();

                inpar.Add("Hospital_Dr", Global.inf.hospitalDr);
                inpar.Add("Interface_Dr", Global.inf.interfaceDr);
                inpar.Add("MdtrtID", Global.pat.mdtrtID);
                inpar.Add("Adm_Dr", Global.pat.adm_Dr);
                inpar.Add("FixmedinsCode", JsonHelper.getDestValue(JoInput, "fixmedinsCode"));
                // HospRxno is the form field that MontagePresCiruUploadParam sets, not a value
                // taken from JoInput.
                inpar.Add("HospRxno", HospRxno);
                inpar.Add("IptOtpNo", JsonHelper.getDestValue(JoInput, "iptOtpNo"));
                // originalValue and originalRxFile are stored exactly as passed, alongside the
                // signed values read below.
                inpar.Add("OriginalValue", originalValue);
                inpar.Add("OriginalRxFile", originalRxFile);
                inpar.Add("Extras", JsonHelper.getDestValue(JoInput, "extras"));
                inpar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // The signed file, the digest and the certificate serial and name are read from
                // the output object of the center reply.
                inpar.Add("RxFile", JsonHelper.getDestValue(JoRtn, "output.rx_file"));
                inpar.Add("SignDigest", JsonHelper.getDestValue(JoRtn, "output.sign_digest"));
                inpar.Add("SignCertSn", JsonHelper.getDestValue(JoRtn, "output.sign_cert_sn"));
                inpar.Add("SignCertDn", JsonHelper.getDestValue(JoRtn, "output.sign_cert_dn"));
                inpar.Add("UpdateUserID", Global.user.ID);

                JObject joRtnValue = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010097", inpar).ToString(), "插入电子处方医保电子签名信息");
                if (JsonHelper.parseIrisRtnValue(joRtnValue, out IrisMsg) != 0)
                {
                    OutMsg = IrisMsg;
                    return -1;
                }
                OutMsg = joRtnValue.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                OutMsg = "插入电子处方医保电子签名信息：" + ex.Message;
                return -1;
            }
        }
        #endregion

        #region 页面交互逻辑
        /// <summary>
        /// 查询电子处方上传相关信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_QueryUploadInfo_Click(object sender, EventArgs e)
        {
            // Both grids are cleared first, so a failed or empty query leaves them blank instead
            // of showing old rows.
            dgv_PresUploadInfo.DataSource = null;
            dgv_PresAuditResults.DataSource = null;
            // Builds the SQL text that code 09010100 runs. Hospital and interface IDs are inserted
            // without quotes, and user text has its single quotes doubled so it stays inside its
            // literal.
            String sqlStr = " SELECT * FROM BS_MedInsuPresCiruUploadRecord ";
            sqlStr = sqlStr + "WHERE Hospital_Dr=" + Global.inf.hospitalDr;
            sqlStr = sqlStr + " and Interface_Dr= " + Global.inf.interfaceDr;
            // Both bounds are strict, so a record stamped exactly at the start or end time is left
            // out.
            sqlStr = sqlStr + " and OccurTime>'" + dt_ST_Process.Text.Replace("'", "''") + "'";
            sqlStr = sqlStr + " and OccurTime<'" + dt_ET_Process.Text.Replace("'", "''") + "'";
            // The certificate filter is read from tb_CertnoQuery and is added only when that box
            // is not empty.
            if (tb_CertnoQuery.Text != "")
            {
                sqlStr = sqlStr + " and Certno='" + tb_CertnoQuery.Text.Replace("'", "''") + "'";
            }
            // Index 1 keeps uploaded records and index 2 keeps records not uploaded; index 0 (all)
            // or no selection adds no filter.
            switch (rg_type.SelectedIndex)
            {
                case 1:
                    sqlStr += " and Upload='Y'";
                    break;
                case 2:
                    sqlStr += " and Upload='N'";
                    break;
            }
            // The request has the shape params: [ { sqlStr } ] with code 09010100.
            JObject joParam = new JObject();
            joParam.Add("sqlStr", sqlStr);
            JArray jaParams = new JArray();
            jaParams.Add(joParam);
            JObject joRequest = new JObject();
            joRequest.Add("params", jaParams);
            joRequest.Add("code", "09010100");
            JObject joRtnValue = invoker.invokeInsuService(joRequest.ToString(), "查询电子处方上传信息");
            if (JsonHelper.parseIrisRtnValue(joRtnValue, out string strMsg) != 0) { MessageBox.Show("查询电子处方上传信息失败：" + strMsg); return; }
            // result.data is turned into a table, and the grid is bound only when that table has
            // rows.
            DataTable dt = (DataTable)joRtnValue["result"]["data"].ToObject(typeof(DataTable));
            if (dt.Rows.Count > 0) { dgv_PresUploadInfo.DataSource = dt; }
        }

        /// <summary>
        /// 7106电子处方审核结果查询
        /// </summary>
        private void uiButton5_Click(object sender, EventArgs e)
        {
            // A null DataSource covers both the never-queried case and the empty-result case,
            // since the query handler binds only tables with rows.
            if (dgv_PresUploadInfo.DataSource == null || dgv_PresUploadInfo.CurrentRow == null)
            {
                MessageBox.Show("请先查询电子处方信息！");
                return;//进入方法先判断有无患者上传列表信息,如果无数据返回
            }
            // Switches the result tabs to the audit-result page before the lookups run.
            tbc_3.SelectedIndex = 0;
            // Maps the current grid row back to its DataTable row through the bound DataRowView,
            // so the index stays correct even when the grid is sorted.
            int index = ((DataTable)dgv_PresUploadInfo.DataSource).Rows.IndexOf(((DataRowView)dgv_PresUploadInfo.CurrentRow.DataBoundItem).Row);
            DataTable dt = (DataTable)dgv_PresUploadInfo.DataSource;
            string hiRxno = dt.Rows[index]["HiRxno"].ToString();
            string fixmedinsCode = dt.Rows[index]["FixmedinsCode"].ToString();
            string ID = dt.Rows[index]["ID"].ToString();
            string mdtrtId = dt.Rows[index]["MdtrtId"].ToString();
            string patnName = dt.Rows[index]["PatnName"].ToString();
            string psnCertType = dt.Rows[index]["PsnCertType"].ToString();
            string certno = dt.Rows[index]["Certno"].ToString();
            string rxTraceCode = dt.Rows[index]["RxTraceCode"].ToString();
            // Finds the matching pre-check record by RxTraceCode, within the pre-check tab's time
            // range and its optional certificate number.
            String sqlStr = " SELECT * FROM BS_MedInsuPresCiruUploadPreCheck ";
            sqlStr = sqlStr + " WHERE Hospital_Dr=" + Global.inf.hospitalDr;
            sqlStr = sqlStr + " and Interface_Dr= " + Global.inf.interfaceDr;
            sqlStr = sqlStr + " and OccurTime>'" + dt_ST_PPC.Text.Replace("'", "''") + "'";
            sqlStr = sqlStr + " and OccurTime<'" + dt_ET_PPC.Text.Replace("'", "''") + "'";
            sqlStr = sqlStr + " and RxTraceCode='" + rxTraceCode.Replace("'", "''") + "'";
            if (tb_PresCertNo.Text != "")
                sqlStr = sqlStr + " and CertNo='" + tb_PresCertNo.Text.Replace("'", "''") + "'";
            JObject joParam = new JObject();
            joParam.Add("sqlStr", sqlStr);
            JArray jaParams = new JArray();
            jaParams.Add(joParam);
            JObject joRequest = new JObject();
            joRequest.Add("params", jaParams);
            joRequest.Add("code", "09010101");
            JObject joRtnValue = invoker.invokeInsuService(joRequest.ToString(), "查询电子处方上传预核验信息");
            // Only result.dataSingle.InsuPlcNo is taken from this reply, and it overwrites
            // Global.pat.insuplc_admdvs, which insertPresCirPreResult falls back on.
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joRtnValue, "result.dataSingle.InsuPlcNo");
            // An empty certificate type is sent as 01.
            if (psnCertType == "") psnCertType = "01";
            JObject values = new JObject();
            values.Add("hiRxno", hiRxno);
            values.Add("fixmedinsCode", fixmedinsCode);
            values.Add("mdtrtId", mdtrtId);
            values.Add("psnName", patnName);
            values.Add("psnCertType", psnCertType);
            values.Add("certno", certno);
            JObject JoInput = new JObject();
            // tools.ToSnakeCase renames the camelCase keys before they are nested under
            // rx_chk_info for the center.
            JoInput.Add("rx_chk_info", tools.ToSnakeCase(values));

            JObject JoRtn = invoker.invokeCenterService(TradeEnum.RxChkInfoQuery, JoInput);
            string OutMsg;
            // parseCenterRtnValue returns nonzero, with the center's message, when the 7106 call
            // fails.
            if (JsonHelper.parseCenterRtnValue(JoRtn, out OutMsg) != 0)
            {
                MessageBox.Show("【7106】电子处方审核结果查询失败！" + OutMsg);
                return;
            }

            JArray jarr = new JArray();
            // The output object is converted to camelCase and wrapped in a one-element array, so
            // ToObject builds a one-row table from it.
            JObject jo = tools.ToCamelCase(JObject.FromObject(JoRtn["output"]));
            jarr.Add(jo);
            DataTable dt1 = (DataTable)jarr.ToObject(typeof(DataTable));
            dgv_PresAuditResults.DataSource = dt1;
            // Unbinds the grid when the table came out with no rows.
            if (!(dgv_PresAuditResults.Rows.Count > 0))
                dgv_PresAuditResults.DataSource = null;

            //更新中间库内容
            if (mIS.UpdatePresCirUpload(jo, ID, out OutMsg) != 0)
            {
                MessageBox.Show("【7106】电子处方审核结果查询成功,IRIS服务更新处方上传记录表失败!" + OutMsg);
                return;
            }
            else
                MessageBox.Show("【7106】电子处方审核结果查询成功！");
        }

        /// <summary>
        /// 查询电子处方上传预核验信息
        /// </summary>
        private void tb_QueryPresPreCheck_Click(object sender, EventArgs e)
        {
            // Clears the grid first, so an empty result leaves it blank.
            dgv_PresPreChekInfo.DataSource = null;
            // Runs the same pre-check query as the 7106 handler, without the RxTraceCode filter,
            // under code 09010101.
            String sqlStr = " SELECT * FROM BS_MedInsuPresCiruUploadPreCheck ";
            sqlStr = sqlStr + " WHERE Hospital_Dr=" + Global.inf.hospitalDr;
            sqlStr = sqlStr + " and Interface_Dr= " + Global.inf.interfaceDr;
            sqlStr = sqlStr + " and OccurTime>'" + dt_ST_PPC.Text.Replace("'", "''") + "'";
            sqlStr = sqlStr + " and OccurTime<'" + dt_ET_PPC.Text.Replace("'", "''") + "'";
            if (tb_PresCertNo.Text != "")
                sqlStr = sqlStr + " and CertNo='" + tb_PresCertNo.Text.Replace("'", "''") + "'";
            JObject joParam = new JObject();
            joParam.Add("sqlStr", sqlStr);
            JArray jaParams = new JArray();
            jaParams.Add(joParam);
            JObject joRequest = new JObject();
            joRequest.Add("params", jaParams);
            joRequest.Add("code", "09010101");
            JObject joRtnValue = invoker.invokeInsuService(joRequest.ToString(), "查询电子处方上传预核验信息");
            // Binds result.data to the grid only when it has rows.
            DataTable dt = (DataTable)joRtnValue["result"]["data"].ToObject(typeof(DataTable));
            if (dt.Rows.Count > 0) { dgv_PresPreChekInfo.DataSource = dt; }
        }
        #endregion
    }
}
