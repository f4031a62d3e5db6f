namespace PRIRALIO.vo
{
    /// <summary>
    /// One COSEM object of a profile or an event list: its class, OBIS code, scaler and unit.
    /// </summary>
    public class DlmsVo
    {
        public string _classId = "";
        public string _obis = "";
        public string _scalar = "";
        public string _unit = "";
        public string _text = "";

        public DlmsVo()
        {
        }

        public DlmsVo(string classId, string obis, string text)
        {
            _classId = classId;
            _obis = obis;
            _text = text;
        }

        /// <summary>
        /// Class id and OBIS code as hex, to which the attribute or method is appended.
        /// </summary>
        public string getOBIS()
        {
            return _classId + new FormatData().OBISToString(_obis);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
