/*
 * Wraps the native electronic-credential component. The input classes are serialized to JSON with
 * their field names as keys and passed, together with the url, as ANSI strings. The component
 * writes its JSON answer into a caller-supplied buffer. Only a top-level code of "0" counts as
 * success.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.CardReaders
{
    /// <summary>
    /// 电子凭证查询入参 data
    /// </summary>
    class EcQueryData
    {
        public string orgId;
        public string operatorId;
        public string operatorName;
        public string officeId;
        public string officeName;
        public string businessType;
    }

    /// <summary>
    /// 国家电子凭证组件入参
    /// </summary>
    class NationECInput
    {
        public EcQueryData data;
        public string orgId;
        public string transType;
        public string extra;
    }

    /// <summary>
    /// 国家电子凭证组件 NationECCode.dll
    /// </summary>
    class NationECCodeAPI
    {
        //char *strUrl, char *InData, char *OutData
        [DllImport("NationECCode.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern IntPtr NationEcTrans(StringBuilder strUrl, StringBuilder InData, StringBuilder OutData);

        private string url;

        public NationECCodeAPI(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// 调用组件，json 为组件出参；出参 code 不为 "0" 时返回 -1
        /// </summary>
        public int NationEcTrans(NationECInput input, out string json)
        {
            // The buffer is preallocated to 40960 characters because the native call writes into
            // it and cannot grow it.
            StringBuilder outData = new StringBuilder(1024 * 40);
            NationEcTrans(new StringBuilder(url), new StringBuilder(JsonConvert.SerializeObject(input)), outData);
            json = outData.ToString();
            // A missing code yields null, which is not "0", so that case also returns -1; output
            // that is not JSON makes Parse throw.
            if (JObject.Parse(json)["code"]?.ToString() != "0")
            {
                return -1;
            }
            return 0;
        }
    }
}
