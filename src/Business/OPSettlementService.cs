/*
 * Provides the two cashier-window operations for outpatient settlement. Charge chains every step
 * from card reading to settlement in a ProcessManager and returns whatever Run produces for the
 * input. DisCharge undoes a settlement in a fixed order: the center first, then the platform
 * record found by the setl_id the center returns, then HIS, and last the uploaded fees. It stops
 * at the first failure and returns an error JSON that names which parts were already cancelled.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Business.Core;
using DordaVik.Helper;
using DordaVik.Variables;
using OutPat = DordaVik.Business.Core.SelfServiceMachine.Process.OutPat;

namespace DordaVik.Business
{
    /// <summary>
    /// 门诊结算（HIS 收费窗口）：读卡登记、上传就诊信息与费用、预结算、结算；撤销结算
    /// </summary>
    class OPSettlementService
    {
        private CenterBusiness cBus = new CenterBusiness();
        private MIIrisServices mIS = new MIIrisServices();
        private HisIrisServices hIS = new HisIrisServices();

        public string Charge(string operationType, JObject joInput)
        {
            // Set before Run, so the value is already in Global when the first step starts.
            Global.operationType = operationType;
            ProcessManager processManager = new ProcessManager()
                //读卡，登记界面
                .Add(new ReadPatientProcess())
                //门诊挂号2201
                .Add(new OutPat.Register())
                //就诊信息上传2203
                .Add(new OPAdmUploadProcess())
                //费用上传2204
                .Add(new OPFeeUploadProcess())
                //预结算2206
                .Add(new OPPreSettlementProcess())
                //交易通过性判断
                .Add(new CheckPassProcess())
                //结算2207
                .Add(new OPSettlementProcess());
            return processManager.Run(joInput);
        }

        /// <summary>
        /// 撤销门诊结算（2208），再撤销费用
        /// </summary>
        public string DisCharge(JObject joParam)
        {
            string outParam;
            if (cBus.cancleSettlement(TradeEnum.OutpatientSettlementCancel, out outParam) != 0)
                return JsonHelper.setExceptionJson(-1, "取消中心结算信息失败", outParam).ToString();

            // setl_id is taken from the center's cancel response, so the platform record matched
            // is the settlement the center just reversed.
            string setlid = JsonHelper.getDestValue(JObject.Parse(outParam), "output.setlinfo.setl_id");
            if (mIS.cancleSettlement(setlid, out outParam) != 0)
                return JsonHelper.setExceptionJson(-1, "中心结算取消成功，医保平台结算信息取消失败！", outParam).ToString();

            if (hIS.cancleSettlementInfo(joParam, out outParam) != 0)
                return JsonHelper.setExceptionJson(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", outParam).ToString();

            CallResult rslt = new OPFeeUploadCancelProcess().Process(joParam);
            if (!rslt.Success)
                return JsonHelper.setExceptionJson(-1, "结算已取消，撤销费用失败", rslt.ErrMsg).ToString();

            return JsonHelper.setIrisReturnValue(0, "取消结算成功", null).ToString();
        }
    }
}
