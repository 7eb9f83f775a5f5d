-- TELBELIA: the plainest data the program's jobs need. Fixed ids, so a reload changes nothing.
INSERT IGNORE INTO telbelia_global.department (DepartmentId, UniqueId, Title, ParentId, `Database`) VALUES
  (1, 'DEP1', 'Adult Day Care', NULL, 'telbelia_dep1'),
  (4, 'TRANSPORT', 'Transport', NULL, 'telbelia_transport');

-- lookups: Sex (type 1), Marital (type 2), Race (type 3)
INSERT IGNORE INTO telbelia_global.lookupvalue (LookupValueId, LookupTypeId, Value, Abbreviation, Sort) VALUES
  (1, 1, 'Male', 'M', 1), (2, 1, 'Female', 'F', 2),
  (3, 2, 'Single', 'S', 1), (4, 2, 'Married', 'M', 2), (5, 2, 'Widowed', 'W', 3),
  (6, 3, 'White', 'W', 1), (7, 3, 'Black', 'B', 2), (8, 3, 'Asian', 'A', 3), (9, 3, 'Other', 'O', 4);

-- cloud users and roles (passwords: admin, clerk; Utils.text.EncodeUserPasswordBase64)
INSERT IGNORE INTO telbelia_global.user (UserId, Name, Email, Password, Initials, IsActive) VALUES
  (1, 'Admin', 'admin@telbelia.example', 'ISMvKXpXpadDiUoOSoAfww==', 'AD', 1),
  (2, 'Clerk', 'clerk@telbelia.example', 'NHdpgfpHqmzz8pFdEbrgUQ==', 'CL', 1);
INSERT IGNORE INTO telbelia_global.role (RoleId, Name, Uniqueid, DepartmentId) VALUES
  (1, 'Super administrator', 'SUPER_ADMIN', NULL),
  (2, 'Department administrator', 'DEP_ADMIN', 1),
  (3, 'Employee charts', 'HR_CHART', 1),
  (4, 'Client contacts', 'EDIT_CLIENT_CONTACTS', 1);
INSERT IGNORE INTO telbelia_global.userroleindex (UserRoleIndexId, UserId, RoleId) VALUES (1, 1, 2), (2, 1, 3), (3, 2, 4);

-- the department's local users, matched to the cloud users (Clerk works with the employee charts, without HR_CHART)
INSERT IGNORE INTO telbelia_dep1.users (UserId, Name, Password, Email, Initials, Roles, RemoteUserId, IsHidden) VALUES
  (1, 'Admin', 'ISMvKXpXpadDiUoOSoAfww==', 'admin@telbelia.example', 'AD', 'training', 1, 0),
  (2, 'Clerk', 'NHdpgfpHqmzz8pFdEbrgUQ==', 'clerk@telbelia.example', 'CL', 'training', 2, 0);

-- cloud clients: SMITH is assigned to a local client, DOE is not yet, BROWN is known only to the cloud
INSERT IGNORE INTO telbelia_global.client (ClientId, Medicaid, SSNCode, LegalFirstName, LegalLastName, LegalMiddleName, FirstName, LastName, MiddleName,
                                          BirthDate, Sex, Race, Marital, EligibilityInfo, EligibilityStatus) VALUES
  (1, '111111111111', '111-11-1111', 'JOHN', 'SMITH', '', 'JOHN', 'SMITH', '', '1940-03-15', 1, 6, 4, 'Eligible through 12/31/2026', 3),
  (2, '222222222222', '222-22-2222', 'MARY', 'DOE', 'ANN', 'MARY', 'DOE', 'ANN', '1945-07-01', 2, 7, 5, 'Ineligible', 4),
  (3, '333333333333', '333-33-3333', 'ROBERT', 'BROWN', '', 'ROBERT', 'BROWN', '', '1938-11-20', 1, 8, 3, NULL, 0);
INSERT IGNORE INTO telbelia_global.clientpa (ClientPAId, Medicaid, PANumber, ProviderName, StartDate, EndDate) VALUES
  (1, '111111111111', 'PA-1001', 'TELBELIA Adult Day Care', '2026-01-01', '2026-12-31');

-- local clients and their activities (enrolled = active)
INSERT IGNORE INTO telbelia_dep1.clients (id, remoteId, FirstName, LastName, MiddleName, Medicaid, SSN, DOB, SexId, RaceId, MaritalId) VALUES
  (1, 1, 'JOHN', 'SMITH', '', '111111111111', '111-11-1111', '1940-03-15', 1, 1, 2),
  (2, NULL, 'MARIE', 'DOE', '', '222222222222', '222-22-2222', '1945-07-01', NULL, 2, NULL),
  (3, NULL, 'ALICE', 'GREEN', '', '444444444444', '444-44-4444', '1950-05-05', 2, 1, 1);
INSERT IGNORE INTO telbelia_dep1.clientactivity (ClientActivityId, ClientId, IsActive, Date) VALUES
  (1, 1, 1, '2025-01-01'), (2, 2, 1, '2025-06-01'), (3, 3, 1, '2024-01-01'), (4, 3, 0, '2025-03-01');

INSERT IGNORE INTO personal.chart_types (id, Sort, Optional, Permissions, IsActive, Reminder, Title, text_value, expire_date, expire_period) VALUES
  (1, 2, 0, '', 1, 0, 'Application', 0, 0, 0),
  (2, 1, 0, '', 1, 1, 'Driver License', 1, 1, 0),
  (3, 1, 1, '', 1, 0, 'CPR Certificate', 0, 1, 24),
  (4, 0, 0, '', 0, 0, 'Old Form', 0, 0, 0),
  (5, 3, 0, 'training', 1, 0, 'Training', 1, 0, 0);

INSERT IGNORE INTO personal.chart_type_group (ChartTypeGroupId, Name, DepartmentId) VALUES (1, 'Drivers', 1);
INSERT IGNORE INTO personal.chart_type_index (ChartTypeIndexId, ChartTypeId, ChartTypeGroupId) VALUES (1, 2, 1);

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
