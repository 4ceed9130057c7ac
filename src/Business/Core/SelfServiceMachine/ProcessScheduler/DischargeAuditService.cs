/*
 * Runs a one-step process chain that shows the discharge audit form and returns the chain's result
 * string for the given input.
 */
using DordaVik.Entity;
using DordaVik.Business.Core.SelfServiceMachine.Process.InPat;

namespace DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler
{
    class DischargeAuditService
    {
        public string Audit(Newtonsoft.Json.Linq.JObject joInput)
        {
            ProcessManager processManager = new ProcessManager().Add(new ShowDischargeAuditForm());
            return processManager.Run(joInput);
        }
    }
}
