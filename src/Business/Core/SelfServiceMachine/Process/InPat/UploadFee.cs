/*
 * Re-uploads a patient's inpatient fees to the insurance center: it cancels any earlier exit and
 * fee upload, reads the registration record to set medType and insuType, deletes stored fees, then
 * fetches the HIS fees, converts them with insurance codes and uploads them. Each failing query,
 * fetch, convert or upload step returns an exception JSON naming that step.
 */
using System;


using DordaVik.Entity;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.Common;
using Newtonsoft.Json.Linq;
namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    class UploadFee : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            // The return codes of both cancellations and of deleteFee are ignored, so a failed
            // cleanup does not stop the upload.
            cBus.cancleRegister(TradeEnum.InpatientExitCancel, out  errMsg);

            if (mIS.queryRegisterInfo( 1,out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "查询患者云平台登记信息", outParam).ToString();
                return Exception(outParam);
            }

            JObject joRegInfo = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(joRegInfo, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(joRegInfo, "data.InsuType");

            cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out  errMsg);

            mIS.deleteFee(out  errMsg);

            if (hIS.getHisFee(Global.pat,out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "获取HIS费用", outParam).ToString();
                return Exception(outParam);
            }

            JObject joFee = JObject.Parse(outParam);

            // 6) 转换费用信息
            if (mIS.convertHisFeeWithInsuCode(joFee, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "转换HIS费用", outParam).ToString();
                return Exception(outParam);
            }
            // The converted result's data value is reparsed as a JSON array; if it is not one,
            // JArray.Parse throws.
            JArray jaFee = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam), "data"));
            if (hBus.uploadFeeToCenter(TradeEnum.InpatientFeeUpload, 10, jaFee, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "上传费用", outParam).ToString();
                return Exception(outParam);
            }
            
            // 8) 上传成功
            outParam = JsonHelper.setIrisReturnValue(0, "住院费用上传成功",  null).ToString();
            outParam = input.ToString();
            return Success();
            
        }
    }
}
