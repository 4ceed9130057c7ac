/*
 * Runs the outpatient settlement step. It copies the pre-settled input without setlinfo and sends
 * it as the data of the settlement trade. It then records the result in the platform, summary
 * first and detail second, and passes the center's setlinfo to HIS. Each step runs only if the one
 * before succeeded, so a failure after the center call leaves behind a settlement the center has
 * already accepted.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 门诊结算：中心2207，保存结算信息与明细，返回结算信息给HIS
    /// </summary>
    class OPSettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // 入参为预结算后的结算信息；预结算返回的 setlinfo 不再上传
            JObject setldata = (JObject)input.DeepClone();
            setldata.Remove("setlinfo");
            JObject param = new JObject();
            param.Add("data", setldata);

            JObject panel = invoker.invokeCenterService(TradeEnum.OutpatientSettlement, param);
            if (JsonHelper.parseCenterRtnValue(panel, out errMsg) != 0)
                return Exception(-1, "结算失败", errMsg);

            Global.pat.admType = 1;//1门诊2住院
            if (mIS.saveSettlement(panel, out errMsg) != 0)
                return Exception(-1, "结算成功，但云医保平台保存失败", errMsg);

            if (mIS.saveSettlementDetail(panel, out errMsg) != 0)
                return Exception(-1, "云医保平台保存结算明细失败", errMsg);

            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(panel, "output.setlinfo"));
            if (hIS.returnOutpatSettlementInfo(setldata, setlinfo, out outParam) != 0)
                return Exception(-1, "返回结算信息给HIS", outParam);

            hBus.returnToFrontEndAfterSettlement(panel, JObject.Parse(outParam), out outParam);
            return IrisReturn("结算成功", JObject.Parse(outParam));
        }
    }
}
