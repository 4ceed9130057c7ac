/*
 * Builds request bodies for a platform service and sends each through invoker.invokeInsuService,
 * where an eight-digit code selects the operation; the records cover e-prescription signatures and
 * uploads, referral (备案) records and discharge audit records. Most writers fill a JObject from
 * Global.inf, Global.pat and Global.user plus fields copied from caller JSON, wrap it with
 * JsonHelper.setIrisInpar, and check the reply with parseIrisRtnValue. A non-zero check yields -1
 * and the parsed message; success yields 0 and the whole reply as text. The three prescription
 * queries instead send a SQL string and read result fields directly. Global hospital, interface,
 * patient and user values must be set before any call.
 */
using System;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    partial class MIIrisServices
    {
        //插入电子处方医保电子签名信息
        public int InsertElectronicSignature(JObject joInput, JObject joOutput, out string outParam)
        {
            // joList holds the record's columns: hospital, interface, admission and user come from
            // Global, prescription fields from joInput, and the signing result from joOutput.
            JObject joList = new JObject();
            string strOutParam = "";

            // Any exception here, from reading the inputs or from the service call, is turned into
            // -1 with a prefixed message rather than thrown.
            try
            {
                joList.Add("Hospital_Dr", Global.inf.hospitalDr);
                joList.Add("Interface_Dr", Global.inf.interfaceDr);
                joList.Add("MdtrtID", JsonHelper.getDestValue(joInput, "mdtrtID"));
                joList.Add("Adm_Dr", Global.pat.adm_Dr);
                joList.Add("FixmedinsCode", JsonHelper.getDestValue(joInput, "fixmedinsCode"));
                joList.Add("HospRxno", JsonHelper.getDestValue(joInput, "hospRxno"));
                joList.Add("IptOtpNo", JsonHelper.getDestValue(joInput, "iptOtpNo"));
                joList.Add("OriginalValue", JsonHelper.getDestValue(joInput, "originalValue"));
                joList.Add("OriginalRxFile", JsonHelper.getDestValue(joInput, "originalRxFile"));
                joList.Add("Extras", JsonHelper.getDestValue(joInput, "extras"));
                // OccurTime is the local clock at call time in "yyyy-MM-dd HH:mm:ss" form, so
                // hours run 00 to 23.
                joList.Add("OccurTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                // From here the values come from joOutput, the signing reply, not from joInput.
                joList.Add("RxFile", JsonHelper.getDestValue(joOutput, "rxFile"));
                joList.Add("SignDigest", JsonHelper.getDestValue(joOutput, "signDigest"));
                joList.Add("SignCertSn", JsonHelper.getDestValue(joOutput, "signCertSn"));
                joList.Add("SignCertDn", JsonHelper.getDestValue(joOutput, "signCertDn"));
                joList.Add("UpdateUserID", Global.user.name);

                string strInfNo = "09010097";
                // setIrisInpar pairs the service code with joList to form the request, which is
                // then serialized to JSON text for the invoker.
                string strInpar = JsonHelper.setIrisInpar(strInfNo, joList).ToString();
                JObject joRtn = invoker.invokeInsuService(strInpar, "插入电子处方医保电子签名信息");
                // A non-zero result from parseIrisRtnValue means the service refused; its message,
                // not the raw reply, goes back to the caller.
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                // On success the caller gets the full reply serialized, not just a result field.
                outParam = joRtn.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                // The operation label is prefixed so the caller can tell which step threw.
                outParam = "医保平台插入电子处方医保电子签名信息：" + ex.Message;
                return -1;
            }

        }

        //插入电子处方上传信息
        public int InsertUploadRecord(JObject joInput, JObject joOutput, out string outParam)
        {
            // Same flow as InsertElectronicSignature with a different column set and service code.
            JObject joList = new JObject();
            string strOutParam = "";

            try
            {
                joList.Add("Hospital_Dr", Global.inf.hospitalDr);
                joList.Add("Interface_Dr", Global.inf.interfaceDr);
                // All prescription and pharmacist fields come from joInput; only the two status
                // fields further down come from joOutput.
                joList.Add("MdtrtID", JsonHelper.getDestValue(joInput, "mdtrtID"));
                joList.Add("Adm_Dr", Global.pat.adm_Dr);
                joList.Add("HiRxno", JsonHelper.getDestValue(joInput, "hiRxno"));
                joList.Add("RxTraceCode", JsonHelper.getDestValue(joInput, "rxTraceCode"));
                joList.Add("PatnName", JsonHelper.getDestValue(joInput, "patnName"));
                joList.Add("PsnCertType", JsonHelper.getDestValue(joInput, "psnCertType"));
                joList.Add("Certno", JsonHelper.getDestValue(joInput, "certno"));
                joList.Add("FixmedinsName", JsonHelper.getDestValue(joInput, "fixmedinsName"));
                joList.Add("FixmedinsCode", JsonHelper.getDestValue(joInput, "fixmedinsCode"));
                joList.Add("FrCode", JsonHelper.getDestValue(joInput, "frCode"));
                joList.Add("PrscDrName", JsonHelper.getDestValue(joInput, "prscDrName"));
                joList.Add("PharDeptName", JsonHelper.getDestValue(joInput, "pharDeptName"));
                joList.Add("PharDeptCode", JsonHelper.getDestValue(joInput, "pharDeptCode"));
                joList.Add("PharCode", JsonHelper.getDestValue(joInput, "pharCode"));
                joList.Add("PharName", JsonHelper.getDestValue(joInput, "pharName"));
                joList.Add("PharChkTime", JsonHelper.getDestValue(joInput, "pharChkTime"));
                joList.Add("RxFile", JsonHelper.getDestValue(joInput, "rxFile"));
                joList.Add("SignDigest", JsonHelper.getDestValue(joInput, "signDigest"));
                joList.Add("Extras", JsonHelper.getDestValue(joInput, "extras"));
                joList.Add("RxStasCodg", JsonHelper.getDestValue(joOutput, "rxStasCodg"));
                joList.Add("RxStasName", JsonHelper.getDestValue(joOutput, "rxStasName"));
                // Upload "Y" is the value GetPresCirUploadRecordInfo filters on; the cancel
                // methods write "N" instead.
                joList.Add("Upload", "Y");
                joList.Add("OccurTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joList.Add("UpdateUserID", Global.user.name);
                
                // Service code 09010098 writes upload records, while 09010097 above writes
                // signatures.
                string strInfNo = "09010098";
                string strInpar = JsonHelper.setIrisInpar(strInfNo, joList).ToString();
                JObject joRtn = invoker.invokeInsuService(strInpar, "插入电子处方上传信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                outParam = joRtn.ToString();

                return 0;

            }
            catch (Exception ex)
            {
                outParam = "医保平台插入电子处方上传信息：" + ex.Message;
                return -1;
            }

        }

        //取消电子处方医保上传
        public int CancelUploadRecord(string mdtrtID, JObject joOutput, out string outParam)
        {
            // Unlike the insert methods, the visit id arrives as a plain string and the
            // prescription number and status come from joOutput.
            JObject joList = new JObject();
            string strOutParam = "";

            try
            {
                joList.Add("Hospital_Dr", Global.inf.hospitalDr);
                joList.Add("Interface_Dr", Global.inf.interfaceDr);
                joList.Add("MdtrtID", mdtrtID);
                joList.Add("Adm_Dr", Global.pat.adm_Dr);
                joList.Add("HiRxno", JsonHelper.getDestValue(joOutput, "hiRxno"));
                joList.Add("RxStasCodg", JsonHelper.getDestValue(joOutput, "rxStasCodg"));
                joList.Add("RxStasName", JsonHelper.getDestValue(joOutput, "rxStasName"));
                // Writing Upload "N" leaves the record outside the Upload='Y' filter of
                // GetPresCirUploadRecordInfo.
                joList.Add("Upload", "N");
                joList.Add("OccurTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joList.Add("UpdateUserID", Global.user.name);

                // The same code 09010099 serves cancelPresCirUpload and UpdatePresCirUpload; those
                // two add a Type key ("Cancel" or "Update") while this request sends none.
                string strInfNo = "09010099";
                string strInpar = JsonHelper.setIrisInpar(strInfNo, joList).ToString();
                JObject joRtn = invoker.invokeInsuService(strInpar, "通过医保处方编号更新处方上传信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                outParam = joRtn.ToString();

                return 0;

            }
            catch (Exception ex)
            {
                // Failure text is labelled with the call's description, not with the method name.
                outParam = "通过医保处方编号更新处方上传信息：" + ex.Message;
                return -1;
            }

        }

        //查询预核验信息表中指定医院处方号的记录
        public int GetPresCirPreCheckInfo(string HospRxNo, out string OutMsg)
        {

            // The query is sent as SQL text, not as fields; the numeric ids are appended through
            // ToString and only the prescription number is quoted.
            string strSql = " SELECT * FROM BS_MedInsuPresCiruUploadPreCheck ";
            strSql += " WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            strSql += " and Interface_Dr= " + Global.inf.interfaceDr.ToString();
            // A null number becomes an empty string and each single quote is doubled, so O'B is
            // sent as 'O''B' and stays inside the literal.
            strSql += " and HospRxno='" + (HospRxNo ?? "").Replace("'", "''") + "'";
            strSql += " and Adm_Dr=" + Global.pat.adm_Dr.ToString();

            // This request shape differs from setIrisInpar: a params array holding one sqlStr
            // object, plus the code beside it.
            JObject joList = new JObject();
            joList.Add("sqlStr", strSql);

            JArray joParam = new JArray();
            joParam.Add(joList);

            JObject joInput = new JObject();
            joInput.Add("params", joParam);
            joInput.Add("code", "09010101");

            // There is no try block and no return-code check, so a missing result key throws out
            // of the method to the caller.
            JObject joRtn = invoker.invokeInsuService(joInput.ToString(), "查询电子处方上传预核验信息");
            // dataSingle is passed back as text, and the method returns 0 whether or not a row was
            // found.
            OutMsg = joRtn["result"]["dataSingle"].ToString();
            return 0;
        }

        //查询指定医院处方号的电子签名信息
        public int GetPresCirElectronicSignatureInfo(string HospRxNo, out string OutMsg)
        {
            // Same query pattern as GetPresCirPreCheckInfo, against the signature table, with
            // service code 09010102.
            string strSql = " SELECT * FROM BS_MedInsuPresCiruElectronicSignature ";
            strSql += " WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            strSql += " and Interface_Dr= " + Global.inf.interfaceDr.ToString();
            strSql += " and HospRxno='" + (HospRxNo ?? "").Replace("'", "''") + "'";
            strSql += " and Adm_Dr=" + Global.pat.adm_Dr.ToString();

            JObject joList = new JObject();
            joList.Add("sqlStr", strSql);

            JArray joParam = new JArray();
            joParam.Add(joList);

            JObject joInput = new JObject();
            joInput.Add("params", joParam);
            joInput.Add("code", "09010102");

            JObject joRtn = invoker.invokeInsuService(joInput.ToString(), "查询电子处方电子签名信息");
            // result.data lists the rows; the latest signature is returned as one object, and no
            // row is a failure. A missing key throws.
            JArray rows = (JArray)joRtn["result"]["data"];
            // The last array element is taken, so with three rows rows[2] is returned; which row
            // is latest depends on the order the service returns.
            OutMsg = rows.Count == 0 ? "未找到处方" + HospRxNo + "的电子签名记录" : rows[rows.Count - 1].ToString();
            // This is the only query here that reports no rows as -1; the other two always return
            // 0.
            return rows.Count == 0 ? -1 : 0;
        }

        //查询电子处方上传中指定医院处方号的记录
        public int GetPresCirUploadRecordInfo(string HospRxNo, out string OutMsg)
        {
            // Upload='Y' keeps records cancelled by CancelUploadRecord or cancelPresCirUpload
            // (which write "N") out of the result.
            string strSql = " SELECT * FROM BS_MedInsuPresCiruUploadRecord ";
            strSql += " WHERE Upload='Y' And Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            strSql += " and Interface_Dr= " + Global.inf.interfaceDr.ToString();
            strSql += " and HospRxno='" + (HospRxNo ?? "").Replace("'", "''") + "'";
            strSql += " and Adm_Dr=" + Global.pat.adm_Dr.ToString();

            JObject joList = new JObject();
            joList.Add("sqlStr", strSql);

            JArray joParam = new JArray();
            joParam.Add(joList);

            JObject joInput = new JObject();
            joInput.Add("params", joParam);
            joInput.Add("code", "09010100");

            JObject joRtn = invoker.invokeInsuService(joInput.ToString(), "查询电子处方上传信息");
            // The whole data array is returned as text, "[]" when nothing matches, and the method
            // still returns 0.
            OutMsg = joRtn["result"]["data"].ToString();
            return 0;
        }

        //更新电子处方上传信息（撤消）
        public int cancelPresCirUpload(JObject joCenterRtn, string ID, string HiRxno, string FixmedinsCode, string CancelReason, string DrInsuCode, string DrName, string DrCertNo, out string OutMsg)
        {
            // The record is identified by ID; the undo fields come from the parameters and the new
            // status from the center's reply.
            string strOutParam = "";
            try
            {
                JObject joList = new JObject();
                joList.Add("ID", ID);
                joList.Add("HiRxno", HiRxno);
                joList.Add("FixmedinsCode", FixmedinsCode);
                joList.Add("UndoDrCode", DrInsuCode);
                joList.Add("UndoDrName", DrName);
                // The undoing doctor's certificate type is fixed at "01" whatever DrCertNo holds.
                joList.Add("UndoDrCertType", "01");
                joList.Add("UndoDrCertno", DrCertNo);
                joList.Add("UndoRea", CancelReason);
                joList.Add("UndoTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                // The dotted paths read nested values, output.rx_stas_codg and
                // output.rx_stas_name, from joCenterRtn.
                joList.Add("RxStasCodg", JsonHelper.getDestValue(joCenterRtn, "output.rx_stas_codg"));
                joList.Add("RxStasName", JsonHelper.getDestValue(joCenterRtn, "output.rx_stas_name"));
                joList.Add("Upload", "N");
                joList.Add("updateUserID", Global.user.ID);
                // Type "Cancel" tells the shared code 09010099 which action to apply.
                joList.Add("Type", "Cancel");

                string strInfNo = "09010099";
                string strInpar = JsonHelper.setIrisInpar(strInfNo, joList).ToString();
                JObject joRtn = invoker.invokeInsuService(strInpar, "撤销电子处方上传信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    OutMsg = strOutParam;
                    return -1;
                }
                OutMsg = joRtn.ToString();

                return 0;

            }
            catch (Exception ex)
            {
                OutMsg = "撤销电子处方上传信息：" + ex.Message;
                return -1;
            }

        }

        //更新电子处方上传信息（更新）
        public int UpdatePresCirUpload(JObject joChkInfo, string ID, out string OutMsg)
        {
            string strOutParam = "";
            try
            {
                // Every check and status value comes from joChkInfo; only ID and the user come
                // from elsewhere.
                JObject joList = new JObject();
                joList.Add("ID", ID);
                joList.Add("HiRxno", JsonHelper.getDestValue(joChkInfo, "hiRxno"));
                joList.Add("RxChkStasCodg", JsonHelper.getDestValue(joChkInfo, "rxChkStasCodg"));
                joList.Add("RxChkStasName", JsonHelper.getDestValue(joChkInfo, "rxChkStasName"));
                joList.Add("RxChkOpnn", JsonHelper.getDestValue(joChkInfo, "rxChkOpnn"));
                joList.Add("RxChkTime", JsonHelper.getDestValue(joChkInfo, "rxChkTime"));
                joList.Add("RxStasCodg", JsonHelper.getDestValue(joChkInfo, "rxStasCodg"));
                joList.Add("RxStasName", JsonHelper.getDestValue(joChkInfo, "rxStasName"));
                joList.Add("UpdateUserID", Global.user.ID);
                // Type "Update" selects the update branch of code 09010099; no Upload key is sent,
                // so this request does not set one.
                joList.Add("Type", "Update");

                string strInfNo = "09010099";
                string strInpar = JsonHelper.setIrisInpar(strInfNo, joList).ToString();
                JObject joRtn = invoker.invokeInsuService(strInpar, "更新电子处方上传信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    OutMsg = strOutParam;
                    return -1;
                }
                OutMsg = joRtn.ToString();

                return 0;

            }
            catch (Exception ex)
            {
                OutMsg = "更新电子处方上传信息：" + ex.Message;
                return -1;
            }

        }

        //用于市民卡双通道，插入备案信息
        public int SaveReferralRecord(JObject joInput, out string outParam)
        {
            // Unlike the prescription writers, nothing from Global is added: joInput is the whole
            // payload, so the caller must supply every field.
            try
            {
                //备案信息
                string strOutParam = string.Empty;

                // Code 02030004 inserts; CancelReferralRecord and QueryReferralRecord use the next
                // two codes with the same flow.
                string iris_code = "02030004";

                string strInPar = JsonHelper.setIrisInpar(iris_code, joInput).ToString();

                JObject joRtn = invoker.invokeInsuService(strInPar, "插入备案信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                // Success returns the full reply text, as the other writers do.
                outParam = joRtn.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                outParam = "插入备案信息：" + ex.Message;
                return -1;
            }

        }

        //用于市民卡双通道，撤销备案信息
        public int CancelReferralRecord(JObject joInput, out string outParam)
        {
            // Same flow as SaveReferralRecord with code 02030005; joInput is again sent unchanged.
            try
            {
                //备案信息
                string strOutParam = string.Empty;

                string iris_code = "02030005";

                string strInPar = JsonHelper.setIrisInpar(iris_code, joInput).ToString();

                JObject joRtn = invoker.invokeInsuService(strInPar, "撤销备案信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                outParam = joRtn.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                outParam = "撤销备案信息：" + ex.Message;
                return -1;
            }

        }

        //获取备案信息
        public int QueryReferralRecord(JObject joInput, out string outParam)
        {
            // Queries use the same write-style flow: the reply is checked by parseIrisRtnValue and
            // returned whole, so the caller parses the records out of outParam.
            try
            {
                //查询备案信息
                string strOutParam = string.Empty;

                string iris_code = "02030006";

                string strInPar = JsonHelper.setIrisInpar(iris_code, joInput).ToString();

                JObject joRtn = invoker.invokeInsuService(strInPar, "查询备案信息");
                if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
                {
                    outParam = strOutParam;
                    return -1;
                }

                outParam = joRtn.ToString();
                return 0;

            }
            catch (Exception ex)
            {
                outParam = "查询备案信息：" + ex.Message;
                return -1;
            }

        }


        //新增/修改出院审核表(费用核查)
        public int saveMIPatFullInsuInfo(JObject joFullInfo, out string outParam)
        {

            // This method and the two after it have no try block, so serialization or call
            // failures propagate as exceptions.
            string iris_code = "09010135";

            JObject joList = new JObject();
            // Keys here are HospitalDr, InterfaceDr and AdmID, without the underscores used by the
            // prescription records.
            joList.Add("HospitalDr", Global.inf.hospitalDr);
            joList.Add("InterfaceDr", Global.inf.interfaceDr);
            joList.Add("AdmID", Global.pat.adm_Dr);
            joList.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            // joFullInfo is nested as an object under FullInfo rather than merged into joList.
            joList.Add("FullInfo", joFullInfo);

            string strInpar = JsonHelper.setIrisInpar(iris_code, joList).ToString();
            JObject joRtn = invoker.invokeInsuService(strInpar, "新增/修改出院审核表(费用核查)");

            //调用平台后台程序返回码处理
            string strOutParam;

            // Only the service's return code is turned into -1; exceptions are not caught.
            if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
            {
                outParam = strOutParam;
                return -1;
            }
            outParam = joRtn.ToString();
            return 0;
        }


        //新增/修改出院审核表(费用核查)
        public int saveDischargeAuditMaintable(JObject joAudit, out string outParam)
        {

            // joAudit is sent as built by the caller; its description label is the same as
            // saveMIPatFullInsuInfo's although the code differs.
            string iris_code = "09010138";

            string strInpar = JsonHelper.setIrisInpar(iris_code, joAudit).ToString();
            JObject joRtn = invoker.invokeInsuService(strInpar, "新增/修改出院审核表(费用核查)");

            //调用平台后台程序返回码处理
            string strOutParam;

            if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
            {
                outParam = strOutParam;
                return -1;
            }
            outParam = joRtn.ToString();
            return 0;
        }

        //新增/修改出院审核表(费用核查及明细)
        public int saveDischargeAudit(JObject joAudit, out string outParam)
        {
            // The five-argument saveDischargeAudit builds its joAudit with header fields and an
            // AuditDetail array, then calls this method.
            string iris_code = "09010136";

            string strInpar = JsonHelper.setIrisInpar(iris_code, joAudit).ToString();
            JObject joRtn = invoker.invokeInsuService(strInpar, "新增/修改出院审核表(费用核查及明细)");

            //调用平台后台程序返回码处理
            string strOutParam;

            if (JsonHelper.parseIrisRtnValue(joRtn, out strOutParam) != 0)
            {
                outParam = strOutParam;
                return -1;
            }
            outParam = joRtn.ToString();
            return 0;
        }


        /// <summary>
        /// One detail row per info item, each carrying AdmID, RegType and a value read from joReg
        /// at input.mdtrtinfo: eight rows always, eleven when regType is 3.
        /// </summary>
        private JArray getDisachargeAuditDetailArray(int regType, JObject joReg)
        {
            // Anonymous objects are collected and converted at the end, so every row has the same
            // six properties.
            var list = new System.Collections.Generic.List<object>();
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "insutype", InfoItemName = "险种类型", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.insutype"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "med_type", InfoItemName = "医疗类别", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.med_type"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "dise_codg", InfoItemName = "病种编码", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.dise_codg"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "dise_name", InfoItemName = "病种名称", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.dise_name"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "oprn_oprt_code", InfoItemName = "手术操作代码", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.oprn_oprt_code"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "oprn_oprt_name", InfoItemName = "手术操作名称", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.oprn_oprt_name"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "dise_type_code", InfoItemName = "病种类型", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.dise_type_code"), ItemDesc = "", RegType = regType });
            list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "exp_content", InfoItemName = "字段扩展", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.exp_content"), ItemDesc = "", RegType = regType });
            // regType 3 is the settlement case named in the comment below, which adds three
            // settlement fields.
            if (regType == 3)
            {
                //费用结算时要传这3个参数
                list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "psn_setlway", InfoItemName = "个人结算方式", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.psn_setlway"), ItemDesc = "", RegType = regType });
                // Only acct_used_flag maps a null value to an empty string; the other items keep
                // whatever getDestValue returns.
                list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "acct_used_flag", InfoItemName = "个人账户使用标志", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.acct_used_flag") ?? "", ItemDesc = "", RegType = regType });
                list.Add(new { AdmID = Global.pat.adm_Dr, InfoItemCode = "mid_setl_flag", InfoItemName = "中途结算标志", ItemValue = JsonHelper.getDestValue(joReg, "input.mdtrtinfo.mid_setl_flag"), ItemDesc = "", RegType = regType });
            }
            // JArray.FromObject turns each anonymous object into a JObject keyed by its property
            // names, for example InfoItemCode or ItemValue.
            return JArray.FromObject(list);
        }

        /// <summary>
        /// Builds the audit header from Global state and the arguments, attaches the detail rows,
        /// and hands both to the one-argument saveDischargeAudit.
        /// </summary>
        public int saveDischargeAudit(int scene, int regType, int auditMethod, JObject joReg, out string outParam)
        {
            JObject joList = new JObject();
            JArray disachargeAuditDetailArray = new JArray();
            string strOutParam = "";

            try
            {
                joList.Add("HospitalDr", Global.inf.hospitalDr);
                joList.Add("InterfaceDr", Global.inf.interfaceDr);
                joList.Add("AdmID", Global.pat.adm_Dr);
                joList.Add("BillID", Global.pat.billID);
                joList.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joList.Add("Scene", scene);
                // New audits start with AuditStatus 0, an empty Memo and ValidFlag 1, whatever the
                // arguments.
                joList.Add("AuditStatus", 0);
                joList.Add("Memo", "");
                joList.Add("ValidFlag", 1);
                joList.Add("AuditMethod", auditMethod);
                // The auditor is the current user, stored twice: the ID as AuditorNO and the name
                // as Auditor.
                joList.Add("AuditorNO", Global.user.ID);
                joList.Add("Auditor", Global.user.name);
                joList.Add("RegType", regType);
                // regType decides whether the three settlement rows are included in the detail
                // array.
                disachargeAuditDetailArray = getDisachargeAuditDetailArray(regType, joReg);
                joList.Add("AuditDetail", disachargeAuditDetailArray);

                // The inner result and message are passed straight through; because the inner
                // method has no try block, its exceptions land in the catch below.
                return saveDischargeAudit(joList, out outParam);

            }
            catch (Exception ex)
            {
                // Any exception from building the rows or from the call becomes -1 with this
                // prefix.
                outParam = "新增/修改出院审核表(费用核查及明细)异常：" + ex.Message;
                return -1;
            }

        }
    }
}
