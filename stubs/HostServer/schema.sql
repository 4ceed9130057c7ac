-- HostServer schema (SQLite). Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==
CREATE TABLE HIS_Patient (PatientID INTEGER PRIMARY KEY, Name TEXT, Gender TEXT, Birthday TEXT, IDNo TEXT, Tel TEXT, Address TEXT);
-- 就诊（AdmType I 住院、O 门诊）；Mdtrt/Psn/Insu* 为医保登记回写
CREATE TABLE HIS_Visit (AdmID INTEGER PRIMARY KEY, PatientID INTEGER, AdmType TEXT, AdmDateTime TEXT, DisDateTime TEXT,
  DeptCode TEXT, DeptName TEXT, DocCode TEXT, DocName TEXT, Bed TEXT, MedRecordNo TEXT, ConerName TEXT, ConerTel TEXT,
  MainCondDscr TEXT, InsuRegFlag TEXT DEFAULT 'N', MdtrtID TEXT DEFAULT '', PsnNo TEXT DEFAULT '', InsuType TEXT DEFAULT '',
  MedType TEXT DEFAULT '', InsuplcAdmdvs TEXT DEFAULT '');
-- 诊断：DiagType 1-4，DiaTypeCode OPD/PRE/ADD/DIS
CREATE TABLE HIS_Diagnosis (ID INTEGER PRIMARY KEY, AdmID INTEGER, DiagType TEXT, DiaTypeCode TEXT, MainFlag TEXT,
  DiagCode TEXT, DiagName TEXT, DiagTime TEXT, DeptName TEXT, DocCode TEXT, DocName TEXT);
CREATE TABLE HIS_Prescription (PrescNo TEXT PRIMARY KEY, AdmID INTEGER, DocCode TEXT, DeptCode TEXT, DeptName TEXT,
  PrescTime TEXT, ValiDays INTEGER, Status TEXT DEFAULT 'N', HiRxno TEXT DEFAULT '');
-- 费用（ValidFlag N 为已退费）
CREATE TABLE HIS_Fee (ID INTEGER PRIMARY KEY, AdmID INTEGER, PrescNo TEXT, ItemCode TEXT, ItemName TEXT, Spec TEXT,
  Unit TEXT, Qty REAL, Price REAL, OccurTime TEXT, DeptCode TEXT, DeptName TEXT, DocCode TEXT, DocName TEXT,
  Usage TEXT, Frequency TEXT, Dose TEXT, Days INTEGER, ValidFlag TEXT DEFAULT 'Y');
CREATE TABLE HIS_User (Code TEXT PRIMARY KEY, Descripts TEXT, InsuUserCode TEXT, CredNo TEXT, Title TEXT, DeptCode TEXT);
-- 结算（Status P 预结算、S 已结算、C 已取消）
CREATE TABLE HIS_Settlement (ID INTEGER PRIMARY KEY, AdmID INTEGER, BillID TEXT, RecordID TEXT, MdtrtID TEXT, SetlID TEXT,
  Status TEXT, Sumamt REAL, FundPay REAL, AcctPay REAL, CashPay REAL, SetlInfo TEXT, OccurTime TEXT);

-- == insurance platform ==
CREATE TABLE BS_MedInsuInterface (ID INTEGER PRIMARY KEY, InterfaceName TEXT, InterfaceID TEXT, HospitalDr INTEGER,
  HospitalNO TEXT, HospitalName TEXT, CenterURL TEXT, CenterURL2 TEXT, AreaCode TEXT, DLLName TEXT,
  InsuCurrencyCataLogue INTEGER, ValidFlag INTEGER DEFAULT 1);
CREATE TABLE BS_MedInsuSignIn (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, Adm_Dr INTEGER,
  UserID TEXT, UserName TEXT, Mac TEXT, SignNO TEXT, SignDate TEXT, OccurTime TEXT);
-- 字典与医保目录（HisType 1 药品 2 诊疗 3 材料 4 疾病诊断 5 手术 6 门诊慢特病种 7 按病种 8 日间手术 9 字典）
CREATE TABLE HB_Dictionary (ID INTEGER PRIMARY KEY, Interface_Dr INTEGER, InsuCode TEXT, Descripts TEXT);
CREATE TABLE HB_DictionaryDataDetail (ID INTEGER PRIMARY KEY, HBDictionary_Dr INTEGER, Code TEXT, Descripts TEXT);
CREATE TABLE HB_MedInsuDirectory (ID INTEGER PRIMARY KEY, Interface_Dr INTEGER, HisType INTEGER, Code TEXT, Name TEXT,
  ChargeItemLevel TEXT, ChargeItemType TEXT, ListType TEXT, Specification TEXT, VersionNO TEXT,
  UseFlag TEXT DEFAULT '1', ValidFlag INTEGER DEFAULT 1,
  -- the rest of a catalogue entry (目录维护 AddSingleDirectory, 目录导入)
  HisTypeName TEXT, LocateCode TEXT, LocateName TEXT, DrugSafetyStandardCode TEXT, DosageFormCode TEXT, DosageFormName TEXT,
  CategoryCode TEXT, CategoryName TEXT, SpecificationCode TEXT, UnitOfPackag TEXT, UnitOfValuation TEXT, StartDate TEXT,
  EndDate TEXT, PinyinSearchCode TEXT, Instructions TEXT, ExceptContent TEXT, Connotation TEXT, Note TEXT, ApprovalNO TEXT,
  VersionName TEXT, SpecialFlag TEXT, LimitFlag TEXT, LimitRange TEXT, UniqueRecordNO TEXT, NationalCode TEXT,
  NationalName TEXT, Manufacturers TEXT, UpdateTime TEXT, Company TEXT, CumulativeNegativeBurdenFlag TEXT,
  MinPackagingQuantity TEXT);
-- HIS 项目与医保目录的对照
CREATE TABLE HB_MedInsuDirectoryContrast (ID INTEGER PRIMARY KEY, Interface_Dr INTEGER, HisCode TEXT, HisName TEXT,
  Directory_Dr INTEGER, ValidFlag INTEGER DEFAULT 1);
-- 登记（Type 1 住院 3 门诊 6 处方流转）
CREATE TABLE BS_MedInsuRegisterInfo (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, Adm_Dr INTEGER,
  Type INTEGER, RegState INTEGER, ValidFlag INTEGER, InsuRegID TEXT, PersonalNO TEXT, PatientName TEXT, InsuType TEXT,
  MedicalType TEXT, CertificateType TEXT, CertificateNO TEXT, InsuranceAreaCode TEXT, DiseasecCode TEXT, DiseasecName TEXT,
  MainDiagCode TEXT, MainDiagName TEXT, ExpContent TEXT, RegMessage TEXT, RtnMessage TEXT, OccurTime TEXT, UpdateUserID TEXT);
CREATE TABLE BS_MIPatCurrentInsuInfo (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, Adm_Dr INTEGER,
  MdtrtID TEXT, PersonalNO TEXT, PsnName TEXT, PsnCertType TEXT, PsnCertNO TEXT, Gend TEXT, Brdy TEXT, Age TEXT,
  InsuType TEXT, PsnType TEXT, InsuplcAdmdvs TEXT, Balc REAL, EmpName TEXT, BaseInfo TEXT, InsuInfo TEXT, IdInfo TEXT);
CREATE TABLE BS_MIPatFullInsuInfo (ID INTEGER PRIMARY KEY, HospitalDr INTEGER, InterfaceDr INTEGER, AdmID INTEGER,
  OccurTime TEXT, FullInfo TEXT);
-- 已上传费用明细（键名同中心费用明细）
CREATE TABLE BS_MedInsuFeeUpload (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, Adm_Dr INTEGER,
  feedetl_sn TEXT, mdtrt_id TEXT, psn_no TEXT, chrg_bchno TEXT, med_type TEXT, rxno TEXT, fee_ocur_time TEXT,
  med_list_codg TEXT, med_list_name TEXT, medins_list_codg TEXT, medins_list_name TEXT, det_item_fee_sumamt REAL, cnt REAL,
  pric REAL, bilg_dept_codg TEXT, bilg_dept_name TEXT, bilg_dr_codg TEXT, bilg_dr_name TEXT, hosp_appr_flag TEXT,
  validFlag TEXT, pric_uplmt_amt REAL, selfpay_prop REAL, fulamt_ownpay_amt REAL DEFAULT 0, overlmt_amt REAL DEFAULT 0,
  preselfpay_amt REAL DEFAULT 0, inscp_scp_amt REAL, chrgitm_lv TEXT, med_chrgitm_type TEXT, lmt_used_flag TEXT, memo TEXT);
-- 结算（BillType 1 结算、-1 冲销；AdmType 1 门诊 2 住院）
CREATE TABLE BS_MedInsuSettlement (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, Adm_Dr INTEGER,
  AdmType INTEGER, BillType INTEGER, ValidFlag INTEGER, ConfirmFlag INTEGER, ReversalFlag INTEGER, SettlementID TEXT,
  MdtrtID TEXT, PersonnelNO TEXT, PatientName TEXT, InsuranceType TEXT, MedicalType TEXT, InsuranceAreaCode TEXT,
  ClearingType TEXT, ClearingWay TEXT, ClearingOrgan TEXT, Sumamt REAL, FullOwnPayAmount REAL, OverLimitAmount REAL,
  PreSelfPayAmount REAL, InScopeAmount REAL, FundPaySumamt REAL, HealthInsurancePay REAL, CivilserviceAllowancePay REAL,
  LargeExpensesSupplementPay REAL, MedicalAssistPay REAL, EnterpriseSupplementPay REAL, OtherPay REAL,
  AccountPaySumamt REAL, AccountMutualAidAmount REAL, PersonCashPay REAL, PersonPartAmount REAL, HospitalPartAmount REAL,
  Balance REAL, SettlementDateTime TEXT, BillID TEXT, RecordID TEXT, SettlementInfo TEXT, OccurTime TEXT, UpdateUserID TEXT);
CREATE TABLE BS_MedInsuSettlementDetail (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  Adm_Dr INTEGER, SettlementID TEXT, fund_pay_type TEXT, fund_pay_type_name TEXT, inscp_scp_amt REAL,
  crt_payb_lmt_amt REAL, fund_payamt REAL, setl_proc_info TEXT);
CREATE TABLE BS_MedInsuClearingRecord (ID INTEGER PRIMARY KEY, Hosp_Dr INTEGER, Interface_Dr INTEGER, ApplyID TEXT,
  OccurTime TEXT, ClrWay TEXT, ClrType TEXT, ClearYearMonth TEXT, PersonTime INTEGER, Sumamt REAL, MedAcceptSumamt REAL,
  FundPay REAL, CashPay REAL, AccountPay REAL, Begndate TEXT, Enddate TEXT, OthPlcFlag INTEGER, ValidFlag INTEGER,
  Operator TEXT, UpdateUserID TEXT);
-- 异地清分确认上传记录（按结算ID匹配）
CREATE TABLE BS_MedInsuOutOfAreaClearingUpload (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  SettlementID TEXT, MdtrtID TEXT, msgid TEXT, cnfm_flag TEXT, OccurTime TEXT);
-- 出院审核（RegType 1 门诊登记 2 入院登记 3 出院登记）
CREATE TABLE BS_MedInsuDischargeAudit (ID INTEGER PRIMARY KEY, HospitalDr INTEGER, InterfaceDr INTEGER, AdmID INTEGER,
  BillID TEXT, OccurTime TEXT, Scene INTEGER, AuditStatus INTEGER, Memo TEXT, ValidFlag INTEGER, AuditMethod INTEGER,
  AuditorNO TEXT, Auditor TEXT);
CREATE TABLE BS_MedInsuDischargeAuditDetail (ID INTEGER PRIMARY KEY, AdmID INTEGER, RegType INTEGER, DetailCode TEXT,
  DetailName TEXT, Value TEXT, Description TEXT);
-- 电子处方流转
CREATE TABLE BS_MedInsuPresCiruUploadPreCheck (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  MdtrtID TEXT, Adm_Dr INTEGER, HospRxno TEXT, MdtrtCertType TEXT, MdtrtCertNo TEXT, InsuPlcNo TEXT, InitRxno TEXT,
  RxTypeCode TEXT, PrscTime TEXT, RxDrugCnt TEXT, ValiDays TEXT, ValiEndTime TEXT, MedType TEXT, IptOtpNo TEXT,
  OtpIptFlag TEXT, PsnNo TEXT, PatnName TEXT, PsnCertType TEXT, Certno TEXT, PatnAge TEXT, Gend TEXT, PrscDeptName TEXT,
  PrscDeptCode TEXT, DrCode TEXT, PrscDrName TEXT, DrProfttlCodg TEXT, DrProfttlName TEXT, MdtrtTime TEXT, DiseCodg TEXT,
  DiseName TEXT, SpDiseFlag TEXT, MaindiagCode TEXT, MaindiagName TEXT, OccurTime TEXT, RxTraceCode TEXT, HiRxno TEXT,
  UpdateUserID TEXT, PharCode TEXT, PharName TEXT, PharChkTime TEXT, PharDeptCode TEXT, PharDeptName TEXT);
CREATE TABLE BS_MedInsuPresCiruElectronicSignature (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  MdtrtID TEXT, Adm_Dr INTEGER, FixmedinsCode TEXT, HospRxno TEXT, IptOtpNo TEXT, OriginalValue TEXT, OriginalRxFile TEXT,
  Extras TEXT, OccurTime TEXT, RxFile TEXT, SignDigest TEXT, SignCertSn TEXT, SignCertDn TEXT, UpdateUserID TEXT);
CREATE TABLE BS_MedInsuPresCiruUploadRecord (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  MdtrtID TEXT, Adm_Dr INTEGER, HiRxno TEXT, HospRxno TEXT, RxTraceCode TEXT, PatnName TEXT, PsnCertType TEXT, Certno TEXT,
  FixmedinsName TEXT, FixmedinsCode TEXT, FrCode TEXT, DrCode TEXT, PrscDrName TEXT, PharDeptName TEXT, PharDeptCode TEXT,
  PharCode TEXT, PharName TEXT, PharChkTime TEXT, RxFile TEXT, SignDigest TEXT, Extras TEXT, RxStasCodg TEXT,
  RxStasName TEXT, RxChkStasCodg TEXT, RxChkStasName TEXT, RxChkOpnn TEXT, RxChkTime TEXT, UndoDrCode TEXT,
  UndoDrName TEXT, UndoDrCertType TEXT, UndoDrCertno TEXT, UndoRea TEXT, UndoTime TEXT, Upload TEXT, Type TEXT,
  OccurTime TEXT, UpdateUserID TEXT);
-- 备案（市民卡双通道）
CREATE TABLE BS_MedInsuReferralRecord (ID INTEGER PRIMARY KEY, Hospital_Dr INTEGER, Interface_Dr INTEGER, psn_no TEXT,
  trt_dcla_detl_sn TEXT, insutype TEXT, begndate TEXT, enddate TEXT, ValidFlag INTEGER DEFAULT 1, Content TEXT,
  OccurTime TEXT);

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
