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
            /// Y：医保部分线上支付，退费时向中心退医保；N：只撤销本地结算
            /// </summary>
            public string onlineYBFalg = "";
            public string payAuthNo = "", payOrdId = "", payToken = "", medOrgOrd = "", ordStas = "";
        }

        public MobileSettlement MSettl = new MobileSettlement();
        private JObject joParam;
        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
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
                joParam = JObject.Parse(JsonHelper.getDestValue(joInParam, "params[0]"));
                string adm = JsonHelper.getDestValue(joInParam, "insuAdmObj");
                JObject joAdm = adm == "" ? new JObject() : JObject.Parse(adm);
                Func<string, string> get = k => JsonHelper.getDestValue(joParam, k) != "" ? JsonHelper.getDestValue(joParam, k) : JsonHelper.getDestValue(joAdm, k);

                Global.pat.admID = get("admID");
                Global.pat.adm_Dr = int.Parse(Global.pat.admID);
                Global.pat.recordID = get("recordID");
                Global.pat.billID = get("billID");
                Global.pat.admType = 1;//1门诊2住院
                Global.pat.psn_no = get("psn_no");
                Global.pat.insuType = get("insutype");
                Global.pat.medType = get("med_type") == "" ? "11" : get("med_type");
                Global.pat.mdtrtcertType = get("mdtrt_cert_type");
                Global.pat.mdtrtcertNO = get("mdtrt_cert_no");
                Global.pat.insuplc_admdvs = get("insuplc_admdvs");
                Global.pat.mdtrtID = get("mdtrt_id");
                Global.pat.settlID = get("setl_id");
                MSettl.payAuthNo = get("payAuthNo");
                MSettl.payOrdId = Global.pat.payOrdId = get("payOrdId");
                MSettl.payToken = get("payToken");
                MSettl.medOrgOrd = get("medOrgOrd") == "" ? Global.pat.admID + "-" + Global.pat.billID : get("medOrgOrd");
            }
            catch (Exception ex)
            {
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
                if (JsonHelper.getDestValue(row, "validFlag") == "N") continue;
                row["chrg_bchno"] = Global.pat.adm_Dr.ToString();
                row["med_type"] = Global.pat.medType;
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
            JObject joRtn = invoker.invokeCenterService(TradeEnum.MobilePayFeeUpload, joUpload);
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
            MSettl.payOrdId = Global.pat.payOrdId = JsonHelper.getDestValue(joRtn, "output.payOrdId");
            MSettl.payToken = JsonHelper.getDestValue(joRtn, "output.payToken");

            //费用保存到医保平台
            if (mIS.insertFee(jaFee, out outParam) != 0) return -1;

            JObject joOrder = new JObject();
            joOrder.Add("payAuthNo", MSettl.payAuthNo);
            joOrder.Add("payOrdId", MSettl.payOrdId);
            joOrder.Add("payToken", MSettl.payToken);
            joOrder.Add("orgCodg", Global.inf.hospitalNO);
            joRtn = invoker.invokeCenterService(TradeEnum.MobilePayOrder, joOrder);
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;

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
                outParam = JsonHelper.setExceptionJson(-1, "移动支付状态查询", outParam).ToString();
                return -1;
            }
            outParam = JsonHelper.setIrisReturnValue(0, "查询成功", (JObject)joRtn["output"]).ToString();
            return 0;
        }

        /// <summary>
        /// 门诊共济移动支付确费：订单在中心已结算而本地未记录时，补存结算信息并返回HIS
        /// </summary>
        public int MobilePayConfirmSettlement(out string outParam)
        {
            if (query(out JObject joRtn, out outParam) != 0) return -1;
            JObject setlinfo = joRtn.SelectToken("output.extData.setlinfo") as JObject;
            if (setlinfo == null)
            {
                outParam = "订单未结算，状态：" + MSettl.ordStas;
                return -1;
            }
            // 组织成结算交易的返回格式保存
            JObject panel = new JObject();
            panel.Add("output", joRtn["output"]["extData"].DeepClone());
            Global.pat.mdtrtID = JsonHelper.getDestValue(setlinfo, "mdtrt_id");
            if (mIS.saveSettlement(panel, out outParam) != 0) return -1;
            if (mIS.saveSettlementDetail(panel, out outParam) != 0) return -1;
            if (hIS.returnOutpatSettlementInfo(joParam, setlinfo, out outParam) != 0) return -1;
            hBus.returnToFrontEndAfterSettlement(panel, JObject.Parse(outParam), out outParam);
            outParam = JsonHelper.setIrisReturnValue(0, "确费成功", JObject.Parse(outParam)).ToString();
            return 0;
        }

        /// <summary>
        /// 门诊移动支付退费：onlineYBFalg 为 Y 时先向中心退医保部分（6203），再撤销本地结算与费用
        /// </summary>
        public int MobilePayCancelSettlement(out string outParam)
        {
            if (MSettl.onlineYBFalg == "Y")
            {
                if (query(out JObject joOrd, out outParam) != 0) return -1;
                JObject joRefd = new JObject();
                joRefd.Add("payOrdId", MSettl.payOrdId);
                joRefd.Add("appRefdSn", MSettl.medOrgOrd + DateTime.Now.ToString("yyyyMMddHHmmss"));
                joRefd.Add("appRefdTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joRefd.Add("totlRefdAmt", joOrd["output"]["feeSumamt"]);
                joRefd.Add("psnAcctRefdAmt", joOrd["output"]["psnAcctPay"]);
                joRefd.Add("fundRefdAmt", joOrd["output"]["fundPay"]);
                joRefd.Add("cashRefdAmt", joOrd["output"]["ownPayAmt"]);
                joRefd.Add("refdType", "ALL");
                joRefd.Add("payAuthNo", MSettl.payAuthNo);
                JObject joRtn = invoker.invokeCenterService(TradeEnum.MobilePayRefund, joRefd);
                if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0) return -1;
            }
            if (Global.pat.settlID != "" && mIS.cancleSettlement(Global.pat.settlID, out outParam) != 0) return -1;
            if (hIS.cancleSettlementInfo(joParam, out outParam) != 0) return -1;
            if (mIS.deleteFee(out outParam) != 0) return -1;
            outParam = JsonHelper.setIrisReturnValue(0, "退费成功", null).ToString();
            return 0;
        }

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
