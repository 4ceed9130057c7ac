/*
 * Sends JSON by HTTP POST to three endpoints: the center URL, and the insurance platform and HIS
 * configs, each with its own URL and optional Authorization header. Center calls wrap the input in
 * the header from JsonHelper.setCenterInpar and return the parsed reply, except that a non-JSON
 * body is saved as a file and reported through filePath. Platform and HIS calls go through the
 * private invokeIrisService, which parses and logs the reply. Every path catches exceptions, logs
 * them and returns an error JObject in the matching shape (infcode/err_msg for the center,
 * errorCode/errorMessage otherwise), so callers check codes rather than catch.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    /// <summary>
    /// 调用中心、医保平台与HIS的HTTP服务
    /// </summary>
    public class InvokeHelper
    {
        /// <summary>
        /// 调用中心交易（国家接口报文）
        /// </summary>
        public JObject invokeCenterService(TradeEnum trade, JObject input)
        {
            return invokeCenterAgentService(trade.GetCode(), input);
        }

        public JObject invokeCenterAgentService(string funNO, JObject input)
        {
            string inpar = JsonHelper.setCenterInpar(funNO, input);
            try
            {
                byte[] data = post(Global.inf.centerURL, inpar, null);
                // A body that does not start with "{" is taken as file content, not as a reply to
                // parse.
                if (!isJson(data))
                {
                    // 9102 文件下载返回的是文件本身
                    return new JObject { { "infcode", 0 }, { "err_msg", "" }, { "filePath", saveFile(inpar, data) } };
                }
                JObject rtn = JObject.Parse(Encoding.UTF8.GetString(data));
                Global.writeLog("中心交易" + funNO, inpar, rtn.ToString());
                return rtn;
            }
            catch (Exception ex)
            {
                Global.writeLog("中心交易" + funNO, inpar, ex.Message);
                // Uses the center reply shape, so parseCenterRtnValue returns -1 with this
                // message.
                return new JObject { { "infcode", -1 }, { "err_msg", "调用中心服务" + funNO + "失败：" + ex.Message } };
            }
        }

        /// <summary>
        /// 调用医保平台服务
        /// </summary>
        public JObject invokeInsuService(string json, string desc)
        {
            return invokeIrisService(Global.insuConfig, json, desc);
        }

        /// <summary>
        /// 调用HIS服务
        /// </summary>
        public JObject invokeHisService(string json, string desc)
        {
            return invokeIrisService(Global.hisConfig, json, desc);
        }

        /// <summary>
        /// 调用HIS或医保平台服务 {"code":code,"params":[joParam]}：成功返回0，outParam 为整个返回报文（whole）或其 result；失败返回-1，outParam 为错误信息
        /// </summary>
        public int invokeIrisService(IrisConfigue config, string code, JObject joParam, string desc, bool whole, out string outParam)
        {
            JObject joRtn = invokeIrisService(config, JsonHelper.setIrisInpar(code, joParam).ToString(), desc);
            if (JsonHelper.parseIrisRtnValue(joRtn, out outParam) != 0)
            {
                outParam = desc + "：" + outParam;
                return -1;
            }
            // With whole set the full reply text is returned; otherwise only result, which is an
            // empty string when result is missing or null.
            outParam = whole ? joRtn.ToString() : JsonHelper.getDestValue(joRtn, "result");
            return 0;
        }

        private JObject invokeIrisService(IrisConfigue config, string json, string desc)
        {
            try
            {
                JObject rtn = JObject.Parse(Encoding.UTF8.GetString(post(config.url, json, config.authorization)));
                Global.writeLog(desc, json, rtn.ToString());
                return rtn;
            }
            catch (Exception ex)
            {
                Global.writeLog(desc, json, ex.Message);
                return JsonHelper.setExceptionJson(-1, desc, ex.Message);
            }
        }

        /// <summary>
        /// 9102 下载中心文件，保存到当前目录的 Download 下，返回 filePath
        /// </summary>
        public JObject DownloadCenterFile(string inpar, ModeEnum mode)
        {
            try
            {
                byte[] data = post(Global.inf.centerURL, inpar, null);
                if (isJson(data))
                {
                    JObject rtn = JObject.Parse(Encoding.UTF8.GetString(data));
                    // A JSON reply here means no file came back; its err_msg becomes the message
                    // and -1 is returned even if infcode was 0.
                    JsonHelper.parseCenterRtnValue(rtn, out string err);
                    return JsonHelper.setExceptionJson(-1, "下载中心文件", err);
                }
                JObject jo = JsonHelper.setIrisReturnValue(0, "", null);
                jo.Add("filePath", saveFile(inpar, data));
                return jo;
            }
            catch (Exception ex)
            {
                Global.writeLog("下载中心文件", inpar, ex.Message);
                return JsonHelper.setExceptionJson(-1, "下载中心文件", ex.Message);
            }
        }

        private static string saveFile(string inpar, byte[] data)
        {
            // The file name comes from input.fsDownloadIn.filename in the request, so the request
            // must carry it; an existing file of that name is overwritten.
            string fileName = JsonHelper.getDestValue(JObject.Parse(inpar), "input.fsDownloadIn.filename");
            string dir = Environment.CurrentDirectory + "\\Download";
            Directory.CreateDirectory(dir);
            string filePath = dir + "\\" + fileName;
            File.WriteAllBytes(filePath, data);
            Global.writeLog("下载中心文件", inpar, filePath);
            return filePath;
        }

        private static bool isJson(byte[] data)
        {
            // Decodes at most the first 16 bytes and strips a BOM and leading whitespace first; an
            // empty body decodes to an empty string and counts as not JSON.
            string head = Encoding.UTF8.GetString(data, 0, System.Math.Min(data.Length, 16)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            return head.StartsWith("{");
        }

        private static byte[] post(string url, string body, string authorization)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/json;charset=utf-8";
            // Times out after 60000 ms; a timeout or non-success status throws, and every caller
            // catches it.
            req.Timeout = 60000;
            if (!string.IsNullOrEmpty(authorization)) req.Headers.Add("Authorization", authorization);
            byte[] data = Encoding.UTF8.GetBytes(body);
            using (Stream s = req.GetRequestStream()) s.Write(data, 0, data.Length);
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (MemoryStream ms = new MemoryStream())
            {
                resp.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
