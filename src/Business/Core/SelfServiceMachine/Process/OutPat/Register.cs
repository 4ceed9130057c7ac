/**********************************************
 * 文件名(FileName):		Register.cs
 * 文件功能描述(Description):	挂号流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Registers an outpatient visit with the center using the data section of the input. It stores
    /// the returned visit id and saves the patient's insurance info, asking the operator whether to
    /// go on if that save fails. It then builds the 2203 signature text with the new visit id and
    /// saves the registration to the platform. It works on a deep copy and returns the original
    /// input.
    /// </summary>
    class Register : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            //深拷贝输入参数
            JObject inputParam = (JObject)input.DeepClone();
            
            // inputObj and inputFor2201 are parsed separately from the same data section. Wrapping
            // the second with code "2201" therefore leaves what is sent to the center untouched.
            JObject inputObj = JObject.Parse(JsonHelper.getDestProperty(inputParam, constant.data));

            JObject inputFor2201 = JObject.Parse(JsonHelper.getDestProperty(inputParam, constant.data));
            
            inputFor2201 = JObject.Parse(JsonHelper.setCenterInpar_plain("2201", inputFor2201));

            //2203入参
            JObject obj = new JObject();
            //2203签名原文入参
            JObject resultInfo = new JObject();

            // mdtrtinfo and diseinfo come from the sections that OrganizePatientRegistrationInfo
            // builds.
            obj.Add("mdtrtinfo", JObject.Parse(JsonHelper.getDestValue(inputParam, constant.mdtrtinfo)));
            obj.Add("diseinfo", JArray.Parse(JsonHelper.getDestValue(inputParam, constant.diseinfo)));

            //调用中心服务2201
            JObject rstObj = invoker.invokeCenterService(TradeEnum.OutpatientRegistration, inputObj);

            if (JsonHelper.parseCenterRtnValue(rstObj, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "医保挂号", outParam).ToString();
                return Exception(outParam);
            }

            // Unlike the inpatient path, the visit id is read from output.data.mdtrt_id.
            Global.pat.mdtrtID = JsonHelper.getDestValue(rstObj, "output.data.mdtrt_id");

            String param = JsonHelper.getDestValue(inputParam, constant.patInfo);

            // A failure here does not stop the flow by itself. Choosing Yes in the message box
            // continues, and any other answer returns the exception.
            if (hBus.insertPatCurInsuInfo(param, out outParam) != 0)
            {

                if (DialogResult.Yes != MessageBox.Show(outParam, " 是否继续？ ", MessageBoxButtons.YesNo))
                {
                    outParam = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！" + "是否继续？", outParam).ToString();
                    return Exception(outParam);
                }
            }

            // The 2203 payload can only take mdtrt_id after the 2201 call above has returned it.
            obj["mdtrtinfo"]["mdtrt_id"] = Global.pat.mdtrtID;

            //形成2203签名原文入参
            resultInfo = JObject.Parse(JsonHelper.setCenterInpar_plain("2203", obj));

            // The plain signature text is already kept in resultInfo for the save. obj is then
            // rewrapped with setCenterInpar.
            obj = JObject.Parse(JsonHelper.setCenterInpar("2203", obj));

            rstObj.Add(constant.validflag, 1);

            rstObj.Add(constant.regstate, 1);

            // type 3 marks this outpatient record, where AdmissionRegistration uses 1.
            rstObj.Add(constant.type, 3);

            // The 2201 payload is logged before the platform save.
            Global.writeLog(inputFor2201.ToString());

            if (mIS.saveOutpatRegisterInfo(inputFor2201, rstObj, resultInfo, out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "中心登记成功但医保平台保存失败，请联系管理员！", outParam).ToString();
                return Exception(outParam);
            }
            // The original input is returned, not the modified clone.
            outParam = input.ToString();
            return Success();
        }
    }
}
