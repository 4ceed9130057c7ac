/*
 * Reads a patient's HIS visits and prescription fees, and prepares data for medical-insurance
 * prescription circulation. The button handler looks up visits by ID number and date range, takes
 * the first visit's doctor, department, prescription number and admission ID into form fields and
 * Global.pat, then loads that prescription's fee rows. The HIS helpers share one pattern: build a
 * JObject, call hIS, check the result, and return 0 or -1 with a message.
 * MedInsuRegisterAndVisitUpload chains center registration, local and HIS saves, and the visit
 * upload, stopping at the first failure. MontageElcSignParam maps one prescription record to
 * camelCase signature fields.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Sunny.UI;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        /// <summary>
        /// 阅读卡信息，获取患者当日挂号信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetInfo_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string is rejected; whitespace-only input goes on to the HIS
            // query.
            if (tb_CertNo.Text == "")
            {
                MessageBox.Show("请先输入患者身份证号进行查找患者未结算处方信息！");
                return;
            }

            // Both grids are cleared first so a failed lookup shows no rows from the previous
            // patient.
            dgv_HISRegInfo.DataSource = null;
            dgv_PrescriptionInfo.DataSource = null;
            CertNo = tb_CertNo.Text;
            Global.pat.certNO = tb_CertNo.Text;
            //获取HIS挂号就诊信息
            string errMsg = "";
            DataTable dtVisitInfo = null;
            // The start and end dates are passed as the text shown in the two date controls.
            int iRes = GetHISRegInfo(dtST.Text, dtED.Text, Global.pat.certNO, ref errMsg, ref dtVisitInfo);
            if (iRes != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }

            dgv_HISRegInfo.DataSource = dtVisitInfo;
            // Only the first returned visit is used. The rows must have doc, loc, prescNo and
            // admID columns, and a null cell value throws on ToString.
            presAdmDoc = dgv_HISRegInfo.Rows[0].Cells["doc"].Value.ToString();
            presAdmLoc = dgv_HISRegInfo.Rows[0].Cells["loc"].Value.ToString();
            presNo = dgv_HISRegInfo.Rows[0].Cells["prescNo"].Value.ToString();
            presAdmID = dgv_HISRegInfo.Rows[0].Cells["admID"].Value.ToString();
            // int.Parse throws if admID is not a whole number, so the prescription query is never
            // reached.
            Global.pat.adm_Dr = int.Parse(presAdmID);

            // A visit with no prescription number ends here, leaving the prescription grid empty.
            if (presNo == "") return;

            //获取HIS当前患者处方信息
            DataTable dtPrescInfo = null;
            iRes = GetHISPrescFeeInfo(presNo, ref errMsg, ref dtPrescInfo);
            if (iRes != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }

            dgv_PrescriptionInfo.DataSource = dtPrescInfo;
        }

        /// <summary>
        /// 获取HIS挂号信息
        /// </summary>
        /// <param name="errMsg"></param>
        /// <param name="DT"></param>
        /// <returns></returns>
        private int GetHISRegInfo(string dtST, string dtED, string PatInfo, ref string errMsg, ref DataTable DT)
        {
            // dynamic lets Add take plain strings, which become JSON string values at runtime.
            dynamic reqjson = new JObject();
            reqjson.Add("stDate", dtST);
            reqjson.Add("endDate", dtED);
            reqjson.Add("patInfo", PatInfo);
            JObject joRtnValue = hIS.GetHISRegInfo(reqjson);
            
            // A nonzero parse result means HIS reported failure; errMsg already holds its text and
            // gets a prefix.
            if (JsonHelper.parseIrisRtnValue(joRtnValue, out errMsg) != 0)
            {
                errMsg = "获取HIS患者就诊信息失败，请联系管理员！" + errMsg;
                return -1;
            }
            // An empty JSON array serializes to "[]", so this catches a successful call that found
            // no visits.
            if (joRtnValue["result"]["rows"].ToString() == "[]")
            {
                errMsg = "查询HIS就诊信息结果为空！";
                return -1;
            }
            // The rows array becomes a DataTable whose columns come from the row properties, which
            // the grid then binds to.
            DT = (DataTable)joRtnValue["result"]["rows"].ToObject(typeof(DataTable));
            return 0;
        }

        /// <summary>
        /// 获取HIS处方信息
        /// </summary>
        /// <param name="errMsg"></param>
        /// <param name="DT"></param>
        /// <returns></returns>
        private int GetHISPrescFeeInfo(string PrescNo, ref string errMsg, ref DataTable DT)
        {
            // Same call, check and empty-array test as the visit lookup, keyed only by
            // prescription number.
            dynamic reqjson = new JObject();
            reqjson.Add("prescNo", PrescNo);
            JObject joRtnValue = hIS.GetHISPrescFeeInfo(reqjson);

            if (JsonHelper.parseIrisRtnValue(joRtnValue, out errMsg) != 0)
            {
                errMsg = "获取HIS患者处方信息失败，请联系管理员！" + errMsg;
                return -1;
            }
            if (joRtnValue["result"]["rows"].ToString() == "[]")
            {
                errMsg = "查询HIS处方信息结果为空！";
                return -1;
            }
            DT = (DataTable)joRtnValue["result"]["rows"].ToObject(typeof(DataTable));
            return 0;
        }

        /// <summary>
        /// 获取预核验入参数据（HIS）
        /// </summary>
        /// <param name="AdmID">患者流水号</param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int GetPreVerificationInput(string AdmID, string prescNo, ref string outParam)
        {
            dynamic reqjson = new JObject();
            reqjson.Add("prescNo", prescNo);
            reqjson.Add("admID", AdmID);
            JObject joRtnValue = hIS.GetPreVerificationData(reqjson);

            // outParam carries the error text on failure and the parameter JSON on success.
            if (JsonHelper.parseIrisRtnValue(joRtnValue, out outParam) != 0)
            {
                outParam = "获取处方流传预核验数据失败，请联系管理员！" + outParam;
                return -1;
            }
            if (joRtnValue["dllinput"]["params"].ToString() == "[]")
            {
                outParam = "获取处方流传预核验数据结果为空！";
                return -1;
            }
            // dllinput is re-parsed from its text, so jsonPar is a separate copy of that object.
            JObject jsonPar = JObject.Parse(joRtnValue["dllinput"].ToString());
            JArray presInfo = (JArray)jsonPar["params"];
            // Each pass overwrites outParam, so only the last element survives; for params [A, B]
            // the result is B's JSON text.
            foreach(var item in presInfo)
            {
                outParam = item.ToString();
            }
            return 0;
        }

        /// <summary>
        /// 获取人员身份信息
        /// </summary>
        /// <param name="OutParam">result字段</param>
        /// <returns></returns>
        private int GetPersonInfo(ref string OutParam)
        {
            // An empty request is sent; the result code is returned and the reader's Data becomes
            // OutParam.
            ReadPatientProcess readPatient = new ReadPatientProcess();
            JObject reqjson = new JObject();
            CallResult cResult = readPatient.Process(reqjson);//返回值  
            OutParam = cResult.Data;
            return cResult.Code;
        }

        /// <summary>
        /// 调用医保挂号和就诊信息上传
        /// </summary>
        /// <param name="patInfo"></param>
        /// <returns></returns>
        private int MedInsuRegisterAndVisitUpload(string patInfo, out string MdtrtID, out string Msg)
        {
            MdtrtID = "";
            Msg = "";

            try
            {
                string errMsg;
                // Any parse error or missing property in patInfo lands in the catch below and
                // returns -1.
                JObject rtnMsg = JObject.Parse(patInfo);
                JObject outMsg;

                //医保登记接口
                JObject inputParam_register = JObject.Parse(JsonHelper.getDestProperty(rtnMsg, "data"));
                // This second copy of data is wrapped with the 2201 transaction code for the local
                // save, while the unwrapped copy goes to the center.
                JObject jsonPar = JObject.Parse(JsonHelper.getDestProperty(rtnMsg, "data"));
                jsonPar = JObject.Parse(JsonHelper.setCenterInpar_plain("2201", jsonPar));

                JObject jsonPar_visit = new JObject();
                JObject inputParam_visitInfo = new JObject();
                // The visit upload body takes mdtrtinfo as an object and diseinfo as an array from
                // patInfo.
                jsonPar_visit.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(rtnMsg, "mdtrtinfo")));
                jsonPar_visit.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(rtnMsg, "diseinfo")));
                
                // jsonPar_visit has no parent when added, so this is the same object; stamping
                // mdtrt_id on it later also updates inputParam_visitInfo.
                inputParam_visitInfo.Add("input", jsonPar_visit);
                outMsg = invoker.invokeCenterService(TradeEnum.OutpatientRegistration, inputParam_register);

                if (JsonHelper.parseCenterRtnValue(outMsg, out errMsg) != 0)
                {
                    Msg = JsonHelper.setExceptionJson(-1, "医保挂号失败", errMsg).ToString();
                    return -1;
                }
                // From here MdtrtID and Global.pat.mdtrtID keep the center's ID even if a later
                // step returns -1.
                MdtrtID = JsonHelper.getDestValue(outMsg, "output.data.mdtrt_id");
                Global.pat.mdtrtID = MdtrtID;

                hBus.insertPatCurInsuInfo(patInfo, out errMsg);

                //HIS上需要保存医保返回的就诊信息就诊ID
                jsonPar_visit["mdtrtinfo"]["mdtrt_id"] = MdtrtID;

                //保存医保门子就诊登记信息 
                outMsg.Add("validflag", 1);
                outMsg.Add("regstate", 1);
                outMsg.Add("type", 6);
                // The center reply, with validflag, regstate and type added, is saved with the
                // wrapped registration and the visit info.
                if (mIS.saveOutpatRegisterInfoPresCiru(jsonPar, outMsg, inputParam_visitInfo, out errMsg) != 0)
                {
                    Msg = JsonHelper.setExceptionJson(-1, "中心登记成功但医保平台保存失败，请联系管理员！", errMsg).ToString();
                    return -1;
                }

                //同步挂号信息到HIS
                if (hIS.returnRegisterInfo(inputParam_visitInfo, null, out errMsg) != 0)
                {
                    // HIS receives the same visit info, which now includes the center's mdtrt_id.
                    Msg = JsonHelper.setExceptionJson(-1, "HIS平台保存登记信息", errMsg).ToString();
                    return -1;
                }

                //门诊就诊信息上传
                JObject rtnMsg1 = invoker.invokeCenterService(TradeEnum.OutpatientAdmUpload, jsonPar_visit);
                // The visit upload runs last, after the center, local platform and HIS all hold
                // the registration.
                if (JsonHelper.parseCenterRtnValue(rtnMsg1, out errMsg) != 0)
                {
                    Msg = JsonHelper.setExceptionJson(-1, "门诊就诊信息上传", errMsg).ToString();
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions are turned into the same error JSON as the checked failures, so
                // callers handle one format.
                Msg = JsonHelper.setExceptionJson(-1, "医保门诊挂号和就诊信息上传异常", ex.Message).ToString();
                return -1;
            }
        }

        /// <summary>
        /// 2.云平台调用：开方电子签章入参拼接
        /// </summary>
        /// <returns></returns>
        private JObject MontageElcSignParam(string sInput)
        {
            // Source fields are read by PascalCase names and written under camelCase keys.
            JObject jsonPar = JObject.Parse(sInput);
            dynamic inputPar = new JObject();
            inputPar.Add("rxTraceCode", JsonHelper.getDestValue(jsonPar, "RxTraceCode"));
            inputPar.Add("hiRxno", JsonHelper.getDestValue(jsonPar, "HiRxno"));
            inputPar.Add("mdtrtId", JsonHelper.getDestValue(jsonPar, "MdtrtID"));//就诊ID
            inputPar.Add("patnName", JsonHelper.getDestValue(jsonPar, "PatnName"));
            inputPar.Add("psnCertType", JsonHelper.getDestValue(jsonPar, "PsnCertType"));
            inputPar.Add("certno", JsonHelper.getDestValue(jsonPar, "Certno"));
            // Institution name and code come from Global.inf, not from the input.
            inputPar.Add("fixmedinsName", Global.inf.hospitalName);
            inputPar.Add("fixmedinsCode", Global.inf.hospitalNO);
            inputPar.Add("drCode", JsonHelper.getDestValue(jsonPar, "DrCode"));
            inputPar.Add("prscDrName", JsonHelper.getDestValue(jsonPar, "PrscDrName"));
            inputPar.Add("pharDeptName", JsonHelper.getDestValue(jsonPar, "PharDeptName"));
            inputPar.Add("pharDeptCode", JsonHelper.getDestValue(jsonPar, "PharDeptCode"));
            // Pharmacist title, certificate and practice-certificate fields are always sent empty.
            inputPar.Add("pharProfttlCodg", "");
            inputPar.Add("pharProfttlName", "");
            inputPar.Add("pharCode", JsonHelper.getDestValue(jsonPar, "PharCode"));
            inputPar.Add("pharCertType", "");
            inputPar.Add("pharCertno", "");
            inputPar.Add("pharName", JsonHelper.getDestValue(jsonPar, "PharName"));
            inputPar.Add("pharPracCertNo", "");
            inputPar.Add("pharChkTime", JsonHelper.getDestValue(jsonPar, "PharChkTime"));
            // Besides building the result, this sets the form's HospRxno and Global.pat.mdtrtID
            // from the input.
            HospRxno = JsonHelper.getDestValue(jsonPar, "HospRxno");
            Global.pat.mdtrtID = JsonHelper.getDestValue(jsonPar, "MdtrtID");
            return inputPar;
        }
    }
}
