/*
 * Tests MobilePay and OtherQueryProcess by calling them directly with JSON requests shaped like
 * host calls, using orders and prescriptions that were first created on the center. The
 * constructor resets the static Global.inf identity before each test, because the other tests in
 * the collection share it.
 */
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Branches of mobile payment and of the center queries that the jobs through InsuBusiness (HostTests) do not reach.
    /// </summary>
    [Collection("HostServer")]
    public class SettlementTests
    {
        public SettlementTests(HostServerFixture fx)
        {
            fx.Use();
            // These values are static and shared across tests, so each test sets them again rather
            // than trusting what an earlier test left behind.
            Global.inf.hospitalDr = 1;
            Global.inf.interfaceDr = 1;
            Global.inf.InsuCurrencyCataLogue = 1;
            Global.inf.hospitalNO = "H44030300001";
            Global.inf.areaCode = "440300";
        }

        private static JObject Request(string businessType, string param, string insuAdmObj = "{}")
        {
            // Json.NET accepts the single-quoted JSON. Values are joined in without escaping, so
            // the arguments must not contain quotes; insuAdmObj defaults to an empty object.
            return JObject.Parse("{'session':[{'userID':'1','hospID':'1'}],'businessType':'" + businessType + "','params':[" + param
                + "],'insuAdmObj':" + insuAdmObj + ",'interfaceinfo':{'ID':'1'}}");
        }

        private static JObject Reply(string s, int code = 0)
        {
            JObject jo = JObject.Parse(s);
            // Parses the reply and checks errorCode, showing the whole reply if it does not match.
            Assert.True(code == (int)jo["errorCode"], s);
            return jo;
        }

        private static void Ok(CallResult r)
        {
            Assert.True(r.Success, r.Data);
        }

        private static string Mobile(string businessType, string order)
        {
            // order is appended as it stands, so it must begin with a comma; an empty string sends
            // no payOrdId.
            return Request(businessType, "{'admID':'2702','billID':'M2702','payAuthNo':'AUTH2702','psn_no':'44030000000001','insutype':'310',"
                + "'mdtrt_cert_type':'02','mdtrt_cert_no':'440301199001011234','insuplc_admdvs':'440300'" + order + "}").ToString();
        }

        [Fact]
        public void MobilePayConfirmM6ConfirmPaysAnOrderLeftUnpaid()
        {
            JObject placed = new InvokeHelper().invokeCenterService(TradeEnum.MobilePayFeeUpload, JObject.Parse("{'medOrgOrd':'M2002','medfeeSumamt':12.5}"));
            string order = ",'payOrdId':'" + JsonHelper.getDestValue(placed, "output.payOrdId") + "'";
            // Before confirming, the placed order is still in status "1".
            Assert.Equal("1", JsonHelper.getDestValue(placed, "output.ordStas"));
            Assert.Equal(0, new MobilePay(Mobile("M6Confirm", order), out string err).MobilePayConfirmSettlement(out string s));
            Assert.Equal("6", (string)Reply(s)["result"]["ordStas"]);
            // Confirming the same order a second time also returns 0.
            Assert.Equal(0, new MobilePay(Mobile("M6Confirm", order), out err).MobilePayConfirmSettlement(out s));
            // An unknown payOrdId must fail, and the reply must say the order does not exist.
            Assert.NotEqual(0, new MobilePay(Mobile("M6Confirm", ",'payOrdId':'99999'"), out err).MobilePayConfirmSettlement(out s));
            Assert.Contains("支付订单[99999]不存在", s);
        }

        [Fact]
        public void HistoryPrescriptionQuerySendsParamsUnderFunNO()
        {
            InvokeHelper inv = new InvokeHelper();
            JObject reg = inv.invokeCenterService(TradeEnum.OutpatientRegistration, JObject.Parse("{'data':{'psn_no':'44030000000001','insutype':'310'}}"));
            string mdtrtId = JsonHelper.getDestValue(reg, "output.data.mdtrt_id");
            JObject rx = inv.invokeCenterService(TradeEnum.RxUploadChk, JObject.Parse("{'hosp_rxno':'RX9001','mdtrtinfo':{'mdtrt_id':'" + mdtrtId + "'},'rxdrugdetail':[{'med_list_codg':'XJ01'}]}"));
            // funNO "7105" is resolved through GetByCode to the trade that OtherQueryProcess runs,
            // with the prescription number in params.
            JObject req = JObject.Parse("{'funNO':'7105','params':[{'hi_rxno':'" + JsonHelper.getDestValue(rx, "output.hi_rxno") + "'}]}");
            CallResult r = new OtherQueryProcess(TradeEnum.DEFAULT.GetByCode((string)req["funNO"])).Process(req);
            Ok(r);
            // The returned detail must carry the drug code that was uploaded with the
            // prescription.
            Assert.Equal("XJ01", JsonHelper.getDestValue(JObject.Parse(r.Data), "result.output.rx_detl_list[0].med_list_codg"));

            // An unknown hi_rxno must come back as an error in ErrMsg naming that number.
            r = new OtherQueryProcess(TradeEnum.RxDetlQuery).Process(JObject.Parse("{'params':[{'hi_rxno':'99999'}]}"));
            Assert.Contains("医保处方编号[99999]不存在", r.ErrMsg);
        }
    }
}
