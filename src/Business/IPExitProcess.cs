/*
 * Sends the DischargeRegister JSON string from input to the center as an InpatientExit trade. A
 * nonzero parsed return becomes an error carrying the center message; otherwise the whole input
 * comes back in outParam.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class IPExitProcess:AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string info = "";
            JObject discharge = JObject.Parse(JsonHelper.getDestValue(input, "DischargeRegister"));
            JObject panel = invoker.invokeCenterService(TradeEnum.InpatientExit, discharge);
            if (JsonHelper.parseCenterRtnValue(panel, out info) != 0)
                return Exception(-1, "出院登记失败", info);

            outParam = input.ToString();
            return Success();
        }
    }
}
