/*
 * Checks the HIS and insurance-platform service classes against the fixture's /his and /insu
 * endpoints. Registrations, settlements and fees are saved, read back and cancelled, SQL is passed
 * through to the directory tables, and failures must return their message. Each test sets the
 * static Global.pat it needs, working on its own visit number. The constructor fixes the hospital,
 * interface and catalogue ids in Global.inf before every test.
 */
using System.Linq;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// The HIS and insurance-platform service classes against the stand-in (/his, /insu).
    /// </summary>
    [Collection("HostServer")]
    public class PlatformTests
    {
        private readonly MIIrisServices mis = new MIIrisServices();
        private readonly HisIrisServices his = new HisIrisServices();

        public PlatformTests(HostServerFixture fx)
        {
            // The fixture is applied but not kept; the Global.inf ids are set after it, on every
            // new instance.
            fx.Use();
            Global.inf.hospitalDr = 1;
            Global.inf.interfaceDr = 1;
            Global.inf.InsuCurrencyCataLogue = 1;
        }

        [Fact]
        public void SavedRegistrationIsQueriedUntilCancelled()
        {
            Global.pat = new Patients { adm_Dr = 9101, name = "张三" };
            JObject reg = JObject.Parse("{'input':{'mdtrtinfo':{'psn_no':'P9101','insutype':'310','med_type':'21','mdtrt_cert_type':'02',"
                + "'mdtrt_cert_no':'440301198503121234','insuplc_admdvs':'440300','dscg_maindiag_code':'J18.900'},'diseinfo':[]}}");
            // reg is the input sent to the center and center is its reply; below, mdtrt_id is read
            // back as InsuRegID, and med_type and dscg_maindiag_code as MedicalType and
            // MainDiagCode.
            JObject center = JObject.Parse("{'output':{'result':{'mdtrt_id':'M9101'}},'validflag':1,'regstate':1,'type':1}");

            Assert.Equal(0, mis.saveInpatRegisterInfo(reg, center, out string msg));
            // The query with type 1 finds the saved registration, while the query with type 3 must
            // fail for this visit.
            Assert.Equal(0, mis.queryRegisterInfo(1, out msg));
            JObject stored = JObject.Parse(msg);
            Assert.Equal("M9101", JsonHelper.getDestValue(stored, "data.InsuRegID"));
            Assert.Equal("21", JsonHelper.getDestValue(stored, "data.MedicalType"));
            Assert.Equal("J18.900", JsonHelper.getDestValue(stored, "data.MainDiagCode"));
            Assert.NotEqual(0, mis.queryRegisterInfo(3, out msg));

            Assert.Equal(0, mis.cancleRegister(1, out msg));
            // Once cancelled, the same type-1 query fails, so a cancelled registration is no
            // longer returned.
            Assert.NotEqual(0, mis.queryRegisterInfo(1, out msg));
        }

        [Fact]
        public void SqlPassThroughReturnsOnlyMatchingRows()
        {
            JObject all = mis.DynamicQuery("SELECT Code, HisType FROM HB_MedInsuDirectory", "目录");
            JObject drugs = mis.DynamicQuery("SELECT Code, HisType FROM HB_MedInsuDirectory WHERE HisType=1", "药品目录");
            JArray rows = (JArray)drugs["result"]["data"];
            // The filtered query must return a non-empty strict subset of the whole directory,
            // every row with HisType 1, and result.total must equal its row count.
            Assert.True(rows.Count > 0 && rows.Count < ((JArray)all["result"]["data"]).Count);
            Assert.All(rows, r => Assert.Equal("1", r["HisType"].ToString()));
            Assert.Equal(rows.Count.ToString(), JsonHelper.getDestValue(drugs, "result.total"));

            // SQL Server forms: TOP n and LEFT()
            JObject top = mis.DynamicQuery("SELECT TOP 1 Code FROM HB_MedInsuDirectory WHERE left(Code,2)='XJ' ORDER BY ID DESC", "目录");
            JArray one = (JArray)top["result"]["data"];
            Assert.Single(one);
            // The single row must match the last drug row of the earlier HisType=1 query.
            Assert.Equal(rows.Last()["Code"].ToString(), one[0]["Code"].ToString());
        }

        [Fact]
        public void HisFeeConvertsToMappedInsuranceCodesAndIsSummed()
        {
            Global.pat = new Patients { adm_Dr = 1001, mdtrtID = "M1001", psn_no = "P1001", medType = "21" };
            Assert.Equal(0, his.getHisFee(Global.pat, out string hisFee));
            Assert.Equal(0, mis.convertHisFeeWithInsuCode(JObject.Parse(hisFee), out string converted));
            JArray fees = (JArray)JObject.Parse(converted)["data"];
            // Every HIS fee line converts to exactly one insurance line.
            Assert.Equal(((JArray)JObject.Parse(hisFee)["data"]).Count, fees.Count);

            // The mapping is read straight from the contrast table joined to the directory, so
            // each line's med_list_codg must equal the Code mapped from its medins_list_codg.
            JArray map = (JArray)mis.DynamicQuery("SELECT C.HisCode, D.Code FROM HB_MedInsuDirectoryContrast C JOIN HB_MedInsuDirectory D ON D.ID = C.Directory_Dr", "对照")["result"]["data"];
            foreach (JObject fee in fees)
            {
                string expected = map.First(m => m["HisCode"].ToString() == fee["medins_list_codg"].ToString())["Code"].ToString();
                Assert.Equal(expected, fee["med_list_codg"].ToString());
                Assert.Equal("M1001", fee["mdtrt_id"].ToString());
            }

            // Lines flagged N are dropped before insertion, so the sum covers only the remaining
            // lines.
            JArray valid = new JArray(fees.Where(f => f["validFlag"].ToString() != "N"));
            // The fee table is cleared before and after, so no lines from another run enter the
            // sum.
            Assert.Equal(0, mis.deleteFee(out string msg));
            Assert.Equal(0, mis.insertFee(valid, out msg));
            Assert.Equal(0, mis.getSumFee(out msg));
            // Summed as decimal, so the comparison with the parsed Sumamt is exact.
            decimal sum = valid.Sum(f => (decimal)f["det_item_fee_sumamt"]);
            Assert.Equal(sum, decimal.Parse(JsonHelper.getDestValue(JObject.Parse(msg), "data.Sumamt")));
            Assert.Equal(0, mis.deleteFee(out msg));
        }

        [Fact]
        public void CancelledSettlementLeavesAReversal()
        {
            Global.pat = new Patients { adm_Dr = 9102, admType = 2, insuplc_admdvs = "440300" };
            JObject center = JObject.Parse("{'output':{'setlinfo':{'setl_id':'S9102','mdtrt_id':'M9102','psn_no':'P9102','medfee_sumamt':200.5,"
                + "'fund_pay_sumamt':150,'acct_pay':30,'psn_cash_pay':20.5,'clr_type':'21'},'setldetail':[{'fund_pay_type':'310100','fund_payamt':150}]}}");
            Assert.Equal(0, mis.saveSettlement(center, out string msg));
            Assert.Equal(0, mis.saveSettlementDetail(center, out msg));
            Assert.Equal(0, mis.cancleSettlement("S9102", out msg));
            // A second cancellation of the same setl_id fails.
            Assert.NotEqual(0, mis.cancleSettlement("S9102", out msg));

            // Cancellation leaves two rows with ValidFlag 0 for S9102 whose BillType-weighted
            // Sumamt nets to zero, as BillType 1 and -1 on 200.5 each would give 0.
            JObject rows = mis.QuerySettlementInfo(new JObject { { "sqlStr", "SELECT SUM(BillType*Sumamt) AS net, COUNT(*) AS n FROM BS_MedInsuSettlement WHERE SettlementID='S9102' AND ValidFlag=0" } });
            Assert.Equal("2", JsonHelper.getDestValue(rows, "result.data[0].n"));
            Assert.Equal("0", JsonHelper.getDestValue(rows, "result.data[0].net"));
        }

        [Fact]
        public void HisWriteBackIsReadBack()
        {
            Global.pat = new Patients { adm_Dr = 2001, mdtrtID = "M2001", psn_no = "P2001", insuType = "390", medType = "11" };
            // Global.pat's visit fields are written to the HIS for adm_Dr 2001 and then read back;
            // the patient name comes from the HIS record, since Global.pat carries none.
            Assert.Equal(0, his.returnRegisterInfo(new JObject(), null, out string msg));
            Assert.Equal(0, his.GetHisPatBaseInfo(out msg));
            Assert.Equal("M2001", JsonHelper.getDestValue(JObject.Parse(msg), "result.mdtrtID"));
            Assert.Equal("李四", JsonHelper.getDestValue(JObject.Parse(msg), "result.patName"));
            Assert.Equal(0, his.cancleRegister(out msg));
            // Cancelling the HIS registration a second time fails.
            Assert.NotEqual(0, his.cancleRegister(out msg));
        }

        [Fact]
        public void FailuresComeBackWithTheirMessage()
        {
            // An unknown service code must come back as a non-zero return with the code in the
            // message.
            JObject unknown = new InvokeHelper().invokeInsuService("{\"code\":\"09019999\",\"params\":[{}]}", "未知服务");
            Assert.NotEqual(0, JsonHelper.parseIrisRtnValue(unknown, out string msg));
            Assert.Contains("09019999", msg);

            JObject bad = mis.DynamicQuery("SELECT * FROM NoSuchTable", "错误SQL");
            Assert.NotEqual(0, JsonHelper.parseIrisRtnValue(bad, out msg));
            Assert.Contains("NoSuchTable", msg);

            // A visit with no HIS record fails, and its number appears in the message.
            Global.pat = new Patients { adm_Dr = 999999 };
            Assert.NotEqual(0, his.getPatDiagnoses(Global.pat, out msg));
            Assert.Contains("999999", msg);
        }
    }
}
