/*
 * Prepares the discharge-registration and settlement request for an inpatient after checking that
 * fees were uploaded and that the discharge audit passed. Process runs a fixed sequence:
 * mIS.getSumFee for fee totals, mIS.queryRegisterInfo for registration data copied into
 * Global.pat, hIS.getPatDiagnoses for diagnoses, then mIS.queryDischargeAuditInfo for the audit
 * result and its detail settings. A failing step returns an Exception result at once. Values flow
 * through Global.pat, and later steps overwrite earlier ones. The final JSON with
 * DischargeRegister, Settlement and errorCode goes to outParam, and the incoming input's contents
 * are ignored.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using DordaVik.Business.Core.SelfServiceMachine.Process;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    internal class OrganizeIPPatientInparam : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // getSumFee returns its JSON in errMsg. Those totals are reused for medfee_sumamt and
            // the self-pay amounts in the settlement block.
            if (mIS.getSumFee(out errMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", errMsg).ToString();
                return Exception(outParam);
            }
            // A non-numeric Sumamt makes decimal.Parse throw, and nothing in this method catches
            // it.
            JObject fysc = JObject.Parse(errMsg);
            // An empty or zero total (such as "0" or "0.00") means no fees were uploaded.
            if (JsonHelper.getDestValue(fysc, "data.Sumamt") == "" || decimal.Parse(JsonHelper.getDestValue(fysc, "data.Sumamt"), System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                outParam = "未检测到上传费用！";
                return Exception(outParam);
            }
            // queryRegisterInfo reports through outParam. On success outParam is parsed here and
            // later overwritten with the final request.
            if (0 != mIS.queryRegisterInfo(1, out outParam))
            {
                outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                return Exception(outParam);
            }
            JObject ryInfo = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(ryInfo, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(ryInfo, "data.InsuType");
            // Certificate type and number from registration are used only when either value is
            // empty in Global.pat, so values already set are kept. certType and certNO below are
            // always overwritten.
            if (Global.pat.mdtrtcertType == "" || Global.pat.mdtrtcertNO == "")
            {
                Global.pat.mdtrtcertType = JsonHelper.getDestValue(ryInfo, "data.CertificateType");
                Global.pat.mdtrtcertNO = JsonHelper.getDestValue(ryInfo, "data.CertificateNO");
            }
            Global.pat.certType = JsonHelper.getDestValue(ryInfo, "data.CertificateType");
            Global.pat.certNO = JsonHelper.getDestValue(ryInfo, "data.CertificateNO");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(ryInfo, "data.InsuranceAreaCode");
            Global.pat.psn_type = Global.pat.insuType;
            // Global.pat takes the registration's main diagnosis only when medType is "2101", the
            // registration has no DiseasecCode, and RYorCY is "2". The discharge audit loop below
            // can still replace both values.
            if (Global.pat.medType == "2101" && JsonHelper.getDestValue(ryInfo, "data.DiseasecCode") == "")
            {
                if (Global.pat.RYorCY == "2")
                {
                    Global.pat.DiseasecCode = JsonHelper.getDestValue(ryInfo, "data.MainDiagCode");
                    Global.pat.DiseasecName = JsonHelper.getDestValue(ryInfo, "data.MainDiagName");
                }
            }
            // No try block guards this part, so malformed diagnosis JSON or an entry without
            // diaTypeCode, maindiag_flag or diag_code throws out of Process.
            if (0 != hIS.getPatDiagnoses(Global.pat, out string diag))
            {
                outParam = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", diag).ToString();
                return Exception(outParam);
            }
            JObject diagInfo = JObject.Parse(diag);
            JArray diagArry = JArray.Parse(JsonHelper.getDestValue(diagInfo, "diseinfo"));
            JArray diags = new JArray();
            string zyDiag_Code = "";
            string zyDiag_Name = "";
            for (int j = 0; j < diagArry.Count; j++)
            {
                string diag_type = JsonHelper.getDestValue((JObject)diagArry[j], "diag_type");
                // Codes outside "1" to "4" leave diag_type_name unset.
                switch (diag_type)
                {
                    case "1"://西医主要诊断
                        diagArry[j]["diag_type_name"] = new JObject();
                        diagArry[j]["diag_type_name"] = "西医主要诊断";
                        break;
                    case "2"://西医其他诊断
                        diagArry[j]["diag_type_name"] = new JObject();
                        diagArry[j]["diag_type_name"] = "西医其他诊断";
                        break;
                    case "3"://中医主病诊断
                        diagArry[j]["diag_type_name"] = new JObject();
                        diagArry[j]["diag_type_name"] = "中医主病诊断";
                        break;
                    case "4"://中医主证诊断
                        diagArry[j]["diag_type_name"] = new JObject();
                        diagArry[j]["diag_type_name"] = "中医主证诊断";
                        break;
                }
                // RYorCY "2" keeps entries coded DIS; any other value, including empty, keeps ADD
                // entries. Example: codes ADD and DIS with RYorCY "2" keep only the DIS entry.
                if (Global.pat.RYorCY == "2")
                {
                    if (diagArry[j]["diaTypeCode"].ToString() == "DIS")
                    {
                        diags.Add(diagArry[j]);
                    }
                }
                else
                {
                    if (diagArry[j]["diaTypeCode"].ToString() == "ADD")
                    {
                        diags.Add(diagArry[j]);
                    }
                }
            }
            for (int i = 0; i < diags.Count; i++)
            {
                // Numbers start at 1 in the kept order. Every kept entry is stamped with the
                // shared mdtrtID, the same value sent in the dscginfo and settlement blocks.
                diags[i]["diag_srt_no"] = i + 1;
                if (diags[i]["maindiag_flag"].ToString() == "1")
                {
                    zyDiag_Code = diags[i]["diag_code"].ToString();
                    zyDiag_Name = diags[i]["diag_name"].ToString();
                }
                diags[i]["mdtrt_id"] = new JObject();
                diags[i]["mdtrt_id"] = Global.pat.mdtrtID;
            }
            int discharge_days = 0;
            // A failing audit query returns errMsg unwrapped, unlike the earlier calls that wrap
            // it in exception JSON.
            if (0 != mIS.queryDischargeAuditInfo(out errMsg))
            {
                return Exception(errMsg);
            }
            JObject discAudit = JObject.Parse(errMsg);
            // AuditInfo and DisReg arrive as nested JSON text and are parsed again. int.Parse
            // throws if DisRegCount or AuditStatus is empty or non-numeric.
            JObject disAudit = JObject.Parse(JsonHelper.getDestValue(discAudit, "result.AuditInfo"));
            JArray discReg = JArray.Parse(JsonHelper.getDestValue(discAudit, "result.DisReg"));
            discharge_days = int.Parse(JsonHelper.getDestValue(discAudit, "result.DisRegCount"));
            int AuditStatus = int.Parse(JsonHelper.getDestValue(disAudit, "AuditStatus"));
            string Memo = JsonHelper.getDestValue(disAudit, "Memo");
            // Only status 0 (not audited) and -1 (rejected, with Memo as the reason) stop here;
            // any other value continues to settlement.
            if (AuditStatus == 0)
            {
                return Exception("本次就诊未进行出院审核，请联系服务人员处理！");
            }
            else if (AuditStatus == -1)
            {
                return Exception("本次就诊未通过出院审核,原因为" + Memo + "，请联系服务人员处理！");
            }
            string mid_setl_flag = "";
            string acct_used_flag = "";
            string psn_setlway = "";
            // Each DisReg item is a DetailCode/Value pair that overrides a Global.pat field or
            // fills one of the three settlement locals. If a code repeats, the last item wins.
            // Example: a med_type item replaces the MedicalType taken from registration. An item
            // that is not a JSON object makes the cast throw.
            foreach (JObject audit in discReg)
            {
                if (audit["DetailCode"].ToString() == "med_type")
                {
                    Global.pat.medType = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "dise_codg")
                {
                    Global.pat.DiseasecCode = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "dise_name")
                {
                    Global.pat.DiseasecName = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "oprn_oprt_code")
                {
                    Global.pat.operCode = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "oprn_oprt_name")
                {
                    Global.pat.operName = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "dise_type_code")
                {
                    Global.pat.DiseasecType = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "mid_setl_flag")
                {
                    mid_setl_flag = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "acct_used_flag")
                {
                    acct_used_flag = audit["Value"].ToString();
                }
                if (audit["DetailCode"].ToString() == "psn_setlway")
                {
                    psn_setlway = audit["Value"].ToString();
                }
            }
            // Checks run in this order, and the first missing value is reported. medType fails
            // only if both the registration and the audit left it empty.
            if (string.IsNullOrEmpty(psn_setlway))
            {
                return Exception("出院审核未设置个人结算方式");
            }
            if (string.IsNullOrEmpty(mid_setl_flag))
            {
                return Exception("出院审核未设置中途结算方式");
            }
            if (string.IsNullOrEmpty(acct_used_flag))
            {
                return Exception("出院审核未设置账户支付方式");
            }
            if (string.IsNullOrEmpty(Global.pat.medType))
            {
                return Exception("出院审核未设置医疗类别");
            }
            JObject mdtrtInfo = new JObject();
            mdtrtInfo.Add("mdtrt_id", Global.pat.mdtrtID);
            mdtrtInfo.Add("psn_no", Global.pat.psn_no);
            mdtrtInfo.Add("insutype", Global.pat.insuType);
            // The discharge time comes from Global.Set.hisDischargeTime, which is also sent as
            // dscgTime in the settlement block.
            mdtrtInfo.Add("endtime", Global.Set.hisDischargeTime);
            mdtrtInfo.Add("dise_codg", Global.pat.DiseasecCode);
            mdtrtInfo.Add("dise_name", Global.pat.DiseasecName);
            mdtrtInfo.Add("oprn_oprt_code", Global.pat.operCode);
            mdtrtInfo.Add("oprn_oprt_name", Global.pat.operName);
            mdtrtInfo.Add("fpsc_no", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fpsc_no"));
            mdtrtInfo.Add("matn_type", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.matn_type"));
            mdtrtInfo.Add("birctrl_type", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.birctrl_type"));
            mdtrtInfo.Add("latechb_flag", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.latechb_flag"));
            mdtrtInfo.Add("geso_val", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.geso_val"));
            mdtrtInfo.Add("fetts", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fetts"));
            mdtrtInfo.Add("fetus_cnt", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fetus_cnt"));
            mdtrtInfo.Add("pret_flag", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.pret_flag"));
            mdtrtInfo.Add("birctrl_matn_date", "");
            // cop_flag takes the diagnosis response's dise_type_code, and the dscg_dept and
            // dscg_bed fields take its adm_dept and adm_bed values.
            mdtrtInfo.Add("cop_flag", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.dise_type_code"));
            mdtrtInfo.Add("dscg_dept_codg", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_dept_codg"));
            mdtrtInfo.Add("dscg_dept_name", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_dept_name"));
            mdtrtInfo.Add("dscg_bed", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_bed"));
            mdtrtInfo.Add("dscg_way", "1");
            mdtrtInfo.Add("die_date", "");
            mdtrtInfo.Add("exp_content", "");
            mdtrtInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            mdtrtInfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
            JObject registerInfo = new JObject();
            registerInfo.Add("dscginfo", mdtrtInfo);
            registerInfo.Add("diseinfo", diags);
            JObject settleInfo = new JObject();
            settleInfo.Add("psn_no", Global.pat.psn_no);
            // chrg_bchno is the string form of Global.pat.adm_Dr.
            settleInfo.Add("chrg_bchno",Global.pat.adm_Dr.ToString());
            settleInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            settleInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            settleInfo.Add("med_type", Global.pat.medType);
            // medfee_sumamt is the same Sumamt text checked at the start, sent as it arrived
            // rather than as the parsed decimal.
            settleInfo.Add("medfee_sumamt", JsonHelper.getDestValue(fysc, "data.Sumamt"));
            settleInfo.Add("psn_setlway", psn_setlway);
            settleInfo.Add("mdtrt_id", Global.pat.mdtrtID);
            settleInfo.Add("acct_used_flag", acct_used_flag);
            settleInfo.Add("insutype", Global.pat.insuType);
            settleInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            settleInfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
            settleInfo.Add("invono", "");
            settleInfo.Add("mid_setl_flag", mid_setl_flag);
            settleInfo.Add("fulamt_ownpay_amt",JsonHelper.getDestValue(fysc, "data.FullOwnPayAmount"));
            settleInfo.Add("overlmt_selfpay",JsonHelper.getDestValue(fysc, "data.OverLimitAmount"));
            settleInfo.Add("preselfpay_amt",JsonHelper.getDestValue(fysc, "data.PreSelfPayAmount"));
            settleInfo.Add("dscgTime", Global.Set.hisDischargeTime);
            JObject exp_content = new JObject();
            // Account payment goes out as a fixed "0.00" inside exp_content, with cla_trt_flag
            // left empty.
            exp_content.Add("acct_payamt", "0.00");
            exp_content.Add("cla_trt_flag", "");
            settleInfo.Add("exp_content", exp_content);
            // Reassigning input leaves the caller's object untouched, and none of its properties
            // reach the output. errorCode is always 0 on this path.
            input = new JObject();
            input.Add("DischargeRegister", registerInfo);
            input.Add("Settlement", settleInfo);
            input.Add("errorCode", 0);
            outParam = input.ToString();
            return Success();
        }
    }
}
