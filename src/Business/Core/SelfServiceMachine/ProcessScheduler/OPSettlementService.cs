/*
 * Builds and runs the outpatient settlement chain, with the same steps in the same order as the
 * outpatient registration chain, and returns the string from Run.
 */
using DordaVik.Business.Core.SelfServiceMachine.Process.OutPat;
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;
using DordaVik.Entity;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler
{
    class OPSettlementService
    {

        /// <summary>
        /// Sets the same outpatient defaults on the shared globals as OPRegService: admType 1,
        /// medType "12" and businessType "01101", which hold until another constructor overwrites
        /// them.
        /// </summary>
        public OPSettlementService()
        {
            // 门诊  住院
            Global.pat.admType = 1;
            // 门诊 住院 特病
            Global.pat.medType = "12";
            // 普通处方 门诊 急诊 司药 家药
            Global.businessType = "01101";
        }
        
        public string Charge(string operationType, Newtonsoft.Json.Linq.JObject joInput)
        {
            // The caller's operationType goes into Global before the chain is built and run.
            Global.operationType = operationType;
            ProcessManager processManager = new ProcessManager()
                //读卡
                .Add(new DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard.ReadCardProcess())
                // 医保中心校验病人信息
                .Add(new FilterPatInfo())
                .Add(new SetGlobalVariablesAfaterShowPatInfo())
                // 基本信息采集
                .Add(new OrganizePatientRegistrationInfo())
                //门诊登记
                .Add(new Register())
                //一级上传
                .Add(new UploadAdmInfo())
                //事前提醒
                .Add(new PreWarning())
                //费用信息获取与上传
                .Add(new UploadFee())
                // 处理医保交易异常
                .Add(new InProcessHandler())
                //结算
                .Add(new PreSettlement())
                //交易通过性判断
                .Add(new CheckPassProcess())
                //结算
                .Add(new Settlement());
            return processManager.Run(joInput);
        }
    }
}
