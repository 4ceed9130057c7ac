/*
 * Fetches one medical-insurance dictionary from the platform by sending the interface ID and
 * dictionary type under service code 09010025, and returns the parsed platform reply.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保平台字典服务
    /// </summary>
    public class InsuServices
    {
        InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 指定接口的医保字典：result.data 为 [{code, name}]
        /// </summary>
        public JObject getSpecDictionary(string interfaceDr, string dicType)
        {
            JObject joParam = new JObject();
            joParam.Add("Interface_Dr", interfaceDr);
            joParam.Add("InsuCode", dicType);
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010025", joParam).ToString(), "获取医保字典" + dicType);
        }
    }
}
