/*
 * Static helpers that read values by dotted path, build request envelopes and reply objects, and
 * turn replies into a status code and message. getDestValue underlies the parsers: it returns text
 * and never null, so every check compares against an empty string. Two reply shapes are handled:
 * errorCode/errorMessage/result for the platform and HIS, and infcode/err_msg for the center.
 */
using System;
using System.IO;
using DordaVik.Variables;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    /// <summary>
    /// JSON 的取值、组包与解析
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 按路径取值（如 a.b[0].c）：路径不存在、值为 null 或对象为 null 时返回空串；对象和数组返回 JSON 文本
        /// </summary>
        public static string getDestValue(JObject jo, string path)
        {
            if (jo == null) return "";
            JToken cur = jo;
            // Walks one dotted segment at a time; a segment may hold a name, one or more indexes,
            // or both, e.g. "data[0][1]" reads data, then item 0, then item 1 of that.
            foreach (string part in path.Split('.'))
            {
                string name = part;
                int b = part.IndexOf('[');
                if (b >= 0) name = part.Substring(0, b);
                // A segment like "[0]" has an empty name and only indexes the current token.
                if (name != "")
                {
                    if (cur is JValue v && v.Type == JTokenType.String)
                    {
                        // HIS 有时把对象以字符串形式传入
                        try { cur = JToken.Parse(v.ToString(), new JsonLoadSettings()); } catch { return ""; }
                    }
                    if (!(cur is JObject o)) return "";
                    cur = o[name];
                }
                while (b >= 0 && cur != null)
                {
                    int e = part.IndexOf(']', b);
                    int idx = int.Parse(part.Substring(b + 1, e - b - 1));
                    // An index past the end, or an index on something that is not an array, gives
                    // an empty string instead of throwing.
                    if (!(cur is JArray a) || idx >= a.Count) return "";
                    cur = a[idx];
                    b = part.IndexOf('[', e);
                }
                if (cur == null || cur.Type == JTokenType.Null) return "";
            }
            // Dates print as yyyy-MM-dd when the time is midnight, else with the time; booleans
            // print as true or false; other values use the invariant culture, so 1.5 stays "1.5"
            // under any locale.
            if (cur is JValue jv) return jv.Value == null ? "" : jv.Value is DateTime d ? d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss")
                : jv.Type == JTokenType.Boolean ? jv.ToString(Formatting.None) : Convert.ToString(jv.Value, System.Globalization.CultureInfo.InvariantCulture);
            return cur.ToString(Formatting.None);
        }

        /// <summary>
        /// 取出一个属性，返回 {"key":value} 文本
        /// </summary>
        public static string getDestProperty(JObject jo, string key)
        {
            JObject rtn = new JObject();
            rtn.Add(key, jo[key]);
            return rtn.ToString();
        }

        public static JObject setExceptionJson(int code, string title, string msg)
        {
            // The colon goes in only when both title and message are non-empty, e.g. ("A", "B")
            // gives "A：B" but ("A", "") gives "A".
            return setIrisReturnValue(code, title + (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(msg) ? "" : "：") + (msg ?? ""), null);
        }

        public static JObject setIrisReturnValue(int code, string msg, JObject data)
        {
            JObject jo = new JObject();
            jo.Add("errorCode", code);
            jo.Add("errorMessage", msg);
            jo.Add("result", data);
            return jo;
        }

        public static JObject setIrisInpar(string code, JObject param)
        {
            return setIrisInpar(code, new JArray(param));
        }

        public static JObject setIrisInpar(string code, JArray param)
        {
            JObject jo = new JObject();
            jo.Add("code", code);
            jo.Add("params", param);
            return jo;
        }

        /// <summary>
        /// 解析医保平台/HIS返回值：0 成功，否则 msg 为错误信息
        /// </summary>
        public static int parseIrisRtnValue(JObject jo, out string msg)
        {
            msg = getDestValue(jo, "errorMessage");
            string code = getDestValue(jo, "errorCode");
            // Success is only the text "0"; a missing errorCode reads as "" and falls through to
            // the error path.
            if (code == "0") return 0;
            // With no message, the whole reply becomes the error text, so the caller still has
            // something to show.
            if (msg == "") msg = jo == null ? "返回为空" : jo.ToString(Formatting.None);
            // A missing or non-numeric code returns -1; e.g. errorCode "-3" returns -3.
            return int.TryParse(code, out int n) ? n : -1;
        }

        /// <summary>
        /// 解析医保平台返回值：成功时 msg 为 result 的 JSON 文本
        /// </summary>
        public static int parseIrisRtnResult(JObject jo, out string msg)
        {
            int rtn = parseIrisRtnValue(jo, out msg);
            if (rtn == 0) msg = getDestValue(jo, "result");
            return rtn;
        }

        /// <summary>
        /// 解析中心返回值：infcode 为 0 时成功，msg 为 err_msg
        /// </summary>
        public static int parseCenterRtnValue(JObject jo, out string msg)
        {
            msg = getDestValue(jo, "err_msg");
            if (getDestValue(jo, "infcode") == "0") return 0;
            if (msg == "") msg = jo == null ? "中心返回为空" : jo.ToString(Formatting.None);
            return -1;
        }

        public static int parseCenterReturnJson(JObject jo, out string msg)
        {
            return parseCenterRtnValue(jo, out msg);
        }

        /// <summary>
        /// 组织中心交易入参（国家接口报文头 + input）
        /// </summary>
        public static string setCenterInpar(string infno, JObject input)
        {
            JObject jo = new JObject();
            jo.Add("infno", infno);
            // msgid is the hospital number, the timestamp cut to 14 digits (yyyyMMddHHmmss,
            // milliseconds dropped) and a random number from 1000 to 9998.
            jo.Add("msgid", Global.inf.hospitalNO + DateTime.Now.ToString("yyyyMMddHHmmssfff").Substring(0, 14) + new Random().Next(1000, 9999).ToString());
            jo.Add("mdtrtarea_admvs", Global.inf.areaCode);
            // Reads the current patient, user and event globals, so these must be set before any
            // center call.
            jo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
            jo.Add("recer_sys_code", Global.inf.recivedSystem);
            jo.Add("dev_no", Global.inf.dev_no);
            jo.Add("dev_safe_info", Global.inf.dev_safe_info);
            jo.Add("cainfo", Global.inf.cainfo);
            jo.Add("signtype", Global.inf.signatureType);
            jo.Add("infver", Global.inf.version);
            jo.Add("opter_type", Global.user.type);
            jo.Add("opter", Global.user.ID);
            jo.Add("opter_name", Global.user.name);
            jo.Add("inf_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            jo.Add("fixmedins_code", Global.inf.hospitalNO);
            jo.Add("fixmedins_name", Global.inf.hospitalName);
            jo.Add("sign_no", Global.curEvt.signno);
            jo.Add("input", input);
            return jo.ToString();
        }

        /// <summary>
        /// 签名原文（明文报文，与交易报文同结构）
        /// </summary>
        public static string setCenterInpar_plain(string infno, JObject input)
        {
            return setCenterInpar(infno, input);
        }

        public static T getOutput<T>(JObject jo)
        {
            return jo["output"].ToObject<T>();
        }

        public static string Compress(this string json)
        {
            // Text that does not parse as JSON is returned unchanged.
            try { return JToken.Parse(json).ToString(Formatting.None); }
            catch { return json; }
        }

        public static string Compress(JObject jo)
        {
            return jo == null ? "" : jo.ToString(Formatting.None);
        }

        /// <summary>
        /// 返回给HIS的字符串：JSON 压缩为一行
        /// </summary>
        public static string ParseReturnObject(this string json)
        {
            return Compress(json);
        }

        public static void Extend(this JObject jo, string key, object value)
        {
            // Sets or replaces the key; a null value stores a JSON null rather than removing the
            // key.
            jo[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }
    }
}
