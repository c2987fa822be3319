-- The document properties: the author profile reads its fields from the Authors database (UID AUTHORS).
CREATE TABLE Data (UID TEXT, IDName TEXT, Label TEXT, Source TEXT, OneClick INTEGER);
INSERT INTO Data VALUES ('Author', 'Author', 'Author', 'prj.AUTHORS', -1);
