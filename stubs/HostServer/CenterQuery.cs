// Stand-in for the insurance center's queries (/center, part of HostServer, see Program.cs):
// 5203 settlement information and 5205 a person's drug-use records, answered from the stored settlements.
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class CenterQuery
    {
        private const string Fees = "(SELECT {0}(f.{1}) FROM center_fee f WHERE f.setl_id=s.setl_id)";

        public static JObject Handle(string infno, JObject d)
        {
            if (infno == "5205")
            {
                JArray rows = Db.Query("SELECT s.psn_no, p.psn_cert_type, p.certno, m.med_type, s.fixmedins_code, m.dise_codg, m.dise_name,"
                    + " f.med_list_codg AS hilist_code, c.name AS hilist_name, f.cnt, c.dosform AS dosform_name, c.spec, m.begntime AS begndate,"
                    + " m.endtime AS enddate, s.setl_time, s.setl_id FROM center_fee f JOIN center_setl s ON s.setl_id=f.setl_id"
                    + " JOIN center_mdtrt m ON m.mdtrt_id=s.mdtrt_id JOIN center_psn p ON p.psn_no=s.psn_no"
                    + " JOIN center_catalog c ON c.code=f.med_list_codg AND c.list_type IN ('1301','1302','1303')"
                    + " WHERE s.psn_no=@p0 AND s.vali_flag=1 AND s.setl_time>=@p1 AND s.setl_time<=@p2 ORDER BY s.setl_time, f.feedetl_sn",
                    d["psn_no"], d["begntime"], d["endtime"]);
                return Ok(new JObject { { "feedetail", rows } });
            }
            // clr_way is always '1' in this stub, whereas the real center's 5203 reports the
            // clearing way actually used for the settlement.
            JArray setl = Db.Query("SELECT s.setl_id, s.mdtrt_id, s.psn_no, p.psn_name, p.psn_cert_type, p.certno, p.gend, p.naty, p.brdy,"
                + " s.insutype, i.psn_type, i.cvlserv_flag, p.insuplc_admdvs AS insu_optins, p.emp_name, s.fixmedins_code, m.begntime AS begndate,"
                + " m.endtime AS enddate, s.setl_time, m.med_type, s.clr_type, '1' AS clr_way, s.clr_optins, s.medfee_sumamt,"
                + string.Format(Fees, "SUM", "fulamt_ownpay_amt") + " AS fulamt_ownpay_amt, " + string.Format(Fees, "SUM", "inscp_scp_amt") + " AS inscp_scp_amt,"
                + " s.fund_pay_sumamt AS hifp_pay, s.fund_pay_sumamt, s.acct_pay+s.psn_cash_pay AS psn_pay, s.acct_pay, s.psn_cash_pay AS cash_payamt,"
                + " i.balc, s.msgid AS medins_setl_id, CASE s.vali_flag WHEN 1 THEN '0' ELSE '1' END AS refd_setl_flag, substr(s.setl_time,1,4) AS year,"
                + " m.dise_codg AS dise_code, m.dise_name, i.fund_pay_type, i.fund_pay_type_name"
                + " FROM center_setl s JOIN center_psn p ON p.psn_no=s.psn_no JOIN center_mdtrt m ON m.mdtrt_id=s.mdtrt_id"
                + " LEFT JOIN center_insu i ON i.psn_no=s.psn_no AND i.insutype=s.insutype"
                + " WHERE s.setl_id=@p0 AND (@p1='' OR s.psn_no=@p1) AND (@p2='' OR s.mdtrt_id=@p2)",
                d["setl_id"], (string)d["psn_no"] ?? "", (string)d["mdtrt_id"] ?? "");
            if (setl.Count == 0) return new JObject { { "infcode", -1 }, { "err_msg", "结算信息[" + d["setl_id"] + "]不存在" } };
            JObject s = (JObject)setl[0];
            // one fund payment: the pooled fund of the person's insurance type
            JArray detail = new JArray();
            // The fund detail here always has crt_payb_lmt_amt 0 and an empty setl_proc_info,
            // whereas the real center's 5203 reports these from its own settlement processing.
            if ((double)s["fund_pay_sumamt"] > 0)
                detail.Add(new JObject { { "fund_pay_type", s["fund_pay_type"] }, { "fund_pay_type_name", s["fund_pay_type_name"] },
                    { "inscp_scp_amt", s["inscp_scp_amt"] }, { "crt_payb_lmt_amt", 0 }, { "fund_payamt", s["fund_pay_sumamt"] }, { "setl_proc_info", "" } });
            s.Remove("fund_pay_type");
            s.Remove("fund_pay_type_name");
            return Ok(new JObject { { "setlinfo", s }, { "setldetail", detail } });
        }

        private static JObject Ok(JObject output)
        {
            return new JObject { { "infcode", 0 }, { "err_msg", "" }, { "output", output } };
        }
    }
}
