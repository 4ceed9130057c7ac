/**********************************************
 * 文件名(FileName):		Settlement.cs
 * 文件功能描述(Description):	结算流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Runs the final outpatient settlement. It wraps the input under "data", sends it to the
    /// center, and saves the result and its details to the cloud platform. It then hands setlinfo
    /// to HIS and builds the reply for the front end. It returns at the first failure, and the
    /// messages report when the center already settled.
    /// </summary>
    class Settlement : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            JObject settlementObj = new JObject();

            // The clone is both sent to the center and later passed to HIS, so the caller's input
            // object is not placed inside the request.
            JObject settlementObjClone = (JObject)input.DeepClone();

            settlementObj.Add(constant.data, settlementObjClone);

            JObject rstObj = invoker.invokeCenterService(TradeEnum.OutpatientSettlement, settlementObj);

            // A non-zero return means the center rejected the settlement, and nothing is saved.
            if (JsonHelper.parseCenterRtnValue(rstObj, out errMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                return Exception(outParam);
            }

            //保存结算信息
            if (mIS.saveSettlement(rstObj, out errMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                return Exception(outParam);
            }

            //保存结算明细
            if (mIS.saveSettlementDetail(rstObj, out errMsg) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
                return Exception(outParam);
            }

            #region 返回界面显示的值      
            //保存按账户结算信息到HIS
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(rstObj, "output.setlinfo"));

            // On success HIS leaves JSON in outParam. That JSON is parsed and combined with the
            // center result by returnToFrontEndAfterSettlement. The combined output is then
            // wrapped with code 0 as the final reply.
            if (hIS.returnOutpatSettlementInfo(settlementObjClone, setlinfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                return Exception(outParam);
            }

            //医保返回信息
            JObject settlement = JObject.Parse(outParam);

            //输出参数
            hBus.returnToFrontEndAfterSettlement(rstObj, settlement, out outParam);

            //结算界面显示信息
            outParam = JsonHelper.setIrisReturnValue(0, "结算成功", (JObject.Parse(outParam))).ToString();
            #endregion

            // On success outParam holds the code-0 settlement reply built above.
            return Success();
        }
    }
}
