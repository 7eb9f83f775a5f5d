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
