using System;
using System.Data;

namespace Database
{
    /// <summary>
    /// The configuration database the program uses, and its lookups of a meter type's protocol
    /// and of the command tables of a protocol.
    /// </summary>
    public static class DatabaseFunc
    {
        /// <summary>
        /// A DatabaseTool.DatabaseKind value: the SQL of the program is written for Access.
        /// </summary>
        public static int Kind = (int)DatabaseTool.DatabaseKind.Access;

        /// <summary>
        /// MeterProtocol of the meter type in View_MeterProtocol (1 IEC 62056-21, 3 DLMS,
        /// 5 SPODES); 0 when the type is not listed.
        /// </summary>
        public static int GetProtocolNoByMeterType(string meterKind)
        {
            DataTable dt = new DatabaseTool(Kind).GetTable(string.Format("Select MeterProtocol From View_MeterProtocol Where MeterType='{0}'", (meterKind ?? "").Replace("'", "''")));
            if (dt == null || dt.Rows.Count == 0)
                return 0;
            return Convert.ToInt32(dt.Rows[0]["MeterProtocol"]);
        }

        /// <summary>
        /// Prefix of the language keys of a protocol's commands, to which the CmdID is appended.
        /// </summary>
        public static string GetCmdHeadNameByProtocol(int protocol)
        {
            switch (protocol)
            {
                case 1: return "IECLCmd";
                case 5: return "SpodesCmd";
                default: return "DlmsCmd";
            }
        }

        /// <summary>
        /// The command table of a protocol.
        /// </summary>
        public static string GetTableNameByProtocol(int protocol)
        {
            return protocol == 1 ? "Command_IEC_L" : "Command_DLMS";
        }

        /// <summary>
        /// The view of a protocol's command table that carries the MeterType of each command.
        /// </summary>
        public static string GetViewTableNameByProtocol(int protocol)
        {
            return "View_Meter" + GetTableNameByProtocol(protocol);
        }
    }
}
