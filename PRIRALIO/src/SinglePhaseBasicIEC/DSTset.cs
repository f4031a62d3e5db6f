/*
 * Pairs a Chinese display name with a number held as a string; both are set once in the
 * constructor and are read-only afterwards.
 */
namespace PRIRALIO.SinglePhaseBasicIEC
{
    /// <summary>
    /// 夏令时设置数据
    /// </summary>
    internal class DSTset
    {
        public DSTset(string chineseName,string strNum)
        {
            this.ChineseName = chineseName;
            this.Num = strNum;
        }

        public string ChineseName { get; private set; }

        public string Num { get; private set; }

    }
}
