/*
 * Cancels the center fee upload, then deletes the mIS fee records. The deletion runs only if the
 * cancel returns zero, and input is never read.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class InpatientFeeUploadCancelProcess:AbstractProcess
    {
        public override CallResult Process(JObject input) {
            string info = "";

            if (cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out info) != 0)
                return Exception("取消中心费用", info);
            if (mIS.deleteFee(out info) != 0)
                return Exception("删除医保平台费用", info);

            return IrisReturn("住院费用明细取消成功",null);
        }
    }
}
