/*
 * Sends one reconciliation check to the center service for the row selected in one of two grids,
 * and returns 0 on success or -1 with a message in error. Check_Single builds one data object from
 * the selected summary row plus the dpST/dpED date range. OthPlcCheck_Single sets
 * Global.inf.areaCode and wraps one settlement row in an array. Both call CenterBusiness.signIn
 * before invoking TradeEnum.FeeSummaryCheck. Each then checks the call result with
 * JsonHelper.parseCenterReturnJson before reading a business result flag.
 */
using System;
using System.Data;
using DordaVik.Helper;
using DordaVik.Business;
using DordaVik.Variables;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// Returns 0 only when the center reports stmt_rslt "0" for the selected summary row.
        /// Otherwise it returns -1, with error taken from the parser or from stmt_rslt_dscr.
        /// </summary>
        private int Check_Single(out string error)
        {
            error = "";
            string insuplc_admdvs = "";

            DataTable dt = (DataTable)dgvSettlSummary.DataSource;
            // The grid row index is used on the DataTable, so the grid must list rows in table
            // order.
            if (dgvSettlSummary.CurrentRow == null) { error = "请先查询并选择一条汇总记录！"; return -1; }
            int index = dgvSettlSummary.CurrentRow.Index;
            dynamic data = new JObject();
            //险种类型
            data.insutype = dt.Rows[index]["insutype"].ToString();
            //就诊类型
            data.clr_type = dt.Rows[index]["clr_type"].ToString();
            //清算经办机构
            data.setl_optins = dt.Rows[index]["setl_optins"].ToString();
            // The settlement agency code is also kept so it can be assigned to
            // Global.pat.insuplc_admdvs after signIn and before the service call.
            insuplc_admdvs = dt.Rows[index]["setl_optins"].ToString();
            //医疗费总额
            data.medfee_sumamt = dt.Rows[index]["medfee_sumamt"].ToString();
            //基金支付总额
            data.fund_pay_sumamt = dt.Rows[index]["fund_pay_sumamt"].ToString();
            //个人账户支付总额
            data.acct_pay = dt.Rows[index]["acct_pay"].ToString();
            //结算业务经办_总操作次数
            data.fixmedins_setl_cnt = dt.Rows[index]["fixmedins_setl_cnt"].ToString();
            //统计开始时间
            data.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd 00:00:00");
            //统计截至时间
            data.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd 23:59:59");

            JObject jsonData = new JObject();
            jsonData.Add("data", data);
            CenterBusiness centerBusiness = new CenterBusiness();
            JObject outputSignIn = new JObject();
            centerBusiness.signIn(out outputSignIn);
            Global.pat.insuplc_admdvs = insuplc_admdvs;
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject ret_Check_FeeSummary = invokeHelper.invokeCenterService(TradeEnum.FeeSummaryCheck, jsonData);

            #region 返回值处理
            // A nonzero result means the call itself failed, and error already holds the parser's
            // message.
            int rtn_parseCenterReturnJson = JsonHelper.parseCenterReturnJson(ret_Check_FeeSummary, out error);
            if (rtn_parseCenterReturnJson != 0)
            {
                return -1;
            }
            else
            {
                // Only a stmt_rslt of exactly "0" counts as a match; any other value turns
                // stmt_rslt_dscr into the error.
                string stmt_rslt = JsonHelper.getDestValue(ret_Check_FeeSummary, "output.stmtinfo.stmt_rslt");
                if (stmt_rslt != "0")
                {
                    error = JsonHelper.getDestValue(ret_Check_FeeSummary, "output.stmtinfo.stmt_rslt_dscr");
                    return -1;
                }
            }
            #endregion
            return 0;
        }

        /// <summary>
        /// Follows the same flow as Check_Single for the current row of dgvOthCheck, but reads
        /// success from output.result[0].succ_flag.
        /// </summary>
        private int OthPlcCheck_Single(out string error)
        {
            error = "";
            DataTable dt = (DataTable)dgvOthCheck.DataSource;
            if (dgvOthCheck.CurrentRow == null) { error = "请先查询并选择一条结算记录！"; return -1; }
            int index = dgvOthCheck.CurrentRow.Index;
            Global.inf.areaCode = dt.Rows[index]["InsuranceAreaCode"].ToString();
            // BillType must parse as an integer, or int.Parse throws. It then scales the amounts:
            // BillType -1 with Sumamt 120.50 sends medfee_sumamt -120.50, while BillType 1 leaves
            // them unchanged.
            int isPayRoll = int.Parse(dt.Rows[index]["BillType"].ToString());

            dynamic data = new JObject();
            data.psn_no = dt.Rows[index]["PersonnelNO"].ToString();
            data.medfee_sumamt = isPayRoll * Convert.ToDecimal(dt.Rows[index]["Sumamt"].ToString());
            // Adds fund and account payments, for example 80 + 20 = 100, and scales the sum by the
            // same BillType factor.
            data.optins_pay_sumamt = isPayRoll * (Convert.ToDecimal(dt.Rows[index]["FundPaySumamt"].ToString()) + Convert.ToDecimal(dt.Rows[index]["AccountPaySumamt"].ToString()));
            // The settlement time is re-rendered as a 14-digit yyyyMMddHHmmss string.
            data.mdtrt_setl_time = Convert.ToDateTime(dt.Rows[index]["SettlementDateTime"].ToString()).ToString("yyyyMMddHHmmss");
            data.trns_type = dt.Rows[index]["BillType"].ToString();
            data.mdtrt_id = dt.Rows[index]["MdtrtID"].ToString();
            data.setl_id = dt.Rows[index]["SettlementID"].ToString();

            // The single record goes into a JArray, so data is sent as a list here rather than the
            // plain object used in Check_Single.
            JArray bill = new JArray();
            bill.Add(data);
            JObject jsonData = new JObject();
            jsonData.Add("data", bill);

            CenterBusiness centerBusiness = new CenterBusiness();
            JObject outputSignIn = new JObject();
            centerBusiness.signIn(out outputSignIn);

            InvokeHelper invokeHelper = new InvokeHelper();
            JObject ret_Check_FeeSummary = invokeHelper.invokeCenterService(TradeEnum.FeeSummaryCheck, jsonData);

            #region 返回值处理
            int rtn_parseCenterReturnJson = JsonHelper.parseCenterReturnJson(ret_Check_FeeSummary, out error);
            if (rtn_parseCenterReturnJson != 0)
            {
                return -1;
            }
            else
            {
                // Only the first result entry is checked, and its prmmsg becomes error.
                string succ_flag = JsonHelper.getDestValue(ret_Check_FeeSummary, "output.result[0].succ_flag");
                if (succ_flag != "0")
                {
                    error = JsonHelper.getDestValue(ret_Check_FeeSummary, "output.result[0].prmmsg");
                    return -1;
                }
            }
            #endregion
            return 0;
        }
    }
}
