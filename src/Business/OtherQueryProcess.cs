/*
 * Sends a caller-supplied request body to the center under the trade chosen at construction. On
 * success it returns the center's reply unchanged; on failure it returns an error named after the
 * trade.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Business
{
    /// <summary>
    /// 其他查询：把 params[0] 按给定交易发给中心，返回中心报文
    /// </summary>
    class OtherQueryProcess : AbstractProcess
    {
        private TradeEnum trade;

        public OtherQueryProcess(TradeEnum trade) { this.trade = trade; }

        public override CallResult Process(JObject input)
        {
            if (trade == TradeEnum.DEFAULT)
                return Exception(-1, "查询", "未知的交易编号！");
            // params[0] holds the request as a JSON string; text that is not a JSON object makes
            // Parse throw.
            JObject joParam = JObject.Parse(JsonHelper.getDestValue(input, "params[0]"));
            JObject joRtn = invoker.invokeCenterService(trade, joParam);
            if (JsonHelper.parseCenterRtnValue(joRtn, out errMsg) != 0)
                return Exception(-1, trade.GetName(), errMsg);
            return IrisReturn(trade.GetName() + "成功", joRtn);
        }
    }
}
