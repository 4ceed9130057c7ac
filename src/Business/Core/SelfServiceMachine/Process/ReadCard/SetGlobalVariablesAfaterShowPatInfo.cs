using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard
{
    class SetGlobalVariablesAfaterShowPatInfo : AbstractProcess
    {
        /// <summary>
        /// Copies the selected coverage and base info into Global.pat for later steps; it needs
        /// selectedInsuInfo, added by FilterPatInfo.
        /// </summary>
        public override CallResult Process(JObject input)
        {
            try
            {
                JObject newInput = input;

                // Values from the centre replace those taken from the card, including certNO,
                // certType and name.
                Global.pat.certNO = JsonHelper.getDestValue(newInput, "output.baseinfo.certno");
                Global.pat.psn_no = JsonHelper.getDestValue(newInput, "output.baseinfo.psn_no");
                Global.pat.gend = JsonHelper.getDestValue(newInput, "output.baseinfo.gend");
                Global.pat.brdy = JsonHelper.getDestValue(newInput, "output.baseinfo.brdy");
                Global.pat.naty = JsonHelper.getDestValue(newInput, "output.baseinfo.naty");
                Global.pat.age = JsonHelper.getDestValue(newInput, "output.baseinfo.age");
                Global.pat.certType = JsonHelper.getDestValue(newInput, "output.baseinfo.psn_cert_type");
                Global.pat.name = JsonHelper.getDestValue(newInput, "output.baseinfo.psn_name");
                // Coverage fields come from the selected entry, not from the first insuinfo item.
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(newInput, "selectedInsuInfo.insuplc_admdvs");
                Global.pat.psn_insu_date = JsonHelper.getDestValue(newInput, "selectedInsuInfo.psn_insu_date");
                Global.pat.cvlserv_flag = JsonHelper.getDestValue(newInput, "selectedInsuInfo.cvlserv_flag");
                Global.pat.balc = JsonHelper.getDestValue(newInput, "selectedInsuInfo.balc");
                Global.pat.emp_name = JsonHelper.getDestValue(newInput, "selectedInsuInfo.emp_name");
                Global.pat.psn_type = JsonHelper.getDestValue(newInput, "selectedInsuInfo.psn_type");
                Global.pat.psn_insu_stas = JsonHelper.getDestValue(newInput, "selectedInsuInfo.psn_insu_stas");
                Global.pat.insuType = JsonHelper.getDestValue(newInput, "selectedInsuInfo.insutype");
                Global.pat.paus_insu_date = JsonHelper.getDestValue(newInput, "selectedInsuInfo.paus_insu_date");

                // Input passes through unchanged so the next step sees the same document.
                outParam = input.ToString();
                return Success();
            }
            catch (System.Exception ex)
            {
                outParam = "获取患者信息发生异常：" + ex.Message;
                return Exception(-1, "", outParam);
            }
        }
    }
}
