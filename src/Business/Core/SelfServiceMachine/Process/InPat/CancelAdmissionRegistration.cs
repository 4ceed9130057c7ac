/**********************************************
 * 文件名(FileName):		CancelAdmissionRegistration.cs
 * 文件功能描述(Description):	取消入院登记流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    /// <summary>
    /// Cancels a registration in three places in a fixed order: the center, then the cloud
    /// insurance platform, then HIS. It returns at the first failure, and the messages say which
    /// earlier cancellations already succeeded, since nothing here reverses them.
    /// </summary>
    class CancelAdmissionRegistration : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // The center's failure text is returned as cancleRegister produced it, without further
            // wrapping.
            if (cBus.cancleRegister(TradeEnum.InpaitentRegCancel, out outParam) != 0)
            {

                return Exception(outParam);
            }
            if (mIS.cancleRegister(1, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "中心取消登记成功，但云医保平台取消失败，", outParam).ToString();
                return Exception(outParam);
            }
            if (hIS.cancleRegister(out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "中心和云医保平台取消登记成功，但HIS取消失败，", outParam).ToString();
                return Exception(outParam);
            }
            // deleteFee's return value is not checked, so success is reported even if it fails.
            mIS.deleteFee(out errMsg);
            outParam = JsonHelper.setIrisReturnValue(0, "取消医保登记成功", null).ToString();
            return Success();
        }
    }
}
