using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Business.Core;
using DordaVik.Business.Core.Forms;
using DordaVik.Business.Core.Forms.DischargeAudit;
using DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler;
using OPSettlementService = DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler.OPSettlementService;
using IPSettlementService = DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler.IPSettlementService;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    [Collection("HostServer")]
    public class KioskTests
    {
        // what is on the cards: the social-security card serials are the ones the center has on file
        private const string Zhangsan = "area=440300\ncertno=440301199001011234\ncardno=A01234567\nsn=440300D156000005A01234567\nname=张三\nidtype=01\nectoken=EC0001\ninsuorg=440300\n";
        private const string Lisi = "area=440300\ncertno=440301198505052345\ncardno=B12345678\nsn=440300D156000005B12345678\nname=李四\nidtype=01\nectoken=EC0002\ninsuorg=440300\n";
        private readonly HostServerFixture fx;

        public KioskTests(HostServerFixture fx)
        {
            this.fx = fx;
            fx.Use();
        }

        /// <summary>The start of InsuBusiness.SelfServiceMachine: GetSelfServiceMachineInfo, then init (environment, sign-in).</summary>
        private JObject Start(string businessType, string cardType, int admID, JObject insuAdmObj = null, string iniFolder = null, string hospitalNO = "H44030300001")
        {
            JObject req = new JObject
            {
                { "businessType", businessType }, { "operationType", "Kiosk" },
                { "session", new JArray(new JObject { { "hospID", "1" }, { "userCode", "K01" }, { "userName", "自助机" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", hospitalNO }, { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(new JObject { { "admID", admID.ToString() }, { "cardType", cardType }, { "recordID", "" }, { "billID", "" } }) },
            };
            if (insuAdmObj != null) req["insuAdmObj"] = insuAdmObj;
            HisMainBusiness hBus = new HisMainBusiness();
            hBus.GetSelfServiceMachineInfo(businessType, req, out Global.pat);
            Global.curEvt.path = iniFolder ?? HostServerFixture.Bin;
            Assert.Equal(0, hBus.initEnvironment(req.ToString(), out _));
            fx.Use();
            if (!new MIIrisServices().isSigned(ref Global.curEvt.signno))
                Assert.Equal(0, new SignInProcess().Process(new JObject()).Code);
            return req;
        }

        private static JObject Ok(string reply)
        {
            JObject jo = JObject.Parse(reply);
            Assert.True((int)jo["errorCode"] == 0, reply);
            return jo;
        }

        /// <summary>Closes the next message box (any modal form but the audit screen), as a person would.</summary>
        private static void CloseMessage()
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !(f is AuditForm));
                if (box == null) return;
                timer.Stop();
                timer.Dispose();
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        /// <summary>IPInReg of visit 1001 with the card in the reader; gives the center's visit id.</summary>
        private string Admit()
        {
            CardReaderTests.PutCard(Zhangsan);
            JObject req = Start("IPInReg", "03", 1001);
            Assert.Contains("登记成功", Ok(new IPAdmRegService().Register("Kiosk-IPInReg", req)).ToString());
            return Global.pat.mdtrtID;
        }

        /// <summary>DischargeAudit of visit 1001, answered on the screen: no personal account on the discharge tab, save, pass, confirm.</summary>
        private JObject Audit(string memo)
        {
            JObject req = Start("DischargeAudit", "", 1001);
            Screens.When<AuditForm>(f =>
            {
                Assert.Equal(new[] { "患者信息", "入院登记", "出院登记", "费用明细" }, f.tcAudit.TabPages.Cast<TabPage>().Select(t => t.Text));
                f.tcAudit.SelectedTab = f.tpDischargeRegistration;
                DischargeRegistration discharge = (DischargeRegistration)f.tpDischargeRegistration.Controls[0];
                discharge.chkPersonAccountUsed.CheckState = CheckState.Unchecked;
                CloseMessage();
                discharge.btnSave.PerformClick();
                f.auditStatus = 1;
                f.memo = memo;
                f.btnConfirm.PerformClick();
            });
            return JObject.Parse(new DischargeAuditService().Audit(req));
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
            foreach (string[] c in new[] { new[] { "03", "H44030300001" }, new[] { "03", "H44030305189" }, new[] { "04", "" }, new[] { "02", "" } })
            {
                CardReaderTests.PutCard(Zhangsan);
                Start("GetPatientInfo", c[0], 0, hospitalNO: c[1]);
                JObject jo = JObject.Parse(new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
                Assert.Equal("张三", (string)jo["output"]["baseinfo"]["psn_name"]);
                Assert.Equal("310", (string)jo["selectedInsuInfo"]["insutype"]);
            }
            CardReaderTests.PutCard(null);
            Start("GetPatientInfo", "03", 0);
            Assert.Contains("读社保卡", new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
        }

        [Fact]
        public void OPRegAndOPSettlSettleTheVisit()
        {
            CardReaderTests.PutCard(Lisi);
            JObject req = Start("OPReg", "03", 2001);
            JObject reply = Ok(new OPRegService().Charge("OPReg", req));
            Assert.Equal("结算成功", (string)reply["errorMessage"]);
            Assert.Equal("S", (string)reply["result"]["hisInsuInfo"]["status"]);

            string ini = Path.Combine(Path.GetTempPath(), "dordavik-kiosk-ini");
            Directory.CreateDirectory(ini);
            File.WriteAllText(Path.Combine(ini, "INSUConfigure.ini"), File.ReadAllText(Path.Combine(HostServerFixture.Bin, "INSUConfigure.ini")).Replace("isOpenAnalysis=0", "isOpenAnalysis=1"));
            CardReaderTests.PutCard(Zhangsan);
            req = Start("OPSettl", "03", 2002, iniFolder: ini);
            Assert.True(Global.curEvt.ext.isOpenAnalysis);
            int warnings = 0;
            Screens.When<PreAndInProcessAnalysisForm>(f =>
            {
                warnings++;
                Screens.When<PreAndInProcessAnalysisForm>(g => { warnings++; g.DialogResult = DialogResult.OK; });
                f.DialogResult = DialogResult.OK;
            });
            Assert.Contains("结算成功", Ok(new OPSettlementService().Charge("OPSettl", req)).ToString());
            Assert.Equal(2, warnings);
        }

        [Fact]
        public void IPInRegAndIPInRegCancel()
        {
            string mdtrtID = Admit();
            JObject req = Start("IPInRegCancel", "03", 1001, new JObject { { "psn_no", Global.pat.psn_no }, { "mdtrt_id", mdtrtID }, { "psn_name", "张三" }, { "insuplc_admdvs", "440300" } });
            Assert.Contains("取消医保登记成功", Ok(new IPAdmRegService().CancelRegister("Kiosk", req)).ToString());

            CardReaderTests.PutCard(Lisi);
            req = Start("IPInReg", "03", 1001);
            Assert.Contains("校验HIS与医保姓名是否一致", new IPAdmRegService().Register("Kiosk-IPInReg", req));
        }

        [Fact]
        public void DischargeAuditStoresTheDecision()
        {
            Admit();
            JObject jo = Audit("准予出院结算");
            Assert.Equal(1, (int)jo["auditStatus"]);
            Assert.Equal("准予出院结算", (string)jo["memo"]);
            Assert.Equal(0, new MIIrisServices().queryDischargeAuditInfo(out string stored));
            JObject audit = (JObject)JObject.Parse(stored)["result"];
            Assert.Equal("1", (string)audit["AuditInfo"]["AuditStatus"]);
            Assert.Equal("0", (string)audit["DisReg"].First(d => (string)d["DetailCode"] == "acct_used_flag")["Value"]);
        }

        [Fact]
        public void IPSettlAfterTheAudit()
        {
            string mdtrtID = Admit();
            string psnNo = Global.pat.psn_no;
            JObject insuAdmObj = new JObject { { "psn_no", psnNo }, { "mdtrt_id", mdtrtID }, { "psn_name", "张三" }, { "insuplc_admdvs", "440300" }, { "inDays", "5" }, { "disDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
            JObject req = Start("IPSettl", "03", 1001, insuAdmObj);
            Assert.Contains("未进行出院审核", new IPSettlementService().Charge(req));

            Audit("同意");
            req = Start("IPSettl", "03", 1001, insuAdmObj);
            JObject reply = Ok(new IPSettlementService().Charge(req));
            Assert.Equal("结算成功", (string)reply["errorMessage"]);
            Assert.Equal("S", (string)reply["result"]["hisInsuInfo"]["status"]);
        }
    }
}
