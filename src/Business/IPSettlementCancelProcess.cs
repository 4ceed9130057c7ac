/*
 * Cancels an inpatient settlement at the center, then in mIS and hIS, and then undoes discharge
 * registration and the fee upload. When the center cancel fails, it looks for refund rows
 * (BillType -1, ValidFlag 0) with the current settlement ID. If exactly one is found, the cashier
 * may force the HIS refund and get a code-0 result. OrginalInput, set by the second constructor,
 * is what hIS receives, while input goes to the follow-up processes.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Common;
using DordaVik.Variables;
using System.Windows.Forms;

namespace DordaVik.Business
{
    class IPSettlementCancelProcess:AbstractProcess
    {
        public IPSettlementCancelProcess() : base() { }
        public IPSettlementCancelProcess(JObject orginal) : base() { OrginalInput = orginal; }

        public override CallResult Process(JObject input)
        {
            //中心撤销结算
            if (cBus.cancleSettlement(TradeEnum.InpatientSettlementCancel, out outParam) != 0)
            {
                string strSQL = " SELECT * FROM  BS_MedInsuSettlement WHERE  ValidFlag = 0 AND BillType = -1 ";
                strSQL = strSQL + " AND Hospital_Dr=" + Global.inf.hospitalDr.ToString() + " AND Interface_Dr=" + Global.inf.interfaceDr.ToString();
                strSQL = strSQL + " AND SettlementID ='" + SqlText(Global.pat.settlID) + "'";
                JObject sqlStrjparam = new JObject();
                sqlStrjparam.Add("sqlStr", strSQL);
                JObject outJson = mIS.QuerySettlementInfo(sqlStrjparam); //查询退费
                JArray ajData = JArray.Parse(JsonHelper.getDestValue(outJson,"result.data"));
                // Exactly one matching row is required; zero rows or several rows fall to the
                // failure branch.
                if (ajData.Count == 1)
                {
                    String strPrompt = "中心提示：" + outParam;
                    if (  DialogResult.Yes == MessageBox.Show(strPrompt, " 该费用在医保中心已成功退费但在HIS未成功退费，是否强制退HIS费用？ ", MessageBoxButtons.YesNo))
                    {
                        // Code 0 instead of -1 separates the cashier's forced HIS refund from the
                        // refusal below; the center message travels in outParam.
                        return Exception(0, "该费用在医保中心已成功退费但在HIS未成功退费，收款员选择强制退HIS费用！", outParam);
                    }
                    else
                    {
                        return Exception(-1, "取消中心结算信息失败！", outParam);
                    }


                }
                else
                {
                    return Exception(-1, "取消中心结算(云医保平台未退费或未查询到退费记录)", outParam);
                }
                
                
                
            }
           

            // After a successful center cancel, outParam holds the center response, whose
            // output.setlinfo.setl_id names the settlement to cancel in mIS.
            JObject panel = JObject.Parse(outParam);
            string setlid = JsonHelper.getDestValue(panel, "output.setlinfo.setl_id");

            if (mIS.cancleSettlement(setlid, out outParam) != 0)
                return Exception(-1, "中心结算取消成功，医保平台结算信息取消失败！", outParam);

            if (hIS.cancleSettlementInfo(OrginalInput, out outParam) != 0)
                return Exception(-1, "中心跟医保平台结算取消成功， 取消HIS结算信息失败！", outParam);

            //自动撤销出院登记
            new InpatientExitCancelProcess().Process(input);
            //自动撤销上传费用
            new InpatientFeeUploadCancelProcess().Process(input);

            // The exit-registration and fee-upload cancellations above are not checked, so success
            // is returned even if they fail.
            return IrisReturn("取消结算成功", null);
        }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string before the value is placed in the
        /// SQL literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
    }
}
