/*
 * Re-uploads inpatient fees from scratch. After refreshing medType and insuType from the
 * registration record, it clears any earlier center upload and mIS fees. It then optionally runs
 * pre-analysis, fetches HIS fees, converts them with insurance codes and uploads the converted
 * array.
 */
using System;
using DordaVik.Variables;
using DordaVik.Helper;
using DordaVik.Common;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    class InpatientFeeUploadProcess : AbstractProcess
    {
        public override CallResult Process(JObject input) {
            string info = "";

            if (mIS.queryRegisterInfo(1, out outParam) != 0)
                return Exception("查询患者云平台登记信息", outParam);
            JObject panel = JObject.Parse(outParam);
            Global.pat.medType = JsonHelper.getDestValue(panel, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(panel, "data.InsuType");
            //取消上传标准化费用
            cBus.cancleFeeUpload(TradeEnum.InpatientFeeCancel, out info);
            // The return codes of the earlier-upload cancel and this deletion are ignored, so a
            // first upload with nothing to clear still proceeds.
            mIS.deleteFee(out info);
            if(Global.curEvt.ext.isOpenAnalysis)
            {
                if (hBus.PreAnalysis("4", "", out info) != 0)
                {
                }
            }

            if (hIS.getHisFee(Global.pat, out outParam) != 0)
                return Exception("获取HIS费用", outParam);

            JObject hisFee = JObject.Parse(outParam);
            if (mIS.convertHisFeeWithInsuCode(hisFee, out outParam) != 0)
                return Exception("转换HIS费用", outParam);

            // The conversion result must hold a data array; its items are the fees sent to the
            // center.
            JArray convertFee = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outParam),"data"));
            if (hBus.uploadFeeToCenter(TradeEnum.InpatientFeeUpload, 50, convertFee, out outParam) != 0)
                return Exception("上传费用", outParam);
                       
            return IrisReturn("住院费用上传成功",null);

        }
    }
}
