-- TELBELIA: the plainest data the program's jobs need. Fixed ids, so a reload changes nothing.
INSERT IGNORE INTO telbelia_global.department (DepartmentId, UniqueId, Title, ParentId, `Database`) VALUES
  (1, 'DEP1', 'Adult Day Care', NULL, 'telbelia_dep1');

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
