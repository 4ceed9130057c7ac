/*
 * Reads the patient's card according to the configured card type, stores the identity fields in
 * the global patient, then queries the center for full patient info. Type "02" uses the shared
 * reader's electronic-credential query, "04" reads an ID card, and "03" reads a physical insurance
 * card through one of two readers chosen by hospital number. Each branch fills the credential and
 * identity fields that trade1101 sends. Read failures return Error, a failed center query returns
 * Exception, and any thrown exception is caught and returned as Error.
 */
using System;
using System.Threading;
using Newtonsoft.Json.Linq;
using DordaVik.CardReaders;
using DordaVik.Common;
using DordaVik.Helper;

using DordaVik.Variables;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.ReadCard
{
    class ReadCardProcess : AbstractProcess
    {
        private static readonly Semaphore semaphore = new Semaphore(1, 1); // 初始计数为1的信号量

        public override CallResult Process(JObject input)
        {
            outParam = "";

            try
            {
                #region 调用读卡组件查询用户信息并返回

                {
                    #region 根据当前卡介质类型，读取用户基本信息

                    //根据卡类型进行后续操作

                    Global.pat.certType = "01";
                    // The card types are tested with separate ifs, not else-if. certType defaults
                    // to "01" beforehand, and a type that matches no branch goes straight to
                    // trade1101 with whatever the global patient already holds.
                    if (Global.ssmp.cardType == "02")//电子凭证调用标准组件
                    {
                        Global.pat.mdtrtcertType = "01";
                        CardReader ICCReader = CardReader.Instance;
                        // A zero return from ECQuery only means the call ran; the JSON body must
                        // also carry code "0".
                        if (ICCReader.ECQuery(out outParam) != 0)
                        {
                            outParam = "读电子凭证失败！" + outParam;
                            return Error(outParam);
                        }

                        JObject output = JObject.Parse(outParam);
                        if (output["code"].ToString() != "0")
                        {
                            outParam = "读电子凭证失败！" + output["message"].ToString();
                            return Error(outParam);
                        }

                        // The token, id type, id number and name fill the fields that trade1101
                        // sends.
                        Global.pat.mdtrtcertNO = JsonHelper.getDestValue(output, "data.ecToken");
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(output, "data.insuOrg");
                        Global.pat.certType = JsonHelper.getDestValue(output, "data.idType");
                        Global.pat.certNO = JsonHelper.getDestValue(output, "data.idNo");
                        Global.pat.name = JsonHelper.getDestValue(output, "data.userName");

                    }
                    if (Global.ssmp.cardType == "04")//身份证
                    {
                        // A non-empty SearchAdmKey on the card record makes SearchAdmCode the
                        // insured-area code before the read.
                        if (Global.pat.card.SearchAdmKey != "") Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                        Global.pat.mdtrtcertType = "02";
                        Global.pat.certType = "01";
                        // Cleared so a serial number left from an earlier card read is not sent as
                        // card_sn.
                        Global.pat.card.SN = "";
                        CardReader ICCReader = CardReader.Instance;
                        if (ICCReader.ReadSFZ(out outParam) != 0)
                        {
                            outParam = "读身份证失败！" + outParam;
                            return Error(outParam);
                        }
                        // Only the credential number comes from the ID card; certNO and name keep
                        // whatever the global patient already holds when trade1101 sends them.
                        Global.pat.mdtrtcertNO = JsonHelper.getDestValue(JObject.Parse(outParam), "IDCardNo");
                    }
                    if (Global.ssmp.cardType == "03")//实体医保卡
                    {
                        // One hospital number uses the shared reader configured with a URL and
                        // area code; every other hospital opens a separate reader on USB1.
                        if (Global.inf.hospitalNO == "H44030305189")
                        {
                            CardReader ICCReader = CardReader.Instance;
                            Global.pat.mdtrtcertType = "03";

                            string SocialSecurityCardInfo = "";
                            string strMsg = "";
                            Global.writeLog_debug(string.Format("调用单例模式类,程序应用域：{0}--{1}", AppDomain.CurrentDomain.FriendlyName, AppDomain.CurrentDomain.Id));

                            ICCReader.Initialize(Global.inf.cardURL, Global.inf.areaCode);//初始化，设置读卡URL和地区编码
                            // 创建一个新的 Mutex 实例
                            string mutexName = @"Global\MyApp_InitializedMutex";
                            bool createdNew;
                            // Init runs only when this call created the named mutex; if the mutex
                            // already exists, Init is skipped and the read goes ahead.
                            using (Mutex mutex = new Mutex(true, mutexName, out createdNew))
                            {
                                if (createdNew)
                                {
                                    Global.writeLog_debug("Mutex", semaphore.ToString(), "检测到未初始化，准备初始化！");
                                    try
                                    {
                                        if (ICCReader.Init() != 0)
                                        {
                                            outParam = "读社保卡，初始化失败！";
                                            return Error("读社保卡");
                                        }
                                        Global.writeLog_debug("Mutex 初始化完成！");
                                    }
                                    catch (Exception initEx)
                                    {
                                        Global.writeLog_debug("初始化过程中发生异常: " + initEx.Message);
                                        outParam = "初始化过程中发生错误！";
                                        return Error("初始化失败");
                                    }
                                }
                                else
                                {
                                    Global.writeLog_debug("Mutex 检测到已初始化！");
                                }
                                // Ownership is requested in the constructor but granted only to
                                // the creator, so only the creator releases it; releasing an
                                // unowned mutex throws.
                                if (createdNew) mutex.ReleaseMutex();
                            }
                            // The card data comes back as one '|'-separated string. Positions 1 to
                            // 5 are taken as the insured area, certificate number, card number,
                            // card serial and name.
                            if (ICCReader.ReadCardBas(out SocialSecurityCardInfo, out strMsg) != 0)
                            {
                                outParam = "读社保卡，获取卡信息失败！" + SocialSecurityCardInfo;
                                return Error("读社保卡");
                            }
                            Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 1, "|");
                            Global.pat.certNO = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 2, "|");
                            Global.pat.card.NO = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 3, "|");
                            Global.pat.card.SN = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 4, "|");
                            Global.pat.name = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 5, "|");

                            Global.pat.certType = "01";
                            Global.pat.mdtrtcertType = "03";
                            Global.pat.mdtrtcertNO = Global.pat.certNO;
                            // An insured-area code starting with "44" keeps certNO as the
                            // credential number, and any other code switches it to the card
                            // number. A code shorter than two characters makes Substring throw,
                            // which the outer catch turns into an Error.
                            if (Global.pat.insuplc_admdvs.Substring(0, 2) != "44")
                            {
                                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                            }
                            trade1101(out outParam);

                        }
                        else
                        {
                            Global.pat.mdtrtcertType = "03";
                            string SocialSecurityCardInfo = "";
                            CardReaderByHdEmb ICCReader = new CardReaderByHdEmb();
                            if (ICCReader.ICC_Reader_Open("USB1", out errMsg) != 0)
                            {
                            }

                            // This reader returns the same '|' layout, parsed at the same
                            // positions as the shared-reader branch.
                            if (ICCReader.ReadCardBas(3, out SocialSecurityCardInfo) != 0)
                            {
                                outParam = "读社保卡，获取卡信息失败！" + SocialSecurityCardInfo;
                                return Error("读社保卡USB1");
                            }
                            Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 1, "|");
                            Global.pat.certNO = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 2, "|");
                            Global.pat.card.NO = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 3, "|");
                            Global.pat.card.SN = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 4, "|");
                            Global.pat.name = tools.getDestPosStrBySpliterCardInfo(SocialSecurityCardInfo, 5, "|");

                            Global.pat.certType = "01";
                            Global.pat.mdtrtcertType = "03";
                            Global.pat.mdtrtcertNO = Global.pat.certNO;
                            if (Global.pat.insuplc_admdvs.Substring(0, 2) != "44")
                            {
                                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                            }
                        }
                    }
                    #endregion
                }

                // Every card path that does not return early ends here. On success the center's
                // response JSON is in outParam; on failure trade1101's message is wrapped in an
                // Exception result.
                if (trade1101(out outParam) == 0)//用读卡信息再查询用户信息
                {
                    return Success();
                }
                else
                {
                    return Exception(-1, "读卡", outParam);
                }


                #endregion

            }
            catch (Exception ex)
            {
                return Error("异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Sends the global patient's credential and identity fields to the PatientInfo center
        /// service, wrapped under "data". It returns 0 with the response JSON in outParam, or -1
        /// with a prefixed error message. On success it also copies insured area, certificate
        /// number and person number back into the global patient.
        /// </summary>
        public int trade1101(out string outParam)
        {
            JObject sInput = new JObject();

            sInput.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            sInput.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            sInput.Add("card_sn", Global.pat.card.SN);
            sInput.Add("psn_cert_type", Global.pat.certType);
            sInput.Add("certno", Global.pat.certNO);
            sInput.Add("psn_name", Global.pat.name);

            JObject params_info = new JObject();
            params_info.Add("data", sInput);
            JObject resultObj = invoker.invokeCenterService(TradeEnum.PatientInfo, params_info);
            if (JsonHelper.parseCenterRtnValue(resultObj, out outParam) != 0)
            {

                outParam = "读卡失败：" + outParam;
                return -1;
            }
            outParam = resultObj.ToString();
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(outParam), "output.insuinfo.insuplc_admdvs");
            Global.pat.certNO = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.certno");
            Global.pat.psn_no = JsonHelper.getDestValue(JObject.Parse(outParam), "output.baseinfo.psn_no");
            // Removes backslashes and the quotes around embedded braces, so JSON held as escaped
            // text becomes nested objects. Example: "baseinfo":"{\"psn_no\":\"1\"}" becomes
            // "baseinfo":{"psn_no":"1"}.
            outParam = outParam.Replace("\\", "").Replace("\"{", "{").Replace("}\"", "}");
            return 0;
        }
    }
}
