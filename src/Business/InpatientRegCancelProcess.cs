/*
 * Cancels the inpatient registration at the center, then in mIS and hIS, stopping at the first
 * failure with a message that names the sides already cancelled. mIS fees are deleted last, and
 * that result is ignored.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    class InpatientRegCancelProcess:AbstractProcess
    {
        public override CallResult Process(JObject input) {
            string info = "";
            if (cBus.cancleRegister(TradeEnum.InpaitentRegCancel, out outParam) != 0)
                return Exception("中心取消登记失败，",outParam);

            if (mIS.cancleRegister(1, out outParam) != 0)
                return Exception(-1,"中心取消登记成功，但云医保平台取消失败，", outParam);

            if (hIS.cancleRegister(out outParam) != 0)
                return Exception(-1, "中心和云医保平台取消登记成功，但HIS取消失败，", outParam);

            mIS.deleteFee(out info);
            return IrisReturn("取消医保登记成功",null);
        }
    }
}
