/*
 * Cancels an outpatient fee upload in order: first at the center, then the fee records through
 * mIS. The platform deletion runs only if the center cancellation succeeded.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class OPFeeUploadCancelProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            //1-取消费用上传。如果取消成功，后续继续，否则后续不继续
            if (cBus.cancleFeeUpload(TradeEnum.OutpatientFeeCancel, out outParam) != (int)CallResult.ReturnCode.Success)
            {
                return Error(-1, "取消中心费用");
            }          
            //2-删除医保平台费用
            else if(mIS.deleteFee(out outParam)!=(int)CallResult.ReturnCode.Success)
            {
                return Error(-1, "删除医保平台费用");
            }
            return Success();
        }
    }
}
