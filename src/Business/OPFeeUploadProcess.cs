/*
 * Uploads outpatient fees. hBus.getFeeDetail returns the details as a JSON array string in Data,
 * and uploadFeeToCenter sends them with 50 as an argument. Either step failing returns an
 * exception result.
 */
using System;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    class OPFeeUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            string errorMsg = "";
            //1-获取门诊费用明细,失败返回异常
            CallResult result = hBus.getFeeDetail();
            // Any negative code counts as failure; zero and positive codes continue.
            if (result.Code <  0)
            {
                return Exception("费用上传", result.Data);
            }

            //2-费用明细，上传中心
            JArray jaFeedetail = JArray.Parse(result.Data);
            if (hBus.uploadFeeToCenter(TradeEnum.OutpatientFeeUpload, 50, jaFeedetail, out errorMsg)!=0)
            {
                return Exception("费用上传", errorMsg);
            }
            return Success();
        }
    }
}
