using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;

namespace Encrpty
{
    public class Encrpty
    {

        /// <summary>
        /// Native GCM encryption import; Encrpty_AES128 reads its result back from the msg and tag
        /// arrays after the call, so the function is expected to write into the buffers it is
        /// given.
        /// </summary>
        [DllImport("modes.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int gcm_encrypt_message(byte[] key, uint key_len, byte[] iv, uint iv_len,
            byte[] hdr, uint hdr_len, byte[] msg, uint msg_len, byte[] tag, uint tag_len);

        /// <summary>
        /// Decrypt_AES128 treats a return value of 0 as success and reads msg back only in that
        /// case.
        /// </summary>
        [DllImport("modes.dll", EntryPoint = "gcm_decrypt_message", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int gcm_decrypt_message(byte[] key, uint key_len, byte[] iv, uint iv_len,
    byte[] hdr, uint hdr_len, byte[] msg, uint msg_len, byte[] tag, uint tag_len);



        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="str_source"> 需加密的字符 </param>
        /// <returns> 加密后的字符 </returns>
        public string Encrpty_MD5( string str_source)
        {
            // The hash input depends on Encoding.Default, so two systems agree on the result only
            // if they encode the string to the same bytes.
            byte[] b = System.Text.Encoding.Default.GetBytes(str_source);

            System.Security.Cryptography.MD5CryptoServiceProvider MD5 =
                new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] md5 = MD5.ComputeHash(b);
            // BitConverter.ToString gives uppercase pairs joined by dashes, such as "9E-10-7D";
            // removing the dashes leaves 32 hex characters for the 16-byte MD5 digest.
            return BitConverter.ToString(md5).Replace("-", "");
        }

        /// <summary>
        /// SHA1 加密
        /// </summary>
        /// <param name="str_source"> 需加密的字符 </param>
        /// <returns> 加密后的字符 </returns>
        public string Encrpty_SHA1(string str_source)
        {
            byte[] b = System.Text.Encoding.Default.GetBytes(str_source);
            
            System.Security.Cryptography.SHA1CryptoServiceProvider SHA1 =
                new System.Security.Cryptography.SHA1CryptoServiceProvider();
            byte[] sha1 = SHA1.ComputeHash(b);
            // Same formatting as the MD5 method, giving 40 hex characters for the 20-byte SHA1
            // digest.
            return BitConverter.ToString(sha1).Replace("-", "");
        }

        /// <summary>
        /// 字符串转换为byte数组
        /// </summary>
        /// <param name="str"> 原始字符串 </param>
        /// <returns> 转换后的byte数组 </returns>
        public static byte[] string2byte(string str)
        {
            // Each pair of characters is parsed as one hex byte, so "0A1F" gives {0x0A, 0x1F}. An
            // odd trailing character is dropped ("ABC" gives {0xAB}), and a non-hex pair throws
            // FormatException. Spaces are not removed here, so callers strip them first.
            byte[] array = new byte[str.Length / 2];
            for (int i = 0; i < array.Length; i++)
                array[i] = System.Convert.ToByte(str.Substring(2 * i, 2), 16);
            return array;
        }

        /// <summary> 
        /// 字节数组变16进制字符串 
        /// </summary> 
        /// <param name="buffer"> 原始字符 </param> 
        /// <returns> 字符串 </returns> 
        public static string byte2string(byte[] buffer)
        {
            string str = string.Empty;
            for (int i = 0; i < buffer.Length; i++)
                str += buffer[i].ToString("X").PadLeft(2, '0');
            return str;
        }

        /// <summary>
        /// 十六进制AES 128 加密。返回加密结果，并且已经做了byte转string转换
        /// </summary>
        /// <param name="byteString">需加密字符串</param>
        /// <param name="ak">ak</param>
        /// <param name="ek">ek</param>
        /// <param name="iv">iv</param>
        /// <param name="auth">auth</param>
        /// <returns></returns>
        public string Encrpty_AES128(string byteString, string ak, string ek, string iv, string auth)
        {
            string RetStr=string.Empty;
            try
            {
                byte[] key, iv1, hdr, msg, tag;

                key = new byte[16];
                iv1 = new byte[12];
                hdr = new byte[(ak.Replace(" ", "").Length) / 2 + 1];
                msg = new byte[byteString.Length / 2];
                // The tag buffer is fixed at 12 bytes, so every result ends with 24 hex characters
                // of tag.
                tag = new byte[12];

                // Spaces are removed from each hex input, so both "0A 1B" and "0A1B" parse to the
                // same bytes.
                key = string2byte(ek.Replace(" ", ""));
                iv1 = string2byte(iv.Replace(" ", ""));
                // The header is auth followed by ak, joined before parsing. For example, auth "30"
                // and ak "00 11" give {0x30, 0x00, 0x11}. Only ak has its spaces removed, so auth
                // must already be plain hex.
                hdr = string2byte(auth + ak.Replace(" ", ""));
                msg = string2byte(byteString.Replace(" ", ""));
                gcm_encrypt_message(key, (uint)key.Length, iv1, (uint)iv1.Length, hdr, (uint)hdr.Length, msg,
                    (uint)msg.Length, tag, (uint)tag.Length);
                // The output is the ciphertext hex followed by the tag hex. A 16-byte message
                // gives 32 + 24 = 56 characters, which callers must split to get the Tag argument
                // for Decrypt_AES128.
                RetStr = byte2string(msg);
                RetStr += byte2string(tag);

            }
            catch (Exception ex)
            {
                // Failures come back as text starting with "Err: " rather than as an exception, so
                // callers must check for that prefix.
                RetStr = "Err: " + ex.Message;
            }
            return RetStr;
        }

        /// <summary>
        /// AES 128 解密
        /// </summary>
        /// <param name="byteString">需解密的字符</param>
        /// <param name="Tag">tag</param>
        /// <param name="ak">ak</param>
        /// <param name="ek">ek</param>
        /// <param name="iv">iv</param>
        /// <param name="auth">auth</param>
        /// <returns></returns>
        public string Decrypt_AES128(string byteString,string Tag, string ak, string ek, string iv, string auth)
        {
            string RetStr= string.Empty;
            try
            {
                byte[] key, iv1, hdr, msg, tag;

                key = new byte[16];
                iv1 = new byte[12];
                hdr = new byte[(ak.Replace(" ", "").Length) / 2 + 1];
                msg = new byte[byteString.Length / 2];
                // Unlike encryption, the tag length here comes from the caller's Tag string, so it
                // must match the tag length used when encrypting.
                tag = new byte[Tag.Replace(" ","").Length / 2];

                key = string2byte(ek.Replace(" ", ""));
                iv1 = string2byte(iv.Replace(" ", ""));
                hdr = string2byte(auth + ak.Replace(" ", ""));
                msg = string2byte(byteString.Replace(" ", ""));
                tag = string2byte(Tag.Replace(" ",""));
                // msg is read only when the native call returns 0. On any other return value, and
                // on any exception swallowed by the empty catch, the method returns an empty
                // string, so callers cannot tell a parse error from a failed check.
                if (gcm_decrypt_message(key, (uint)key.Length, iv1, (uint)iv1.Length, hdr, (uint)hdr.Length, msg,
                    (uint)msg.Length, tag, (uint)tag.Length) == 0)

                RetStr = byte2string(msg);
            }
            catch
            {

            }
            return RetStr;

        }

        /// <summary>
        /// These 8-byte arrays are the DES key and IV for both Encrypt_DES and Decrypt_DES, so a
        /// value round-trips only while both methods see the same arrays.
        /// </summary>
        byte[] key ={0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
        byte[] iv=  {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};

        /// <summary>
        /// DES加密。
        /// </summary>
        /// <param name="Value">加密原字符</param>
        /// <returns></returns>
        public string Encrypt_DES(string Value)
        {
            try
            {
                // DESCryptoServiceProvider defaults to CBC mode with PKCS7 padding. The UTF-8
                // input is padded to the next multiple of 8 bytes: 5 bytes become 8 (12 Base64
                // characters), and 8 bytes become 16 (24 characters).
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();//DES加密服务
                DES.Key = key; //密钥
                DES.IV = iv;//初始化向量
                ICryptoTransform desencrypt = DES.CreateEncryptor();
                byte[] byt = UTF8Encoding.UTF8.GetBytes(Value);
                string ivStr = UTF8Encoding.Default.GetString(key);
                MemoryStream ms;
                CryptoStream cs;
                ms = new System.IO.MemoryStream();
                cs = new CryptoStream(ms, desencrypt, System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(byt, 0, byt.Length);
                // FlushFinalBlock writes the last padded block; without it the output would lack
                // its final block. ToArray still works on the MemoryStream after Close.
                cs.FlushFinalBlock();
                cs.Close();
                byte[] bytIn = ms.ToArray();  //输出加密后的字节流
                return Convert.ToBase64String(bytIn); //将加密后的字节流转换成string类型
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception that carries only the original message, not
                // the original exception type.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="Value">需解密的字符</param>
        /// <returns></returns>
        public string Decrypt_DES(string Value)
        {
            try
            {

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();//DES加密服务
                DES.Key = key; //密钥
                DES.IV = iv;//初始化向量
                ICryptoTransform desdecrypt = DES.CreateDecryptor();
                byte[] byt ;
                MemoryStream ms;
                CryptoStream cs;
                // Invalid Base64 throws FormatException here. A wrong key or corrupted data
                // usually fails the padding check in FlushFinalBlock. Both errors surface as the
                // wrapped Exception.
                byt = Convert.FromBase64String(Value);
                ms = new System.IO.MemoryStream();
                cs = new CryptoStream(ms, desdecrypt, System.Security.Cryptography.CryptoStreamMode.Write);
                cs.Write(byt, 0, byt.Length);
                cs.FlushFinalBlock();
                cs.Close();

                byte[] bytIn = ms.ToArray();
                return UTF8Encoding.UTF8.GetString(bytIn);

            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// SNMP V3 密码转换
        /// </summary>
        /// <param name="pwd">需要转换的密码</param>
        /// <param name="deviceID">设备ID，16进制格式，不含小数点</param>
        /// <returns></returns>
        public string PasswordToKey_SNMP_MD5(string pwd,string deviceID)
        {

            // The localized key depends on these engine ID bytes, so the same password gives
            // different keys for different device IDs.
            byte[] enginID = getengineID(deviceID); //转换本地ID
            byte[] pass = UTF8Encoding.Default.GetBytes(pwd);
            
            if (pass == null) { return string.Empty; }
            // The minimum of 8 is measured in encoded bytes, not characters. Shorter passwords
            // give an empty string instead of a key.
            if (pass.Length < 8) { return string.Empty; }

            using (MD5 md5 = new MD5CryptoServiceProvider())
            {
                int i = 0;
                int j = 0;

                // Password expanding to 1048576 (0x100000) bytes 
                byte[] Expanded_Passwd = new byte[0x100000];
                byte[] buffer = new byte[64];

                // Loop until we have 1048576 bytes
                while (j < 0x100000)
                {
                    // Loop 64 times
                    for (int count = 0; count < 64; count++)
                    {
                        // Fill the buffer with one byte from 
                        // Password as necessary
                        buffer[count] = pass[i++ % pass.Length];
                    }

                    // Block copy the new 64 bytes into our 
                    // Expanded_Password
                    Buffer.BlockCopy(buffer, 0, Expanded_Passwd, j,
                        buffer.Length);

                    // Increment our index
                    j += 64;
                }
                // Hash the expanded password and store the 
                // results into Password_Hash 
                byte[] Password_Hash = md5.ComputeHash(Expanded_Passwd);

                // Create Localized key     
                using (MemoryStream Loci = new MemoryStream())
                {
                    // The key is localized by hashing the password digest, then the engine ID,
                    // then the digest again. ComputeHash starts fresh on each call, so reusing the
                    // md5 instance is fine. The 16-byte result becomes 32 hex characters.
                    Loci.Write(Password_Hash, 0, Password_Hash.Length);
                    Loci.Write(enginID, 0, enginID.Length);
                    Loci.Write(Password_Hash, 0, Password_Hash.Length);
                    // Keyed 
                    byte[] key = md5.ComputeHash(Loci.ToArray());

                    return BitConverter.ToString(key).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// MPLSVPN专用SNMP V3 密码转换
        /// </summary>
        /// <param name="pwd">需要转换的密码</param>
        /// <param name="deviceID">设备ID，16进制格式，不含小数点</param>
        /// <returns></returns>
        public string PasswordToKey_SNMP_SHA1(string pwd, string deviceID)
        {
            // This is the same derivation as PasswordToKey_SNMP_MD5 with SHA1 in place of MD5, so
            // the output is 40 hex characters.
            byte[] enginID = getengineID(deviceID); //转换本地ID
            byte[] pass = UTF8Encoding.Default.GetBytes(pwd);
            

            if (pass.Length == 0) { return string.Empty; }
            if (pass.Length < 8) { return string.Empty; }
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                int i = 0;
                int j = 0;

                // Password expanding to 1048576 (0x100000) bytes 
                byte[] Expanded_Passwd = new byte[0x100000];
                byte[] buffer = new byte[64];

                // Loop until we have 1048576 bytes
                while (j < 0x100000)
                {
                    // Loop 64 times
                    for (int count = 0; count < 64; count++)
                    {
                        // Fill the buffer with one byte from 
                        // Password as necessary
                        buffer[count] = pass[i++ % pass.Length];
                    }

                    // Block copy the new 64 bytes into our 
                    // Expanded_Password
                    Buffer.BlockCopy(buffer, 0, Expanded_Passwd, j,
                        buffer.Length);

                    // Increment our index
                    j += 64;
                }


                // Hash the expanded password and store the 
                // results into Password_Hash 
                byte[] Password_Hash = sha1.ComputeHash(Expanded_Passwd);

                // Create Localized key     
                using (MemoryStream Loci = new MemoryStream())
                {
                    // The layout is digest, engine ID, digest, as in the MD5 version. Each digest
                    // here is 20 bytes, so a 4-character device ID gives 20 + 9 + 20 = 49 bytes to
                    // hash.
                    Loci.Write(Password_Hash, 0, Password_Hash.Length);
                    Loci.Write(enginID, 0, enginID.Length);
                    Loci.Write(Password_Hash, 0, Password_Hash.Length);
                    // Keyed 
                    byte[] key = sha1.ComputeHash(Loci.ToArray());
                    return  BitConverter.ToString(key).Replace("-", "");
                }
            }
        }

        /// <summary>
        /// 生成GBLZ-24a的SNMP V3密码加密所用的EngineID。
        /// </summary>
        /// <returns> SNMPV3 自身EngineID </returns>
        public byte[] getengineID(string deviceID)
        {
            uint uiSNMP_ENTERPRISE = 0x42c7;
            uint uiSNMPv3_ENTERPRISE_BIT = 0x80000000;
            // The OR sets the top bit of the 32-bit value, which is then written big-endian into
            // the first four bytes.
            uiSNMP_ENTERPRISE = uiSNMPv3_ENTERPRISE_BIT | uiSNMP_ENTERPRISE;
            // The array is sized from the character count, so the copy loop assumes one encoded
            // byte per character, which holds for hex digits.
            byte [] engine=new byte[deviceID.Length+5];
            byte [] chartobyte=System.Text.Encoding.Default.GetBytes(deviceID);
            engine[0] = (byte)(uiSNMP_ENTERPRISE >>24);
            engine[1] = (byte)(uiSNMP_ENTERPRISE >>16);
            engine[2] = (byte)(uiSNMP_ENTERPRISE >>8);
            engine[3] = (byte)uiSNMP_ENTERPRISE;
            engine[4] = 4;
            for (int i = 0; i < deviceID.Length; i++)
            {
                // The device ID is copied as character codes, not parsed as hex. For example,
                // "0A1B" gives a 9-byte ID: four header bytes, the literal 4, then the codes of
                // '0', 'A', '1' and 'B'.
                engine[5 + i] = chartobyte[i];
            }

          return engine;
        }





    }



}
