/*
 * Undoes a settlement, starting in mIS and hIS with the setl_id read from input. It then cancels
 * the center discharge registration, and finally the center fee upload and the mIS fees.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Common;

namespace DordaVik.Business
{
    class IPUploadFeeCancelProcess:AbstractProcess
    {
        /// <summary>
        /// 取消出院结算
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public override CallResult Process(JObject input)
        {
            string info = "";
            string setlid = JsonHelper.getDestValue(input, "output.setlinfo.setl_id");
            if (mIS.cancleSettlement(setlid, out outParam) != 0)
                return Exception(-1, "医保平台结算信息取消失败！", outParam);

            if (hIS.cancleSettlementInfo(input,out outParam)!=0)
                return Exception(-1, "医保平台结算取消成功， 取消HIS结算信息失败！", outParam);

            //新加撤销出院登记
            if (cBus.cancleRegister(TradeEnum.InpatientExitCancel, out outParam)!=0)
                return Exception(0, "医保平台及HIS结算信息取消成功，取消出院登记失败！请手工取消出院登记！", outParam);

            //自动撤销上传费用
            if (cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out info) != 0)
            {
            }
            //撤销医保平台费用
            if (mIS.deleteFee(out info) != 0)
            {
            }


            // Failures of the fee cancellation and fee deletion above do not change this result.
            return IrisReturn("取消结算成功",null);
        }

    }
}
