/**********************************************
 * 文件名(FileName):		UploadFee.cs
 * 文件功能描述(Description):	费用上传
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Fetches the fee detail from HIS and uploads it to the center. It returns a fee-upload
    /// exception carrying the error text from whichever step fails.
    /// </summary>
    class UploadFee : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            String changefileStr = "";
            CallResult feeDeailRes = hBus.getFeeDetail();
            // Only a negative code counts as failure, so zero or positive codes go on to the
            // upload.
            if (feeDeailRes.Code < 0)
            {
                return Exception("费用上传", feeDeailRes.Data);
            }
            // The fee detail data is expected to be a JSON array string, and JArray.Parse throws
            // otherwise.
            JArray originalfee = JArray.Parse(feeDeailRes.Data);
            // The number 50 is passed as it stands. On failure changefileStr holds the text used
            // in the exception.
            if (hBus.uploadFeeToCenter(TradeEnum.OutpatientFeeUpload, 50, originalfee, out changefileStr) != 0)
            {
                return Exception("费用上传", changefileStr);
            }

            return Success();
        }
    }
}
