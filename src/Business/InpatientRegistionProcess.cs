/*
 * Registers an inpatient. The register form built from patientInfo yields the center request; once
 * the center accepts it, mdtrtID is stored in Global.pat. Current insurance info is then inserted
 * via hBus, where the cashier may continue past a failure. Registration info, full insurance info
 * and two charge-audit records are saved to mIS, and the registration finally goes to hIS.
 */
using System;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class InpatientRegistionProcess : AbstractProcess
    {
        public override CallResult Process(JObject input) {
            JObject panel = new JObject();
            string info = "";

            //展示登记界面
            string patientInfo = JsonHelper.getDestValue(input,"patientInfo");
            if (hBus.showInPatRegisterForm(patientInfo, out panel) == 0)
            {
                JObject joRtn = invoker.invokeCenterService(TradeEnum.InpatientReg, panel);
                if (JsonHelper.parseCenterRtnValue(joRtn, out info) == 0)
                {
                    // The center response gets these four fields before it is saved by
                    // saveInpatRegisterInfo and returnRegisterInfo.
                    joRtn.Extend("validflag", 1);
                    joRtn.Extend("regstate", 1);
                    joRtn.Extend("type", 1);
                    joRtn.Extend("ExpContent", "");

                    Global.pat.mdtrtID = JsonHelper.getDestValue(joRtn, "output.result.mdtrt_id" );
                    //将本次登记参保信息插入His数据库
                    if (hBus.insertPatCurInsuInfo(patientInfo,out outParam) != 0)
                    {
                        // Any answer but Yes returns an error, while the center registration made
                        // above stays in place.
                        if (DialogResult.Yes != MessageBox.Show(outParam, " 是否继续？ ", System.Windows.Forms.MessageBoxButtons.YesNo))
                        {
                            return Exception("插入患者本次就诊用的参保信息，请联系管理员！", outParam);
                        }
                    }
                    
                    // The panel goes through setCenterInpar with "2401" to build the message saved
                    // both in mIS here and in hIS at the end.
                    JObject message = JObject.Parse(JsonHelper.setCenterInpar("2401", panel));
                    if (mIS.saveInpatRegisterInfo(message, joRtn, out outParam) != 0)
                        return Exception("云平台保存登记信息",outParam);

                    JObject ChargeAuditInfo = new JObject();
                    // patientInfo.output must be a JSON object; it is stored under output for the
                    // full-insurance save.
                    ChargeAuditInfo.Add("output", JObject.Parse(JsonHelper.getDestValue(input,"patientInfo.output")));
                    if(mIS.saveMIPatFullInsuInfo(ChargeAuditInfo,out outParam) != 0)
                    {
                        return Exception("云平台保存登记全量信息失败", outParam);
                    }
                    
                    JObject regChargeAudit = JObject.Parse(JsonHelper.setCenterInpar("2401", panel));
                    // The two charge-audit saves differ in their second argument (2, then 3) and
                    // in the three mdtrtinfo fields set on the copy.
                    if (mIS.saveDischargeAudit(3,2,0,regChargeAudit, out outParam) != 0)
                    {
                        return Exception("云平台保存费用核查入院登记信息", outParam);
                    }
                    
                    // DeepClone leaves regChargeAudit unchanged. The copy must contain
                    // input.mdtrtinfo, or the indexer chain below throws.
                    JObject outChargeAudit = (JObject)regChargeAudit.DeepClone();
                    Global.writeLog(outChargeAudit.ToString());
                    outChargeAudit["input"]["mdtrtinfo"]["psn_setlway"] = "01";
                    outChargeAudit["input"]["mdtrtinfo"]["acct_used_flag"] = "1";
                    outChargeAudit["input"]["mdtrtinfo"]["mid_setl_flag"] = "0";
                    if (mIS.saveDischargeAudit(3,3,0, outChargeAudit, out outParam) != 0)
                    {
                        return Exception("云平台保存费用核查出院登记信息", outParam);
                    }

                    if (hIS.returnRegisterInfo(message, joRtn, out outParam) != 0)
                        return Exception("HIS平台保存登记信息", outParam);

                    return IrisReturn("登记成功",null);
                }
                else
                {
                    // Reached when the center rejects the registration; info carries the center's
                    // message.
                    return Exception("展示登记界面",info);
                }
            }
            else
            {
                // Reached when the register form returns nonzero; the panel's text is used as the
                // message.
                return Exception("展示登记界面", panel.ToString());
            }
        }
    }
}
