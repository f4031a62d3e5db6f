/*
 * Wraps the native HTCSPApi.dll token API: P/Invoke declarations cover reader listing, connecting,
 * file storage, PIN checks, key writing, random and serial numbers, and DES ECB. Instance wrappers
 * around them throw an Exception carrying the native return code in hex whenever that code is
 * non-zero; ListHW is the exception and returns null instead. Init must run first: it fills the
 * static reader-name list with a two-pass call that first asks for the size and then fetches the
 * names, and ListHW then narrows rStrA to readers in the present state. A caller connects to a
 * reader name to get an IntPtr card handle, passes it to each device wrapper, and releases it with
 * DisconnectDev, which ends the transaction before disconnecting. The soft DES helpers need no
 * handle and convert hex strings to bytes and back around HSDESEcb_.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UsbKeyApp
{
    public class HTCSP
    {
        #region 各种变量定义
        //文件信息
        private const int HS_SERIAL_LEN = 8;
        private const int HS_MIN_FILE_ID = 0;
        private const int HS_MAX_FILE_ID = 0xffff;
        private const int HS_MIN_FILE_SIZE = 0;
        private const int HS_MAX_FILE_SIZE = 0x8000;//一般用的32768
        private const int HS_MAX_FILE_NUM = 256;
        private const int HS_DELETE_RIGHT = 0x01;
        private const int HS_READ_RIGHT = 0x02;
        private const int HS_WRITE_RIGHT = 0x03;

        //pin信息
        private const int HT_NEEDNT_PIN = 0;
        private const int HT_SO_PIN = 1;
        private const int HT_USER_PIN = 2;

        //TF设备状态
        private const int HGS_STATE_EMPTY = 0x10;   //设备空闲
        private const int HGS_STATE_PRESENT = 0x20; //设备在线

        //容器操作模式
        private const int AT_KEYEXCHANGE = 1; //加密
        private const int AT_SIGNATURE = 2; //签名

        //运算方式
        private const int ENCRYPT_MODE = 1;
        private const int DECRYPT_MODE = 2;

        //RSA模式
        private const int RSA_PKCS1_PADDING = 1;
        private const int RSA_NO_PADDING = 3;
        private const int RSA_PKCS1_OAEP_PADDING = 4;

        //密钥类型
        private const int HT_DES_KEY = 0x01;
        private const int HT_3DES_112_KEY = 0x02;
        private const int HT_SSF33_KEY = 0x03;
        private const int HT_SCB2_KEY = 0x04;

        //格式化参数
        private const int MAX_CON_NAME_LEN = 64;
        private const int HT_LABEL_LEN = 32;

        //容器参数
        private const int HC_EXCHANGE_KEY_EXISTING = 0x00000001;
        private const int HC_EXCHANGE_CERT_EXISTING = 0x00000003;
        private const int HC_SIGN_KEY_EXISTING = 0x00010000;
        private const int HC_SIGN_CERT_EXISTING = 0x00030000;

        //文件标识
        private const int HT_FILE_NOT_EXIST = 0x00;
        private const int HT_FILE_EXIST = 0x01;
        #endregion

        #region 函数封装
        //枚举读写器
        [DllImport("HTCSPApi.dll")]
        public static extern int HSListReaders([Out] char[] pszReaderName, ref int pdwReaderNameLen, ref int pdwReaderNum);
        //连接设备
        [DllImport("HTCSPApi.dll")]
        public static extern int HSConnectDev(string szDevName, ref IntPtr hCard);
        //开始排他操作
        [DllImport("HTCSPApi.dll", EntryPoint = "HSBeginTransaction")]
        public static extern int HSBeginTransaction_(IntPtr hCard);
        //结束排他操作
        [DllImport("HTCSPApi.dll")]
        public static extern int HSEndTransaction(IntPtr hCard);
        //断开设备连接
        [DllImport("HTCSPApi.dll")]
        public static extern int HSDisconnectDev(IntPtr hCard);
        //获取设备状态
        [DllImport("HTCSPApi.dll")]
        public static extern int HSGetDevState(string szReaderName, ref int pdwState);
        //创建文件
        [DllImport("HTCSPApi.dll", EntryPoint = "HSCreateFile")]
        public static extern int HSCreateFile_(IntPtr hCard, HS_FILEINFO FileInfo);

        /// <summary>
        /// C# structs default to sequential layout, so these seven 32-bit ints are marshalled in
        /// declared order when passed by value to HSCreateFile_.
        /// </summary>
        public struct HS_FILEINFO
        {
            public int dwFileID;
            public int dwDeleteRight;
            public int dwReadRight;
            public int dwWriteRight;
            public int dwFileSize;
            public int dwReserved1;
            public int dwReserved2;
        }
        //写文件
        [DllImport("HTCSPApi.dll", EntryPoint = "HSWriteFile")]
        public static extern int HSWriteFile_(IntPtr hCard, int dwFileIndex, int dwOffset, byte[] pbData, int dwDataLen);
        //读文件
        [DllImport("HTCSPApi.dll", EntryPoint = "HSReadFile")]
        public static extern int HSReadFile_(IntPtr hCard, int dwFileIndex, int dwOffset, [In, Out] byte[] pbData, ref int pdwReadLen);
        //删除文件
        [DllImport("HTCSPApi.dll", EntryPoint = "HSDeleteFile")]
        public static extern int HSDeleteFile_(IntPtr hCard, int dwFileIndex);
        //判断文件是否为空
        [DllImport("HTCSPApi.dll", EntryPoint = "HSHasFileExist")]
        public static extern int HSHasFileExist_(IntPtr hCard, int dwFileIndex, ref int pdwFileState);
        //修改系统管理员的身份验证信息
        [DllImport("HTCSPApi.dll", EntryPoint = "HSChangeSOPin")]
        public static extern int HSChangeSOPin_(IntPtr hCard, char[] szUserPin, ref int pdwRetryNum);
        //用户身份验证
        [DllImport("HTCSPApi.dll", EntryPoint = "HSVerifyUserPin")]
        public static extern int HSVerifyUserPin_(IntPtr hCard, char[] szUserPin, ref int pdwRetryNum);
        //写密钥
        [DllImport("HTCSPApi.dll", EntryPoint = "HSWriteKey")]
        public static extern int HSWriteKey_(IntPtr hCard, [Out] HS_KEYINFO KeyInfo);

        public struct HS_FORMATINFO
        {
            public string szLabel;
            public string szSOPin;
            public int dwSOPinRetry;
            public string szUserPin;
            public int dwUserPinRetry;
            public int dwReserved;
        }
        //使用使用设备中保存的密钥进行加密或解密。
        [DllImport("HTCSPApi.dll", EntryPoint = "HSSymEcb")]
        public static extern int HSSymEcb_(IntPtr hCard, int dwKeyType, int dwMode, byte[] pbInData, int dwDataLen, [Out] byte[] pbOutData);
        //获取随机数
        [DllImport("HTCSPApi.dll", EntryPoint = "HSGenRandom")]
        public static extern int HSGenRandom_(IntPtr hCard, int dwRandomLen, [Out] byte[] pbRandom);
        //获取卡序列号
        [DllImport("HTCSPApi.dll", EntryPoint = "HSGetSerial")]
        public static extern int HSGetSerial_(IntPtr hCard, [Out] byte[] bSerial);

        /// <summary>
        /// Holds a raw pointer to the key bytes, so it can only be filled in unsafe code, and the
        /// array it points to must stay pinned while the native call runs; HSWriteKey does this
        /// with fixed.
        /// </summary>
        public struct HS_KEYINFO
        {
            public uint dwKeyType;
            public unsafe byte* pbKey;
            public uint dwKeyLen;
            public uint dwUseRight;
            public uint dwReserved;
        }
        //软加密
        [DllImport("HTCSPApi.dll", EntryPoint = "HSDESEcb")]
        public static extern int HSDESEcb_(
        byte[] Key,     //加密Key
        byte KeyLen,    //加密KeyLen
        int dwMode,     //1=加密，2=解密
        byte[] pbInData,    //加密数据
        int dwDataLen,  //数据大小
        [Out] byte[] pbOutData);//加密后数据
        #endregion

        //全局
        private static string[] g_pszReaderName_str = null;
        /// <summary>
        /// Raw buffer of reader names separated by '\0', filled by the second HSListReaders call;
        /// on the first Init it is still null when passed to the length query.
        /// </summary>
        private char[] g_pszReaderName = null;
        public string dq_pszReaderName = null;
        /// <summary>
        /// Init first fills this with every listed name, then ListHW replaces it with only the
        /// present readers; if ListHW fails partway, it keeps the full list.
        /// </summary>
        public List<string> rStrA = null;
        #region 二次封装函数
        //初始化获取读写器列表
        public void Init()
        {
            IntPtr hCard = new IntPtr();
            rStrA = new List<string>();

            #region 枚举读写器
            // First pass: the length starts at 0 and the buffer is normally null, so the call only
            // reports the needed char count and the reader count.
            int dwRet = 0, dwReaderNameLen = 0, dwReaderNum = 0;
            dwRet = HSListReaders(g_pszReaderName, ref dwReaderNameLen, ref dwReaderNum);
            if (dwRet != 0)
            {
                string strErr = string.Format("枚举读写器失败，错误代码： 0x{0:X2}", dwRet);
                throw new Exception(strErr);
            }
            // The second pass fills a buffer of exactly the length the first pass reported.
            g_pszReaderName = new char[dwReaderNameLen]; //读写器名称
            dwRet = HSListReaders(g_pszReaderName, ref dwReaderNameLen, ref dwReaderNum); //枚举读写器
            if (dwRet != 0)
            {
                string strErr = string.Format("枚举读写器失败，错误代码： 0x{0:X2}", dwRet);
                throw new Exception(strErr);
            }

            //枚举的结果由\0隔开，转换为列表
            string[] readerNameList = new string[dwReaderNum];

            {
                //枚举的结果由\0隔开，转换为列表
                int i = 0, j = 0;
                // Each '\0' moves to the next slot and other chars are appended one at a time; for
                // example "A\0B\0\0" with a count of 2 gives {"A","B"}, and a slot that gets no
                // chars stays null.
                for (; i < dwReaderNameLen; ++i)
                {
                    if (g_pszReaderName[i] == '\0')
                    {
                        j++;
                        continue;
                    }

                    readerNameList[j] += g_pszReaderName[i];
                }
            }

            // Stored in a static field, so ListHW on any instance reads the names from the latest
            // Init.
            g_pszReaderName_str = readerNameList;
            #endregion

            #region 遍历所有读写器
            rStrA.Clear();
            foreach (string Reader in readerNameList)
            {
                rStrA.Add(Reader);
            }
            #endregion

            // ListHW replaces rStrA with the present readers; its returned list is not used here.
            List<string> aaaa = ListHW();
        }

        /// <summary>
        /// Needs Init to have run, because g_pszReaderName_str stays null until then and the
        /// foreach would throw.
        /// </summary>
        public List<string> ListHW()
        {
            List<string> rStrs = new List<string>();

            int ret = 0;
            int iDevState = 0;
            foreach (var szDevName in g_pszReaderName_str)
            {
                iDevState = 0;
                ret = HTCSP.HSGetDevState(szDevName, ref iDevState);

                // One failed state query abandons the whole scan and returns null, leaving rStrA
                // as it was.
                if (ret != 0)
                {
                    return null;
                }

                // Only an exact match with 0x20 counts; any other state, including the idle 0x10,
                // is left out.
                if (iDevState == constData.HGS_STATE_PRESENT)
                {
                    rStrs.Add(szDevName);
                }
            }
            rStrA = rStrs;
            return rStrs;
        }

        //连接设备
        public IntPtr HSConnectDev(string szReaderName)
        {
            int RET = 0;
            // The two-argument call below resolves to the extern overload taking ref IntPtr, not
            // back to this method, and writes the new handle into hCard.
            IntPtr hCard = new IntPtr();

            //连接设备
            RET = HSConnectDev(szReaderName, ref hCard);
            if (RET != 0)
            {
                string strErr = string.Format("HSConnectDev() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }

            return hCard;
        }
        //开始排他操作
        public bool HSBeginTransaction(IntPtr hCard)
        {
            // Throws on failure, so a returned true always means success; DisconnectDev ends the
            // transaction this begins.
            int RET = 0;
            //开始排他操作
            RET = HSBeginTransaction_(hCard);
            if (RET != 0)
            {
                string strErr = string.Format("HSBeginTransaction() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }
        //断开设备连接
        public bool DisconnectDev(IntPtr hCard)
        {
            // A zero handle means nothing was connected, so both native calls are skipped.
            if (hCard == IntPtr.Zero)
                return true;

            //用于保存函数调用状态码
            int flag = 0;

            //结束排他操作
            flag = HSEndTransaction(hCard);
            // If ending the transaction fails, the exception leaves before HSDisconnectDev runs,
            // so the connection stays open.
            if (flag != 0)
            {
                string strErr = string.Format("HSEndTransaction() fails. error code:  0x{0:X2}", flag);
                throw new Exception(strErr);
            }

            //断开设备连接
            flag = HSDisconnectDev(hCard);
            if (flag != 0)
            {
                string strErr = string.Format("HSDisconnectDev() fails. error code:  0x{0:X2}", flag);
                throw new Exception(strErr);
            }

            return true;
        }

        //创建文件
        public bool HSCreateFile(IntPtr hCard)
        {
            HS_FILEINFO FileInfo = new HS_FILEINFO();
            // Every call asks for the same file: ID 0, all three rights 0, size 255 bytes,
            // whatever file the caller later writes.
            FileInfo.dwFileID = 0;
            FileInfo.dwDeleteRight = 0;
            FileInfo.dwReadRight = 0;
            FileInfo.dwWriteRight = 0;
            FileInfo.dwFileSize = 255; //待写入的文件大小

            //用于存储函数调用返回值
            int RET = 0;

            //创建文件
            RET = HSCreateFile_(hCard, FileInfo);

            if (RET != 0)
            {
                string strErr = string.Format("HSCreateFile() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }

            return true;
        }
        //写文件
        public bool HSWriteFile(IntPtr hCard, int dwFileIndex, int dwOffset, byte[] pbData)
        {
            int RET = 0;
            // The length comes from the array, so the whole array is written starting at dwOffset;
            // a null array throws NullReferenceException before the native call.
            int dwFileSize = pbData.Length;

            //写文件
            RET = HSWriteFile_(hCard, dwFileIndex, dwOffset, pbData, dwFileSize);
            if (RET != 0)
            {
                string strErr = string.Format("HSWriteFile() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }
        //读文件
        public bool HSReadFile(IntPtr hCard, int dwFileIndex, int dwOffset, ref byte[] pbData)
        {
            //用于存储函数调用返回值
            int flag = 0;

            //读文件
            int dwFileSize = pbData.Length;

            // The array is marshalled [In, Out], so the native code fills the caller's existing
            // array in place; its length goes in as the size, and the value returned through the
            // ref length is discarded, so callers must size pbData beforehand.
            flag = HSReadFile_(hCard, dwFileIndex, dwOffset, pbData, ref dwFileSize);
            if (flag != 0)
            {
                string strErr = string.Format("HSReadFile() fails. error code:  0x{0:X2}", flag);
                throw new Exception(strErr);
            }
            return true;
        }
        //删除文件
        public bool HSDeleteFile(IntPtr hCard, int dwFileIndex)
        {
            int RET = 0;

            //删除文件
            RET = HSDeleteFile_(hCard, dwFileIndex);

            if (RET != 0)
            {
                string strErr = string.Format("HSDeleteFile() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }
        //判断文件是否为空
        public bool HSHasFileExist(IntPtr hCard, int dwFileIndex)
        {
            //存储返回码
            int RET = 0;
            //存储调用状态
            int dwFileState = 0;

            //判断文件是否为空
            RET = HSHasFileExist_(hCard, dwFileIndex, ref dwFileState);

            if (RET != 0)
            {
                string strErr = string.Format("HSHasFileExist() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }

            // Only state HT_FILE_EXIST (1) returns true; 0 or any other value returns false.
            if (dwFileState == HT_FILE_EXIST)
                return true;
            return false;
        }
        //修改系统管理员的身份验证信息
        public bool HSChangeSOPin(IntPtr hCard, char[] szUserPin, ref int pdwRetryNum)
        {
            int RET = 0;

            // The PIN is passed as a char array and pdwRetryNum goes straight through by ref to
            // the native call.
            RET = HSChangeSOPin_(hCard, szUserPin, ref pdwRetryNum);
            if (RET != 0)
            {
                string strErr = string.Format("HSChangeSOPin() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }
        //用户身份验证
        public bool HSVerifyUserPin(IntPtr hCard, char[] szUserPin, ref int pdwRetryNum)
        {
            int RET = 0;
            // Same pattern as HSChangeSOPin: the char array and the ref retry count go directly to
            // the native call.
            RET = HSVerifyUserPin_(hCard, szUserPin, ref pdwRetryNum);
            if (RET != 0)
            {
                string strErr = string.Format("HSVerifyUserPin() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }
        //写密钥
        public unsafe bool HSWriteKey(IntPtr hCard, byte[] malloc)
        {
            HTCSP.HS_KEYINFO KeyInfo = new HTCSP.HS_KEYINFO();
            // Always a DES key with a declared length of 8, so only the first 8 bytes of the array
            // are sent.
            KeyInfo.dwKeyType = HT_DES_KEY;
            int RET = 0;
            // fixed pins the array so the pointer stored in KeyInfo stays valid while the native
            // code reads it; a null or empty array yields a null pointer.
            fixed (byte* numPtr = malloc)
            {
                KeyInfo.pbKey = numPtr;
                KeyInfo.dwUseRight = 0;
                KeyInfo.dwKeyLen = 8;
                RET = HSWriteKey_(hCard, KeyInfo);
            }
            if (RET != 0)
            {
                string strErr = string.Format("HSWriteKey() fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }

        //软加密
        public string GetSoftDesEncrypt(string data, string key)
        {
            //将待加密数据转换成字节
            if (data.Length <= 16)
                data = data.PadRight(16, '0');//高位补0至16
            else
            {
                // Input of up to 16 chars is padded to 16, giving 8 bytes, e.g. "ABC" becomes
                // "ABC0000000000000"; longer input is padded to 32 and cut to 32, so a 20-char
                // string gets 12 zeros and a 40-char string loses its last 8 chars.
                data = data.PadRight(32, '0');//高位补0至32，因加密算法支持最大为16的倍数
                data = data.Substring(0, 32);//截取前32位数据
            }

            // Two hex chars make one byte, so 16 chars give 8 bytes and 32 give 16, both multiples
            // of the 8-byte DES block.
            int iDesDataLen = data.Length / 2;

            byte[] ByteOrginalData = new byte[iDesDataLen];
            byte[] ByteDesKey = new byte[8];
            byte[] ByteOrginalEncryptedData = new byte[iDesDataLen];

            for (int i = 0; i < iDesDataLen; i++)
            {
                // constData.HGS_STATE_EMPTY is 0x10, so each pair is parsed in base 16; a non-hex
                // pair throws FormatException.
                ByteOrginalData[i] = Convert.ToByte(data.Substring(2 * i, 2), constData.HGS_STATE_EMPTY/*16进制数*/);
            }

            for (int i = 0; i < 8; i++)
            {
                // Only the first 16 hex chars of the key are used; a shorter key makes Substring
                // throw ArgumentOutOfRangeException.
                ByteDesKey[i] = Convert.ToByte(key.Substring(2 * i, 2), constData.HGS_STATE_EMPTY/*16进制数*/);
            }

            // Mode 1 encrypts, and the output array is the same length as the input.
            int desRet = HTCSP.HSDESEcb_(ByteDesKey/*Key*/, 8/*KeyLen*/, 1/*加密*/, ByteOrginalData/*要加密数据*/, iDesDataLen/*加密数据大小*/, ByteOrginalEncryptedData);
            if (desRet != 0)
                throw new Exception(string.Format("HSDESEcb(Encrypt) fails. error code:  0x{0:X2}", desRet));

            string strR = "";
            for (int i = 0; i < iDesDataLen; i++)
            {
                // Each byte becomes two uppercase hex digits, so the result is 16 or 32 chars
                // long.
                strR += ByteOrginalEncryptedData[i].ToString("X2");
            }

            return strR;
        }

        //软解密
        public string GetSoftDesDecrypt(string data, string key)
        {
            //将待解密数据转换成字节
            if (data.Length <= 16)
                data = data.PadRight(16, '0');//高位补0至16
            else
            {
                // Same padding and truncation as the encrypt path, so a 16- or 32-char result from
                // GetSoftDesEncrypt passes through unchanged.
                data = data.PadRight(32, '0');//高位补0至32，因解密算法支持最大为16的倍数
                data = data.Substring(0, 32);//截取前32位数据
            }
            int iDesDataLen = data.Length / 2;
            byte[] ByteOrginalData = new byte[iDesDataLen];
            byte[] ByteDesKey = new byte[8];
            byte[] ByteOrginalEncryptedData = new byte[iDesDataLen];
            for (int i = 0; i < iDesDataLen; i++)
            {
                ByteOrginalData[i] = Convert.ToByte(data.Substring(2 * i, 2)/*16进制数*/, constData.HGS_STATE_EMPTY);
            }

            for (int i = 0; i < 8; i++)
            {
                ByteDesKey[i] = Convert.ToByte(key.Substring(2 * i, 2)/*16进制数*/, constData.HGS_STATE_EMPTY);
            }
            // Mode 2 decrypts; the result comes back as uppercase hex, and any zero padding added
            // before encryption is still in it.
            int desRet = HTCSP.HSDESEcb_(ByteDesKey/*Key*/, 8/*KeyLen*/, 2/*解密*/, ByteOrginalData/*要解密数据*/, iDesDataLen/*解密数据大小*/, ByteOrginalEncryptedData);
            if (desRet != 0)
                throw new Exception(string.Format("HSDESEcb(Decrypt) fails. error code:  0x{0:X2}", desRet));
            string strR = "";
            for (int i = 0; i < iDesDataLen; i++)
            {
                strR += ByteOrginalEncryptedData[i].ToString("X2");
            }
            return strR;
        }

        public bool HSDESEcb(
        byte[] Key,     //加密Key
        byte KeyLen,    //加密KeyLen
        int dwMode,     //0=加密，非0=解密
        byte[] pbInData,     //加密数据
        int dwDataLen,      //数据大小
        ref byte[] pbOutData)  //加密后数据
        {
            int RET = 0;

            // Callers pass 0 to encrypt and any other value to decrypt, which this maps to the
            // native 1 and 2; pbOutData must already be allocated, since the native call writes
            // into that array.
            if (dwMode == 0)
                RET = HSDESEcb_(Key, KeyLen, HTCSP.ENCRYPT_MODE, pbInData, dwDataLen, pbOutData);
            else
                RET = HSDESEcb_(Key, KeyLen, HTCSP.DECRYPT_MODE, pbInData, dwDataLen, pbOutData);
            if (RET != 0)
            {
                string strErr = string.Format("HSSymEcb(Encrypt) fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }

        //使用使用设备中保存的密钥进行加密或解密。
        public bool HSSymEcb(IntPtr hCard, int dwKeyType, int dwMode, byte[] pbInData, int dwDataLen, ref byte[] pbOutData)
        {
            // The dwKeyType and dwDataLen arguments do not reach the native call: the key type is
            // always HT_DES_KEY and the length is pbInData.Length. Mode 0 encrypts and any other
            // value decrypts.
            int RET = 0;

            //使用发卡时写入设备中的密钥进行加密
            if (dwMode == 0)
                RET = HSSymEcb_(hCard, HT_DES_KEY, ENCRYPT_MODE, pbInData, pbInData.Length, pbOutData);
            else
                RET = HSSymEcb_(hCard, HT_DES_KEY, DECRYPT_MODE, pbInData, pbInData.Length, pbOutData);

            if (RET != 0)
            {
                string strErr = string.Format("HSSymEcb(Encrypt) fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }

        //SN
        public string HSGetSerial(IntPtr hCard)
        {
            int RET = 0;
            string SN = "";
            // The native call fills 8 bytes, which become 16 uppercase hex digits, e.g. a first
            // byte of 0x0A starts the string with "0A".
            byte[] SerialArray = new byte[HS_SERIAL_LEN];

            RET = HSGetSerial_(hCard, SerialArray);
            if (RET != 0)
            {
                string strErr = string.Format("HSGenRandom fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }

            for (int i = 0; i < HS_SERIAL_LEN; i++)
            {
                SN += SerialArray[i].ToString("X2");
            }


            return SN;
        }
        //获取随机数
        public bool HSGenRandom(IntPtr hCard, int dwRandomLen, ref byte[] pbRandom)
        {
            int RET = 0;

            // pbRandom must already be allocated for dwRandomLen bytes; the native call writes
            // into that array and the reference itself is not replaced.
            RET = HSGenRandom_(hCard, dwRandomLen, pbRandom);
            if (RET != 0)
            {
                string strErr = string.Format("HSGenRandom fails. error code:  0x{0:X2}", RET);
                throw new Exception(strErr);
            }
            return true;
        }

            #endregion
        }
}
