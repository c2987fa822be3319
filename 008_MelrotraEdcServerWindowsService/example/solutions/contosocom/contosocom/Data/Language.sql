-- The solution's languages (ID < 10 are the popular ones) and translations.
CREATE TABLE Data (ID INTEGER, UID TEXT, LCID TEXT, Value TEXT);
INSERT INTO Data VALUES (1, 'Language', '1033', 'English');
INSERT INTO Data VALUES (2, 'Language', '1031', 'Deutsch');
INSERT INTO Data VALUES (11, 'Author', '1033', 'Author');
INSERT INTO Data VALUES (12, 'Author', '1031', 'Verfasser');
