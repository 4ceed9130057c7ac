// Stand-in for the insurance center (/center), part of HostServer (see Program.cs). It reads the national envelope
// (infno, input, msgid, fixmedins_code, mdtrtarea_admvs, insuplc_admdvs, ...) and answers each trade the library sends
// from the "insurance center" tables of schema.sql / seed.sql. A refused trade throws; Program then answers
// {"infcode":-1,"err_msg":<message>}.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class Center
    {
        private static JObject env;
        private const string OthPlc = " AND substr(clr_optins,1,2)<>substr(IFNULL(mdtrtarea,''),1,2)";
        private static readonly Dictionary<string, string> RxStas = new Dictionary<string, string> { { "0", "未上传" }, { "1", "有效" }, { "3", "已撤销" } };

        public static object Handle(JObject req)
        {
            env = req;
            string infno = S(req, "infno");
            JObject input = req["input"] as JObject ?? new JObject();
            JObject d = First(input["data"]) ?? First(input["mdtrtinfo"]) ?? First(input["dscginfo"])
                ?? (input.Count == 1 ? First(input.First.First) : null) ?? input;
            switch (infno)
            {
                case "9001": return Ok(SignIn(d));
                case "1101": case "1192": return Ok(PsnInfo(FindPsn(d)));
                case "1161": return Ok(ReadCard(d));
                case "1163": return Ok(CheckCard(d));
                case "2201": case "2401": return Ok(Register(infno, d));
                case "2203": return Ok(AdmUpload(d, First(input["diseinfo"])));
                case "2202": case "2404": return Ok(CancelReg(d));
                case "2402": case "2405": return Ok(Exit(d, infno == "2402"));
                case "2204": case "2301": return Ok(UploadFee(input["feedetail"] as JArray));
                case "2205": case "2302": return Ok(CancelFee(d));
                case "2206": case "2207": case "2303": case "2304":
                    return Ok(Settle(d, infno == "2207" || infno == "2304", infno.StartsWith("22") ? "11" : "21"));
                case "2208": case "2305": return Ok(CancelSettle(d));
                case "3101": case "3102": return Ok(Analyse(input));
                case "3103": return Ok(Feedback(d));
                case "3201": return Ok(FeeCheck(input["data"], d));
                case "3202": return Ok(CheckDetail(d));
                case "3203": return Ok(ClearApply(d));
                case "3204":
                    Check(Db.Exec("DELETE FROM center_clr WHERE clr_appy_evt_id=@p0", S(d, "clr_appy_evt_id")) > 0, "清算申请[" + S(d, "clr_appy_evt_id") + "]不存在或已撤销");
                    return Ok(new JObject());
                case "3260": return Ok(OthPlcDetail(d));
                case "3261": return Ok(OthPlcConfirm(input["detail"] as JArray));
                case "3262":
                    Check(Db.Exec("UPDATE center_setl SET cnfm_flag=NULL, cnfm_msgid=NULL WHERE cnfm_msgid=@p0", S(d, "otransid")) > 0, "原交易[" + S(d, "otransid") + "]无清分确认记录");
                    return Ok(new JObject());
                case "9101": return Ok(Upload(d));
                case "9102": return LoadFile(S(d, "file_qury_no"), S(d, "filename"));
                case "1301": case "1302": case "1303": case "1305": case "1306": case "1307": case "1308": case "1309":
                case "1310": case "1311": case "1313": case "1314": case "1315": case "1901": return Ok(Catalog(infno, d));
                case "5203": case "5205": return CenterQuery.Handle(infno, d);
                case "7101": return Ok(RxUpload(input));
                case "7102": return Ok(RxSign(d));
                case "7103": return Ok(RxFile(d));
                case "7104": return Ok(RxUndo(d));
                case "7105": return Ok(RxDetail(d));
                case "7106": return Ok(RxCheck(d));
                case "7107": return Ok(RxTake(d));
                case "7108": return DrugStore(input);
                case "6201": return Ok(PayOrder(d));
                case "6202": case "6203": case "6301": return Ok(PayUpdate(infno, d));
            }
            throw new Exception("中心不支持的交易：" + infno);
        }

        private static JObject Ok(JToken output)
        {
            return new JObject { { "infcode", 0 }, { "err_msg", "" }, { "output", output } };
        }

        private static void Check(bool ok, string msg)
        {
            if (!ok) throw new Exception(msg);
        }

        private static JObject First(JToken t)
        {
            return t as JObject ?? (t as JArray)?.FirstOrDefault() as JObject;
        }

        private static string S(JObject o, string key)
        {
            return o?[key] is JValue v && v.Value != null ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : "";
        }

        private static decimal Dec(JToken t)
        {
            decimal.TryParse(t is JValue v && v.Value != null ? Convert.ToString(v.Value, CultureInfo.InvariantCulture) : "",
                NumberStyles.Float, CultureInfo.InvariantCulture, out decimal n);
            return n;
        }

        private static decimal Num(JToken t)
        {
            return Math.Round(Dec(t), 2);
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static string Hash(string s)
        {
            using (SHA256 sha = SHA256.Create()) return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));
        }

        // ---- persons, sign-in, cards ----

        private static JObject SignIn(JObject d)
        {
            string signNo = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 8);
            Db.Exec("INSERT INTO center_signin VALUES (@p0,@p1,@p2,@p3,@p4,@p5)", signNo, S(d, "opter_no"), S(d, "mac"), S(d, "ip"), S(env, "fixmedins_code"), Now());
            return new JObject { { "signinoutb", new JObject { { "sign_time", Now() }, { "sign_no", signNo } } } };
        }

        /// <summary>The person of mdtrt_cert_no (certificate, card number, e-voucher token or psn_no), certno or psn_no.</summary>
        private static JObject FindPsn(JObject d)
        {
            string no = S(d, "mdtrt_cert_no"), certno = S(d, "certno"), psnNo = S(d, "psn_no"), name = S(d, "psn_name");
            JArray rows = Db.Query("SELECT * FROM center_psn WHERE (@p0<>'' AND @p0 IN (certno, card_no, ectoken, psn_no)) OR (@p1<>'' AND certno=@p1) OR (@p2<>'' AND psn_no=@p2)", no, certno, psnNo);
            Check(rows.Count > 0, "未查询到参保人信息：" + no + " " + certno + " " + psnNo);
            Check(name == "" || name == S((JObject)rows[0], "psn_name"), "人员姓名[" + name + "]与证件信息不符");
            return (JObject)rows[0];
        }

        private static JObject PsnInfo(JObject psn)
        {
            string psnNo = S(psn, "psn_no");
            JObject baseinfo = (JObject)Db.Query("SELECT psn_no, psn_cert_type, certno, psn_name, gend, naty, brdy FROM center_psn WHERE psn_no=@p0", psnNo)[0];
            DateTime brdy = DateTime.ParseExact(S(psn, "brdy"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
            int age = DateTime.Today.Year - brdy.Year;
            baseinfo["age"] = brdy.AddYears(age) > DateTime.Today ? age - 1 : age;
            return new JObject
            {
                { "baseinfo", baseinfo },
                { "insuinfo", Db.Query("SELECT i.balc, i.insutype, i.psn_type, i.psn_insu_stas, i.psn_insu_date, i.paus_insu_date, i.cvlserv_flag, p.insuplc_admdvs, p.insuplc_name, p.emp_name FROM center_insu i JOIN center_psn p ON p.psn_no=i.psn_no WHERE i.psn_no=@p0", psnNo) },
                { "idetinfo", Db.Query("SELECT psn_idet_type, psn_type_lv, memo, begntime, endtime FROM center_idet WHERE psn_no=@p0", psnNo) }
            };
        }

        /// <summary>1161: reads the card / e-voucher of the person and issues a new e-voucher token.</summary>
        private static JObject ReadCard(JObject d)
        {
            JObject psn = FindPsn(d);
            string token = "EC" + Guid.NewGuid().ToString("N");
            Db.Exec("UPDATE center_psn SET ectoken=@p0 WHERE psn_no=@p1", token, psn["psn_no"]);
            JObject o = PsnInfo(psn);
            o["cardinfo"] = new JObject
            {
                { "psn_name", psn["psn_name"] }, { "certno", psn["certno"] }, { "psn_cert_type", psn["psn_cert_type"] }, { "cardno", psn["card_no"] },
                { "card_sn", psn["card_sn"] }, { "ssn_code", psn["certno"] }, { "cardtoken", token }, { "ecToken", token }, { "insuplc_admdvs", psn["insuplc_admdvs"] }
            };
            o["ecinfo"] = new JObject
            {
                { "idno", psn["certno"] }, { "username", psn["psn_name"] }, { "psn_cert_type", psn["psn_cert_type"] }, { "insuorg", psn["insuplc_admdvs"] }, { "ectoken", token }
            };
            return o;
        }

        /// <summary>Card check (password trade): the card must be known, its chip number match and its state be normal.</summary>
        private static JObject CheckCard(JObject d)
        {
            JObject psn = FindPsn(d);
            Check(S(d, "card_sn") == "" || S(d, "card_sn") == S(psn, "card_sn"), "社保卡识别码不符");
            Check(S(psn, "card_stas") == "1", "社保卡状态异常，请到经办机构处理");
            return new JObject { { "psn_no", psn["psn_no"] }, { "card_stas", psn["card_stas"] } };
        }

        // ---- visits, fees, settlements ----

        private static JObject Register(string infno, JObject d)
        {
            JObject psn = FindPsn(d);
            string psnNo = S(psn, "psn_no"), insutype = S(d, "insutype"), iptOtpNo = S(d, "ipt_otp_no") != "" ? S(d, "ipt_otp_no") : S(d, "ipt_no");
            Check(Db.Query("SELECT 1 FROM center_insu WHERE psn_no=@p0 AND insutype=@p1 AND psn_insu_stas='1'", psnNo, insutype).Count > 0,
                "人员[" + psnNo + "]无险种[" + insutype + "]的有效参保信息");
            Db.Exec("INSERT INTO center_mdtrt (psn_no, insutype, med_type, ipt_otp_no, begntime, dise_codg, dise_name, fixmedins_code, mdtrtarea_admvs, trt_type) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9)",
                psnNo, insutype, S(d, "med_type"), iptOtpNo, S(d, "begntime") != "" ? S(d, "begntime") : Now(), S(d, "dise_codg"), S(d, "dise_name"),
                S(env, "fixmedins_code"), S(env, "mdtrtarea_admvs"), infno == "2201" ? "1" : "2");
            JObject res = new JObject { { "mdtrt_id", Db.LastId().ToString() }, { "psn_no", psnNo }, { "ipt_otp_no", iptOtpNo }, { "exp_content", "" } };
            return new JObject { { infno == "2201" ? "data" : "result", res } };
        }

        private static JObject Visit(JObject d)
        {
            string id = S(d, "mdtrt_id");
            JArray rows = Db.Query("SELECT * FROM center_mdtrt WHERE mdtrt_id=@p0 AND vali_flag=1", id);
            Check(rows.Count > 0, "就诊信息[" + id + "]不存在或已撤销");
            Check(S(d, "psn_no") == "" || S(d, "psn_no") == S((JObject)rows[0], "psn_no"), "人员编号与就诊信息不符");
            return (JObject)rows[0];
        }

        private static bool Settled(JToken mdtrtId)
        {
            return Db.Query("SELECT 1 FROM center_setl WHERE mdtrt_id=@p0 AND vali_flag=1", mdtrtId).Count > 0;
        }

        private static JObject AdmUpload(JObject d, JObject dise)
        {
            JObject v = Visit(d);
            Db.Exec("UPDATE center_mdtrt SET med_type=@p0, dise_codg=@p1, dise_name=@p2 WHERE mdtrt_id=@p3",
                S(d, "med_type") != "" ? S(d, "med_type") : S(v, "med_type"), S(dise, "diag_code"), S(dise, "diag_name"), v["mdtrt_id"]);
            return new JObject();
        }

        private static JObject CancelReg(JObject d)
        {
            JObject v = Visit(d);
            Check(!Settled(v["mdtrt_id"]), "就诊已结算，请先撤销结算");
            Db.Exec("UPDATE center_mdtrt SET vali_flag=0 WHERE mdtrt_id=@p0", v["mdtrt_id"]);
            Db.Exec("DELETE FROM center_fee WHERE mdtrt_id=@p0", v["mdtrt_id"]);
            return new JObject();
        }

        private static JObject Exit(JObject d, bool exit)
        {
            JObject v = Visit(d);
            Check(exit != (S(v, "dscg_flag") == "1"), exit ? "该就诊已办理出院" : "该就诊未办理出院");
            Check(exit || !Settled(v["mdtrt_id"]), "就诊已结算，不能撤销出院");
            Db.Exec("UPDATE center_mdtrt SET dscg_flag=@p0, endtime=@p1 WHERE mdtrt_id=@p2", exit ? 1 : 0,
                exit ? (S(d, "endtime") != "" ? S(d, "endtime") : Now()) : (object)DBNull.Value, v["mdtrt_id"]);
            return new JObject();
        }

        /// <summary>Fee details: an item of the center catalogue (not class 03) is in scope, anything else is fully self-paid.</summary>
        private static JObject UploadFee(JArray items)
        {
            Check(items != null && items.Count > 0, "费用明细为空");
            JArray res = new JArray();
            List<object[]> rows = new List<object[]>();
            foreach (JObject f in items.OfType<JObject>())
            {
                JObject v = Visit(f);
                string sn = S(f, "feedetl_sn");
                Check(sn != "" && !res.Any(r => S((JObject)r, "feedetl_sn") == sn)
                    && Db.Query("SELECT 1 FROM center_fee WHERE mdtrt_id=@p0 AND feedetl_sn=@p1", v["mdtrt_id"], sn).Count == 0, "费用明细流水号[" + sn + "]为空或重复");
                decimal cnt = Num(f["cnt"]), pric = Dec(f["pric"]), amt = f["det_item_fee_sumamt"] != null ? Num(f["det_item_fee_sumamt"]) : Math.Round(cnt * pric, 2);
                JArray cat = Db.Query("SELECT chrgitm_lv FROM center_catalog WHERE code=@p0 AND vali_flag='1'", S(f, "med_list_codg"));
                string lv = cat.Count > 0 ? S((JObject)cat[0], "chrgitm_lv") : "";
                decimal inscp = cat.Count > 0 && lv != "03" ? amt : 0;
                rows.Add(new object[] { sn, v["mdtrt_id"], S(f, "chrg_bchno"), S(f, "med_list_codg"), S(f, "medins_list_codg"), (double)cnt, (double)pric, (double)amt, (double)inscp, (double)(amt - inscp) });
                res.Add(new JObject
                {
                    { "feedetl_sn", sn }, { "det_item_fee_sumamt", amt }, { "cnt", cnt }, { "pric", pric }, { "selfpay_prop", inscp == amt ? 0m : 1m },
                    { "fulamt_ownpay_amt", amt - inscp }, { "overlmt_amt", 0m }, { "preselfpay_amt", 0m }, { "inscp_scp_amt", inscp }, { "chrgitm_lv", lv },
                    { "memo", cat.Count > 0 ? "" : "非医保目录项目" }
                });
            }
            foreach (object[] r in rows)
                Db.Exec("INSERT INTO center_fee VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,NULL)", r);
            return new JObject { { "result", res } };
        }

        private static JObject CancelFee(JObject d)
        {
            JObject v = Visit(d);
            string sn = S(d, "feedetl_sn"), bch = S(d, "chrg_bchno");
            int n = Db.Exec("DELETE FROM center_fee WHERE mdtrt_id=@p0 AND setl_id IS NULL AND (@p1 IN ('','0000') OR feedetl_sn=@p1) AND (@p2 IN ('','0000') OR chrg_bchno=@p2)", v["mdtrt_id"], sn, bch);
            Check(n > 0 || sn == "" || sn == "0000", "费用明细[" + sn + "]不存在或已结算");
            return new JObject();
        }

        /// <summary>
        /// (Pre-)settlement of the unsettled fees of the visit: the fund pays the in-scope amount times the person's
        /// fund_rate for the insurance type, the account pays the rest up to its balance, cash the remainder.
        /// </summary>
        private static JObject Settle(JObject d, bool store, string clrType)
        {
            JObject v = Visit(d);
            string mdtrtId = S(v, "mdtrt_id"), psnNo = S(v, "psn_no"), insutype = S(d, "insutype") != "" ? S(d, "insutype") : S(v, "insutype");
            JArray ins = Db.Query("SELECT * FROM center_insu WHERE psn_no=@p0 AND insutype=@p1 AND psn_insu_stas='1'", psnNo, insutype);
            Check(ins.Count > 0, "人员[" + psnNo + "]无险种[" + insutype + "]的有效参保信息");
            JObject insu = (JObject)ins[0], psn = (JObject)Db.Query("SELECT * FROM center_psn WHERE psn_no=@p0", psnNo)[0];
            JObject fee = (JObject)Db.Query("SELECT COUNT(*) n, IFNULL(SUM(det_item_fee_sumamt),0) total, IFNULL(SUM(inscp_scp_amt),0) inscp FROM center_fee WHERE mdtrt_id=@p0 AND setl_id IS NULL", mdtrtId)[0];
            Check(S(fee, "n") != "0", "就诊[" + mdtrtId + "]无待结算的费用明细");
            decimal total = Num(fee["total"]), inscp = Num(fee["inscp"]), rate = Dec(insu["fund_rate"]), balc = Num(insu["balc"]);
            Check(S(d, "medfee_sumamt") == "" || Num(d["medfee_sumamt"]) == total, "医疗费总额[" + S(d, "medfee_sumamt") + "]与中心费用明细合计[" + total + "]不符");
            decimal fund = Math.Round(inscp * rate, 2), part = total - fund, acct = S(d, "acct_used_flag") == "0" ? 0 : Math.Min(balc, part), cash = part - acct;
            string setlId = "";
            if (store)
            {
                Db.Exec("INSERT INTO center_setl (mdtrt_id, psn_no, certno, insutype, clr_type, clr_optins, mdtrtarea, fixmedins_code, msgid, setl_time, medfee_sumamt, fund_pay_sumamt, acct_pay, psn_cash_pay) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13)",
                    mdtrtId, psnNo, psn["certno"], insutype, clrType, psn["insuplc_admdvs"], v["mdtrtarea_admvs"], S(env, "fixmedins_code"), S(env, "msgid"), Now(),
                    (double)total, (double)fund, (double)acct, (double)cash);
                setlId = Db.LastId().ToString();
                Db.Exec("UPDATE center_fee SET setl_id=@p0 WHERE mdtrt_id=@p1 AND setl_id IS NULL", setlId, mdtrtId);
                Db.Exec("UPDATE center_insu SET balc=balc-@p0 WHERE psn_no=@p1 AND insutype=@p2", (double)acct, psnNo, insutype);
            }
            JObject s = (JObject)PsnInfo(psn)["baseinfo"];
            s.Merge(new JObject
            {
                { "mdtrt_id", mdtrtId }, { "setl_id", setlId }, { "insutype", insutype }, { "psn_type", insu["psn_type"] }, { "cvlserv_flag", insu["cvlserv_flag"] },
                { "setl_time", Now() }, { "mdtrt_cert_type", S(d, "mdtrt_cert_type") }, { "med_type", S(d, "med_type") != "" ? S(d, "med_type") : S(v, "med_type") },
                { "medfee_sumamt", total }, { "fulamt_ownpay_amt", total - inscp }, { "inscp_scp_amt", inscp }, { "hifp_pay", fund }, { "pool_prop_selfpay", inscp - fund },
                { "fund_pay_sumamt", fund }, { "psn_part_amt", part }, { "acct_pay", acct }, { "psn_cash_pay", cash }, { "balc", balc - acct },
                { "medins_setl_id", S(env, "msgid") }, { "clr_optins", psn["insuplc_admdvs"] }, { "clr_way", "1" }, { "clr_type", clrType }
            });
            // Every other fund, subsidy and deduction field of setlinfo is fixed at 0 in this
            // stub, so only the basic fund, the personal account and cash ever carry amounts. The
            // real center computes these parts from local policy.
            foreach (string k in "overlmt_selfpay,preselfpay_amt,act_pay_dedc,cvlserv_pay,hifes_pay,hifmi_pay,hifob_pay,maf_pay,oth_pay,hosp_part_amt,acct_mulaid_pay".Split(','))
                s[k] = 0m;
            JArray detail = new JArray();
            if (fund > 0)
                detail.Add(new JObject
                {
                    { "fund_pay_type", insu["fund_pay_type"] }, { "fund_pay_type_name", insu["fund_pay_type_name"] }, { "inscp_scp_amt", inscp },
                    { "crt_payb_lmt_amt", 0m }, { "fund_payamt", fund }, { "setl_proc_info", inscp + "×" + rate }
                });
            return new JObject { { "setlinfo", s }, { "setldetail", detail } };
        }

        /// <summary>2208/2305: reverses the settlement; its fees become unsettled again and the account is refunded.</summary>
        private static JObject CancelSettle(JObject d)
        {
            string id = S(d, "setl_id");
            JArray rows = Db.Query("SELECT * FROM center_setl WHERE setl_id=@p0 AND vali_flag=1", id);
            Check(rows.Count > 0, "结算信息[" + id + "]不存在或已撤销");
            JObject st = (JObject)rows[0];
            Check(S(d, "mdtrt_id") == "" || S(d, "mdtrt_id") == S(st, "mdtrt_id"), "就诊ID与结算信息不符");
            Db.Exec("UPDATE center_setl SET vali_flag=0 WHERE setl_id=@p0", id);
            Db.Exec("UPDATE center_fee SET setl_id=NULL WHERE setl_id=@p0", id);
            Db.Exec("UPDATE center_insu SET balc=balc+@p0 WHERE psn_no=@p1 AND insutype=@p2", st["acct_pay"], st["psn_no"], st["insutype"]);
            JObject s = new JObject { { "setl_id", id }, { "mdtrt_id", st["mdtrt_id"] }, { "psn_no", st["psn_no"] }, { "setl_time", Now() } };
            foreach (string k in new[] { "medfee_sumamt", "fund_pay_sumamt", "acct_pay", "psn_cash_pay" })
                s[k] = -Num(st[k]);
            return new JObject { { "setlinfo", s }, { "setldetail", new JArray() } };
        }

        // ---- analysis ----

        /// <summary>3101/3102: every order item (fsi_order_dtos) whose count exceeds a rule on its code is a finding.</summary>
        private static JObject Analyse(JObject input)
        {
            JArray res = new JArray();
            string trig = S(First(input["data"]) ?? input, "trig_scen");
            foreach (JObject o in input.SelectTokens("$..fsi_order_dtos[*]").OfType<JObject>().ToList())
            {
                JObject enc = o.Parent?.Parent?.Parent as JObject, pat = enc?.Parent?.Parent?.Parent as JObject;
                decimal cnt = Num(o["cnt"]);
                foreach (JObject r in Db.Query("SELECT * FROM center_rule WHERE hilist_code=@p0 AND max_cnt<@p1", S(o, "hilist_code"), (double)cnt))
                {
                    Db.Exec("INSERT INTO center_warn (rule_id, mdtrt_id, trig_scen) VALUES (@p0,@p1,@p2)", r["rule_id"], S(enc, "mdtrt_id"), trig);
                    res.Add(new JObject
                    {
                        { "jr_id", Db.LastId().ToString() }, { "rule_id", r["rule_id"] }, { "rule_name", r["rule_name"] }, { "vola_cont", r["vola_cont"] },
                        { "sev_deg", r["sev_deg"] }, { "patn_id", S(pat, "patn_id") }, { "mdtrt_id", S(enc, "mdtrt_id") }, { "vola_amt", Num(o["sumamt"]) },
                        { "vola_evid", S(o, "hilist_name") + "数量" + cnt + "，超过上限" + S(r, "max_cnt") }
                    });
                }
            }
            return new JObject { { "result", res } };
        }

        private static JObject Feedback(JObject d)
        {
            JArray warns = d["warns"] as JArray ?? new JArray();
            Check(warns.Count > 0, "反馈的预警信息为空");
            foreach (JObject w in warns)
                Check(Db.Query("SELECT 1 FROM center_warn WHERE jr_id=@p0", S(w, "warn_rslt_id")).Count > 0, "预警结果[" + S(w, "warn_rslt_id") + "]不存在");
            foreach (JObject w in warns)
                Db.Exec("UPDATE center_warn SET dspo_way=@p0, dspo_way_rea=@p1 WHERE jr_id=@p2", S(w, "dspo_way"), S(w, "dspo_way_rea"), S(w, "warn_rslt_id"));
            return new JObject();
        }

        // ---- reconciliation and clearing ----

        private static JObject Sums(JObject d, string begnKey, string endKey, string cond, params object[] args)
        {
            string end = S(d, endKey);
            // a cancelled settlement stands as itself and its reversal: two bills that net to zero, as the hospital records them
            return (JObject)Db.Query("SELECT IFNULL(SUM(2-vali_flag),0) cnt, IFNULL(SUM(medfee_sumamt*vali_flag),0) medfee, IFNULL(SUM(fund_pay_sumamt*vali_flag),0) fund, "
                + "IFNULL(SUM(acct_pay*vali_flag),0) acct FROM center_setl WHERE setl_time>=@p0 AND setl_time<=@p1" + cond,
                new object[] { S(d, begnKey), end.Length == 10 ? end + " 23:59:59" : end }.Concat(args).ToArray())[0];
        }

        private static string Describe(JObject s)
        {
            return "中心" + S(s, "cnt") + "笔，医疗费总额" + Num(s["medfee"]) + "，基金支付" + Num(s["fund"]) + "，个人账户支付" + Num(s["acct"]);
        }

        /// <summary>3201: per-bill check (data array), other-area clearing (mon_setl_cnt) or the summary check.</summary>
        private static JObject FeeCheck(JToken data, JObject d)
        {
            if (data is JArray bills)
                return new JObject { { "result", new JArray(bills.OfType<JObject>().Select(BillCheck)) } };
            if (d["mon_setl_cnt"] != null)
            {
                JObject o = Sums(d, "begndate", "enddate", OthPlc + " AND clr_type=@p2", S(d, "clr_type"));
                Check(Num(o["cnt"]) == Num(d["mon_setl_cnt"]) && Num(o["medfee"]) == Num(d["medfee_sumamt"]) && Num(o["fund"]) + Num(o["acct"]) == Num(d["optins_pay_sumamt"]),
                    "异地清算数据与中心不符：" + Describe(o));
                return new JObject { { "result", Clearing(d, o, 1) } };
            }
            JObject s = Sums(d, "stmt_begndate", "stmt_enddate", " AND insutype=@p2 AND clr_type=@p3 AND clr_optins=@p4", S(d, "insutype"), S(d, "clr_type"), S(d, "setl_optins"));
            bool same = Num(s["cnt"]) == Num(d["fixmedins_setl_cnt"]) && Num(s["medfee"]) == Num(d["medfee_sumamt"]) && Num(s["fund"]) == Num(d["fund_pay_sumamt"]) && Num(s["acct"]) == Num(d["acct_pay"]);
            return new JObject { { "stmtinfo", new JObject { { "setl_optins", S(d, "setl_optins") }, { "stmt_rslt", same ? "0" : "1" }, { "stmt_rslt_dscr", same ? "对账一致" : Describe(s) } } } };
        }

        private static JObject BillCheck(JObject b)
        {
            JArray rows = Db.Query("SELECT * FROM center_setl WHERE setl_id=@p0", S(b, "setl_id"));
            JObject st = rows.Count > 0 ? (JObject)rows[0] : null;
            bool refd = S(b, "trns_type") == "-1";
            int sign = refd ? -1 : 1;
            string msg = st == null ? "中心无此结算记录" : S(st, "vali_flag") != (refd ? "0" : "1") ? (refd ? "中心该结算未撤销" : "中心该结算已撤销")
                : Num(b["medfee_sumamt"]) != sign * Num(st["medfee_sumamt"]) || Num(b["optins_pay_sumamt"]) != sign * (Num(st["fund_pay_sumamt"]) + Num(st["acct_pay"]))
                ? "金额不符：中心医疗费总额" + Num(st["medfee_sumamt"]) + "，经办机构支付" + (Num(st["fund_pay_sumamt"]) + Num(st["acct_pay"])) : "";
            return new JObject { { "setl_id", S(b, "setl_id") }, { "succ_flag", msg == "" ? "0" : "1" }, { "prmmsg", msg == "" ? "对账一致" : msg } };
        }

        private static JObject Clearing(JObject d, JObject sums, int othPlc)
        {
            string ym = S(d, "setlym") != "" ? S(d, "setlym") : (S(d, "begndate").Replace("-", "") + "000000").Substring(0, 6);
            Db.Exec("INSERT INTO center_clr (clr_type, clr_optins, data_ym, begndate, enddate, setl_cnt, medfee_sumamt, oth_plc_flag) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7)",
                S(d, "clr_type"), S(env, "insuplc_admdvs"), ym, S(d, "begndate"), S(d, "enddate"), sums["cnt"], sums["medfee"], othPlc);
            string id = Db.LastId().ToString();
            return new JObject { { "clr_appy_evt_id", id }, { "mon_setl_eid", id }, { "data_ym", ym } };
        }

        private static JObject ClearApply(JObject d)
        {
            JObject s = Sums(d, "begndate", "enddate", " AND clr_type=@p2 AND (@p3='' OR clr_optins=@p3)", S(d, "clr_type"), S(env, "insuplc_admdvs"));
            Check(Num(s["cnt"]) == Num(d["psntime"]) && Num(s["medfee"]) == Num(d["medfee_sumamt"]) && Num(s["fund"]) + Num(s["acct"]) == Num(d["fund_appy_sum"]) && Num(s["acct"]) == Num(d["acct_pay"]),
                "清算申请数据与中心不符：" + Describe(s));
            return new JObject { { "result", Clearing(d, s, 0) } };
        }

        /// <summary>3202: checks each line of the uploaded file (setl_id, mdtrt_id, psn_no, sums, fund, account, reversed flag).</summary>
        private static JObject CheckDetail(JObject d)
        {
            StringBuilder sb = new StringBuilder();
            int bad = 0;
            using (ZipArchive zip = new ZipArchive(new MemoryStream(LoadFile(S(d, "file_qury_no"), ""))))
                foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name != ""))
                    using (StreamReader r = new StreamReader(e.Open(), Encoding.UTF8))
                        foreach (string line in r.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] c = (line + "\t\t\t\t\t\t").Split('\t');
                            JArray rows = Db.Query("SELECT * FROM center_setl WHERE setl_id=@p0", c[0]);
                            JObject st = rows.Count > 0 ? (JObject)rows[0] : null;
                            string memo = st == null ? "中心无此结算" : S(st, "vali_flag") != (c[6] == "1" ? "0" : "1") ? "结算状态不符"
                                : Num(c[3]) != Num(st["medfee_sumamt"]) || Num(c[4]) != Num(st["fund_pay_sumamt"]) || Num(c[5]) != Num(st["acct_pay"]) ? "金额不符" : "";
                            bad += memo == "" ? 0 : 1;
                            sb.Append(string.Join("\t", c[2], c[1], c[0], S(st, "msgid"), memo == "" ? "0" : "1", c[6], memo,
                                st == null ? c[3] : S(st, "medfee_sumamt"), st == null ? c[4] : S(st, "fund_pay_sumamt"), st == null ? c[5] : S(st, "acct_pay"))).Append("\r\n");
                        }
            string name = "result" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip";
            return new JObject
            {
                { "fileinfo", new JObject { { "file_qury_no", StoreFile(name, Zip("result.txt", sb.ToString())) }, { "filename", name }, { "dld_endtime", DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss") } } },
                { "stmtinfo", new JObject { { "stmt_rslt", bad == 0 ? "0" : "1" }, { "stmt_rslt_dscr", bad == 0 ? "对账一致" : bad + "条明细不符" } } }
            };
        }

        /// <summary>3260: unconfirmed settlements of insured persons from other provinces in the month, 100 a page.</summary>
        private static JObject OthPlcDetail(JObject d)
        {
            string ym = S(d, "trt_year") + "-" + S(d, "trt_month").PadLeft(2, '0');
            string where = " FROM center_setl WHERE vali_flag=1 AND cnfm_flag IS NULL AND substr(setl_time,1,7)=@p0" + OthPlc;
            int start = Math.Max(1, (int)Num(d["startrow"]));
            JArray rows = Db.Query("SELECT setl_id AS setl_sn, medfee_sumamt, '0' AS fulamt_advpay_flag, fund_pay_sumamt+acct_pay AS optins_pay_sumamt, setl_time AS mdtrt_setl_time, certno, mdtrt_id, fixmedins_code AS medins_no, mdtrtarea"
                + where + " ORDER BY setl_time, setl_id LIMIT 100 OFFSET @p1", ym, start - 1);
            for (int i = 0; i < rows.Count; i++)
                rows[i]["seqno"] = start + i;
            return new JObject { { "data", rows }, { "totalrow", Db.Query("SELECT COUNT(*) n" + where, ym)[0]["n"] } };
        }

        private static JObject OthPlcConfirm(JArray detail)
        {
            Check(detail != null && detail.Count > 0, "确认明细为空");
            foreach (JObject x in detail)
                Check(Db.Query("SELECT 1 FROM center_setl WHERE setl_id=@p0 AND vali_flag=1 AND cnfm_flag IS NULL" + OthPlc, S(x, "setl_sn")).Count > 0,
                    "结算[" + S(x, "setl_sn") + "]不是待确认的异地结算");
            foreach (JObject x in detail)
                Db.Exec("UPDATE center_setl SET cnfm_flag=@p0, cnfm_msgid=@p1 WHERE setl_id=@p2", S(x, "cnfm_flag") != "" ? S(x, "cnfm_flag") : "1", S(env, "msgid"), S(x, "setl_sn"));
            return new JObject { { "msgid", S(env, "msgid") }, { "cnfm_cnt", detail.Count } };
        }

        // ---- files and catalogue ----

        private static string StoreFile(string filename, byte[] content)
        {
            string no = "fsi" + Guid.NewGuid().ToString("N");
            Db.Exec("INSERT INTO center_file VALUES (@p0,@p1,@p2,@p3,@p4)", no, filename, S(env, "fixmedins_code"), content, Now());
            return no;
        }

        /// <summary>The file of file_qury_no, else the latest one of that name.</summary>
        private static byte[] LoadFile(string no, string filename)
        {
            JArray rows = Db.Query("SELECT content FROM center_file WHERE file_qury_no=@p0 OR (@p1<>'' AND filename=@p1) ORDER BY file_qury_no=@p0 DESC, rowid DESC LIMIT 1", no, filename);
            Check(rows.Count > 0, "文件[" + no + " " + filename + "]不存在");
            return (byte[])((JValue)rows[0]["content"]).Value;
        }

        private static byte[] Zip(string entryName, string text)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (StreamWriter w = new StreamWriter(zip.CreateEntry(entryName).Open(), new UTF8Encoding(false)))
                    w.Write(text);
                return ms.ToArray();
            }
        }

        /// <summary>9101: "in" holds the file as signed bytes.</summary>
        private static JObject Upload(JObject d)
        {
            JArray bytes = d["in"] as JArray;
            Check(bytes != null && S(d, "filename") != "", "上传文件为空");
            return new JObject
            {
                { "file_qury_no", StoreFile(S(d, "filename"), bytes.Select(t => (byte)(sbyte)(int)t).ToArray()) }, { "filename", S(d, "filename") },
                { "dld_endtime", DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss") }
            };
        }

        /// <summary>
        /// Catalogue download: the rows of the trade's catalogue newer than the version sent, as a zip holding
        /// "&lt;infno&gt;_&lt;newest version&gt;.txt" (tab-separated: code, name, spec, dosform, unit, chrgitm_lv, begndate, enddate, vali_flag, ver).
        /// </summary>
        private static JObject Catalog(string infno, JObject d)
        {
            string ver = S(d, "ver");
            JArray rows = Db.Query("SELECT code, name, spec, dosform, unit, chrgitm_lv, begndate, enddate, vali_flag, ver FROM center_catalog WHERE list_type=@p0 AND ver>@p1 ORDER BY ver, code", infno, ver);
            Check(rows.Count > 0, "目录[" + infno + "]没有版本号" + ver + "之后的数据");
            string newVer = S((JObject)rows.Last, "ver"), name = infno + "_" + newVer + ".txt";
            string text = string.Join("\r\n", rows.Select(r => string.Join("\t", ((JObject)r).Properties().Select(p => S((JObject)r, p.Name)))));
            return new JObject
            {
                { "file_qury_no", StoreFile(name + ".zip", Zip(name, text)) }, { "filename", name + ".zip" }, { "ver", newVer },
                { "dld_endtime", DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss") }
            };
        }

        // ---- e-prescriptions and drug stores ----

        private static JObject Rx(JObject q)
        {
            JArray rows = Db.Query("SELECT * FROM center_rx WHERE hi_rxno=@p0", S(q, "hi_rxno"));
            Check(rows.Count > 0, "医保处方编号[" + S(q, "hi_rxno") + "]不存在");
            Check(S(q, "mdtrt_id") == "" || S(q, "mdtrt_id") == S((JObject)rows[0], "mdtrt_id"), "就诊ID与处方信息不符");
            return (JObject)rows[0];
        }

        private static JObject RxState(JObject rx, string stas)
        {
            return new JObject { { "hi_rxno", S(rx, "hi_rxno") }, { "rx_stas_codg", stas }, { "rx_stas_name", RxStas[stas] } };
        }

        /// <summary>7101: stores the prescription of a known visit.</summary>
        private static JObject RxUpload(JObject input)
        {
            JObject mi = input["mdtrtinfo"] as JObject ?? new JObject();
            Visit(mi);
            string trace = Guid.NewGuid().ToString("N");
            Db.Exec("INSERT INTO center_rx (rx_trace_code, hosp_rxno, mdtrt_id, fixmedins_code, fixmedins_name, rx_body, rx_stas_codg) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,'0')",
                trace, S(input, "hosp_rxno"), S(mi, "mdtrt_id"), S(env, "fixmedins_code"), S(env, "fixmedins_name"), input.ToString());
            return new JObject { { "rx_trace_code", trace }, { "hi_rxno", Db.LastId().ToString() } };
        }

        /// <summary>7102: original_value is the Base64 of the JSON naming hiRxno; the digest is stored with the prescription.</summary>
        private static JObject RxSign(JObject d)
        {
            string ov = S(d, "original_value"), file = S(d, "original_rx_file");
            JObject sign;
            try { sign = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(ov))); }
            catch (Exception) { throw new Exception("签名原文不是有效的Base64编码JSON"); }
            JObject rx = Rx(new JObject { { "hi_rxno", S(sign, "hiRxno") } });
            Check(S(rx, "rx_stas_codg") == "0", "处方已上传或已撤销，不能签名");
            string digest = Hash(ov + file);
            Db.Exec("UPDATE center_rx SET sign_digest=@p0 WHERE hi_rxno=@p1", digest, rx["hi_rxno"]);
            return new JObject
            {
                { "rx_file", file }, { "sign_digest", digest }, { "sign_cert_sn", Hash(S(d, "fixmedins_code")).Substring(0, 16) }, { "sign_cert_dn", "CN=" + S(d, "fixmedins_code") }
            };
        }

        private static JObject RxFile(JObject d)
        {
            JObject rx = Rx(d);
            Check(S(rx, "rx_stas_codg") == "0", "处方已上传或已撤销");
            Check(S(rx, "sign_digest") != "" && S(rx, "sign_digest") == S(d, "sign_digest"), "电子签名信息不符，请重新签名");
            Check(S(d, "rx_trace_code") == "" || S(d, "rx_trace_code") == S(rx, "rx_trace_code"), "处方追溯码不符");
            Db.Exec("UPDATE center_rx SET rx_stas_codg='1', upld_time=@p0 WHERE hi_rxno=@p1", Now(), rx["hi_rxno"]);
            return RxState(rx, "1");
        }

        private static JObject RxUndo(JObject d)
        {
            JObject rx = Rx(d);
            Check(S(rx, "rx_stas_codg") == "1", "处方未上传或已撤销");
            Db.Exec("UPDATE center_rx SET rx_stas_codg='3', undo_rea=@p0 WHERE hi_rxno=@p1", S(d, "undo_rea"), rx["hi_rxno"]);
            return RxState(rx, "3");
        }

        private static JObject RxDetail(JObject d)
        {
            JObject rx = Rx(d), body = JObject.Parse(S(rx, "rx_body")), o = RxTake(d);
            o.Remove("seltdelts");
            o["fixmedins_code"] = rx["fixmedins_code"];
            o["fixmedins_name"] = rx["fixmedins_name"];
            foreach (string k in "long_rx_flag,prsc_time,rx_type_code,rx_type_name,vali_days,vali_end_time".Split(','))
                o[k] = S(body, k);
            o["rx_detl_list"] = body["rxdrugdetail"] ?? body["rx_drug_detail"] ?? new JArray();
            o["rx_otpinfo"] = new JObject((body["mdtrtinfo"] as JObject ?? new JObject()).Properties().Where(f => f.Value is JValue));
            o["rx_dise_list"] = body["diseinfo"] ?? new JArray();
            return o;
        }

        /// <summary>7106: an uploaded prescription counts as reviewed at its upload time.</summary>
        private static JObject RxCheck(JObject d)
        {
            JObject rx = Rx(d), o = RxState(rx, S(rx, "rx_stas_codg"));
            bool up = S(rx, "upld_time") != "";
            o["rx_chk_stas_codg"] = up ? "1" : "0";
            o["rx_chk_stas_name"] = up ? "审核通过" : "待审核";
            o["rx_chk_opnn"] = up ? "处方已上传，审核通过" : "";
            o["rx_chk_time"] = S(rx, "upld_time");
            return o;
        }

        /// <summary>7107: nothing dispenses in the stand-in, so no prescription is taken yet.</summary>
        private static JObject RxTake(JObject d)
        {
            JObject rx = Rx(d), o = RxState(rx, S(rx, "rx_stas_codg"));
            o["rx_used_stas_codg"] = "0";
            o["rx_used_stas_name"] = "未取药";
            o["seltdelts"] = new JArray();
            return o;
        }

        /// <summary>Drug-store query: stores of the pool area holding every drug asked for in the count asked for (reply under data.data).</summary>
        private static JObject DrugStore(JObject input)
        {
            JArray want = input["medinsProdInvChgDDTOList"] as JArray ?? new JArray(), stores = new JArray();
            foreach (JObject st in Db.Query("SELECT * FROM center_store WHERE @p0='' OR poolareaNo=@p0", S(input, "poolareaNo")))
            {
                JArray inv = new JArray();
                decimal sum = 0;
                foreach (JObject w in want)
                {
                    JArray r = Db.Query("SELECT * FROM center_store_inv WHERE fixmedinsCode=@p0 AND medListCodg=@p1 AND cnt>=@p2 AND valiFlag='1'", st["fixmedinsCode"], S(w, "medListCodg"), (double)Num(w["cnt"]));
                    if (r.Count == 0) { inv = null; break; }
                    inv.Add(r[0]);
                    sum += Num(r[0]["pric"]) * Num(w["cnt"]);
                }
                if (inv == null || inv.Count == 0) continue;
                st["pageNum"] = 1;
                st["isPage"] = "0";
                st["menuId"] = "";
                st["drugSumAmt"] = sum;
                st["medListCodgList"] = new JArray(want.Select(w => S((JObject)w, "medListCodg")));
                st["manuDate"] = inv[0]["manuDate"];
                st["expyEnd"] = inv[0]["expyEnd"];
                st["medinsProdInvChgDDTOList"] = inv;
                stores.Add(st);
            }
            foreach (JObject st in stores)
                st["pageSize"] = stores.Count;
            return new JObject { { "infcode", 0 }, { "err_msg", "" }, { "data", new JObject { { "data", stores } } } };
        }

        // ---- mobile payment ----

        private static JObject PayOrd(string id)
        {
            JArray rows = Db.Query("SELECT pay_ord_id AS payOrdId, pay_token AS payToken, med_org_ord AS medOrgOrd, ord_stas AS ordStas, fee_sumamt AS feeSumamt, refd_amt AS refdAmt FROM center_payord WHERE pay_ord_id=@p0", id);
            Check(rows.Count > 0, "支付订单[" + id + "]不存在");
            return (JObject)rows[0];
        }

        /// <summary>6201: places an order for medfeeSumamt, else the sum of feedetailList[].detItemFeeSumamt.</summary>
        private static JObject PayOrder(JObject d)
        {
            decimal sum = d["medfeeSumamt"] != null ? Num(d["medfeeSumamt"]) : (d["feedetailList"] as JArray ?? new JArray()).Sum(f => Num(f["detItemFeeSumamt"]));
            Check(sum > 0, "订单费用总额为空");
            Db.Exec("INSERT INTO center_payord (pay_token, med_org_ord, fee_sumamt, ord_stas) VALUES (@p0,@p1,@p2,'1')", Guid.NewGuid().ToString("N"), S(d, "medOrgOrd"), (double)sum);
            return PayOrd(Db.LastId().ToString());
        }

        /// <summary>6202 pays the order (status 6), 6203 refunds totlRefdAmt or the rest (status 7 once all is refunded), 6301 reads it.</summary>
        private static JObject PayUpdate(string infno, JObject d)
        {
            JObject o = PayOrd(S(d, "payOrdId"));
            decimal fee = Num(o["feeSumamt"]), refd = Num(o["refdAmt"]);
            if (infno == "6202")
            {
                Check(S(o, "ordStas") == "1", "订单[" + S(o, "payOrdId") + "]不是待支付状态");
                Check(S(d, "payToken") == "" || S(d, "payToken") == S(o, "payToken"), "payToken与订单不符");
                Db.Exec("UPDATE center_payord SET ord_stas='6' WHERE pay_ord_id=@p0", o["payOrdId"]);
            }
            else if (infno == "6203")
            {
                decimal amt = S(d, "totlRefdAmt") != "" ? Num(d["totlRefdAmt"]) : fee - refd;
                Check(S(o, "ordStas") == "6", "订单[" + S(o, "payOrdId") + "]未支付或已全部退款");
                Check(amt > 0 && amt <= fee - refd, "退款金额" + amt + "超出订单可退金额" + (fee - refd));
                Db.Exec("UPDATE center_payord SET refd_amt=@p0, ord_stas=@p1 WHERE pay_ord_id=@p2", (double)(refd + amt), refd + amt == fee ? "7" : "6", o["payOrdId"]);
            }
            o = PayOrd(S(o, "payOrdId"));
            if (infno == "6203") o["appRefdSn"] = S(d, "appRefdSn");
            return o;
        }
    }
}
