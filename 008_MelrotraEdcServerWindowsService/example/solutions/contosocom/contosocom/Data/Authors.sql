-- The authors: their fields (FD) and records (Data, read through the stored query DataTables).
CREATE TABLE FD (ID INTEGER, Name TEXT, Label TEXT);
INSERT INTO FD VALUES (1, 'Name', 'Name');
INSERT INTO FD VALUES (2, 'Phone', 'Phone');
CREATE TABLE Data (UID TEXT, Name TEXT, Phone TEXT, Floor INTEGER);
INSERT INTO Data VALUES ('A1', 'Alice Contoso', '+41 44 000 00 01', 3);
INSERT INTO Data VALUES ('A2', 'Bob Contoso', NULL, NULL);
CREATE VIEW DataTables AS SELECT * FROM Data;
