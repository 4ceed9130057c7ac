/*
 * Base class for the steps that a process manager runs. Each step overrides Process, uses the
 * shared service objects, and builds its CallResult through the helpers here. The Success helpers
 * return code 0 with outParam as data. The Exception and Error helpers return a nonzero code with
 * the data wrapped by JsonHelper.setExceptionJson, except Exception(string), which passes its
 * message through unchanged. A step fills outParam before it calls a parameterless helper.
 */
using System;
using DordaVik.Helper;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 业务流程基类：各流程共用的服务对象与返回结果的组织
    /// </summary>
    internal abstract class AbstractProcess
    {
        /// <summary>
        /// Each step instance creates its own service and invoker objects, and outParam and errMsg
        /// start empty for every step.
        /// </summary>
        protected CenterBusiness cBus = new CenterBusiness();
        protected MIIrisServices mIS = new MIIrisServices();
        protected HisMainBusiness hBus = new HisMainBusiness();
        protected HisIrisServices hIS = new HisIrisServices();
        protected InvokeHelper invoker = new InvokeHelper();
        protected string outParam = "";
        protected string errMsg = "";
        /// <summary>
        /// HIS 原始入参
        /// </summary>
        public JObject OrginalInput;
        /// <summary>
        /// 为 true 时流程管理器把原始入参以 orginalInput 并入本步入参
        /// </summary>
        public bool MergeOrginal = false;

        protected AbstractProcess() { }

        public virtual CallResult Process(JObject input)
        {
            // A step that does not override Process fails here. The process manager catches the
            // exception and turns it into error JSON titled with the step's type name.
            throw new NotImplementedException();
        }

        protected CallResult Success()
        {
            return new CallResult(0, "", outParam);
        }

        protected CallResult Success(string msg)
        {
            return new CallResult(0, msg, outParam);
        }

        /// <summary>
        /// 成功，返回给HIS的格式
        /// </summary>
        protected CallResult IrisReturn(string msg, JObject data)
        {
            return new CallResult(0, msg, JsonHelper.setIrisReturnValue(0, msg, data).ToString());
        }

        protected CallResult Exception(string title, string msg)
        {
            return Exception(-1, title, msg);
        }

        protected CallResult Exception(int code, string title, string msg)
        {
            return new CallResult(code, msg, JsonHelper.setExceptionJson(code, title, msg).ToString());
        }

        /// <summary>
        /// msg 已是 setExceptionJson 组织好的错误信息
        /// </summary>
        protected CallResult Exception(string msg)
        {
            // Code -1, with the text as both message and data, so text that is already wrapped is
            // not wrapped a second time.
            return new CallResult(-1, msg, msg);
        }

        protected CallResult Exception()
        {
            // Used when outParam already holds a wrapped error.
            return Exception(outParam);
        }

        /// <summary>
        /// 错误明细已在 outParam 中
        /// </summary>
        protected CallResult Error(string title)
        {
            return Error(-1, title);
        }

        protected CallResult Error(int code, string title)
        {
            return Exception(code, title, outParam);
        }

        /// <summary>
        /// s 为中心1101返回的报文（成功）或错误文本（失败）
        /// </summary>
        protected CallResult Parse(string s)
        {
            try
            {
                // JObject.Parse throws on text that is not JSON, which is how a plain error string
                // is told apart from a center reply. A reply whose status is nonzero becomes an
                // exception carrying the center's error text.
                if (JsonHelper.parseCenterRtnValue(JObject.Parse(s), out string err) == 0) return new CallResult(0, "", s);
                return Exception(-1, "获取人员信息", err);
            }
            catch (System.Exception)
            {
                return Exception(-1, "获取人员信息", s);
            }
        }
    }
}
