-- HostServer sample data. Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==
INSERT INTO HIS_Patient VALUES (1, '张三', '1', '1985-03-12', '440301198503121234', '13800000001', '深圳市福田区');
INSERT INTO HIS_Patient VALUES (2, '李四', '2', '1992-07-08', '440303199207084321', '13800000002', '深圳市罗湖区');
INSERT INTO HIS_Patient VALUES (3, '王五', '1', '1958-11-30', '440305195811305678', '13800000003', '深圳市南山区');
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

-- == insurance center ==
