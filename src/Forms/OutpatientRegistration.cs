/*
 * Outpatient and emergency registration: RegistrationForm with only its title set.
 */
namespace DordaVik.Forms
{
    /// <summary>
    /// 门急诊登记
    /// </summary>
    public class OutpatientRegistration : RegistrationForm
    {
        public OutpatientRegistration()
        {
            Text = "门急诊登记";
        }
    }
}
