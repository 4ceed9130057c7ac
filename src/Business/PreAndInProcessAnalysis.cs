/*
 * Holds the HIS reply for pre- and in-process analysis and uses it in two ways. It fills blank
 * fields of the global patient from the first patient in result.patient_dtos. It also builds the
 * 3101/3102 request by copying result, adding the trigger scene and overwriting the first
 * patient's id.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 事前事中分析：HIS 返回的 result 即 3101/3102 的 data（patient_dtos 等）
    /// </summary>
    class PreAndInProcessAnalysis
    {
        JObject joHis;

        public PreAndInProcessAnalysis(string hisRtn)
        {
            joHis = JObject.Parse(hisRtn);
        }

        /// <summary>
        /// 以 HIS 首个患者补充全局患者信息
        /// </summary>
        public int setPatientByHisBaseInfo(out string err)
        {
            err = "";
            // The pattern test also catches a missing result, an empty array or an entry that is
            // not an object.
            if (!(joHis.SelectToken("result.patient_dtos[0]") is JObject p))
            {
                err = "HIS未返回事前事中分析的患者信息！";
                return -1;
            }
            // Only empty fields are filled, so values already set on the global patient take
            // precedence over HIS.
            if (Global.pat.psn_no == "") Global.pat.psn_no = JsonHelper.getDestValue(p, "patn_id");
            if (Global.pat.name == "") Global.pat.name = JsonHelper.getDestValue(p, "patn_name");
            if (Global.pat.insuplc_admdvs == "") Global.pat.insuplc_admdvs = JsonHelper.getDestValue(p, "poolarea");
            if (Global.pat.mdtrtID == "") Global.pat.mdtrtID = JsonHelper.getDestValue(p, "curr_mdtrt_id");
            return 0;
        }

        /// <summary>
        /// 3101/3102 入参：{data:{...HIS result, trig_scen}}，患者编号取全局患者
        /// </summary>
        public JObject Get3101Inpar(string trig_scen, Patients pat)
        {
            JObject data = (JObject)joHis["result"].DeepClone();
            data["trig_scen"] = trig_scen;
            data["patient_dtos"][0]["patn_id"] = pat.psn_no;
            return new JObject { { "data", data } };
        }
    }
}
