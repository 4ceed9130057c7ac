/**********************************************
 * 文件名(FileName):		ShowOutPatRegisterForm.cs
 * 文件功能描述(Description):	显示门特挂号窗口
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.OutPat
{
    /// <summary>
    /// Checks that the patient's name in HIS matches the insurance name, then shows the outpatient
    /// registration panel with the input. Whatever the panel writes to outParam becomes the process
    /// result.
    /// </summary>
    class ShowOutPatRegisterForm : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {

            // A name mismatch, or a failed check, stops the flow before the panel is shown.
            if (hBus.checkName(Global.pat.name, out String info) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "校验HIS与医保姓名是否一致", info).ToString();
                return Exception(outParam);
            }
            // On success outParam is left exactly as showOutPatRegisterForm set it.
            if (hBus.showOutPatRegisterForm(input.ToString(), out outParam) != 0)
            {
                outParam = JsonHelper.setExceptionJson(-1, "显示登记面板", outParam).ToString();
                return Exception(outParam);
            }

            return Success();
        }
    }
}
