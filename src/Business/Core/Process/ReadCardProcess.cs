/*
 * Lets the operator pick a credential type in a ChooseCard dialog, reads that credential, fills
 * the shared Global.pat patient record from it and asks the insurance center for the patient's
 * details. Process branches on the dialog's cardType: "01" queries an electronic credential, "02"
 * takes an ID number typed in or read from an ID card, "03" reads a social-security card, and "04"
 * uses a typed number with credential type "99". Each of these branches ends in trade1101, which
 * sends the collected fields as a PatientInfo request, and parsePatient then overwrites Global.pat
 * with the center's answer.
 */
using DordaVik.CardReaders;
using DordaVik.Common;
using DordaVik.Entity;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business.Core.Process
{
    class ReadCardProcess : AbstractProcess
    {
        public override CallResult Process(Newtonsoft.Json.Linq.JObject input)
        {
            ChooseCard chooseCard = new ChooseCard();
            try
            {
                string strOutPut;
                // Any dialog result other than OK goes to the cancel branch and returns
                // Exception(-1, ...) without touching Global.pat.
                DialogResult result = tools.ShowAppDiaglog(chooseCard);
                if (result == DialogResult.OK)
                {
                    // businessType is cleared on every read, and only the electronic-credential
                    // branch sets it again from the dialog.
                    Global.businessType = "";
                    Global.pat.certType = "01"; //默认证件类型身份证
                                                // 电子凭证  
                    if (chooseCard.cardType == "01")
                    {
                        Global.pat.mdtrtcertType = "01";
                        Global.businessType = chooseCard.businessType;

                        // A nonzero reader code fails the step with the reader's output appended;
                        // a zero code still needs the JSON code field checked below.
                        if (CardReader.Instance.ECQuery(out strOutPut) != 0)
                        {
                            outParam = "读电子凭证失败！" + strOutPut;
                            return Error(outParam);
                        }
                        // If the output is not valid JSON or has no code field, the parse or
                        // ToString throws and the catch below turns it into an Error result.
                        Newtonsoft.Json.Linq.JObject joECResult = Newtonsoft.Json.Linq.JObject.Parse(strOutPut);
                        if (joECResult["code"].ToString() != "0")
                        {
                            outParam = "读电子凭证失败！" + joECResult["message"].ToString();
                            return Error(outParam);
                        }
                        // The credential number is the ecToken, and the insurance area, ID type,
                        // ID number and name all come from the same data object.
                        Global.pat.mdtrtcertNO = JsonHelper.getDestValue(joECResult, "data.ecToken");
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joECResult, "data.insuOrg");
                        Global.pat.certType = JsonHelper.getDestValue(joECResult, "data.idType");
                        Global.pat.certNO = JsonHelper.getDestValue(joECResult, "data.idNo");
                        Global.pat.name = JsonHelper.getDestValue(joECResult, "data.userName");
                        // Parse receives outParam, which holds the failure text when trade1101
                        // fails and the center's full JSON when it succeeds.
                        trade1101(out outParam);
                        return Parse(outParam);
                    }

                    // 身份证
                    if (chooseCard.cardType == "02")
                    {
                        Global.pat.mdtrtcertType = "02";
                        // The ID card carries no name and no social-security card: those of an
                        // earlier patient are cleared.
                        Global.pat.name = Global.pat.card.NO = Global.pat.card.SN = "";
                        int nRetFlag = -1;
                        // A number typed into the dialog takes precedence; the ID card reader is
                        // used only when the text box is empty.
                        if (chooseCard.tbID.Text != "")
                        {
                            Global.pat.certType = "01";
                            Global.pat.mdtrtcertNO = Global.pat.certNO = chooseCard.tbID.Text;
                            Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                            nRetFlag = 0;
                        }
                        // 读身份证
                        else
                        {
                            CardReader crd = CardReader.Instance;
                            if (crd.ReadSFZ(out strOutPut) != 0)
                            {
                                outParam = "读身份证失败！" + strOutPut;
                                return Error(outParam);
                            }
                            Global.pat.certType = "01";
                            Global.pat.mdtrtcertNO = Global.pat.certNO = JsonHelper.getDestValue(Newtonsoft.Json.Linq.JObject.Parse(strOutPut), "IDCardNo");
                            Global.pat.insuplc_admdvs = Global.pat.card.SearchAdmCode;
                            nRetFlag = 0;
                        }
                        if (nRetFlag == 0)
                        {
                            trade1101(out outParam);
                        }
                        return Parse(outParam);
                    }

                    // 社保卡
                    if (chooseCard.cardType == "03")
                    {
                        Global.pat.mdtrtcertType = "03";
                        string strCardInfo = "";
                        string strHardInfo = "";
                        CardReader crd = CardReader.Instance;
                        crd.Initialize(Global.inf.cardURL, Global.inf.areaCode);
                        if (crd.ReadCardBas(out strCardInfo, out strHardInfo) != 0)
                        {
                            outParam = "读社保卡，获取卡信息失败！" + strCardInfo;
                            return  Error(outParam);
                        }
                        // strCardInfo is split on '|', and fields 1 to 5 give, in order, insurance
                        // area, certificate number, card number, card serial number and name.
                        Global.pat.insuplc_admdvs = tools.getDestPosStrBySpliterCardInfo(strCardInfo, 1, "|");
                        Global.pat.certNO = tools.getDestPosStrBySpliterCardInfo(strCardInfo, 2, "|");
                        Global.pat.card.NO = tools.getDestPosStrBySpliterCardInfo(strCardInfo, 3, "|");
                        Global.pat.card.SN = tools.getDestPosStrBySpliterCardInfo(strCardInfo, 4, "|");
                        Global.pat.name = tools.getDestPosStrBySpliterCardInfo(strCardInfo, 5, "|");
                        Global.pat.certType = chooseCard.psnCertType;

                        Global.pat.mdtrtcertType = "03";
                        // By default the credential number is the certificate number; the bYDSBK
                        // case below replaces it with the card number.
                        Global.pat.mdtrtcertNO = Global.pat.certNO;
                        //微信及支付宝凭证类型传卡号
                        if (chooseCard.bYDSBK)
                        {
                            Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }

                        trade1101(out outParam);
                        return Parse(outParam);
                    }


                    if (chooseCard.cardType == "04")
                    {
                        // Option 04 uses no reader: certificate type and number come from the
                        // dialog and the area from card.SearchAdmCode.
                        Global.pat.certType = chooseCard.psnCertType;
                        Global.pat.mdtrtcertNO = Global.pat.certNO = chooseCard.tbID.Text;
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
                // A cardType outside 01 to 04 skips every branch and reports success with nothing
                // read or sent.
                return Success();
            }
            catch (System.Exception exc)
            {
                return Error("异常：" + exc.Message);
            }
        }


        //自动读卡交易
        public int trade1101(out string outParam)
        {
            // Returns 0 with outParam set to the center's JSON, or -1 with a failure message;
            // Global.pat is updated by parsePatient only on success.
            outParam = "";
            string errMsg = "";

            Newtonsoft.Json.Linq.JObject joAttribute = new Newtonsoft.Json.Linq.JObject();
            Newtonsoft.Json.Linq.JObject joInput = new Newtonsoft.Json.Linq.JObject();
            // The request is {"data": {...}} with fields taken from Global.pat as the branch in
            // Process left it, plus begntime as the current short date-time.
            joInput.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
            joInput.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
            joInput.Add("card_sn", Global.pat.card.SN);
            joInput.Add("begntime", Common.Utils.GetShortDateTimeNow());
            joInput.Add("psn_cert_type", Global.pat.certType);
            joInput.Add("certno", Global.pat.certNO);
            joInput.Add("psn_name", Global.pat.name);

            joAttribute.Add("data", joInput);

            // 调用医保接口
            InvokeHelper invokeHelper = new InvokeHelper();
            Newtonsoft.Json.Linq.JObject joRtnValue = invokeHelper.invokeCenterService(TradeEnum.PatientInfo, joAttribute);
            if (JsonHelper.parseCenterRtnValue(joRtnValue, out errMsg) != 0)
            {
                outParam = "获取病人信息失败：" + errMsg;
                return -1;
            }

            outParam = joRtnValue.ToString();

            parsePatient(joRtnValue);

            return 0;
        }

        /// <summary>
        /// Copies the center's PatientInfo answer into Global.pat; the order of the steps matters
        /// because the later fallbacks read fields set earlier.
        /// </summary>
        public void parsePatient(Newtonsoft.Json.Linq.JObject joRtn)
        {

            PersonCardInfo personCardInfo = JsonHelper.getOutput<PersonCardInfo>(joRtn);
            if (personCardInfo.cardInfo!= null)
            {
                Global.pat.card.NO = personCardInfo.cardInfo.cardno;
                Global.pat.card.SN = personCardInfo.cardInfo.card_sn;
                Global.pat.card.Cardtoken = personCardInfo.cardInfo.ecToken;
                Global.pat.ecToken = personCardInfo.cardInfo.ecToken;

            }

            // Only the first insuInfo entry is used, and a missing med_type becomes "C".
            if (personCardInfo.insuInfo != null && personCardInfo.insuInfo.Length > 0)
            {
                Global.pat.insuplc_admdvs = personCardInfo.insuInfo[0].insuplc_admdvs;
                Global.pat.insuplc_name = personCardInfo.insuInfo[0].insuplc_name;
                Global.pat.medType = personCardInfo.insuInfo[0].med_type != null ? personCardInfo.insuInfo[0].med_type : "C";
            }

            // With no baseInfo, the null-conditional sets both certNO and certType to null,
            // replacing what the read step stored.
            Global.pat.certNO = personCardInfo.baseInfo?.certno;
            Global.pat.certType = personCardInfo.baseInfo?.psn_cert_type;

            if (string.IsNullOrEmpty(Global.pat.mdtrtcertType))
            {
                
              Global.pat.mdtrtcertType = "03";
            }
            // A nonempty card number replaces the credential number even after an ID-card or
            // electronic-credential read; for example, an ID-card read whose answer carries a card
            // number ends with mdtrtcertNO equal to that card number.
            if (!string.IsNullOrEmpty(Global.pat.card.NO ))
            {
                
              Global.pat.mdtrtcertNO = Global.pat.card.NO;
            }
            // Only when neither the read step nor a card number gave one does the credential
            // number fall back to the certNO from baseInfo, which may itself be null.
            if (string.IsNullOrEmpty(Global.pat.mdtrtcertNO))
            {
                
              Global.pat.mdtrtcertNO = Global.pat.certNO;
            }
            Global.pat.payOrdId = personCardInfo.platformOrderNo;
        }
    }
}
