/*
 * Runs the kiosk self-service jobs against the shared HostServer fixture: ProcessManager's
 * chaining rules using in-test steps, the card readers behind PatientService.GetPatientInfo, the
 * card and insurance screens, the outpatient registration defaults and the discharge audit screen.
 * Start builds the request a kiosk sends and fills Global.pat and Global.curEvt, so each test
 * calls it before running any process. Screens are answered by handlers queued with Screens.When
 * or Screens.Close before the code that opens them runs. Card contents are fed in through
 * CardReaderTests.PutCard. State lives in static Global fields, and the xUnit collection runs
 * these tests one at a time.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Business.Core;
using DordaVik.Business.Core.Forms;
using DordaVik.Business.Core.Forms.DischargeAudit;
using DordaVik.Business.Core.SelfServiceMachine.Process.OutPat;
using DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard;
using DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using PTControl;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// ProcessManager's rules and the kiosk card readers, steps and screens that the jobs through InsuBusiness (HostTests) do not
    /// reach.
    /// </summary>
    [Collection("HostServer")]
    public class KioskTests
    {
        // what is on the card: the social-security card serial is the one the center has on file
        private readonly HostServerFixture fx;

        /// <summary>
        /// xUnit builds a new instance for every test, so fx.Use() runs before each one.
        /// </summary>
        public KioskTests(HostServerFixture fx)
        {
            this.fx = fx;
            fx.Use();
        }

        /// <summary>The start of InsuBusiness.SelfServiceMachine: GetSelfServiceMachineInfo, then init (environment, sign-in).</summary>
        private JObject Start(string businessType, string cardType, int admID, string hospitalNO = "H44030300001")
        {
            // One session entry and one params entry, as a kiosk call carries them; CenterURL
            // points center calls at the fixture's /center path.
            JObject req = new JObject
            {
                { "businessType", businessType }, { "operationType", "Kiosk" },
                { "session", new JArray(new JObject { { "hospID", "1" }, { "userCode", "K01" }, { "userName", "自助机" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", hospitalNO }, { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(new JObject { { "admID", admID.ToString() }, { "cardType", cardType }, { "recordID", "" }, { "billID", "" } }) },
            };
            HisMainBusiness hBus = new HisMainBusiness();
            // Global.pat is filled from the request before the environment is initialised, so the
            // patient record exists when init runs.
            hBus.GetSelfServiceMachineInfo(businessType, req, out Global.pat);
            Global.curEvt.path = HostServerFixture.Bin;
            // The event path is set to the fixture's bin folder ahead of initEnvironment, whose
            // return code must be 0.
            Assert.Equal(0, hBus.initEnvironment(req.ToString(), out _));
            // The fixture is applied again after initialisation, so its settings hold over
            // whatever init changed.
            fx.Use();
            // Sign-in runs only when isSigned reports none; signno is static through
            // Global.curEvt, so later tests reuse the sign-in of an earlier one.
            if (!new MIIrisServices().isSigned(ref Global.curEvt.signno))
                Assert.Equal(0, new SignInProcess().Process(new JObject()).Code);
            return req;
        }

        /// <summary>
        /// A process that runs a given delegate and records the input it was handed. Input stays
        /// null when ProcessManager never reaches the step, which is how a stopped chain is
        /// detected.
        /// </summary>
        private class Step : AbstractProcess
        {
            private readonly Func<JObject, CallResult> run;
            public JObject Input;
            /// <summary>
            /// merge sets MergeOrginal, asking ProcessManager to add the chain's first input to
            /// this step's input under orginalInput.
            /// </summary>
            public Step(Func<JObject, CallResult> run, bool merge = false) { this.run = run; MergeOrginal = merge; }
            public override CallResult Process(JObject input) { Input = input; return run(input); }
        }

        [Fact]
        public void ProcessManagerPassesOnStopsAtFailureAndMergesOriginal()
        {
            JObject original = new JObject { { "params", "p" } };
            Step merged = new Step(i => new CallResult(0, "", "{\"b\":2}"), true);
            // The first step's {"a":1} survives the second step's empty reply and reaches the
            // merged step, so an empty reply does not replace the one before it; Run returns the
            // last step's reply.
            string reply = new ProcessManager().Add(new Step(i => new CallResult(0, "", "{\"a\":1}"))).Add(new Step(i => new CallResult(0, "", ""))).Add(merged).Run(original);
            Assert.Equal("1", (string)merged.Input["a"]);
            Assert.Equal("p", (string)merged.Input["orginalInput"]["params"]);
            Assert.Equal("{\"b\":2}", reply);

            Step never = new Step(i => new CallResult(0, "", "{}"));
            // A code of -1 ends the run with its message, and the following step is never called.
            reply = new ProcessManager().Add(new Step(i => new CallResult(-1, "", "卡无效"))).Add(never).Run(null);
            Assert.Null(never.Input);
            Assert.Contains("卡无效", reply);
            // An exception thrown by a step comes back as its message in the reply instead of
            // escaping Run.
            Assert.Contains("异常", new ProcessManager().Add(new Step(i => throw new Exception("异常"))).Run(null));
        }

        [Fact]
        public void GetPatientInfoReadsEachCard()
        {
            // The same card must give the same person and insurance type under each card type; the
            // first pair also starts with a different HospitalNO.
            foreach (string[] c in new[] { new[] { "03", "H44030305189" }, new[] { "04", "" }, new[] { "02", "" } })
            {
                CardReaderTests.PutCard(CardReaderTests.Card);
                Start("GetPatientInfo", c[0], 0, hospitalNO: c[1]);
                JObject jo = JObject.Parse(new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
                Assert.Equal("张三", (string)jo["output"]["baseinfo"]["psn_name"]);
                Assert.Equal("310", (string)jo["selectedInsuInfo"]["insutype"]);
            }
            // With no card in the reader, the reply carries the card-read prompt instead of
            // patient data.
            CardReaderTests.PutCard(null);
            Start("GetPatientInfo", "03", 0);
            Assert.Contains("读社保卡", new Business.Core.SelfServiceMachine.PatientService().GetPatientInfo());
        }

        /// <summary>
        /// An ID card read after another patient's card asks the center for the ID card's person alone; a center
        /// record without an identity list gives an empty identity selection.
        /// </summary>
        [Fact]
        public void CardStepsKeepToThePatientRead()
        {
            // The reader holds only an ID number, and it differs from the patient placed in
            // Global.pat below.
            CardReaderTests.PutCard("certno=440301198505052345\n");
            Start("GetPatientInfo", "02", 0);
            // Global.pat is filled as if another patient's card had already been read.
            Global.pat.name = "张三";
            Global.pat.certNO = "440301199001011234";
            Global.pat.card.NO = "A01234567";
            Screens.When<ChooseCard>(f => { f.cardType = "02"; f.DialogResult = DialogResult.OK; });
            JObject jo = JObject.Parse(new ProcessManager().Add(new Business.Core.Process.ReadCardProcess()).Run(null));
            Assert.Equal("李四", (string)jo["output"]?["baseinfo"]["psn_name"]);
            // The number read from the card becomes mdtrtcertNO, not the certNO of the earlier
            // patient.
            Assert.Equal("440301198505052345", Global.pat.mdtrtcertNO);

            // Only baseinfo and insuinfo are passed on, so ShowPatInfo receives no identity list.
            JObject output = new JObject { { "baseinfo", jo["output"]["baseinfo"] }, { "insuinfo", jo["output"]["insuinfo"] } };
            // Closing PatientInsuInfo with OK keeps its default pick, which the assertion below
            // expects to be the first insuinfo row.
            Screens.Close<PatientInsuInfo>(DialogResult.OK);
            jo = JObject.Parse(new ProcessManager().Add(new ShowPatInfo()).Run(new JObject { { "output", output } }));
            Assert.Equal((string)output["insuinfo"][0]["insutype"], (string)jo["selectedInsuInfo"]?["insutype"]);
            Assert.Empty(jo["selectedIdInfo"]);
        }

        [Fact]
        public void OutpatientSettlementTakesTheDefaultMedicalType()
        {
            Start("OPReg", "03", 2001);
            // medType is emptied so that OrganizePatientRegistrationInfo must supply a default,
            // and both the visit and the settlement must carry that default.
            Global.pat.medType = "";
            JObject jo = JObject.Parse(new ProcessManager().Add(new OrganizePatientRegistrationInfo()).Run(new JObject()));
            Assert.Equal("11", (string)jo["mdtrtinfo"]["med_type"]);
            Assert.Equal("11", (string)jo["settlement"]["med_type"]);
        }

        /// <summary>The audit screen: disease and operation typed, chosen and saved on the discharge tab show again when it opens next.</summary>
        [Fact]
        public void DischargeAuditShowsTheSavedDiseaseAndOperation()
        {
            CardReaderTests.PutCard(CardReaderTests.Card);
            // Inpatient visit 1701 is registered first so the audit screen has a visit to work on.
            Assert.Contains("登记成功", new IPAdmRegService().Register("Kiosk", Start("IPInReg", "03", 1701)));
            string[] shown = null;
            // The audit runs twice: the first pass fills and saves the discharge tab, and the
            // second pass only reads what the tab shows when it opens.
            foreach (bool first in new[] { true, false })
            {
                Screens.When<AuditForm>(f =>
                {
                    // The discharge tab holds the DischargeRegistration control as its first
                    // child.
                    DischargeRegistration d = (DischargeRegistration)f.tpDischargeRegistration.Controls[0];
                    if (first)
                    {
                        f.tcAudit.SelectedTab = f.tpDischargeRegistration;
                        foreach (Tuple<DBLookupCombox, string> c in new[] { Tuple.Create(d.dblkcbxDisease, "J18"), Tuple.Create(d.dblkcbxOperation, "33") })
                        {
                            c.Item1.TextBox.Text = c.Item2;
                            // Typing fills the lookup's grid; the private Choose method is then
                            // invoked with the first row, as a user pick would be.
                            typeof(DBLookupCombox).GetMethod("Choose", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c.Item1, new object[] { c.Item1.DataGridView.Rows[0] });
                        }
                        // Queued before the click so that the message box raised by the save over
                        // AuditForm is answered with OK.
                        Screens.OkOnBoxOver<AuditForm>();
                        d.btnSave.PerformClick();
                    }
                    else
                        shown = new[] { d.diseCodg, d.diseName, d.dblkcbxDisease.Text, d.oprn_oprt_code, d.oprn_oprt_name };
                    // Cancel closes the screen in both passes; in the first pass the save has
                    // already been done.
                    f.DialogResult = DialogResult.Cancel;
                });
                new DischargeAuditService().Audit(Start("DischargeAudit", "", 1701));
            }
            // Typing J18 and 33 gives the full code and name from the first lookup rows, and the
            // disease box shows the name rather than the code.
            Assert.Equal(new[] { "J18.9", "肺炎（按病种）", "肺炎（按病种）", "33.2401", "支气管镜检查" }, shown);
        }
    }
}
