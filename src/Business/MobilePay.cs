/*
 * Handles outpatient mobile insurance payment with the center. The constructor reads the request
 * into Global.pat and MSettl; every later call depends on those values, so it must run first and
 * its err checked. MobilePaySettlement collects valid fees, uploads them, saves them to the
 * platform and places the order; the payOrdId and payToken from the upload replace the
 * constructor's values. query refreshes MSettl.ordStas, which confirmation reads. Cancel refunds
 * the order's unrefunded remainder when onlineYBFalg is "Y" and then deletes the platform fees in
 * every successful case.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 门诊医保移动支付：费用上传与下单（6201/6202）、状态查询（6301）、确费、退费（6203）
    /// </summary>
    class MobilePay
    {
        /// <summary>
        /// 移动支付订单
        /// </summary>
        public class MobileSettlement
        {
            /// <summary>
            /// Y：医保部分线上支付，退费时向中心退款；N：只删除本地费用
            /// </summary>
            public string onlineYBFalg = "";
            /// <summary>
            /// Order identifiers shared by all calls; ordStas is only filled by query and by
            /// re-ordering.
            /// </summary>
            public string payAuthNo = "", payOrdId = "", payToken = "", medOrgOrd = "", ordStas = "";
        }

        /// <summary>
        /// Public so the caller can read the order state or set onlineYBFalg before cancelling.
        /// </summary>
        public MobileSettlement MSettl = new MobileSettlement();
        private HisMainBusiness hBus = new HisMainBusiness();
        private MIIrisServices mIS = new MIIrisServices();
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 解析入参：params[0] 优先，缺省取 insuAdmObj
        /// </summary>
        public MobilePay(string inParam, out string err)
        {
            err = "";
            try
            {
                JObject joInParam = JObject.Parse(inParam);
                // params[0] must parse as a JSON object, otherwise the catch sets err.
                JObject joParam = JObject.Parse(JsonHelper.getDestValue(joInParam, "params[0]"));
                string adm = JsonHelper.getDestValue(joInParam, "insuAdmObj");
                JObject joAdm = adm == "" ? new JObject() : JObject.Parse(adm);
                // A key's value comes from params[0] unless it is empty there, in which case
                // insuAdmObj is used.
                Func<string, string> get = k => JsonHelper.getDestValue(joParam, k) != "" ? JsonHelper.getDestValue(joParam, k) : JsonHelper.getDestValue(joAdm, k);

                Global.pat.admID = get("admID");
                // A non-numeric admID leaves adm_Dr at 0, because TryParse writes 0 on failure.
                int.TryParse(Global.pat.admID, out Global.pat.adm_Dr);
                Global.pat.recordID = get("recordID");
                Global.pat.billID = get("billID");
                // admType is fixed to 1, marking every request here as outpatient.
                Global.pat.admType = 1;//1门诊2住院
                Global.pat.psn_no = get("psn_no");
                Global.pat.insuType = get("insutype");
                // med_type defaults to "11" when neither source supplies it.
                Global.pat.medType = get("med_type") == "" ? "11" : get("med_type");
                Global.pat.mdtrtcertType = get("mdtrt_cert_type");
                Global.pat.mdtrtcertNO = get("mdtrt_cert_no");
                Global.pat.insuplc_admdvs = get("insuplc_admdvs");
                Global.pat.mdtrtID = get("mdtrt_id");
                MSettl.payAuthNo = get("payAuthNo");
                MSettl.payOrdId = Global.pat.payOrdId = get("payOrdId");
                MSettl.payToken = get("payToken");
                // Without medOrgOrd, it is built from admID and billID; for example, admID 1001
                // and billID 55 give "1001-55".
                MSettl.medOrgOrd = get("medOrgOrd") == "" ? Global.pat.admID + "-" + Global.pat.billID : get("medOrgOrd");
            }
            catch (Exception ex)
            {
                // Fields assigned before the exception keep their new values.
                err = "移动支付入参解析异常：" + ex.Message;
            }
        }

        /// <summary>
        /// 门诊移动支付结算：上传本次费用（6201）并下单（6202）
        /// </summary>
        public int MobilePaySettlement(out string outParam)
        {
            CallResult fee = hBus.getFeeDetail();
            if (fee.Code < 0)
            {
                outParam = fee.Data;
                return -1;
            }
            JArray jaFee = new JArray();
            decimal sumamt = 0;
            foreach (JObject row in JArray.Parse(fee.Data))
            {
                // Rows flagged validFlag "N" are neither uploaded nor added to the total.
                if (JsonHelper.getDestValue(row, "validFlag") == "N") continue;
                // Each row's batch number matches the chrgBchno sent in the upload.
                row["chrg_bchno"] = Global.pat.adm_Dr.ToString();
                row["med_type"] = Global.pat.medType;
                // The upload total is the sum of the kept rows; for example, 12.50 and 7.30 give
                // 19.80.
                sumamt += decimal.Parse(JsonHelper.getDestValue(row, "det_item_fee_sumamt"));
                jaFee.Add(row);
            }
            if (jaFee.Count == 0)
            {
                outParam = "没有需要支付的费用！";
                return -1;
            }

            JObject joUpload = new JObject();
            joUpload.Add("payAuthNo", MSettl.payAuthNo);
            joUpload.Add("psnNo", Global.pat.psn_no);
            joUpload.Add("insutype", Global.pat.insuType);
            joUpload.Add("medType", Global.pat.medType);
            joUpload.Add("mdtrtCertType", Global.pat.mdtrtcertType);
            joUpload.Add("mdtrtCertNo", Global.pat.mdtrtcertNO);
            joUpload.Add("insuplcAdmdvs", Global.pat.insuplc_admdvs);
            joUpload.Add("medOrgOrd", MSettl.medOrgOrd);
            joUpload.Add("chrgBchno", Global.pat.adm_Dr.ToString());
            joUpload.Add("medfeeSumamt", sumamt);
            joUpload.Add("feedetailList", jaFee);
            // The upload reply provides payOrdId and payToken, which replace the constructor's
            // values and are used by order().
            JObject joRtn = invoker.invokeCenterService(TradeEnum.MobilePayFeeUpload, joUpload);
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
            MSettl.payOrdId = Global.pat.payOrdId = JsonHelper.getDestValue(joRtn, "output.payOrdId");
            MSettl.payToken = JsonHelper.getDestValue(joRtn, "output.payToken");

            //费用保存到医保平台
            if (mIS.insertFee(jaFee, out outParam) != 0) return -1;

            joRtn = invoker.invokeCenterService(TradeEnum.MobilePayOrder, order());
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;

            // The caller receives the order output together with payToken and medOrgOrd, so it can
            // later rebuild this object for query, confirm or refund.
            JObject joOut = JObject.Parse(JsonHelper.getDestValue(joRtn, "output"));
            joOut["payToken"] = MSettl.payToken;
            joOut["medOrgOrd"] = MSettl.medOrgOrd;
            outParam = JsonHelper.setIrisReturnValue(0, "移动支付下单成功", joOut).ToString();
            return 0;
        }

        /// <summary>
        /// 医保移动支付状态查询（6301）
        /// </summary>
        public int MobilePayQuery(out string outParam)
        {
            if (query(out JObject joRtn, out outParam) != 0)
            {
                // Failure text is wrapped as an exception JSON; success returns the center's
                // output node.
                outParam = JsonHelper.setExceptionJson(-1, "移动支付状态查询", outParam).ToString();
                return -1;
            }
            outParam = JsonHelper.setIrisReturnValue(0, "查询成功", (JObject)joRtn["output"]).ToString();
            return 0;
        }

        /// <summary>
        /// 门诊共济移动支付确费：下单异常的订单，查询中心状态，未支付的重新下单，已支付的确认
        /// </summary>
        public int MobilePayConfirmSettlement(out string outParam)
        {
            if (query(out JObject joRtn, out outParam) != 0) return -1;
            // Status "1" leads to a new order, and the status is then taken from the order reply
            // instead of the query.
            if (MSettl.ordStas == "1")
            {
                joRtn = invoker.invokeCenterService(TradeEnum.MobilePayOrder, order());
                if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
                MSettl.ordStas = JsonHelper.getDestValue(joRtn, "output.ordStas");
            }
            // Only status "6" is confirmed. For example, a query giving "1" followed by an order
            // giving "6" succeeds, while any other final status returns the message.
            if (MSettl.ordStas != "6")
            {
                outParam = "订单[" + MSettl.payOrdId + "]状态为" + MSettl.ordStas + "，不能确费！";
                return -1;
            }
            // joRtn is the order reply if a new order was placed, otherwise the query reply.
            outParam = JsonHelper.setIrisReturnValue(0, "确费成功", (JObject)joRtn["output"]).ToString();
            return 0;
        }

        /// <summary>
        /// 门诊移动支付退费：onlineYBFalg 为 Y 时向中心退订单的未退金额（6203），再删除医保平台费用
        /// </summary>
        public int MobilePayCancelSettlement(out string outParam)
        {
            JObject joOut = null;
            // With the default empty flag, no refund is sent and only the platform fees are
            // deleted.
            if (MSettl.onlineYBFalg == "Y")
            {
                if (query(out JObject joOrd, out outParam) != 0) return -1;
                JObject joRefd = new JObject();
                joRefd.Add("payOrdId", MSettl.payOrdId);
                // The refund serial is medOrgOrd followed by a yyyyMMddHHmmss timestamp, so
                // repeated refunds of one order get different serials.
                joRefd.Add("appRefdSn", MSettl.medOrgOrd + DateTime.Now.ToString("yyyyMMddHHmmss"));
                joRefd.Add("appRefdTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // Refunds what has not yet been refunded; for example, feeSumamt 100.00 and
                // refdAmt 30.00 give 70.00.
                joRefd.Add("totlRefdAmt", joOrd["output"].Value<decimal>("feeSumamt") - joOrd["output"].Value<decimal>("refdAmt"));
                joRefd.Add("refdType", "ALL");
                joRefd.Add("payAuthNo", MSettl.payAuthNo);
                JObject joRtn = invoker.invokeCenterService(TradeEnum.MobilePayRefund, joRefd);
                if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
                joOut = (JObject)joRtn["output"];
            }
            // Platform fees are deleted only after any refund succeeds; joOut stays null when no
            // refund was made.
            if (mIS.deleteFee(out outParam) != 0) return -1;
            outParam = JsonHelper.setIrisReturnValue(0, "退费成功", joOut).ToString();
            return 0;
        }

        /// <summary>
        /// Builds the order request from the current MSettl values, so it must follow the upload or
        /// constructor that set them.
        /// </summary>
        private JObject order()
        {
            JObject joOrder = new JObject();
            joOrder.Add("payAuthNo", MSettl.payAuthNo);
            joOrder.Add("payOrdId", MSettl.payOrdId);
            joOrder.Add("payToken", MSettl.payToken);
            joOrder.Add("orgCodg", Global.inf.hospitalNO);
            return joOrder;
        }

        /// <summary>
        /// Besides returning the reply, query stores the order status in MSettl.ordStas, which
        /// MobilePayConfirmSettlement reads.
        /// </summary>
        private int query(out JObject joRtn, out string err)
        {
            JObject joQuery = new JObject();
            joQuery.Add("payOrdId", MSettl.payOrdId);
            joQuery.Add("payToken", MSettl.payToken);
            joQuery.Add("orgCodg", Global.inf.hospitalNO);
            joRtn = invoker.invokeCenterService(TradeEnum.MobilePayQuery, joQuery);
            if (JsonHelper.parseCenterRtnValue(joRtn, out err) != 0) return -1;
            MSettl.ordStas = JsonHelper.getDestValue(joRtn, "output.ordStas");
            return 0;
        }
    }
}
