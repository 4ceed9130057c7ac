/*
 * Builds and runs the outpatient registration-and-charge chain, from reading the card through
 * registration, fee upload and pre-settlement to final settlement, and returns the string from
 * Run.
 */
using DordaVik.Business.Core;
using DordaVik.Business.Core.SelfServiceMachine.Process.OutPat;
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;
using DordaVik.Entity;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler
{
    class OPRegService
    {
        /// <summary>
        /// The constructor sets admType 1, medType "12" and businessType "01101" on shared globals,
        /// so they apply to whatever runs next until another constructor changes them.
        /// </summary>
        public OPRegService()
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
            // operationType is stored in Global before any step runs; Charge makes no other use of
            // it.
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
