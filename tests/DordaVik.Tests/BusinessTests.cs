using System;
using System.Data;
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
    /// Branches of the business layer that the jobs through InsuBusiness (HostTests) do not reach: a failed sign-in,
    /// the analysis of the HIS's own trigger scenes. Global.inf is set up as InsuBusiness does (initEnvironment).
    /// </summary>
    [Collection("HostServer")]
    public class BusinessTests
    {
        private readonly HostServerFixture fx;
        private readonly HisMainBusiness hBus = new HisMainBusiness();
        private readonly MIIrisServices mIS = new MIIrisServices();

        public BusinessTests(HostServerFixture fx)
        {
            this.fx = fx;
            fx.Use();
        }

        private JObject Request(string businessType, JObject param)
        {
            JObject req = new JObject {
                { "businessType", businessType },
                { "session", new JArray(new JObject { { "userCode", "U001" }, { "userName", "收款员" }, { "hospID", "1" }, { "locID", "NK01" }, { "locDesc", "内科" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", "H44030300001" },
                    { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(param) } };
            Assert.Equal(0, hBus.initEnvironment(req.ToString(), out string err));
            fx.Use();
            Global.curEvt.ext.isOpenAnalysis = false;
            return req;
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
                f.txtReason.Text = "临床需要";
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(0, hBus.PreAnalysis("4", "", out string msg));
            Assert.Equal("1 R0003", finding);
            JObject warn = (JObject)mIS.DynamicQuery("SELECT dspo_way, dspo_way_rea FROM center_warn WHERE jr_id=" + jrID, "")["result"]["data"][0];
            Assert.Equal("1 临床需要", warn["dspo_way"] + " " + warn["dspo_way_rea"]);

            Assert.Equal(0, hBus.InProcessAnalysis(out msg));

            Screens.Close<PreAndInProcessAnalysisForm>(DialogResult.Cancel);
            Assert.NotEqual(0, hBus.PreAnalysis("4", "", out msg));
            Assert.Contains("操作员取消", msg);
        }
    }
}
