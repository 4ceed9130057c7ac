/*
 * Performs the final inpatient settlement. The Settlement payload from input gets empty
 * electronic-bill fields in exp_content and is sent to the center. On success it is saved to mIS
 * (summary, then detail), returned to hIS using OrginalInput, and shaped for the front end. A
 * center failure first cancels the discharge registration.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.Common;
using System.Windows.Forms;

namespace DordaVik.Business
{
    /// <summary>
    /// 出院结算
    /// </summary>
    class IPSettlementProcess:AbstractProcess
    {
        public IPSettlementProcess() : base() { }
        public IPSettlementProcess(JObject orginal) : base() { OrginalInput = orginal; }

        
        /// <summary>
        /// 出院结算
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public override CallResult Process(JObject input) { 
            string info = "";
            JObject setldata = JObject.Parse(JsonHelper.getDestValue(input, "Settlement"));
            // An existing exp_content is reused, or a new one is created. JObject.Add throws if
            // any of the three keys below is already present.
            JObject exp_content = (JObject)setldata["exp_content"] == null ? new JObject() : (JObject)setldata["exp_content"];
            exp_content.Add("elec_bill_code","");
            exp_content.Add("elec_billno_code","");
            exp_content.Add("elec_bill_chkcode", "");
            setldata["exp_content"] = exp_content;


            JObject param = new JObject();
            param.Add("data", setldata);

            JObject panel = invoker.invokeCenterService(TradeEnum.InpatientSettlement,param);
            if(JsonHelper.parseCenterRtnValue(panel,out info)!=0)
            {
                new InpatientExitCancelProcess().Process(input); //回退出院登记
                return Exception(-1,"结算失败", info);
            }
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(panel, "output.setlinfo"));

            // admType is set to 2, inpatient per the inline note, before the mIS saves.
            Global.pat.admType = 2;//1门诊2住院
            if (mIS.saveSettlement(panel,out info)!=0)
                return Exception(-1,"结算成功，但云医保平台保存失败",info);

            if (mIS.saveSettlementDetail(panel, out info) != 0)
                return Exception(-1, "云医保平台保存结算明细失败", info);

            // hIS receives OrginalInput rather than input, so the second constructor must have set
            // it.
            if (hIS.returnInpatSettlementInfo(OrginalInput,setlinfo,out outParam)!=0)
                return Exception(-1,"返回结算信息给HIS",outParam);

            JObject returnPanel = JObject.Parse(outParam);
            // The return code is not checked here; its outParam must still be valid JSON for the
            // parse below.
            hBus.returnToFrontEndAfterSettlement(panel,returnPanel,out outParam);

            return IrisReturn("结算成功", JObject.Parse(outParam));
        }
    }
}
