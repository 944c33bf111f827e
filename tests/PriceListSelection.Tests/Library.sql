-- The host's library database as the price-list selection reads it: vendors, currencies, the price lists
-- of each vendor in each currency, and the library's own properties.
CREATE TABLE TBL_VENDORS (VENDOR_ID INTEGER PRIMARY KEY, VENDOR_NAME TEXT);
CREATE TABLE TBL_LO_CURRENCY (CURRENCY_ID INTEGER PRIMARY KEY, CURRENCY_SHORT_NAME TEXT, CURRENCY_NAME TEXT);
CREATE TABLE TBL_PRICE_LISTS (PL_ID_VENDOR INTEGER, VENDOR_ID INTEGER, PL_DESCRIPTION TEXT, PL_CURRENCY_ID INTEGER);
CREATE TABLE TBL_DB_PROPERTIES (PROPERTY_NAME TEXT, PROPERTY_VALUE TEXT);
INSERT INTO TBL_VENDORS VALUES (88, 'Cisco'), (12, 'HPE'), (45, 'Juniper'), (800000001, 'Customer Price Lists');
INSERT INTO TBL_LO_CURRENCY VALUES (1, 'USD', 'US Dollar'), (2, 'EUR', 'Euro'), (3, 'GBP', 'Pounds Sterling'), (4, 'JPY', 'Yen');
INSERT INTO TBL_PRICE_LISTS VALUES
  (1109, 88, 'Cisco Global List', 1), (1110, 88, 'Cisco Europe List', 2),
  (2001, 12, 'HPE US List', 1), (2002, 12, 'HPE UK List', 3),
  (4501, 45, 'Juniper US List', 1), (4502, 45, 'Juniper US Partner List', 1), (4503, 45, 'Juniper Euro List', 2),
  (800000000, 800000001, 'Customer List', 1);
INSERT INTO TBL_DB_PROPERTIES VALUES ('CREATED', '6/30/2024 10:00:00 AM');
