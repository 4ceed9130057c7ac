/*
 * Reads a new patient's card and turns the result into the patient information the cashier
 * confirms. A fresh Global.pat keeps only the visit keys HIS passed in, and the card read fills
 * the rest. The converted JSON must carry a selected insurance entry before global patient fields
 * are set from it. Any exception becomes -1 with its message.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 读取患者信息：选卡读卡+1101，编码转换并选择参保信息，设置全局患者信息
    /// </summary>
    class PatientService
    {
        HisMainBusiness hBus = new HisMainBusiness();

        /// <summary>
        /// 成功返回0，json 为带 selectedInsuInfo、selectedIdInfo 的患者信息；否则 json 为错误信息
        /// </summary>
        public int readPatientInfo(out string json)
        {
            try
            {
                // 新患者：只保留HIS本次传入的就诊信息
                Global.pat = new Patients { admID = Global.pat.admID, adm_Dr = Global.pat.adm_Dr, presetIDNO = Global.pat.presetIDNO, recordID = Global.pat.recordID, billID = Global.pat.billID };
                CallResult rslt = new ReadCardProcess().Process(null);
                if (!rslt.Success)
                {
                    json = rslt.ErrMsg;
                    return rslt.Code;
                }
                hBus.convertPatientInfo(rslt.Data, out json);
                // A missing selectedInsuInfo after conversion is treated as the cashier backing
                // out of the choice.
                if (JObject.Parse(json)["selectedInsuInfo"] == null)
                {
                    json = "收款员取消选择参保信息";
                    return -1;
                }
                if (hBus.setGlobalPatAfaterShowPatInfo(json, out string err) != 0)
                {
                    json = err;
                    return -1;
                }
                return 0;
            }
            catch (Exception e)
            {
                json = "读取患者信息异常：" + e.Message;
                return -1;
            }
        }
    }
}
