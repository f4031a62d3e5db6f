-- ConfigData: the configuration database of the program (schema and rows), built into ConfigData.mdb
-- by the OLE DB stand-in (stubs/oledb) when that file does not exist yet.
CREATE TABLE Command_DLMS (
  CmdID           INTEGER PRIMARY KEY,
  ClassID         TEXT NOT NULL,
  Obis            TEXT NOT NULL,
  Attribute       TEXT NOT NULL DEFAULT '0200',
  DataType        INTEGER NOT NULL DEFAULT 0,
  scaler          INTEGER NOT NULL DEFAULT 0,
  DataUnits       TEXT NOT NULL DEFAULT '',
  Write_YN        INTEGER NOT NULL DEFAULT 1,
  GroupCode       TEXT COLLATE NOCASE DEFAULT '',
  DataLen         TEXT DEFAULT '',
  Read_YN         TEXT DEFAULT '1',
  Remark          TEXT DEFAULT '',
  CmdFormatString TEXT DEFAULT ''
);
CREATE TABLE MeterCommand_DLMS (
  MeterType TEXT NOT NULL COLLATE NOCASE,
  CmdID     INTEGER NOT NULL,
  PRIMARY KEY (MeterType, CmdID)
);
CREATE VIEW View_MeterCommand_DLMS AS
  SELECT m.MeterType, c.CmdID, c.ClassID, c.Obis, c.Attribute, c.DataLen, c.Read_YN, c.Write_YN,
         c.GroupCode, c.Remark, c.CmdFormatString, c.DataType, c.scaler AS Scaler, c.DataUnits
  FROM MeterCommand_DLMS m JOIN Command_DLMS c ON c.CmdID = m.CmdID;
CREATE TABLE Command_IEC_L (
  CmdID         INTEGER PRIMARY KEY,
  Obis          TEXT NOT NULL,
  MeterType     TEXT COLLATE NOCASE DEFAULT '',
  GroupCode     TEXT COLLATE NOCASE DEFAULT '',
  Ranking       INTEGER DEFAULT 0,
  DataLen       TEXT DEFAULT '',
  Read_YN       TEXT DEFAULT '1',
  Write_YN      TEXT DEFAULT '0',
  Remark        TEXT DEFAULT '',
  CmdFormatCode TEXT DEFAULT '',
  DataUnits     TEXT DEFAULT ''
);
CREATE TABLE Command_DLMS_Event (
  EventID TEXT PRIMARY KEY COLLATE NOCASE,
  ClassID TEXT NOT NULL,
  Obis    TEXT NOT NULL,
  Kind    TEXT DEFAULT ''
);
CREATE TABLE Command_SPODES_Event (
  EventID TEXT PRIMARY KEY COLLATE NOCASE,
  ClassID TEXT NOT NULL,
  Obis    TEXT NOT NULL
);
CREATE TABLE SpodesSpecialEvents (
  EventID TEXT PRIMARY KEY,
  ClassID TEXT NOT NULL,
  Obis    TEXT NOT NULL,
  Kind    TEXT DEFAULT ''
);
CREATE TABLE SpodesEventItems (
  ClassID      TEXT NOT NULL,
  OBIS         TEXT NOT NULL,
  Attribute    TEXT NOT NULL,
  Item         INTEGER NOT NULL,
  DecimalPoint INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE ProfileItems (
  Item      INTEGER PRIMARY KEY,
  ClassID   TEXT NOT NULL,
  OBIS      TEXT NOT NULL,
  Attribute TEXT NOT NULL,
  Unit      TEXT DEFAULT '',
  Scaler    INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE MeterProfileItems (
  MeterType TEXT NOT NULL COLLATE NOCASE,
  "Index"   INTEGER NOT NULL,
  Item      INTEGER NOT NULL,
  Kind      TEXT DEFAULT ''
);
CREATE VIEW View_MeterProfileItems AS
  SELECT m.MeterType, m."Index" AS "Index", m.Kind, p.Item, p.Item AS ProfileItemCode, p.OBIS
  FROM MeterProfileItems m JOIN ProfileItems p ON p.Item = m.Item;
CREATE TABLE DataPackList (
  GroupCode TEXT NOT NULL COLLATE NOCASE,
  ItemOrder INTEGER NOT NULL,
  OBIS      TEXT NOT NULL,
  Unit      TEXT DEFAULT '',
  Scaler    INTEGER NOT NULL DEFAULT 0,
  PRIMARY KEY (GroupCode, ItemOrder)
);
CREATE TABLE DisplayItems (
  Item       INTEGER PRIMARY KEY,
  DLMS_Obis  TEXT NOT NULL,
  IEC_L_Obis TEXT DEFAULT ''
);
CREATE TABLE DisplayItems_T (
  Item       INTEGER PRIMARY KEY,
  IEC_L_Obis TEXT NOT NULL
);
CREATE TABLE ArtRightList (
  ArtRightCode INTEGER NOT NULL,
  MenuName     TEXT NOT NULL COLLATE NOCASE,
  MeterType    TEXT NOT NULL COLLATE NOCASE,
  CanRead      TEXT NOT NULL DEFAULT 'True',
  CanWrite     TEXT NOT NULL DEFAULT 'True',
  PRIMARY KEY (ArtRightCode, MenuName, MeterType)
);
CREATE TABLE MeterKind (
  MeterType     TEXT PRIMARY KEY COLLATE NOCASE,
  MeterDesc     TEXT NOT NULL,
  MeterProtocol INTEGER NOT NULL,
  Hide          INTEGER NOT NULL DEFAULT 0,
  orderno       INTEGER NOT NULL DEFAULT 0
);
CREATE VIEW View_MeterProtocol AS
  SELECT MeterType, MeterDesc, MeterProtocol, Hide, orderno FROM MeterKind;
CREATE TABLE Base (
  ID  INTEGER PRIMARY KEY,
  Val TEXT NOT NULL
);
CREATE TABLE System_Info (
  MeterPassword TEXT NOT NULL DEFAULT ''
);
CREATE TABLE CODEDEFINE (
  EnName TEXT NOT NULL COLLATE NOCASE,
  code   TEXT DEFAULT '',
  define TEXT DEFAULT ''
);

INSERT INTO MeterKind (MeterType, MeterDesc, MeterProtocol, Hide, orderno) VALUES
  ('MT302',    'MT302 (IEC 62056-21)',      1, 0, 1),
  ('BH10005',  'SKAT 115E SIRD/SIROD',      3, 0, 2),
  ('SELTEVIA', 'SKAT 115E STIROD',          3, 0, 3),
  ('CN8N403',  'SKAT 315E SIRD',            3, 0, 4),
  ('VALRARA',  'SKAT 315E SIRP',            3, 0, 5),
  ('CN8N503',  'SKAT 315E TIRP',            3, 0, 6),
  ('ZALDEREX', 'SKAT 315E STIROD',          3, 0, 7),
  ('BN90001',  'SKAT 115E STIROD - SPODES', 5, 0, 8);

INSERT INTO System_Info (MeterPassword) VALUES ('');

-- Keys of the SPODES meter check (AK, EK, IV, security control), as hex.
INSERT INTO Base (ID, Val) VALUES
  (1, 'D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF'),
  (2, '000102030405060708090A0B0C0D0E0F'),
  (3, '4D4D4D0000BC614E00000001'),
  (4, '30');

-- Rights of the administrator (ArtRightCode 3) on the screens of each window, one block a window.

-- VALRARA (Main_VALRARA)
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES
  (3, 'ReadDemand', 'VALRARA', 'True', 'True'),
  (3, 'BillingData', 'VALRARA', 'True', 'True'),
  (3, 'ReadInstantaneousData', 'VALRARA', 'True', 'True'),
  (3, 'ReadLoadProfile_MD', 'VALRARA', 'True', 'True'),
  (3, 'CurAndVolEventData', 'VALRARA', 'True', 'True'),
  (3, 'MeterPara', 'VALRARA', 'True', 'True'),
  (3, 'ExFunction', 'VALRARA', 'True', 'True'),
  (3, 'EventParameter', 'VALRARA', 'True', 'True'),
  (3, 'FirmwareUpgradePatch', 'VALRARA', 'True', 'True');

-- ZALDEREX (Main_ZALDEREX)
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES
  (3, 'ReadDemand', 'ZALDEREX', 'True', 'True'),
  (3, 'BillingData', 'ZALDEREX', 'True', 'True'),
  (3, 'ReadInstantaneousData', 'ZALDEREX', 'True', 'True'),
  (3, 'ReadLoadProfile_MD', 'ZALDEREX', 'True', 'True'),
  (3, 'ReadLoadProfile_Instant', 'ZALDEREX', 'True', 'True'),
  (3, 'CurAndVolEventData', 'ZALDEREX', 'True', 'True'),
  (3, 'OtherEventData', 'ZALDEREX', 'True', 'True'),
  (3, 'MeterPara', 'ZALDEREX', 'True', 'True'),
  (3, 'EventParameter', 'ZALDEREX', 'True', 'True'),
  (3, 'FirmwareUpgradePatch', 'ZALDEREX', 'True', 'True');

-- VALRARA and ZALDEREX (screens of both windows; rows other windows share are the same)
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES
  (500000, '0001', '0.0.96.1.0.255', '0200', 9, 0, '', 1, '000'),
  (500008, '0001', '0.0.128.0.8.255', '0200', 9, 0, '', 1, ''),
  (500015, '0001', '0.0.128.0.15.255', '0200', 22, 0, '', 1, ''),
  (500054, '0017', '0.1.22.0.0.255', '0900', 18, 0, '', 1, ''),
  (500063, '0001', '0.0.128.0.63.255', '0200', 22, 0, '', 1, ''),
  (500064, '0001', '0.0.128.0.64.255', '0200', 22, 0, '', 1, ''),
  (500065, '0001', '0.0.128.0.65.255', '0200', 22, 0, '', 1, ''),
  (500083, '0001', '0.0.128.0.83.255', '0200', 17, 0, '', 1, ''),
  (500095, '0003', '0.0.128.0.95.255', '0200', 17, 0, 's', 1, ''),
  (500096, '0003', '0.0.128.0.96.255', '0200', 17, 0, 's', 1, ''),
  (500122, '0003', '0.0.128.0.122.255', '0200', 17, 0, '', 1, ''),
  (500197, '0001', '0.0.128.0.197.255', '0200', 17, 0, '', 1, ''),
  (501000, '0003', '1.0.12.35.0.255', '0200', 18, -2, 'V', 1, ''),
  (501001, '0003', '1.0.12.44.0.255', '0200', 18, 0, 's', 1, ''),
  (501002, '0003', '1.0.12.31.0.255', '0200', 18, -2, 'V', 1, ''),
  (501003, '0003', '1.0.12.43.0.255', '0200', 18, 0, 's', 1, ''),
  (501011, '0003', '0.0.128.1.11.255', '0200', 18, 0, 's', 1, ''),
  (501013, '0003', '0.0.128.1.13.255', '0200', 18, 0, 's', 1, ''),
  (501017, '0003', '0.0.128.1.17.255', '0200', 18, -3, 'A', 1, ''),
  (501022, '0003', '0.0.128.1.22.255', '0200', 18, -2, 'V', 1, ''),
  (501023, '0003', '1.0.11.35.0.255', '0200', 18, -2, 'A', 1, ''),
  (501024, '0003', '1.0.11.44.0.255', '0200', 17, 0, 's', 1, ''),
  (511010, '0003', '1.0.1.35.0.255', '0200', 6, 0, '', 1, ''),
  (511011, '0003', '1.0.1.44.0.255', '0200', 18, 0, 's', 1, ''),
  (511012, '0003', '0.0.128.11.12.255', '0200', 18, 0, 's', 1, ''),
  (512007, '0001', '0.0.128.12.7.255', '0200', 9, 0, '', 1, ''),
  (512008, '0040', '0.0.43.0.0.255', '0200', 0, 0, '', 2, ''),
  (513021, '0001', '0.0.128.13.21.255', '0200', 17, 0, '', 1, '');
INSERT OR IGNORE INTO ProfileItems (Item, ClassID, OBIS, Attribute, Unit, Scaler) VALUES
  (7001, '0008', '0.0.1.0.0.255', '02', '', 0),
  (7002, '0003', '1.0.1.8.0.255', '02', 'Wh', 0),
  (7003, '0003', '1.0.2.8.0.255', '02', 'Wh', 0),
  (7004, '0003', '1.0.3.8.0.255', '02', 'varh', 0),
  (7005, '0003', '1.0.4.8.0.255', '02', 'varh', 0),
  (7006, '0004', '1.0.1.6.0.255', '02', 'W', 0),
  (7007, '0004', '1.0.2.6.0.255', '02', 'W', 0),
  (7008, '0003', '1.0.1.29.0.255', '02', 'Wh', 0),
  (7009, '0003', '1.0.3.29.0.255', '02', 'varh', 0),
  (7010, '0003', '1.0.32.7.0.255', '02', 'V', -2),
  (7011, '0003', '1.0.31.7.0.255', '02', 'A', -3),
  (7012, '0003', '1.0.1.7.0.255', '02', 'W', 0);
INSERT OR IGNORE INTO Command_DLMS_Event (EventID, ClassID, Obis) VALUES
  ('A1', '0007', '1.0.99.1.0.255'),
  ('A2', '0007', '1.0.99.2.0.255'),
  ('T0', '0007', '0.0.99.98.0.255'),
  ('20', '0007', '0.0.99.98.128.255'),
  ('21', '0007', '0.0.99.98.129.255'),
  ('22', '0007', '0.0.99.98.130.255'),
  ('23', '0007', '0.0.99.98.131.255'),
  ('24', '0007', '0.0.99.98.9.255'),
  ('25', '0007', '0.0.99.98.133.255'),
  ('26', '0007', '0.0.99.98.134.255'),
  ('27', '0007', '0.0.99.98.18.255'),
  ('28', '0007', '0.0.99.98.136.255'),
  ('29', '0007', '0.0.99.98.137.255'),
  ('30', '0007', '0.0.99.98.19.255'),
  ('31', '0007', '0.0.99.98.139.255'),
  ('32', '0007', '0.0.99.98.140.255'),
  ('33', '0007', '0.0.99.98.20.255'),
  ('34', '0007', '0.0.99.98.142.255'),
  ('35', '0007', '0.0.99.98.143.255'),
  ('36', '0007', '0.0.99.98.144.255'),
  ('37', '0007', '0.0.99.98.145.255'),
  ('38', '0007', '0.0.99.98.146.255'),
  ('39', '0007', '0.0.99.98.147.255'),
  ('40', '0007', '0.0.99.98.148.255'),
  ('41', '0007', '0.0.99.98.149.255'),
  ('42', '0007', '0.0.99.98.150.255'),
  ('43', '0007', '0.0.99.98.151.255'),
  ('44', '0007', '0.0.99.98.152.255'),
  ('45', '0007', '0.0.99.98.153.255'),
  ('J1', '0007', '1.0.98.1.0.255'),
  ('J2', '0007', '1.0.98.128.2.255'),
  ('J3', '0007', '1.0.98.128.3.255'),
  ('J4', '0007', '1.0.98.2.0.255'),
  ('J8', '0007', '1.0.98.128.8.255'),
  ('T1', '0007', '0.0.99.98.1.255'),
  ('T2', '0007', '0.0.99.98.2.255'),
  ('T3', '0007', '0.0.99.98.3.255'),
  ('T4', '0007', '0.0.99.98.4.255');
-- The event logs that ZALDEREX's OtherEventData lists (Kind like '%ZALDEREX%').
UPDATE Command_DLMS_Event SET Kind = Kind || ',ZALDEREX' WHERE EventID IN ('T0', 'T1', 'T2', 'T3', 'T4') AND Kind NOT LIKE '%ZALDEREX%';
-- The status word that the SKAT 315E load profile captures.
INSERT OR IGNORE INTO ProfileItems (Item, ClassID, OBIS, Attribute, Unit, Scaler) VALUES
  (7501, '0001', '0.0.96.10.1.255', '02', '', 0);
-- MT302 (Main_SinglePhaseBasic)
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadCurrentEnergyData', 'MT302', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadInstantaneousData', 'MT302', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadCurrentMDData', 'MT302', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadDemand', 'MT302', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'TOU', 'MT302', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadDailyProfileConfig', 'MT302', 'True', 'True');
-- IEC 62056-21 addresses (Obis) of the MT302: instantaneous values (M), maximum demand (D), daylight saving, daily profile contents.
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (701, '32.7.0', 'MT302', 'M', 1, '', '1', '0', 'V');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (702, '31.7.0', 'MT302', 'M', 2, '', '1', '0', 'A');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (703, '81.7.4', 'MT302', 'M', 3, '', '1', '0', '°');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (704, '15.7.0', 'MT302', 'M', 4, '', '1', '0', 'kW');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (705, '16.7.0', 'MT302', 'M', 5, '', '1', '0', 'kvar');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (706, '13.7.0', 'MT302', 'M', 6, '', '1', '0', '');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (707, '14.7.0', 'MT302', 'M', 7, '', '1', '0', 'Hz');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (711, '1.6.0', 'MT302', 'D', 1, '', '1', '0', 'kW');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (712, '2.6.0', 'MT302', 'D', 2, '', '1', '0', 'kW');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (713, '3.6.0', 'MT302', 'D', 3, '', '1', '0', 'kvar');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (714, '4.6.0', 'MT302', 'D', 4, '', '1', '0', 'kvar');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (382, '85.10', 'MT302', '', 0, '124', '0', '1', '');
INSERT OR IGNORE INTO Command_IEC_L (CmdID, Obis, MeterType, GroupCode, Ranking, DataLen, Read_YN, Write_YN, DataUnits) VALUES (405, '99.82.1', 'MT302', '', 0, '16', '1', '1', '');
-- BN90001 (Main_BN90001)
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES
  (3, 'ReadMeterInfo', 'BN90001', 'True', 'True'),
  (3, 'ReadDemand', 'BN90001', 'True', 'True'),
  (3, 'BillingData', 'BN90001', 'True', 'True'),
  (3, 'ReadInstantaneousData', 'BN90001', 'True', 'True'),
  (3, 'ReadLoadProfile_MD', 'BN90001', 'True', 'True'),
  (3, 'ReadLoadProfile_Instant', 'BN90001', 'True', 'True'),
  (3, 'CurAndVolEventData', 'BN90001', 'True', 'True'),
  (3, 'EventProfileData', 'BN90001', 'True', 'True'),
  (3, 'MeterPara', 'BN90001', 'True', 'True'),
  (3, 'AssociationLN', 'BN90001', 'True', 'True'),
  (3, 'OpticalHDLCSetup', 'BN90001', 'True', 'True'),
  (3, 'PushSetup', 'BN90001', 'True', 'True'),
  (3, 'EventParameter', 'BN90001', 'True', 'True'),
  (3, 'RelayControl', 'BN90001', 'True', 'True'),
  (3, 'ExFunction', 'BN90001', 'True', 'True'),
  (3, 'FirmwareUpgrade', 'BN90001', 'True', 'True');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES
  (500010, '0001', '1.0.0.2.0.255', '0200', 9, 0, '', 1, '000'),
  (500400, '0003', '1.0.1.8.0.255', '0200', 6, 0, 'Wh', 1, '000'),
  (500070, '0001', '0.0.128.0.70.255', '0200', 9, 0, '', 1, ''),
  (501040, '0003', '0.0.128.1.40.255', '0200', 18, 0, 's', 1, ''),
  (501025, '0001', '0.0.128.1.25.255', '0200', 17, 0, '', 1, ''),
  (500075, '0046', '0.0.96.3.10.255', '0200', 3, 0, '', 1, ''),
  (500076, '0046', '0.0.96.3.10.255', '0300', 22, 0, '', 1, ''),
  (500094, '0001', '0.0.128.0.94.255', '0200', 17, 0, '', 1, ''),
  (500078, '0046', '0.0.96.3.10.255', '0100', 15, 0, '', 2, ''),
  (500079, '0046', '0.0.96.3.10.255', '0200', 15, 0, '', 2, ''),
  (500300, '0017', '0.0.22.0.0.255', '0200', 22, 0, '', 1, ''),
  (500301, '0017', '0.0.22.0.0.255', '0300', 17, 0, '', 1, ''),
  (500302, '0017', '0.0.22.0.0.255', '0400', 17, 0, '', 1, ''),
  (500303, '0017', '0.0.22.0.0.255', '0500', 18, 0, '', 1, ''),
  (500304, '0017', '0.0.22.0.0.255', '0600', 18, 0, '', 1, ''),
  (500305, '0017', '0.0.22.0.0.255', '0700', 18, 0, '', 1, ''),
  (500306, '0017', '0.0.22.0.0.255', '0800', 18, 0, '', 1, ''),
  (500307, '0017', '0.0.22.0.0.255', '0900', 18, 0, '', 1, ''),
  (400007, '0001', '0.0.128.0.7.255', '0200', 17, 0, '', 1, ''),
  (500210, '0028', '0.X.25.9.0.255', '0200', 0, 0, '', 1, ''),
  (500211, '0028', '0.X.25.9.0.255', '0300', 0, 0, '', 1, ''),
  (500212, '0028', '0.X.25.9.0.255', '0400', 0, 0, '', 1, ''),
  (500213, '0028', '0.X.25.9.0.255', '0500', 18, 0, '', 1, ''),
  (500214, '0028', '0.X.25.9.0.255', '0600', 17, 0, '', 1, ''),
  (500215, '0028', '0.X.25.9.0.255', '0700', 18, 0, '', 1, ''),
  (500218, '0001', '0.0.128.0.218.255', '0200', 17, 0, '', 1, ''),
  (500217, '0028', '0.X.25.9.0.255', '0100', 15, 0, '', 2, ''),
  (500170, '000F', '0.0.40.0.X.255', '0200', 0, 0, '', 1, ''),
  (500171, '000F', '0.0.40.0.X.255', '0300', 0, 0, '', 1, ''),
  (500172, '000F', '0.0.40.0.X.255', '0400', 0, 0, '', 1, ''),
  (500173, '000F', '0.0.40.0.X.255', '0500', 0, 0, '', 1, ''),
  (500174, '000F', '0.0.40.0.X.255', '0600', 0, 0, '', 1, ''),
  (500175, '000F', '0.0.40.0.X.255', '0700', 0, 0, '', 1, ''),
  (500176, '000F', '0.0.40.0.X.255', '0800', 0, 0, '', 1, ''),
  (500177, '000F', '0.0.40.0.X.255', '0900', 0, 0, '', 1, '');
INSERT OR IGNORE INTO MeterCommand_DLMS (MeterType, CmdID) VALUES
  ('BN90001', 500000),
  ('BN90001', 500010),
  ('BN90001', 500400);
INSERT INTO DataPackList (GroupCode, ItemOrder, OBIS, Unit, Scaler) VALUES
  ('C', 1, '32.7.0', 'V', -2),
  ('C', 2, '52.7.0', 'V', -2),
  ('C', 3, '72.7.0', 'V', -2),
  ('C', 4, '31.7.0', 'A', -3),
  ('C', 5, '51.7.0', 'A', -3),
  ('C', 6, '71.7.0', 'A', -3),
  ('C', 7, '91.7.0', 'A', -3),
  ('C', 8, '14.7.0', 'Hz', -2),
  ('C', 9, '1.7.0', 'W', 0),
  ('C', 10, '21.7.0', 'W', 0),
  ('C', 11, '41.7.0', 'W', 0),
  ('C', 12, '61.7.0', 'W', 0),
  ('C', 13, '3.7.0', 'var', 0),
  ('C', 14, '23.7.0', 'var', 0),
  ('C', 15, '43.7.0', 'var', 0),
  ('C', 16, '63.7.0', 'var', 0),
  ('C', 17, '9.7.0', 'VA', 0),
  ('C', 18, '29.7.0', 'VA', 0),
  ('C', 19, '49.7.0', 'VA', 0),
  ('C', 20, '69.7.0', 'VA', 0),
  ('C', 21, '13.7.0', '', -3),
  ('C', 22, '33.7.0', '', -3),
  ('C', 23, '53.7.0', '', -3),
  ('C', 24, '73.7.0', '', -3),
  ('C', 25, '81.7.10', 'deg', -1),
  ('C', 26, '81.7.20', 'deg', -1),
  ('C', 27, '81.7.40', 'deg', -1),
  ('C', 28, '81.7.51', 'deg', -1),
  ('C', 29, '81.7.62', 'deg', -1),
  ('B', 1, '1-0:1.6.0.255', 'W', 0),
  ('B', 2, '1-0:2.6.0.255', 'W', 0),
  ('B', 3, '1-0:3.6.0.255', 'var', 0),
  ('B', 4, '1-0:4.6.0.255', 'var', 0),
  ('B', 5, '1-0:9.6.0.255', 'VA', 0),
  ('B', 6, '1-0:10.6.0.255', 'VA', 0),
  ('B', 7, '1-0:1.6.1.255', 'W', 0),
  ('B', 8, '1-0:1.6.2.255', 'W', 0),
  ('B', 9, '1-0:1.6.3.255', 'W', 0),
  ('B', 10, '1-0:1.6.4.255', 'W', 0),
  ('B', 11, '1-0:1.2.0.255', 'W', 0),
  ('B', 12, '1-0:2.2.0.255', 'W', 0);
INSERT INTO Command_SPODES_Event (EventID, ClassID, Obis) VALUES
  ('J1', '0007', '1.0.98.1.0.255'),
  ('J2', '0007', '1.0.98.128.2.255'),
  ('J4', '0007', '1.0.98.2.0.255'),
  ('J8', '0007', '1.0.98.128.8.255');
INSERT INTO SpodesSpecialEvents (EventID, ClassID, Obis, Kind) VALUES
  ('01', '0007', '0.0.99.98.0.255', 'BN90001'),
  ('02', '0007', '0.0.99.98.1.255', 'BN90001'),
  ('03', '0007', '0.0.99.98.2.255', 'BN90001'),
  ('04', '0007', '0.0.99.98.3.255', 'BN90001'),
  ('05', '0007', '0.0.99.98.4.255', 'BN90001'),
  ('06', '0007', '0.0.99.98.5.255', 'BN90001'),
  ('07', '0007', '0.0.99.98.6.255', 'BN90001'),
  ('08', '0007', '0.0.99.98.7.255', 'BN90001');
INSERT INTO SpodesEventItems (ClassID, OBIS, Attribute, Item, DecimalPoint) VALUES
  ('0008', '0.0.1.0.0.255', '02', 7001, 0),
  ('0001', '0.0.96.11.0.255', '02', 7020, 0),
  ('0001', '0.0.96.11.1.255', '02', 7021, 0),
  ('0001', '0.0.96.11.2.255', '02', 7022, 0),
  ('0001', '0.0.96.11.3.255', '02', 7023, 0),
  ('0001', '0.0.96.11.4.255', '02', 7024, 0),
  ('0001', '0.0.96.11.5.255', '02', 7025, 0),
  ('0001', '0.0.96.11.6.255', '02', 7026, 0),
  ('0001', '0.0.96.11.7.255', '02', 7027, 0);

-- CN8N403 (Main_CN8N403) and CN8N503 (Main_CN8N503)
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'BillingData', 'CN8N403', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ClearData', 'CN8N403', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'EventParameter', 'CN8N403', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'MeterPara', 'CN8N403', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_MD', 'CN8N403', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadMeterInfo', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadDemand', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'BillingData', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadInstantaneousData', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_MD', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_Instant', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'CurAndVolEventData', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'OtherEventData', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'MeterPara', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'CTPT', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'EventParameter', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'FirmwareUpgrade', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'FirmwareUpgradePatch', 'CN8N503', 'True', 'True');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (500066, '0001', '1.0.0.4.2.255', '0200', 18, 0, '', 1, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (500067, '0001', '1.0.0.4.5.255', '0200', 18, 0, '', 1, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (500068, '0001', '1.0.0.4.3.255', '0200', 6, 0, '', 1, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (500069, '0001', '1.0.0.4.6.255', '0200', 18, 0, '', 1, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (900012, '0009', '0.0.128.90.12.255', '01', 18, 0, '', 2, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (900013, '0009', '0.0.128.90.13.255', '01', 18, 0, '', 2, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (900015, '0009', '0.0.10.0.0.255', '01', 18, 0, '', 2, '');
INSERT OR IGNORE INTO MeterCommand_DLMS (MeterType, CmdID) VALUES ('CN8N503', 500000);
INSERT OR IGNORE INTO MeterCommand_DLMS (MeterType, CmdID) VALUES ('CN8N503', 500010);
-- OtherEventData lists the events whose Kind names CN8N503: the event log (T0) and the first current/voltage event log (20).
UPDATE Command_DLMS_Event SET Kind = Kind || ',CN8N503' WHERE EventID IN ('T0', '20') AND Kind NOT LIKE '%CN8N503%';
INSERT OR IGNORE INTO DataPackList (GroupCode, ItemOrder, OBIS, Unit, Scaler) VALUES ('B', 11, '1-0:1.4.0.255', 'W', 0);
INSERT OR IGNORE INTO DataPackList (GroupCode, ItemOrder, OBIS, Unit, Scaler) VALUES ('B', 12, '1-0:2.4.0.255', 'W', 0);

-- SELTEVIA (PRIRALIO_SELTEVIA) and BH10005 (Main_jallavik): one row a statement; rows other windows share are the same
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadDemand', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'BillingData', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadInstantaneousData', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_MD', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_Instant', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'OtherEventData', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'MeterPara', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'FirmwareUpgrade', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'FirmwareUpgradePatch', 'SELTEVIA', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'BillingData', 'BH10005', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_MD', 'BH10005', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ReadLoadProfile_Instant', 'BH10005', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'ProfileConfig_MD', 'BH10005', 'True', 'True');
INSERT OR IGNORE INTO ArtRightList (ArtRightCode, MenuName, MeterType, CanRead, CanWrite) VALUES (3, 'EventParameter', 'BH10005', 'True', 'True');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (505000, '0007', '1.0.99.1.0.255', '0300', 1, 0, '', 1, '');
INSERT OR IGNORE INTO Command_DLMS (CmdID, ClassID, Obis, Attribute, DataType, scaler, DataUnits, Write_YN, GroupCode) VALUES (505100, '0007', '1.0.99.1.0.255', '0400', 6, 0, '', 1, '');
-- The items a BH10005 load profile may capture (ProfileConfig_MD's tree).
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 1, 7002, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 2, 7003, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 3, 7004, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 4, 7005, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 5, 7006, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 6, 7007, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 7, 7010, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 8, 7011, '');
INSERT OR IGNORE INTO MeterProfileItems (MeterType, "Index", Item, Kind) VALUES ('BH10005', 9, 7012, '');
