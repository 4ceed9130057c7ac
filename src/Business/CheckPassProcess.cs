/*
 * Has the central service check the social insurance card password, but only when the certificate
 * type is "03" and the insurance area code starts with "4403". All other patients go straight to
 * success.
 */
using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    class CheckPassProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string outParam = "";

            if (Variables.Global.pat.mdtrtcertType == "03" && Variables.Global.pat.insuplc_admdvs.Substring(0, 4) == "4403")
            {
                if (cBus.CheckInsuCardPassWord(TradeEnum.InsuCardCheckPassWord, out outParam) != (int)CallResult.ReturnCode.Success)
                {
                    return Exception("校验社保卡密码失败，", outParam);
                }
            }

            return Success();
        }
    }
}
