/**********************************************
 * 文件名(FileName):		PreSettlement.cs
 * 文件功能描述(Description):	门诊预结算流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Runs outpatient pre-settlement. It sums the fees on the platform, completes the settlement
    /// section from the input and sends it to the center. It then hands the center's setlinfo to
    /// HIS, converts the result, and checks fund totals before returning the settlement section it
    /// sent.
    /// </summary>
    class PreSettlement : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            #region 费用分割
            // On success outParam holds JSON whose data.Sumamt is the fee total used below.
            if (mIS.getSumFee(out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取医保费用各项汇总金额", outParam).ToString();
                return Exception(outParam);
            }
            JObject sumFeeObj = JObject.Parse(outParam);

            #endregion

            JObject settlementObj = JObject.Parse(JsonHelper.getDestValue(input, constant.settlement));
            // The visit id from Global.pat replaces any mdtrt_id already in the settlement
            // section.
            settlementObj[constant.mdtrt_id] = Global.pat.mdtrtID;
            settlementObj[constant.medfee_sumamt] = JsonHelper.getDestValue(sumFeeObj, "data.Sumamt");
            
            // With more than one fee record, med_type is forced to "11". With a feeCount of 1 or
            // less, the med_type from the registration info stays.
            if (Global.pat.feeCount > 1) {
                settlementObj[constant.med_type] = "11";
            }
           
            JObject inputObj = new JObject();
            // The center receives the settlement fields wrapped under "data".
            inputObj.Add(constant.data, settlementObj);
            JObject outpatientPreSettlementRst = invoker.invokeCenterService(TradeEnum.OutpatientPreSettlement, inputObj);
            if (JsonHelper.parseCenterRtnValue(outpatientPreSettlementRst, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "出院预结算", outParam).ToString();
                return Exception(outParam);
            }
            #region 保存结算信息到HIS
            // output.setlinfo is parsed here for HIS and parsed again from the same result for the
            // fund check below.
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(outpatientPreSettlementRst, "output.setlinfo"));

            if (hIS.preSettlement(settlementObj, setlinfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "返回结算信息给HIS", outParam).ToString();
                return Exception(outParam);
            }
            #endregion

            #region 返回界面显示的值  
            //医保结算后分类账户信息
            if (mIS.convertSettlementWithInsuCode(outpatientPreSettlementRst, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "结算信息转换", outParam).ToString();
                return Exception(outParam);

            }

            //基金勾稽费用 比较费用明细中的医保统筹基金支付的汇总金额与结算信息中的基金支付金额
            sumFeeObj = new JObject();
            string checkInfo = "";
            // A non-zero return stops the flow with the mismatch details in checkInfo appended to
            // the message.
            if (hIS.sumInsuRtnSettlInfo(JObject.Parse(JsonHelper.getDestValue(outpatientPreSettlementRst, "output.setlinfo")), out sumFeeObj, out checkInfo) != 0)
            {
                outParam = "勾稽关系不符合标准，请联系管理员！" + checkInfo;
                return Exception(-1, "", outParam);
            }
            #endregion

            // The reply is the settlement section as sent to the center, not the center's result.
            // Settlement sends its own input wrapped under "data" in the same shape.
            outParam = settlementObj.ToString();

            return Success();
        }
    }
}
