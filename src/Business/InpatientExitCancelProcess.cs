/*
 * Cancels the center discharge registration through cBus and returns the center message on a
 * nonzero return. input is never read, so callers can pass whatever they hold.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;


namespace DordaVik.Business
{
    class InpatientExitCancelProcess:AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string info = "";
            if (cBus.cancleRegister(TradeEnum.InpatientExitCancel, out info)!=0)
                return Exception(-1, "取消出院登记", info);

            return IrisReturn("取消出院登记成功",null);
        }
    }
}
