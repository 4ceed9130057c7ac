/*
 * Reads a patient's credential in one of several ways and loads the result into the shared
 * Global.pat record. A ChooseCard dialog picks the credential kind. Process then reads it from an
 * electronic-credential reader, a two-call face-authentication service, an ID card reader, a
 * social security card reader or typed input. Each branch fills Global.pat and calls trade1101,
 * which posts the credential to the center service and passes the reply to parsePatient to
 * overwrite patient fields. Social security card reads run the reader's Init only while no named
 * system mutex exists; the creating handle is kept in a static field. trade1161 is another
 * center-service read that also ends in parsePatient.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Entity;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using DordaVik.CardReaders;
using DordaVik.Business;

// 读卡
namespace DordaVik.Business
{
    /// <summary>
    /// Apart from the two static fields the class holds no state, so the kept mutex handle outlives
    /// each instance and each call to Process.
    /// </summary>
    class ReadCardProcess : AbstractProcess
    {

        // 添加一个全局信号量，初始为1（表示资源可用），最大为1（只能有一个线程访问）
        private static readonly Semaphore semaphore = new Semaphore(1, 1);
        // 初始化成功后保留的互斥体句柄
        private static Mutex initializedMutex;

        // 读卡
        public override CallResult Process(JObject input)
        {
            // The dialog is created before the try so the finally block disposes it on every path,
            // including early returns and exceptions.
            ChooseCard chooseCardForm = new ChooseCard();

            CardReader cardReader = CardReader.Instance;

            string strReturn;
            try
            {
                chooseCardForm.TopMost = true;
                // Any dialog result other than OK ends the call as a cancelled read.
                DialogResult dr = tools.ShowAppDiaglog(chooseCardForm);

                if (dr == DialogResult.OK)
                {
                    // These values are reset before any branch runs, so a branch that does not set
                    // them sends them rather than values left from an earlier read.
                    Global.businessType = "";
                    Global.pat.certType = "01";
                    if (chooseCardForm.cardType == "01" || chooseCardForm.cardType == "05")
                    { // 电子凭证
                        if (chooseCardForm.cardType == "01")
                        {
                            Global.pat.mdtrtcertType = "01";
                            Global.businessType = chooseCardForm.businessType;
                            // A nonzero reader status fails with the reader's text. A zero status
                            // still needs the JSON reply's code to be "0" before its data fields
                            // are used.
                            if (cardReader.ECQuery(out strReturn) != 0)
                            {
                                outParam = "读电子凭证失败！" + strReturn;
                                return Error(outParam);
                            }
                            // JObject.Parse throws on text that is not JSON, and the outer catch
                            // turns that into an error result.
                            JObject joECResult = JObject.Parse(strReturn);
                            if (joECResult["code"].ToString() != "0")
                            {
                                outParam = "读电子凭证失败！" + joECResult["message"].ToString();
                                return Error(outParam);
                            }
                            // The ecToken also serves as the credential number that trade1101
                            // sends.
                            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joECResult, "data.ecToken");
                            Global.pat.ecToken = Global.pat.mdtrtcertNO;
                            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joECResult, "data.insuOrg");
                            Global.pat.certType = JsonHelper.getDestValue(joECResult, "data.idType");
                            Global.pat.certNO = JsonHelper.getDestValue(joECResult, "data.idNo");
                            Global.pat.name = JsonHelper.getDestValue(joECResult, "data.userName");
                            // The return code of trade1101 is not inspected here; Parse receives
                            // either its error text or the reply JSON through outParam.
                            trade1101(out outParam);
                            return Parse(outParam);
                        }
                        else
                        {
                            Global.pat.mdtrtcertType = "01";
                            Global.pat.certType = "01";
                            // Random.Next yields a non-negative int, which becomes outBizNo for
                            // both the auth request and the check request below.
                            Random random = new Random();
                            int outBizNo = random.Next();
                            JObject joAuthData=new JObject();
                            joAuthData.Add("operatorId",Global.user.ID);
                            joAuthData.Add("operatorName", Global.user.name);
                            // The auth request carries a fixed office id and name, while the check
                            // request uses the logged-in user's office fields.
                            joAuthData.Add("officeId", "A10");
                            joAuthData.Add("officeName", "眼科");
                            joAuthData.Add("orgId", Global.inf.hospitalNO);
                            joAuthData.Add("businessType", chooseCardForm.businessType);
                            joAuthData.Add("outBizNo", outBizNo);
                            joAuthData.Add("extData", "");

                            JObject joAuth = new JObject();
                            joAuth.Add("orgId", Global.inf.hospitalNO);
                            joAuth.Add("transType", "cn.nhsa.ec.auth");
                            joAuth.Add("data", joAuthData);
                            joAuth.Add("extData", "");
                            string jsonResult;
                            // Success is decided only by the code field of the reply; the value
                            // returned by ReadECToken is not used.
                            cardReader.ReadECToken(Global.inf.ecURL, joAuth.ToString(), out jsonResult);
                            if (JsonHelper.getDestValue(JObject.Parse(jsonResult), "code") != "0")
                            {
                                outParam = "调用刷脸认证接口cn.nhsa.ec.auth失败：" + jsonResult;
                                return Error(outParam);
                            }
                            // authNo from the auth reply is what the check call sends to get the
                            // person's identity back.
                            string authNo = JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.authNo");

                            JObject joCheckData = new JObject();
                            joCheckData.Add("orgId", Global.inf.hospitalNO);
                            // The check request sends the same outBizNo as the auth request.
                            joCheckData.Add("outBizNo", outBizNo);
                            joCheckData.Add("authNo", authNo);
                            joCheckData.Add("businessType", chooseCardForm.businessType);
                            joCheckData.Add("operatorId", Global.user.ID);
                            joCheckData.Add("operatorName", Global.user.name);
                            joCheckData.Add("officeId", Global.user.officeID);
                            joCheckData.Add("officeName", Global.user.officeName);
                            joCheckData.Add("extData", "");

                            JObject joCheck = new JObject();
                            joCheck.Add("orgId", Global.inf.hospitalNO);
                            joCheck.Add("transType", "cn.nhsa.auth.check");
                            joCheck.Add("data", joCheckData);
                            joCheck.Add("extra", "");
                            cardReader.ReadECToken(Global.inf.ecURL, joCheck.ToString(), out jsonResult);
                            if (JsonHelper.getDestValue(JObject.Parse(jsonResult), "code") != "0")
                            {
                                outParam = "调用刷脸授权获取医保身份接口cn.nhsa.auth.check失败：" + jsonResult;
                                return Error(outParam);
                            }
                            // Each field re-parses jsonResult. The identity is then copied into
                            // the credential and certificate fields, so trade1101 sends the token
                            // together with the id type and number.
                            Global.pat.ecToken= JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.ecToken");
                            Global.pat.name = JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.userName");
                            Global.pat.IDType= JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.idType");
                            Global.pat.IDNO = JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.idNo");
                            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(jsonResult), "data.insuOrg");

                            Global.pat.mdtrtcertNO = Global.pat.ecToken;
                            Global.pat.certType = Global.pat.IDType;
                            Global.pat.certNO = Global.pat.IDNO;

                            trade1101(out outParam);
                            return Parse(outParam);
                        }
                    }
                    else if (chooseCardForm.cardType == "02")
                    { // 身份证读卡
                        Global.pat.mdtrtcertType = "02";
                        // iReadStatus starts at -1, but every path that reaches the check below
                        // sets it to 0, because failures return early.
                        int iReadStatus = -1;
                        // 身份证输入
                        if (chooseCardForm.tbID.Text != "")
                        {
                            Global.pat.certType = "01";
                            Global.pat.certNO = Global.pat.mdtrtcertNO = chooseCardForm.tbID.Text;
                            Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                            iReadStatus = 0;
                        }
                        // 身份证
                        else
                        {
                            CardReaderBySSCardDriver sfzReader = new CardReaderBySSCardDriver();

                            if (sfzReader.ReadSFZ(out outParam) != 0)
                            {
                                outParam = "读身份证失败！" + outParam;
                                return Error(outParam);
                            }
                            Global.pat.certType = "01";
                            // Position 1 of the caret-separated reader output serves as both
                            // certNO and mdtrtcertNO.
                            Global.pat.certNO = Global.pat.mdtrtcertNO = tools.getDestPosStrBySpliterCardInfo(outParam, 1, "^");
                            Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                            iReadStatus = 0;
                        }

                        if (iReadStatus == 0)
                        {
                            trade1101(out outParam);
                        }

                        return Parse(outParam);
                    }
                    else if (chooseCardForm.cardType == "03")
                    {
                        Global.pat.mdtrtcertType = "03";
                        int iReadStatus = -1;

                        // 读社保卡
                        string cardInfo;
                        string psnInfo;
 
                        Global.writeLog_debug(string.Format("调用单例模式类,程序应用域：{0}--{1}", AppDomain.CurrentDomain.FriendlyName, AppDomain.CurrentDomain.Id));

                        // Initialize runs on every read, before the mutex check; only Init is
                        // guarded by the mutex.
                        cardReader.Initialize(Global.inf.cardURL, Global.inf.areaCode);

                        // 最快的检查/init() 防止重复执行的过程
                        var mutexId = @"Global\MyApp_InitializedMutex";
                        bool createdNew;
                        // With initiallyOwned true, this thread owns the mutex only when
                        // createdNew is true. Because the name is in the Global namespace, a
                        // handle held by another process also makes this read skip Init.
                        var mutex = new Mutex(true, mutexId, out createdNew);
                        if (createdNew)
                        {
                            Global.writeLog_debug("Mutex", semaphore.ToString(), "检测到未初始化，准备初始化！");
                            // Exceptions from Init are caught here rather than by the outer
                            // handler, so the owned mutex is released and disposed before
                            // returning.
                            try
                            {
                                if (cardReader.Init() != 0)
                                {
                                    outParam = "读社保卡，初始化失败！";
                                    // The mutex is released and closed, so the next read initializes again.
                                    mutex.ReleaseMutex();
                                    mutex.Dispose();
                                    return Error("读社保卡");
                                }

                                Global.writeLog_debug("Mutex 初始化完成！");
                             
                            }
                            catch (Exception ex)
                            {
                                Global.writeLog_debug("初始化过程中发生异常: " + ex.Message);
                                // 处理初始化失败的情况
                                outParam = "初始化过程中发生错误！";
                                mutex.ReleaseMutex();
                                mutex.Dispose();
                                return Error("初始化失败");
                            }
                        }
                        else
                        {
                            // 程序未退出时，已经执行初始化的逻辑
                            Global.writeLog_debug("Mutex 检测到已初始化！");
                            // This handle never owned the mutex, so it is only disposed and not
                            // released.
                            mutex.Dispose();
                        }
                        // 释放互斥体
                        if (createdNew)
                        {
                            // Release applies only to the creator, which owns the mutex; its
                            // handle is kept, so the name stays registered while the program runs.
                            mutex.ReleaseMutex();
                            initializedMutex = mutex;
                        }

                        // Card data is read on every call, whether or not Init ran in this one.
                        if (cardReader.ReadCardBas(out cardInfo, out psnInfo) != 0)
                        {
                            outParam = "读社保卡，获取卡信息失败！" + cardInfo;
                            return Error("读社保卡");
                        }

                        // 成功读取到社保卡
                        // 社保卡信息
                        Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliterCardInfo(cardInfo, 1, "|");
                        // Positions 1 to 5 of the pipe-separated cardInfo map in order to region
                        // code, certNO, card NO, card SN and name.
                        Global.pat.certNO = tools.getDestPosStrBySpliterCardInfo(cardInfo, 2, "|");
                        Global.pat.card.NO = tools.getDestPosStrBySpliterCardInfo(cardInfo, 3, "|");
                        Global.pat.card.SN = tools.getDestPosStrBySpliterCardInfo(cardInfo, 4, "|");
                        Global.pat.name = tools.getDestPosStrBySpliterCardInfo(cardInfo, 5, "|");

                        // certType comes from the dialog choice, not from the card.
                        Global.pat.certType = chooseCardForm.psnCertType;
                        Global.pat.mdtrtcertType = "03";
                        // mdtrtcertNO defaults to the certificate number. It switches to the card
                        // number when bYDSBK is set or the region code does not start with "44".
                        // For example, region "440100" keeps certNO and "110000" uses card.NO. A
                        // region shorter than two characters makes Substring throw, which the
                        // outer catch reports.
                        Global.pat.mdtrtcertNO = Global.pat.certNO;

                        if (chooseCardForm.bYDSBK)
                        {
                            Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }

                        if (Global.pat.insuplc_admdvs.Substring(0, 2) != "44")
                        {
                            Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }

                        trade1101(out outParam);

                        return Parse(outParam);
                    }
                    else if (chooseCardForm.cardType == "04")
                    { // 证件号码输入
                        // A typed certificate number is used with the type chosen in the dialog,
                        // and mdtrtcertType "99" is sent for this path.
                        Global.pat.certType = chooseCardForm.psnCertType;
                        Global.pat.certNO = Global.pat.mdtrtcertNO = chooseCardForm.tbID.Text;
                        Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                        Global.pat.mdtrtcertType = "99";
                        trade1101(out outParam);
                        return Parse(outParam);
                    }
                }
                else
                {
                    return Exception(-1, "读卡", "取消读卡");
                }
                // Reached only when the dialog returned OK with a cardType outside "01" to "05",
                // so no credential was read or sent.
                return Success();
            }
            catch (Exception exp)
            {
                return Error("异常：" + exp.Message);
            }
            finally
            {
                chooseCardForm.Dispose();
            }
        }

        // 交易1101
        public int trade1101(out string outParam)
        {
            // Returns 0 with the center reply JSON in outParam, or -1 with a message. All six
            // request fields come from Global.pat, so the caller must fill them first.
            outParam = "";
            string strMessage = "";
            JObject joInput = new JObject();
            JObject jsonData = new JObject();

            jsonData.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            jsonData.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            jsonData.Add("card_sn", Global.pat.card.SN);
            jsonData.Add("psn_cert_type", Global.pat.certType);
            jsonData.Add("certno", Global.pat.certNO);
            jsonData.Add("psn_name", Global.pat.name);

            joInput.Add("data", jsonData);


            JObject joRtn = invoker.invokeCenterService(TradeEnum.PatientInfo, joInput);
            // On failure Global.pat is left exactly as the caller set it, because parsePatient is
            // not reached.
            if (JsonHelper.parseCenterRtnValue(joRtn, out strMessage) != 0)
            {
                outParam = "获取病人信息失败：" + strMessage;
                return -1;
            }

            // outParam holds the raw reply before parsePatient rewrites certNO, certType and
            // mdtrtcertNO from it.
            outParam = joRtn.ToString();

            // 解析病人信息
            this.parsePatient(joRtn);
            return 0;
        }

        // 交易1161
        public int trade1161(out string outParam)
        {
            // Sends only the current time as begntime, so unlike trade1101 it needs nothing in
            // Global.pat beforehand.
            outParam = "";
            string strMessage = "";
            JObject joInput = new JObject();

            joInput.Add("begntime", Utils.GetShortDateTimeNow());

            JObject joRtn = invoker.invokeCenterService(TradeEnum.ReadCardInfo, joInput);

            if (JsonHelper.parseCenterRtnValue(joRtn, out strMessage) != 0)
            {
                outParam = "读卡失败：" + strMessage;
                return -1;
            }

            // The same parser as in trade1101 fills Global.pat from this reply.
            this.parsePatient(joRtn);

            outParam = joRtn.ToString();
            return 0;
        }

        // 交易1101与1161解析到病人信息
        public void parsePatient(JObject joRtn)
        {
            // Card fields are copied only when cardInfo is present; both card.Cardtoken and
            // ecToken take its ecToken.
            PersonCardInfo personCardInfo = JsonHelper.getOutput<PersonCardInfo>(joRtn);

            if (personCardInfo.cardInfo != null)
            {
                Global.pat.card.NO = personCardInfo.cardInfo.cardno;
                Global.pat.card.SN = personCardInfo.cardInfo.card_sn;
                Global.pat.card.Cardtoken = personCardInfo.cardInfo.ecToken;
                Global.pat.ecToken = personCardInfo.cardInfo.ecToken;
            }

            if (personCardInfo.insuInfo != null && personCardInfo.insuInfo.Length > 0)
            {
                // Only the first insurance entry is used, and a null med_type falls back to "C".
                Global.pat.insuplc_admdvs = personCardInfo.insuInfo[0].insuplc_admdvs;
                Global.pat.insuplc_name = personCardInfo.insuInfo[0].insuplc_name;
                Global.pat.medType = personCardInfo.insuInfo[0].med_type ?? "C";
            }

            // certNO and certType are always overwritten, and become null when baseInfo is
            // missing, even if the caller had set them.
            Global.pat.certNO = personCardInfo.baseInfo?.certno;
            Global.pat.certType = personCardInfo.baseInfo?.psn_cert_type;
            // An empty mdtrtcertType defaults to "03". mdtrtcertNO resolves to card.NO when that
            // is non-empty, else keeps its value, else takes certNO; for example, an empty card.NO
            // and an empty mdtrtcertNO give certNO.
            if (string.IsNullOrEmpty(Global.pat.mdtrtcertType))
            {
                Global.pat.mdtrtcertType = "03";
            }
            if (!string.IsNullOrEmpty(Global.pat.card.NO))
            {
                Global.pat.mdtrtcertNO = Global.pat.card.NO;
            }
            if (string.IsNullOrEmpty(Global.pat.mdtrtcertNO))
            {
                Global.pat.mdtrtcertNO = Global.pat.certNO;
            }
            // platformOrderNo is copied into payOrdId as given.
            Global.pat.payOrdId = personCardInfo.platformOrderNo;
        }
    }
}
