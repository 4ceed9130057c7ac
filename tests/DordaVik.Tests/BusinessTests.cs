using DordaVik.Business;
using DordaVik.Helper;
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
}
