/*
 * Key names shared by the process steps when they read and build JSON messages.
 */
namespace DordaVik.Business.Core
{
    /// <summary>
    /// 自助机流程中报文的键名
    /// </summary>
    internal static class constant
    {
        /// <summary>
        /// Each value equals its own constant name, so changing a value here changes the key that
        /// is actually read or sent.
        /// </summary>
        public const string data = "data", mdtrtinfo = "mdtrtinfo", diseinfo = "diseinfo", settlement = "settlement", patInfo = "patInfo",
            diag_type = "diag_type", psn_no = "psn_no", mdtrt_cert_type = "mdtrt_cert_type", mdtrt_cert_no = "mdtrt_cert_no",
            medfee_sumamt = "medfee_sumamt", psn_setlway = "psn_setlway", pub_hosp_rfom_flag = "pub_hosp_rfom_flag", mdtrt_id = "mdtrt_id",
            med_type = "med_type", acct_used_flag = "acct_used_flag", mid_setl_flag = "mid_setl_flag", validflag = "validflag",
            regstate = "regstate", type = "type", output = "output", RegInfo = "RegInfo", DischargeRegister = "DischargeRegister";
    }
}
