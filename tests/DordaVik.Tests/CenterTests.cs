/*
 * Runs CenterBusiness and InvokeHelper against the HostServer collection's server. Every sign-in
 * must store a new sign number in Global.curEvt and return the same number in its reply. An
 * outpatient registration can be cancelled once, and a second cancel fails with the center's
 * message. Both tests set the Global fields they depend on before calling.
 */
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Sharing this xUnit collection makes these tests run one at a time with the other HostServer
    /// tests, never in parallel with them.
    /// </summary>
    [Collection("HostServer")]
    public class CenterTests
    {
        public CenterTests(HostServerFixture fx)
        {
            fx.Use();
        }

        [Fact]
        public void SignInSetsSignNumber()
        {
            Global.curEvt.signno = "";
            Assert.Equal(0, new CenterBusiness().signIn(out JObject rtn));
            string first = Global.curEvt.signno;
            Assert.NotEqual("", first);
            Assert.Equal(first, JsonHelper.getDestValue(rtn, "output.signinoutb.sign_no"));
            Assert.Equal(0, new CenterBusiness().signIn(out _));
            Assert.NotEqual(first, Global.curEvt.signno);
        }

        [Fact]
        public void RegistrationCancelsOnce()
        {
            JObject data = new JObject { { "psn_no", "44030000000001" }, { "insutype", "310" }, { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "440301199001011234" } };
            JObject reg = new InvokeHelper().invokeCenterService(TradeEnum.OutpatientRegistration, new JObject { { "data", data } });
            Assert.Equal(0, JsonHelper.parseCenterRtnValue(reg, out _));
            // The registration's psn_no and mdtrt_id go into Global.pat before cancleRegister,
            // which is given only the trade code.
            Global.pat.psn_no = "44030000000001";
            Global.pat.mdtrtID = JsonHelper.getDestValue(reg, "output.data.mdtrt_id");
            Assert.NotEqual("", Global.pat.mdtrtID);

            CenterBusiness cBus = new CenterBusiness();
            Assert.Equal(0, cBus.cancleRegister(TradeEnum.OutpatientRegistionCancel, out string rtn));
            Assert.Equal("0", JsonHelper.getDestValue(JObject.Parse(rtn), "infcode"));
            Assert.NotEqual(0, cBus.cancleRegister(TradeEnum.OutpatientRegistionCancel, out string err));
            Assert.Contains("不存在或已撤销", err);
        }
    }
}
