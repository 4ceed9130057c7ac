/**********************************************
 * 文件名(FileName):		AdmissionRegistration.cs
 * 文件功能描述(Description):	入院登记流程
 **********************************************/

using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    /// <summary>
    /// Runs inpatient admission registration by sending the registration to the center first. Only
    /// if the center succeeds does it save the result to the insurance tables, the cloud platform's
    /// audit records and HIS, in that order. Each save returns at its first failure, so later saves
    /// do not run.
    /// </summary>
    class AdmissionRegistration : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {

            JObject admisionSendRst = null;

            // The registration payload is the JSON string stored under constant.RegInfo in the
            // input. JObject.Parse throws if that value is not a JSON object.
            JObject inputObj = JObject.Parse(JsonHelper.getDestValue(input, constant.RegInfo));

            // resultFor2401 is the same payload wrapped by setCenterInpar with code "2401". The
            // center call below receives the unwrapped inputObj, while the platform and HIS saves
            // receive this wrapped copy.
            JObject resultFor2401 = JObject.Parse(JsonHelper.setCenterInpar("2401", inputObj));

            admisionSendRst = invoker.invokeCenterService(TradeEnum.InpatientReg, inputObj);

            // A return of 0 means the center accepted the registration. Any other value skips the
            // whole block and reaches the failure at the end, with errMsg holding the center's
            // message.
            if (JsonHelper.parseCenterRtnValue(admisionSendRst, out errMsg) == 0)
            {

                //组装数据插入医保流程表和医保登记表

                admisionSendRst.Add(constant.validflag, 1);
                // validflag, regstate and type are all set to 1 on the center result before it is
                // saved. Register in this document sets type to 3 for an outpatient registration.
                admisionSendRst.Add(constant.regstate, 1);
                admisionSendRst.Add(constant.type, 1);

                // The visit id is read from output.result.mdtrt_id and kept in the shared
                // Global.pat. Other processes in this document read it from there.
                Global.pat.mdtrtID = JsonHelper.getDestValue(admisionSendRst, "output.result.mdtrt_id");

                // The whole input is passed as a string, not just its RegInfo part.
                if (hBus.insertPatCurInsuInfo(input.ToString(), out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "插入患者本次就诊用的参保信息，请联系管理员！", outParam).ToString();
                    return Exception(outParam);
                }

                if (mIS.saveInpatRegisterInfo(resultFor2401, admisionSendRst, out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "云平台保存登记信息", outParam).ToString();
                    return Exception(outParam);
                }

                // The object stored under constant.output in the input is saved as the full
                // insurance record.
                if (mIS.saveMIPatFullInsuInfo(JObject.Parse(JsonHelper.getDestProperty(input, constant.output)), out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "云平台保存登记全量信息失败", outParam).ToString();
                    return Exception(outParam);

                }

                //去掉入院登记费用审核提示框，先默认医保费用审核登记操作成功
                if (mIS.saveDischargeAudit(3, 2, 0, resultFor2401, out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "云平台保存费用核查入院登记信息", outParam).ToString();
                    return Exception(outParam);
                }

                //默认医保费用审核特别重大疾病；直接保存在冗余字段
                JObject resultFor2401Clone = (JObject)resultFor2401.DeepClone();

                // These fixed values on a copy are settlement way "01", account used "1" and
                // mid-settlement "0". The copy is then saved as a second audit record with 3
                // instead of 2 as the second argument, and resultFor2401 stays unchanged for the
                // HIS call.
                resultFor2401Clone["input"][constant.mdtrtinfo][constant.psn_setlway] = "01";
                resultFor2401Clone["input"][constant.mdtrtinfo][constant.acct_used_flag] = "1";
                resultFor2401Clone["input"][constant.mdtrtinfo][constant.mid_setl_flag] = "0";

                if (mIS.saveDischargeAudit(3, 3, 0, resultFor2401Clone, out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "云平台保存费用核查出院登记信息(默认)", outParam).ToString();
                    return Exception(outParam);
                }


                //返回入院医生主键
                if (hIS.returnRegisterInfo(resultFor2401, admisionSendRst, out outParam) != 0)
                {

                    outParam = JsonHelper.setExceptionJson(-1, "HIS平台保存登记信息", outParam).ToString();
                    return Exception(outParam);


                }

                // On success outParam carries a code-0 message. Every failure path instead puts
                // exception JSON there.
                outParam = JsonHelper.setIrisReturnValue(0, "登记成功", null).ToString();

                return Success();

            }

            // Reached only when the center call fails.
            outParam = JsonHelper.setExceptionJson(-1, "入院登记失败", errMsg).ToString();

            return Exception(outParam);



        }
    }
}
