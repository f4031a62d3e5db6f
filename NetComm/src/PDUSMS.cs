/*
 * Converts SMS data between an SMSInfo object and a hexadecimal PDU string, in both directions.
 * ConvertToPDU encodes the service-centre number and the destination as semi-octet address fields.
 * It packs the text as 7-bit, 8-bit or 16-bit Unicode according to CodeType, adds the length and
 * coding fields, and writes the PDU and its octet count back into the SMSInfo. ConvertToMsg walks
 * a received PDU by character offsets worked out from the address lengths, recovers the sender,
 * timestamp and coding, and decodes the text with the matching reverse routine. The class keeps no
 * state; everything goes through the SMSInfo passed in.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace NetComm
{
    /// <summary>
    /// Helper Class For PDU Mode
    /// </summary>
    class PDUSMS
    {

        /// <summary>
        /// 将短信信息编码为PDU格式
        /// </summary>
        /// <param name="smsInfo">短信信息,结果写入MessageResult和nLength</param>
        public void ConvertToPDU(SMSInfo smsInfo)
        {
            EncodingType encodetype = smsInfo.CodeType;
            string phone = smsInfo.SrcTel;
            string purposephone = smsInfo.EndTel;
            string msg = smsInfo.Message;

            // Slot 0 receives "false" when a text is too long, and the text is then rejected
            // before any PDU is built.
            string[] total = new string[2];

            // SrcTel is encoded as the service-centre address and EndTel as the destination
            // address; a null in either throws, and so does an empty EndTel, since
            // EncodePurposePhone reads its first character.
            phone = EncodeSMSCentrolPhone(phone);
            purposephone = EncodePurposePhone(purposephone);
            string number = "";
            string strMsg = "";
            byte[] encode = null;
            if (encodetype == EncodingType.SevenBit)
            {
                // Only these three EncodingType values fill strMsg and number; each encoder leaves
                // total untouched unless the text is over its limit.
                total = Encode7bit_End(msg, ref strMsg, ref number, ref total);
            }
            if (encodetype == EncodingType.EightBit)
            {
                total = Encode8bit(msg, ref strMsg, ref number, ref total);
            }
            if (encodetype == EncodingType.Unicode)
            {
                total = EncodeUnicode(msg, ref strMsg, ref number, ref total);
            }
            if (total[0] == "false")
                throw new ArgumentException("Message text is too long for the selected encoding.");
            // The encoders give the user-data length in hex without padding, so a single digit
            // gets a leading zero: a 5-character 7-bit text yields "5", which becomes "05".
            if (number.Length == 1)
                number = "0" + number;
            // The length octet goes right before the packed data, giving user-data length followed
            // by user data.
            strMsg = number + strMsg;
            // "1100" puts two octets before the destination: 11 is the first octet of a submit PDU
            // with a relative validity period, and 00 is the message reference.
            purposephone = "1100" + purposephone;

            // Each suffix is three octets: protocol identifier 00, coding scheme (00 for 7-bit, 04
            // for 8-bit, 08 for Unicode) and a relative validity-period octet 00, which the first
            // octet 11 declares present.
            if (encodetype == EncodingType.SevenBit)
                purposephone = purposephone + "000000" + strMsg;
            if (encodetype == EncodingType.EightBit)
                purposephone = purposephone + "000400" + strMsg;
            if (encodetype == EncodingType.Unicode)
                purposephone = purposephone + "000800" + strMsg;
            // The count covers every octet from the first octet to the end of the data, leaving
            // out the service-centre field that is prefixed afterwards.
            int len = purposephone.Length / 2;
            total[0] = len.ToString();

            total[1] = phone + purposephone; //--将得到PDU格式的信息

            smsInfo.nLength = purposephone.Length / 2;
            smsInfo.MessageResult = phone + purposephone;
        }

        /// <summary>
        /// 实现7Bit方式的关键算法,最大字符数160
        /// </summary>
        /// <param name="msg">传入的字符串</param>
        /// <param name="strMsg">返回的含有PDU格式含的字符串</param>
        /// <param name="number">返回的信息长度(16进制)</param>
        /// <param name="total">结果数组</param>
        /// <returns>结果数组,如果超过160字则第一项为"false"</returns>
        private string[] Encode7bit_End(string msg, ref string strMsg, ref string number,
                                        ref string[] total)
        {
            byte[] encode = null;
            // The limit counts string characters. Each packed byte becomes two uppercase hex
            // digits, so "AB" packs to 41 21, giving "4121" with number "2".
            if (msg.Length > 160)
            {
                total[0] = "false";
                return total;
            }
            else
            {
                encode = Encode7bit(msg);
                for (int i = 0; i < encode.Length; i++)
                {
                    strMsg = strMsg + encode[i].ToString("x").PadLeft(2, '0').ToUpper();
                }
                // Base-16 Convert.ToString gives lower-case digits without padding, so 12
                // characters give "c"; ConvertToPDU pads one-digit values.
                number = Convert.ToString(msg.Length, 16);
                return total;
            }
        }

        /// <summary>
        /// 实现8bit方式的关键算法,最大字符数140
        /// </summary>
        /// <param name="msg">传入的字符串</param>
        /// <param name="strMsg">返回的含有PDU格式含的字符串</param>
        /// <param name="number">返回的信息长度(16进制)</param>
        /// <param name="total">结果数组</param>
        /// <returns>结果数组,如果超过140字则第一项为"false"</returns>
        private string[] Encode8bit(string msg, ref string strMsg, ref string number,
                                    ref string[] total)
        {

            byte[] encode = null;
            if (msg.Length > 140)
            {
                total[0] = "false";
                return total;
            }
            else
            {
                // Encoding.ASCII replaces characters outside 0–127 with '?', and each byte becomes
                // two uppercase hex digits.
                encode = System.Text.Encoding.ASCII.GetBytes(msg); //--把Ascii码转换成字节数组
                for (int i = 0; i < encode.Length; i++)
                {
                    strMsg = strMsg + (encode[i].ToString("x").PadLeft(2, '0').ToUpper());
                }
                // Unlike the other two encoders, this length is already upper-case and padded to
                // two digits.
                number = msg.Length.ToString("X").PadLeft(2, '0');
                return total;
            }


        }

        /// <summary>
        /// 实现Unicode方式的关键算法,最大字符数70
        /// </summary>
        /// <param name="msg">传入的字符串</param>
        /// <param name="strMsg">返回的含有PDU格式含的字符串</param>
        /// <param name="number">返回的信息长度(16进制)</param>
        /// <param name="total">结果数组</param>
        /// <returns>结果数组,如果超过70字则第一项为"false"</returns>
        private string[] EncodeUnicode(string msg, ref string strMsg,
                                       ref string number, ref string[] total)
        {
            byte[] encode = null;
            if (msg.Length > 70)
            {
                total[0] = "false";
                return total;
            }
            else
            {
                // Encoding.Unicode yields little-endian UTF-16, two bytes per char. The loop swaps
                // each pair to big-endian, so "A" gives 41 00, which is swapped to 00 41 and
                // written as "0041".
                encode = System.Text.Encoding.Unicode.GetBytes(msg); //--把Unicode码转换成字节数组
                for (int i = 0; i < encode.Length; i = i + 2)         //--交换每个字符的高低字节
                {
                    byte temp = encode[i];
                    encode[i] = encode[i + 1];
                    encode[i + 1] = temp;
                    string s = encode[i].ToString("x").ToUpper();
                    string f = encode[i + 1].ToString("x").ToUpper();

                    if (s.Length == 1)
                        s = "0" + s;
                    if (f.Length == 1)
                        f = "0" + f;
                    strMsg = strMsg + s + f;
                }

                // The length field is the byte count, half the number of hex digits: one character
                // gives 4 digits and a length of 2.
                number = Convert.ToString(strMsg.Length / 2, 16);
                return total;
            }
        }

        /// <summary>
        /// 8位码转7位码算法
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private byte[] Encode7bit(string s)
        {
            // Packs characters as septets, low bits first. Each char is cast to byte, which keeps
            // its low 8 bits, and then its top bit is dropped. Chars are taken from last to first,
            // so the first char's bits end up at the right end of the bit string.
            string tmp = string.Empty;
            for (int i = s.Length - 1; i >= 0; i--)//--逆序循环
            {
                tmp += Convert.ToString((byte)s[i], 2).PadLeft(8, '0').Substring(1);//将每个字符存储为2进制形式,并去掉最高位
            }
            //--将剩余的字符串 在以8倍数的位数进位
            tmp = tmp.PadLeft((int)Math.Ceiling((decimal)tmp.Length / 8) * 8, '0');

            // Trace for "AB": the bits are 1000010 then 1000001, padded to 16 as 00100001
            // 01000001, cut into 0x21 and 0x41, and reversed to 41 21. The first octet thus holds
            // all of A plus the low bit of B.
            List<byte> res = new List<byte>();

            while (tmp != string.Empty) //--以8位为单位，几到字符串全部加完
            {
                string p = tmp.Substring(0, 8);
                tmp = tmp.Substring(8);
                res.Add(Convert.ToByte(p, 2));
            }
            // Reversing puts the octet that holds the first character first.
            res.Reverse();//--得到的字节数组反转

            return res.ToArray();
        }


        /// <summary>
        /// 将SMS中心号码的字符串转换为PDU码
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        public string EncodeSMSCentrolPhone(string addr)
        {

            // An empty number gives "00", a zero-length service-centre field.
            if (addr == "")
                addr = "00";
            else
            {
                string temp = addr.Substring(0, 1);
                string str = "";
                // A leading '+' selects type 91 (international) and is dropped; any other number
                // gets 81 and is kept whole, characters and all.
                if (temp == "+")
                {
                    addr = addr.Substring(1);
                    str = "91" + Exchange(addr); //--调整位置                

                }
                else
                {
                    str = "81" + Exchange(addr);
                }

                // This length counts octets of the type byte plus the swapped digits, e.g.
                // "+12345" → "2143F5" → "912143F5" → 4 octets → "04912143F5".
                int len = str.Length / 2;
                string sLen = len.ToString("x").ToUpper();
                if (sLen.Length < 2)
                    sLen = "0" + sLen;
                str = sLen + str;
                addr = str;
            }
            return addr;
        }

        public string EncodePurposePhone(string addr)
        {

            // Unlike the centre number, an empty destination throws here, because Substring(0, 1)
            // needs one character.
            string temp = addr.Substring(0, 1);
            string str = "";
            if (temp == "+")
            {
                addr = addr.Substring(1);
                str = "91" + Exchange(addr); //--调整位置                

            }
            else
            {
                str = "81" + Exchange(addr);
            }

            int len;
            bool flag = false;
            char[] strTemp = str.ToCharArray();
            for (int i = 0; i < strTemp.Length; i++)
            {
                if (strTemp[i] == 'F')
                    flag = true;
            }
            // The destination length counts digits, not octets: the string length minus the two
            // type digits, and minus the F filler when one is present. For example, "12345" gives
            // "812143F5", whose length of 8 minus 3 is 5, so the result is "05812143F5".
            if (flag) //--如果有F,说明是多余的
                len = str.Length - 3;
            else
                len = str.Length - 2;

            string sLen = len.ToString("x").ToUpper();
            if (sLen.Length < 2)
                sLen = "0" + sLen;
            str = sLen + str;
            return str;
        }

        /// <summary>
        /// 将类似于13579B这样的字符串转换成二进制数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>

        private string Number16ToNumber2(string data)
        {
            // Each pair of hex digits becomes 8 binary digits, e.g. "05" gives "00000101"; the
            // loop bound ignores a trailing odd digit.
            char[] test = data.ToCharArray();
            data = string.Empty;

            //-- 16--->2         5:0101             19:10011
            for (int i = 0; i + 1 < test.Length; i += 2)
            {
                string arg = test[i].ToString() + test[i + 1];//取两个字符作为一个16进制数
                data += Convert.ToString(Convert.ToByte(arg, 16), 2).PadLeft(8, '0');//补足8位
            }

            return data;
        }

        private string Exchange(string addr)
        {
            // Odd-length numbers get an F filler so that Exchange2 always sees pairs, e.g. "123"
            // becomes "123F" and then "21F3".
            if (addr.Length % 2 != 0)
                addr = addr + "F";
            return Exchange2(addr);
        }

        private string Exchange2(string addr)
        {
            // Swaps the two characters in each pair, the semi-octet order used for numbers and
            // timestamps. The input must have even length; with an odd length, vchar[i + 1] goes
            // out of range.
            char[] vchar = addr.ToCharArray();
            for (int i = 0; i < vchar.Length; i = i + 2)
            {
                char tmp = vchar[i];
                vchar[i] = vchar[i + 1];
                vchar[i + 1] = tmp;
            }
            addr = "";
            for (int i = 0; i < vchar.Length; i++)
            {
                addr = addr + vchar[i].ToString();
            }
            return addr;
        }


        /// <summary>
        /// 从PDU转换为文字
        /// </summary>
        /// <param name="smsInfo"></param>
        public void ConvertToMsg(SMSInfo smsInfo)
        {
            // Offsets are counted in hex characters. MessageResult must hold, in order, a
            // service-centre field, the first octet, the sender address, protocol id, coding
            // scheme, a 7-octet timestamp, the data length and the data.
            string PDU = smsInfo.MessageResult;
            string strMsgCenterPhoneLen = PDU.Substring(0, 2); //---短信中心长度

            // The first octet gives the service-centre field's size in octets; doubling it and
            // adding the two length digits gives its width, e.g. 08 → 18 characters.
            int addrLen = Convert.ToInt16(strMsgCenterPhoneLen, 16) * 2 + 2;//--短信中心地址所占字符数
            // The extra 2 skips the first octet of the received message.
            string GT = PDU.Substring(addrLen + 2); //--因为有2个取值,所以+2

            string phoneLen = GT.Substring(0, 2);
            // The sender length counts digits, so an odd count is rounded up to take in the F
            // filler, e.g. 11 digits occupy 12 characters.
            int phoneLen2 = Convert.ToInt16(phoneLen, 16);
            if (phoneLen2 % 2 != 0)//--号码位数为奇数时加1
                phoneLen2++;
            // Keeps the two type digits plus the swapped digits, the form ConvertToPhone expects.
            GT = GT.Substring(2, phoneLen2 + 2);//--重新设定PDU数据指针开始位置
            GT = ConvertToPhone(GT);

            // From here on, phoneLen2 also covers the length and type digits, so addrLen + 2 +
            // phoneLen2 is where the protocol id starts. The coding byte is 2 characters later,
            // the timestamp 4 later, the data length 18 later and the data 20 later.
            phoneLen2 = 4 + phoneLen2;
            string dtStr = PDU.Substring(addrLen + 2 + phoneLen2 + 4, 14);//---获取被交换的时间

            dtStr = Exchange2(dtStr);//--交换回时间格式
            // Only the first six timestamp octets are used (year, month, day, hour, minute,
            // second); the seventh is read but dropped, and years are taken as 20xx.
            string dt = "20" + dtStr.Substring(0, 2) + "年" + dtStr.Substring(2, 2) + "月" + dtStr.Substring(4, 2) + "日 "
                + dtStr.Substring(6, 2) + ":" + dtStr.Substring(8, 2) + ":" + dtStr.Substring(10, 2);//时间格式

            string leftMsg = PDU.Substring(addrLen + 2 + phoneLen2 + 20);//--剩余的位数为大于等于22位
            string codeStr = PDU.Substring(addrLen + 2 + phoneLen2 + 2, 2);
            string message = "";
            // A coding value other than 00, 04 or 08 leaves the message empty and CodeType
            // unchanged.
            if (codeStr == "08")//--Unicode
            {
                smsInfo.CodeType = EncodingType.Unicode;
                message = ReverseEncodeUnicode(PDU, addrLen, phoneLen2);
            }
            if (codeStr == "00")//--7Bit
            {
                smsInfo.CodeType = EncodingType.SevenBit;
                message = ReverseEncode7bit(PDU, addrLen, phoneLen2);
            }
            if (codeStr == "04") //--8Bit
            {
                smsInfo.CodeType = EncodingType.EightBit;
                message = ReverseEncode8bit(PDU, addrLen, phoneLen2);
            }

            string[] totalMsg = new string[3];
            totalMsg[0] = GT; //--信息源号码
            totalMsg[1] = dt; //--接收到信息的时间

            totalMsg[2] = message; //--信息内容

            // On decode, EndTel receives the sender's number, while on encode it holds the
            // destination.
            smsInfo.EndTel = GT;
            // The date text with Chinese year, month and day marks is parsed by its exact form,
            // whatever the current culture and its calendar.
            smsInfo.RcvTime = DateTime.ParseExact(dt, "yyyy年MM月dd日 HH:mm:ss", CultureInfo.InvariantCulture);
            smsInfo.Message = message;


        }

        /// <summary>
        /// Unicode解码算法
        /// </summary>
        /// <param name="PDU"></param>
        /// <param name="addrLen"></param>
        /// <param name="phoneLen"></param>
        /// <returns></returns>
        private string ReverseEncodeUnicode(string PDU, int addrLen, int phoneLen)
        {
            string PDUData = PDU.Substring(addrLen + 2 + phoneLen + 20);//--得到PDU实际信息数据

            // The data-length octet counts bytes and sizes the buffer directly. Each 4-digit group
            // is one big-endian character, and its low byte is written first so that little-endian
            // Encoding.Unicode reads it back: "0041" gives 41 00 and "A". Bytes the loop does not
            // reach stay zero and decode as U+0000.
            int dataLen = Convert.ToInt16(PDU.Substring(addrLen + 2 + phoneLen + 18, 2), 16);//--得到文本信息的长度
            byte[] vByte = new byte[dataLen];
            int index = 0;
            char[] test = PDUData.ToCharArray();
            for (int i = 0; i + 3 < test.Length && index + 1 < vByte.Length; i += 4) //--得到文本数据
            {
                vByte[index] = Convert.ToByte(test[i + 2].ToString() + test[i + 3], 16);
                index++;
                vByte[index] = Convert.ToByte(test[i].ToString() + test[i + 1], 16);
                index++;
            }

            return Encoding.Unicode.GetString(vByte);

        }

        /// <summary>
        /// 8bit解码算法
        /// </summary>
        /// <param name="PDU"></param>
        /// <param name="addrLen"></param>
        /// <param name="phoneLen"></param>
        /// <returns></returns>
        private string ReverseEncode8bit(string PDU, int addrLen, int phoneLen)
        {
            string PDUData = PDU.Substring(addrLen + 2 + phoneLen + 20);//--得到PDU实际信息数据

            // Here the length octet also counts bytes. Each hex pair is one byte, and the ASCII
            // decoder turns bytes above 0x7F into '?'.
            int dataLen = Convert.ToInt16(PDU.Substring(addrLen + 2 + phoneLen + 18, 2), 16);//--得到文本信息的长度
            byte[] vByte = new byte[dataLen];
            int index = 0;
            char[] test = PDUData.ToCharArray();
            for (int i = 0; i + 1 < test.Length && index < vByte.Length; i += 2) //--得到文本数据
            {
                vByte[index] = Convert.ToByte(test[i].ToString() + test[i + 1], 16);
                index++;
            }
            return Encoding.ASCII.GetString(vByte);

        }

        /// <summary>
        /// 7bit解码算法
        /// </summary>
        /// <param name="PDU"></param>
        /// <param name="addrLen"></param>
        /// <param name="phoneLen"></param>
        /// <returns></returns>
        private string ReverseEncode7bit(string PDU, int addrLen, int phoneLen)
        {
            // Undoes Encode7bit. It ignores the length octet and reads to the end of the string.
            string PDUData = PDU.Substring(addrLen + 2 + phoneLen + 20);//--得到PDU实际信息数据
            PDUData = Number16ToNumber2(PDUData);//--16进制实际信息转换为2进制
            string arg = string.Empty;
            // PDULen is the total bit count, a multiple of 8, and later tracks how much of PDUData
            // is left.
            int PDULen = PDUData.Length;//--是否含有多余的0,是8的倍数

            List<string> stack = new List<string>();

            //--将2进制每8位存储到栈里面
            while (PDUData != string.Empty) //--以8位为单位，几到字符串全部加完
            {
                arg = PDUData.Substring(0, 8);
                PDUData = PDUData.Substring(8);
                stack.Add(arg);
            }

            // Reversing the octets puts the first character's bits at the right end, so characters
            // are read 7 bits at a time from the right. For example, 41 21 becomes 00100001
            // 01000001, giving 1000001 ('A') and then 1000010 ('B').
            stack.Reverse();

            PDUData = string.Empty;//--反序
            //--生成新的信息,新的2进制文字
            for (int i = 0; i < PDULen / 8; i++)
            {
                PDUData += stack[i];
            }

            List<byte> list = new List<byte>();

            //--根据每7位转换成ASCII码进行循环
            while (PDUData != string.Empty)
            {

                arg = string.Empty;
                // A remainder under 7 bits is fill: it becomes a character only if it is nonzero,
                // otherwise decoding stops.
                if (PDUData.Length < 7)//--判断剩余的量是否大于7位
                {
                    if (Convert.ToInt16(PDUData, 2) > 0)//--去掉多余的0
                    {
                        arg = PDUData.PadLeft(7, '0');
                        PDUData = "";//--赋值空
                    }
                    else
                        break;
                }
                else
                {
                    // PDUData is exactly PDULen bits long here, so this takes its last 7 bits and
                    // shortens it by 7.
                    arg = PDUData.Substring(PDULen - 7, 7);//从PDULen-7开始，截取7位
                    PDULen -= 7;
                    PDUData = PDUData.Substring(0, PDULen);//从0开始到PDULen-1
                }
                list.Add(Convert.ToByte("0" + arg, 2));//--高位加0
            }

            byte[] data = list.ToArray();

            return Encoding.ASCII.GetString(data);  //--从ASCII十进制码转换成字符 

        }

        /// <summary>
        /// Takes the two type digits plus swapped digits, e.g. "912143F5" → "12345F" → "12345" →
        /// "+12345"; only type 91 gets a plus, and the digit part must have even length for
        /// Exchange2.
        /// </summary>
        public string ConvertToPhone(string phone)
        {
            string p = Exchange2(phone.Substring(2));
            if (p.Substring(p.Length - 1, 1) == "F" || p.Substring(p.Length - 1, 1) == "f")//--去掉末尾的F字符
                p = p.Substring(0, p.Length - 1);

            if (phone.Substring(0, 2) == "91")
                p = "+" + p;
            return p;
        }
    }
}
