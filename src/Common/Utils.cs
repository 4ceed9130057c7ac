/*
 * Small helpers for the global patient and for time formatting.
 */
using System;
using DordaVik.Variables;

namespace DordaVik.Common
{
    public static class Utils
    {
        /// <summary>
        /// 就诊凭证编号：社保卡为卡号，电子凭证为令牌，身份证为证件号（读卡时已放入 mdtrtcertNO）；
        /// withCard 为 false 时社保卡也按证件号
        /// </summary>
        public static string ConvertMdtrtcertNo(bool withCard)
        {
            // Example: type 03 with certNO set and withCard false returns certNO; every other
            // case, including an empty certNO, returns mdtrtcertNO.
            if (!withCard && Global.pat.mdtrtcertType == "03" && Global.pat.certNO != "") return Global.pat.certNO;
            return Global.pat.mdtrtcertNO;
        }

        /// <summary>
        /// 医院目录：参保地为空时取就医地区划
        /// </summary>
        public static void GetInsuCode()
        {
            // Only a null or empty value is filled; an existing insuplc_admdvs is kept.
            if (string.IsNullOrEmpty(Global.pat.insuplc_admdvs)) Global.pat.insuplc_admdvs = Global.inf.areaCode;
        }

        /// <summary>
        /// 住院/门诊号：就诊ID
        /// </summary>
        public static string convertAdmDr(string admDr)
        {
            return admDr;
        }

        public static string GetShortDateTimeNow()
        {
            // Uses the 24-hour clock with seconds, so 2 pm appears as 14:00:00 in the time part.
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
