/*
 * Checks JsonHelper's path reading and reply parsing, TradeEnum's code lookup, and the request
 * InvokeHelper posts to the center. The envelope test listens with HttpListener on a free loopback
 * port and points Global.inf.centerURL at it. It then checks the posted infno and input and the
 * reply that was read back. A second call, after the listener stops, must return an object with
 * infcode -1.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    public class CoreTests
    {
        [Fact]
        public void GetDestValueFollowsPaths()
        {
            // getDestValue must give "" for a missing index or key, a JSON null or a null object.
            // It gives an object's JSON text, and it reads inside a string that holds JSON:
            // s.admID gives "7".
            JObject jo = JObject.Parse("{\"a\":{\"b\":[{\"c\":\"x\"},{\"c\":5}]},\"n\":null,\"s\":\"{\\\"admID\\\":\\\"7\\\"}\"}");
            Assert.Equal("x", JsonHelper.getDestValue(jo, "a.b[0].c"));
            Assert.Equal("5", JsonHelper.getDestValue(jo, "a.b[1].c"));
            Assert.Equal("", JsonHelper.getDestValue(jo, "a.b[2].c"));
            Assert.Equal("", JsonHelper.getDestValue(jo, "a.x.y"));
            Assert.Equal("", JsonHelper.getDestValue(jo, "n"));
            Assert.Equal("", JsonHelper.getDestValue(null, "a"));
            Assert.Equal("x", JObject.Parse(JsonHelper.getDestValue(jo, "a")).SelectToken("b[0].c").ToString());
            Assert.Equal("7", JsonHelper.getDestValue(jo, "s.admID"));
        }

        [Fact]
        public void HisReplyRoundTrip()
        {
            // A reply built by setIrisReturnValue or setExceptionJson must parse back to its own
            // code, with the given text in the message.
            Assert.Equal(0, JsonHelper.parseIrisRtnValue(JsonHelper.setIrisReturnValue(0, "成功", new JObject()), out _));
            Assert.Equal(-2, JsonHelper.parseIrisRtnValue(JsonHelper.setExceptionJson(-2, "登记", "无此患者"), out string msg));
            Assert.Contains("无此患者", msg);
        }

        [Fact]
        public void CenterReplyIsSuccessOnlyOnInfcodeZero()
        {
            // infcode 0 is success whether it is a number or a string. Any other value returns
            // non-zero, with err_msg as the message.
            Assert.Equal(0, JsonHelper.parseCenterRtnValue(JObject.Parse("{\"infcode\":0}"), out _));
            Assert.Equal(0, JsonHelper.parseCenterRtnValue(JObject.Parse("{\"infcode\":\"0\"}"), out _));
            Assert.NotEqual(0, JsonHelper.parseCenterRtnValue(JObject.Parse("{\"infcode\":-1,\"err_msg\":\"签到失败\"}"), out string msg));
            Assert.Equal("签到失败", msg);
        }

        [Fact]
        public void InvokeCenterServiceSendsEnvelope()
        {
            // Binding to port 0 lets the OS pick a free port. It is released at once so that
            // HttpListener can take it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // The server answers exactly one request and returns the posted body for the asserts.
            Task<string> served = Task.Run(() =>
            {
                HttpListenerContext ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                byte[] rtn = Encoding.UTF8.GetBytes("{\"infcode\":0,\"output\":{\"ok\":1}}");
                ctx.Response.OutputStream.Write(rtn, 0, rtn.Length);
                ctx.Response.Close();
                return body;
            });
            Global.inf.centerURL = "http://127.0.0.1:" + port + "/";
            JObject rtn = new InvokeHelper().invokeCenterService(TradeEnum.PatientInfo, new JObject { { "data", new JObject { { "psn_no", "P1" } } } });
            listener.Stop();
            JObject sent = JObject.Parse(served.Result);
            Assert.Equal("1101", sent["infno"].ToString());
            Assert.Equal("P1", sent["input"]["data"]["psn_no"].ToString());
            Assert.Equal("1", rtn["output"]["ok"].ToString());

            Global.inf.centerURL = "http://127.0.0.1:" + port + "/";
            // The listener is stopped, so this call fails. invokeCenterService still returns an
            // object, with infcode -1, and parseCenterRtnValue reports it as a failure.
            JObject failed = new InvokeHelper().invokeCenterService(TradeEnum.PatientInfo, new JObject());
            Assert.Equal("-1", failed["infcode"].ToString());
            Assert.NotEqual(0, JsonHelper.parseCenterRtnValue(failed, out _));
        }

        [Fact]
        public void TradeEnumGetByCode()
        {
            // GetByCode finds the member with the given code, and an unknown code gives DEFAULT.
            Assert.Equal(TradeEnum.InpatientReg, TradeEnum.DEFAULT.GetByCode("2401"));
            Assert.Equal(TradeEnum.DEFAULT, TradeEnum.DEFAULT.GetByCode("0000"));
        }
    }
}
