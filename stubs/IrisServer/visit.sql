-- Stand-in data for the visit side of the Iris services (stubs/IrisServer/Visit.cs): not real records.
-- HIS side: visits, diagnoses, fees and what DordaVik writes back.
CREATE TABLE his_adm (admID INTEGER PRIMARY KEY, hospID INTEGER, admType TEXT, patName TEXT, patSex TEXT, patBirthdate TEXT,
  Age TEXT, naty TEXT, credCode TEXT, credNo TEXT, tel TEXT DEFAULT '', coner_name TEXT DEFAULT '', billID TEXT, recordID TEXT,
  begntime TEXT, ipt_no TEXT, medrcdno TEXT, adm_dept_codg TEXT, adm_dept_name TEXT, adm_bed TEXT DEFAULT '',
  atddr_no TEXT, chfpdr_name TEXT, main_cond_dscr TEXT DEFAULT '', med_type TEXT, insutype TEXT DEFAULT '310',
  mdtrt_id TEXT DEFAULT '', insuplc_admdvs TEXT DEFAULT '', RegState INTEGER DEFAULT 0, regInfo TEXT DEFAULT '',
  preSettleInfo TEXT DEFAULT '');
CREATE TABLE his_diag (ID INTEGER PRIMARY KEY AUTOINCREMENT, admID INTEGER, diag_type TEXT, diag_srt_no INTEGER,
  diag_code TEXT, diag_name TEXT, diag_dept TEXT, dise_dor_no TEXT, dise_dor_name TEXT, diag_time TEXT, diaTypeCode TEXT,
  maindiag_flag TEXT);
CREATE TABLE his_fee (ID INTEGER PRIMARY KEY AUTOINCREMENT, admID INTEGER, feedetl_sn TEXT, rxno TEXT DEFAULT '',
  itemCode TEXT, itemDesc TEXT, spec TEXT DEFAULT '', cnt REAL, pric REAL, fee_ocur_time TEXT, bilg_dept_codg TEXT,
  bilg_dept_name TEXT, bilg_dr_codg TEXT, bilg_dr_name TEXT);
CREATE TABLE his_settle (ID INTEGER PRIMARY KEY AUTOINCREMENT, admID INTEGER, billID TEXT, recordID TEXT, setl_id TEXT,
  mdtrt_id TEXT, sumamt REAL, ybAmt REAL, psnAcctAmt REAL, hospAmt REAL, psnCashAmt REAL, mobilePayFlag TEXT,
  settleInfo TEXT, ValidFlag INTEGER DEFAULT 1, updateUserID TEXT DEFAULT '', OccurTime TEXT);

-- insurance platform side, under the table and column names of the SQL that DordaVik sends
CREATE TABLE BS_MedInsuSignRecord (ID INTEGER PRIMARY KEY AUTOINCREMENT, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  SignNO TEXT, SignDate TEXT, ip TEXT DEFAULT '', mac TEXT DEFAULT '', updateUserID TEXT DEFAULT '');
CREATE TABLE BS_MedInsuPatInsuInfo (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER, InterfaceDr INTEGER,
  AdmID INTEGER, PatientName TEXT, PersonalNO TEXT, MdtrtID TEXT, PsnCertType TEXT, PsnCertNO TEXT, Gend TEXT, Naty TEXT,
  Brdy TEXT, Age TEXT, Balc TEXT, Insutype TEXT, PsnType TEXT, PsnInsuStas TEXT, PsnInsuDate TEXT, PausInsuDate TEXT,
  Cvlservflag TEXT, insuplcAdmdvs TEXT, EmpName TEXT, PsnIdettype TEXT, PsnTypeLv TEXT, IdetBegntime TEXT,
  IdetEndtime TEXT, updateUserID TEXT);
CREATE TABLE BS_MedInsuRegisterInfo (ID INTEGER PRIMARY KEY AUTOINCREMENT, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  Adm_Dr INTEGER, Pat_Name TEXT, PersonalNO TEXT, InsuRegID TEXT, RegDate TEXT, InsuType TEXT, CertificateType TEXT,
  CertificateNO TEXT, MedicalType TEXT, AttendDoctorNO TEXT, ChiefPhyDocName TEXT, AdmInDiagDesc TEXT, AdmInDepCode TEXT,
  AdmInDepName TEXT, AdmBed TEXT, MainDiagCode TEXT, MainDiagName TEXT, MainConditionDesc TEXT, DiseasecCode TEXT,
  DiseasecName TEXT, OperationCode TEXT, OperationName TEXT, DiseasecTypeCode TEXT, InsuranceAreaCode TEXT,
  TreatmentAreaCode TEXT, payOrdId TEXT, payToken TEXT, RegState INTEGER, ValidFlag INTEGER, Type INTEGER,
  ExpContent TEXT, msgid TEXT, OccurTime TEXT, CancelTime TEXT DEFAULT '', updateUserID TEXT);
CREATE TABLE BS_MedInsuFee (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER, Adm_Dr INTEGER, mdtrt_id TEXT,
  feedetl_sn TEXT, psn_no TEXT, med_type TEXT, chrg_bchno TEXT, fee_ocur_time TEXT, med_list_codg TEXT,
  medins_list_codg TEXT, medins_list_name TEXT, det_item_fee_sumamt REAL, cnt REAL, pric REAL, bilg_dept_codg TEXT,
  bilg_dept_name TEXT, bilg_dr_codg TEXT, bilg_dr_name TEXT, pric_uplmt_amt REAL, selfpay_prop REAL,
  fulamt_ownpay_amt REAL DEFAULT 0, overlmt_amt REAL DEFAULT 0, preselfpay_amt REAL DEFAULT 0, inscp_scp_amt REAL,
  chrgitm_lv TEXT, med_chrgitm_type TEXT, lmt_used_flag TEXT, memo TEXT, updateUserID TEXT);
CREATE TABLE BS_MedInsuSettlement (ID INTEGER PRIMARY KEY AUTOINCREMENT, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  Adm_Dr INTEGER, MdtrtID TEXT, SettlementID TEXT, PayOrdID TEXT, PersonnelNO TEXT, PatientName TEXT, CertificateNO TEXT,
  Gender TEXT, Nation TEXT, BirthDay TEXT, Age TEXT, InsuranceType TEXT, PersonType TEXT, CivilserviceFlag TEXT,
  SettlementDateTime TEXT, MdtrtCertType TEXT, MedicalType TEXT, Sumamt REAL, OwnPayAmount REAL, OverLimitAmount REAL,
  PreSelfPayAmount REAL, InPolicyRangeAmount REAL, ActualPayDeductible REAL, HealthInsurancePay REAL,
  HealthInsuranceRatio REAL, CivilserviceAllowancePay REAL, EnterpriseSupplementPay REAL, SeriousIllnessPay REAL,
  LargeExpensesSupplementPay REAL, MedicalAssistPay REAL, HospitalPartAmount REAL, OtherPay REAL, FundPaySumamt REAL,
  PersonPaySumamt REAL, AccountPaySumamt REAL, PersonCashPay REAL, Balance REAL, AccountMutualAidAmount REAL,
  OrganSettlementID TEXT, ClearingOrgan TEXT, ClearingWay TEXT, ClearingType TEXT, ValidFlag INTEGER, BillType INTEGER,
  ConfirmFlag INTEGER, MSGID TEXT, AdmType INTEGER, BillID TEXT, RecordID TEXT, insuplc_admdvs TEXT, OccurTime TEXT,
  HospitalizationsDays TEXT, HospitalizationsTimes TEXT, HISAdmTime TEXT, HISDischargeTime TEXT, ExpContent TEXT,
  CancelSettlementID TEXT DEFAULT '', updateUserID TEXT);
CREATE TABLE BS_MedInsuSettlementDetail (ID INTEGER PRIMARY KEY AUTOINCREMENT, Hospital_Dr INTEGER, Adm_Dr INTEGER,
  MdtrtID TEXT, SettlementID TEXT, fund_pay_type TEXT, fund_pay_type_name TEXT, inscp_scp_amt REAL,
  crt_payb_lmt_amt REAL, fund_payamt REAL, setl_proc_info TEXT, ValidFlag INTEGER DEFAULT 1);
CREATE TABLE BS_MedInsuTransactionLog (ID INTEGER PRIMARY KEY AUTOINCREMENT, Hospital_Dr INTEGER, Interface_Dr INTEGER,
  InfDate TEXT, infno TEXT, msgid TEXT, PSNNO TEXT, psn_no TEXT, insuplc_admdvs TEXT, inParam TEXT, outParam TEXT,
  updateUserID TEXT);

-- 张三 (card A12345678, insured in 110100): outpatient visit 1001 and inpatient visit 1002; 李四: outpatient visit 1003
INSERT INTO his_adm (admID, hospID, admType, patName, patSex, patBirthdate, Age, naty, credCode, credNo, tel, coner_name,
  billID, recordID, begntime, ipt_no, medrcdno, adm_dept_codg, adm_dept_name, adm_bed, atddr_no, chfpdr_name, med_type) VALUES
  (1001, 50, 'O', '张三', '1', '1990-01-01', '36', '01', '01', '110101199001011234', '13800000001', '张三', 'B1001', 'R1001',
   '2026-12-18 08:30:00', 'MZ1001', 'BA1001', 'A01', '内科门诊', '', 'D001', '王医生', '11'),
  (1002, 50, 'I', '张三', '1', '1990-01-01', '36', '01', '01', '110101199001011234', '13800000001', '李红', 'B1002', 'R1002',
   '2026-12-10 09:00:00', 'ZY1002', 'BA1002', 'B01', '内科病区', '12', 'D002', '赵医生', '21'),
  (1003, 50, 'O', '李四', '2', '1985-05-05', '41', '01', '01', '110101198505052345', '13800000002', '李四', 'B1003', 'R1003',
   '2026-12-18 09:10:00', 'MZ1003', 'BA1003', 'A02', '外科门诊', '', 'D003', '孙医生', '11');
INSERT INTO his_diag (admID, diag_type, diag_srt_no, diag_code, diag_name, diag_dept, dise_dor_no, dise_dor_name, diag_time,
  diaTypeCode, maindiag_flag) VALUES
  (1001, '1', 1, 'J06.900', '急性上呼吸道感染', 'A01', 'D001', '王医生', '2026-12-18 08:40:00', 'OPD', '1'),
  (1002, '1', 1, 'J18.900', '肺炎', 'B01', 'D002', '赵医生', '2026-12-10 09:10:00', 'ADD', '1'),
  (1002, '2', 2, 'I10.x00', '高血压', 'B01', 'D002', '赵医生', '2026-12-10 09:10:00', 'ADD', '0'),
  (1002, '1', 1, 'J18.900', '肺炎', 'B01', 'D002', '赵医生', '2026-12-10 09:05:00', 'OPD', '1'),
  (1002, '1', 1, 'J18.900', '肺炎', 'B01', 'D002', '赵医生', '2026-12-18 10:00:00', 'DIS', '1'),
  (1003, '1', 1, 'S60.000', '手指挫伤', 'A02', 'D003', '孙医生', '2026-12-18 09:20:00', 'OPD', '1');
INSERT INTO his_fee (admID, feedetl_sn, rxno, itemCode, itemDesc, spec, cnt, pric, fee_ocur_time, bilg_dept_codg, bilg_dept_name,
  bilg_dr_codg, bilg_dr_name) VALUES
  (1001, '1001-1', 'CF1001', 'YP0001', '药品0001片', '0.25g*24', 2, 11, '2026-12-18 08:50:00', 'A01', '内科门诊', 'D001', '王医生'),
  (1001, '1001-2', '', 'ZL0001', '诊疗项目0001', '', 1, 20, '2026-12-18 08:50:00', 'A01', '内科门诊', 'D001', '王医生'),
  (1002, '1002-1', 'CF1002', 'YP0002', '药品0002片', '0.25g*24', 3, 12, '2026-12-11 10:00:00', 'B01', '内科病区', 'D002', '赵医生'),
  (1002, '1002-2', '', 'ZL0001', '诊疗项目0001', '', 2, 20, '2026-12-11 10:00:00', 'B01', '内科病区', 'D002', '赵医生'),
  (1002, '1002-3', '', 'HC0001', '耗材0001', '10ml', 4, 5, '2026-12-12 10:00:00', 'B01', '内科病区', 'D002', '赵医生'),
  (1003, '1003-1', 'CF1003', 'YP0003', '药品0003片', '0.25g*24', 1, 13, '2026-12-18 09:30:00', 'A02', '外科门诊', 'D003', '孙医生');
-- the HIS items of those fees mapped to centre items of the interface 1 catalogue
INSERT INTO dir_map (HospitalDr, InterfaceDr, HISCode, HISName, DiretoryDr, HisType, HisTypeName, InsuCode, InsuName)
SELECT 50, 1, m.h, m.n, d.ID, d.HisType, '', d.Code, d.Name FROM (SELECT 'YP0001' h, '药品0001片' n, 'XA00000001' c
  UNION ALL SELECT 'YP0002', '药品0002片', 'XA00000002' UNION ALL SELECT 'YP0003', '药品0003片', 'XA00000003'
  UNION ALL SELECT 'ZL0001', '诊疗项目0001', 'T2000001' UNION ALL SELECT 'HC0001', '耗材0001', 'T3000006') m
  JOIN insu_dir d ON d.HospitalDr = 50 AND d.InterfaceDr = 1 AND d.Code = m.c;
INSERT INTO insu_dict (HospitalDr, InterfaceDr, Type, Code, Name) VALUES
  (50, 1, 'fund_pay_type', '310100', '职工基本医疗保险统筹基金'), (50, 1, 'fund_pay_type', '310200', '职工基本医疗保险个人账户'),
  (50, 1, 'med_type', '11', '普通门诊'), (50, 1, 'med_type', '21', '普通住院');
-- the charge level that BasicData's refresh writes (09010036)
ALTER TABLE insu_dir ADD COLUMN ChargeItemLevel TEXT DEFAULT '';
ALTER TABLE insu_dir ADD COLUMN ChargeItemLevelName TEXT DEFAULT '';
-- the dictionary and catalogue under the names the registration forms query (09010014)
INSERT INTO insu_dict (HospitalDr, InterfaceDr, Type, Code, Name) VALUES (50, 1, 'psn_setlway', '01', '按项目结算'),
  (50, 1, 'dscg_way', '1', '医嘱离院');
CREATE VIEW HB_Dictionary AS SELECT DISTINCT InterfaceDr || Type AS ID, Type AS InsuCode, InterfaceDr AS Interface_Dr FROM insu_dict;
CREATE VIEW HB_DictionaryDataDetail AS SELECT InterfaceDr || Type AS HBDictionary_Dr, Code, Name AS Descripts FROM insu_dict;
CREATE VIEW HB_MedInsuDirectory AS SELECT *, InterfaceDr AS Interface_Dr FROM insu_dir;
