/*
 * Compares Global.pat.name with the HIS record through hBus.checkName; a nonzero result returns an
 * exception JSON with the checker's message, otherwise the step passes its input JSON on unchanged
 * as outParam.
 */
using System;
using DordaVik.Entity;
using DordaVik.Common;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using DordaVik.Helper;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    class VerifyNameConsistency : AbstractProcess
    {
       
        public override CallResult Process(JObject input)
        {
            if (hBus.checkName(DordaVik.Variables.Global.pat.name, out errMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "校验HIS与医保姓名是否一致", errMsg).ToString();

                return Exception(outParam);
            }

            outParam = input.ToString();
            return Success();
        }
    }
}
