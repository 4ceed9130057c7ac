/*
 * Reads the patient's card data and shows the outpatient registration form with it. It returns the
 * form's JSON result with the card data merged in under patInfo. A failed read returns the
 * reader's own code, and a failed form returns -1.
 */
using Newtonsoft.Json.Linq;
using DordaVik.CardReaders;
using DordaVik.Variables;
using System;
using Console = System.Console;

namespace DordaVik.Business
{
    /// <summary>
    /// 门诊登记读取患者信息过程
    /// </summary>
    class ReadPatientProcess : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            String output;
            var patientService = new PatientService();
            int readResult = patientService.readPatientInfo(out output);
            //读取健康卡异常
            if (readResult != 0)
            {
                return Exception(readResult, "获取基本信息", output);
            }

            if ("RegisterOP".Equals(Global.operationType))
            {
                Global.pat.medType = "11";
            }

            int ret = hBus.showOutPatRegisterForm(output, out outParam);

            if (ret != 0)
            {
                return Exception(-1, "显示登记面板", outParam);
            }
            //添加读卡信息到返回值
            JObject joutput = JObject.Parse(outParam);


            JObject patInfo = JObject.Parse(output);

            joutput["patInfo"] = patInfo;
            outParam = joutput.ToString();

            return Success();
        }
    }
}
