/*
 * Sets the global business type on construction; GetPatientInfo runs card reading, insurance
 * filtering and patient-field capture in that order, starting from null because the card step
 * ignores its input.
 */
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;

namespace DordaVik.Business.Core.SelfServiceMachine
{
    class PatientService
    {
        public PatientService()
        {
            Variables.Global.businessType = "01301";
        }

        public string GetPatientInfo()
        {
            return new ProcessManager()
                .Add(new DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard.ReadCardProcess())
                .Add(new FilterPatInfo())
                .Add(new SetGlobalVariablesAfaterShowPatInfo())
                .Run(null);
        }
    }
}
