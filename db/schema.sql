-- TELBELIA schema (MariaDB): the tables the program's code uses, columns as the entity maps name them.
-- telbelia_global is the cloud database; telbelia_dep1 is the department's local database.
CREATE DATABASE IF NOT EXISTS telbelia_global;
CREATE DATABASE IF NOT EXISTS telbelia_dep1;
CREATE DATABASE IF NOT EXISTS telbelia_local;
CREATE DATABASE IF NOT EXISTS personal;
CREATE DATABASE IF NOT EXISTS pss;
CREATE DATABASE IF NOT EXISTS transport;

CREATE TABLE IF NOT EXISTS telbelia_global.department (
  `DepartmentId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `UniqueId` VARCHAR(255) NULL,
  `Title` VARCHAR(255) NULL,
  `ParentId` INT NULL,
  `Database` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.lookupvalue (
  `LookupValueId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `LookupTypeId` INT NOT NULL DEFAULT 0,
  `Value` VARCHAR(255) NULL,
  `Abbreviation` VARCHAR(255) NULL,
  `Sort` INT NULL,
  `DepartmentId` INT NULL,
  `ParentLookupValueId` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.lockinprovider (
  `LockInProviderId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Phone` VARCHAR(255) NULL,
  `Address1` VARCHAR(255) NULL,
  `Address2` VARCHAR(255) NULL,
  `City` VARCHAR(255) NULL,
  `ParentLockInProviderId` INT NULL,
  `ShortName` VARCHAR(255) NULL,
  `ReferenceNumber` VARCHAR(255) NULL,
  `IsUsedForScreeningForm` TINYINT(1) NOT NULL DEFAULT 0,
  `ProviderTypeId` INT NOT NULL DEFAULT 0,
  `Fax` VARCHAR(255) NULL,
  `Zip` VARCHAR(255) NULL,
  `Alias` VARCHAR(255) NULL,
  `DbId` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.CaseManager (
  `CaseManagerId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Phone` VARCHAR(255) NULL,
  `Fax` VARCHAR(255) NULL,
  `PhoneExt` VARCHAR(255) NULL,
  `FaxExt` VARCHAR(255) NULL,
  `EMail` VARCHAR(255) NULL,
  `CellPhone` VARCHAR(255) NULL,
  `DepartmentId` INT NULL,
  `ProviderId` INT NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.dataformdefinition (
  `DataFormDefinitionId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `GroupCode` VARCHAR(255) NULL,
  `FormCode` VARCHAR(255) NULL,
  `Title` VARCHAR(255) NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `IsPackage` TINYINT(1) NOT NULL DEFAULT 0,
  `ParentDefinitionId` INT NULL,
  `UseEffectiveDate` TINYINT(1) NOT NULL DEFAULT 0,
  `UseExpiredDate` TINYINT(1) NOT NULL DEFAULT 0,
  `IsRequired` TINYINT(1) NOT NULL DEFAULT 0,
  `PackageId` INT NULL,
  `IsList` TINYINT(1) NOT NULL DEFAULT 0,
  `ReferenceId` INT NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.dataformfielddefinition (
  `DataFormFieldDefinitionId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `DataFormDefinitionId` INT NOT NULL DEFAULT 0,
  `DataType` VARCHAR(255) NULL,
  `Title` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `ParentCode` VARCHAR(255) NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `Sort` INT NOT NULL DEFAULT 0,
  `DefaultValue` VARCHAR(255) NULL,
  `Format` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.v_allclients (
  `RemoteId` INT NULL,
  `SourceId` INT NOT NULL DEFAULT 0,
  `DB` VARCHAR(255) NULL,
  `Firstname` VARCHAR(255) NULL,
  `Middlename` VARCHAR(255) NULL,
  `Lastname` VARCHAR(255) NULL,
  `LegalAddress1` VARCHAR(255) NULL,
  `Phone1` VARCHAR(255) NULL,
  `Phone2` VARCHAR(255) NULL,
  `PhoneExt1` VARCHAR(255) NULL,
  `PhoneExt2` VARCHAR(255) NULL,
  `LegalApt` VARCHAR(255) NULL,
  `LegalCity` VARCHAR(255) NULL,
  `LegalState` VARCHAR(255) NULL,
  `LegalZip` VARCHAR(255) NULL,
  `Address1` VARCHAR(255) NULL,
  `City` VARCHAR(255) NULL,
  `Zip` VARCHAR(255) NULL,
  `State` VARCHAR(255) NULL,
  `Apt` VARCHAR(255) NULL,
  `BirthDate` DATETIME NULL,
  `LegalBirthday` DATETIME NULL,
  `MaritalId` INT NULL,
  `Race` INT NULL,
  `SexId` INT NULL,
  `SSNCode` VARCHAR(255) NULL,
  `Medicaid` VARCHAR(255) NULL,
  `DoctorName` VARCHAR(255) NULL,
  `DoctorUpin` VARCHAR(255) NULL,
  `DoctorPhone` VARCHAR(255) NULL,
  `PharmacyName` VARCHAR(255) NULL,
  `PharmacyPhone` VARCHAR(255) NULL,
  `Hospital1` VARCHAR(255) NULL,
  `Hospital2` VARCHAR(255) NULL,
  `Location` VARCHAR(255) NULL,
  `Transportation` VARCHAR(255) NULL,
  `UserName` VARCHAR(255) NULL,
  `DateRecord` DATETIME NULL,
  `CountyId` INT NULL,
  `LegalCountyId` INT NULL,
  `MapAddress` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.node_task (
  `TaskId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Title` VARCHAR(255) NULL,
  `Script` VARCHAR(255) NULL,
  `Arguments` VARCHAR(255) NULL,
  `Files` VARCHAR(255) NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.clientmedicationline (
  `ClientMedicationLineId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ClientMedicationId` INT NOT NULL DEFAULT 0,
  `Dose` VARCHAR(255) NULL,
  `Route` VARCHAR(255) NULL,
  `Comment` VARCHAR(255) NULL,
  `Control` TINYINT(1) NOT NULL DEFAULT 0,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.vmedicaldose (
  `VDoseId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.vmedication (
  `VMedicationId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.vmedicalroute (
  `VRouteId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.file (
  `FileId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `UniqueId` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `Extension` VARCHAR(255) NULL,
  `Size` INT NOT NULL DEFAULT 0,
  `Compression` INT NULL,
  `Encryption` INT NULL,
  `Title` VARCHAR(255) NULL,
  `Date` DATETIME NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `FilePackageId` INT NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `Section` INT NOT NULL DEFAULT 0,
  `GroupKey` VARCHAR(255) NULL,
  `GroupId` INT NULL
);
CREATE TABLE IF NOT EXISTS personal.chart_types (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Sort` INT NOT NULL DEFAULT 0,
  `Optional` TINYINT(1) NOT NULL DEFAULT 0,
  `Permissions` VARCHAR(255) NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `Reminder` TINYINT(1) NOT NULL DEFAULT 0,
  `Title` VARCHAR(255) NULL,
  `text_value` TINYINT(1) NOT NULL DEFAULT 0,
  `expire_date` TINYINT(1) NOT NULL DEFAULT 0,
  `expire_period` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS personal.chart_items (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `employee` INT UNSIGNED NOT NULL DEFAULT 0,
  `userrecord` INT NOT NULL DEFAULT 0,
  `DateRecord` DATETIME NULL,
  `Value` VARCHAR(255) NULL,
  `Expired` DATETIME NULL,
  `type` INT NOT NULL DEFAULT 0,
  `Required` INT NOT NULL DEFAULT 0,
  `Date` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS personal.chart_type_group (
  `ChartTypeGroupId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `DepartmentId` INT NULL
);
CREATE TABLE IF NOT EXISTS personal.chart_type_index (
  `ChartTypeIndexId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ChartTypeId` INT NOT NULL DEFAULT 0,
  `ChartTypeGroupId` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS personal.dep_application (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Date` DATETIME NULL,
  `training` INT NULL,
  `employee` INT NOT NULL DEFAULT 0,
  `department` INT NOT NULL DEFAULT 0,
  `training_date` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS personal.vCheckInEmployees (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `FirstName` VARCHAR(255) NULL,
  `LastName` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS personal.handpunch_signs (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `employee` INT NOT NULL DEFAULT 0,
  `daterec` DATETIME NULL,
  `location` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS pss.vsvform (
  `UID` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `EmployeeId` INT NULL,
  `ClientId` INT NOT NULL DEFAULT 0,
  `Date` DATETIME NULL,
  `NurseId` INT NULL,
  `NurseName` VARCHAR(255) NULL,
  `RemoteId` INT NOT NULL DEFAULT 0,
  `PublishId` VARCHAR(255) NULL,
  `ServiceTypeId` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS telbelia_global.user (
  `UserId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Email` VARCHAR(255) NULL,
  `Password` VARCHAR(255) NULL,
  `Initials` VARCHAR(255) NULL,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS telbelia_global.role (
  `RoleId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Uniqueid` VARCHAR(255) NULL,
  `DepartmentId` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.userroleindex (
  `UserRoleIndexId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `UserId` INT NOT NULL DEFAULT 0,
  `RoleId` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS telbelia_global.client (
  `ClientId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Medicaid` VARCHAR(255) NULL,
  `SSNCode` VARCHAR(255) NULL,
  `LegalFirstName` VARCHAR(255) NULL,
  `LegalLastName` VARCHAR(255) NULL,
  `LegalMiddleName` VARCHAR(255) NULL,
  `FirstName` VARCHAR(255) NULL,
  `LastName` VARCHAR(255) NULL,
  `MiddleName` VARCHAR(255) NULL,
  `BirthDate` DATETIME NULL,
  `Sex` INT NULL,
  `Race` INT NULL,
  `Marital` INT NULL,
  `Allergies` VARCHAR(255) NULL,
  `EligibilityInfo` VARCHAR(255) NULL,
  `EligibilityStatus` INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS telbelia_global.clientpa (
  `ClientPAId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Medicaid` VARCHAR(255) NULL,
  `PANumber` VARCHAR(255) NULL,
  `ProviderName` VARCHAR(255) NULL,
  `StartDate` DATETIME NULL,
  `EndDate` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS telbelia_dep1.users (
  `UserId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Password` VARCHAR(255) NULL,
  `Email` VARCHAR(255) NULL,
  `Initials` VARCHAR(255) NULL,
  `Roles` VARCHAR(255) NULL,
  `RemoteUserId` INT NULL,
  `IsHidden` TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS telbelia_dep1.clients (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `remoteId` INT NULL,
  `FirstName` VARCHAR(255) NULL,
  `LastName` VARCHAR(255) NULL,
  `MiddleName` VARCHAR(255) NULL,
  `Medicaid` VARCHAR(255) NULL,
  `SSN` VARCHAR(255) NULL,
  `DOB` DATETIME NULL,
  `SexId` INT NULL,
  `RaceId` INT NULL,
  `MaritalId` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_dep1.clientactivity (
  `ClientActivityId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ClientId` INT NOT NULL DEFAULT 0,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `Date` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.clientgroup (
  `ClientGroupId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `DepartmentId` INT NOT NULL DEFAULT 0,
  `UniqueId` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.location (
  `LocationId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Address` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.lookuptype (
  `LookupTypeId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `UniqueId` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.pharmacy (
  `PharmacyId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Phone` VARCHAR(255) NULL,
  `Fax` VARCHAR(255) NULL,
  `PhoneExt` VARCHAR(255) NULL,
  `FaxExt` VARCHAR(255) NULL,
  `Network` VARCHAR(255) NULL,
  `Number` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.hospital (
  `HospitalId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS transport.offices (
  `id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Name` VARCHAR(255) NULL,
  `Type` INT NOT NULL DEFAULT 0,
  `Comment` VARCHAR(255) NULL,
  `Address` VARCHAR(255) NULL,
  `Room` VARCHAR(255) NULL,
  `City` VARCHAR(255) NULL,
  `State` VARCHAR(255) NULL,
  `Zip` VARCHAR(255) NULL,
  `MapAddress` VARCHAR(255) NULL,
  `AltAddress` VARCHAR(255) NULL,
  `county` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.dataform (
  `DataFormId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `DataFormDefinitionId` INT NOT NULL DEFAULT 0,
  `IsActive` TINYINT(1) NOT NULL DEFAULT 0,
  `ClientId` INT NULL,
  `LockInProviderId` INT NULL,
  `DepartmentId` INT NULL,
  `ReceiveDate` DATETIME NULL,
  `EffectiveDate` DATETIME NULL,
  `ExpiredDate` DATETIME NULL,
  `ParentDataFormId` INT NULL,
  `PackageId` INT NULL,
  `Caption` VARCHAR(255) NULL,
  `Notes` VARCHAR(255) NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.pdffile (
  `RemoteFileId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Title` VARCHAR(255) NULL,
  `UID` VARCHAR(255) NULL,
  `PageCount` INT NULL,
  `IsProcessed` TINYINT(1) NOT NULL DEFAULT 0,
  `Ext` VARCHAR(255) NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `DataFormId` INT NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.dform (
  `DFormId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);
CREATE TABLE IF NOT EXISTS telbelia_global.dformvalue (
  `DFormValueId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `DFormId` INT NOT NULL DEFAULT 0,
  `Code` VARCHAR(255) NULL,
  `Value` VARCHAR(255) NULL
);
CREATE TABLE IF NOT EXISTS telbelia_global.nursevisit (
  `Id` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `Medicaid` VARCHAR(255) NULL,
  `Address` VARCHAR(255) NULL,
  `FirstName` VARCHAR(255) NULL,
  `LastName` VARCHAR(255) NULL,
  `MiddleName` VARCHAR(255) NULL,
  `DOB` DATETIME NULL,
  `VisitDate` DATETIME NULL,
  `PreviousVisitDate` DATETIME NULL,
  `PreviousSVForm` VARCHAR(255) NULL,
  `SVForm` VARCHAR(255) NULL,
  `Context` VARCHAR(255) NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `Status` INT NOT NULL DEFAULT 0,
  `VisitId` INT NOT NULL DEFAULT 0,
  `EMail` VARCHAR(255) NULL,
  UNIQUE KEY (`VisitId`)
);
CREATE TABLE IF NOT EXISTS telbelia_global.clientlockinprovider (
  `ClientLockInProviderId` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  `ClientId` INT NOT NULL DEFAULT 0,
  `LockInProviderId` INT NULL,
  `Date` DATETIME NULL,
  `UserCreate` VARCHAR(255) NULL,
  `UserUpdate` VARCHAR(255) NULL,
  `DateCreate` DATETIME NULL,
  `DateUpdate` DATETIME NULL,
  `ServiceTypeId` INT NOT NULL DEFAULT 0
);
-- personal.employees as CommonEmployee maps it (D/Personal/CommonEmployee.cs)
CREATE TABLE IF NOT EXISTS personal.employees (
  id            INT UNSIGNED NOT NULL AUTO_INCREMENT,
  LastName      VARCHAR(50) NULL,
  FirstName     VARCHAR(50) NULL,
  MidName       VARCHAR(50) NULL,
  Address       VARCHAR(100) NULL,
  Room          VARCHAR(20) NULL,
  City          VARCHAR(50) NULL,
  State         VARCHAR(2) NULL,
  Zip           VARCHAR(10) NULL,
  Phone1        VARCHAR(20) NULL,
  Phone2        VARCHAR(20) NULL,
  PhoneExt1     VARCHAR(10) NULL,
  PhoneExt2     VARCHAR(10) NULL,
  Birthday      DATE NULL,
  county        INT NULL,
  sex           INT NULL,
  marital       INT NULL,
  race          INT NULL,
  SSN           VARCHAR(11) NULL,
  privInsurance VARCHAR(100) NULL,
  privPay       TINYINT(1) NOT NULL DEFAULT 0,
  Indigent      TINYINT(1) NOT NULL DEFAULT 0,
  language      VARCHAR(20) NULL,
  culture       INT NULL,
  Mapaddress    VARCHAR(200) NULL,
  Applicant     TINYINT(1) NOT NULL DEFAULT 0,
  Comment       TEXT NULL,
  EmName1       VARCHAR(100) NULL,
  EmName2       VARCHAR(100) NULL,
  EmPhone1H     VARCHAR(20) NULL,
  EmPhone1W     VARCHAR(20) NULL,
  EmPhone2H     VARCHAR(20) NULL,
  EmPhone2W     VARCHAR(20) NULL,
  EmRel1        VARCHAR(50) NULL,
  EmRel2        VARCHAR(50) NULL,
  EmPhoneExt1H  VARCHAR(10) NULL,
  EmPhoneExt1W  VARCHAR(10) NULL,
  EmPhoneExt2H  VARCHAR(10) NULL,
  EmPhoneExt2W  VARCHAR(10) NULL,
  EmEmail1      VARCHAR(100) NULL,
  EmEmail2      VARCHAR(100) NULL,
  Email         VARCHAR(100) NULL,
  Rate          FLOAT NULL,
  Application   DATETIME NULL,
  PssImport     INT NULL,
  StaffImport   INT NULL,
  App_Changed   DATETIME NULL,
  migration     INT NULL,
  Photo         VARCHAR(255) NULL,
  SSNOld        VARCHAR(11) NULL,
  PSW           VARCHAR(100) NULL,
  PRIMARY KEY (id),
  KEY (SSN)
);

-- personal.dep_enroll as CommonEmployeeEnroll maps it (D/Personal/CommonEmployeeEnroll.cs)
CREATE TABLE IF NOT EXISTS personal.dep_enroll (
  id         INT UNSIGNED NOT NULL AUTO_INCREMENT,
  Date       DATETIME NULL,
  DateTo     DATETIME NULL,
  DateRecord DATETIME NULL,
  Title      VARCHAR(100) NULL,
  employee   INT UNSIGNED NOT NULL,
  department INT NOT NULL,
  PRIMARY KEY (id),
  KEY (employee),
  KEY (department)
);

-- the remote server's drivers (R/Manager.cs, Manager.Drivers.ImportTransportDrivers)
CREATE TABLE IF NOT EXISTS telbelia_local.drivers (
  id        INT UNSIGNED NOT NULL AUTO_INCREMENT,
  is_driver TINYINT(1) NULL,
  ssn       VARCHAR(11) NULL,
  firstname VARCHAR(50) NULL,
  lastname  VARCHAR(50) NULL,
  PRIMARY KEY (id)
);

-- the remote server's providers (R/Provider.cs, Provider.All)
CREATE TABLE IF NOT EXISTS telbelia_global.provider (
  ProviderId  INT UNSIGNED NOT NULL AUTO_INCREMENT,
  Name        VARCHAR(100) NULL,
  Description VARCHAR(255) NULL,
  Address     VARCHAR(100) NULL,
  Address2    VARCHAR(100) NULL,
  City        VARCHAR(50) NULL,
  State       VARCHAR(2) NULL,
  Zip         VARCHAR(10) NULL,
  REF         VARCHAR(20) NULL,
  MCD         VARCHAR(20) NULL,
  NPI         VARCHAR(10) NULL,
  BSE         VARCHAR(20) NULL,
  PRIMARY KEY (ProviderId)
);

-- tables CommonEmployeeSearchService reads with its own SQL
CREATE TABLE IF NOT EXISTS pss.employees (id INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY, ssn VARCHAR(11) NULL);
CREATE TABLE IF NOT EXISTS pss.pss_visits (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, employee INT UNSIGNED NOT NULL, date DATETIME NULL);
CREATE TABLE IF NOT EXISTS pss.rn_visits (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, employee INT UNSIGNED NOT NULL, date DATETIME NULL);
CREATE TABLE IF NOT EXISTS pss.emp_visits (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, employee INT UNSIGNED NOT NULL, date DATETIME NULL);
CREATE TABLE IF NOT EXISTS personal.timerecords (id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, employee INT UNSIGNED NOT NULL, date DATETIME NULL);
