/*
 * Turns hex-encoded DLMS values read from a meter into display text, and builds hex encodings for
 * values to be written, along with some lookups and a Persian/Gregorian date conversion. The main
 * read path is GetDetailDataWithScalerAndUnit. It strips '@' markers, decodes the tagged value
 * with GetDetailData_DLMS, and passes the result to GetSpecialFormatWithLang_DLMS for
 * item-specific layouts; when no special layout applies, it scales the number and appends a unit.
 * Localised words come from a Language instance, and several item names are looked up in database
 * tables through one static DatabaseTool shared by all instances. The static dtCode table is a
 * cache that getCodeTable must fill before getcode can find any code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using PRIRALIO.vo;


namespace PRIRALIO
{
    /// <summary>
    /// Mixes instance methods, which depend on the lang field, with static members that share the
    /// code cache and the database helper.
    /// </summary>
    public class FormatData
    {
        /// <summary>
        /// Each FormatData instance has its own Language helper, and every localised word in the
        /// instance methods is fetched through it.
        /// </summary>
        Language lang = new Language();
        /// <summary>
        /// Pairs each OBIS code with a scalar and a unit. objects is '&amp;'-separated, and scalars
        /// is a flat comma list of scalar,unitCode pairs in the same order. Example:
        /// "0100010800FF&amp;0100020800FF" with "0,30,-1,32" gives two entries, (scalar "0", unit
        /// "Wh") and (scalar "-1", unit "varh").
        /// </summary>
        public List<DlmsVo> paraseObisScalarUnit(string objects, string scalars)
        {
            List<DlmsVo> dlmsVoList = new List<DlmsVo>();
            string[] strObjects = objects.Split('&');
            string[] strScalarUnit = scalars.Split(',');

            // The object count must equal half the number of comma items, using integer division,
            // so one extra trailing item is tolerated. On a mismatch the method returns null
            // rather than an empty list.
            if (strObjects.Length != strScalarUnit.Length / 2)
                return null;

            for(int i=0;i<strObjects.Length;i++)
            {
                DlmsVo dlmsVo = new DlmsVo();
                dlmsVo._obis = strObjects[i];
                // The scalar is stored as the raw text, for example "-1"; it is not parsed here.
                dlmsVo._scalar = strScalarUnit[2 * i];
                // The unit code is parsed as a float, so "30" and "30.0" both work, then narrowed
                // to a byte for GetDlmsUnit. A code with no mapping yields an empty unit string.
                dlmsVo._unit = GetDlmsUnit((byte)float.Parse(strScalarUnit[2 * i + 1]));

                dlmsVoList.Add(dlmsVo);
            }
            return dlmsVoList;
        }

        /// <summary>
        /// Finds the scalar/unit entry for one OBIS code. The clock OBIS is handled first, so it
        /// resolves even when the list is null or empty.
        /// </summary>
        public DlmsVo getScalarUnit(string obis, List<DlmsVo> obisAttributes)
        {
            //时间项
            if (obis.ToUpper().Contains("0000010000FF"))
            {
                // The clock item gets a synthetic entry with unit "datetime" and scalar "0". The
                // test is a case-insensitive substring match, so any text containing that
                // 12-character hex OBIS qualifies.
                DlmsVo d = new DlmsVo();
                d._unit = "datetime";
                d._scalar = "0";
                return d;
            }
            
            // A null or empty list, or no match, returns null; callers must handle that.
            if(obisAttributes==null||obisAttributes.Count==0)
                return null;

            // Linear search with exact, case-sensitive string equality. The first entry with a
            // matching OBIS wins when there are duplicates.
            for (int i = 0; i < obisAttributes.Count;i++ )
            {
                if (obisAttributes[i]._obis == obis)
                    return obisAttributes[i];
            }
            return null;
        }

        /// <summary>
        /// Maps a hex relay-reason code to a localised phrase. Example: "03" parses to 3 and
        /// selects "remote_disconnect", "06" selects "manual_disconnect", and "0A" (10) falls to
        /// the "Unknow" key.
        /// </summary>
        public string GetRelayReason(string s)
        {
            string strReason = "";
            switch (Convert.ToUInt16(s, 16))
            {
                case 1:
                case 3:
                    strReason = lang.GetLanguage("remote_disconnect");
                    break;
                case 2:
                case 4:
                    strReason = lang.GetLanguage("remote_reconnect");
                    break;
                case 5:
                    strReason = lang.GetLanguage("manual_reconnect");
                    break;
                case 6:
                    strReason = lang.GetLanguage("manual_disconnect");
                    break;
                case 7:
                    strReason = lang.GetLanguage("local_disconnect");
                    break;
                case 8:
                    strReason = lang.GetLanguage("local_reconnect");
                    break;
                default:
                    strReason = lang.GetLanguage("Unknow");
                    break;
            }

            return strReason;
        }
        /// <summary>
        /// One database helper, created when the type is first used, serves the static code-table
        /// methods and the instance lookups of display and profile item names.
        /// </summary>
        private static Database.DatabaseTool database = new Database.DatabaseTool(DatabaseFunc.Kind);
        public static string strOBISSwitch = "on";
        public static string strUIUDisplaySwitch = "on";
        /// <summary>
        /// Cache of the CODEDEFINE table. It is read by getcode and stays empty until getCodeTable
        /// runs.
        /// </summary>
        public static DataTable dtCode = new DataTable();
        /// <summary>
        /// Reloads the code cache. It clears the old table before pointing dtCode at the freshly
        /// read one, so anything still holding the old table reference sees it empty.
        /// </summary>
        public static void getCodeTable()
        {
            dtCode.Clear();
            dtCode = database.GetTable(string.Format("select * from CODEDEFINE"));

        }
        /// <summary>
        /// Maps an OBIS text or an event-data name to a short code, using substring matches tried
        /// in order; no match returns "".
        /// </summary>
        public static string getSinglePhase(string obis)
        {
            // Order matters: "13.7.0" must be tested before "3.7.0", because "…13.7.0…" also
            // contains "3.7.0" and would otherwise map to "1670".
            if (obis.Contains("32.7.0")) return "3270";
            else if (obis.Contains("31.7.0")) return "3170";
            else if (obis.Contains("15.7.0")) return "1570";
            else if (obis.Contains("13.7.0")) return "1370";
            else if (obis.Contains("16.7.0") || obis.Contains("3.7.0")) return "1670";
            else if (obis.Contains("99.98.9") || obis == "EventData24") return "0001";
            else if (obis.Contains("99.98.18") || obis == "EventData27") return "0002";
            else if (obis.Contains("99.98.19") || obis == "EventData30") return "0003";
            else if (obis.Contains("99.98.20") || obis == "EventData33") return "0004";
            else return "";
        }
        /// <summary>
        /// Returns the code for an English name from the cached CODEDEFINE rows, left-padded to
        /// four digits. Example: a stored code "7" becomes "0007". A name with no row returns
        /// "N/A".
        /// </summary>
        public static string getcode(string EnName)
        {
            string codeValue = "N/A";

            if (dtCode.Rows.Count > 0)
            {
                for (int i = 0; i < dtCode.Rows.Count; i++)
                {
                    // Names are compared case-insensitively, and the first matching row is used.
                    if (dtCode.Rows[i]["EnName"].ToString().ToLower() == EnName.ToLower())
                    {
                        codeValue = dtCode.Rows[i]["code"].ToString();
                        break;
                    }
                }

            }
            try
            {
                // An unknown name is inserted with an empty code. dtCode is not reloaded here, so
                // the name stays unfound in the cache until getCodeTable runs again. If dtCode is
                // empty, every call inserts.
                if (codeValue == "N/A") insertName(EnName);
                // A row whose code is empty, such as one added by insertName, reports "N/A". Any
                // exception raised while inserting is swallowed, and the current codeValue is
                // still returned.
                if (codeValue == "") codeValue = "N/A";
                else if (codeValue != "N/A") codeValue = codeValue.PadLeft(4, '0');
            }
            catch
            { }

            return codeValue;
        }
        /// <summary>
        /// Adds a CODEDEFINE row with an empty code and define "1". A null name becomes an empty
        /// string, and single quotes are doubled so the name fits inside the SQL string literal.
        /// </summary>
        public static void insertName(string EnName)
        {
            string safeName = (EnName ?? "").Replace("'", "''");
            string sql = string.Format("insert into CODEDEFINE(EnName,code,define) values('{0}','{1}','{2}')", safeName, "", "1");
            database.ExecuteSql(sql);
        }

        /// <summary>
        /// Applies item-specific layouts, chosen by numeric item id, to a value that
        /// GetDetailData_DLMS has usually already decoded. Ids listed in NoNeedExplainData receive
        /// the raw hex instead. Any id not listed returns the input unchanged, and the caller
        /// relies on that equality to know no special format applied.
        /// </summary>
        private string GetSpecialFormatWithLang_DLMS(int id,string data)
        {
            string str = "";

            // A second instance used only for its StringToOBIS and StrHexToAsc helpers.
            FormatData format = new FormatData();
            // Empty input returns "" before any case can index into it.
            if (data == "")
                return"";
            decimal ptPrimary;
            double ptSecondary;
            string[] strHoliDays;
            string strFHoliDays, strSHolidays;
            int FHolidaysCount, SHolidaysCount;
            string[] strsAwake;
            switch (id)
            {
                // These ids carry text as hex bytes, for example "41424331" becomes "ABC1".
                case 500000://MANA:code
                case 500001://MANP:code
                case 500002://MANC:code
                case 500003://MANR:code
                case 500004://MAND:code
                case 500005://MANM:code
                case 500006://MANI:code
                case 500007://CNUM:ASCII
                case 500008://SNUM:ASCII
                case 500010://FWVE:ASCII
                case 500011://OBIS_CODE
                case 500014://PAC:ASCII
                case 500019://DLMSV:ASCII
                case 500020://CIN:ASCII
                case 500031://PRL:ASCII
                case 500053://FDW:ASCII
                case 500061://BAD:ASCII
                case 500084://MNAD:ASCII
                case 500085://FFW:ASCII
                case 510002://SWIN:ASCII
                case 510003://HWIN:ASCII
                case 510004://UPN:ASCII
                case 510010://UPNA:ASCII
                case 513000://DEVI:ASCII
                case 600027://PakagName:ASCII
                case 600028://CustomerNum:ASCII
                    str = StrHexToAsc(data);
                    break;
                // Expects the decoded "dd/MM/yyyy hh:mm:ss" form. It keeps only the text before
                // the first '/' and the time part, where each "255" becomes "00". Example:
                // "05/03/2020 12:30:255" gives "05 12:30:00".
                case 500013://TIME
                case 500040://LTIM
                    string[] strDtm=data.Split(' ');
                    string[] strMD=strDtm[0].Split('/');
                    str=strMD[0]  +" "+ strDtm[1].Replace("255","00");
                    break;
                // The comparison text must match the decoded form exactly: "00" here, "0" in
                // several cases below. Any other text selects the second word.
                case 500038://NRE
                    if (data == "00") str = lang.GetLanguage("No");
                    else str = lang.GetLanguage("Yes");
                    break;
                case 500044://HDTE
                    if (data == "0") str = lang.GetLanguage("Enable");
                    else str = lang.GetLanguage("Disnable");
                    break;
                case 500062://PTSE
                    if (data == "0") str = lang.GetLanguage("Disnable");
                    else str = lang.GetLanguage("Enable");
                    break;
                case 500063://RRSE
                    if (data == "0") str = lang.GetLanguage("Calc1");
                    else str = lang.GetLanguage("Calc2");
                    break;
                case 500064://RRMO
                    if (data == "0") str = lang.GetLanguage("WayDSH");
                    else str = lang.GetLanguage("WayJDZ");
                    break;
                case 500065://RRME
                    // The language key is built from the value, for example "2" looks up
                    // "WugongWay2", so each possible value needs a matching key.
                    str = lang.GetLanguage("WugongWay"+data);
                    break;
                case 500074://MIMO
                    // The value is parsed as a decimal byte. Codes 1 to 12 name a wiring mode, and
                    // anything else shows "????".
                    switch (Convert.ToByte(data))
                    {
                        case 1:
                            str = "3P3W";
                            break;
                        case 2:
                            str = "3P4W";
                            break;
                        case 3:
                            str = "3P3W CT";
                            break;
                        case 4:
                            str = "3P4W CT";
                            break;
                        case 5:
                            str = "3P3W CT PT";
                            break;
                        case 6:
                            str = "3P4W CT PT";
                            break;
                        case 7:
                            str = "single phase single wire";
                            break;
                        case 8:
                            str = "single phase single wire with relay";
                            break;
                        case 9:
                            str = "single phase double wire";
                            break;
                        case 10:
                            str = "single phase double wire with relay";
                            break;
                        case 11:
                            str = "single phase three wire";
                            break;
                        case 12:
                            str = "single phase three wire with relay";
                            break;
                        default:
                            str = "????";
                            break;
                    }
                    break;
                case 500075://CUCO
                    // Only "00" counts as disconnected; every other value shows as connected.
                    if(data=="00")
                        str=lang.GetLanguage("Disconnected");
                    else
                        str = lang.GetLanguage("Connected");
                    break;
                case 500076://RSAE
                    // Three states: "0" is disconnected, "1" is connected, and any other value is
                    // ready for connection.
                    if(data=="0")
                        str=lang.GetLanguage("Disconnected");
                    else if(data=="1")
                        str=lang.GetLanguage("Connected");
                    else 
                        str=lang.GetLanguage("ReadyForConnection");
                    break;
                case 500077:
                    // The value is appended to the key, so "1" looks up "RalayMode1".
                    str = lang.GetLanguage("RalayMode" + data);
                    break;
                case 510000://IPAD
                case 510011://NADD
                    str = Convert.ToByte(data.Substring(2, 2), 16) + "."
                        + Convert.ToByte(data.Substring(4, 2), 16) + "."
                        + Convert.ToByte(data.Substring(6, 2), 16) + "."
                        + Convert.ToByte(data.Substring(8, 2), 16);
                    break;
                case 510005://WMOD
                    if (data == "1")
                        str = lang.GetLanguage("ServerMode");
                    else
                        str = lang.GetLanguage("ClientMode");
                    break;
                case 511000://MBES
                case 511004://MBCS
                    if (data == "0")
                        str = lang.GetLanguage("Deactivated");
                    else
                        str = lang.GetLanguage("Activated");
                    break;
                case 501008://RBOD //DLMS
                case 501009://FBOD //DLMS
                case 501010://IBOD //DLMS
                    {
                        // The value is a '&'-separated list of 12-hex-character OBIS codes. Each
                        // is turned into dotted decimal and looked up in DisplayItems to get a
                        // localised display-item name, and the names are joined with "\r".
                        string[] items = data.Split('&');
                        str = "";
                        for (int i = 0; i < items.Length; i++)
                        {
                            string sql = "Select * From DisplayItems Where DLMS_Obis='{0}'";
                            // Each item must hold at least 12 hex characters. Example:
                            // "0100010800FF" becomes "1.0.1.8.0.255".
                            string obis = Convert.ToByte(items[i].Substring(0, 2), 16) + "."
                                        + Convert.ToByte(items[i].Substring(2, 2), 16) + "."
                                        + Convert.ToByte(items[i].Substring(4, 2), 16) + "."
                                        + Convert.ToByte(items[i].Substring(6, 2), 16) + "."
                                        + Convert.ToByte(items[i].Substring(8, 2), 16) + "."
                                        + Convert.ToByte(items[i].Substring(10, 2), 16);
                            sql = String.Format(sql, obis);
                            DataTable dTab = database.GetTable(sql);
                            string name = "";
                            // An OBIS with no DisplayItems row contributes an empty name, but its
                            // line separator is still added, so positions in the list are kept.
                            if (dTab.Rows.Count != 0)
                                name = lang.GetLanguage("DisplayItem" + dTab.Rows[0]["Item"].ToString());
                            if (i != items.Length - 1)
                                str += (name + "\r");
                            else
                                str += name;
                        }
                        break;
                    }
                case 500070://MDCI
                    // Two bytes: the demand interval in minutes, then the slip number. Example:
                    // "0F03" gives the interval "=15 min." on one line and "=3" on the next.
                    str = lang.GetLanguage("MDInterval") + "=" + Convert.ToInt16(data.Substring(0, 2), 16) + " min.\r";
                    str += lang.GetLanguage("SlipNumber") + "=" + Convert.ToInt16(data.Substring(2, 2), 16);
                    break;
                case 500071://PTRA
                    // Layout: CT primary 4 bytes, CT secondary 2 bytes in tenths of an ampere
                    // (integer division drops the fraction), PT primary 4 bytes, PT secondary 2
                    // bytes in tenths of a volt.
                    str = "CT= " + Convert.ToInt32(data.Substring(0, 8), 16)
                                + "A : " + (Convert.ToInt16(data.Substring(8, 4), 16) / 10) + "A\r";
                    // Unlike the CT secondary, the PT secondary keeps its tenth. Example: PT
                    // fields "00002AF8" and "044C" give "PT= 11000V : 110V", and a secondary field
                    // "044D" would give 110.1V.
                    ptPrimary = Convert.ToInt32(data.Substring(12, 8), 16);
                    ptSecondary = Convert.ToInt32(data.Substring(20, 4), 16) / 10d;
                    str += "PT= " + ptPrimary.ToString() + "V : " + ptSecondary.ToString() + "V";
                    break;

                case 500041://LPRC:ASCII
                case 500046://LBEN
                case 500047://LBC
                case 505000://PRLS_DLMS
                case 505001://PRBS_DLMS
                case 505002://PRCS_DLMS
                case 505003://PRLB_DLMS
                case 505004://PRBB_DLMS
                case 505005://PRCB_DLMS
                case 505006://PRLA_DLMS
                case 505007://PRBA_DLMS
                case 505008://PRCA_DLMS
                case 505009://PRPF_DLMS
                    {
                        // Capture-object lists: each '&' item is comma-separated, and its second
                        // field is the hex OBIS. That OBIS is converted to dotted form for the
                        // ProfileItems lookup and shown raw in brackets after the localised name.
                        string[] items = data.Split('&');
                        str = "";
                        for (int i = 0; i < items.Length; i++)
                        {
                            string[] itemData = items[i].Split(',');
                            string sql = "Select * From ProfileItems Where OBIS='{0}'";
                            sql = String.Format(sql, format.StringToOBIS(itemData[1]));
                            DataTable dTab = database.GetTable(sql);
                            string name = "";
                            if (dTab.Rows.Count != 0)
                                name = lang.GetLanguage("proFileItem" + dTab.Rows[0]["Item"].ToString());
                            if (i != items.Length - 1)
                                str += (name + "[" + itemData[1] + "]\r");
                            else
                                str += (name + "[" + itemData[1] + "]");
                        }
                        break;
                    }
                case 600010://fesu
                case 600011://sesu
                    str = "";
                    // Raw hex, because these ids skip decoding. Byte 1 (hex characters 2-3) is the
                    // number of day schedules, and the first two bytes are then dropped.
                    string strAwakeTimes = "";
                    data = data.Replace("@", "");
                    int awakecount = Convert.ToInt16(data.Substring(2, 2), 16);
                    data = data.Substring(4, data.Length - 4);
                    int start = 0;
                    for (int i = 0; i < awakecount; i++)
                    {
                        // Each schedule starts with a 12-character header. Its byte at characters
                        // 10-11 is the number of 38-character actions, so a schedule with two
                        // actions spans 2*38+12 = 88 characters.
                        int count = Convert.ToInt16(data.Substring(start + 10, 2), 16);
                        int len = count * 38 + 12;
                        string oneTime = data.Substring(start, len);
                        // The header byte at characters 6-7 is the day-table id, shown as "DT<n>".
                        int dataType = Convert.ToInt16(oneTime.Substring(6, 2), 16);
                        oneTime = oneTime.Substring(12, oneTime.Length - 12);
                        strAwakeTimes = "";
                        for (int j = 0; j < count; j++)
                        {
                            string oneTmpTime = oneTime.Substring(j * 38, 38);
                            // Within an action, characters 8-11 hold hour and minute, and the last
                            // character is shown after "T". Example: hour 06, minute 00 and last
                            // char '1' give "06:00 T1 ".
                            strAwakeTimes += Convert.ToInt16(oneTmpTime.Substring(8, 2), 16).ToString().PadLeft(2, '0') + ":" + Convert.ToInt16(oneTmpTime.Substring(10, 2), 16).ToString().PadLeft(2, '0') + " T" + oneTmpTime.Substring(37, 1) + " ";
                        }
                        // start advances by the whole schedule length so the next schedule header
                        // is read in place.
                        start += len;
                        if (i != awakecount - 1)
                            str = str + "DT" + dataType.ToString() + "=" + strAwakeTimes + "\r";
                        else
                            str = str + "DT" + dataType.ToString() + "=" + strAwakeTimes;
                    }
                    break;
                case 600012:
                case 600013:
                    // Week profiles: each '&' item holds a hex-encoded name followed by seven
                    // day-table numbers, listed for Week1 to Week7 as "DT<n>".
                    strsAwake=data.Split('&');
                    for(int i=0;i<strsAwake.Length;i++)
                    {
                        string[] dics=strsAwake[i].Split(',');
                        str = str + format.StrHexToAsc(dics[0])
                            + "=" + lang.GetLanguage("Week1") + ":DT" + dics[1] + " " 
                            + lang.GetLanguage("Week2") + ":DT" + dics[2] + " "
                            + lang.GetLanguage("Week3") + ":DT" + dics[3] + " "
                            + lang.GetLanguage("Week4") + ":DT" + dics[4] + " "
                            + lang.GetLanguage("Week5") + ":DT" + dics[5] + " "
                            + lang.GetLanguage("Week6") + ":DT" + dics[6] + " "
                            + lang.GetLanguage("Week7") + ":DT" + dics[7];
                        if (i != strsAwake.Length - 1)
                            str += "\r";
                    }
                    break;
                case 600014:
                case 600015:
                    // Season profiles: each item holds a hex name, a date whose month and day
                    // bytes sit at characters 4-7, and a hex-encoded week-profile name. Example:
                    // date "FFFF0315…" shows "21/03".
                    strsAwake = data.Split('&');
                    for (int i = 0; i < strsAwake.Length; i++)
                    {
                        string[] dics = strsAwake[i].Split(',');
                        string month = Convert.ToInt32(dics[1].Substring(4, 2), 16).ToString().PadLeft(2, '0');
                        string day = Convert.ToInt32(dics[1].Substring(6, 2), 16).ToString().PadLeft(2, '0');
                        str = str + format.StrHexToAsc(dics[0])
                            + ":" + lang.GetLanguage("BeginTime") + "=" + day + "/" + month + " "
                            + format.StrHexToAsc(dics[2]);
                        if (i != strsAwake.Length - 1)
                            str += "\r";
                    }
                    break;
                case 200001://DATIM
                case 200003://DMTIM
                case 200005://BLTIM
                case 200007://TD1TM
                case 200009://TD2TM
                case 200011://RSTM2
                case 200013://RSTM3
                case 200015://RSTM4
                case 200017://LPTM
                case 200019://LTTM
                case 200021://ERFDY
                case 200023://AFDST
                case 200025://ERLDY
                case 200027://PFADY
                case 200029://TOADY
                case 200031://TNADY
                case 200033://LVDDY
                case 200035://FTPDY
                case 200037://LFTP
                case 200039://SFTP
                case 600020:
                    // Plain date, shown as "dd/MM/yyyy" with a time when present, without the
                    // weekday name.
                    str = FormatDateTime(data, true, false);
                    break;
                case 500034://Religious datetime
                    // Same date layout, but followed by the localised weekday name.
                    str = FormatDateTime(data, true, true);
                    break;
                case 500035:
                case 500036:
                    // Raw hex, because these ids skip decoding. The first two bytes are dropped,
                    // and the remaining date is shown field by field with the "not specified" and
                    // "last day" wording.
                    data = data.Substring(4, data.Length - 4);
                    str = FormatDateTime(data, false, false);
                    break;
                case 600026:
                    // Holiday list: each '&' item is index, date hex, day-table hex. Fixed
                    // holidays, marked by year 0xFFFF, and dated special holidays are collected
                    // into two separate localised lists.
                    data = data.Replace("@", "");
                    strHoliDays = data.Split('&');
                    strFHoliDays = lang.GetLanguage("FixHoliday") + ":";
                    strSHolidays = lang.GetLanguage("SpeHoliday") + ":";
                    FHolidaysCount = 0;
                    SHolidaysCount = 0;
                    for (int i = 0; i < strHoliDays.Length; i++)
                    {
                        string[] tmpDay = strHoliDays[i].Split(',');
                        string month = Convert.ToByte(tmpDay[1].Substring(4, 2), 16).ToString().PadLeft(2, '0');
                        string day = Convert.ToByte(tmpDay[1].Substring(6, 2), 16).ToString().PadLeft(2, '0');
                        string busDayTable = "DT" + Convert.ToByte(tmpDay[2], 16).ToString();
                        int year = Convert.ToUInt16(tmpDay[1].Substring(0, 4), 16);
                        // Example: "FFFF0C19FF" is a fixed holiday shown as "25/12", while
                        // "07E40C19FF" is a special holiday shown as "25/12/2020".
                        if (year == 0xFFFF)
                        {
                            strFHoliDays += (day + "/" + month + " " + busDayTable + " ");
                            FHolidaysCount++;
                            // A line break is added after every fifth entry in each list, keeping
                            // long lists readable.
                            if ((FHolidaysCount % 5) == 0)
                                strFHoliDays += "\r";
                        }
                        else
                        {
                            strSHolidays += (day + "/" + month + "/" + year.ToString() + " " + busDayTable + " ");
                            SHolidaysCount++;
                            if ((SHolidaysCount % 5) == 0)
                                strSHolidays += "\r";
                        }
                    }
                    str = strFHoliDays + "\r" + strSHolidays;
                    break;
                default:
                    // Returning data unchanged tells GetDetailDataWithScalerAndUnit that no
                    // special layout applies.
                    str = data;
                    break;
            }

            return str;
        }

        /// <summary>
        /// Produces the final display text for one read value. The '@' markers are removed, the
        /// value is decoded unless the id is exempt, and any special layout is tried; only when
        /// that leaves the text unchanged is the number scaled by 10^scaler and given a unit.
        /// </summary>
        public string GetDetailDataWithScalerAndUnit(int id, string data, int scaler, string unit)
        {
            data = data.Replace("@", "");
            string dataExplain = data;
            if (!NoNeedExplainData(id))
                dataExplain = GetDetailData_DLMS(data);
            string strSpecialData = GetSpecialFormatWithLang_DLMS(id, dataExplain);
            // A special layout that changed the text is final, so no scaling or unit is applied to
            // it.
            if (strSpecialData != dataExplain)
                return strSpecialData;
            if (scaler != 0)
            {
                 // Scaling reads the text as a whole number. Example: "1234" with scaler -2
                 // becomes 12.34, and with scaler 1 it becomes 12340.
                 dataExplain = ((Convert.ToInt64(strSpecialData) * Math.Pow(10, scaler))).ToString();
            }
            if (unit != "")
            {
                // Power and energy units are shown in kilo form. Example: 12340 with unit "Wh"
                // becomes "12.34 kWh". Other units, such as "V", are appended unchanged after a
                // space.
                switch (unit.Trim())
                {
                    case "w":
                    case "VA":
                    case "var":
                    case "Wh":
                    case "VAh":
                    case "varh":
                    case "W":
                        dataExplain = (Convert.ToDecimal(dataExplain) / 1000.000m).ToString();
                        unit = "k" + unit.Trim();
                        break;
                }
                dataExplain = dataExplain + " " + unit.Trim();
            }
            return dataExplain;
        }

        /// <summary>
        /// Lists the ids whose special layout parses the raw hex itself; such an id must be added
        /// here whenever its layout case expects raw input.
        /// </summary>
        private bool NoNeedExplainData(int id)
        {
            bool boolNotNeed = false;
            switch (id)
            {
                case 500035:
                case 500036:
                case 510000:
                case 510011:
                case 600010:
                case 600011:
                    boolNotNeed = true;
                    break;
            }

            return boolNotNeed;
        }
        /// <summary>
        /// Builds a tagged DLMS hex value from display input. Example: type 18 with "1000" gives
        /// "1203E8", and type 5 with "-1" gives "05FFFFFFFF". Numeric input is decimal text.
        /// </summary>
        public string PackDlmsFormatData(string data, int dkind)
        {
            string strData = "";
            string[] strTmp;
            switch (dkind)
            {
                case 5:
                    //32位有符号
                    strData = "05" + Convert.ToInt32(data).ToString("X8");
                    break;
                case 22:
                    //8位无符号
                    strData = "16" + Convert.ToUInt32(data).ToString("X2");
                    break;
                case 6:
                    //32位无符号
                    strData = "06" + Convert.ToUInt32(data).ToString("X8");
                    break;
                case 20:
                    //64位有符号
                    strData = "14" + Convert.ToInt64(data).ToString("X16");
                    break;
                case 21:
                    //64位无符号
                    strData = "15" + Convert.ToUInt64(data).ToString("X16");
                    break;
                case 9:
                    //OctetString
                    strData = "09" + (data.Length/2).ToString("X2") + data;
                    break;
                case 10:
                    //String
                    strData = "0A" + data.Length.ToString("X2") + AscToStrHex(data);
                    break;
                case 15:
                    //8位有符号
                    strData = "0F" + Convert.ToSByte(data).ToString("X2");
                    break;
                case 17:
                    //8位无符号
                    strData = dkind.ToString("X2") + Convert.ToUInt16(data).ToString("X2");
                    break;
                case 18:
                    //16位无符号
                    strData = "12" + Convert.ToUInt32(data).ToString("X4");
                    break;
                case 25:
                    // For these types, data must already be the hex body; only the tag is
                    // prefixed.
                    strData = "19" + data;
                    break;
                case 26:
                    strData = "1A" + data;
                    break;
                case 16:
                    strData = "10" + data;
                    break;
                case 1:
                    // Array: the elements are given already encoded and separated by "&". The
                    // count byte is the number of elements (0100 for an empty text).
                    strTmp=data.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < strTmp.Length; i++)
                    {
                        strData += strTmp[i];
                    }
                    strData = "01" + strTmp.Length.ToString("X2") + strData;
                    break;
                default:
                    // Unknown types pass data through unchanged, so the caller must supply a
                    // complete encoding.
                    strData = data;
                    break;
            }

            return strData;
        }
        /// <summary>
        /// Formats a hex date(-time) in which year is 2 bytes, then month, day and weekday, then
        /// optionally hour, minute and second. Empty input returns "". The special form gives one
        /// line, for example "07E4031505" gives "21/03/2020"; the other form gives one localised
        /// line per field.
        /// </summary>
        public string FormatDateTime(string datetime, bool special, bool displayWeek)
        {
            string strDate = "";

            string strTmp = "";

            strTmp = datetime;
            if (datetime == "")
                return "";

            if (special)
            {
                //year
                int year = Convert.ToInt32(strTmp.Substring(0, 4), 16);
                int month = Convert.ToInt32(strTmp.Substring(4, 2), 16);
                int day = Convert.ToInt32(strTmp.Substring(6, 2), 16);
                int week = Convert.ToInt32(strTmp.Substring(8, 2), 16);
                strDate = day.ToString().PadLeft(2, '0') + "/" + month.ToString().PadLeft(2, '0') + "/" + year.ToString().PadLeft(4, '0');
                // The weekday number is looked up as a "Week<n>" language key.
                if (displayWeek)
                    strDate += (" " + lang.GetLanguage("Week" + week.ToString() + " "));
            }
            else
            {
                // The year test is an exact, case-sensitive match on "FFFF".
                if (datetime.Substring(0, 4) == "FFFF")
                    strDate += (lang.GetLanguage("Year") + ":" + lang.GetLanguage("NotSpecified") + "\r");
                else
                    strDate += (lang.GetLanguage("Year") + ":" + Convert.ToInt32(datetime.Substring(0, 4), 16).ToString() + "\r");

                switch ((Convert.ToInt16(datetime.Substring(4, 2), 16)))
                {
                    case 255:
                        strDate += (lang.GetLanguage("Month") + ":" + lang.GetLanguage("NotSpecified") + "\r");
                        break;
                    default:
                        strDate += (lang.GetLanguage("Month") + ":" + Convert.ToInt16(datetime.Substring(4, 2), 16).ToString() + "\r");
                        break;
                }
                // Day 0xFF means not specified, 0xFE the last day of the month, and 0xFD the
                // second-to-last day.
                switch (Convert.ToInt16(datetime.Substring(6, 2), 16))
                {
                    case 255:
                        strDate += (lang.GetLanguage("Day") + ":" + lang.GetLanguage("NotSpecified") + "\r");
                        break;
                    case 253:
                        strDate += (lang.GetLanguage("Day") + ":" + lang.GetLanguage("Last2Day") + "\r");
                        break;
                    case 254:
                        strDate += (lang.GetLanguage("Day") + ":" + lang.GetLanguage("LastDay") + "\r");
                        break;
                    default:
                        strDate += (lang.GetLanguage("Day") + ":" + Convert.ToInt16(datetime.Substring(6, 2), 16).ToString() + "\r");
                        break;
                }
                
                // Weekday 0xFF means not specified; other values use the "Week<n>" language key.
                switch (Convert.ToInt16(datetime.Substring(8, 2), 16))
                {
                    case 255:
                        strDate += (lang.GetLanguage("Week") + ":" + lang.GetLanguage("NotSpecified"));
                        break;
                    default:
                        strDate += (lang.GetLanguage("Week") + ":" + lang.GetLanguage("Week" + Convert.ToInt16(datetime.Substring(8, 2), 16).ToString()));
                        break;
                }
            }
            // The time is added only when at least 18 hex characters are present, so a
            // 10-character date-only value gets no time.
            if (datetime.Length >= 18)
            {
                int hour = Convert.ToInt32(datetime.Substring(10, 2), 16);
                int minu = Convert.ToInt32(datetime.Substring(12, 2), 16);
                int second = Convert.ToInt32(datetime.Substring(14, 2), 16);

                // A not-specified field (0xFF) is shown as 00, so the output always has two digits
                // per field.
                if (hour == 255) hour = 0;
                if (minu == 255) minu = 0;
                if (second == 255) second = 0;
                
                if (special)
                {
                    strDate += (" " + hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0'));
                }
                else
                {
                    strDate += ("\r" + hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0'));
                }
            }

            return strDate;

        }

        /// <summary>
        /// Maps a numeric unit code to its symbol. Codes without a case here, for example 0, 56 or
        /// 58, return an empty string.
        /// </summary>
        public string GetDlmsUnit(byte value)
        {
            string strUnit = "";

            switch (value)
            {
                case 1:
                    strUnit = "a";
                    break;
                case 2:
                    strUnit = "mo";
                    break;
                case 3:
                    strUnit = "wk";
                    break;
                case 4:
                    strUnit = "d";
                    break;
                case 5:
                    strUnit = "h";
                    break;
                case 6:
                    strUnit = "min.";
                    break;
                case 7:
                    strUnit = "s";
                    break;
                case 8:
                    strUnit = "°";
                    break;
                case 9:
                    strUnit = "°C";
                    break;
                case 10:
                    strUnit = "currency";
                    break;
                case 11:
                    strUnit = "m";
                    break;
                case 12:
                    strUnit = "m/s";
                    break;
                case 13:
                case 14:
                    strUnit = "m3";
                    break;
                case 15:
                case 16:
                    strUnit = "m3/h";
                    break;
                case 17:
                case 18:
                    strUnit = "m3/d";
                    break;
                case 19:
                    strUnit = "I";
                    break;
                case 20:
                    strUnit = "kg";
                    break;
                case 21:
                    strUnit = "N";
                    break;
                case 22:
                    strUnit = "Nm";
                    break;
                case 23:
                    strUnit = "Pa";
                    break;
                case 24:
                    strUnit = "bar";
                    break;
                case 25:
                    strUnit = "J";
                    break;
                case 26:
                    strUnit = "J/h";
                    break;
                case 27:
                    strUnit = "W";
                    break;
                case 28:
                    strUnit = "VA";
                    break;
                case 29:
                    strUnit = "var";
                    break;
                case 30:
                    strUnit = "Wh";
                    break;
                case 31:
                    strUnit = "VAh";
                    break;
                case 32:
                    strUnit = "varh";
                    break;
                case 33:
                    strUnit = "A";
                    break;
                case 34:
                    strUnit = "C";
                    break;
                case 35:
                    strUnit = "V";
                    break;
                case 36:
                    strUnit = "V/M";
                    break;
                case 37:
                    strUnit = "F";
                    break;
                case 38:
                    strUnit = "Ω";
                    break;
                case 39:
                    strUnit = "Ωm2/m";
                    break;
                case 40:
                    strUnit = "Wb";
                    break;
                case 41:
                    strUnit = "T";
                    break;
                case 42:
                    strUnit = "A/m";
                    break;
                case 43:
                    strUnit = "H";
                    break;
                case 44:
                    strUnit = "Hz";
                    break;
                case 45:
                    strUnit = "1/(Wh)";
                    break;
                case 46:
                    strUnit = "1/(varh)";
                    break;
                case 47:
                    strUnit = "1/(VAh)";
                    break;
                case 48:
                    strUnit = "V2h";
                    break;
                case 49:
                    strUnit = "A2h";
                    break;
                case 50:
                    strUnit = "kg/s";
                    break;
                case 51:
                    strUnit = "S, mho";
                    break;
                case 52:
                    strUnit = "K";
                    break;
                case 53:
                    strUnit = "1/(V2h)";
                    break;
                case 54:
                    strUnit = "1/(A2h)";
                    break;
                case 55:
                    strUnit = "1/m3";
                    break;
                case 57:
                    strUnit = "Ah";
                    break;
                case 60:
                    strUnit = "Wh/m3";
                    break;
                case 61:
                    strUnit = "J/m3";
                    break;
                case 62:
                    strUnit = "Mol %";
                    break;
                case 63:
                    strUnit = "g/m3";
                    break;
                case 64:
                    strUnit = "Pa s";
                    break;
                case 65:
                    strUnit = "J/kg";
                    break;
                case 70:
                    strUnit = "dBm";
                    break;
            }

            return strUnit;
        }

        /// <summary>
        /// 获取单字符数据的长度
        /// </summary>
        private int GetSimpleDataLen_DLMS(string tag)
        {
            // Returns how many hex characters a simple tagged value occupies, tag byte included,
            // so the structure parser can cut values apart. Example: "12…" gives (2+1)*2 = 6, and
            // "0904…" gives (4+1+1)*2 = 12.
            int len = 0;
            switch (Convert.ToInt16(tag.Substring(0, 2), 16))
            {
                case 9:
                case 10:
                    // For octet strings and strings the second byte is the length, and that length
                    // byte itself is counted.
                    int strlen = Convert.ToInt16(tag.Substring(2, 2), 16);
                    len = strlen + 1;
                    break;
                case 0x03:
                case 0x04:
                case 0x0F:
                case 0x11:
                case 0x16:
                    len = 1;
                    break;
                case 0x05:
                case 0x06:
                case 0x17:
                case 0x18:
                    len = 4;
                    break;
                case 0x10:
                case 0x12:
                    len = 2;
                    break;
                case 0x14:
                case 0x15:
                    len = 8;
                    break;
                case 25:
                    len = 12;
                    break;
                case 26:
                    len = 5;
                    break;
                case 27:
                    len = 4;
                    break;
                // Tags not listed contribute only their own tag byte, that is 2 characters.
                default:

                    break;
            }
            return (len + 1) * 2;
        }
        /// <summary>
        /// 解析DLMS格式数据
        /// </summary>
        /// <param name="data"></param>
        public string GetDetailData_DLMS(string data)
        {
            // Decodes one tagged DLMS value given as hex text. Inputs shorter than 4 characters
            // return "", and unknown tags return the hex in brackets.
            string str = "";
            string strData = "";
            if (data.Length < 4)
                return str;
            int tag = Convert.ToInt32(data.Substring(0, 2), 16);//数据解释类型
            int year, month, day, week, hour, minu, second, strlen;
            switch (tag)
            {
                case 0x03://枚举类型
                    // Enumerations are returned as raw hex, for example "0301" gives "01", not
                    // "1".
                    strData = data.Substring(2, data.Length - 2);
                    str = strData;
                    break;
                case 0x0F://8位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToSByte(strData, 16).ToString();
                    break;
                case 0x05://32位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt32(strData, 16).ToString();
                    break;
                case 0x10://16位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt16(strData, 16).ToString();
                    break;
                case 0x06://32位无符号整数
                // These unsigned tags share one conversion, which takes every remaining character
                // as the value's hex digits.
                case 0x11://8位无符号整数
                case 0x12://16位无符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToUInt32(strData, 16).ToString();
                    break;
                case 0x15://64位无符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToUInt64(strData, 16).ToString();
                    break;
                case 0x14://64位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt64(strData, 16).ToString();
                    break;
                case 0x09://OctetString
                case 0x0A://String
                    // Strings are returned as their hex content with the length byte removed;
                    // StrHexToAsc converts them later where needed. A zero length yields "".
                    if (data.Length <= 4 || data.Substring(2, 2) == "00")
                        str = "";
                    else
                    {
                        strData = data.Substring(4, data.Length - 4);
                        str = strData;
                    }
                    break;
                case 0x16://8位无符号整数
                    // Only the byte right after the tag is read; any further characters are
                    // ignored.
                    strData = data.Substring(2, 2);
                    str = Convert.ToByte(strData, 16).ToString();
                    break;
                // 0x17: 4-byte float read from the hex in string order. BitConverter uses machine
                // byte order, so the big-endian bytes are reversed on little-endian machines.
                case 0x17:
                    byte[] value = new byte[4];
                    // Example: "1741200000" holds 0x41200000, which decodes to 10.
                    data = data.Substring(2, data.Length - 2);
                    for (int i = 0; i < 4; i++)
                    {
                        value[i] = Convert.ToByte(data.Substring(i * 2, 2), 16);
                    }
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(value);
                    double float_value = BitConverter.ToSingle(value, 0);
                    str = float_value.ToString();
                    break;
                case 0x19://时间类型
                    // Of the date-time bytes, only year, month, day, hour, minute and second are
                    // shown; the weekday is read but not displayed, and later bytes are ignored.
                    strData = data.Substring(2, data.Length - 2);
                    year = Convert.ToInt32(strData.Substring(0, 4), 16);
                    month = Convert.ToInt32(strData.Substring(4, 2), 16);
                    day = Convert.ToInt32(strData.Substring(6, 2), 16);
                    week = Convert.ToInt32(strData.Substring(8, 2), 16);
                    str = day.ToString().PadLeft(2, '0') + "/" + month.ToString().PadLeft(2, '0') + "/" + year.ToString().PadLeft(4, '0');
                    hour = Convert.ToInt32(strData.Substring(10, 2), 16);
                    minu = Convert.ToInt32(strData.Substring(12, 2), 16);
                    second = Convert.ToInt32(strData.Substring(14, 2), 16);
                    str += (" " + hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0'));
                    break;
                case 0x1A://日期类型
                    strData = data.Substring(2, data.Length - 2);
                    year = Convert.ToInt32(strData.Substring(0, 4), 16);
                    month = Convert.ToInt32(strData.Substring(4, 2), 16);
                    day = Convert.ToInt32(strData.Substring(6, 2), 16);
                    week = Convert.ToInt32(strData.Substring(8, 2), 16);
                    str = day.ToString().PadLeft(2, '0') + "/" + month.ToString().PadLeft(2, '0') + "/" + year.ToString().PadLeft(4, '0');
                    break;
                case 0x1B://时间类型
                    strData = data.Substring(2, data.Length - 2);
                    hour = Convert.ToInt32(strData.Substring(0, 2), 16);
                    minu = Convert.ToInt32(strData.Substring(2, 2), 16);
                    second = Convert.ToInt32(strData.Substring(4, 2), 16);
                    str = hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0');
                    break;
                case 0x02://单元类型
                    // Walks one or more consecutive structures. Each has a "02nn" header, where nn
                    // is the element count, followed by simple elements whose sizes come from
                    // GetSimpleDataLen_DLMS. Elements are joined with ',' and structures with '&'.
                    int start = 0;
                    int cout;
                    str = "";
                    while (start < data.Length)
                    {
                        // Example: "020212000A0600000001" has two elements, "12000A" and
                        // "0600000001", which decode to "10,1".
                        cout = Convert.ToInt16(data.Substring(2 + start, 2), 16);
                        strData = data.Substring(4 + start, data.Length - 4 - start);
                        start += 4;
                        int i = 0;
                        int tmp = 0;
                        string[] singleData=new string[cout];
                        while (i < cout)
                        {
                            string singleTag = strData.Substring(tmp, 4);
                            int singleDataLen = GetSimpleDataLen_DLMS(singleTag);
                            singleData[i]=strData.Substring(tmp, singleDataLen);
                            tmp = tmp + singleDataLen;
                            i = i + 1;
                        }
                        i = 0;
                        for (; i < singleData.Length; i++)
                        {
                            if (i != singleData.Length-1)
                                str = str + GetDetailData_DLMS(singleData[i]) + ",";
                            else
                                str += GetDetailData_DLMS(singleData[i]);
                        }
                        str += "&";
                        // start moves past the header and all the elements, landing on the next
                        // structure's tag.
                        start = start + tmp;
                    }
                    // Drops the trailing '&' added after the last structure.
                    str = str.Substring(0, str.Length - 1);
                    break;
                case 0x01://数据数组类型
                    // The array count only decides whether there is anything to decode: zero
                    // returns "". The rest of the text is then decoded in one call, and it is the
                    // structure loop that walks each element.
                    strlen = Convert.ToInt16(data.Substring(2, 2), 16);
                    if (strlen == 0)
                        return str;
                    int length = 0;
                    // A count byte above 128 means its low bits give how many following bytes hold
                    // the real count. Those bytes are skipped before decoding the elements.
                    if (strlen > 128)
                    {
                        length = strlen - 128;
                        strlen = Convert.ToInt16(data.Substring(4, length * 2), 16);
                    }
                    strData = data.Substring(4 + length * 2, data.Length - 4 - length * 2);
                    str = GetDetailData_DLMS(strData);
                    break;
                default:
                    str = "[" + data + "]";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Same decoding as GetDetailData_DLMS, except for the structure case, which lays out
        /// demand-style records differently.
        /// </summary>
        public string GetDetailData_DLMS_MD(string data)
        {
            string str = "";
            string strData = "";
            if (data.Length < 4)
                return str;
            int tag = Convert.ToInt32(data.Substring(0, 2), 16);//数据解释类型
            int year, month, day, week, hour, minu, second, strlen;
            switch (tag)
            {
                case 0x03://枚举类型
                    strData = data.Substring(2, data.Length - 2);
                    str = strData;
                    break;
                case 0x0F://8位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToSByte(strData, 16).ToString();
                    break;
                case 0x05://32位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt32(strData, 16).ToString();
                    break;
                case 0x10://16位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt16(strData, 16).ToString();
                    break;
                case 0x06://32位无符号整数
                case 0x11://8位无符号整数
                case 0x12://16位无符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToUInt32(strData, 16).ToString();
                    break;
                case 0x15://64位无符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToUInt64(strData, 16).ToString();
                    break;
                case 0x14://64位带符号整数
                    strData = data.Substring(2, data.Length - 2);
                    str = Convert.ToInt64(strData, 16).ToString();
                    break;
                case 0x09://OctetString
                case 0x0A://String
                    if (data.Length <= 4 || data.Substring(2, 2) == "00")
                        str = "";
                    else
                    {
                        strData = data.Substring(4, data.Length - 4);
                        str = strData;
                    }
                    break;
                case 0x16://8位无符号整数
                    strData = data.Substring(2, 2);
                    str = Convert.ToByte(strData, 16).ToString();
                    break;
                case 0x17:
                    byte[] value = new byte[4];
                    data = data.Substring(2, data.Length - 2);
                    for (int i = 0; i < 4; i++)
                    {
                        value[i] = Convert.ToByte(data.Substring(i * 2, 2), 16);
                    }
                    if (BitConverter.IsLittleEndian)
                        Array.Reverse(value);
                    double float_value = BitConverter.ToSingle(value, 0);
                    str = float_value.ToString();
                    break;
                case 0x19://时间类型
                    strData = data.Substring(2, data.Length - 2);
                    year = Convert.ToInt32(strData.Substring(0, 4), 16);
                    month = Convert.ToInt32(strData.Substring(4, 2), 16);
                    day = Convert.ToInt32(strData.Substring(6, 2), 16);
                    week = Convert.ToInt32(strData.Substring(8, 2), 16);
                    str = day.ToString().PadLeft(2, '0') + "/" + month.ToString().PadLeft(2, '0') + "/" + year.ToString().PadLeft(4, '0');
                    hour = Convert.ToInt32(strData.Substring(10, 2), 16);
                    minu = Convert.ToInt32(strData.Substring(12, 2), 16);
                    second = Convert.ToInt32(strData.Substring(14, 2), 16);
                    str += (" " + hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0'));
                    break;
                case 0x1A://日期类型
                    strData = data.Substring(2, data.Length - 2);
                    year = Convert.ToInt32(strData.Substring(0, 4), 16);
                    month = Convert.ToInt32(strData.Substring(4, 2), 16);
                    day = Convert.ToInt32(strData.Substring(6, 2), 16);
                    week = Convert.ToInt32(strData.Substring(8, 2), 16);
                    str = day.ToString().PadLeft(2, '0') + "/" + month.ToString().PadLeft(2, '0') + "/" + year.ToString().PadLeft(4, '0');
                    break;
                case 0x1B://时间类型
                    strData = data.Substring(2, data.Length - 2);
                    hour = Convert.ToInt32(strData.Substring(0, 2), 16);
                    minu = Convert.ToInt32(strData.Substring(2, 2), 16);
                    second = Convert.ToInt32(strData.Substring(4, 2), 16);
                    str = hour.ToString().PadLeft(2, '0') + ":" + minu.ToString().PadLeft(2, '0') + ":" + second.ToString().PadLeft(2, '0');
                    break;
                case 0x02://单元类型
                    int start = 0;
                    int cout;
                    str = "";
                    while (start < data.Length)
                    {
                        cout = Convert.ToInt16(data.Substring(2 + start, 2), 16);
                        strData = data.Substring(4 + start, data.Length - 4 - start);
                        start += 4;
                        int i = 0;
                        int tmp = 0;
                        string[] singleData = new string[cout];
                        while (i < cout)
                        {
                            string singleTag = strData.Substring(tmp, 4);
                            int singleDataLen = GetSimpleDataLen_DLMS(singleTag);
                            singleData[i] = strData.Substring(tmp, singleDataLen);
                            tmp = tmp + singleDataLen;
                            i = i + 1;
                        }
                        i = 0;
                        for (; i < singleData.Length; i++)
                        {
                            // Each element is decoded with GetDetailData_DLMS. A value containing
                            // '/', meaning a date, is followed by ',' and any other value by '&',
                            // so a value then its timestamp read as "123&01/02/2020 10:00:00,".
                            string tmpData = GetDetailData_DLMS(singleData[i]);
                            if (tmpData.Contains("/"))
                                str = str + tmpData + ",";
                            else
                                str = str + tmpData + "&";
                        }
                        start = start + tmp;
                    }
                    // Removes the last separator. Structures get no separator of their own, so
                    // records are split only by the element-level ',' and '&'.
                    str = str.Substring(0, str.Length - 1);
                    break;
                case 0x01://数据数组类型
                    strlen = Convert.ToInt16(data.Substring(2, 2), 16);
                    if (strlen == 0)
                        return str;
                    int length = 0;
                    if (strlen > 128)
                    {
                        length = strlen - 128;
                        strlen = Convert.ToInt16(data.Substring(4, length * 2), 16);
                    }
                    strData = data.Substring(4 + length * 2, data.Length - 4 - length * 2);
                    // Array contents are decoded with GetDetailData_DLMS, so structures inside an
                    // array use the comma/ampersand layout of that method, not the one above.
                    str = GetDetailData_DLMS(strData);
                    break;
                default:
                    str = "[" + data + "]";
                    break;
            }
            return str;
        }

        /// <summary>
        /// Example: "0100010800FF" gives "1.0.1.8.0.255". A trailing odd character is ignored.
        /// </summary>
        public string StringToOBIS(string s)
        {
            string strOBIS = string.Empty;
            for (int i = 0; i < s.Length / 2; i++)
            {
                string value = Convert.ToByte(s.Substring(i * 2, 2), 16).ToString();
                strOBIS += (value + ".");
            }
            return strOBIS.Substring(0, strOBIS.Length - 1);
        }
        /// <summary>
        /// The reverse of StringToOBIS. Example: "1.0.1.8.0.255" gives "0100010800FF". Each part
        /// must fit in a byte.
        /// </summary>
        public string OBISToString(string s)
        {
            string strOBIS = string.Empty;
            string[] tmp = s.Split('.');
            for (int i = 0; i < tmp.Length; i++)
            {
                strOBIS += Convert.ToByte(tmp[i]).ToString("X2");
            }
            return strOBIS;
        }
        /// <summary>
        /// Each character becomes its code in at least two uppercase hex digits. Example: "AB"
        /// gives "4142".
        /// </summary>
        public string AscToStrHex(string s)
        {
            string strASCII = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = char.Parse(s[i].ToString());
                strASCII += ((int)ch).ToString("X2");
            }
            return strASCII;
        }
        /// <summary>
        /// Spaces are removed, then each hex pair becomes one character. Example: "41 42" gives
        /// "AB".
        /// </summary>
        public string StrHexToAsc(string hexString)
        {
            string strASCII = string.Empty;
            hexString = hexString.Replace(" ", "");
            if ((hexString.Length % 2) != 0)
                hexString += " "; //空格

            byte[] hexArray = new byte[hexString.Length / 2];
            for (int i = 0; i < hexArray.Length; i++)
                strASCII += Convert.ToChar(Convert.ToByte(hexString.Substring(i * 2, 2), 16));

            return strASCII;
        }
        /// <summary>
        /// A Persian date counts as valid when ConvertPersianToGregorian accepts it, which requires
        /// converting it to Gregorian and back to give the same text.
        /// </summary>
        public bool CheckIranDateIsValid(string dateString)
        {
            string strTmp = ConvertCalendar(dateString, 2);
            if (strTmp == "")
                return false;
            else
                return true;
        }
        /// <summary>
        /// Encodes with the given encoding and writes each byte as two lowercase hex digits.
        /// Example: "é" in UTF-8 gives "c3a9".
        /// </summary>
        public string StringToHexString(string s, Encoding encode)
        {
            byte[] b = encode.GetBytes(s);//按照指定编码将string编程比特流
            string hexString = string.Empty;
            for (int i = 0; i < b.Length; i++)
            {
                hexString += Convert.ToString(b[i], 16).PadLeft(2, '0');
            }
            return hexString;
        }
        /// <summary>
        /// The reverse of StringToHexString. A trailing odd hex character is ignored by the integer
        /// division.
        /// </summary>
        public string HexStringToString(string hs, Encoding encode)
        {
            byte[] b = new byte[hs.Length / 2];
            for (int i = 0; i < hs.Length / 2; i++)
            {
                b[i] = Convert.ToByte(hs.Substring(2 * i, 2), 16);
            }
            return encode.GetString(b);
        }
        /// <summary>
        /// Converts a Persian "dd/MM/yyyy" date to Gregorian and returns its weekday as two digits,
        /// Monday "01" to Sunday "07", because DayOfWeek's Sunday 0 is remapped.
        /// </summary>
        public string GetWeekOfEran(string dateString)
        {
            string strTmp = ConvertCalendar(dateString, 2).Replace("/", "");
            DateTime dt = new DateTime(Convert.ToInt16(strTmp.Substring(4, 4)), Convert.ToInt16(strTmp.Substring(2, 2)), Convert.ToInt16(strTmp.Substring(0, 2)));
            return dt.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
        }
        /// <summary>
        /// Same weekday numbering as GetWeekOfEran, for a Gregorian "dd/MM/yyyy" date.
        /// </summary>
        public string GetWeek(string dateString)
        { 
            string strTmp = dateString.Replace("/", "");
            DateTime dt = new DateTime(Convert.ToInt16(strTmp.Substring(4, 4)), Convert.ToInt16(strTmp.Substring(2, 2)), Convert.ToInt16(strTmp.Substring(0, 2)));
            return dt.DayOfWeek.ToString("D").PadLeft(2, '0').Replace("00", "07");
        }

        public string ConvertCalendar(string sourceDate, byte calendarKind)
        {
            string tmpDateString = "";
            // The conversion epoch: 21 March 1993 is day 1 of month 1 of Persian year 1372 in both
            // directions.
            DateTime d = new DateTime(1993, 3, 21);
            // A year whose remainder modulo 33 is in this list has 366 days; all others have 365.
            string[] LeapYearData = {"1","5","9","13","17","22","26","30" };
            int ret = 0;


            // Kind 1 converts Gregorian to Persian, and any other kind converts Persian to
            // Gregorian. ret is passed by value, so neither helper can change the caller's copy.
            if (calendarKind == 1)   // 公历-波斯日历
            {
                tmpDateString = ConvertGregorianToPersian(sourceDate, d, LeapYearData, ret);
            }
            else
            {
                tmpDateString = ConvertPersianToGregorian(sourceDate, d, LeapYearData, ret);
            }
            return tmpDateString;
        }

        string ConvertGregorianToPersian(string sourceDate, DateTime d, string[] LeapYearData, int ret)
        {
            // Counts the days from the epoch, removes whole Persian years, then whole months, and
            // reports "dd/MM/yyyy".
            DateTime dt = System.DateTime.ParseExact(sourceDate.Replace("/", ""), "ddMMyyyy", null);
            TimeSpan tsp = (dt - d);
            int firstDay = tsp.Days;
            int yearISF = 1371;
            // yearISF starts one below 1372 because each pass increments it before measuring that
            // year. When the subtraction goes negative, the year's length is added back and the
            // loop stops inside that year.
            while (firstDay >= 0)
            {
                yearISF++;
                int tmp = yearISF % 33;
                ret = 365;
                for (int i = 0; i < LeapYearData.Length; i++)
                {
                    if (LeapYearData[i].Equals(tmp.ToString()))
                        ret = 366;
                }
                firstDay -= ret;
                if (firstDay < 0)
                {
                    firstDay = firstDay + ret;
                    break;
                }
            }
            int monthISF = 0;
            // Adding one turns the zero-based day offset into a day of the month. Example:
            // 22/04/1993 is 32 days after the epoch, so 33 minus Farvardin's 31 leaves 2, giving
            // "02/02/1372".
            firstDay += 1;
            while (firstDay >= 0)
            {
                monthISF++;
                int tmp = 0;
                switch (monthISF)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                        tmp = 31;
                        break;
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        tmp = 30;
                        break;
                    case 12:
                        // The last month has 30 days in a leap year, read from the ret left by the
                        // final pass of the year loop.
                        if (ret == 366)
                            tmp = 30;
                        else
                            tmp = 29;
                        break;
                }
                firstDay -= tmp;
                // Stops at zero or below, so a day equal to the month's length stays in that month
                // instead of becoming day 0 of the next.
                if (firstDay <= 0)
                {
                    firstDay = firstDay + tmp;
                    break;
                }
            }

            return firstDay.ToString().PadLeft(2, '0') + "/" + monthISF.ToString().PadLeft(2, '0') + "/" + yearISF.ToString().PadLeft(4, '0');

        }

        /// <summary>
        /// Parses the Persian date "dd/MM/yyyy" by position: the day (chars 0-1), the month (3-4)
        /// and the year (6-9).
        /// </summary>
        string ConvertPersianToGregorian(string sourceDate, DateTime d, string[] LeapYearData, int ret) {
             // Any space in the input rejects it with "".
             if (!(sourceDate.IndexOf(" ") == -1))
                 return "";
             if (sourceDate.Length == 5)
                 sourceDate += "1372";

             int spYear = Convert.ToInt16(sourceDate.Substring(6, 4));
             int spMonth = Convert.ToInt16(sourceDate.Substring(3, 2));
             int spDay = Convert.ToInt16(sourceDate.Substring(0, 2));
             int days = 0;
             ret = 0;
             // Adds the length of every Persian year from 1372 up to the year before the target.
             while (spYear > 1372)
             {
                 spYear--;
                 ret = 365;
                 int tmp = spYear % 33;
                 for (int i = 0; i < LeapYearData.Length; i++)
                 {
                     if (LeapYearData[i].Equals(tmp.ToString()))
                         ret = 366;
                 }
                 days += ret;
             }

             // Adds full months: months 1-6 have 31 days and later months 30.
             while (spMonth > 1)
             {
                 spMonth--;
                 if ((spMonth >= 1) && (spMonth <= 6))
                     days = days + 31;
                 else
                     days = days + 30;

             }
             // Example: "02/02/1372" gives 31 + 1 = 32 days, which is 22/04/1993.
             days = days + spDay - 1;
             DateTime dt = d.AddDays(days);
             string tmpDateString = dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().PadLeft(4, '0');
             // Round-trip check: the result must convert back to exactly the input text. An
             // impossible day such as "31/07/1372" comes back as "01/08/1372" and is rejected.
             // Input must also be zero-padded for the texts to match.
             string str = ConvertCalendar(tmpDateString, 1);
             if (sourceDate != str)
                 return "";
             return tmpDateString;
        }
 

        /// <summary>
        /// Returns the middle three parts of a dotted OBIS when the text is at least six characters
        /// long. Example: "1.0.1.8.0.255" gives "1.8.0"; shorter text returns "".
        /// </summary>
        public static string getObis(string s)
        {
            string strOBIS = string.Empty;
            string[] tmp = s.Split('.');
            if (s.Length >=6 )
            {
                strOBIS = tmp[2] + "." + tmp[3] + "." + tmp[4];
            }
            return strOBIS;
        }
    }
}
