/*
 * Uploads outpatient visit information. It works on a deep copy, so the caller's input is
 * unchanged. It removes data, settlement and patInfo, sets the visit ID from the global patient,
 * and sends the result as OutpatientAdmUpload. When analysis is enabled, pre-analysis "1" then
 * runs and its outcome is ignored.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class OPAdmUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject joInput)
        {
            JObject joTrade = (JObject)joInput.DeepClone();
            joTrade.Remove("data");
            joTrade.Remove("settlement");
            joTrade.Remove("patInfo");
            // 登记界面生成 mdtrtinfo 时尚未挂号，就诊ID取挂号（2201）后的值
            joTrade["mdtrtinfo"]["mdtrt_id"] = Variables.Global.pat.mdtrtID;

            JObject joResult = invoker.invokeCenterService(TradeEnum.OutpatientAdmUpload, joTrade);

            if (JsonHelper.parseCenterRtnValue(joResult, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Error("门诊就诊信息上传失败");
            }

            if (Variables.Global.curEvt.ext.isOpenAnalysis)
            {
                string error;
                if (hBus.PreAnalysis("1", "", out error) != 0) { }
            }
            return Success();
        }
    }
}
