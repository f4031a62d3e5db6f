/*
 * Runs a TCP listener that hands each accepted client to a TlsServerChannel on its own thread,
 * keeps the channels in a table keyed by ChannelID, and re-raises their connect, receive and close
 * events as its own. Stop clears IsRun before stopping the listener, so the accept loop ends, and
 * then closes every channel. Alongside the server sit ECDSA helpers on brainpoolP256r1: keys are
 * read from PEM files as hex strings, a message is hashed with SHA-256 and signed into an r||s hex
 * string, and VerifySignature checks such a pair. WakeUp uses these helpers to build a 108-byte
 * packet whose last 64 bytes are that signature.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace NetComm
{
    using Org.BouncyCastle.Asn1.Nist;
    using Org.BouncyCastle.Asn1.TeleTrust;
    using Org.BouncyCastle.Asn1.X9;
    using Org.BouncyCastle.Crypto;
    using Org.BouncyCastle.Crypto.Digests;
    using Org.BouncyCastle.Crypto.Signers;
    using Org.BouncyCastle.Math;
    using Org.BouncyCastle.Math.EC;
    using Org.BouncyCastle.Utilities;
    using Org.BouncyCastle.Utilities.Encoders;
    using Org.BouncyCastle.Utilities.Test;    

    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using Org.BouncyCastle.Security;
    using Org.BouncyCastle.Crypto.Tls;
    using System.Collections;
    using Org.BouncyCastle.Asn1.X509;
    using Org.BouncyCastle.Crypto.Parameters;

    /// <summary>  
    /// Tls服务器  
    /// </summary>  
    public class TlsServer : IListenSvr
    {
        /// <summary>
        /// Raised, through tlsChannel_ClientConnect, with the channel as sender whenever an
        /// accepted channel reports that its client connected.
        /// </summary>
        private ListenEvent ClientConnEvent;
        public event ListenEvent ClientConn
        {
            add
            {
                // Lock-free subscribe: take a snapshot of the current delegate and build the
                // combined one. The result is stored only if the field still holds the snapshot.
                // If another thread changed the field meanwhile, CompareExchange returns the newer
                // value and the loop retries with it, so no concurrent subscription is lost.
                ListenEvent listenEvent = ClientConnEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Combine(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref ClientConnEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);
            }
            remove
            {
                // Unsubscribe uses the same retry loop with Delegate.Remove; removing a handler
                // that was never added leaves the list as it is.
                ListenEvent listenEvent = ClientConnEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Remove(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref ClientConnEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);
            }
        }

        /// <summary>
        /// Raised for a closed client from two places: the channel's own close, through
        /// tlsChannel_ClientClose, and CloseClient.
        /// </summary>
        private ListenEvent ClientCloseEvent;
        public event ListenEvent ClientClose
        {
            add
            {
                // Same compare-and-retry subscription as ClientConn, here on ClientCloseEvent.
                ListenEvent listenEvent = ClientCloseEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Combine(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref ClientCloseEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);
            }
            remove
            {
                ListenEvent listenEvent = ClientCloseEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Remove(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref ClientCloseEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);
            }
        }

        /// <summary>
        /// Raised each time a channel reports received data, with that channel as sender.
        /// </summary>
        private ListenEvent RecvDataEvent;
        public event ListenEvent RecvData
        {
            add
            {
                ListenEvent listenEvent = RecvDataEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Combine(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref RecvDataEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);

            }
            remove
            {
                ListenEvent listenEvent = RecvDataEvent;
                ListenEvent listenEvent2;
                do
                {
                    listenEvent2 = listenEvent;
                    ListenEvent value2 = (ListenEvent)Delegate.Remove(listenEvent2, value);
                    listenEvent = System.Threading.Interlocked.CompareExchange<ListenEvent>(ref RecvDataEvent, value2, listenEvent2);
                }
                while (listenEvent != listenEvent2);
            }
        }

        /// <summary>
        /// Copied into each channel as it is accepted, so a later change affects only clients
        /// accepted afterwards.
        /// </summary>
        private int svrNo = 0;
        public int SvrNo
        {
            get { return svrNo; }
            set
            {
                svrNo = value;
            }
        }
        /// <summary>
        /// Becomes true once a client has been fully registered, and Stop sets it back to false;
        /// the catch in Listen reads it to decide whether to leave the loop.
        /// </summary>
        public bool IsRun = false;
        public int mPort = 5556;
        private IPAddress ipAddr = IPAddress.Any;
        private TcpListener tmpTcpListener = null;
        private object RecvLock = new object();
        /// <summary>
        /// Channels keyed by ChannelID. A new channel whose ID is already present replaces the old
        /// entry. The close paths remove entries under RecvLock.
        /// </summary>
        public Hashtable TlsClientsTable = new Hashtable(100);
        public Hashtable TlsList = new Hashtable(100);
        /// <summary>
        /// Certificate, key and password settings handed to each channel at the moment it is
        /// accepted, so they must be set before the clients that should use them connect.
        /// </summary>
        public string str_sub_ca_pem_path = "";
        public string str_server_pem_path = "";
        public string str_server_key_pem_path = "";
        public string str_password = "";

        /// <summary>
        /// Without arguments the server listens on every interface, on port 5556.
        /// </summary>
        public TlsServer()
        {
        }
        public TlsServer(int iServerListenPort)
        {
            mPort = iServerListenPort;
        }
        public TlsServer(IPAddress ipServerListen, int iServerListenPort)
        {
            ipAddr = ipServerListen;
            mPort = iServerListenPort;
        }
        /// <summary>  
        /// 启动监听  
        /// </summary>  
        public void StartListen()
        {
            // Listen blocks in AcceptTcpClient, so it gets its own background thread, which does
            // not keep the process alive. StartListen returns at once.
            Thread thListen = new Thread(new ThreadStart(Listen));
            thListen.IsBackground = true;
            thListen.Start();
        }
        private void Listen()
        {
            tmpTcpListener = new TcpListener(ipAddr, mPort);
            tmpTcpListener.Start();
            // One standard-output stream is opened here and passed to every channel.
            Stream stdout = Console.OpenStandardOutput();

            while (true)
            {
                try
                {
                    TcpClient tmpTcpClient = tmpTcpListener.AcceptTcpClient();

                    Console.WriteLine("--------------------------------------------------------------------------------");
                    Console.WriteLine("Accepted " + tmpTcpClient);

                    // Each channel gets the certificate paths and password as they stand at the
                    // moment it is accepted.
                    TlsServerChannel tlsChannel = new TlsServerChannel(tmpTcpClient,stdout, str_sub_ca_pem_path, str_server_pem_path, str_server_key_pem_path, str_password);
                    tlsChannel.RecvData += new ListenEvent(tlsChannel_RecvData);
                    tlsChannel.ClientClose += new ListenEvent(tlsChannel_ClientClose);
                    tlsChannel.ClientConnect += new ListenEvent(tlsChannel_ClientConnect);
                    tlsChannel.SvrNo = SvrNo;
                    // DateTime.Now.Date is today at midnight, not the current time of day.
                    tlsChannel.SendTime = DateTime.Now.Date;

                    // A missing key reads as null, so the first channel with an ID is added. A
                    // later channel with the same ID overwrites it; when the old channel closes
                    // afterwards, the identity check in tlsChannel_ClientClose leaves the newer
                    // entry in place.
                    if (TlsClientsTable[tlsChannel.ChannelID] == null)
                    {
                        TlsClientsTable.Add(tlsChannel.ChannelID, tlsChannel);
                    }
                    else
                    {
                        TlsClientsTable[tlsChannel.ChannelID] = tlsChannel;
                    }

                    // Each client runs on its own thread. IsBackground is left unset, so unlike
                    // the listener this is a foreground thread.
                    Thread subTlsServer = new Thread(new ThreadStart(tlsChannel.Run));
                    subTlsServer.Start();
                    // Set only after a client is registered and started, so an accept failure
                    // before the first client also ends the loop.
                    IsRun = true;
                }
                catch (Exception e)
                {
                    // After Stop every accept fails at once: end the loop instead of spinning.
                    if (!IsRun) break;
                }
            }
        }
        /// <summary>  
        /// 与客户端连接建立事件  
        /// </summary>  
        void tlsChannel_ClientConnect(object sender, ListenEventArgs e)
        {
            // The cast holds because Listen subscribes this handler only to TlsServerChannel
            // instances.
            TlsServerChannel ISChannel = (TlsServerChannel)sender;
            if (ClientConnEvent != null)
            {
                // Outside subscribers receive new args built from the channel; the args the
                // channel passed in are not forwarded.
                ClientConnEvent(sender, new ListenEventArgs(ISChannel));
            }
        }
        /// <summary>  
        /// 与客户端连接关闭事件  
        /// </summary>  
        void tlsChannel_ClientClose(object sender, ListenEventArgs e)
        {
            TlsServerChannel ISChannel = (TlsServerChannel)sender;
            if (ClientCloseEvent != null)
            {
                ClientCloseEvent(sender, new ListenEventArgs(ISChannel));
            }
            // The channel's Close raises ClientClose again: unsubscribe first, or this recurses
            // until the stack overflows.
            ISChannel.ClientClose -= new ListenEvent(tlsChannel_ClientClose);
            // The closed channel leaves the table, unless a newer channel has taken its ID.
            lock (RecvLock)
            {
                if (TlsClientsTable[ISChannel.ChannelID] == ISChannel)
                    TlsClientsTable.Remove(ISChannel.ChannelID);
            }
            ISChannel.Close();
        }

        void tlsChannel_RecvData(object sender, ListenEventArgs e)
        {
            TlsServerChannel ISChannel = (TlsServerChannel)sender;
            if (RecvDataEvent != null)
            {
                RecvDataEvent(ISChannel, new ListenEventArgs(ISChannel));
            }
        }
        /// <summary>  
        /// 停止监听  
        /// </summary>  
        public void Stop()
        {
            // IsRun goes false before the listener stops, so the accept call that then fails ends
            // the Listen loop instead of being retried.
            IsRun = false;
            try
            {
                if (tmpTcpListener != null) tmpTcpListener.Stop();
                // An exception from stopping or from any channel's Close is only logged. A channel
                // that throws in CloseAllClient leaves the channels after it unclosed and the
                // table uncleared.
                CloseAllClient();
            }
            catch (Exception exp)
            {
                LogExp.WriteLog(exp.ToString());
            }
        }
        /// <summary>  
        /// 关闭与客户端的连接  
        /// </summary>  
        public void CloseClient(IChannel channel)
        {
            // A null channel is ignored; a channel that is not a TlsServerChannel throws
            // InvalidCastException at the cast below.
            if (channel == null) return;
            TlsServerChannel ISChannel = (TlsServerChannel)channel;
            if (ISChannel != null)
            {
                // The order is: remove the entry from the table under the lock, raise ClientClose,
                // then close the channel. Errors from Close are discarded.
                lock (RecvLock)
                {
                    this.TlsClientsTable.Remove(ISChannel.ChannelID);
                }
                if (ClientCloseEvent != null)
                {
                    ClientCloseEvent(ISChannel, new ListenEventArgs(ISChannel));
                }
            }

            try
            {
                channel.Close();
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>  
        /// 关闭所有客户端的连接  
        /// </summary>  
        public void CloseAllClient()
        {
            // The loop runs over a copy, since closing a channel removes it from the table and
            // changing a Hashtable while enumerating it throws; the table is cleared after it.
            foreach (IChannel channel in new ArrayList(TlsClientsTable.Values))
            {
                channel.Close();
            }
            TlsClientsTable.Clear();
        }
        /// <summary>  
        /// 侦听是否有客户发来消息  
        /// </summary>  
        public void ReceiveData(IChannel channel)
        {
        }

        /// <summary>
        /// 把当前时间转换成unix时间戳
        /// </summary>
        /// <returns>unix时间戳</returns>
        private double ConvertDateTimeInt()
        {
            // Seconds since the Unix epoch, with a fraction. DateTime subtraction ignores Kind, so
            // subtracting the unspecified epoch from the current UTC time gives the elapsed time
            // directly.
            DateTime dt1 = DateTime.Now.ToUniversalTime();

            double intResult = 0;
            DateTime unixStartTime = new DateTime(1970, 1, 1, 0, 0, 0);
            intResult = (dt1 - unixStartTime).TotalSeconds;

            return intResult;
        }

        /// <summary>
        /// 把unix时间戳转换成 .NET的时间(DateTime)
        /// </summary>
        /// <param name="utc">Unix时间戳格式</param>
        /// <returns>.NET DateTime时间格式</returns>
        private DateTime ConvertIntDatetime(double utc)
        {
            DateTime dt1;
            // Example: utc = 3600 gives one hour past the epoch, and the step below adds eight
            // more.
            dt1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0)).ToUniversalTime();
            dt1 = dt1.AddSeconds(utc);//加上自1970年1月1日0时0分0秒的秒数
            dt1 = dt1.AddHours(8);//转为北京时间
            
            return dt1;
        }
        /// <summary>
        /// 获取utc时间，返回byte[],长度为8
        /// </summary>
        /// <returns></returns>
        public byte[] getUtcByte()
        {
            byte[] bs = new byte[8];
            // The cast drops the fraction of a second. The value is then written as an 8-byte
            // little-endian number: the hex string is padded to 16 digits, read two digits at a
            // time from the most significant end, and stored from the last index backwards.
            // Example: 4660 seconds is 0x1234, so bs[0]=0x34, bs[1]=0x12 and bs[2..7]=0.
            long utc = (long)ConvertDateTimeInt();
            string str = utc.ToString("x");//10转换到16进制
            str = str.PadLeft(16, '0');
            for (int i = 0; i < str.Length / 2; i++)
            {
                //从低到高，即每一个字节的低位在前，高位在后
                bs[bs.Length - i - 1] = System.Convert.ToByte(str.Substring(i * 2, 2), 16);
            }

            return bs;
        }
        /// <summary>
        /// 获取私钥，返回十六进制字符串
        /// </summary>
        /// <param name="strCerFilePath"></param>
        /// <returns></returns>
        public string getPrivateKey(string strCerFilePath)
        {
            // Returns D, the private scalar, as lower-case hex without leading zeros, so a D of
            // 0x0abc gives "abc". Any failure, including a key that is not an EC key, returns an
            // empty string.
            string strPrivateKey = "";
            try
            {
                Org.BouncyCastle.Crypto.AsymmetricKeyParameter akp = TlsTestUtilities.LoadPrivateKeyResource(strCerFilePath);

                ECPrivateKeyParameters prip = (ECPrivateKeyParameters)akp;

                strPrivateKey = prip.D.ToString(16);
                //十进制---》十六进制
            }
            catch (System.Exception eX)
            {
            }

            return strPrivateKey;
        }
        /// <summary>
        /// 获取uncompressed的公钥，返回十六进制字符串
        /// </summary>
        /// <param name="strCerFilePath"></param>
        /// <returns></returns>
        public string getPublicKey(string strCerFilePath)
        {
            string strPublicKey = "";
            try
            {
                X509CertificateStructure s = TlsTestUtilities.LoadCertificateResource(strCerFilePath);
                byte[] pubKeyData = s.SubjectPublicKeyInfo.PublicKeyData.GetOctets();
                // Substring(2) drops the first byte of the encoded point, which for an
                // uncompressed point is the 04 format prefix, leaving X followed by Y. For a
                // 256-bit curve that is 128 hex characters. Any failure returns an empty string.
                strPublicKey = Hex.ToHexString(pubKeyData).Substring(2);
            }
            catch (System.Exception eX)
            {
            }

            return strPublicKey;
        }
        /// <summary>
        /// 产生签名
        /// </summary>
        /// <param name="strKeyCer"></param>
        /// <param name="bMessage"></param>
        /// <returns></returns>
        private string GenerateSignature(string strKeyCer, byte[] bMessage)
        {
            string k = string.Empty;
            //读取私钥
            AsymmetricKeyParameter akp = TlsTestUtilities.LoadPrivateKeyResource(strKeyCer);
            // The key file is read on every call, and D is passed on as hex for ECDSAP256 to parse
            // back. The message goes to GetSha256 as hex and is decoded there again, so what gets
            // signed is the SHA-256 digest of the raw bytes.
            string pPrivateKey = ((ECPrivateKeyParameters)akp).D.ToString(16);

            //hash消息,(进行sha256)
            string pMessageHash = GetSha256(Org.BouncyCastle.Utilities.Encoders.Hex.ToHexString(bMessage));
            //创建随机数
            SecureRandom random = new SecureRandom();
            // Each signature draws 32 fresh bytes, which ECDSAP256 hands to the signer as its only
            // source of randomness.
            byte[] randomBytes = random.GenerateSeed(32);
            //转为16进制
            string pSecureRandom = BitConverter.ToString(randomBytes).Replace("-", "");

            //产生签名
            k = ECDSAP256(pPrivateKey, pSecureRandom, pMessageHash);
            return k;
        }

        /// <summary>
        /// 生成摘要哈希值(进行sha256)
        /// </summary>
        /// <param name="pMessage"></param>
        /// <returns></returns>
        private string GetSha256(string pMessage)
        {
            // The input is hex text and is decoded before hashing. The 32-byte digest comes back
            // as 64 lower-case hex characters. Non-hex input makes the decoding fail.
            IDigest digest = new Sha256Digest();
            byte[] resBuf = new byte[digest.GetDigestSize()];
            byte[] bMessag = Hex.Decode(pMessage);
            digest.BlockUpdate(bMessag, 0, bMessag.Length);
            digest.DoFinal(resBuf, 0);
            return Hex.ToHexString(resBuf);
        }
        /// <summary>
        /// 产生签名
        /// </summary>
        /// <param name="pPrivateKey"></param>
        /// <param name="pSecureRandom"></param>
        /// <param name="pMessageHash"></param>
        /// <returns></returns>
        private string ECDSAP256(string pPrivateKey, string pSecureRandom, string pMessageHash)
        {
            // Signing uses brainpoolP256r1, the same curve as VerifySignature, so these two
            // helpers pair with each other. TestECDsaP256Sha256 uses NIST P-256 instead.
            X9ECParameters x9ECParameters = TeleTrusTNamedCurves.GetByName("brainpoolP256r1");
            ECDomainParameters domainParameters = new ECDomainParameters(
                    x9ECParameters.Curve,
                    x9ECParameters.G,
                    x9ECParameters.N,
                    x9ECParameters.H);
            //setup the private key
            ECPrivateKeyParameters privateKeyParameters = new ECPrivateKeyParameters(new BigInteger(pPrivateKey, 16), domainParameters);

            //setup the secure random
            FixedSecureRandom fixedSecureRandom = FixedSecureRandom.From((Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(new Org.BouncyCastle.Math.BigInteger(pSecureRandom, 16))));

            //set up message
            byte[] message = Hex.Decode(pMessageHash);

            //start the DSA
            ECDsaSigner ecDsaSigner = new ECDsaSigner();
            // The signer takes its nonce bytes only from the fixed random built from
            // pSecureRandom. The hex-to-BigInteger round trip drops any leading zero bytes of that
            // value.
            ecDsaSigner.Init(true, new ParametersWithRandom(privateKeyParameters, fixedSecureRandom));

            //sign
            string k = string.Empty;
            // The message bytes are already the digest and are signed without further hashing.
            BigInteger[] bigIntegers = ecDsaSigner.GenerateSignature(message);
            if (bigIntegers.Length == 2)
            {
                // r and s are each padded to 64 hex digits, giving 128 characters in all. For
                // example, an r of 0x1f becomes 62 zeros followed by 1f.
                k = bigIntegers[0].ToString(16).PadLeft(64, '0') + bigIntegers[1].ToString(16).PadLeft(64, '0');
            }
            return k;
        }
        /// <summary>  
        /// 去除字符串中的所有空格  
        /// </summary>  
        /// <param name="s"></param>  
        /// <returns></returns>  
        private string strTrim(string s)
        {
            // Only the space character is removed: "a b  c" splits into a, b, an empty piece and
            // c, which join to "abc". Tabs and other whitespace stay.
            string s1 = string.Empty;
            string[] ss = s.Split(' ');
            for (int i = 0; i < ss.Length; i++)
            {
                s1 += ss[i];
            }
            return s1;
        }
        /// <summary>
        /// test
        /// </summary>
        public void TestECDsaP256Sha256()
        {
            // NB: BitCoin/X9.62 style - {r||s}
            X9ECParameters x9ECParameters = NistNamedCurves.GetByName("P-256");
            // A fixed key, a fixed nonce and a fixed digest make the signature deterministic, so
            // the printed r and s can be compared with the expected pair below.
            ECDomainParameters domainParameters = new ECDomainParameters(
                    x9ECParameters.Curve,
                    x9ECParameters.G,
                    x9ECParameters.N,
                    x9ECParameters.H);

            ECPrivateKeyParameters privKey = new ECPrivateKeyParameters(
                new BigInteger("20186677036482506117540275567393538695075300175221296989956723148347484984008"),
                domainParameters);

            // 1. Signature itself

            FixedSecureRandom random = FixedSecureRandom.From(
                BigIntegers.AsUnsignedByteArray(new BigInteger("72546832179840998877302529996971396893172522460793442785601695562409154906335")));

            byte[] message = Hex.Decode("1BD4ED430B0F384B4E8D458EFF1A8A553286D7AC21CB2F6806172EF5F94A06AD");

            ECDsaSigner dsa = new ECDsaSigner();
            dsa.Init(true, new ParametersWithRandom(privKey, random));
            BigInteger[] sig = dsa.GenerateSignature(message);
            Console.WriteLine("signer0:" + sig[0].ToString(16).PadLeft(64, '0'));
            Console.WriteLine("signer1:" + sig[1].ToString(16).PadLeft(64, '0'));

            // check against expected signature

            BigInteger r = new BigInteger("97354732615802252173078420023658453040116611318111190383344590814578738210384");
            BigInteger s = new BigInteger("98506158880355671805367324764306888225238061309262649376965428126566081727535");

            Console.WriteLine("r:" + r.ToString(16).PadLeft(64, '0'));
            Console.WriteLine("s:" + s.ToString(16).PadLeft(64, '0'));
            // A mismatch is only printed to the console; the method neither throws nor returns a
            // result.
            if (!r.Equals(sig[0]))
                Console.WriteLine("r component wrong." + "\n"
                                          + " expecting: " + r + "\n"
                                          + " got      : " + sig[0]);
            if (!s.Equals(sig[1]))
                Console.WriteLine("s component wrong." + "\n"
                    + " expecting: " + s + "\n"
                    + " got      : " + sig[1]);

            // 2. Verification 

            ECPublicKeyParameters keyParameters = new ECPublicKeyParameters(
                x9ECParameters.Curve.DecodePoint(
                Hex.Decode("03596375E6CE57E0F20294FC46BDFCFD19A39F8161B58695B3EC5B3D16427C274D")),
                domainParameters);
            // Initialising the same signer again with false switches it to verification, against a
            // public key decoded from a compressed point.
            dsa.Init(false, keyParameters);
            if (!dsa.VerifySignature(message, sig[0], sig[1]))
            {
                Console.WriteLine("signature fails");
            }
        }

        /// <summary>
        /// 验证签名
        /// </summary>
        /// <param name="pPublicKeyX">公钥X值</param>
        /// <param name="pPublicKeyY">公钥Y值</param>
        /// <param name="pMessageHash">消息hash值(16进制文本)</param>
        /// <param name="pSignatureX">签名X值</param>
        /// <param name="pSignatureY">签名Y值</param>
        /// <returns></returns>
        public bool VerifySignature(string pPublicKeyX, string pPublicKeyY, string pMessageHash, string pSignatureX, string pSignatureY)
        {
            // pMessageHash is used as the digest itself. Callers pass the SHA-256 hex that
            // GenerateSignature signed, not the message.
            X9ECParameters x9ECParameters = TeleTrusTNamedCurves.GetByName("brainpoolP256r1");
            ECDomainParameters domainParameters = new ECDomainParameters(
                    x9ECParameters.Curve,
                    x9ECParameters.G,
                    x9ECParameters.N,
                    x9ECParameters.H);
            byte[] message = Hex.Decode(pMessageHash);
            // The public key is the point of the X and Y passed in, as hex.
            Org.BouncyCastle.Math.BigInteger x = new Org.BouncyCastle.Math.BigInteger(pPublicKeyX, 16);
            Org.BouncyCastle.Math.BigInteger y = new Org.BouncyCastle.Math.BigInteger(pPublicKeyY, 16);
            // The point is built from affine X and Y; false selects the uncompressed encoding.
            Org.BouncyCastle.Math.EC.ECPoint ecPoint = domainParameters.Curve.CreatePoint(x, y, false);
            ECPublicKeyParameters keyParameters = new ECPublicKeyParameters(ecPoint, domainParameters);
            // The two signature halves are r and s, in the order ECDSAP256 writes them.
            BigInteger signatureX = new BigInteger(pSignatureX, 16);
            BigInteger signatureY = new BigInteger(pSignatureY, 16);

            ECDsaSigner dsa = new ECDsaSigner();
            dsa.Init(false, keyParameters);
            if (!dsa.VerifySignature(message,signatureX,signatureY))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 产生唤醒发送的定频包
        /// </summary>
        /// <param name="strKeyCer"></param>
        /// <param name="smgwid">一体机ID(8字节HEX代表16个字符串)</param>
        /// <param name="oid">OID(长度(3字节)+内容(20数量的字节))</param>
        /// <returns></returns>
        public byte[] WakeUp(string strKeyCer, string smgwid, string oid)
        {
            // Layout of the 108 bytes: 3 fixed header bytes, 9 ID bytes, 8 time bytes and twelve
            // 0x0b bytes. These fill offsets 0 to 31. The 12 OID bytes follow and end at offset
            // 44, then the 64-byte signature closes the array. Only offsets 0 to 31 are passed to
            // signing, so the OID bytes are not covered by the signature.
            byte[] bMsg = new byte[108];

            int itmp = 0;
            //固定中转地址，不能改
            bMsg[itmp++] = 0x57;
            bMsg[itmp++] = 0x55;
            bMsg[itmp++] = 0x01;//protocol version

            //一体机的ID，8字节可以放下16位数字
            bMsg[itmp++] = Convert.ToByte(smgwid.Substring(0, 1), 16);
            // smgwid needs at least 14 characters. Char 0 is one hex digit, chars 1 to 3 are
            // copied as upper-case ASCII, chars 4 to 5 are a hex byte, and chars 6 to 13 are a
            // decimal number written as 4 big-endian bytes. Example: "9abc0100000300" gives 09, 41
            // 42 43, 01, then 300 = 0x12c as 00 00 01 2c.
            bMsg[itmp++] = Encoding.ASCII.GetBytes(smgwid.ToUpper().Substring(1, 3))[0];
            bMsg[itmp++] = Encoding.ASCII.GetBytes(smgwid.ToUpper().Substring(1, 3))[1];
            bMsg[itmp++] = Encoding.ASCII.GetBytes(smgwid.ToUpper().Substring(1, 3))[2];
            bMsg[itmp++] = Convert.ToByte(smgwid.Substring(4, 2), 16);
            // Convert.ToInt32 parses the eight characters as decimal, so they must all be digits;
            // eight digits always fit in an int.
            string idHex = Convert.ToInt32(smgwid.Substring(6 ,8)).ToString("x").PadLeft(8, '0');//转16进制
            bMsg[itmp++] = Convert.ToByte(idHex.Substring(0, 2), 16);
            bMsg[itmp++] = Convert.ToByte(idHex.Substring(2, 2), 16);
            bMsg[itmp++] = Convert.ToByte(idHex.Substring(4, 2), 16);
            bMsg[itmp++] = Convert.ToByte(idHex.Substring(6, 2), 16);
            //编写发送的数据
            byte[] bUTC = new byte[8];
            // The little-endian time from getUtcByte lands at offsets 12 to 19.
            bUTC = getUtcByte();
            System.Array.Copy(bUTC, 0, bMsg, itmp, bUTC.Length);
            itmp += bUTC.Length;
            //UTC时间，长度8字节里面只有6字节有用
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;
            bMsg[itmp++] = 0x0b;

            //OID头部两个字节占用，第一个字节固定为1，表示当前OID对象的类型，第二个字节则表示已确定的OID段落个数
            bMsg[itmp++] = 0x01;
            bMsg[itmp++] = 0x0a;
            //OID 4.0.127.0.7.1.1.4.1.3，
            bMsg[itmp++] = 0x04;
            bMsg[itmp++] = 0x00;
            bMsg[itmp++] = 0x7f;
            bMsg[itmp++] = 0x00;
            bMsg[itmp++] = 0x07;
            bMsg[itmp++] = 0x01;
            bMsg[itmp++] = 0x01;
            bMsg[itmp++] = 0x04;
            bMsg[itmp++] = 0x01;
            bMsg[itmp++] = 0x03;
            //计算消息摘要，生成签名
            bUTC = getSignatureData(strKeyCer, bMsg);

            //添加摘要消息
            System.Array.Copy(bUTC, 0, bMsg, itmp, bUTC.Length);

            // If signing fails on every attempt, the exception reaches the caller and no packet is
            // returned.
            return bMsg;
        }

        /// <summary>
        /// 产生数字签名值
        /// </summary>
        /// <param name="strKeyCer"></param>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public byte[] getSignatureData(string strKeyCer, byte[] buffer)
        {
            // Only the first 32 bytes of buffer are signed; a buffer shorter than 32 bytes makes
            // Array.Copy throw.
            byte[] bbuffer = new byte[32];
            System.Array.Copy(buffer, 0, bbuffer, 0, bbuffer.Length);

            string k = string.Empty;
            int k1 = 0;
            while (true)
            {
                try
                {
                    // Up to 11 attempts, 500 ms apart. If all fail, the error of the last one
                    // goes to the caller, instead of an empty signature.
                    k1++;
                    k = GenerateSignature(strKeyCer, bbuffer);
                    break;
                }
                catch (System.Exception eX) when (k1 <= 10)
                {
                    Thread.Sleep(500);
                    continue;
                }
            }
            // The 128 hex characters decode to 64 bytes, r then s. Assigning to buffer replaces
            // only the local reference, so the caller's array is unchanged.
            buffer = Hex.Decode(k);

            return buffer;
        }

        public string Byte2String(byte[] buffer)
        {
            return Hex.ToHexString(buffer);
        }

    }
}
