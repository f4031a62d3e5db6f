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
