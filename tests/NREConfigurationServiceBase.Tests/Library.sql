-- The host's library database as the configuration service reads it: which vendor makes each product
-- (ids and names as in the host stand-in's DeviceLibrary.txt).
CREATE TABLE TBL_VENDORS (VENDOR_ID INTEGER PRIMARY KEY, VENDOR_NAME TEXT);
CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER PRIMARY KEY, PRODUCT_NAME TEXT, CATALOG_NUM TEXT, VENDOR_ID INTEGER);
INSERT INTO TBL_VENDORS VALUES (88, 'Cisco'), (12, 'HPE');
INSERT INTO TBL_PRODUCTS VALUES
  (1001, 'Catalyst 9300 24-port switch', 'C9300-24T', 88), (1002, 'ISR 4331 router', 'ISR4331/K9', 88),
  (1003, '8-port 10G network module', 'C9300-NM-8X', 88), (1005, 'ProLiant DL360 server', 'P19766-B21', 12),
  (1006, 'Power supply 715W', 'PWR-C1-715WAC', 88);
