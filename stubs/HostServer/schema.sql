-- HostServer schema (SQLite). Sections: HIS back end, insurance platform, insurance center.

-- == HIS back end ==

-- == insurance platform ==
-- medical-insurance catalogue (HisType = catalogue type + 1), filled by the catalogue import and maintenance
CREATE TABLE HB_MedInsuDirectory (ID INTEGER PRIMARY KEY AUTOINCREMENT, Interface_Dr INTEGER, HisType INTEGER,
  Code TEXT, Name TEXT, HisTypeName TEXT, LocateCode TEXT, LocateName TEXT, DrugSafetyStandardCode TEXT,
  DosageFormCode TEXT, DosageFormName TEXT, CategoryCode TEXT, CategoryName TEXT, Specification TEXT,
  SpecificationCode TEXT, UnitOfPackag TEXT, UnitOfValuation TEXT, StartDate TEXT, EndDate TEXT,
  PinyinSearchCode TEXT, Instructions TEXT, ExceptContent TEXT, Connotation TEXT, Note TEXT, ValidFlag TEXT,
  ApprovalNO TEXT, VersionNO TEXT, VersionName TEXT, UseFlag TEXT, SpecialFlag TEXT, LimitFlag TEXT, LimitRange TEXT,
  UniqueRecordNO TEXT, NationalCode TEXT, NationalName TEXT, Manufacturers TEXT, UpdateTime TEXT,
  ChargeItemLevel TEXT, Company TEXT, CumulativeNegativeBurdenFlag TEXT, MinPackagingQuantity TEXT,
  ChargeItemType TEXT, ListType TEXT);

-- == insurance center ==
