/**********************************************
 * 文件名(FileName):		OrganizePatientRegistrationInfo.cs
 * 文件功能描述(Description):	整理患者注册信息
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Builds the JSON shown on the outpatient registration panel. It fetches the patient's
    /// diagnoses from HIS and labels each one by type. It then assembles data, mdtrtinfo, diseinfo,
    /// settlement and patInfo sections from that reply and the shared Global.pat. The result is
    /// returned as a string in outParam, and Register later reads its data, mdtrtinfo, diseinfo and
    /// patInfo sections.
    /// </summary>
    class OrganizePatientRegistrationInfo : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            String diaginfo;

            // diaginfo holds the diagnosis JSON on success and the error text on failure.
            if (hIS.getPatDiagnoses(Global.pat, out diaginfo) != 0)
            {

                outParam = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", diaginfo).ToString();
                return Exception(outParam);

            }

            // This parse sits outside the try below, so malformed HIS JSON throws out of Process
            // instead of being turned into an Exception result.
            JObject diagnoseObj = JObject.Parse(diaginfo);

            JObject registrationInfo = new JObject();

            // Any exception in this block, such as a missing diseinfo value or an element that is
            // not an object, becomes Exception(-1, ...) with a prefixed message.
            try
            {


                // The diseinfo field of the HIS reply holds the diagnosis list as a JSON array
                // string.
                JArray diseaseInfoArray = JArray.Parse(JsonHelper.getDestValue(diagnoseObj, constant.diseinfo));

                //添加诊断类型名称
                String medType = string.IsNullOrEmpty(Global.pat.medType) ? "11" : Global.pat.medType;

                // medType falls back to "11" when Global.pat.medType is null or empty. The same
                // value is written to both mdtrtinfo and settlement.
                String psn_setlway = "01";//个人结算方式

                //设置诊断类型名称
                for (int i = 0; i < diseaseInfoArray.Count; i++)
                {

                    String diag_type = JsonHelper.getDestValue((JObject)diseaseInfoArray[i], constant.diag_type);

                    // Codes "1" to "4" get a readable type name. Any other code, including an
                    // empty one, leaves the entry without diag_type_name.
                    switch (diag_type)
                    {
                        case "1":
                            // The JObject assigned first is replaced by the string on the next
                            // line, so only the string remains. The same holds in every case
                            // below.
                            diseaseInfoArray[i]["diag_type_name"] = new JObject();
                            diseaseInfoArray[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            diseaseInfoArray[i]["diag_type_name"] = new JObject();
                            diseaseInfoArray[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            diseaseInfoArray[i]["diag_type_name"] = new JObject();
                            diseaseInfoArray[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            diseaseInfoArray[i]["diag_type_name"] = new JObject();
                            diseaseInfoArray[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                }


                // Nothing in this method changes these two values, so dise_codg and dise_name in
                // mdtrtinfo are always empty strings.
                string diseCode = "";
                string diseName = "";


                //医保报取--公共no字段（不存在，默认JSON值）
                JObject dataobj = new JObject();

                // Patient identity fields come from Global.pat, and visit times, doctor and
                // department come from mdtrtinfo in the HIS reply. ipt_otp_no is the text of
                // adm_Dr, and caty is fixed at "A10".
                dataobj.Add("psn_no", Global.pat.psn_no);
                dataobj.Add("insutype", Global.pat.insuType);
                dataobj.Add("begntime", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.begntime"));
                dataobj.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                dataobj.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                dataobj.Add("ipt_otp_no", Global.pat.adm_Dr.ToString());
                dataobj.Add("atddr_no", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.atddr_no"));
                dataobj.Add("dr_name", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.chfpdr_name"));
                dataobj.Add("dept_code", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.adm_dept_codg"));
                dataobj.Add("dept_name", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.adm_dept_name"));
                dataobj.Add("exp_content", "");
                dataobj.Add("caty", "A10");

                //医保报取--mdtrtinfo字段（不存在，默认JSON值）
                JObject mdtrtinfoObj = new JObject();

                // Every diagnosis is marked valid with "1". As above, the temporary JObject is
                // overwritten at once.
                for (int i = 0; i < diseaseInfoArray.Count; i++)
                {

                    diseaseInfoArray[i]["vali_flag"] = new JObject();

                    diseaseInfoArray[i]["vali_flag"] = "1";//是否有效    
                }

                mdtrtinfoObj.Add("mdtrt_id", Global.pat.mdtrtID);
                mdtrtinfoObj.Add("psn_no", Global.pat.psn_no);
                mdtrtinfoObj.Add("med_type", medType);
                mdtrtinfoObj.Add("begntime", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.begntime"));
                mdtrtinfoObj.Add("main_cond_dscr", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.main_cond_dscr"));
                mdtrtinfoObj.Add("dise_codg", diseCode);
                mdtrtinfoObj.Add("dise_name", diseName);
                mdtrtinfoObj.Add("birctrl_type", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.birctrl_type"));
                mdtrtinfoObj.Add("matn_type", JsonHelper.getDestValue(diagnoseObj, "mdtrtinfo.matn_type"));
                // mdtrtinfo ends up with two keys: expContent as an empty string here and
                // exp_content as the object built below.
                mdtrtinfoObj.Add("expContent", "");

                //医保报取--expContent扩展字段（不存在，默认JSON值）
                JObject mdtrtinfo_expCon = new JObject();
                mdtrtinfo_expCon.Add("dise_reim_mon", "");
                mdtrtinfo_expCon.Add("deve_flag", "");
                mdtrtinfo_expCon.Add("otp_reim_flag", "");
                mdtrtinfo_expCon.Add("local_dise", "");
                mdtrtinfo_expCon.Add("ifen_flag", "");
                mdtrtinfo_expCon.Add("trum_flag", "0");
                mdtrtinfo_expCon.Add("rel_ttp_flag", "0");
                mdtrtinfo_expCon.Add("mdtrt_grp_type", "");
                mdtrtinfo_expCon.Add("elec_bill_code", "");
                mdtrtinfo_expCon.Add("elec billno_code", "");
                mdtrtinfo_expCon.Add("otp_er_refl_flag", "");
                mdtrtinfoObj.Add("exp_content", mdtrtinfo_expCon);

                //医保报取--settlement字段（不存在，默认JSON值）
                JObject settlementObj = new JObject();
                settlementObj.Add(constant.psn_no, Global.pat.psn_no);
                settlementObj.Add(constant.mdtrt_cert_type, Global.pat.mdtrtcertType);
                settlementObj.Add(constant.mdtrt_cert_no, Global.pat.mdtrtcertNO);
                settlementObj.Add("med_type", medType);
                // medfee_sumamt is left empty here. PreSettlement fills it with the summed fee
                // from the platform and also sets mdtrt_id again.
                settlementObj.Add(constant.medfee_sumamt, "");
                // The personal settlement way is fixed at "01".
                settlementObj.Add(constant.psn_setlway, psn_setlway);
                settlementObj.Add("mdtrt_id", Global.pat.mdtrtID);
                // chrg_bchno uses the same adm_Dr text as ipt_otp_no in the data section.
                settlementObj.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                settlementObj.Add("acct_used_flag", "1");
                settlementObj.Add("insutype", Global.pat.insuType);
                settlementObj.Add(constant.pub_hosp_rfom_flag, "");
                settlementObj.Add("exp_content", "");
                settlementObj.Add("mdtrt_mode", "0");


                // patInfo carries the original input object. Register later passes it to
                // insertPatCurInsuInfo.
                registrationInfo.Add(constant.data, dataobj);
                registrationInfo.Add(constant.mdtrtinfo, mdtrtinfoObj);
                registrationInfo.Add(constant.diseinfo, diseaseInfoArray);
                registrationInfo.Add(constant.settlement, settlementObj);
                registrationInfo.Add(constant.patInfo, input);


                outParam = registrationInfo.ToString();

            }
            catch (Exception e)
            {
                // The exception text is prefixed with a message that the registration panel
                // display failed.
                outParam = "登记界面显示异常：" + e.Message;
                return Exception(-1, "", outParam);
            }


            // On success outParam holds the full registration JSON built above.
            return Success();
        }
    }
}
