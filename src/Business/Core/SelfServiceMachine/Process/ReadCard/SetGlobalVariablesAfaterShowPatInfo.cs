/*
 * Copies the chosen patient's fields from the pipeline JSON into the global patient and passes the
 * JSON on unchanged. Identity fields come from output.baseinfo. Insured area, insurance dates,
 * balance, employer, person type, status and insurance type come from selectedInsuInfo, which
 * FilterPatInfo or ShowPatInfo inserts. Anything thrown while reading is caught and returned as an
 * Exception result with the message.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard
{
    class SetGlobalVariablesAfaterShowPatInfo : AbstractProcess
    {
        public override CallResult Process(JObject input)
        {
            try
            {
                // certNO, certType and name overwrite the values the card read set, so the
                // center's record replaces the card's.
                Global.pat.certNO = JsonHelper.getDestValue(input, "output.baseinfo.certno");
                Global.pat.psn_no = JsonHelper.getDestValue(input, "output.baseinfo.psn_no");
                Global.pat.gend = JsonHelper.getDestValue(input, "output.baseinfo.gend");
                Global.pat.brdy = JsonHelper.getDestValue(input, "output.baseinfo.brdy");
                Global.pat.naty = JsonHelper.getDestValue(input, "output.baseinfo.naty");
                Global.pat.age = JsonHelper.getDestValue(input, "output.baseinfo.age");
                Global.pat.certType = JsonHelper.getDestValue(input, "output.baseinfo.psn_cert_type");
                Global.pat.name = JsonHelper.getDestValue(input, "output.baseinfo.psn_name");
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(input, "selectedInsuInfo.insuplc_admdvs");
                Global.pat.psn_insu_date = JsonHelper.getDestValue(input, "selectedInsuInfo.psn_insu_date");
                Global.pat.cvlserv_flag = JsonHelper.getDestValue(input, "selectedInsuInfo.cvlserv_flag");
                Global.pat.balc = JsonHelper.getDestValue(input, "selectedInsuInfo.balc");
                Global.pat.emp_name = JsonHelper.getDestValue(input, "selectedInsuInfo.emp_name");
                Global.pat.psn_type = JsonHelper.getDestValue(input, "selectedInsuInfo.psn_type");
                Global.pat.psn_insu_stas = JsonHelper.getDestValue(input, "selectedInsuInfo.psn_insu_stas");
                Global.pat.insuType = JsonHelper.getDestValue(input, "selectedInsuInfo.insutype");
                Global.pat.paus_insu_date = JsonHelper.getDestValue(input, "selectedInsuInfo.paus_insu_date");

                // The input is returned as-is, so the next step sees the same JSON.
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
