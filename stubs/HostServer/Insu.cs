// Stand-in for the hospital insurance platform database (/insu), part of HostServer (see Program.cs).
// Request {"code":"...","params":[{...}]}: the SQL codes run params[0].sqlStr as given (TOP n and LEFT() turned into
// their SQLite forms); the other codes read and write the platform tables of schema.sql. Reply
// {"errorCode":0,"errorMessage":"","result":...}; an unknown code or bad SQL gives a non-zero errorCode with the message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Insu
    {
        // SQL pass-through whose rows come back as result.data/total/dataSingle (09010014 gives the rows as result)
        private static readonly string[] SqlCodes = { "09010019", "09010020", "09010059", "09010061", "09010068", "09010069", "09010081", "09010100", "09010101", "09010102" };
        private const string AdmWhere = "Hospital_Dr=@p0 AND Interface_Dr=@p1 AND Adm_Dr=@p2";
        private static readonly Dictionary<string, HashSet<string>> columns = new Dictionary<string, HashSet<string>>();
        // detail keys of the discharge audit (both spellings the code sends) -> columns
        private static readonly Dictionary<string, string> auditKeys = new Dictionary<string, string>
            { { "InfoItemCode", "DetailCode" }, { "InfoItemName", "DetailName" }, { "ItemValue", "Value" }, { "ItemDesc", "Description" } };

        public static object Handle(JObject req)
        {
            string code = (string)req["code"];
            JArray ps = req["params"] as JArray ?? new JArray();
            JObject p = ps.Count > 0 && ps[0] is JObject first ? first : new JObject();
            object[] adm = { V(p["Hospital_Dr"]), V(p["Interface_Dr"]), V(p["Adm_Dr"]) };
            JObject catalogue = InsuDirectory.Handle(code, p);
            if (catalogue != null) return catalogue;
            if (code == "09010014") return Db.Reply(Sql(p));
            if (SqlCodes.Contains(code)) return Rows(Sql(p));
            switch (code)
            {
                case "09010001": // 当天签到记录
                    return Db.Reply(new JObject { { "data", Db.Query("SELECT SignNO, OccurTime FROM BS_MedInsuSignIn WHERE Hospital_Dr=@p0 AND Interface_Dr=@p1 AND UserID=@p2 AND SignDate=@p3 ORDER BY ID DESC",
                        adm[0], adm[1], V(p["UserID"]), V(p["SignDate"])) } });
                case "09010002": return Inserted(Insert("BS_MedInsuSignIn", p));
                case "09010003": // 有效登记
                    JArray reg = Db.Query("SELECT * FROM BS_MedInsuRegisterInfo WHERE " + AdmWhere + " AND Type=@p3 AND ValidFlag=1 AND RegState=1 ORDER BY ID DESC LIMIT 1", With(adm, V(p["Type"])));
                    return reg.Count == 0 ? Db.Error(-1, "未查询到该患者有效的医保登记信息") : Db.Reply(new JObject { { "data", reg[0] } });
                case "09010004": // 费用汇总
                    return Db.Reply(new JObject { { "data", Db.Query("SELECT ROUND(IFNULL(SUM(det_item_fee_sumamt),0),2) AS Sumamt, ROUND(IFNULL(SUM(fulamt_ownpay_amt),0),2) AS FullOwnPayAmount, "
                        + "ROUND(IFNULL(SUM(overlmt_amt),0),2) AS OverLimitAmount, ROUND(IFNULL(SUM(preselfpay_amt),0),2) AS PreSelfPayAmount, COUNT(*) AS FeeCount FROM BS_MedInsuFeeUpload WHERE " + AdmWhere, adm)[0] } });
                case "09010005": return ConvertFee(p);
                case "09010006": return ConvertSettlement(p);
                case "09010007": // 保存上传费用
                    int added = 0;
                    foreach (JObject fee in Items(p["data"])) added += Insert("BS_MedInsuFeeUpload", Merge(fee, p, "Hospital_Dr", "Interface_Dr", "Adm_Dr")) > 0 ? 1 : 0;
                    return Db.Reply(new JObject { { "count", added } });
                case "09010008": // 按中心返回更新费用
                    int updated = 0;
                    foreach (JObject fee in Items(p["data"])) updated += Update("BS_MedInsuFeeUpload", fee, AdmWhere + " AND feedetl_sn=@p3", With(adm, V(fee["feedetl_sn"])));
                    return Db.Reply(new JObject { { "count", updated } });
                case "09010009": return Db.Reply(new JObject { { "count", Db.Exec("DELETE FROM BS_MedInsuFeeUpload WHERE " + AdmWhere, adm) } });
                case "09010010": return Inserted(Insert("BS_MIPatCurrentInsuInfo", p));
                case "09010011": // 取消登记
                    int canceled = Db.Exec("UPDATE BS_MedInsuRegisterInfo SET RegState=0, ValidFlag=0, UpdateUserID=@p4 WHERE " + AdmWhere + " AND Type=@p3 AND RegState=1", With(adm, V(p["Type"]), V(p["UpdateUserID"])));
                    return canceled == 0 ? Db.Error(-1, "未查询到该患者有效的医保登记信息") : Db.Reply(new JObject { { "count", canceled } });
                case "09010012": return CancelSettlement(p);
                case "09010013":
                case "09010015":
                case "09010016": return Inserted(Insert("BS_MedInsuRegisterInfo", p));
                case "09010017": return Inserted(Insert("BS_MedInsuSettlement", p));
                case "09010018":
                    foreach (JObject detail in Items(p["data"])) Insert("BS_MedInsuSettlementDetail", Merge(detail, p, "Hospital_Dr", "Interface_Dr", "Adm_Dr", "SettlementID"));
                    return Db.Reply(new JObject { { "count", Items(p["data"]).Count } });
                case "09010021": return Rows(Db.Query("SELECT * FROM BS_MedInsuInterface WHERE ValidFlag=1 ORDER BY ID"));
                case "09010022":
                    return Db.Reply(Db.Query("SELECT IFNULL(MAX(VersionNO),'0') AS MaxVersionNO FROM HB_MedInsuDirectory WHERE Interface_Dr=@p0 AND HisType=@p1", V(p["Interface_Dr"]), V(p["HisType"]))[0]);
                case "09010023": return ConvertPrescription(p);
                case "09010024": // 通用目录接口
                    JArray inf = Db.Query("SELECT ID, InsuCurrencyCataLogue FROM BS_MedInsuInterface WHERE ID=@p0", V(p["Interface_Dr"]));
                    if (inf.Count == 0) return Db.Error(-1, "无此医保接口：" + p["Interface_Dr"]);
                    string common = inf[0]["InsuCurrencyCataLogue"].ToString();
                    return Db.Reply(new JObject { { "CommonInterface_Dr", common == "0" || common == inf[0]["ID"].ToString() ? "" : common } });
                case "09010025":
                    return Db.Reply(new JObject { { "data", Db.Query("SELECT B.Code AS code, B.Descripts AS name FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr "
                        + "WHERE A.Interface_Dr=@p0 AND A.InsuCode=@p1 ORDER BY B.ID", V(p["Interface_Dr"]), V(p["InsuCode"])) } });
                case "09010054": return ConvertPatient(p);
                case "09010067": // 插入或更新清算记录（按申请事件ID）
                    foreach (JObject clr in ps)
                    {
                        JObject row = (JObject)clr.DeepClone();
                        row["Hosp_Dr"] = clr["HospitalDr"] ?? req["HospitalDr"];
                        row["Interface_Dr"] = clr["InterfaceDr"] ?? req["InterfaceDr"];
                        if (Update("BS_MedInsuClearingRecord", row, "Hosp_Dr=@p0 AND ApplyID=@p1", V(row["Hosp_Dr"]), V(row["ApplyID"])) == 0)
                            Insert("BS_MedInsuClearingRecord", row);
                    }
                    return Db.Reply(new JObject { { "count", ps.Count } });
                case "09010096": return Inserted(Insert("BS_MedInsuPresCiruUploadPreCheck", p));
                case "09010097": return Inserted(Insert("BS_MedInsuPresCiruElectronicSignature", p));
                case "09010098": return Inserted(Insert("BS_MedInsuPresCiruUploadRecord", p));
                case "09010099": // 按ID，或就诊ID+医保处方编号更新上传记录
                    string id = p["ID"]?.ToString() ?? "";
                    int changed = id != "" ? Update("BS_MedInsuPresCiruUploadRecord", p, "ID=@p0", id)
                        : Update("BS_MedInsuPresCiruUploadRecord", p, "MdtrtID=@p0 AND HiRxno=@p1", V(p["MdtrtID"]), V(p["HiRxno"]));
                    return changed == 0 ? Db.Error(-1, "未查询到电子处方上传记录") : Db.Reply(new JObject { { "count", changed } });
                case "09010129": // HIS异地结算记录匹配清分确认上传记录
                    JArray matched = new JArray();
                    foreach (JObject setl in ps)
                    {
                        JArray up = Db.Query("SELECT msgid FROM BS_MedInsuOutOfAreaClearingUpload WHERE SettlementID=@p0 ORDER BY ID DESC LIMIT 1", V(setl["SettlementID"]));
                        JObject row = (JObject)setl.DeepClone();
                        row["msgid"] = up.Count > 0 ? up[0]["msgid"] : "";
                        matched.Add(row);
                    }
                    return Db.Reply(new JObject { { "data", matched } });
                case "09010130": // 保存异地清分确认上传记录
                    foreach (JObject up in ps) Insert("BS_MedInsuOutOfAreaClearingUpload", up);
                    return Db.Reply(new JObject { { "count", ps.Count } });
                case "09010131": // 回退：删除该确认报文的上传记录
                    int removed = Db.Exec("DELETE FROM BS_MedInsuOutOfAreaClearingUpload WHERE msgid=@p0", V(p["msgid"]));
                    return removed == 0 ? Db.Error(-1, "未查询到确认报文[" + p["msgid"] + "]的上传记录") : Db.Reply(new JObject { { "count", removed } });
                case "09010135": // 全量信息：每次就诊一条
                    Db.Exec("DELETE FROM BS_MIPatFullInsuInfo WHERE HospitalDr=@p0 AND InterfaceDr=@p1 AND AdmID=@p2", V(p["HospitalDr"]), V(p["InterfaceDr"]), V(p["AdmID"]));
                    return Inserted(Insert("BS_MIPatFullInsuInfo", p));
                case "09010136": return SaveAudit(p, true);
                case "09010137": return QueryAudit(p);
                case "09010138": return SaveAudit(p, false);
                case "02030004": // 备案
                    JObject record = (JObject)p.DeepClone();
                    record["Content"] = p.ToString(Formatting.None);
                    record["OccurTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    return Inserted(Insert("BS_MedInsuReferralRecord", record));
                case "02030005":
                    int undone = Db.Exec("UPDATE BS_MedInsuReferralRecord SET ValidFlag=0 WHERE trt_dcla_detl_sn=@p0 AND ValidFlag=1", V(p["trt_dcla_detl_sn"]));
                    return undone == 0 ? Db.Error(-1, "未查询到有效的备案信息") : Db.Reply(new JObject { { "count", undone } });
                case "02030006": return Rows(Db.Query("SELECT * FROM BS_MedInsuReferralRecord WHERE psn_no=@p0 AND ValidFlag=1 ORDER BY ID DESC", V(p["psn_no"])));
                default: return Db.Error(-1, "未知的服务编码：" + code);
            }
        }

        /// <summary>Runs params[0].sqlStr: "SELECT TOP n" becomes "... LIMIT n", LEFT(x,n) becomes substr(x,1,n).</summary>
        private static JArray Sql(JObject p)
        {
            string sql = (string)p["sqlStr"] ?? throw new Exception("缺少 sqlStr");
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            if (top.Success) sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = Regex.Replace(sql, @"\bleft\s*\(\s*([^,()]+?)\s*,", "substr($1, 1,", RegexOptions.IgnoreCase);
            return Db.Query(sql);
        }

        private static JObject Rows(JArray rows)
        {
            return Db.Reply(new JObject { { "data", rows }, { "total", rows.Count }, { "dataSingle", rows.Count > 0 ? rows[0].DeepClone() : new JObject() } });
        }

        private static JObject Inserted(long id)
        {
            return Db.Reply(new JObject { { "ID", id } });
        }

        private static object V(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return null;
            if (t is JValue v) return v.Value is DateTime d ? d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : v.Value;
            return t.ToString(Formatting.None);
        }

        private static object[] With(object[] args, params object[] more)
        {
            return args.Concat(more).ToArray();
        }

        private static JArray Items(JToken t)
        {
            return t as JArray ?? new JArray();
        }

        // row plus the given keys of p
        private static JObject Merge(JObject row, JObject p, params string[] keys)
        {
            JObject merged = (JObject)row.DeepClone();
            foreach (string key in keys) merged[key] = p[key];
            return merged;
        }

        private static HashSet<string> Columns(string table)
        {
            if (!columns.TryGetValue(table, out HashSet<string> set))
                columns[table] = set = new HashSet<string>(Db.Query("PRAGMA table_info(" + table + ")").Select(c => (string)c["name"]), StringComparer.OrdinalIgnoreCase);
            return set;
        }

        // the keys of row that are columns of table (case-insensitive, first spelling wins), ID left out
        private static List<JProperty> Fields(string table, JObject row)
        {
            HashSet<string> cols = Columns(table), seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            return row.Properties().Where(f => cols.Contains(f.Name) && !f.Name.Equals("ID", StringComparison.OrdinalIgnoreCase) && seen.Add(f.Name)).ToList();
        }

        /// <summary>Inserts the keys of row that are columns of table; returns the new ID.</summary>
        private static long Insert(string table, JObject row)
        {
            List<JProperty> fields = Fields(table, row);
            Db.Exec("INSERT INTO " + table + " (" + string.Join(",", fields.Select(f => f.Name)) + ") VALUES ("
                + string.Join(",", fields.Select((f, i) => "@p" + i)) + ")", fields.Select(f => V(f.Value)).ToArray());
            return Db.LastId();
        }

        /// <summary>Sets the keys of row that are columns of table on the rows matching where (its values are @p0..); returns the count.</summary>
        private static int Update(string table, JObject row, string where, params object[] args)
        {
            List<JProperty> fields = Fields(table, row);
            if (fields.Count == 0) return 0;
            return Db.Exec("UPDATE " + table + " SET " + string.Join(",", fields.Select((f, i) => f.Name + "=@p" + (args.Length + i))) + " WHERE " + where,
                args.Concat(fields.Select(f => V(f.Value))).ToArray());
        }

        // catalogue entry that a HIS item code is mapped to
        private static JObject Contrast(JObject p, JToken hisCode)
        {
            JArray rows = Db.Query("SELECT D.Code, D.Name, D.ChargeItemLevel, D.ChargeItemType, D.ListType FROM HB_MedInsuDirectoryContrast C "
                + "JOIN HB_MedInsuDirectory D ON D.ID = C.Directory_Dr WHERE C.Interface_Dr=@p0 AND C.HisCode=@p1 AND C.ValidFlag=1 AND D.ValidFlag=1",
                V(p["CataLogue_Dr"] ?? p["Interface_Dr"]), V(hisCode));
            return rows.Count > 0 ? (JObject)rows[0] : null;
        }

        private static JObject ConvertFee(JObject p)
        {
            JArray data = new JArray();
            List<string> missing = new List<string>();
            foreach (JObject fee in Items(p["data"]))
            {
                JObject row = (JObject)fee.DeepClone();
                JObject item = Contrast(p, fee["medins_list_codg"]);
                if (item == null && (string)fee["validFlag"] != "N") missing.Add(fee["medins_list_codg"] + " " + fee["medins_list_name"]);
                row["med_list_codg"] = item?["Code"] ?? "";
                row["med_list_name"] = item?["Name"] ?? "";
                row["chrgitm_lv"] = item?["ChargeItemLevel"] ?? "";
                row["med_chrgitm_type"] = item?["ChargeItemType"] ?? "";
                row["mdtrt_id"] = p["mdtrt_id"];
                row["psn_no"] = p["psn_no"];
                row["med_type"] = p["med_type"];
                data.Add(row);
            }
            if (missing.Count > 0) return Db.Error(-1, "以下HIS项目未对照医保目录：" + string.Join("、", missing));
            return Db.Reply(new JObject { { "data", data } });
        }

        private static JObject ConvertPrescription(JObject p)
        {
            JObject presc = (JObject)(p["data"] as JObject ?? throw new Exception("缺少处方信息")).DeepClone();
            List<string> missing = new List<string>();
            foreach (JObject drug in Items(presc["rxdrugdetail"]))
            {
                JObject item = Contrast(p, drug["medListCodg"]);
                if (item == null) { missing.Add(drug["medListCodg"] + " " + drug["fixmedinsHilistName"]); continue; }
                drug["fixmedinsHilistId"] = drug["medListCodg"];
                drug["medListCodg"] = item["Code"];
            }
            if (missing.Count > 0) return Db.Error(-1, "以下HIS药品未对照医保目录：" + string.Join("、", missing));
            if (!(presc["mdtrtinfo"] is JObject mdtrtinfo)) presc["mdtrtinfo"] = mdtrtinfo = new JObject();
            if (!(mdtrtinfo["extras"] is JObject)) mdtrtinfo["extras"] = new JObject();
            return Db.Reply(presc);
        }

        // InsuCode|Code -> name, for one interface
        private static Dictionary<string, string> Dict(JToken interfaceDr)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (JObject r in Db.Query("SELECT A.InsuCode, B.Code, B.Descripts FROM HB_Dictionary A JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr WHERE A.Interface_Dr=@p0", V(interfaceDr)))
                dict[r["InsuCode"] + "|" + r["Code"]] = (string)r["Descripts"];
            return dict;
        }

        // adds key_name beside every coded key of an object (or of each object of an array)
        private static JToken Named(JToken t, Dictionary<string, string> dict)
        {
            if (t is JArray a) return new JArray(a.Select(x => Named(x, dict)));
            if (!(t is JObject o)) return t;
            JObject named = (JObject)o.DeepClone();
            foreach (JProperty f in o.Properties())
                if (f.Value is JValue && named[f.Name + "_name"] == null && dict.TryGetValue(f.Name + "|" + f.Value, out string name))
                    named[f.Name + "_name"] = name;
            return named;
        }

        // 09010054: the center's 1101 output with code names added; read at the top level (idetinfo, baseinfo)
        private static JObject ConvertPatient(JObject p)
        {
            Dictionary<string, string> dict = Dict(p["interfaceDr"] ?? p["Interface_Dr"]);
            JObject output = p["output"] as JObject ?? new JObject();
            JObject result = (JObject)output.DeepClone();
            result["baseinfo"] = Named(output["baseinfo"] ?? new JObject(), dict);
            result["insuinfo"] = Named(output["insuinfo"] ?? new JArray(), dict);
            result["idetinfo"] = Named(output["idetinfo"] ?? new JArray(), dict);
            JObject reply = Db.Reply(result);
            foreach (JProperty f in result.Properties()) reply[f.Name] = f.Value.DeepClone();
            return reply;
        }

        private static JObject ConvertSettlement(JObject p)
        {
            if (!(p["output"] is JObject output) || !(output["setlinfo"] is JObject)) return Db.Error(-1, "缺少结算信息 output.setlinfo");
            Dictionary<string, string> dict = Dict(p["Interface_Dr"]);
            JObject result = (JObject)output.DeepClone();
            result["setlinfo"] = Named(output["setlinfo"], dict);
            result["setldetail"] = Named(output["setldetail"] ?? new JArray(), dict);
            return Db.Reply(result);
        }

        // the valid settlement becomes invalid and a reversal row (BillType -1) is added
        private static JObject CancelSettlement(JObject p)
        {
            JArray found = Db.Query("SELECT * FROM BS_MedInsuSettlement WHERE Hospital_Dr=@p0 AND Interface_Dr=@p1 AND SettlementID=@p2 AND BillType=1 AND ValidFlag=1",
                V(p["Hospital_Dr"]), V(p["Interface_Dr"]), V(p["SettlementID"]));
            if (found.Count == 0) return Db.Error(-1, "未查询到有效的结算记录：" + p["SettlementID"]);
            JObject row = (JObject)found[0];
            Db.Exec("UPDATE BS_MedInsuSettlement SET ValidFlag=0 WHERE ID=@p0", V(row["ID"]));
            row["BillType"] = -1;
            row["ValidFlag"] = 0;
            row["OccurTime"] = p["OccurTime"];
            row["UpdateUserID"] = p["UpdateUserID"];
            return Inserted(Insert("BS_MedInsuSettlement", row));
        }

        // discharge audit: one main row per admission; the details of one RegType are replaced
        private static JObject SaveAudit(JObject p, bool details)
        {
            object[] key = { V(p["HospitalDr"]), V(p["InterfaceDr"]), V(p["AdmID"]) };
            if (Update("BS_MedInsuDischargeAudit", p, "HospitalDr=@p0 AND InterfaceDr=@p1 AND AdmID=@p2", key) == 0)
                Insert("BS_MedInsuDischargeAudit", p);
            if (details)
            {
                Db.Exec("DELETE FROM BS_MedInsuDischargeAuditDetail WHERE AdmID=@p0 AND RegType=@p1", key[2], V(p["RegType"]));
                foreach (JObject d in Items(p["AuditDetail"]))
                {
                    JObject row = new JObject { { "AdmID", p["AdmID"] }, { "RegType", p["RegType"] } };
                    foreach (JProperty f in d.Properties())
                        row[auditKeys.TryGetValue(f.Name, out string column) ? column : f.Name] = f.Value;
                    Insert("BS_MedInsuDischargeAuditDetail", row);
                }
            }
            return Db.Reply(new JObject { { "AdmID", p["AdmID"] } });
        }

        private static JObject QueryAudit(JObject p)
        {
            JArray main = Db.Query("SELECT * FROM BS_MedInsuDischargeAudit WHERE HospitalDr=@p0 AND InterfaceDr=@p1 AND AdmID=@p2 ORDER BY ID DESC LIMIT 1",
                V(p["HospitalDr"]), V(p["InterfaceDr"]), V(p["AdmID"]));
            JObject result = new JObject { { "AuditInfo", main.Count > 0 ? main[0] : new JObject { { "AuditStatus", 0 }, { "Memo", "" } } } };
            string[] names = { "OutpatReg", "AdmReg", "DisReg" };
            for (int regType = 1; regType <= 3; regType++)
            {
                JArray rows = Db.Query("SELECT DetailCode, DetailName, Value, Description FROM BS_MedInsuDischargeAuditDetail WHERE AdmID=@p0 AND RegType=@p1 ORDER BY ID", V(p["AdmID"]), regType);
                result[names[regType - 1]] = rows;
                result[names[regType - 1] + "Count"] = rows.Count;
            }
            return Db.Reply(result);
        }
    }
}
