/**********************************************
 * 文件名(FileName):		UploadAdmInfo.cs
 * 文件功能描述(Description):	门特药挂号上传就诊信息
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Uploads the visit's mdtrtinfo and diseinfo from the input to the center, with the current
    /// visit id filled in. On success the input passes on unchanged.
    /// </summary>
    class UploadAdmInfo : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {

            String data;

            JObject inputObj = new JObject();


            inputObj.Add(constant.mdtrtinfo, JObject.Parse(JsonHelper.getDestValue(input, constant.mdtrtinfo)));


            inputObj.Add(constant.diseinfo, JArray.Parse(JsonHelper.getDestValue(input, constant.diseinfo)));

            // The visit id comes from Global.pat, where Register stores it after the center
            // registration.
            inputObj[constant.mdtrtinfo][constant.mdtrt_id] = Global.pat.mdtrtID;

            // Unless Global.operationType is exactly "SettlementOP", med_type is overwritten with
            // "11". In that settlement case the input's med_type is kept.
            if (!Global.operationType.Equals("SettlementOP"))
            {

                inputObj[constant.mdtrtinfo][constant.med_type] = "11";

            }



            JObject uploadRes = invoker.invokeCenterService(TradeEnum.OutpatientAdmUpload, inputObj);

            // data holds the center's error text when the upload fails.
            if (JsonHelper.parseCenterRtnValue(uploadRes, out data) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "门诊就诊信息上传", data).ToString();
                return Exception(outParam);
            }

            outParam = input.ToString();


            return Success();




        }


    }
}
