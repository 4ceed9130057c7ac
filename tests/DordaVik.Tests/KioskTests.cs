using System;
using DordaVik.Business;
using DordaVik.Business.Core;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// ProcessManager's rules and the kiosk card readers that the jobs through InsuBusiness (HostTests) do not reach.
    /// </summary>
    [Collection("HostServer")]
    public class KioskTests
    {
        // what is on the card: the social-security card serial is the one the center has on file
        private readonly HostServerFixture fx;

        public KioskTests(HostServerFixture fx)
        {
            this.fx = fx;
            fx.Use();
        }

        /// <summary>The start of InsuBusiness.SelfServiceMachine: GetSelfServiceMachineInfo, then init (environment, sign-in).</summary>
        private JObject Start(string businessType, string cardType, int admID, string hospitalNO = "H44030300001")
        {
            JObject req = new JObject
            {
                { "businessType", businessType }, { "operationType", "Kiosk" },
                { "session", new JArray(new JObject { { "hospID", "1" }, { "userCode", "K01" }, { "userName", "自助机" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", hospitalNO }, { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(new JObject { { "admID", admID.ToString() }, { "cardType", cardType }, { "recordID", "" }, { "billID", "" } }) },
            };
            HisMainBusiness hBus = new HisMainBusiness();
            hBus.GetSelfServiceMachineInfo(businessType, req, out Global.pat);
            Global.curEvt.path = HostServerFixture.Bin;
            Assert.Equal(0, hBus.initEnvironment(req.ToString(), out _));
            fx.Use();
            if (!new MIIrisServices().isSigned(ref Global.curEvt.signno))
                Assert.Equal(0, new SignInProcess().Process(new JObject()).Code);
            return req;
        }

        private class Step : AbstractProcess
        {
            private readonly Func<JObject, CallResult> run;
            public JObject Input;
            public Step(Func<JObject, CallResult> run, bool merge = false) { this.run = run; MergeOrginal = merge; }
            public override CallResult Process(JObject input) { Input = input; return run(input); }
        }

        [Fact]
        public void ProcessManagerPassesOnStopsAtFailureAndMergesOriginal()
        {
            JObject original = new JObject { { "params", "p" } };
            Step merged = new Step(i => new CallResult(0, "", "{\"b\":2}"), true);
            string reply = new ProcessManager().Add(new Step(i => new CallResult(0, "", "{\"a\":1}"))).Add(new Step(i => new CallResult(0, "", ""))).Add(merged).Run(original);
            Assert.Equal("1", (string)merged.Input["a"]);
            Assert.Equal("p", (string)merged.Input["orginalInput"]["params"]);
            Assert.Equal("{\"b\":2}", reply);

            Step never = new Step(i => new CallResult(0, "", "{}"));
            reply = new ProcessManager().Add(new Step(i => new CallResult(-1, "", "卡无效"))).Add(never).Run(null);
            Assert.Null(never.Input);
            Assert.Contains("卡无效", reply);
            Assert.Contains("异常", new ProcessManager().Add(new Step(i => throw new Exception("异常"))).Run(null));
        }

        [Fact]
        public void GetPatientInfoReadsEachCard()
        {
            foreach (string[] c in new[] { new[] { "03", "H44030305189" }, new[] { "04", "" }, new[] { "02", "" } })
            {
                CardReaderTests.PutCard(CardReaderTests.Card);
                Start("GetPatientInfo", c[0], 0, hospitalNO: c[1]);
                JObject jo = JObject.Parse(new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
                Assert.Equal("张三", (string)jo["output"]["baseinfo"]["psn_name"]);
                Assert.Equal("310", (string)jo["selectedInsuInfo"]["insutype"]);
            }
            CardReaderTests.PutCard(null);
            Start("GetPatientInfo", "03", 0);
            Assert.Contains("读社保卡", new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
        }
    }
}
