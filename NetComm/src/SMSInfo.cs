/*
 * Holds one message for PDUSMS: encoding reads SrcTel, EndTel, Message and CodeType and fills
 * nLength and MessageResult, while decoding reads MessageResult and fills EndTel, RcvTime, Message
 * and CodeType.
 */
using System;

namespace NetComm
{
    public class SMSInfo
    {
        public string EndTel = "";
        public string SrcTel = "";
        public string Message = "";
        public EncodingType CodeType = EncodingType.SevenBit;
        /// <summary>
        /// PDU编码长度
        /// </summary>
        public int nLength = 0;
        /// <summary>
        /// PDU编码信息
        /// </summary>
        public string MessageResult = "";

        /// <summary>
        /// 短信收信时间
        /// </summary>
        public DateTime RcvTime = DateTime.Now;
    }
}
