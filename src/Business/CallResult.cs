/*
 * Carries a platform call's outcome: a numeric code, an error message, a string payload and an
 * untyped payload. Success is true only when Code is 0, the value of ReturnCode.Success.
 */
using System;

namespace DordaVik.Business
{
    /// <summary>
    /// 平台调用返回结果
    /// </summary>
    public class CallResult
    {
        public enum ReturnCode
        {
            Success = 0
        }

        public int Code { get; set; }
        public string ErrMsg { get; set; }
        public string Data { get; set; }

        public object PureData { get; set; }

        /// <summary>
        /// PureData gets the same string as Data here; use the four-argument form to carry a
        /// separate object.
        /// </summary>
        public CallResult(int code, string errMsg, string data)
        {
            this.Code = code;
            this.ErrMsg = errMsg;
            this.Data = data;
            this.PureData = data;
        }

        public CallResult(int code, string errMsg, string data, object pure)
        {
            this.Code = code;
            this.ErrMsg = errMsg;
            this.Data = data;
            this.PureData = pure;
        }

        public Boolean Success
        {
            get { return Code == 0; }
        }
    }
}
