/*
 * Shows the same dialog as SetCom17 with a longer key table, including network and password keys.
 */
namespace PRIRALIO
{
    /// <summary>
    /// Communication settings of a DLMS (Protocol 3) or SPODES (Protocol 5) meter, kept in sys.cfg.
    /// </summary>
    public class SetComSPODE : SetCom17
    {
        /// <summary>
        /// Shared by all instances and read while the key table is built, so it must be set before
        /// construction: 5 gives PriAddr a default of 32, any other value 17.
        /// </summary>
        public static int Protocol = 3;

        public SetComSPODE()
            : base(new string[,] {
                { "COM", "COM", "COM1" }, { "COM", "BaudRate", "9600" }, { "COM", "SleeppingTime", "200" },
                { "COM", "WaittingTime", "1500" }, { "COM", "RS485", "False" }, { "Config", "LoopNums", "1" },
                { "Config", "MeterNo", "" }, { "Config", "PriAddr", Protocol == 5 ? "32" : "17" },
                { "Config", "MeterAddr", "" }, { "Config", "Password", "" }, { "Config", "PasswordAK", "0000000000000000" },
                { "Config", "TCPIP", "False" }, { "Config", "AMIServerIP", "127.0.0.1" }, { "Config", "AMIPort", "0" },
                { "Config", "TerminalCode", "0" } })
        {
        }
    }
}
