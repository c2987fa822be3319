-- The personal profile: one entry per document property type.
CREATE TABLE FD (Source TEXT, Type TEXT);
INSERT INTO FD VALUES ('Author', 'Author');
