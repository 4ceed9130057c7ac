/**********************************************
 * 文件名(FileName):		DischargeRegistration.cs
 * 文件功能描述(Description):	出院登记流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    /// <summary>
    /// Sends the discharge registration to the center. On success it returns the unchanged input as
    /// its output, so the next step receives the same JSON.
    /// </summary>
    class DischargeRegistration : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // The payload is the JSON string stored under constant.DischargeRegister in the input.
            JObject inputObj = JObject.Parse(JsonHelper.getDestValue(input, constant.DischargeRegister));


            JObject preRes = invoker.invokeCenterService(TradeEnum.InpatientExit, inputObj);
            if (JsonHelper.parseCenterRtnValue(preRes, out errMsg) != 0)
            {
                // The message names both pre-settlement and discharge registration as failed.
                outParam = JsonHelper.setExceptionJson(-1, "预结算失败：出院登记失败", errMsg).ToString();
                return Exception(outParam);
            }
            outParam = input.ToString();
            return Success();
        }
    }
}
