/*
 * Runs inpatient discharge settlement at the charging window. Charge stores the operation type in
 * global state, cancels any earlier discharge, then chains pre-settlement, a pass check and
 * settlement over the same parameters. DisCharge reverses a settlement and returns the cancel
 * process's data.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business.Core;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 住院结算（HIS 收费窗口）：出院预结算、结算；撤销结算
    /// </summary>
    class IPSettlementService
    {
        public string Charge(string operationType, JObject joParam)
        {
            Global.operationType = operationType;
            // 预结算（Z4）已办理出院，先撤销，由出院预结算重新办理；未办理时中心拒绝，不影响结算
            new InpatientExitCancelProcess().Process(joParam);
            ProcessManager processManager = new ProcessManager()
                //出院登记2402、预结算2303
                .Add(new IPPreSettlementProcess())
                //交易通过性判断
                .Add(new CheckPassProcess())
                //结算2304
                .Add(new IPSettlementProcess(joParam));
            return processManager.Run(joParam);
        }

        public string DisCharge(JObject joParam)
        {
            return new IPSettlementCancelProcess(joParam).Process(joParam).Data;
        }
    }
}
