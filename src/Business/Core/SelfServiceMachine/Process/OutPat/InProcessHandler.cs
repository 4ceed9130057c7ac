/*
 * Runs an optional in-process analysis check before the chain continues. When the current event
 * enables analysis, it fetches parameters for the global patient, calls the center service, and,
 * if the result list is non-empty, shows it in a dialog the operator must confirm with OK. A
 * failed fetch, failed call or cancelled dialog returns an Exception result. Otherwise the input
 * JSON is passed on unchanged as outParam.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    class InProcessHandler : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            if (Global.curEvt.ext.isOpenAnalysis)
            {
                #region 医保目录匹配3102医保明细审核事中分析服务

                if (hIS.GetInsuPatInfo("2", Global.pat, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "获取3102医保明细审核事中分析服务入参失败：", outParam).ToString();
                    return Exception(outParam);
                }

                JObject input_obj = JObject.Parse(outParam);

                JObject result_obj = invoker.invokeCenterService(TradeEnum.InProcessAnalysis, input_obj);

                if (JsonHelper.parseCenterRtnValue(result_obj, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "【3102】医保明细审核事中分析服务调用失败：", errMsg).ToString();
                    return Exception(outParam);
                }

                // output.result is parsed as a JSON array; an empty array means nothing to review,
                // so no dialog appears and the step succeeds.
                JArray resultJA = JArray.Parse(JsonHelper.getDestValue(result_obj, "output.result"));

                if (resultJA.HasValues)
                {
                    PreAndInProcessAnalysisForm InProForm = new PreAndInProcessAnalysisForm(result_obj);
                    if (InProForm.ShowDialog() != DialogResult.OK)
                    {
                        errMsg = "事前事中审核不通过，操作员取消!";
                        outParam = JsonHelper.setExceptionJson(-1, "【3102】医保明细审核事中分析服务调用失败：", errMsg).ToString();
                        return Exception(outParam);
                    }
                }


                #endregion

            }
            outParam = input.ToString();
            return Success();
        }
    }
}
