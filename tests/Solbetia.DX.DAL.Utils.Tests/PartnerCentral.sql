-- The local PromotionXpert (VxP) database: customer info, the subscription flag, VIP periods, alternate SKUs.
CREATE TABLE PartnerCentralInfo ([Key] TEXT PRIMARY KEY, [Value] TEXT);
CREATE TABLE VipInfo (ID INTEGER PRIMARY KEY, Name TEXT, StartDate DATETIME, EndDate DATETIME);
CREATE TABLE AlternatesInfo (OriginalSku TEXT, AlternateSku TEXT, Vip_Id TEXT, Rebate TEXT, Dap TEXT, SkuRebate TEXT,
  SkuDap TEXT, SkuVendor TEXT, AlternateVendor TEXT, Reason TEXT, Source TEXT);
INSERT INTO PartnerCentralInfo VALUES ('last_update', ''), ('localTimeUpdate', ''), ('CustomerName', ''),
  ('SerialNumber', ''), ('IsUserSubscribed', '');
