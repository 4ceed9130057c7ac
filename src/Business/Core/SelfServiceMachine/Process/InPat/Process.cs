/*
 * Runs two inpatient steps for the self-service machine: a pre-settlement and a settlement. Each
 * reads the "Settlement" JSON from the input, wraps it under "data", and sends it to the center
 * service. The returned output.setlinfo then goes to the HIS side. Any failure puts an exception
 * JSON in outParam and returns Exception(). Settlement also needs the merged original request, and
 * its results are saved through mIS before HIS is told.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    /// <summary>
    /// 住院预结算
    /// </summary>
    class PreSettlement : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // The "Settlement" value is read as a JSON string and parsed again, then sent
            // unchanged inside the "data" wrapper.
            JObject settleParam = JObject.Parse(Helper.JsonHelper.getDestValue(input, "Settlement"));
            JObject param = new JObject();

            //结算
            param.Add("data", settleParam);
            JObject jret = invoker.invokeCenterService(TradeEnum.InpatientPreSettlement, param);
            //解析返回
            if (Helper.JsonHelper.parseCenterRtnValue(jret, out outParam) != 0) {
                outParam = Helper.JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return Exception();
            }

            JObject setlinfo = JObject.Parse(Helper.JsonHelper.getDestValue(jret, "output.setlinfo"));
            JObject preInfo = new JObject();
            // HIS gets the admission, record and bill IDs from the shared Global.pat together with
            // the center's settlement info.
            preInfo.Add("admID", Global.pat.adm_Dr);
            preInfo.Add("recordID", Global.pat.recordID);
            preInfo.Add("billID", Global.pat.billID);
            if (hIS.preSettlementInfo(preInfo, setlinfo, out outParam) != 0) {
                outParam = Helper.JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return Exception();
            }

            // On success the caller gets its own input back, not the center reply.
            outParam = input.ToString();
            return Success();
        }
    }

    /// <summary>
    /// 住院结算
    /// </summary>
    class Settlement : AbstractProcess
    {
        public Settlement() : base()
        {
            // Makes the base class merge the original request into input, which supplies the
            // "orginalInput" read below.
            MergeOrginal = true;
        }

        public override CallResult Process(JObject input)
        {
            Global.pat.admType = 2;

            //解析增补的原始传入信息
            JObject orginalInput = JObject.Parse(Helper.JsonHelper.getDestValue(input, "orginalInput"));

            JArray jarr = JArray.Parse(Helper.JsonHelper.getDestValue(orginalInput, "params"));
            // Only the first element of "params" is used as the HIS input, so an empty array
            // throws here.
            JObject irisInput = JObject.FromObject(jarr[0]);

            JObject settleParam = JObject.Parse(Helper.JsonHelper.getDestValue(input, "Settlement"));


            //结算
            settleParam = new JObject { { "data", settleParam } };
            JObject jret = invoker.invokeCenterService(TradeEnum.InpatientSettlement, settleParam);

            //解析返回
            if (Helper.JsonHelper.parseCenterRtnValue(jret, out errMsg) != 0) {

                outParam = Helper.JsonHelper.setExceptionJson(-1, "结算失败", errMsg).ToString();
                // A cancel is attempted after a failed settlement; its message overwrites errMsg,
                // but outParam already holds the failure.
                cBus.cancleRegister(TradeEnum.InpatientSettlementCancel, out errMsg);
                return Exception();

            }

            //保存结算信息
            if (mIS.saveSettlement(jret, out errMsg) != 0) {
                outParam = Helper.JsonHelper.setExceptionJson(-1, "结算成功，但云医保平台保存失败", errMsg).ToString();
                return Exception();
            }

            //保存结算明细
            if (mIS.saveSettlementDetail(jret, out errMsg) != 0) {
                // A failed detail save does not stop the process, and the final success result
                // replaces this outParam.
                outParam = Helper.JsonHelper.setExceptionJson(-1, "云医保平台保存结算明细失败", errMsg).ToString();
            }

            JObject setlinfo = JObject.Parse(Helper.JsonHelper.getDestValue(jret, "output.setlinfo"));
            if (hIS.returnInpatSettlementInfo(irisInput, setlinfo, out outParam) != 0) {
                outParam = Helper.JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                return Exception();
            }

            JObject hisRtn = JObject.Parse(outParam);
            hBus.returnToFrontEndAfterSettlement(jret, hisRtn, out outParam);
            // The front-end result must be JSON, and it is wrapped with code 0 as the final reply.
            outParam = Helper.JsonHelper.setIrisReturnValue(0, "结算成功", JObject.Parse(outParam)).ToString();
            return Success();
        }
    }
}
