-- Stand-in data for the Iris HIS and insurance-platform services (stubs/IrisServer): not real records.
-- Loaded into a fresh SQLite file each time the stand-in starts.
CREATE TABLE hospital (id INTEGER PRIMARY KEY, code TEXT DEFAULT '', descripts TEXT DEFAULT '', level TEXT DEFAULT '');
CREATE TABLE interface (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER DEFAULT 0, InterfaceNO TEXT DEFAULT '',
  InterfaceName TEXT DEFAULT '', HospitalNO TEXT DEFAULT '', HospitalName TEXT DEFAULT '', HospitalLevel TEXT DEFAULT '',
  CenterURL TEXT DEFAULT '', CenterURL2 TEXT DEFAULT '', DLLName TEXT DEFAULT '', AreaCode TEXT DEFAULT '',
  UseFlag INTEGER DEFAULT 1, updateUserID TEXT DEFAULT '');
-- HIS catalogue: type is drugs, diagnosi (diagnosis and treatment) or consumables
CREATE TABLE his_item (ID INTEGER PRIMARY KEY, hospID INTEGER, type TEXT, itemCode TEXT, itemDesc TEXT, alias TEXT DEFAULT '',
  spec TEXT DEFAULT '', itemUnitDesc TEXT DEFAULT '', pprovalNo TEXT DEFAULT '', manfDesc TEXT DEFAULT '', itemPrice REAL DEFAULT 0);
-- centre catalogue as downloaded (HisType 1 drugs .. 8 day surgery)
CREATE TABLE insu_dir (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER, InterfaceDr INTEGER, HisType INTEGER,
  HisTypeName TEXT DEFAULT '', Code TEXT, Name TEXT DEFAULT '', LocateCode TEXT DEFAULT '', LocateName TEXT DEFAULT '',
  DosageFormCode TEXT DEFAULT '', DosageFormName TEXT DEFAULT '', CategoryCode TEXT DEFAULT '', CategoryName TEXT DEFAULT '',
  Specification TEXT DEFAULT '', SpecificationCode TEXT DEFAULT '', UnitOfPackag TEXT DEFAULT '', UnitOfValuation TEXT DEFAULT '',
  StartDate TEXT DEFAULT '', EndDate TEXT DEFAULT '', PinyinSearchCode TEXT DEFAULT '', Instructions TEXT DEFAULT '',
  ExceptContent TEXT DEFAULT '', Connotation TEXT DEFAULT '', ValidFlag TEXT DEFAULT '1', Note TEXT DEFAULT '',
  VersionNO TEXT DEFAULT '', VersionName TEXT DEFAULT '', UseFlag INTEGER DEFAULT 1, DrugSafetyStandardCode TEXT DEFAULT '',
  ApprovalNO TEXT DEFAULT '', SpecialFlag TEXT DEFAULT '', LimitFlag TEXT DEFAULT '', LimitRange TEXT DEFAULT '',
  UniqueRecordNO TEXT DEFAULT '', Manufacturers TEXT DEFAULT '', updateUserID TEXT DEFAULT '');
CREATE TABLE insu_dict (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER, InterfaceDr INTEGER, Type TEXT, Code TEXT,
  Name TEXT DEFAULT '', Description TEXT DEFAULT '', PinyinSearchCode TEXT DEFAULT '', ValiFlag TEXT DEFAULT '1',
  UseFlag INTEGER DEFAULT 1, updateUserID TEXT DEFAULT '');
-- HIS item to centre item
CREATE TABLE dir_map (ID INTEGER PRIMARY KEY AUTOINCREMENT, HospitalDr INTEGER, InterfaceDr INTEGER, HISCode TEXT,
  HISName TEXT DEFAULT '', ChargeItemDr INTEGER DEFAULT 0, DiretoryDr INTEGER DEFAULT 0, State INTEGER DEFAULT 1,
  HisType INTEGER DEFAULT 0, HisTypeName TEXT DEFAULT '', InsuCode TEXT DEFAULT '', InsuName TEXT DEFAULT '',
  UpdateDate TEXT DEFAULT '', updateUserID TEXT DEFAULT '');

INSERT INTO hospital VALUES (50, 'H0050', '示例医院', '三级'), (51, 'H0051', '示例医院分院', '二级');
INSERT INTO interface (HospitalDr, InterfaceNO, InterfaceName, HospitalNO, HospitalName, HospitalLevel, CenterURL, CenterURL2,
  DLLName, AreaCode, UseFlag) VALUES
  (50, 'C', '国家医保接口', 'H0050', '示例医院', '三级', 'http://127.0.0.1:18081', 'http://127.0.0.1:18081', 'DordaVik.dll', '510100', 1),
  (50, 'S', '省医保接口', 'H0050', '示例医院', '三级', 'http://127.0.0.1:18081', 'http://127.0.0.1:18081', 'DordaVik.dll', '510000', 1);

WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 60)
INSERT INTO his_item (ID, hospID, type, itemCode, itemDesc, alias, spec, itemUnitDesc, pprovalNo, manfDesc, itemPrice)
SELECT i, 50, 'drugs', printf('YP%04d', i), printf('药品%04d片', i), printf('YP%04d', i), '0.25g*24', '盒',
  printf('国药准字H%08d', i), '示例药厂', 10 + i FROM n;
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 12)
INSERT INTO his_item (ID, hospID, type, itemCode, itemDesc, alias, itemUnitDesc, itemPrice)
SELECT 100 + i, 50, 'diagnosi', printf('ZL%04d', i), printf('诊疗项目%04d', i), printf('ZL%04d', i), '次', 20 * i FROM n;
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 8)
INSERT INTO his_item (ID, hospID, type, itemCode, itemDesc, alias, spec, itemUnitDesc, manfDesc, itemPrice)
SELECT 200 + i, 50, 'consumables', printf('HC%04d', i), printf('耗材%04d', i), printf('HC%04d', i), '10ml', '个', '示例器械厂', 5 * i FROM n;

WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 70)
INSERT INTO insu_dir (HospitalDr, InterfaceDr, HisType, HisTypeName, Code, Name, ApprovalNO, DosageFormCode, DosageFormName,
  Specification, UnitOfPackag, UnitOfValuation, VersionNO)
SELECT 50, 1, 1, '药品', printf('XA%08d', i), printf('中心药品%04d片', i), printf('国药准字H%08d', i), 'PJ', '片剂',
  '0.25g*24', '盒', '片', '20240101' FROM n;
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 7 * 5)
INSERT INTO insu_dir (HospitalDr, InterfaceDr, HisType, HisTypeName, Code, Name, UnitOfValuation, VersionNO)
SELECT 50, 1, 2 + (i - 1) / 5, '', printf('T%d%06d', 2 + (i - 1) / 5, i), printf('中心目录%d-%04d', 2 + (i - 1) / 5, i), '次',
  '20240101' FROM n;
INSERT INTO insu_dict (HospitalDr, InterfaceDr, Type, Code, Name, PinyinSearchCode) VALUES
  (50, 1, 'psn_type', '11', '在职', 'ZZ'), (50, 1, 'psn_type', '21', '退休', 'TX'), (50, 1, 'insutype', '310', '职工基本医疗保险', 'ZGJBYLBX'),
  (50, 1, 'insutype', '390', '城乡居民基本医疗保险', 'CXJMJBYLBX');
INSERT INTO insu_dir (HospitalDr, InterfaceDr, HisType, HisTypeName, Code, Name, UnitOfValuation, VersionNO) VALUES
  (50, 2, 1, '药品', 'SA00000001', '省目录药品0001', '片', '20240101'), (50, 2, 1, '药品', 'SA00000002', '省目录药品0002', '片', '20240101'),
  (50, 2, 1, '药品', 'SA00000003', '省目录药品0003', '片', '20240101');
