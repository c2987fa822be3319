-- The installed translations (language.owd beside the program).
CREATE TABLE Data (ID INTEGER, UID TEXT, LCID TEXT, Value TEXT);
INSERT INTO Data VALUES (1, 'Letters', '1031', 'Briefe');
