using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    public class ProcessRuleTests
    {
        class Probe : AbstractProcess
        {
            public CallResult Ok(string data) { outParam = data; return Success(); }
            public CallResult Failed(int code, string detail) { outParam = detail; return Error(code, "上传费用"); }
            public CallResult Thrown(string title, string msg) { return Exception(title, msg); }
        }

        [Fact]
        public void SuccessPassesOutParamAndErrorsCarryTheirCode()
        {
            Probe p = new Probe();
            CallResult ok = p.Ok("{\"setl_id\":\"S1\"}");
            Assert.True(ok.Success);
            Assert.Equal("{\"setl_id\":\"S1\"}", ok.Data);

            CallResult failed = p.Failed(-2, "未办理住院登记");
            Assert.Equal(-2, failed.Code);
            Assert.Equal(-2, JsonHelper.parseIrisRtnValue(JObject.Parse(failed.Data), out string msg));
            Assert.Contains("未办理住院登记", msg);

            CallResult thrown = p.Thrown("签到异常", "中心无应答");
            Assert.Equal(-1, thrown.Code);
            Assert.Equal(-1, JsonHelper.parseIrisRtnValue(JObject.Parse(thrown.Data), out msg));
            Assert.Contains("中心无应答", msg);
        }
    }

    /// <summary>
    /// The jobs of the business layer against the stand-in server, the screens answered from the test. Global.pat and
    /// Global.inf are set up as InsuBusiness does: initEnvironment with the request, then hBus.GetXxxHisInfo.
    /// </summary>
    [Collection("HostServer")]
    public class BusinessTests
    {
        private readonly HostServerFixture fx;
        private readonly HisMainBusiness hBus = new HisMainBusiness();
        private readonly MIIrisServices mIS = new MIIrisServices();
        private readonly HisIrisServices hIS = new HisIrisServices();

        public BusinessTests(HostServerFixture fx)
        {
            this.fx = fx;
            fx.Use();
        }

        private JObject Request(string businessType, JObject param, JObject insuAdmObj = null)
        {
            JObject req = new JObject {
                { "businessType", businessType },
                { "session", new JArray(new JObject { { "userCode", "U001" }, { "userName", "收款员" }, { "hospID", "1" }, { "locID", "NK01" }, { "locDesc", "内科" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", "H44030300001" },
                    { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(param) } };
            if (insuAdmObj != null) req["insuAdmObj"] = insuAdmObj;
            Assert.Equal(0, hBus.initEnvironment(req.ToString(), out string err));
            fx.Use();
            Global.curEvt.ext.isOpenAnalysis = false;
            return req;
        }

        /// <summary>GetPatientInfo Z1 of visit 1001: the card chosen in ChooseCard, the insurance row picked in PatientInsuInfo.</summary>
        private JObject ReadPatient(string cardType, string id, string insutype)
        {
            Request("Z1", new JObject { { "admID", "1001" } });
            Global.pat.admID = "1001";
            Global.pat.adm_Dr = 1001;
            CardReaderTests.PutCard(CardReaderTests.Card);
            Screens.When<ChooseCard>(f => { f.cardType = cardType; f.tbID.Text = id; f.DialogResult = DialogResult.OK; });
            Screens.When<PatientInsuInfo>(f =>
            {
                f.dgvInsuInfo.CurrentCell = f.dgvInsuInfo.Rows.Cast<DataGridViewRow>().First(r => r.Cells["insutype"].Value.ToString() == insutype).Cells[0];
                f.DialogResult = DialogResult.OK;
            });
            Assert.True(new PatientService().readPatientInfo(out string json) == 0, json);
            return JObject.Parse(json);
        }

        /// <summary>Z2 of visit 1001 for 张三 (social-security card), 普通住院 chosen on the screen; returns the insuAdmObj of the visit.</summary>
        private JObject Register()
        {
            JObject req = Request("Z2", new JObject { { "admID", "1001" }, { "patientInfo", ReadPatient("03", "", "310") } });
            hBus.GetRegPatInfo("Z2", req, out Global.pat);
            Screens.When<InpatientRegistration>(f => { f.med_type = "21"; f.DialogResult = DialogResult.OK; });
            CallResult rslt = new InpatientRegistionProcess().Process((JObject)req["params"][0]);
            Assert.True(rslt.Success, rslt.Data);
            return new JObject { { "admID", "1001" }, { "mdtrt_id", Global.pat.mdtrtID }, { "psn_no", Global.pat.psn_no }, { "insuplc_admdvs", Global.pat.insuplc_admdvs },
                { "psn_name", Global.pat.name }, { "disDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } };
        }

        /// <summary>A process on visit 1001 after the GetXxxHisInfo of its business type.</summary>
        private CallResult Run(string businessType, AbstractProcess process, JObject insuAdmObj)
        {
            JObject req = Request(businessType, new JObject { { "admID", "1001" }, { "mdtrt_id", insuAdmObj["mdtrt_id"] }, { "psn_no", insuAdmObj["psn_no"] } }, insuAdmObj);
            if (businessType.StartsWith("Z3")) hBus.GetFeeHisInfo(businessType, req, out Global.pat);
            else if (businessType == "Z4") hBus.GetSettlementHisInfo(businessType, req, out Global.pat);
            else hBus.GetRegPatInfo(businessType, req, out Global.pat);
            Global.pat.RYorCY = "2";
            return process.Process((JObject)req["params"][0]);
        }

        private static string Message(CallResult r)
        {
            JsonHelper.parseIrisRtnValue(JObject.Parse(r.Data), out string msg);
            return msg;
        }

        [Fact]
        public void SignInIsStoredAndFoundAgain()
        {
            Global.user.ID = "";
            Request("Z2", new JObject());
            Global.user.ID = "U" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string signno = "";
            Assert.False(mIS.isSigned(ref signno));

            CallResult rslt = new SignInProcess().Process(new JObject());
            Assert.True(rslt.Success, rslt.Data);
            Assert.Contains("签到成功", rslt.Data);
            Assert.True(mIS.isSigned(ref signno));
            Assert.Equal(Global.curEvt.signno, signno);

            Global.inf.centerURL = fx.Url + "/nocenter";
            rslt = new SignInProcess().Process(new JObject());
            Assert.False(rslt.Success);
            Assert.Contains("签到异常", rslt.Data);
        }

        [Fact]
        public void ReadsThePatientFromCardOrTypedId()
        {
            JObject pat = ReadPatient("03", "", "310");
            Assert.Equal("张三", JsonHelper.getDestValue(pat, "output.baseinfo.psn_name"));
            Assert.Equal("310", JsonHelper.getDestValue(pat, "selectedInsuInfo.insutype"));
            Assert.Equal("03", JsonHelper.getDestValue(pat, "selectedInsuInfo.mdtrt_cert_type"));
            Assert.Equal("44030000000001", Global.pat.psn_no);

            pat = ReadPatient("02", "440301198505052345", "390");
            Assert.Equal("李四", JsonHelper.getDestValue(pat, "output.baseinfo.psn_name"));
            Assert.Equal("390", JsonHelper.getDestValue(pat, "selectedInsuInfo.insutype"));
            Assert.Equal("1", JsonHelper.getDestValue(pat, "selectedInsuInfo.psn_insu_stas"));
            Assert.Equal("440301198505052345", JsonHelper.getDestValue(pat, "selectedInsuInfo.mdtrt_cert_no"));

            CardReaderTests.PutCard(null);
            Screens.When<ChooseCard>(f => { f.cardType = "03"; f.DialogResult = DialogResult.OK; });
            Assert.NotEqual(0, new PatientService().readPatientInfo(out string json));
            Assert.Contains("读社保卡", json);
        }

        [Fact]
        public void InpatientRegistrationReachesCenterPlatformAndHis()
        {
            JObject adm = Register();
            Assert.NotEqual("", adm["mdtrt_id"].ToString());
            Assert.Equal(0, mIS.queryRegisterInfo(1, out string reg));
            Assert.Equal(adm["mdtrt_id"].ToString(), JsonHelper.getDestValue(JObject.Parse(reg), "data.InsuRegID"));
            Assert.Equal("21", JsonHelper.getDestValue(JObject.Parse(reg), "data.MedicalType"));
            Assert.Equal(0, hIS.GetHisPatBaseInfo(out string his));
            Assert.Equal(adm["mdtrt_id"].ToString(), JsonHelper.getDestValue(JObject.Parse(his), "result.mdtrtID"));

            CallResult rslt = Run("Z6C", new InpatientExitCancelProcess(), adm);
            Assert.False(rslt.Success);
            Assert.Contains("未办理出院", Message(rslt));

            rslt = Run("Z2C", new InpatientRegCancelProcess(), adm);
            Assert.True(rslt.Success, rslt.Data);
            Assert.NotEqual(0, mIS.queryRegisterInfo(1, out reg));
            Assert.Equal(0, hIS.GetHisPatBaseInfo(out his));
            Assert.Equal("", JsonHelper.getDestValue(JObject.Parse(his), "result.mdtrtID"));
            rslt = Run("Z2C", new InpatientRegCancelProcess(), adm);
            Assert.Contains("不存在或已撤销", Message(rslt));
        }

        [Fact]
        public void InpatientFeesReachCenterAndPlatformAndAreCancelled()
        {
            Global.pat = new Patients { adm_Dr = 1001 };
            mIS.cancleRegister(1, out _);
            CallResult rslt = Run("Z3", new InpatientFeeUploadProcess(), new JObject { { "admID", "1001" } });
            Assert.False(rslt.Success);
            Assert.Contains("查询患者云平台登记信息", rslt.Data);

            JObject adm = Register();
            rslt = Run("Z3", new InpatientFeeUploadProcess(), adm);
            Assert.True(rslt.Success, rslt.Data);
            Assert.Equal(0, mIS.getSumFee(out string sum));
            // HIS 1001: bed 5×45 (in the center catalogue), amoxicillin 2×18.5 and X-ray 80 (not: fully self-paid); the refunded item is left out
            Assert.Equal("342", JsonHelper.getDestValue(JObject.Parse(sum), "data.Sumamt"));
            Assert.Equal("117", JsonHelper.getDestValue(JObject.Parse(sum), "data.FullOwnPayAmount"));

            rslt = Run("Z3C", new InpatientFeeUploadCancelProcess(), adm);
            Assert.True(rslt.Success, rslt.Data);
            Assert.Equal(0, mIS.getSumFee(out sum));
            Assert.Equal("0", JsonHelper.getDestValue(JObject.Parse(sum), "data.Sumamt"));
            Assert.True(Run("Z2C", new InpatientRegCancelProcess(), adm).Success);
        }

        [Fact]
        public void InpatientPreSettlementShowsTheCenterSplit()
        {
            JObject adm = Register();
            CallResult rslt = Run("Z4", new IPPreSettlementProcess(), adm);
            Assert.Contains("医保费用上传", Message(rslt));

            Assert.True(Run("Z3", new InpatientFeeUploadProcess(), adm).Success);
            DataTable shown = null;
            Screens.When<InpatientRegistration>(f => f.DialogResult = DialogResult.OK);
            Screens.When<SettlementForm>(f => { shown = (DataTable)f.dgvSetlInfo.DataSource; f.DialogResult = DialogResult.OK; });
            rslt = Run("Z4", new IPPreSettlementProcess(), adm);
            Assert.True(rslt.Success, rslt.Data);
            Func<string, string> item = k => shown.Rows.Cast<DataRow>().First(r => r["项目"].ToString() == k)["值"].ToString();
            // fund 70% of the in-scope 225, the rest from the account
            Assert.Equal("342", item("medfee_sumamt"));
            Assert.Equal("157.5", item("fund_pay_sumamt"));
            Assert.Equal("184.5", item("acct_pay"));
            Assert.Equal("342", JsonHelper.getDestValue(JObject.Parse(rslt.Data), "Settlement.medfee_sumamt"));

            rslt = Run("Z6C", new InpatientExitCancelProcess(), adm);
            Assert.True(rslt.Success, rslt.Data);

            // rejecting the shown split cancels the discharge just registered
            Screens.When<InpatientRegistration>(f => f.DialogResult = DialogResult.OK);
            Screens.Close<SettlementForm>(DialogResult.Cancel);
            rslt = Run("Z4", new IPPreSettlementProcess(), adm);
            Assert.Contains("收款员取消", Message(rslt));
            Assert.Contains("未办理出院", Message(Run("Z6C", new InpatientExitCancelProcess(), adm)));

            Assert.True(Run("Z3C", new InpatientFeeUploadCancelProcess(), adm).Success);
            Assert.True(Run("Z2C", new InpatientRegCancelProcess(), adm).Success);
        }

        [Fact]
        public void AnalysisFindingsAreShownAndFedBack()
        {
            Request("Z3", new JObject { { "admID", "1001" } });
            Global.pat = new Patients { adm_Dr = 1001, psn_no = "44030000000001", insuType = "310", medType = "21", insuplc_admdvs = "440300" };
            Global.curEvt.ext.isOpenAnalysis = true;
            string finding = "", jrID = "";
            Screens.When<PreAndInProcessAnalysisForm>(f =>
            {
                DataTable dt = (DataTable)f.dgvResult.DataSource;
                finding = dt.Rows.Count + " " + dt.Rows[0]["rule_id"];
                jrID = f.JrID;
                f.DialogResult = DialogResult.OK;
            });
            Assert.Equal(0, hBus.PreAnalysis("4", "", out string msg));
            Assert.Equal("1 R0003", finding);
            Assert.NotEqual("", jrID);

            Assert.Equal(0, hBus.InProcessAnalysis(out msg));

            Screens.Close<PreAndInProcessAnalysisForm>(DialogResult.Cancel);
            Assert.NotEqual(0, hBus.PreAnalysis("4", "", out msg));
            Assert.Contains("操作员取消", msg);
        }
    }
}
