-- HostServer sample data. Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==
INSERT INTO HIS_Patient VALUES (1, '张三', '1', '1990-01-01', '440301199001011234', '13800000001', '深圳市福田区');
INSERT INTO HIS_Patient VALUES (2, '李四', '2', '1985-05-05', '440301198505052345', '13800000002', '深圳市罗湖区');
INSERT INTO HIS_Patient VALUES (3, '王五', '1', '1970-03-03', '110101197003033456', '13800000003', '深圳市南山区');
INSERT INTO HIS_User VALUES ('D001', '陈医生', 'D440300000001', '440301197001011111', '主治医师', 'NK01');
INSERT INTO HIS_User VALUES ('D002', '林医生', 'D440300000002', '440301197502022222', '副主任医师', 'MZ01');
INSERT INTO HIS_User VALUES ('P001', '周药师', 'P440300000001', '440301198003033333', '主管药师', 'YF01');
-- 住院就诊 1001（张三）
INSERT INTO HIS_Visit (AdmID, PatientID, AdmType, AdmDateTime, DeptCode, DeptName, DocCode, DocName, Bed, MedRecordNo, ConerName, ConerTel, MainCondDscr)
  VALUES (1001, 1, 'I', datetime('now', 'localtime', '-5 days'), 'NK01', '内科', 'D001', '陈医生', '12床', 'BA1001', '张小三', '13900000001', '发热咳嗽三天');
INSERT INTO HIS_Diagnosis VALUES (1, 1001, '1', 'OPD', '1', 'J18.900', '肺炎', datetime('now', 'localtime', '-5 days'), '内科', 'D001', '陈医生');
INSERT INTO HIS_Diagnosis VALUES (2, 1001, '2', 'OPD', '0', 'I10.x00', '高血压', datetime('now', 'localtime', '-5 days'), '内科', 'D001', '陈医生');
INSERT INTO HIS_Diagnosis VALUES (3, 1001, '1', 'DIS', '1', 'J18.900', '肺炎', datetime('now', 'localtime'), '内科', 'D001', '陈医生');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (1001, 'F0001', '床位费', '', '日', 5, 45, datetime('now', 'localtime', '-1 days'), 'NK01', '内科', 'D001', '陈医生', 'Y');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (1001, 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 2, 18.5, datetime('now', 'localtime', '-4 days'), 'NK01', '内科', 'D001', '陈医生', 'Y');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (1001, 'J0001', '胸部X线摄影', '', '次', 1, 80, datetime('now', 'localtime', '-4 days'), 'NK01', '内科', 'D001', '陈医生', 'Y');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (1001, 'Y0002', '头孢克肟片', '0.1g*6片', '盒', 1, 32, datetime('now', 'localtime', '-3 days'), 'NK01', '内科', 'D001', '陈医生', 'N');
-- 门诊就诊 2101、2102（王五）及处方（电子处方流转）
INSERT INTO HIS_Visit (AdmID, PatientID, AdmType, AdmDateTime, DeptCode, DeptName, DocCode, DocName, MainCondDscr) VALUES
  (2101, 3, 'O', datetime('now', 'localtime', '-1 minutes'), 'MZ01', '普通内科门诊', 'D002', '林医生', '咽痛'),
  (2102, 3, 'O', datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '咽痛');
INSERT INTO HIS_Diagnosis VALUES
  (21, 2101, '1', 'OPD', '1', 'J02.900', '急性咽炎', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生'),
  (22, 2102, '1', 'OPD', '1', 'J02.900', '急性咽炎', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生');
INSERT INTO HIS_Prescription (PrescNo, AdmID, DocCode, DeptCode, DeptName, PrescTime, ValiDays) VALUES
  ('RX2101001', 2101, 'D002', 'MZ01', '普通内科门诊', datetime('now', 'localtime'), 3), ('RX2102001', 2102, 'D002', 'MZ01', '普通内科门诊', datetime('now', 'localtime'), 3);
INSERT INTO HIS_Fee (AdmID, PrescNo, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, Usage, Frequency, Dose, Days, ValidFlag) VALUES
  (2101, 'RX2101001', 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 2, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '口服', '每日三次', '0.5g', 3, 'Y'),
  (2102, 'RX2102001', 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 1, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '口服', '每日三次', '0.5g', 3, 'Y');
-- 门诊就诊 2001（李四）及处方
INSERT INTO HIS_Visit (AdmID, PatientID, AdmType, AdmDateTime, DeptCode, DeptName, DocCode, DocName, MainCondDscr)
  VALUES (2001, 2, 'O', datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '咽痛');
INSERT INTO HIS_Diagnosis VALUES (4, 2001, '1', 'OPD', '1', 'J02.900', '急性咽炎', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生');
INSERT INTO HIS_Prescription (PrescNo, AdmID, DocCode, DeptCode, DeptName, PrescTime, ValiDays)
  VALUES ('RX2001001', 2001, 'D002', 'MZ01', '普通内科门诊', datetime('now', 'localtime'), 3);
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (2001, 'G0001', '普通门诊诊察费', '', '次', 1, 10, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y');
INSERT INTO HIS_Fee (AdmID, PrescNo, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, Usage, Frequency, Dose, Days, ValidFlag)
  VALUES (2001, 'RX2001001', 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 1, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '口服', '每日三次', '0.5g', 3, 'Y');

-- 门诊就诊 2002（张三，自助机缴费）
INSERT INTO HIS_Visit (AdmID, PatientID, AdmType, AdmDateTime, DeptCode, DeptName, DocCode, DocName, MainCondDscr)
  VALUES (2002, 1, 'O', datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', '头晕');
INSERT INTO HIS_Diagnosis VALUES (5, 2002, '1', 'OPD', '1', 'I10.x00', '高血压', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (2002, 'G0001', '普通门诊诊察费', '', '次', 1, 10, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag)
  VALUES (2002, 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 2, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y');

-- 门诊就诊 2701、2702 与住院就诊 1701（张三，门诊结算、移动支付、出院结算）
INSERT INTO HIS_Visit (AdmID, PatientID, AdmType, AdmDateTime, DeptCode, DeptName, DocCode, DocName, Bed, MainCondDscr) VALUES
  (2701, 1, 'O', datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', NULL, '咽痛'),
  (2702, 1, 'O', datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', NULL, '咽痛'),
  (1701, 1, 'I', datetime('now', 'localtime', '-3 days'), 'NK01', '内科', 'D001', '陈医生', '15床', '发热');
INSERT INTO HIS_Diagnosis VALUES (701, 2701, '1', 'OPD', '1', 'J02.900', '急性咽炎', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生'),
  (702, 2702, '1', 'OPD', '1', 'J02.900', '急性咽炎', datetime('now', 'localtime'), '普通内科门诊', 'D002', '林医生'),
  (703, 1701, '1', 'OPD', '1', 'J18.900', '肺炎', datetime('now', 'localtime', '-3 days'), '内科', 'D001', '陈医生'),
  (704, 1701, '1', 'DIS', '1', 'J18.900', '肺炎', datetime('now', 'localtime'), '内科', 'D001', '陈医生');
INSERT INTO HIS_Fee (AdmID, ItemCode, ItemName, Spec, Unit, Qty, Price, OccurTime, DeptCode, DeptName, DocCode, DocName, ValidFlag) VALUES
  (2701, 'G0001', '普通门诊诊察费', '', '次', 1, 10, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y'),
  (2701, 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 1, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y'),
  (2702, 'G0001', '普通门诊诊察费', '', '次', 1, 10, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y'),
  (2702, 'Y0001', '阿莫西林胶囊', '0.25g*24粒', '盒', 2, 18.5, datetime('now', 'localtime'), 'MZ01', '普通内科门诊', 'D002', '林医生', 'Y'),
  (1701, 'F0001', '床位费', '', '日', 3, 45, datetime('now', 'localtime', '-1 days'), 'NK01', '内科', 'D001', '陈医生', 'Y'),
  (1701, 'J0001', '胸部X线摄影', '', '次', 1, 80, datetime('now', 'localtime', '-2 days'), 'NK01', '内科', 'D001', '陈医生', 'Y');

-- == insurance platform ==
INSERT INTO BS_MedInsuInterface VALUES (1, '深圳市医保', '440300', 1, 'H44030300001', '示例医院', 'http://127.0.0.1:8090/center', '', '440300', 'DordaVik.dll', 1, 1);
INSERT INTO HB_Dictionary VALUES (1, 1, 'insutype', '险种类型');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (1, '310', '职工基本医疗保险'), (1, '390', '城乡居民基本医疗保险');
INSERT INTO HB_Dictionary VALUES (2, 1, 'med_type', '医疗类别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (2, '11', '普通门诊'), (2, '12', '门诊挂号'), (2, '14', '门诊慢特病'), (2, '21', '普通住院'), (2, '2101', '普通住院');
INSERT INTO HB_Dictionary VALUES (3, 1, 'psn_setlway', '个人结算方式');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (3, '01', '按项目结算'), (3, '02', '按定额结算');
INSERT INTO HB_Dictionary VALUES (4, 1, 'clr_type', '清算类别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (4, '11', '门诊'), (4, '21', '住院');
INSERT INTO HB_Dictionary VALUES (5, 1, 'clr_way', '清算方式');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (5, '1', '按项目'), (5, '2', '按病种');
INSERT INTO HB_Dictionary VALUES (6, 1, 'list_type', '目录类别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (6, '101', '西药中成药'), (6, '201', '医疗服务项目'), (6, '301', '医用耗材');
INSERT INTO HB_Dictionary VALUES (7, 1, 'med_chrgitm_type', '医疗收费项目类别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (7, '01', '床位费'), (7, '02', '诊察费'), (7, '03', '检查费'), (7, '09', '西药费');
INSERT INTO HB_Dictionary VALUES (8, 1, 'gend', '性别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (8, '1', '男'), (8, '2', '女');
INSERT INTO HB_Dictionary VALUES (9, 1, 'psn_type', '人员类别');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (9, '11', '在职'), (9, '21', '退休');
INSERT INTO HB_Dictionary VALUES (10, 1, 'psn_cert_type', '人员证件类型');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (10, '01', '居民身份证');
INSERT INTO HB_Dictionary VALUES (11, 1, 'chrgitm_lv', '收费项目等级');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (11, '01', '甲类'), (11, '02', '乙类'), (11, '03', '丙类');
INSERT INTO HB_Dictionary VALUES (12, 1, 'fund_pay_type', '基金支付类型');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (12, '310100', '职工基本医疗保险统筹基金'), (12, '310200', '职工基本医疗保险个人账户基金'), (12, '610100', '医疗救助基金');
INSERT INTO HB_Dictionary VALUES (13, 1, 'dscg_way', '离院方式');
INSERT INTO HB_DictionaryDataDetail (HBDictionary_Dr, Code, Descripts) VALUES (13, '1', '医嘱离院'), (13, '5', '死亡'), (13, '9', '其他');
-- 医保目录及HIS项目对照
INSERT INTO HB_MedInsuDirectory (ID, Interface_Dr, HisType, Code, Name, ChargeItemLevel, ChargeItemType, ListType, Specification, VersionNO) VALUES
  (1, 1, 1, 'XJ01CAA040A001010100001', '阿莫西林胶囊', '01', '09', '101', '0.25g*24粒', '20240101'),
  (2, 1, 1, 'XJ01DDC058A001010100002', '头孢克肟片', '02', '09', '101', '0.1g*6片', '20240101'),
  (3, 1, 2, '001102000010000', '普通病房床位费', '01', '01', '201', '', '20240101'),
  (4, 1, 2, '002110000010000', '普通门诊诊察费', '01', '02', '201', '', '20240101'),
  (5, 1, 2, '210102015000000', '胸部X线摄影', '01', '03', '201', '', '20240101'),
  (6, 1, 4, 'J18.900', '肺炎', '', '', '', '', '20240101'),
  (7, 1, 7, 'J18.9', '肺炎（按病种）', '', '', '', '', '20240101'),
  (8, 1, 8, '33.2401', '支气管镜检查', '', '', '', '', '20240101');
INSERT INTO HB_MedInsuDirectoryContrast (Interface_Dr, HisCode, HisName, Directory_Dr) VALUES
  (1, 'Y0001', '阿莫西林胶囊', 1), (1, 'Y0002', '头孢克肟片', 2), (1, 'F0001', '床位费', 3),
  (1, 'G0001', '普通门诊诊察费', 4), (1, 'J0001', '胸部X线摄影', 5);

-- 2024年11月已结算：本地（张三、李四）、省内异地（赵六，广州）、跨省异地（王五，北京两次），与中心 center_setl 一致
INSERT INTO BS_MedInsuSettlement (Hospital_Dr, Interface_Dr, Adm_Dr, AdmType, BillType, ValidFlag, ConfirmFlag, ReversalFlag, SettlementID, MdtrtID,
  PersonnelNO, PatientName, InsuranceType, MedicalType, InsuranceAreaCode, ClearingType, ClearingWay, ClearingOrgan, Sumamt, FundPaySumamt,
  HealthInsurancePay, AccountPaySumamt, PersonCashPay, PreSelfPayAmount, MedicalAssistPay, CivilserviceAllowancePay, AccountMutualAidAmount,
  LargeExpensesSupplementPay, EnterpriseSupplementPay, SettlementDateTime, OccurTime) VALUES
 (1, 1, 3001, 1, 1, 1, 1, 0, '1', '1', '44030000000001', '张三', '310', '11', '440300', '11', '1', '440300', 200, 140, 140, 60, 0, 0, 0, 0, 0, 0, 0, '2024-11-05 10:00:00', '2024-11-05 10:00:00'),
 (1, 1, 3002, 2, 1, 1, 1, 0, '2', '2', '44030000000002', '李四', '390', '21', '440300', '21', '1', '440300', 5000, 2500, 2500, 0, 2500, 0, 0, 0, 0, 0, 0, '2024-11-12 15:30:00', '2024-11-12 15:30:00'),
 (1, 1, 3003, 1, 1, 1, 1, 0, '3', '3', '44010000000004', '赵六', '310', '11', '440100', '11', '1', '440100', 300, 180, 180, 50, 70, 0, 0, 0, 0, 0, 0, '2024-11-15 09:20:00', '2024-11-15 09:20:00'),
 (1, 1, 3004, 1, 1, 1, 1, 0, '4', '4', '11010000000003', '王五', '310', '11', '110100', '11', '1', '110100', 150, 90, 90, 30, 30, 0, 0, 0, 0, 0, 0, '2024-11-18 11:00:00', '2024-11-18 11:00:00'),
 (1, 1, 3005, 2, 1, 1, 1, 0, '5', '5', '11010000000003', '王五', '310', '21', '110100', '21', '1', '110100', 8000, 4800, 4800, 0, 3200, 0, 0, 0, 0, 0, 0, '2024-11-25 16:45:00', '2024-11-25 16:45:00');
INSERT INTO BS_MIPatCurrentInsuInfo (Hospital_Dr, Interface_Dr, Adm_Dr, MdtrtID, PersonalNO, PsnName, PsnCertType, PsnCertNO, InsuType, InsuplcAdmdvs) VALUES
 (1, 1, 3004, '4', '11010000000003', '王五', '01', '110101197003033456', '310', '110100'),
 (1, 1, 3005, '5', '11010000000003', '王五', '01', '110101197003033456', '310', '110100');

-- == insurance center ==
INSERT INTO center_psn VALUES
 ('44030000000001','01','440301199001011234','张三','1','01','1990-01-01','A01234567','440300D156000005A01234567','1',NULL,'440300','深圳市','深圳某科技有限公司'),
 ('44030000000002','01','440301198505052345','李四','2','01','1985-05-05','B12345678','440300D156000005B12345678','1',NULL,'440300','深圳市','深圳某贸易有限公司'),
 ('11010000000003','01','110101197003033456','王五','1','01','1970-03-03','C23456789','110100D156000005C23456789','1',NULL,'110100','北京市','北京某工程有限公司'),
 ('44010000000004','01','440104198808084567','赵六','1','01','1988-08-08','D34567890','440100D156000005D34567890','1',NULL,'440100','广州市','广州某物流有限公司');
INSERT INTO center_insu VALUES
 ('44030000000001','310','11','1','2012-07-01',NULL,'0',1000.00,0.7,'310100','职工基本医疗保险统筹基金'),
 ('44030000000002','310','11','2','2008-03-01','2020-12-31','0',0.00,0.7,'310100','职工基本医疗保险统筹基金'),
 ('44030000000002','390','1501','1','2021-01-01',NULL,'0',0.00,0.5,'390100','城乡居民基本医疗保险基金'),
 ('11010000000003','310','11','1','1995-01-01',NULL,'0',500.00,0.6,'310100','职工基本医疗保险统筹基金'),
 ('44010000000004','310','11','1','2010-01-01',NULL,'0',800.00,0.6,'310100','职工基本医疗保险统筹基金');
INSERT INTO center_idet VALUES ('44030000000002','2201','1','低保对象','2021-01-01','2099-12-31');
INSERT INTO center_catalog VALUES
 ('1301','XA01ABD075A002010100445','地喀铵片','0.5mg*12片','片剂','盒','01','2020-01-01','2099-12-31','1','20230101000001'),
 ('1301','XJ01CRA184E001010101924','阿莫西林克拉维酸钾片','0.375g*12片','片剂','盒','02','2020-01-01','2099-12-31','1','20230101000001'),
 ('1301','ZA01AAF0046010103458','感冒清热颗粒','12g*10袋','颗粒剂','盒','01','2021-01-01','2099-12-31','1','20230601000002'),
 ('1301','XN02BEA011A001010100101','对乙酰氨基酚片','0.5g*20片','片剂','盒','03','2021-01-01','2099-12-31','1','20230601000002'),
 ('1305','001102000010000','普通门诊诊查费','','','次','01','2020-01-01','2099-12-31','1','20230101000001'),
 ('1305','001201000010000','床位费','','','日','01','2020-01-01','2099-12-31','1','20230101000001'),
 ('1305','250101001','血常规','','','项','01','2021-01-01','2099-12-31','1','20230601000002'),
 ('1306','C01020100101000000001','一次性注射器','5ml','','支','02','2020-01-01','2099-12-31','1','20230101000001'),
 ('1307','J06.900','急性上呼吸道感染','','','','','2020-01-01','2099-12-31','1','20230101000001'),
 ('1307','I10.x00','原发性高血压','','','','','2020-01-01','2099-12-31','1','20230101000001'),
 ('1901','310','职工基本医疗保险','insutype','','','','2020-01-01','2099-12-31','1','20230101000001'),
 ('1901','390','城乡居民基本医疗保险','insutype','','','','2020-01-01','2099-12-31','1','20230101000001');
INSERT INTO center_rule VALUES
 ('R0001','单次开药数量超限','XJ01CRA184E001010101924',3,'2','阿莫西林克拉维酸钾片单次开药不超过3盒'),
 ('R0002','检查项目重复','250101001',1,'1','血常规同一就诊不超过1次'),
 ('R0003','住院期间开药数量超限','XJ01CAA040A001010100001',1,'2','阿莫西林胶囊住院期间不超过1盒');
INSERT INTO center_store VALUES
 ('P44030500001','社康大药房(福田店)','114.05','22.54','深圳市福田区福华路1号','0755-83000001','440300'),
 ('P44030500002','惠民药店(南山店)','113.93','22.52','深圳市南山区南海大道2号','0755-86000002','440300');
INSERT INTO center_store_inv (medinsProdInvChgNo, fixmedinsCode, medListCodg, invChgType, medinsListCodg, medinsListName,
  fixmedinsBchno, pric, cnt, rxFlag, valiFlag, invChgTime, poolareaNo, manuDate, expyEnd) VALUES
 ('INV0001','P44030500001','XJ01CRA184E001010101924','101','YP0101','阿莫西林克拉维酸钾片','B2301',25.80,50,'1','1','2024-01-05 09:00:00','440300','2023-10-01','2025-09-30'),
 ('INV0002','P44030500001','ZA01AAF0046010103458','101','YP0102','感冒清热颗粒','B2302',18.50,20,'0','1','2024-01-05 09:00:00','440300','2023-11-01','2025-10-31'),
 ('INV0003','P44030500002','XJ01CRA184E001010101924','101','Y-2001','阿莫西林克拉维酸钾片','N2301',26.00,2,'1','1','2024-01-06 10:00:00','440300','2023-09-01','2025-08-31'),
 ('INV0004','P44030500002','XA01ABD075A002010100445','101','Y-2002','地喀铵片','N2302',12.00,30,'1','1','2024-01-06 10:00:00','440300','2023-08-01','2025-07-31'),
 ('INV0005','P44030500002','XJ01CAA040A001010100001','101','Y-2003','阿莫西林胶囊','N2303',17.80,40,'1','1','2024-01-06 10:00:00','440300','2023-08-01','2025-07-31');
-- 2024年11月已结算的就诊与结算（与医保平台 BS_MedInsuSettlement 一致；王五为跨省异地）
INSERT INTO center_mdtrt (mdtrt_id, psn_no, insutype, med_type, ipt_otp_no, begntime, endtime, fixmedins_code, mdtrtarea_admvs, dscg_flag) VALUES
 (1,'44030000000001','310','11','3001','2024-11-05 09:30:00','2024-11-05 10:00:00','H44030300001','440300',1),
 (2,'44030000000002','390','21','3002','2024-11-08 08:00:00','2024-11-12 15:30:00','H44030300001','440300',1),
 (3,'44010000000004','310','11','3003','2024-11-15 09:00:00','2024-11-15 09:20:00','H44030300001','440300',1),
 (4,'11010000000003','310','11','3004','2024-11-18 10:30:00','2024-11-18 11:00:00','H44030300001','440300',1),
 (5,'11010000000003','310','21','3005','2024-11-20 09:00:00','2024-11-25 16:45:00','H44030300001','440300',1);
INSERT INTO center_setl (setl_id, mdtrt_id, psn_no, certno, insutype, clr_type, clr_optins, mdtrtarea, fixmedins_code, msgid, setl_time,
  medfee_sumamt, fund_pay_sumamt, acct_pay, psn_cash_pay) VALUES
 (1,1,'44030000000001','440301199001011234','310','11','440300','440300','H44030300001','H4403030000120241105100000001','2024-11-05 10:00:00',200,140,60,0),
 (2,2,'44030000000002','440301198505052345','390','21','440300','440300','H44030300001','H4403030000120241112153000002','2024-11-12 15:30:00',5000,2500,0,2500),
 (3,3,'44010000000004','440104198808084567','310','11','440100','440300','H44030300001','H4403030000120241115092000003','2024-11-15 09:20:00',300,180,50,70),
 (4,4,'11010000000003','110101197003033456','310','11','110100','440300','H44030300001','H4403030000120241118110000004','2024-11-18 11:00:00',150,90,30,30),
 (5,5,'11010000000003','110101197003033456','310','21','110100','440300','H44030300001','H4403030000120241125164500005','2024-11-25 16:45:00',8000,4800,0,3200);
-- 张三 2024-11-05 结算（setl_id 1）的费用明细：诊查费与两种目录内药品（5205 用药记录）
INSERT INTO center_fee VALUES
 ('1',1,'B3001','001102000010000','G0001',1,20,20,20,0,1),
 ('2',1,'B3001','XJ01CRA184E001010101924','Y0101',4,25.8,103.2,103.2,0,1),
 ('3',1,'B3001','ZA01AAF0046010103458','Y0102',4,19.2,76.8,76.8,0,1);
