/*
 * Builds and runs the inpatient settlement chain: read the card, check the patient with the
 * insurance center, upload fees, organize inputs, register discharge, pre-settle, check that the
 * trade may pass, and settle.
 */
using DordaVik.Business.Core.SelfServiceMachine.Process.InPat;
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;
using DordaVik.Entity;
using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler
{
    class IPSettlementService
    {

        public IPSettlementService()
        {
            // ecBusinessType goes into the shared Global.pat at construction, replacing any value
            // set by an earlier service.
            Global.pat.ecBusinessType = "01301";
        }
        
        public string Charge(Newtonsoft.Json.Linq.JObject joInput)
        {
            ProcessManager processManager = new ProcessManager()
                //读卡
                .Add(new DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard.ReadCardProcess())
                // 医保中心校验病人信息
                .Add(new FilterPatInfo())
                .Add(new SetGlobalVariablesAfaterShowPatInfo())
                .Add(new UploadFee())
                // 组织
                .Add(new OrganizeIPPatientInparam())
                .Add(new DischargeRegistration())
                .Add(new PreSettlement())
                //交易通过性判断
                .Add(new CheckPassProcess())
                //结算
                .Add(new Settlement());
            return processManager.Run(joInput);
        }
    }
}
