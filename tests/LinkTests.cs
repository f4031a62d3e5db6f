/*
 * Runs the Protocol and communication classes against a scripted meter process over TCP or a pty,
 * checking handshakes, reads, writes, error texts and raw HDLC frames. Connect writes the link
 * settings into sys.cfg before it builds the Protocol object, so it must come before any
 * handshake. Most tests then call ShakingHand, set MeterCmd, call Read or Write, and finish with
 * Done. Each StandInMeter sits in a using block, and one test relies on nothing answering on the
 * port once that block has ended. Text builds the string that a model read is expected to return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;
using static Tests.Screens;

namespace Tests
{
    /// <summary>
    /// The meter link (communication.DLMS/SPODES/IEC62056_21 through Protocol) against the stand-in
    /// meter (stubs/meter). Protocol reads sys.cfg beside the tests, so these run one at a time in
    /// the "sys.cfg" collection and put sys.cfg back after each. The pty tests need
    /// LD_PRELOAD=libptyshim.so (stubs/build.sh) in the test process.
    /// </summary>
    [Collection("sys.cfg")]
    public class LinkTests : SysCfgTests
    {
        internal static Protocol.Protocol Connect(int protocol, string priAddr, string password, int port, string com = "COM1")
        {
            var ini = Cfg();
            ini.WriteStrValue("Config", "PriAddr", priAddr);
            ini.WriteStrValue("Config", "PasswordAK", "FEDCBA9876543210");
            ini.WriteStrValue("Config", "TCPIP", port > 0 ? "True" : "False");
            ini.WriteStrValue("Config", "AMIServerIP", "127.0.0.1");
            ini.WriteStrValue("Config", "AMIPort", port.ToString());
            var p = new Protocol.Protocol(protocol) { Password = password, Password_IEC62056 = password, MeterAddr = "", SleeppingTime = 5, WaittingTime = 2000 };
            p.SetCom(com, 9600);
            p.SetPara(priAddr, "00", "");
            return p;
        }

        /// <summary>
        /// Gives "0A", then the length as two hex digits, then the ASCII bytes in hex with no
        /// dashes. For example, "AB" gives "0A02" + "4142" = "0A024142".
        /// </summary>
        static string Text(string s) { return "0A" + s.Length.ToString("X2") + BitConverter.ToString(Encoding.ASCII.GetBytes(s)).Replace("-", ""); }

        /// <summary>
        /// The meter is reset before the port closes, so the session ends while the link is still
        /// open.
        /// </summary>
        internal static void Done(Protocol.Protocol p) { p.ResetMeter(); p.CloseCom(); }

        [Fact]
        public void DlmsLlsConnectsAndReadsTheModelOverTcp()
        {
            int port = FreePort();
            using (new StandInMeter("--tcp " + port, "meter.txt", "model SKAT 315E SIRD"))
            {
                var p = Connect(3, "17", "00000000", port);
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                p.MeterCmd = "00010000600101FF0200";
                Assert.Equal(Text("SKAT 315E SIRD"), p.Read());
                Done(p);
            }
        }

        [Fact]
        public void WrongLlsPasswordAndNoMeterFailWithTheReason()
        {
            int port = FreePort();
            string err = "";
            using (new StandInMeter("--tcp " + port, "meter.txt"))
            {
                var p = Connect(3, "17", "87654321", port);
                Assert.False(p.ShakingHand(ref err));
                Assert.Equal("Authentication failure!", p.ReturnErrorInfo);
                Done(p);
            }
            var none = Connect(3, "17", "00000000", port);
            Assert.False(none.ShakingHand(ref err));
            Assert.Equal("No response!", none.ReturnErrorInfo);
            Done(none);
        }

        [Fact]
        public void SpodesHlsWithEkReadsTheChallengeAndModel()
        {
            int port = FreePort();
            using (new StandInMeter("--tcp " + port, "meter.txt", "model SKAT115 STIRODS"))
            {
                var p = Connect(5, "48", "0123456789ABCDEF", port);
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                p.MeterCmd = "0001000060017FFF0200";
                string r = p.Read();
                Assert.StartsWith("0202090C", r);
                // The answer is checked to start with "0202090C"; the 24 hex digits after those 8
                // are taken as the clock, and everything from offset 36 onward is the value
                // compared below.
                string clock = r.Substring(8, 24), mac = r.Substring(36);
                // The meter's second value must equal the AES-128 output over the clock, using the
                // fixed key strings and the argument "30", so the test recomputes it
                // independently.
                Assert.Equal(new Encrpty.Encrpty().Encrpty_AES128(clock, "D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF", "000102030405060708090A0B0C0D0E0F", "4D4D4D0000BC614E00000001", "30"), mac);
                p.MeterCmd = "00010000600101FF0200";
                Assert.Equal(Text("SKAT115 STIRODS"), p.Read());
                Done(p);
                var wrong = Connect(5, "48", "0123456789ABCDEE", port);
                Assert.False(wrong.ShakingHand(ref err));
                Done(wrong);
            }
        }

        [Fact]
        public void HlsGcmCiphersEveryRequestAndAnswer()
        {
            int port = FreePort();
            using (new StandInMeter("--tcp " + port, "meter.txt"))
            {
                var p = Connect(3, "18", "0123456789ABCDEF", port);
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                p.MeterCmd = "00010000600101FF0200";
                Assert.Equal(Text("SKAT115 SIRD"), p.Read());
                Done(p);
            }
        }

        [Fact]
        public void GcmMatchesTheStandardVectorAndRoundTrips()
        {
            // GCM test case 4 (AES-128, 96-bit IV) with its 20-byte AAD, tag cut to 12 bytes.
            var e = new Encrpty.Encrpty();
            string key = "feffe9928665731c6d6a8f9467308308", iv = "cafebabefacedbaddecaf888";
            string pt = "d9313225f88406e5a55909c5aff5269a86a7a9531534f7da2e4c303d8a318a721c3c0c95956809532fcf0e2449a6b525b16aedf5aa0de657ba637b39";
            string ct = e.Encrpty_AES128(pt, "edfacedeadbeeffeedfacedeadbeefabaddad2", key, iv, "fe");
            // The result is the ciphertext followed by a 24-hex-digit (12-byte) tag, and it is
            // compared in lower case.
            Assert.Equal("42831ec2217774244b7221b784d0d49ce3aa212f2c02a4e035c17e2329aca12e21d514b25466931c7d8f6a5aac84aa051ba30b396a0aac973d58e091" + "5bc94fbc3221a5db94fae95a", ct.ToLower());
            // Splitting the result at the plaintext length separates ciphertext from tag; the
            // decrypted hex is expected back in upper case.
            Assert.Equal(pt.ToUpper(), e.Decrypt_AES128(ct.Substring(0, pt.Length), ct.Substring(pt.Length), "edfacedeadbeeffeedfacedeadbeefabaddad2", key, iv, "fe"));
        }

        [Fact]
        public void LongObjectsComeInHdlcSegmentsAndGetBlocksAndSetGoesBack()
        {
            int port = FreePort();
            // After the 8-digit prefix come 1000 bytes as 2000 hex digits, each byte i % 251. This
            // is far longer than one frame, so reading it needs segments and blocks.
            string big = "098203E8" + string.Concat(Enumerable.Range(0, 1000).Select(i => (i % 251).ToString("X2")));
            using (new StandInMeter("--tcp " + port, "meter.txt", "obj 1 0.0.96.128.0.255 2 " + big, "obj 1 0.0.96.128.1.255 2 0900"))
            {
                var p = Connect(3, "17", "00000000", port);
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                p.MeterCmd = "00010000608000FF0200";
                Assert.Equal(big, p.Read());

                // 200 bytes counting down from FF; C8 in the prefix is 200.
                string set = "0981C8" + string.Concat(Enumerable.Range(0, 200).Select(i => (255 - i).ToString("X2")));
                p.MeterCmd = "00010000608001FF0200";
                p.WriteData = set;
                p.WriteOrAction = 1;
                Assert.True(p.Write(), p.ReturnErrorInfo);
                // Reading the object back proves that the write replaced its earlier stored value.
                Assert.Equal(set, p.Read());

                p.MeterCmd = "00010000608009FF0200";
                Assert.False(p.Write());
                Assert.Equal("Object undefined!", p.ReturnErrorInfo);
                // A failed read returns an empty string and leaves the same error text in
                // ReturnErrorInfo.
                Assert.Equal("", p.Read());
                Assert.Equal("Object undefined!", p.ReturnErrorInfo);
                Done(p);
            }
        }

        [Fact]
        public void HdlcFramesCarryTheFcsAndLongAnswersAreSegmented()
        {
            int port = FreePort();
            using (new StandInMeter("--tcp " + port, "meter.txt", "obj 1 0.0.96.128.0.255 2 0981C8" + new string('7', 400)))
            {
                var d = new communication.DLMS();
                string err = "", show = "";
                bool send = false;
                var frames = new List<string>();
                // The counter event fires once for each frame sent or received; show and send are
                // ref variables filled in by the calls below, so each entry records the direction
                // and hex of that frame.
                d.FrameCountAdd += () => frames.Add((send ? "S " : "R ") + show);
                d.Set_IP_Port("127.0.0.1", port, true, "00000000", 17);
                d.SetAddr("16", "01");
                Assert.True(d.Handclasp("", null, ref err, ref show, ref send, 5, 2000), err);
                // The first frame of the handshake is fixed by the addresses set above, so it is
                // compared byte for byte, including its check bytes.
                Assert.Equal("S 7E A0 07 03 21 93 0F 01 7E ", frames[0]);
                frames.Clear();
                // The stored value is "0981C8" plus 400 hex digits, 406 hex digits in all, so the
                // returned value must be 203 long.
                Assert.Equal(203, d.Read("", null, "00010000608000FF0200", false, ref err, ref show, ref send, 5, 2000).Length);
                // Only the first three bytes of each frame are compared: one request is answered
                // by a frame starting "7E A8", a second request follows, and the last answer
                // starts "7E A0", so the answer spans two frames.
                Assert.Equal(new[] { "S 7E A0", "R 7E A8", "S 7E A0", "R 7E A0" }, frames.Select(f => f.Substring(0, 7)));
                Assert.True(d.DISC(ref show, ref send, 5, 2000));
                // The TCP connection is a static member, so it is closed here explicitly after
                // DISC.
                communication.DLMS.tcp.DisConnect();
            }
        }

        [Fact]
        public void ProfileReadByRangeReturnsWholeRowsOneBlockACall()
        {
            int port = FreePort();
            // 60 rows a quarter of an hour apart from 2026-01-01 00:00; the range takes 00:30 to 11:00.
            var rows = Enumerable.Range(0, 60).Select(i => "row 1.0.99.2.0.255 0203090C07EA010104" + (i / 4).ToString("X2") + (i % 4 * 15).ToString("X2") + "000080000006" + i.ToString("X8") + "1100");
            using (new StandInMeter("--tcp " + port, "meter.txt", rows.ToArray()))
            {
                var p = Connect(3, "17", "00000000", port);
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                // The command carries the range as two date-time values, 00:30 and 11:00, matching
                // the rows that should come back.
                p.MeterCmd = "00070100630200FF0201" + "010204020412000809060000010000FF0F02120000" + "090C07EA010104001E0000000000" + "090C07EA0101040B000000000000" + "0100";
                var got = new List<string>();
                bool more = true;
                // The first call asks for a new read (next false); later calls ask for the next
                // block until ReadLoadProfile clears more.
                for (bool next = false; more; next = true)
                    got.Add(p.ReadLoadProfile(ref more, next));
                Assert.True(got.Count > 1);
                // Only the first block has the "012B" prefix, and 0x2B is 43, the row count
                // checked below; the prefix is removed so every block holds whole rows.
                Assert.StartsWith("012B", got[0]);
                got[0] = got[0].Substring(4);
                Assert.All(got, b => Assert.Equal(0, b.Length % 46));
                // Rows 2 to 44 inclusive make 43 rows of 46 hex digits each, with none lost or
                // repeated across blocks.
                Assert.Equal(43 * 46, got.Sum(b => b.Length));
                Assert.StartsWith("0203090C07EA010104001E", got[0]);
                Done(p);
            }
        }

        [Fact]
        public void ModemFrontDialsThenHangsUpOverAPty()
        {
            using (var pty = new Pty())
            using (new StandInMeter("--serial " + pty.Dir + "/meter", "meter.txt"))
            {
                var modem = new Dial.DialClasss();
                Assert.True(modem.OpenCom(pty.Dir + "/com", 9600, "8,1,N"));
                Assert.True(modem.ATE0(100));
                Assert.True(modem.ATX1(100));
                Assert.True(modem.DialUp(100, "0123456"));
                Assert.True(modem.HangUp(100));
                modem.CloseCom();
            }
        }

        [Fact]
        public void DlmsAndIecOverASerialPty()
        {
            using (var pty = new Pty())
            using (new StandInMeter("--serial " + pty.Dir + "/meter", "meter.txt", "model SKAT115 STIROD"))
            {
                var p = Connect(3, "32", "00000000", 0, pty.Dir + "/com");
                string err = "";
                Assert.True(p.ShakingHand(ref err), err);
                p.MeterCmd = "000100002A0000FF0200";
                Assert.Equal(Text("SKAT115 STIROD"), p.Read());
                Done(p);

                // The IEC session reuses the same pty after the DLMS session has closed the port
                // in Done.
                var iec = Connect(1, "17", "00000000", 0, pty.Dir + "/com");
                Assert.True(iec.ShakingHand(ref err), iec.ReturnErrorInfo);
                iec.MeterCmd = "1.8.0";
                iec.WriteData = "";
                Assert.Equal("000123.45*kWh", iec.Read());
                Done(iec);

                var wrong = Connect(1, "17", "11111111", 0, pty.Dir + "/com");
                Assert.False(wrong.ShakingHand(ref err));
                Assert.Equal("Password error!", wrong.ReturnErrorInfo);
                // The handshake failed, so only the port is closed and no meter reset is sent.
                wrong.CloseCom();
            }
        }

        [Fact]
        public void IecExecuteAnsweredWithAnErrorMessageFails()
        {
            using (var pty = new Pty())
            using (var meter = new System.IO.FileStream(pty.Dir + "/meter", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite, 1))
            {
                // The meter end answers the E2 command (up to its ETX and BCC) with an IEC error message.
                var answer = System.Threading.Tasks.Task.Run(() =>
                {
                    // Reads byte by byte until the value 3, then reads one more byte after it.
                    for (int b = 0; b != 3; )
                        b = meter.ReadByte();
                    meter.ReadByte();
                    // The 10 bytes are: the value 2, "(ERROR)", the value 3, and "Z".
                    meter.Write(Encoding.ASCII.GetBytes("\u0002(ERROR)\u0003Z"), 0, 10);
                    meter.Flush();
                });
                var iec = new communication.IEC62056_21 { AcitveFrameCountAddEvent = false };
                iec.Setcom(pty.Dir + "/com", 9600, 7, 1);
                string err = "", show = "";
                bool sendNrec = false;
                Assert.False(iec.ExcuteOrder("", "C.R.1", "", "", false, ref err, ref show, ref sendNrec, 5, 2000));
                // The error answer makes ExcuteOrder return false with the code "Er8" in err.
                Assert.Equal("Er8", err);
                // Waiting on the task confirms that the meter end really got the full command and
                // sent its answer.
                Assert.True(answer.Wait(2000));
                iec.Close_port();
            }
        }
    }
}
