/*
 * Signs in with the central service, then saves the current event's sign-in number through mIS. A
 * failed sign-in returns an exception with the center's err_msg. A failed save still reports that
 * the center sign-in succeeded, but warns about the sign-in table.
 */
using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    class SignInProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            JObject joResult = new JObject();
            string outParam = "";

            //1-跟深圳社保中心-签到
            if (cBus.signIn(out joResult) != (int)CallResult.ReturnCode.Success)
            {
                return Exception("签到异常", joResult?["err_msg"]?.ToString());
            }
            //2-保存签到记录: 如果签到成功 但是保存失败，需要界面警示
            if (mIS.saveSignRecord(Variables.Global.curEvt.signno,out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return IrisReturn("中心签到成功但插入签到表失败:" + outParam, null);
            }

            return IrisReturn("签到成功", joResult);
        }
    }
}
