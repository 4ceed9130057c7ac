/*
 * Builds an inpatient admission-registration payload from the patient's diagnosis data and
 * attaches it to the caller's JSON. Process first asks GetAuditInfo for stored data. That call
 * returns -1, so control always falls through to OrganizeInPatRegisterInpar. That method fetches
 * diagnoses through hIS.getPatDiagnoses for the shared Global.pat, picks one group of diagnoses,
 * numbers them, and assembles an mdtrtinfo block from the diagnosis response, Global.pat and
 * Global.inf. The JSON text comes back through the errMsg out parameter and is parsed again under
 * "RegInfo". Building the payload also writes medType, disCode and disName onto Global.pat.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Timers;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    internal class GetAdmissionRequirements : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // GetAuditInfo's output is used only when it returns 0. Any other value sends control
            // to the builder, whose output then replaces errMsg.
            if (0 != GetAuditInfo(out errMsg))
            {
                if (0 != OrganizeInPatRegisterInpar(out errMsg))
                {
                    return Exception(errMsg);
                }
            }
            // errMsg now holds the JSON text from OrganizeInPatRegisterInpar. JObject.Add throws
            // if input already has a RegInfo property, so passing the same object to Process twice
            // fails here.
            input.Add("RegInfo", JObject.Parse(errMsg));
            outParam = input.ToString();
            return Success();
        }
        /// <summary>
        /// Returns -1 with an empty string, so Process never takes audit info from this method.
        /// </summary>
        int GetAuditInfo(out string auditInfo)
        {
            auditInfo = "";
            return -1;
        }
        /// <summary>
        /// Returns 0 with regInfo set to JSON holding mdtrtinfo and diseinfo, or -1 with regInfo
        /// set to error text. That text is exception JSON when the diagnosis query fails, or a
        /// plain message when building throws. The diagnosis text is parsed before the try block,
        /// so malformed JSON from getPatDiagnoses propagates to the caller instead of becoming -1.
        /// </summary>
        public int OrganizeInPatRegisterInpar(out string regInfo)
        {
            if (0 != hIS.getPatDiagnoses(Global.pat, out string diag))
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", diag).ToString();
                return -1;
            }
            JObject diagInfo = JObject.Parse(diag);
            JObject jobj = new JObject();
            try
            {

                // A missing diaTypeCode or maindiag_flag in the loops below makes ToString throw
                // on null. The catch turns that into a -1 result with a message.
                JArray diagArry = JArray.Parse(JsonHelper.getDestValue(diagInfo, "diseinfo"));
                string zyDiag_Code = "";
                string zyDiag_Name = "";
                JArray diagReg = new JArray();
                JArray diagAddInfo = new JArray();
                JArray diagOPDInfo = new JArray();
                for (int i = 0; i < diagArry.Count; i++)
                {
                    string diag_type = JsonHelper.getDestValue((JObject)diagArry[i], "diag_type");
                   
                    // Adds a readable diag_type_name label. diag_type values other than "1" to "4"
                    // leave the entry without one.
                    switch (diag_type)
                    {
                        case "1"://西医主要诊断
                            diagArry[i]["diag_type_name"] = new JObject();
                            diagArry[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2"://西医其他诊断
                            diagArry[i]["diag_type_name"] = new JObject();
                            diagArry[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3"://中医主病诊断
                            diagArry[i]["diag_type_name"] = new JObject();
                            diagArry[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4"://中医主证诊断
                            diagArry[i]["diag_type_name"] = new JObject();
                            diagArry[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                    // Entries are sorted into the ADD or OPD group by diaTypeCode; entries with
                    // any other code are dropped.
                    if (diagArry[i]["diaTypeCode"].ToString() == "ADD")
                    {
                        diagAddInfo.Add(diagArry[i]);
                    }
                    if (diagArry[i]["diaTypeCode"].ToString() == "OPD")
                    {
                        diagOPDInfo.Add(diagArry[i]);
                    }
                }
                // Example: codes OPD, ADD, ADD give diagReg the two ADD entries and ignore the OPD
                // one. OPD entries are used only when no ADD entry exists.
                if (diagAddInfo.Count > 0)//优先入院登记情况下上传的门诊诊断
                {
                    // Because of the clone, the numbering below edits only the diagReg entries,
                    // not those held in diagAddInfo or diagOPDInfo.
                    diagReg = (JArray)diagAddInfo.DeepClone();//深拷贝数组
                }
                else
                {
                    diagReg = (JArray)diagOPDInfo.DeepClone();//若无入院登记的门诊诊断，则使用门诊登记诊断作为入院登记诊断
                }
                for (int i = 0; i < diagReg.Count; i++)
                {
                    // Sort numbers follow the selected group's order starting at 1, so the example
                    // above yields 1 and 2.
                    diagReg[i]["diag_srt_no"] = i + 1;
                    if (diagReg[i]["maindiag_flag"].ToString() == "1")
                    {
                        zyDiag_Code = diagReg[i]["diag_code"].ToString();
                        zyDiag_Name = diagReg[i]["diag_name"].ToString();
                    }
                }
                // Fixes the shared medical type for this registration. It overwrites any value
                // already in Global.pat and is sent as med_type below.
                Global.pat.medType = "2101";
                string discDiag_Code = "";
                string discDiag_Name = "";
                JObject zyReg = new JObject();
                zyReg.Add("psn_no", Global.pat.psn_no);
                zyReg.Add("insutype", Global.pat.insuType);
                zyReg.Add("coner_name", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.coner_name"));
                zyReg.Add("tel", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.tel"));
                zyReg.Add("begntime", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.begntime"));
                zyReg.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                zyReg.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                zyReg.Add("med_type", Global.pat.medType);
                zyReg.Add("ipt_no", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.ipt_no"));
                zyReg.Add("medrcdno", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.medrcdno"));
                zyReg.Add("atddr_no", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.atddr_no"));
                zyReg.Add("chfpdr_name", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.chfpdr_name"));
                zyReg.Add("adm_diag_dscr", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_diag_dscr"));
                zyReg.Add("adm_dept_codg", "A10");
                zyReg.Add("adm_dept_name", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_dept_name"));
                zyReg.Add("adm_bed", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.adm_bed"));
                zyReg.Add("dscg_maindiag_code", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.dscg_maindiag_code"));
                zyReg.Add("dscg_maindiag_name", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.dscg_maindiag_name"));
                zyReg.Add("main_cond_dscr", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.main_cond_dscr"));
                // discDiag_Code and discDiag_Name stay empty, so dise_codg and dise_name go out
                // blank and Global.pat.disCode and disName are set to empty strings below.
                zyReg.Add("dise_codg", discDiag_Code);
                zyReg.Add("dise_name", discDiag_Name);
                zyReg.Add("oprn_oprt_code", "");
                zyReg.Add("oprn_oprt_name", "");
                zyReg.Add("fpsc_no", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fpsc_no"));
                zyReg.Add("matn_type", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.matn_type"));
                zyReg.Add("birctrl_type", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.birctrl_type"));
                zyReg.Add("latechb_flag", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.latechb_flag"));
                zyReg.Add("geso_val", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.geso_val"));
                zyReg.Add("fetts", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fetts"));
                zyReg.Add("fetus_cnt", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.fetus_cnt"));
                zyReg.Add("pret_flag", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.pret_flag"));
                zyReg.Add("birctrl_matn_date", "");
                zyReg.Add("dise_type_code", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.dise_type_code"));
                zyReg.Add("exp_content", "");
                zyReg.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                zyReg.Add("mdtrtarea_admvs", Global.inf.areaCode);
                zyReg.Add("patID", JsonHelper.getDestValue(diagInfo, "mdtrtinfo.patID"));
                jobj.Add("mdtrtinfo", zyReg);
                jobj.Add("diseinfo", diagReg);
                Global.pat.disCode = discDiag_Code;
                Global.pat.disName = discDiag_Name;
                regInfo = jobj.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                // This plain-text message is not JSON; Process returns it as the error without
                // parsing it.
                regInfo = "登记界面显示异常：" + ex.Message;
                return -1;
            }
        }
    }
}
