/*
 * Runs outpatient pre-settlement. It totals the fees through mIS and builds the request from the
 * input's settlement node plus the visit ID, certificate number and total. After calling the
 * center, it passes the returned setlinfo to HIS, converts it with insurance codes, checks it with
 * sumInsuRtnSettlInfo and shows it in a form. Any failing step ends the process, and on success
 * outParam holds the settlement with setlinfo.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class OPPreSettlementProcess : AbstractProcess
    {
        public override CallResult Process(JObject joReg)
        {
            if (Variables.Global.curEvt.ext.isOpenAnalysis)
            {
                // Pre-analysis "7" runs only when analysis is enabled; its result is ignored.
                if (hBus.PreAnalysis("7", "", out outParam) != 0) { }
            }
            JObject joFinalSetlInfo = new JObject();

            if (mIS.getSumFee(out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Error(-1, "获取医保费用各项汇总金额");
            }
            JObject joFeeInfo = JObject.Parse(outParam);

            JObject joSettlment = JObject.Parse(JsonHelper.getDestValue(joReg, "settlement"));
            joSettlment["mdtrt_id"] = Variables.Global.pat.mdtrtID;
            joSettlment["mdtrt_cert_no"] = Common.Utils.ConvertMdtrtcertNo(false);
            // The total comes from data.Sumamt in the mIS summary.
            joSettlment["medfee_sumamt"] = JsonHelper.getDestValue(joFeeInfo, "data.Sumamt");

            JObject joData = new JObject();
            joData.Add("data", joSettlment);
            JObject joCenterResult = invoker.invokeCenterService(TradeEnum.OutpatientPreSettlement, joData);
            if (JsonHelper.parseCenterRtnValue(joCenterResult, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Exception(-1, "出院预结算", outParam);
            }
            JObject joOutputPart = JObject.Parse(JsonHelper.getDestValue(joCenterResult, "output.setlinfo"));

            if (hIS.preSettlement(joSettlment,joOutputPart, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Exception(-1, "返回结算信息给HIS", outParam);
            }

            if (mIS.convertSettlementWithInsuCode(joCenterResult, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Exception(-1, "结算信息转换", outParam);
            }

            string error = "";
            JObject joPartOut = JObject.Parse(JsonHelper.getDestValue(joCenterResult, "output.setlinfo"));
            // joFeeInfo is overwritten here; the earlier summary is no longer needed.
            if (hIS.sumInsuRtnSettlInfo(joPartOut, out joFeeInfo, out error) != (int)CallResult.ReturnCode.Success)
            {
                return Exception(-1, "勾稽关系不符合标准，请联系管理员！", error);
            }

            // outParam still holds the converted settlement from convertSettlementWithInsuCode,
            // because the check above reports through error and joFeeInfo instead.
            JObject otherParam = JObject.Parse(outParam);
            //展示信息
            if (hBus.showSettlementForm(otherParam, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Exception(-1, "结算信息展示", outParam);
            }
            //summary and overview
            joFinalSetlInfo = (JObject)joSettlment.DeepClone();
            joFinalSetlInfo.Add("setlinfo", joPartOut);
            // The request used ConvertMdtrtcertNo(false); the returned copy uses the true variant.
            joFinalSetlInfo["mdtrt_cert_no"] = Common.Utils.ConvertMdtrtcertNo(true);
            outParam = joFinalSetlInfo.ToString();

            return Success();
        }
    }
}
