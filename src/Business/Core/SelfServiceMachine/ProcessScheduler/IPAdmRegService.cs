/*
 * Builds the process chains for inpatient admission registration and its cancellation, and returns
 * the string that each chain's Run produces. Registration reads the card, checks the patient with
 * the insurance center, verifies the name against HIS, fetches admission requirements and then
 * registers.
 */
using DordaVik.Business.Core;
using DordaVik.Business.Core.SelfServiceMachine.Process.InPat;
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;
using DordaVik.Entity;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler
{
    class IPAdmRegService
    {
        public IPAdmRegService()
        {
            // The constructor writes ecBusinessType into the shared Global.pat, so the value holds
            // until another service's constructor replaces it.
            Global.pat.ecBusinessType = "01103";
        }
        
        public string Register(string operationType, Newtonsoft.Json.Linq.JObject joInput)
        {
            // Steps are added in run order; the read step comes first because later steps, such as
            // VerifyNameConsistency with Global.pat.name, read the patient it stores.
            ProcessManager processManager = new ProcessManager()
                //读卡
                .Add(new DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard.ReadCardProcess())
                //医保中心校验病人信息
                .Add(new FilterPatInfo())
                .Add(new SetGlobalVariablesAfaterShowPatInfo())
                .Add(new VerifyNameConsistency())
                .Add(new GetAdmissionRequirements())
                .Add(new AdmissionRegistration());
            return processManager.Run(joInput);
        }

        /// <summary>
        /// The cancel path reads no card; the patient (psn_no, mdtrt_id) comes from the request's
        /// insuAdmObj, as for IPSettl.
        /// </summary>
        public string CancelRegister(string operationType, Newtonsoft.Json.Linq.JObject joInput)
        {
            ProcessManager processManager = new ProcessManager()
                .Add(new CancelAdmissionRegistration());
            return processManager.Run(joInput);
        }
    }
}
