/*
 * Shows the patient's insurance records for the operator to choose from and attaches the choice to
 * the pipeline JSON. The output section is first sent to an insurance service under a fixed code,
 * and its result feeds the PatientInsuInfo dialog. On OK, the entries at the dialog's chosen
 * indexes in the original insuinfo and idetinfo lists become selectedInsuInfo and selectedIdInfo,
 * inserted ahead of output in a deep copy of the input. Cancel or any exception returns an
 * Exception result, and the form is disposed in every case.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard
{
    class ShowPatInfo : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            JObject newInput = (JObject)input.DeepClone();
            JObject output = JObject.Parse(JsonHelper.getDestValue(newInput, "output"));

            #region 组装患者信息编码转换服务入参 并调用服务

            JArray argsArray = new JArray();
            JObject args0 = new JObject();
            args0.Add("hospitalDr", Global.inf.hospitalDr);
            args0.Add("interfaceDr", Global.inf.interfaceDr);
            args0.Add("output", output);
            argsArray.Add(args0);

            JObject inputParams = new JObject();
            inputParams.Add("code", "09010054");
            inputParams.Add("params", argsArray);

            InvokeHelper exInvoker = new InvokeHelper();

            JObject virtualOutputJson = exInvoker.invokeInsuService(inputParams.ToString(), "患者信息编码转换");
            #endregion
            PatientInsuInfo newForm = new PatientInsuInfo(virtualOutputJson);
            try
            {
                if (DialogResult.OK == newForm.ShowDialog())
                {
                    JArray insuinfoInputJA = JArray.Parse(JsonHelper.getDestValue(output, "insuinfo"));    //原始输入，没有描述信息，参保险种信息列表
                    // idetinfo may be missing; it then counts as an empty list.
                    JArray idetinfoInputJA = JsonHelper.getDestValue(output, "idetinfo") == "" ? new JArray() : JArray.Parse(JsonHelper.getDestValue(output, "idetinfo"));    //原始输入，身份信息列表，可能没有
                    // The dialog's index is applied to the original list, not the converted one;
                    // an out-of-range index throws and is reported by the catch below.
                    JObject selectedInsuInfo = (JObject)insuinfoInputJA[newForm.insuInfoIndex];
                    JObject selectedIdInfo;
                    if (idetinfoInputJA.Count != 0)
                    {
                        selectedIdInfo = (JObject)idetinfoInputJA[newForm.idInfoIndex];
                    }
                    else
                    {
                        selectedIdInfo = new JObject();
                    }
                    // The card read's credential type and number are attached to the chosen
                    // record; Add throws if the record already has either key.
                    selectedInsuInfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    selectedInsuInfo.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);

                    newInput.Property("output").AddBeforeSelf(
                        new JProperty("selectedInsuInfo", selectedInsuInfo));
                    newInput.Property("output").AddBeforeSelf(
                        new JProperty("selectedIdInfo", selectedIdInfo));

                    // Only balance, insurance type and insured area are copied to the global
                    // patient here.
                    Global.pat.balc = JsonHelper.getDestValue(selectedInsuInfo, "balc");
                    Global.pat.insuType = JsonHelper.getDestValue(selectedInsuInfo, "insutype");
                    Global.pat.insuplc_admdvs = JsonHelper.getDestValue(selectedInsuInfo, "insuplc_admdvs");
                    outParam = newInput.ToString();
                    return Success();
                }
                else
                {
                    outParam = JsonHelper.setExceptionJson(-1, "门诊读卡", "收款员取消读卡").ToString();
                    return Exception(outParam);
                }
            }
            catch (System.Exception ex)
            {
                outParam = JsonHelper.setExceptionJson(-1, "患者参保信息展示", ex.Message).ToString();
                return Exception(outParam);
            }
            finally
            {
                newForm.Dispose();
            }
        }
    }
}
