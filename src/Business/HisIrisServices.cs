/*
 * Wraps the HIS backend calls. Each public method builds a parameter object, mostly from the
 * current patient in Global.pat, and sends it under a fixed trade code. newParam supplies the
 * common fields, insuParam adds the visit's insurance data, and writeBack adds the request and the
 * center's settlement. Methods that use invoke return 0 or -1, with the reply or the error in
 * outParam; the whole flag decides whether that is the full reply or only its result. The query
 * methods return the reply object without checking it.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// HIS 后台服务（INSUConfigure.ini 的 [HIS]）：患者、就诊、诊断、费用、处方与医保信息回写
    /// </summary>
    public class HisIrisServices
    {
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// Fields common to every HIS call. The user code comes from the logged-in user, so the
        /// user must be set first.
        /// </summary>
        private JObject newParam(Patients pat)
        {
            JObject joParam = new JObject();
            joParam.Add("hospID", Global.inf.hisHospitalDr);
            joParam.Add("admID", pat.adm_Dr);
            joParam.Add("billID", pat.billID);
            joParam.Add("recordID", pat.recordID);
            joParam.Add("userCode", Global.user.ID);
            return joParam;
        }

        //就诊的医保信息（HIS 尚未回写时由此补全）
        private JObject insuParam(Patients pat)
        {
            // Builds on newParam, so these calls carry both the bill identifiers and the visit's
            // insurance data.
            JObject joParam = newParam(pat);
            joParam.Add("psnNo", pat.psn_no);
            joParam.Add("mdtrtID", pat.mdtrtID);
            joParam.Add("insuType", pat.insuType);
            joParam.Add("medType", pat.medType);
            joParam.Add("insuplcAdmdvs", pat.insuplc_admdvs);
            return joParam;
        }

        /// <summary>
        /// 调用HIS服务：成功返回0，outParam 为整个返回报文（whole）或其 result；失败返回-1，outParam 为错误信息
        /// </summary>
        private int invoke(string code, JObject joParam, string desc, bool whole, out string outParam)
        {
            // Sent with Global.hisConfig, the HIS section of the configuration.
            return invoker.invokeIrisService(Global.hisConfig, code, joParam, desc, whole, out outParam);
        }

        private JObject query(string code, JObject joParam, string desc)
        {
            // The code and parameters are wrapped by setIrisInpar, and the reply is returned
            // without checking its status.
            return invoker.invokeHisService(JsonHelper.setIrisInpar(code, joParam).ToString(), desc);
        }

        #region 患者与就诊
        //事前事中分析用的患者就诊信息：result.patient_dtos
        public int PreAnalysis(out string outParam)
        {
            // whole is true, so outParam holds the entire reply and patient_dtos is read under
            // result.
            return invoke("05010001", insuParam(Global.pat), "获取HIS患者就诊信息(事前事中分析)", true, out outParam);
        }

        //3101/3102 入参（type："1" 事前，"2" 事中），outParam 为 {data:{trig_scen, patient_dtos}}
        public int GetInsuPatInfo(string type, Patients pat, out string outParam)
        {
            JObject joParam = insuParam(pat);
            joParam.Add("trigScen", type);
            // whole is false, so outParam holds only the reply's result.
            return invoke("05010005", joParam, "获取医保明细审核分析入参", false, out outParam);
        }

        //患者诊断与就诊信息，outParam 为 {diseinfo:[...], mdtrtinfo:{...}}
        public int getPatDiagnoses(Patients pat, out string outParam)
        {
            return invoke("05010002", newParam(pat), "获取HIS患者诊断信息", false, out outParam);
        }

        //患者基本信息：result.patName 等
        public int GetHisPatBaseInfo(out string outParam)
        {
            return invoke("05010003", newParam(Global.pat), "获取HIS患者基本信息", true, out outParam);
        }

        //患者费用明细，outParam 为 {data:[...]}（HIS 项目编码在 medins_list_codg）
        public int getHisFee(Patients pat, out string outParam)
        {
            return invoke("05010004", newParam(pat), "获取HIS费用明细", false, out outParam);
        }
        #endregion

        #region 医保信息回写
        //回写医保登记信息（joRtn 可为空）
        public int returnRegisterInfo(JObject joReg, JObject joRtn, out string outParam)
        {
            // A medical type in the registration input replaces the patient's stored one. An empty
            // value keeps the stored one.
            string medType = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.med_type");
            JObject joParam = insuParam(Global.pat);
            if (medType != "") joParam["medType"] = medType;
            joParam.Add("regInfo", joReg);
            // When joRtn is null, regResult is sent as a JSON null.
            joParam.Add("regResult", joRtn);
            return invoke("05010006", joParam, "回写HIS医保登记信息", true, out outParam);
        }

        //取消HIS医保登记
        public int cancleRegister(out string outParam)
        {
            JObject joParam = newParam(Global.pat);
            // Adds only the visit ID, not the full insurance data.
            joParam.Add("mdtrtID", Global.pat.mdtrtID);
            return invoke("05010007", joParam, "取消HIS医保登记", true, out outParam);
        }

        /// <summary>
        /// 预结算、结算信息回写HIS：入参与中心结算信息
        /// </summary>
        private int writeBack(string code, string desc, JObject joInParam, JObject joSetlinfo, out string outParam)
        {
            // inParam and setlinfo are sent as given, beside the patient's identifiers. The four
            // write-back methods differ only in their code and description.
            JObject joParam = newParam(Global.pat);
            joParam.Add("inParam", joInParam);
            joParam.Add("setlinfo", joSetlinfo);
            return invoke(code, joParam, desc, true, out outParam);
        }

        //门诊预结算信息回写
        public int preSettlement(JObject joSettlement, JObject joSetlinfo, out string outParam)
        {
            return writeBack("05010009", "回写HIS门诊预结算信息", joSettlement, joSetlinfo, out outParam);
        }

        //住院预结算信息回写
        public int preSettlementInfo(JObject joHosp, JObject joSetlinfo, out string outParam)
        {
            return writeBack("05010010", "回写HIS住院预结算信息", joHosp, joSetlinfo, out outParam);
        }

        //住院结算信息回写：result 为HIS结算信息
        public int returnInpatSettlementInfo(JObject joInput, JObject joSetlinfo, out string outParam)
        {
            return writeBack("05010011", "回写HIS住院结算信息", joInput, joSetlinfo, out outParam);
        }

        //门诊结算信息回写：result 为HIS结算信息
        public int returnOutpatSettlementInfo(JObject joInput, JObject joSetlinfo, out string outParam)
        {
            return writeBack("05010012", "回写HIS门诊结算信息", joInput, joSetlinfo, out outParam);
        }

        //取消HIS结算信息（joInput 可为空）
        public int cancleSettlementInfo(JObject joInput, out string outParam)
        {
            // The stored settlement ID takes precedence. Only when it is empty is setl_id read
            // from joInput, such as a center reply holding output.setlinfo.setl_id.
            string setlID = Global.pat.settlID != "" ? Global.pat.settlID : JsonHelper.getDestValue(joInput, "output.setlinfo.setl_id");
            JObject joParam = newParam(Global.pat);
            joParam.Add("setlID", setlID);
            joParam.Add("inParam", joInput);
            return invoke("05010008", joParam, "取消HIS结算信息", true, out outParam);
        }

        /// <summary>
        /// 结算返回勾稽关系核对：医疗费总额 = 基金支付总额 + 个人账户支出 + 账户共济支付 + 个人现金支出 + 医院负担金额
        /// </summary>
        public int sumInsuRtnSettlInfo(JObject joSetlinfo, out JObject joSum, out string outParam)
        {
            joSum = new JObject();
            outParam = "";
            try
            {
                decimal sum = 0;
                // Each part is added to joSum as a decimal, and a missing key counts as 0.
                foreach (string key in new[] { "fund_pay_sumamt", "acct_pay", "acct_mulaid_pay", "psn_cash_pay", "hosp_part_amt" })
                {
                    string value = JsonHelper.getDestValue(joSetlinfo, key);
                    // Invariant culture makes "12.50" parse the same under any system locale.
                    // Non-numeric text throws and is reported through the catch.
                    decimal amt = value == "" ? 0 : decimal.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    joSum.Add(key, amt);
                    sum += amt;
                }
                string strTotal = JsonHelper.getDestValue(joSetlinfo, "medfee_sumamt");
                decimal total = strTotal == "" ? 0 : decimal.Parse(strTotal, System.Globalization.CultureInfo.InvariantCulture);
                joSum.Add("medfee_sumamt", total);
                joSum.Add("sumamt", sum);
                // Differences up to one cent are accepted. A total of 100.00 against parts 60.00 +
                // 20.00 + 0 + 19.99 + 0 = 99.99 passes, while parts summing to 99.98 fail.
                if (Math.Abs(total - sum) > 0.01m)
                {
                    outParam = "医疗费总额(" + total + ")与各项支付合计(" + sum + ")不一致";
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "结算勾稽关系核对异常：" + ex.Message;
                return -1;
            }
        }
        #endregion

        #region 电子处方
        //更新HIS处方的医保处方编号与状态
        public int updateHISPrecNoStatus(string presNo, string hiRxno, string status, out string outParam)
        {
            JObject joParam = newParam(Global.pat);
            joParam.Add("prescNo", presNo);
            joParam.Add("hiRxno", hiRxno);
            joParam.Add("status", status);
            return invoke("05010013", joParam, "更新HIS处方状态", true, out outParam);
        }

        //处方笺PDF：result 为含 base64Str 的JSON字符串
        public int GetPrescPDFBase64Str(string title, string presNo, string hospID, out string outParam)
        {
            JObject joParam = newParam(Global.pat);
            joParam.Add("title", title);
            joParam.Add("prescNo", presNo);
            // The caller's hospital ID replaces the one that newParam set.
            joParam["hospID"] = hospID;
            return invoke("05010014", joParam, "获取处方笺PDF", true, out outParam);
        }

        //患者时间段内的就诊与处方：result.rows
        public JObject GetHISRegInfo(JObject joParam)
        {
            return query("05010015", joParam, "获取HIS患者就诊信息");
        }

        //处方明细：result.rows
        public JObject GetHISPrescFeeInfo(JObject joParam)
        {
            return query("05010016", joParam, "获取HIS处方明细");
        }

        //电子处方上传预核验入参：dllinput.params
        public JObject GetPreVerificationData(JObject joParam)
        {
            return query("05010017", joParam, "获取处方流转预核验数据");
        }

        //医护人员：result.rows（Code, descripts, insuUserCode, credNo）
        public JObject GetHosUserInfo(string userCode)
        {
            // Built without newParam, so only the hospital and the user to look up are sent, not
            // the current patient.
            JObject joParam = new JObject();
            joParam.Add("hospID", Global.inf.hisHospitalDr);
            joParam.Add("userCode", userCode);
            return query("05010018", joParam, "获取HIS医护人员信息");
        }
        #endregion
    }
}
