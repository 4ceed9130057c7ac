/*
 * Identity verification step that runs no checks and always returns success.
 */
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    class IdentityVerifyProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            return Success();
        }
    }
}
