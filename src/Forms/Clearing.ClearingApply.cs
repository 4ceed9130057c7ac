/*
 * Sends a clearing application for the summary row selected in dgvClearingSum, then records the
 * accepted application through the insurance service. Clearing_Single reads the row's amounts and
 * the dates from dpST_2 and dpED_2, then posts them to the center service as
 * TradeEnum.ClearingApply. Only when that reply parses as success does it build a local record
 * carrying the returned event id and post it with invokeInsuService. It returns 0 when both calls
 * succeed and -1 otherwise, with the reason left in error.
 */
using Sunny.UI;
using System;
using System.Data;
using System.Windows.Forms;
using Newtonsoft.Json;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using System.Data.Odbc;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// 清算
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int Clearing_Single(out string error) 
        {
            error = "";
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // Needs a selected row; with none, nothing is sent.
            if (dgvClearingSum.CurrentRow == null) { error = "请先查询并选择一条汇总记录！"; return -1; }
            int i = dgvClearingSum.CurrentRow.Index;
            //开始封装第二步参数
            dynamic jobj = new JObject();
            // Sets shared global state from the row before the request; it is not restored if
            // either call later fails.
            Global.pat.insuplc_admdvs = dt.Rows[i]["clr_optins"].ToString();
            jobj.clr_type = dt.Rows[i]["clr_type"].ToString();
            jobj.clr_way = dt.Rows[i]["clr_way"].ToString();
            // The settlement month comes from the start picker alone, formatted as six digits,
            // year then month.
            jobj.setlym = dpST_2.Value.ToString("yyyyMM");
            jobj.psntime = dt.Rows[i]["psntime"].ToString();
            jobj.medfee_sumamt = dt.Rows[i]["medfee_sumamt"].ToString();
            jobj.med_sumfee = dt.Rows[i]["med_sumfee"].ToString();
            jobj.fund_appy_sum = dt.Rows[i]["fund_appy_sum"].ToString();
            jobj.cash_payamt = dt.Rows[i]["cash_payamt"].ToString();
            jobj.acct_pay = dt.Rows[i]["acct_pay"].ToString();
            jobj.begndate = dpST_2.Value.ToString("yyyy-MM-dd");
            jobj.enddate = dpED_2.Value.ToString("yyyy-MM-dd");
            JObject info = new JObject();
            // The center expects all fields nested under a "data" key.
            info.Add("data",jobj);
            //最终发送接口
            JObject retPlatValue = null;
            InvokeHelper invokeHelper = new InvokeHelper();
            retPlatValue = invokeHelper.invokeCenterService(TradeEnum.ClearingApply, info);
            // A nonzero result means the center rejected the request; error is filled by the
            // parser and nothing is recorded locally.
            if (JsonHelper.parseCenterReturnJson(retPlatValue, out error) != 0)
            {
                return -1;
            }
            else
            {
                JObject insertJson = new JObject();
                insertJson.Add("HospitalDr", Global.inf.hospitalDr);
                insertJson.Add("InterfaceDr", Global.inf.interfaceDr);
                // The application id is read from output.result.clr_appy_evt_id in the center
                // reply.
                insertJson.Add("ApplyID", JsonHelper.getDestValue(retPlatValue, "output.result.clr_appy_evt_id"));
                insertJson.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                insertJson.Add("ClrWay", dt.Rows[i]["clr_way"].ToString());
                insertJson.Add("ClrType", dt.Rows[i]["clr_type"].ToString());
                insertJson.Add("ClearYearMonth", dpST_2.Value.ToString("yyyyMM"));
                insertJson.Add("PersonTime", dt.Rows[i]["psntime"].ToString());
                insertJson.Add("Sumamt", dt.Rows[i]["medfee_sumamt"].ToString());
                insertJson.Add("MedAcceptSumamt", dt.Rows[i]["med_sumfee"].ToString());
                insertJson.Add("FundPay", dt.Rows[i]["fund_appy_sum"].ToString());
                insertJson.Add("CashPay", dt.Rows[i]["cash_payamt"].ToString());
                insertJson.Add("AccountPay", dt.Rows[i]["acct_pay"].ToString());
                // The stored range spans whole days, 00:00:00 to 23:59:59, while the request
                // carried only the date part.
                insertJson.Add("Begndate", dpST_2.Value.ToString("yyyy-MM-dd 00:00:00"));
                insertJson.Add("Enddate", dpED_2.Value.ToString("yyyy-MM-dd 23:59:59"));
                insertJson.Add("OthPlcFlag", 0);
                insertJson.Add("ValidFlag", 1);
                insertJson.Add("Operator", "0");

                JArray ja = new JArray();
                ja.Add(insertJson);

                JObject jobj21 = new JObject();
                jobj21.Add("params", ja);
                jobj21.Add("updateUserID", "0");
                jobj21.Add("HospitalDr", Global.inf.hospitalDr);
                jobj21.Add("InterfaceDr", Global.inf.interfaceDr);
                jobj21.Add("code", "09010067");


                invokeHelper = new InvokeHelper();
                // By this point the center has accepted the application, so a -1 from this insert
                // does not mean that clearing was not applied.
                JObject rtnvalue = invokeHelper.invokeInsuService(jobj21.ToString(), "插入清算记录");
                if (JsonHelper.parseIrisRtnValue(rtnvalue, out error) != 0)
                {
                    return -1;
                }
            }
            return 0;
        }
    }
}
