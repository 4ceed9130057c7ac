-- HostServer schema (SQLite). Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==

-- == insurance platform ==

-- == insurance center ==
-- insured persons (keyed by psn_no; found by certificate, card number or e-voucher token) and their insurance
CREATE TABLE center_psn (psn_no TEXT PRIMARY KEY, psn_cert_type TEXT, certno TEXT, psn_name TEXT, gend TEXT, naty TEXT,
  brdy TEXT, card_no TEXT, card_sn TEXT, card_stas TEXT, ectoken TEXT, insuplc_admdvs TEXT, insuplc_name TEXT, emp_name TEXT);
CREATE TABLE center_insu (psn_no TEXT, insutype TEXT, psn_type TEXT, psn_insu_stas TEXT, psn_insu_date TEXT, paus_insu_date TEXT,
  cvlserv_flag TEXT, balc REAL, fund_rate REAL, fund_pay_type TEXT, fund_pay_type_name TEXT);
CREATE TABLE center_idet (psn_no TEXT, psn_idet_type TEXT, psn_type_lv TEXT, memo TEXT, begntime TEXT, endtime TEXT);
CREATE TABLE center_signin (sign_no TEXT, opter_no TEXT, mac TEXT, ip TEXT, fixmedins_code TEXT, sign_time TEXT);
-- visits (2201/2401), fee details (2204/2301), settlements (2207/2304), clearing applications (3203, 3201 other areas)
CREATE TABLE center_mdtrt (mdtrt_id INTEGER PRIMARY KEY AUTOINCREMENT, psn_no TEXT, insutype TEXT, med_type TEXT, ipt_otp_no TEXT,
  begntime TEXT, endtime TEXT, dise_codg TEXT, dise_name TEXT, fixmedins_code TEXT, mdtrtarea_admvs TEXT, trt_type TEXT,
  dscg_flag INTEGER DEFAULT 0, vali_flag INTEGER DEFAULT 1);
CREATE TABLE center_fee (feedetl_sn TEXT, mdtrt_id INTEGER, chrg_bchno TEXT, med_list_codg TEXT, medins_list_codg TEXT, cnt REAL,
  pric REAL, det_item_fee_sumamt REAL, inscp_scp_amt REAL, fulamt_ownpay_amt REAL, setl_id INTEGER);
CREATE TABLE center_setl (setl_id INTEGER PRIMARY KEY AUTOINCREMENT, mdtrt_id INTEGER, psn_no TEXT, certno TEXT, insutype TEXT,
  clr_type TEXT, clr_optins TEXT, mdtrtarea TEXT, fixmedins_code TEXT, msgid TEXT, setl_time TEXT, medfee_sumamt REAL,
  fund_pay_sumamt REAL, acct_pay REAL, psn_cash_pay REAL, vali_flag INTEGER DEFAULT 1, cnfm_flag TEXT, cnfm_msgid TEXT);
CREATE TABLE center_clr (clr_appy_evt_id INTEGER PRIMARY KEY AUTOINCREMENT, clr_type TEXT, clr_optins TEXT, data_ym TEXT,
  begndate TEXT, enddate TEXT, setl_cnt INTEGER, medfee_sumamt REAL, oth_plc_flag INTEGER);
-- files (9101 uploads, catalogue and reconciliation results for 9102) and the catalogue (1301..1315, 1901)
CREATE TABLE center_file (file_qury_no TEXT, filename TEXT, fixmedins_code TEXT, content BLOB, crte_time TEXT);
CREATE TABLE center_catalog (list_type TEXT, code TEXT, name TEXT, spec TEXT, dosform TEXT, unit TEXT, chrgitm_lv TEXT,
  begndate TEXT, enddate TEXT, vali_flag TEXT, ver TEXT);
-- pre/in-process analysis rules (3101/3102) and their findings (3103 feedback)
CREATE TABLE center_rule (rule_id TEXT, rule_name TEXT, hilist_code TEXT, max_cnt REAL, sev_deg TEXT, vola_cont TEXT);
CREATE TABLE center_warn (jr_id INTEGER PRIMARY KEY AUTOINCREMENT, rule_id TEXT, mdtrt_id TEXT, trig_scen TEXT, dspo_way TEXT,
  dspo_way_rea TEXT);
-- e-prescriptions (7101..7107), drug stores and their stock (drug-store query), mobile-payment orders (6201..6301)
CREATE TABLE center_rx (hi_rxno INTEGER PRIMARY KEY AUTOINCREMENT, rx_trace_code TEXT, hosp_rxno TEXT, mdtrt_id TEXT,
  fixmedins_code TEXT, fixmedins_name TEXT, rx_body TEXT, sign_digest TEXT, rx_stas_codg TEXT, upld_time TEXT, undo_rea TEXT);
CREATE TABLE center_store (fixmedinsCode TEXT, fixmedinsName TEXT, lng TEXT, lat TEXT, addr TEXT, tel TEXT, poolareaNo TEXT);
CREATE TABLE center_store_inv (medinsProdInvChgNo TEXT, fixmedinsCode TEXT, medListCodg TEXT, invChgType TEXT, medinsListCodg TEXT,
  medinsListName TEXT, fixmedinsBchno TEXT, pric REAL, cnt REAL, rxFlag TEXT, listSpItemFlag TEXT, trdnFlag TEXT, invChgTime TEXT,
  invChgOpterName TEXT, memo TEXT, valiFlag TEXT, rid TEXT, updtTime TEXT, crterId TEXT, crterName TEXT, crteTime TEXT,
  crteOptinsNo TEXT, opterId TEXT, opterName TEXT, optTime TEXT, optinsNo TEXT, poolareaNo TEXT, manuDate TEXT, expyEnd TEXT);
CREATE TABLE center_payord (pay_ord_id INTEGER PRIMARY KEY AUTOINCREMENT, pay_token TEXT, med_org_ord TEXT, fee_sumamt REAL,
  refd_amt REAL DEFAULT 0, ord_stas TEXT);
