-- The user's report database (report.mdb, SQLite here): the user price lists, their details and one list
-- imported before, in US dollars.
CREATE TABLE UserPlDetails (FileName TEXT, PL_Name TEXT, PL_Code TEXT, Ven_Name TEXT, Ven_Code TEXT, Partner_Name TEXT, Currency TEXT, CurrencySign TEXT);
CREATE TABLE UserPl (CatalogNumber TEXT, UserCataLogNumber TEXT, UserDescription TEXT, UserPrice REAL, Vendor TEXT, Discountable INTEGER, PL_ID INTEGER);
INSERT INTO UserPlDetails VALUES ('branch.xlsx', 'None', '0', 'Avaya (formerly Nortel products)', '1', 'Avaya (formerly Nortel products)', NULL, NULL);
INSERT INTO UserPlDetails VALUES ('branch.xlsx', 'Branch prices', '-5001', 'Avaya (formerly Nortel products)', '1', 'Avaya (formerly Nortel products)', 'USD', NULL);
INSERT INTO UserPl VALUES ('IPO-500', '', 'IP Office 500', 1450.0, 'Avaya (formerly Nortel products)', 1, -5001);
