/*
 * Looks up the newest inpatient settlement row (billType 1) for the current hospital, admission
 * and mdtrtID through mIS.QuerySettlementInfo. It copies the first row's insurance area code and
 * SettlementID into Global.pat.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using DordaVik.Helper;

namespace DordaVik.Business
{
    class IPQuerySettlementProcess:AbstractProcess
    {
        //根据mdtrtID查询住院结算
        public override CallResult Process(JObject input) {
            // Order By ID DESC puts the newest row first, which is why only data[0] is read below.
            string sql = "SELECT * FROM  BS_MedInsuSettlement WHERE billType = 1 and Hospital_Dr=" + Global.inf.hospitalDr.ToString()
                              + " and Adm_Dr='" + SqlText(Global.pat.adm_Dr.ToString()) + "' and MdtrtID='"+ SqlText(Global.pat.mdtrtID) +"' Order By ID DESC ";

            JObject sqlStrjparam = new JObject();
            sqlStrjparam.Add("sqlStr", sql);
            JObject joRtn = mIS.QuerySettlementInfo(sqlStrjparam);
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joRtn, "result.data[0].insuplc_admdvs");
            Global.pat.SettID_YBJSB = JsonHelper.getDestValue(joRtn, "result.data[0].SettlementID");
            // settlID changes only when a SettlementID was found, while insuplc_admdvs is
            // overwritten even with an empty result.
            if (!string.IsNullOrEmpty(Global.pat.SettID_YBJSB))
            {
                Global.pat.settlID = Global.pat.SettID_YBJSB;
            }
            return Success();
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, for example a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
    }
}
