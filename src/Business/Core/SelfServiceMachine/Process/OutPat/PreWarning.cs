/**********************************************
 * 文件名(FileName):		PreWarning.cs
 * 文件功能描述(Description):	事前事中审核
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// When Global.curEvt.ext.isOpenAnalysis is set, it gets the pre-analysis input from HIS and
    /// calls the center's analysis service. If any findings come back, it shows them in a dialog
    /// the operator must confirm. Otherwise, and whenever analysis is off, the input passes through
    /// unchanged.
    /// </summary>
    class PreWarning : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            if (Global.curEvt.ext.isOpenAnalysis)
            {
                // On success outParam holds the JSON input for the analysis call. The first
                // argument "1" is passed as it stands.
                if (hIS.GetInsuPatInfo("1", Global.pat, out outParam) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "获取3101医保明细审核事前分析服务入参失败：", outParam).ToString();
                    return Exception(outParam);
                }

                JObject inputForPreAnalysis = JObject.Parse(outParam);

                JObject resultForPreAnalysis = invoker.invokeCenterService(TradeEnum.PreAnalysis, inputForPreAnalysis);
                if (JsonHelper.parseCenterRtnValue(resultForPreAnalysis, out errMsg) != 0)
                {
                    outParam = JsonHelper.setExceptionJson(-1, "【3101】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                    return Exception(outParam);
                }
                JArray result = JArray.Parse(JsonHelper.getDestValue(resultForPreAnalysis, "output.result"));
                // An empty output.result array has no values, so no dialog is shown and the flow
                // goes on.
                if (result.HasValues)
                {
                    PreAndInProcessAnalysisForm preForm = new PreAndInProcessAnalysisForm(resultForPreAnalysis);
                    // Any dialog result other than OK, including closing the window, ends the flow
                    // as a failure.
                    if (preForm.ShowDialog() != DialogResult.OK)
                    {
                        errMsg = "事前事中审核不通过，操作员取消!";
                        outParam = JsonHelper.setExceptionJson(-1, "【3101】医保明细审核事前分析服务调用失败：", errMsg).ToString();
                        return Exception(outParam);
                    }
                }
            }
            outParam = input.ToString();
            return Success();
        }
    }
}
