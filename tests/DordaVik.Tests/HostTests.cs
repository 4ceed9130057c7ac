/*
 * Calls every public InsuBusiness method the way the hospital system does, with request files that
 * Req rewrites to reach the fixture's server. The constructor copies INSUConfigure.ini from the
 * bin folder with its URL replaced and writes it into a temp folder named by port. That folder
 * becomes both Global.curEvt.path and the current directory. Card, Audit, OnItsThread and Screens
 * calls set up the answers to screens before a job runs, and Reply and Message assert the
 * errorCode. Tests carry the mdtrt_id of a registration to later requests through
 * Global.pat.mdtrtID, so the order of calls inside a test matters.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DordaVik.Business.Core.Forms;
using DordaVik.Business.Core.Forms.DischargeAudit;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Every job as the hospital system calls it: new InsuBusiness(), one public method, the JSON of
    /// example/requests/JOB.json with CenterURL and INSUConfigure.ini (beside Global.curEvt.path) pointed at
    /// the fixture's server; screens answered from the test, cards put in the reader.
    /// </summary>
    [Collection("HostServer")]
    public class HostTests : IDisposable
    {
        /// <summary>
        /// Request files sit one level above bin: bin/../example/requests/JOB.json.
        /// </summary>
        private static readonly string Requests = Path.Combine(HostServerFixture.Bin, "..", "example", "requests");
        // the social-security card serials are the ones the center has on file
        private const string Lisi = "area=440300\ncertno=440301198505052345\ncardno=B12345678\nsn=440300D156000005B12345678\nname=李四\nidtype=01\nectoken=EC0002\ninsuorg=440300\n";
        private readonly HostServerFixture fx;
        private readonly InsuBusiness insu;
        private readonly string folder, ini, cwd = Environment.CurrentDirectory;

        public HostTests(HostServerFixture fx)
        {
            this.fx = fx;
            // The folder name carries the server's port, so runs against different fixture ports
            // use different folders.
            folder = Path.Combine(Path.GetTempPath(), "dordavik-host" + new Uri(fx.Url).Port);
            Directory.CreateDirectory(folder);
            ini = File.ReadAllText(Path.Combine(HostServerFixture.Bin, "INSUConfigure.ini")).Replace("http://127.0.0.1:8090", fx.Url);
            // Every test starts with isOpenAnalysis=0 written to the folder's ini; Analysis(true)
            // switches it on.
            Analysis(false);
            Global.businessType = "";
            insu = new InsuBusiness();
            Global.curEvt.path = folder;
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            // The current directory is process-wide, so it is restored along with the business
            // type before the next test.
            Environment.CurrentDirectory = cwd;
            Global.businessType = "";
            fx.Use();
        }

        private void Analysis(bool on)
        {
            // Only the text isOpenAnalysis=0 is replaced. An ini without it is written unchanged,
            // whichever value is asked for.
            File.WriteAllText(Path.Combine(folder, "INSUConfigure.ini"), ini.Replace("isOpenAnalysis=0", "isOpenAnalysis=" + (on ? 1 : 0)));
        }

        /// <summary>The request file of a job, its center URL at the fixture's server, the given values set where the file has their keys.</summary>
        private string Req(string job, object values = null)
        {
            // The job name picks the file, for example Req("Z2") reads Z2.json.
            JObject r = JObject.Parse(File.ReadAllText(Path.Combine(Requests, job + ".json")));
            JObject inf = (JObject)r["interfaceinfo"];
            // Whichever URL key the file uses gets fx.Url + "/center". When neither key exists,
            // centerURL is added.
            inf[inf["CenterURL"] != null ? "CenterURL" : "centerURL"] = fx.Url + "/center";
            // A value replaces a key in params[0] and in insuAdmObj only where that key already
            // exists; nothing new is added. For example, new { mdtrt_id = x } changes mdtrt_id in
            // whichever of the two objects has it.
            if (values != null)
                foreach (JProperty p in JObject.FromObject(values).Properties())
                    foreach (JToken o in new[] { r["params"][0], r["insuAdmObj"] })
                        if (o?[p.Name] != null) o[p.Name] = p.Value;
            return r.ToString();
        }

        private static JObject Reply(string reply, int code = 0)
        {
            JObject jo = JObject.Parse(reply);
            // The whole reply is the assertion message, so a wrong errorCode shows what came back.
            Assert.True((int)jo["errorCode"] == code, reply);
            return jo;
        }

        private static string Message(string reply, int code = 0)
        {
            return (string)Reply(reply, code)["errorMessage"];
        }

        /// <summary>The card screen: the ID number typed in; the insurance row of type insutype chosen.</summary>
        private static void Card(string certno, string insutype)
        {
            // The ID card type 02 is chosen with the number typed into tbID. On the insurance
            // list, the first row whose insutype cell matches is made current, and First throws if
            // no row matches.
            Screens.When<ChooseCard>(f => { f.cardType = "02"; f.tbID.Text = certno; f.DialogResult = DialogResult.OK; });
            Screens.When<PatientInsuInfo>(f =>
            {
                f.dgvInsuInfo.CurrentCell = f.dgvInsuInfo.Rows.Cast<DataGridViewRow>().First(r => r.Cells["insutype"].Value.ToString() == insutype).Cells[0];
                f.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Closes a screen that AgentFun opens on a thread of its own (the calling thread waits in Join).</summary>
        private static void OnItsThread<T>() where T : Form
        {
            new Thread(() =>
            {
                // Polls every 100 ms for at most 300 tries, about 30 s. If the form never appears
                // the thread ends without closing anything.
                for (int i = 0; i < 300; i++, Thread.Sleep(100))
                {
                    T f = null;
                    // OpenForms is read from a thread that does not own the forms, so enumerating
                    // it can throw InvalidOperationException while forms open or close. That try
                    // is then skipped.
                    try { f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible); } catch (InvalidOperationException) { }
                    if (f == null) continue;
                    // BeginInvoke runs Close on the thread that owns the form, not on this polling
                    // thread.
                    f.BeginInvoke(new Action(f.Close));
                    return;
                }
            }) { IsBackground = true }.Start();
        }

        [Fact]
        public void Init()
        {
            Reply(insu.Init(Req("Init")));
        }

        [Fact]
        public void GetPatientInfoM1TypedIdZ1Card()
        {
            // For M1 with a typed ID, the reply must carry the chosen insurance row of type 390
            // and the identity type 2201.
            Card("440301198505052345", "390");
            JObject m1 = JObject.Parse(insu.GetPatientInfo(Req("M1")));
            Assert.Equal("李四", (string)m1["output"]["baseinfo"]["psn_name"]);
            Assert.Equal("390", (string)m1["selectedInsuInfo"]["insutype"]);
            Assert.Equal("2201", (string)m1["selectedIdInfo"]["psn_idet_type"]);

            // Z1 reads the social-security card (card type 03) from the file put just before.
            CardReaderTests.PutCard(CardReaderTests.Card);
            Screens.When<ChooseCard>(f => { f.cardType = "03"; f.DialogResult = DialogResult.OK; });
            Screens.Close<PatientInsuInfo>(DialogResult.OK);
            JObject z1 = JObject.Parse(insu.GetPatientInfo(Req("Z1")));
            Assert.Equal("44030000000001", (string)z1["output"]["baseinfo"]["psn_no"]);
            Assert.Equal("03", (string)z1["selectedInsuInfo"]["mdtrt_cert_type"]);

            // face authentication: the check carries the auth's outBizNo, a random number (several reads)
            CardReaderTests.PutCard(Lisi);
            // Eight reads, so the random outBizNo is tried several times. Every reply must contain
            // the name on the Lisi card.
            for (int i = 0; i < 8; i++)
            {
                Screens.When<ChooseCard>(f => { f.cardType = "05"; f.DialogResult = DialogResult.OK; });
                Screens.Close<PatientInsuInfo>(DialogResult.OK);
                string face = insu.GetPatientInfo(Req("M1"));
                Assert.True(face.Contains("李四"), face);
            }
        }

        [Fact]
        public void InpatientZ2Z3Z4Z6CZ5PrintZ5CZ3CZ2C()
        {
            // A fee upload before any registration is refused with -1 and a message that mentions
            // registration.
            Assert.Contains("登记", Message(insu.FeeUpload(Req("Z3")), -1));
            Screens.When<InpatientRegistration>(f => { f.med_type = "21"; f.DialogResult = DialogResult.OK; });
            Assert.Equal("登记成功", Message(insu.Register(Req("Z2"))));
            // mdtrt_id is taken from Global.pat after Z2. Req writes it into each of the later
            // requests.
            var adm = new { mdtrt_id = Global.pat.mdtrtID };
            // Z6C before any discharge has been registered is refused with -1.
            Assert.Contains("未办理出院", Message(insu.Register(Req("Z6C", adm)), -1));
            Reply(insu.FeeUpload(Req("Z3", adm)));

            // rejecting the shown split cancels the discharge just registered
            Screens.Close<InpatientRegistration>(DialogResult.OK);
            Screens.Close<SettlementForm>(DialogResult.Cancel);
            // The settlement screen is answered with Cancel, so this Z4 must return -1. The next
            // Z4 gets OK on both screens and succeeds.
            Reply(insu.Settlement(Req("Z4", adm)), -1);
            Screens.Close<InpatientRegistration>(DialogResult.OK);
            Screens.Close<SettlementForm>(DialogResult.OK);
            Assert.Equal("预结算成功", Message(insu.Settlement(Req("Z4", adm))));
            // Z4C is refused with -100. Z6C then succeeds, because a discharge now exists.
            Assert.Contains("不支持预结算取消", Message(insu.Settlement(Req("Z4C", adm)), -100));
            Reply(insu.Register(Req("Z6C", adm)));

            Screens.Close<InpatientRegistration>(DialogResult.OK);
            Screens.Close<SettlementForm>(DialogResult.OK);
            // Z5 gets the same two screen answers as Z4. Its setlinfo is kept for the amount
            // checks, the print file name and Z5C.
            JObject setl = (JObject)Reply(insu.Settlement(Req("Z5", adm)))["result"]["output"]["setlinfo"];
            // HIS 1001: bed 5×45 in the center catalogue, fund 70% of it; drug and X-ray self-paid
            Assert.Equal(342m, (decimal)setl["medfee_sumamt"]);
            // 5 × 45 = 225 for the bed, and 225 × 0.7 = 157.5 from the fund. The other 117 of the
            // 342 total is the self-paid drug and X-ray.
            Assert.Equal(157.5m, (decimal)setl["fund_pay_sumamt"]);
            Reply(insu.AgentFun(Req("Print")));
            // The bill image is written under Print in the current directory, which is the test's
            // folder, and is named by setl_id.
            Assert.True(File.Exists(Path.Combine("Print", "结算单_" + setl["setl_id"] + ".png")));
            // a visit without settlement: the print screen opens for a search
            Screens.Close<SettlementBillPrint>(DialogResult.Cancel);
            Reply(insu.AgentFun(Req("Print", new { admID = "1002" })));

            // The cancels run in reverse order: settlement, then fees, then registration. A second
            // Z2C finds nothing left to cancel.
            Reply(insu.Settlement(Req("Z5C", new { adm.mdtrt_id, setl_id = (string)setl["setl_id"] })));
            Reply(insu.FeeUpload(Req("Z3C", adm)));
            Reply(insu.Register(Req("Z2C", adm)));
            Assert.Contains("不存在或已撤销", Message(insu.Register(Req("Z2C", adm)), -1));
        }

        [Fact]
        public void OutpatientM5AndM5C()
        {
            // The outpatient visit uses the holder of CardReaderTests.Card with insurance type
            // 310, and diagnosis J02.900 is given on the registration screen.
            Card("440301199001011234", "310");
            Screens.When<OutpatientRegistration>(f => { f.diseCodg = "J02.900"; f.diseName = "急性咽炎"; f.DialogResult = DialogResult.OK; });
            Screens.Close<SettlementForm>(DialogResult.OK);
            // m5 is the whole result, and setl is its setlinfo.
            JObject m5 = (JObject)Reply(insu.Settlement(Req("M5")))["result"], setl = (JObject)m5["output"]["setlinfo"];
            Assert.Equal(28.5m, (decimal)setl["medfee_sumamt"]);
            Assert.Equal("B2701", (string)m5["hisInsuInfo"]["billID"]);
            Assert.Equal("取消结算成功", Message(insu.Settlement(Req("M5C", new { mdtrt_id = (string)setl["mdtrt_id"], setl_id = (string)setl["setl_id"] }))));
            // An unknown setl_id, 99999, is refused with -1 and a message naming it.
            Assert.Contains("结算信息[99999]不存在", Message(insu.Settlement(Req("M5C", new { mdtrt_id = (string)setl["mdtrt_id"], setl_id = "99999" })), -1));
        }

        /// <summary>M6, M6C and M6Confirm switch the current folder to "D:\HttpServerAPI\bin" (relative here): each starts from the test's folder.</summary>
        private string Mobile(Func<string, string> method, string job, object values = null)
        {
            // The job moves the current directory, so every call starts again from folder.
            Environment.CurrentDirectory = folder;
            // Created before the call, so the folder the job switches to exists.
            Directory.CreateDirectory("D:\\HttpServerAPI\\bin");
            return method(Req(job, values));
        }

        [Fact]
        public void MobilePayM6M6QM6ConfirmM6C()
        {
            // The new order has ordStas 6 and a fee total of 47. M6Q finds it still at 6,
            // M6Confirm confirms it, and M6C refunds the full 47, so a second M6C is refused with
            // -1.
            JObject ord = (JObject)Reply(Mobile(insu.Settlement, "M6"))["result"];
            Assert.Equal("6", (string)ord["ordStas"]);
            Assert.Equal(47m, (decimal)ord["feeSumamt"]);
            var pay = new { payOrdId = (string)ord["payOrdId"] };
            Assert.Equal("6", (string)Reply(Mobile(insu.Settlement, "M6Q", pay))["result"]["ordStas"]);
            Assert.Equal("确费成功", Message(Mobile(insu.Settlement, "M6Confirm", pay)));
            Assert.Equal(47m, (decimal)Reply(Mobile(insu.Settlement, "M6C", pay))["result"]["refdAmt"]);
            Assert.Contains("已全部退款", Message(Mobile(insu.Settlement, "M6C", pay), -1));
        }

        [Fact]
        public void AgentFunScreens()
        {
            // Every screen job returns "" once its screen is answered with OK. The exception
            // screen answered with Cancel returns -100 instead.
            Screens.Close<BasicData>(DialogResult.OK);
            Assert.Equal("", insu.AgentFun(Req("BasicData")));
            Screens.Close<HandleException>(DialogResult.Cancel);
            Assert.Contains("已退出异常处理界面", Message(insu.AgentFun(Req("Exception")), -100));
            Screens.Close<Clearing>(DialogResult.OK);
            Assert.Equal("", insu.AgentFun(Req("CheckAndClearing")));
            Screens.Close<MedInsuQuery>(DialogResult.OK);
            Assert.Equal("", insu.AgentFun(Req("MedInsuQuery")));
            Screens.Close<ToRecordChoose>(DialogResult.OK);
            Assert.Equal("", insu.AgentFun(Req("HospitalRegister")));
            foreach (string job in new[] { "Log", "RecordUpload" })
            {
                // Log and RecordUpload are answered through the base Form type.
                Screens.Close<Form>(DialogResult.OK);
                Assert.Equal("", insu.AgentFun(Req(job)));
            }
            // These three jobs open their screens on a thread of their own and wait for it, so the
            // closing thread is started before each blocking call.
            OnItsThread<PrescriptionCirculation>();
            Assert.Equal("", insu.AgentFun(Req("PrescribeCirculation")));
            OnItsThread<ToPutOnRecordForm>();
            Assert.Equal("", insu.AgentFun(Req("ToPutOnRecord")));
            OnItsThread<CenterQuery>();
            Assert.Equal("", insu.AgentFun(Req("CenterQuery")));
        }

        [Fact]
        public void AgentFunDualChannelRecordAddsListsAndCancels()
        {
            string listed = "", left = "";
            // The handler saves one record, lists the serials in dgvRecord, cancels the first row
            // and counts the rows left. The finally block sets OK, so the screen closes even if a
            // step throws. The collected strings are checked after AgentFun returns.
            Screens.When<DualChannelRecordForm>(f =>
            {
                try
                {
                    f.tbPsnNo.Text = "44030000000001";
                    f.tbDclaDetlSn.Text = "SCD0001";
                    f.tbInsutype.Text = "310";
                    f.btnSave.PerformClick();
                    listed = string.Join(",", f.dgvRecord.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["trt_dcla_detl_sn"].Value));
                    f.dgvRecord.CurrentCell = f.dgvRecord.Rows[0].Cells[0];
                    f.btnCancelRecord.PerformClick();
                    left = f.dgvRecord.Rows.Count.ToString();
                }
                finally { f.DialogResult = DialogResult.OK; }
            });
            Assert.Equal("", insu.AgentFun(Req("DualChannelRecord")));
            // Exactly the one saved serial must be listed, and no rows may be left after its
            // cancel.
            Assert.Equal("SCD0001 0", listed + " " + left);
        }

        [Fact]
        public void AgentFunPreAndInProcessAnalysisAndHistoryPrescriptionQuery()
        {
            // With analysis on, the job must show its screen, and the first finding's rule_id must
            // be R0003.
            Analysis(true);
            string finding = "";
            Screens.When<PreAndInProcessAnalysisForm>(f => { finding = ((System.Data.DataTable)f.dgvResult.DataSource).Rows[0]["rule_id"].ToString(); f.DialogResult = DialogResult.OK; });
            Reply(insu.AgentFun(Req("PreAndInProcessAnalysis")));
            Assert.Equal("R0003", finding);
            Assert.NotEmpty(Reply(insu.AgentFun(Req("HistoryPrescriptionQuery")))["result"]["output"]["feedetail"]);
        }

        [Fact]
        public void PlatformDirectConnectPassesFunNO()
        {
            // Both requests go through PlatformDirectConnect and must return base info for
            // different persons.
            Assert.Equal("张三", (string)Reply(insu.PlatformDirectConnect(Req("PlatformDirectConnect")))["result"]["output"]["baseinfo"]["psn_name"]);
            Assert.Equal("李四", (string)Reply(insu.PlatformDirectConnect(Req("P1")))["result"]["output"]["baseinfo"]["psn_name"]);
            // the platform's own interface form holds for the P1 request only
            Reply(insu.Init(Req("Init")));
        }

        [Fact]
        public void SelfServiceGetPatientInfoOPRegOPSettl()
        {
            CardReaderTests.PutCard(CardReaderTests.Card);
            Assert.Equal("张三", (string)JObject.Parse(insu.SelfServiceMachine(Req("SS_GetPatientInfo")))["output"]["baseinfo"]["psn_name"]);
            CardReaderTests.PutCard(Lisi);
            // Registration by card must return status S in hisInsuInfo.
            Assert.Equal("S", (string)Reply(insu.SelfServiceMachine(Req("SS_OPReg")))["result"]["hisInsuInfo"]["status"]);

            Analysis(true);
            CardReaderTests.PutCard(CardReaderTests.Card);
            int warnings = 0;
            // The handler for the first analysis screen sets up the answer for a second one.
            // Settlement must therefore open exactly two, and both are counted.
            Screens.When<PreAndInProcessAnalysisForm>(f =>
            {
                warnings++;
                Screens.When<PreAndInProcessAnalysisForm>(g => { warnings++; g.DialogResult = DialogResult.OK; });
                f.DialogResult = DialogResult.OK;
            });
            Assert.Equal("结算成功", Message(insu.SelfServiceMachine(Req("SS_OPSettl"))));
            Assert.Equal(2, warnings);
        }

        /// <summary>The audit screen: no personal account on the discharge tab, save, fees uploaded, pass, confirm.</summary>
        private static void Audit(string memo)
        {
            // The handler takes the audit steps in order: discharge tab, then save, then fee
            // upload, then confirm.
            Screens.When<AuditForm>(f =>
            {
                f.tcAudit.SelectedTab = f.tpDischargeRegistration;
                DischargeRegistration discharge = (DischargeRegistration)f.tpDischargeRegistration.Controls[0];
                discharge.chkPersonAccountUsed.CheckState = CheckState.Unchecked;
                // OkOnBoxOver is set up before each button click that shows a box over the audit
                // form.
                Screens.OkOnBoxOver<AuditForm>();
                discharge.btnSave.PerformClick();
                f.tcAudit.SelectedTab = f.tpFeeDetail;
                Screens.OkOnBoxOver<AuditForm>();
                ((FeeDetail)f.tpFeeDetail.Controls[0]).btnUploadFee.PerformClick();
                // auditStatus and memo are set on the form before Confirm. SS_DischargeAudit must
                // return auditStatus 1.
                f.auditStatus = 1;
                f.memo = memo;
                f.btnConfirm.PerformClick();
            });
        }

        [Fact]
        public void SelfServiceIPInRegIPInRegCancelDischargeAuditIPSettl()
        {
            CardReaderTests.PutCard(Lisi);
            // With the Lisi card, SS_IPInReg is refused with the name-check message. The default
            // card then registers.
            Assert.Contains("校验HIS与医保姓名是否一致", insu.SelfServiceMachine(Req("SS_IPInReg")));
            CardReaderTests.PutCard(CardReaderTests.Card);
            Assert.Equal("登记成功", Message(insu.SelfServiceMachine(Req("SS_IPInReg"))));
            var adm = new { mdtrt_id = Global.pat.mdtrtID };
            // Settlement before the discharge audit is refused. The registration is then cancelled
            // and made again, so the audit runs on a new stay.
            Assert.Contains("未进行出院审核", insu.SelfServiceMachine(Req("SS_IPSettl", adm)));
            Assert.Contains("取消医保登记成功", Message(insu.SelfServiceMachine(Req("SS_IPInRegCancel", adm))));

            Assert.Equal("登记成功", Message(insu.SelfServiceMachine(Req("SS_IPInReg"))));
            // A new object is needed, because the second registration put a new mdtrt_id into
            // Global.pat.
            adm = new { mdtrt_id = Global.pat.mdtrtID };
            Audit("同意");
            JObject audit = JObject.Parse(insu.SelfServiceMachine(Req("SS_DischargeAudit", adm)));
            Assert.Equal(1, (int)audit["auditStatus"]);
            // the center holds the fees uploaded from the audit screen: 床位费 135 and 胸部X线摄影 80
            JObject pre = new InvokeHelper().invokeCenterService(TradeEnum.InpatientPreSettlement, new JObject { { "data", JObject.FromObject(adm) } });
            // The direct presettlement must see 135 + 80 = 215.
            Assert.Equal(215m, (decimal?)pre.SelectToken("output.setlinfo.medfee_sumamt"));
            Assert.Equal("S", (string)Reply(insu.SelfServiceMachine(Req("SS_IPSettl", adm)))["result"]["hisInsuInfo"]["status"]);
        }

        [Fact]
        public void UnknownBusinessType()
        {
            // The Unknown request carries business code X9, which matches no job. The five methods
            // return -1 with the wrong-code message, and GetPatientInfo returns "". Register
            // returns "" when M2, M2C, Z0 or Z6 is put in place of X9.
            string req = Req("Unknown");
            foreach (Func<string, string> method in new Func<string, string>[] { insu.Register, insu.FeeUpload, insu.Settlement, insu.AgentFun, insu.SelfServiceMachine })
                Assert.Contains("传入的业务编码不对！", Message(method(req), -1));
            Assert.Equal("", insu.GetPatientInfo(req));
            foreach (string code in new[] { "M2", "M2C", "Z0", "Z6" })
                Assert.Equal("", insu.Register(req.Replace("\"X9\"", "\"" + code + "\"")));
        }
    }
}
