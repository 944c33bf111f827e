-- Schema and rows of the reference database (Nddb.sqlite) that Discovery opens beside every discovery database;
-- SQLiteNddbDal.GetVendorName reads the vendor of a sysObjectID's enterprise number from it. Rows: IANA private
-- enterprise numbers of the vendors the CLI parsing rules and SNMP states name.
-- Rebuild: rm -f Nddb.sqlite && sqlite3 Nddb.sqlite < Nddb.sql
CREATE TABLE VENDORS_DATA_TABLE (VendorNumber INTEGER PRIMARY KEY, VendorName VARCHAR(255));
INSERT INTO VENDORS_DATA_TABLE (VendorNumber, VendorName) VALUES
    (9, 'Cisco'),
    (11, 'HP'),
    (43, '3Com'),
    (311, 'Microsoft'),
    (674, 'Dell'),
    (1916, 'Extreme Networks'),
    (1991, 'Brocade'),
    (2011, 'Huawei'),
    (2636, 'Juniper Networks'),
    (3375, 'F5 Networks'),
    (4526, 'Netgear'),
    (6876, 'VMware'),
    (8072, 'Net-SNMP'),
    (12356, 'Fortinet'),
    (14179, 'Cisco (Airespace)'),
    (25461, 'Palo Alto Networks'),
    (25506, 'H3C'),
    (29671, 'Cisco Meraki'),
    (30065, 'Arista Networks');
