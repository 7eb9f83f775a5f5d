-- Job 9 (import transport drivers, providers): the tables that 002_TELBELIARemoteServer reads and writes.
-- MariaDB; safe to load again (IF NOT EXISTS, INSERT IGNORE with fixed ids).

CREATE DATABASE IF NOT EXISTS personal;
CREATE DATABASE IF NOT EXISTS telbelia_local;
CREATE DATABASE IF NOT EXISTS telbelia_global;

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

-- three employees, the first two enrolled in department 4 (transport)
INSERT IGNORE INTO personal.employees (id, LastName, FirstName, SSN) VALUES
  (1, 'Adams', 'John', '900-00-0001'),
  (2, 'Baker', 'Mary', '900-00-0002'),
  (3, 'Clark', 'Paul', '900-00-0003');

INSERT IGNORE INTO personal.dep_enroll (id, Date, employee, department, Title) VALUES
  (1, '2024-01-02', 1, 4, 'Driver'),
  (2, '2024-01-02', 2, 4, 'Driver');

INSERT IGNORE INTO telbelia_global.provider (ProviderId, Name, Description, Address, Address2, City, State, Zip, REF, MCD, NPI, BSE) VALUES
  (1, 'Telbelia Transport', 'Non-emergency medical transportation', '100 Main Street', 'Suite 2', 'Springfield', 'IL', '62701',
   'REF0001', '1234567', '1234567893', 'BSE01');
