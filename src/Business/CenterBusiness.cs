/*
 * Sends medical insurance center transactions through InvokeHelper and reports each outcome as 0
 * or -1. Most methods build a data object from the current patient in Global.pat, wrap it under
 * "data", and call invoke, which puts the center's full reply into outParam on success and its
 * error text on failure. signIn instead wraps its data under "signIn" and stores the sign number
 * in Global.curEvt. The directory methods return the reply object for the caller to check.
 * DownDirecotry and SaveFile go in that order, because SaveFile reads file_qury_no and filename
 * from DownDirecotry's reply.
 */
using System;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保中心交易（签到、撤销、目录下载、身份认证、密码校验）
    /// </summary>
    public class CenterBusiness
    {
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 9001 签到：成功后 Global.curEvt.signno 为签到编号；失败时 joRtn 含 err_msg
        /// </summary>
        public int signIn(out JObject joRtn)
        {
            JObject joSignIn = new JObject();
            joSignIn.Add("opter_no", Global.user.ID);
            joSignIn.Add("mac", Global.curEvt.mac);
            joSignIn.Add("ip", Global.curEvt.ip);
            JObject joInput = new JObject();
            joInput.Add("signIn", joSignIn);
            // The operator, MAC and IP come from global state, so the user and the current event
            // must be set before sign-in.
            joRtn = invoker.invokeCenterService(TradeEnum.SignIn, joInput);
            if (JsonHelper.parseCenterRtnValue(joRtn, out string err) != 0)
            {
                // The error text is written into the reply, so the caller can read it from joRtn
                // alone.
                joRtn["err_msg"] = err;
                return -1;
            }
            // Set only on success, so a failed sign-in leaves the previous sign number in place.
            Global.curEvt.signno = JsonHelper.getDestValue(joRtn, "output.signinoutb.sign_no");
            return 0;
        }

        /// <summary>
        /// 就诊凭证信息（人员编号、就诊ID、住院/门诊号）
        /// </summary>
        private JObject mdtrtData()
        {
            JObject joData = new JObject();
            joData.Add("psn_no", Global.pat.psn_no);
            joData.Add("mdtrt_id", Global.pat.mdtrtID);
            joData.Add("ipt_otp_no", Global.pat.admID);
            // ipt_otp_no carries the HIS admission ID.
            return joData;
        }

        /// <summary>
        /// 调用中心并解析：成功时 outParam 为中心返回报文，失败时为错误信息
        /// </summary>
        private int invoke(TradeEnum trade, JObject joData, out string outParam)
        {
            JObject joInput = new JObject();
            joInput.Add("data", joData);
            JObject joRtn = invoker.invokeCenterService(trade, joInput);
            // On failure, parseCenterRtnValue has already written the error into outParam. On
            // success, that value is replaced with the whole reply.
            if (JsonHelper.parseCenterRtnValue(joRtn, out outParam) != 0)
                return -1;
            outParam = joRtn.ToString();
            return 0;
        }

        /// <summary>
        /// 撤销登记：2202 门诊挂号撤销、2404 入院办理撤销、2405 出院办理撤销
        /// </summary>
        public int cancleRegister(TradeEnum trade, out string outParam)
        {
            return invoke(trade, mdtrtData(), out outParam);
        }

        /// <summary>
        /// 撤销费用明细：2205 门诊、2302 住院（"0000" 为该就诊全部未结算明细）
        /// </summary>
        public int cancleFeeUpload(TradeEnum trade, out string outParam)
        {
            JObject joData = mdtrtData();
            // The batch number and the detail serial are both "0000", which selects the whole
            // visit instead of one batch.
            joData.Add("chrg_bchno", "0000");
            joData.Add("feedetl_sn", "0000");
            return invoke(trade, joData, out outParam);
        }

        /// <summary>
        /// 撤销结算：2208 门诊、2305 住院；成功时 outParam 为中心返回报文
        /// </summary>
        public int cancleSettlement(TradeEnum trade, out string outParam)
        {
            JObject joData = mdtrtData();
            // Global.pat.settlID must hold the settlement to cancel, and it is sent along with the
            // visit data.
            joData.Add("setl_id", Global.pat.settlID);
            return invoke(trade, joData, out outParam);
        }

        /// <summary>
        /// 身份认证（1161 读电子凭证/社保卡）：成功时 outParam 为中心返回报文（output.ecinfo / output.cardinfo）
        /// </summary>
        public int Authenticate(out string outParam)
        {
            JObject joData = new JObject();
            joData.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            joData.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            joData.Add("card_sn", Global.pat.card.SN);
            joData.Add("psn_cert_type", Global.pat.certType);
            joData.Add("certno", Global.pat.certNO);
            joData.Add("psn_name", Global.pat.name);
            joData.Add("begntime", Common.Utils.GetShortDateTimeNow());
            return invoke(TradeEnum.ReadCardInfo, joData, out outParam);
        }

        /// <summary>
        /// 社保卡密码校验
        /// </summary>
        public int CheckInsuCardPassWord(TradeEnum trade, out string outParam)
        {
            JObject joData = new JObject();
            joData.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            // When no card number has been read, the credential number is sent in its place.
            joData.Add("mdtrt_cert_no", Global.pat.card.NO == "" ? Global.pat.mdtrtcertNO : Global.pat.card.NO);
            joData.Add("card_sn", Global.pat.card.SN);
            joData.Add("psn_cert_type", Global.pat.certType);
            joData.Add("certno", Global.pat.certNO);
            joData.Add("psn_name", Global.pat.name);
            return invoke(trade, joData, out outParam);
        }

        /// <summary>
        /// 目录下载（1301..1315、1901）：返回中心报文，output.filename 为待下载的文件
        /// </summary>
        public JObject DownDirecotry(TradeEnum trade, string ver)
        {
            JObject joData = new JObject();
            joData.Add("ver", ver);
            JObject joInput = new JObject();
            joInput.Add("data", joData);
            // The reply is returned without parsing, so the caller must check its status itself.
            return invoker.invokeCenterService(trade, joInput);
        }

        /// <summary>
        /// 9102 下载目录文件并保存：返回 errorCode/errorMessage 与 filePath
        /// </summary>
        public JObject SaveFile(JObject joCenterRtn, string ver)
        {
            JObject joDownload = new JObject();
            joDownload.Add("file_qury_no", JsonHelper.getDestValue(joCenterRtn, "output.file_qury_no"));
            joDownload.Add("filename", JsonHelper.getDestValue(joCenterRtn, "output.filename"));
            joDownload.Add("fixmedins_code", Global.inf.hospitalNO);
            JObject joInput = new JObject();
            joInput.Add("fsDownloadIn", joDownload);
            // Uses REST mode and the file-download trade code. The returned object carries the
            // error fields and the saved path.
            return invoker.DownloadCenterFile(JsonHelper.setCenterInpar(TradeEnum.FileDownload.GetCode(), joInput), ModeEnum.REST);
        }
    }
}
