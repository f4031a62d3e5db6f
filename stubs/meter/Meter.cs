/*
 * Stand-in for the electricity meter (a device that cannot be had here). It plays the meter at
 * the far end of a serial pty or of a TCP port on 127.0.0.1 and computes every answer from the
 * objects in its data file:
 *   - DLMS/COSEM over HDLC (IEC 62056-46): SNRM/UA, DISC, segmentation (128-byte information
 *     fields), AARQ/AARE with no security (client 16), LLS (17/19/32), HLS with the EK (48,
 *     mechanism 2: AES-ECB of the challenge) and HLS-GCM (18, mechanism 5, glo-ciphering),
 *     GET normal/next/with-list with block transfer, range selective access on profile buffers
 *     (blocks cut at whole rows), SET normal and with data blocks, ACTION, image transfer (class 18).
 *   - IEC 62056-21 mode C: "/?addr!", identification, ACK 0 Z 0 (readout) / ACK 0 Z 1 (P0),
 *     P1 password, R1, W1, E2 with BCC, B0.
 *   - an AT-command modem front: AT..., ATD<number> -> CONNECT, +++ -> OK, ATH -> OK; SMS in PDU
 *     mode: AT+CMGS=<n>, "> ", the PDU ended by Ctrl-Z -> +CMGS: <ref>; AT+CMGR=<i> -> the last SMS
 *     sent, delivered back as an SMS-DELIVER from the number it went to.
 *
 * Usage: mono Meter.exe (--tcp PORT | --serial PATH) DATAFILE ["extra data line" ...]
 *   --tcp PORT     listen on 127.0.0.1:PORT (point sys.cfg at it: TCPIP=True, AMIServerIP=127.0.0.1,
 *                  AMIPort=PORT)
 *   --serial PATH  talk on one end of a pty pair, made with
 *                  socat pty,raw,echo=0,link=/tmp/m/meter pty,raw,echo=0,link=/tmp/m/com
 *                  (PATH=/tmp/m/meter; the program's COM port is /tmp/m/com, opened by Mono's
 *                  SerialPort with LD_PRELOAD=stubs/ptyshim/libptyshim.so)
 *   Each extra argument is one more data line, applied after the file (e.g. "model SKAT115 STIRODS",
 *   "clockoffset 3600"). "ready" is printed once the meter listens.
 *
 * Data file: one item a line; '#' starts a comment; hex is case-free, spaces inside hex allowed.
 *   obj <class> <obis a.b.c.d.e.f> <attr> <hex>   an attribute's value as A-XDR Data (tag + value);
 *                                                 SET replaces it; GET/SET of an unlisted one gives
 *                                                 object-undefined
 *   row <obis> <hex>                              one row of profile <obis> (class 7) attr 2, an
 *                                                 A-XDR structure whose first element is the capture
 *                                                 time (09 0C + date-time); rows in time order
 *   act <class> <obis> <method> <result>          a non-zero action result (2 = temporary-failure)
 *   model <text>                                  the model string, as visible-string, at
 *                                                 1 0.0.96.1.1.255 2 and 1 0.0.42.0.0.255 2
 *   lls <text>                                    the LLS password (clients 17, 19, 32)
 *   ek <hex16> / ak <hex16>                       GCM keys (client 18); ek is also the HLS key of 48
 *   systitle <hex8>                               the meter's system title
 *   baseak / baseek / baseiv / baseauth <hex>     keys of the SPODES challenge, class 1
 *                                                 0.0.96.1.127.255 attr 2 = structure of the clock
 *                                                 (09 0C ...) and GCM(clock) cipher + 12-byte tag
 *   clockoffset <seconds>                         the meter clock (class 8 0.0.1.0.0.255 attr 2) is
 *                                                 the PC clock plus this; SET of the clock moves it
 *   iecid <text>                                  IEC identification line (char 4 = baud letter)
 *   iecaddr <text> / iecpassword <text>           IEC device address ("" = any) and P1 password
 *   iecseed <text>                                the operand of the P0 prompt (default 00000000)
 *   iec <code> <value>                            IEC register: R1 "code()" answers "(value)"
 *   imagebits <0|1> [obis]                        the bit that image_transferred_blocks_status shows
 *                                                 for a block not transferred yet: 0 (Blue Book,
 *                                                 default) or 1 (status kept as erased flash: all
 *                                                 ones after initiate, each block clears its bit);
 *                                                 with an obis, only that class 18 object's
 *   A class 18 object whose attribute 2 (image_block_size) is listed runs the meter's one image
 *   transfer: ACTION 1 initiate, 2 image_block_transfer, 3 verify, 4 activate change it, and its
 *   attributes 3, 4, 6 and 7 are computed from it (7: size, identifier, MD5 of the image).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace MeterStub
{
    class Store
    {
        public Dictionary<string, string> Keys = new Dictionary<string, string>();
        public Dictionary<string, string> Obj = new Dictionary<string, string>();
        public Dictionary<string, List<string>> Rows = new Dictionary<string, List<string>>();
        public Dictionary<string, int> Act = new Dictionary<string, int>();
        public List<KeyValuePair<string, string>> Iec = new List<KeyValuePair<string, string>>();
        public ImageTransfer Image = new ImageTransfer();

        public void Line(string line)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#"))
                return;
            string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            string rest = line.Substring(w[0].Length).Trim();
            switch (w[0])
            {
                case "obj": Obj[w[1] + " " + w[2] + " " + w[3]] = Hex(string.Concat(w.Skip(4))); break;
                case "row":
                    if (!Rows.ContainsKey(w[1])) Rows[w[1]] = new List<string>();
                    Rows[w[1]].Add(Hex(string.Concat(w.Skip(2))));
                    break;
                case "act": Act[w[1] + " " + w[2] + " " + w[3]] = int.Parse(w[4]); break;
                case "iec": Iec.Add(new KeyValuePair<string, string>(w[1], line.Substring(line.IndexOf(w[1], 3) + w[1].Length).Trim())); break;
                case "model":
                    string v = "0A" + rest.Length.ToString("X2") + Program.Hex(Encoding.ASCII.GetBytes(rest));
                    Obj["1 0.0.96.1.1.255 2"] = v;
                    Obj["1 0.0.42.0.0.255 2"] = v;
                    break;
                default: Keys[w[0]] = rest; break;
            }
        }

        static string Hex(string s) { return s.Replace(" ", "").ToUpper(); }
        public string Key(string k, string dflt = "") { string v; return Keys.TryGetValue(k, out v) ? v : dflt; }
        public byte[] HexKey(string k) { return Program.FromHex(Hex(Key(k))); }
        public DateTime Clock() { return DateTime.Now.AddSeconds(double.Parse(Key("clockoffset", "0"))); }
    }

    /// <summary>The meter's one image transfer process (class 18), kept across associations.</summary>
    class ImageTransfer
    {
        int status, count; // attribute 6: 0 not initiated, 1 initiated, 3/4 verification successful/failed, 6 activated
        long size;
        string id = "";
        Dictionary<int, string> blocks = new Dictionary<int, string>();

        static long U32(byte[] b, int p) { return (long)(uint)(b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3]); }

        /// <summary>Method m with its parameter p (A-XDR); returns the action result (250 = other reason).</summary>
        public int Action(int m, byte[] p, int blockSize)
        {
            if (m == 1)
            {
                // structure { image_identifier octet-string, image_size double-long-unsigned }
                int q = 3, n = Program.ReadLen(p, ref q);
                if (p[q + n] != 0x06) return 12; // type-unmatched: the identifier's length is not its own
                id = Program.Hex(p.Skip(q).Take(n).ToArray());
                size = U32(p, q + n + 1);
                count = (int)((size + blockSize - 1) / blockSize);
                blocks.Clear();
                status = 1;
                return 0;
            }
            if (m == 2)
            {
                // structure { image_block_number double-long-unsigned, image_block_value octet-string }
                int no = (int)U32(p, 3), q = 8, n = Program.ReadLen(p, ref q);
                if (q + n != p.Length) return 12; // type-unmatched: the block's length is not its own
                if ((status != 1 && status != 4) || no >= count) return 250;
                blocks[no] = Program.Hex(p.Skip(q).Take(n).ToArray());
                status = 1; // after a failed verification the missing blocks may follow
                return 0;
            }
            if (m == 3 && status != 0) { status = blocks.Count == count ? 3 : 4; return 0; }
            if (m == 4 && (status == 3 || status == 6)) { status = 6; return 0; }
            return 250;
        }

        /// <summary>Attribute 3, 4, 6 or 7 as A-XDR Data.</summary>
        public string Attribute(int attr, bool erased)
        {
            if (attr == 3)
            {
                string bits = string.Concat(Enumerable.Range(0, (count + 7) / 8 * 8).Select(i => (i < count && blocks.ContainsKey(i)) != erased ? "1" : "0"));
                return "04" + Program.Len(count) + string.Concat(Enumerable.Range(0, bits.Length / 8).Select(k => Convert.ToByte(bits.Substring(8 * k, 8), 2).ToString("X2")));
            }
            if (attr == 4) return "06" + Enumerable.Range(0, count + 1).First(i => !blocks.ContainsKey(i)).ToString("X8");
            if (attr == 6) return "16" + status.ToString("X2");
            if (status != 3 && status != 6) return "0100";
            string image = string.Concat(Enumerable.Range(0, count).Select(i => blocks[i]));
            byte[] md5 = MD5.Create().ComputeHash(Program.FromHex(image.Substring(0, (int)Math.Min(image.Length, 2 * size))));
            return "01010203" + "06" + size.ToString("X8") + "09" + Program.Len(id.Length / 2) + id + "0910" + Program.Hex(md5);
        }
    }

    /// <summary>A byte channel: Read returns -1 when closed, 0 on timeout.</summary>
    interface IPort
    {
        int Read(byte[] b, int timeoutMs);
        void Write(byte[] b);
    }

    class TcpPort : IPort
    {
        Socket s;
        public TcpPort(Socket s) { this.s = s; }
        public int Read(byte[] b, int t)
        {
            if (!s.Poll(t < 0 ? -1 : t * 1000, SelectMode.SelectRead)) return 0;
            int n = s.Receive(b);
            return n == 0 ? -1 : n;
        }
        public void Write(byte[] b) { s.Send(b); }
    }

    class PtyPort : IPort
    {
        [StructLayout(LayoutKind.Sequential)] struct PollFd { public int fd; public short events, revents; }
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc", SetLastError = true)] static extern int poll(ref PollFd fds, uint n, int timeout);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] b, IntPtr n);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] b, IntPtr n);
        int fd;
        public PtyPort(string path)
        {
            fd = open(path, 2 | 0x100); // O_RDWR | O_NOCTTY
            if (fd < 0) throw new IOException("cannot open " + path);
        }
        public int Read(byte[] b, int t)
        {
            PollFd p = new PollFd { fd = fd, events = 1 };
            if (poll(ref p, 1, t) <= 0) return 0;
            int n = (int)read(fd, b, (IntPtr)b.Length);
            if (n <= 0) { Thread.Sleep(50); return 0; }
            return n;
        }
        public void Write(byte[] b) { write(fd, b, (IntPtr)b.Length); }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Store store = new Store();
            foreach (string l in File.ReadAllLines(args[2]).Concat(args.Skip(3)))
                store.Line(l);
            if (args[0] == "--serial")
            {
                IPort port = new PtyPort(args[1]);
                Console.WriteLine("ready");
                new Session(store, port).Run();
                return;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[1]));
            listener.Start();
            Console.WriteLine("ready");
            while (true)
            {
                Socket s = listener.AcceptSocket();
                new Thread(() => { try { new Session(store, new TcpPort(s)).Run(); } catch (Exception) { } s.Close(); }) { IsBackground = true }.Start();
            }
        }

        public static string Hex(byte[] b) { return BitConverter.ToString(b).Replace("-", ""); }
        public static byte[] FromHex(string h)
        {
            byte[] r = new byte[h.Length / 2];
            for (int i = 0; i < r.Length; i++) r[i] = Convert.ToByte(h.Substring(2 * i, 2), 16);
            return r;
        }
        public static string Len(int n) { return n < 0x80 ? n.ToString("X2") : n < 0x100 ? "81" + n.ToString("X2") : "82" + n.ToString("X4"); }
        public static int ReadLen(byte[] b, ref int p)
        {
            int n = b[p++];
            if (n < 0x80) return n;
            int v = 0;
            for (int k = n & 0x7F; k > 0; k--) v = v << 8 | b[p++];
            return v;
        }
        /// <summary>Returns the offset after the A-XDR Data element starting at p.</summary>
        public static int Skip(byte[] b, int p)
        {
            int tag = b[p++];
            switch (tag)
            {
                case 0x00: return p;
                case 0x01:
                case 0x02:
                    for (int n = ReadLen(b, ref p); n > 0; n--) p = Skip(b, p);
                    return p;
                case 0x04: { int n = ReadLen(b, ref p); return p + (n + 7) / 8; }
                case 0x09: case 0x0A: case 0x0C: { int n = ReadLen(b, ref p); return p + n; }
                case 0x05: case 0x06: case 0x17: case 0x1B: return p + 4;
                case 0x10: case 0x12: return p + 2;
                case 0x14: case 0x15: case 0x18: return p + 8;
                case 0x19: return p + 12;
                case 0x1A: return p + 5;
                default: return p + 1;
            }
        }
        public static string DateTimeHex(DateTime t)
        {
            int dow = t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek;
            return t.Year.ToString("X4") + t.Month.ToString("X2") + t.Day.ToString("X2") + dow.ToString("X2") + t.Hour.ToString("X2") + t.Minute.ToString("X2") + t.Second.ToString("X2") + "00800000";
        }
        /// <summary>Sortable key of a date-time (hex, 12 bytes): year month day hour minute second.</summary>
        public static string TimeKey(string h) { return h.Substring(0, 8) + h.Substring(10, 6); }
    }

    class Session
    {
        Store st;
        IPort port;
        // HDLC
        bool connected;
        byte ns, nr;
        byte[] client, server;
        List<byte> rx = new List<byte>();
        Queue<byte[]> tx = new Queue<byte[]>();
        // Association
        int assoc; // 0 none, 1 waiting for the HLS reply, 2 open
        int mech, maxPdu = 0xFFFF;
        byte sc;
        byte[] ctos, stoc, clientTitle;
        uint fc = 1;
        List<string> blocks = new List<string>();
        string setKey, setData;
        // IEC
        bool iecLogged;
        // SMS in PDU mode: after AT+CMGS the PDU comes, ended by Ctrl-Z; message 1 is the last one sent
        bool smsText;
        string smsPdu;
        int smsRef;

        public Session(Store st, IPort port) { this.st = st; this.port = port; }

        public void Run()
        {
            List<byte> buf = new List<byte>();
            byte[] b = new byte[4096];
            while (true)
            {
                int n = port.Read(b, buf.Count == 0 ? -1 : 300);
                if (n < 0) return;
                buf.AddRange(b.Take(n));
                int used;
                lock (st)
                    try
                    {
                        while (buf.Count > 0 && (used = Handle(buf.ToArray(), n == 0)) > 0)
                            buf.RemoveRange(0, Math.Min(used, buf.Count));
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                        buf.Clear();
                    }
                if (n == 0) buf.Clear();
            }
        }

        /// <summary>Handles the message at the start of b; returns the bytes used, 0 when incomplete.</summary>
        int Handle(byte[] b, bool quiet)
        {
            string s = Encoding.ASCII.GetString(b);
            if (smsText)
            {
                int z = s.IndexOf('\u001A');
                if (z < 0) return 0;
                smsText = false;
                smsPdu = s.Substring(0, z).Trim();
                Send("\r\n+CMGS: " + (++smsRef) + "\r\n\r\nOK\r\n");
                return z + 1;
            }
            if (b[0] == 0x7E)
            {
                if (b.Length < 3) return 0;
                int len = ((b[1] & 7) << 8 | b[2]) + 2;
                if (b.Length < len) return 0;
                Hdlc(b.Take(len).ToArray());
                return len;
            }
            if (s.StartsWith("AT", StringComparison.OrdinalIgnoreCase))
            {
                int e = s.IndexOf('\r');
                if (e < 0) return 0;
                string cmd = s.Substring(0, e).ToUpper();
                if (cmd.StartsWith("AT+CMGS="))
                {
                    smsText = true;
                    Send("\r\n> ");
                    return e + 1;
                }
                if (cmd.StartsWith("AT+CMGR=") && smsPdu != null)
                {
                    string deliver = SmsDeliver(smsPdu);
                    Send("\r\n+CMGR: 1,," + (deliver.Length / 2 - 1) + "\r\n" + deliver + "\r\n\r\nOK\r\n");
                    return e + 1;
                }
                Send(cmd.StartsWith("ATD") ? "\r\nCONNECT 9600\r\n" : "\r\nOK\r\n");
                return e + 1;
            }
            if (s.StartsWith("+++")) { Send("\r\nOK\r\n"); return 3; }
            if (b[0] == '/')
            {
                int e = s.IndexOf('\n');
                if (e < 0) return 0;
                string addr = s.Substring(2, Math.Max(0, s.IndexOf('!') - 2));
                iecLogged = false;
                if (addr == "" || st.Key("iecaddr") == "" || addr == st.Key("iecaddr"))
                    Send(st.Key("iecid", "/SKT5MT302") + "\r\n");
                return e + 1;
            }
            if (b[0] == 0x06)
            {
                if (b.Length == 1) return quiet ? 1 : 0;
                int e = s.IndexOf('\n');
                if (e < 0) return 0;
                if (b[3] == '1')
                    Send(Iec("\u0001P0\u0002(" + st.Key("iecseed", "00000000") + ")\u0003"));
                else
                    Send(Iec("\u0002" + string.Concat(st.Iec.Select(kv => kv.Key + "(" + kv.Value + ")\r\n")) + "!\r\n\u0003"));
                return e + 1;
            }
            if (b[0] == 0x01)
            {
                int e = s.IndexOfAny(new[] { '\u0003', '\u0004' });
                if (e < 0 || b.Length < e + 2) return 0;
                byte bcc = 0;
                for (int i = 1; i <= e; i++) bcc ^= b[i];
                string cmd = s.Substring(1, 2), body = s.IndexOf('\u0002') > 0 ? s.Substring(s.IndexOf('\u0002') + 1, e - s.IndexOf('\u0002') - 1) : "";
                if (bcc != b[e + 1]) Send("\u0015");
                else IecCommand(cmd, body);
                return e + 2;
            }
            return 1;
        }

        void IecCommand(string cmd, string body)
        {
            string code = body.IndexOf('(') >= 0 ? body.Substring(0, body.IndexOf('(')) : body;
            string value = body.IndexOf('(') >= 0 ? body.Substring(body.IndexOf('(') + 1).TrimEnd(')') : "";
            int i = st.Iec.FindIndex(kv => kv.Key == code);
            switch (cmd)
            {
                case "P1":
                    iecLogged = value == st.Key("iecpassword", "00000000");
                    Send(iecLogged ? "\u0006" : Iec("\u0002(password not right)\u0003"));
                    break;
                case "R1":
                    Send(Iec("\u0002(" + (i >= 0 ? st.Iec[i].Value : "ER:NOT SUPPORT") + ")\u0003"));
                    break;
                case "W1":
                    if (!iecLogged) { Send(Iec("\u0002(ER:NOT ENOUGH ACCESS LEVEL)\u0003")); break; }
                    if (i >= 0) st.Iec[i] = new KeyValuePair<string, string>(code, value);
                    else st.Iec.Add(new KeyValuePair<string, string>(code, value));
                    Send("\u0006");
                    break;
                case "E2": Send(iecLogged ? "\u0006" : "\u0015"); break;
                case "B0": iecLogged = false; break;
                default: Send("\u0015"); break;
            }
        }

        static string Iec(string frame)
        {
            char bcc = (char)0;
            for (int i = 1; i < frame.Length; i++) bcc ^= frame[i];
            return frame + bcc;
        }

        void Send(string s) { port.Write(Encoding.ASCII.GetBytes(s)); }

        /// <summary>The SMS-DELIVER of an SMS-SUBMIT PDU (one-octet validity period), from the number it was sent to.</summary>
        static string SmsDeliver(string submit)
        {
            int p = 2 + Convert.ToInt32(submit.Substring(0, 2), 16) * 2 + 4;
            int addr = 4 + (Convert.ToInt32(submit.Substring(p, 2), 16) + 1) / 2 * 2;
            string t = DateTime.Now.ToString("yyMMddHHmmss") + "00", ts = "";
            for (int i = 0; i < t.Length; i += 2) ts += t[i + 1].ToString() + t[i];
            return "0004" + submit.Substring(p, addr + 4) + ts + submit.Substring(p + addr + 6);
        }

        // ---------------------------------------------------------------- HDLC
        void Hdlc(byte[] f)
        {
            int p = 3;
            while ((f[p] & 1) == 0) p++;
            server = f.Skip(3).Take(p - 2).ToArray();
            client = new[] { f[p + 1] };
            byte ctl = f[p + 2];
            if (Fcs(f, 1, f.Length - 4) != (f[f.Length - 3] | f[f.Length - 2] << 8)) return;
            byte[] info = f.Length > p + 8 ? f.Skip(p + 5).Take(f.Length - p - 8).ToArray() : new byte[0];
            if (ctl == 0x93)
            {
                connected = true;
                ns = nr = 0;
                assoc = 0;
                rx.Clear();
                tx.Clear();
                Frame(0x73, Program.FromHex("818012050180060180070400000001080400000001"), false);
            }
            else if (ctl == 0x53)
            {
                Frame((byte)(connected ? 0x73 : 0x1F), new byte[0], false);
                connected = false;
                assoc = 0;
            }
            else if (!connected) Frame(0x1F, new byte[0], false);
            else if ((ctl & 0x0F) == 0x01)
            {
                if (tx.Count > 0) SendNext();
            }
            else if ((ctl & 1) == 0)
            {
                nr = (byte)(((ctl >> 1) + 1) & 7);
                rx.AddRange(info);
                if ((f[1] & 0x08) != 0) { Frame((byte)(nr << 5 | 0x11), new byte[0], false); return; }
                byte[] apdu = rx.Skip(3).ToArray();
                rx.Clear();
                byte[] reply = Apdu(apdu);
                if (reply == null) return;
                byte[] all = new byte[] { 0xE6, 0xE7, 0x00 }.Concat(reply).ToArray();
                for (int i = 0; i < all.Length; i += 128)
                    tx.Enqueue(all.Skip(i).Take(128).ToArray());
                SendNext();
            }
        }

        void SendNext()
        {
            byte[] part = tx.Dequeue();
            Frame((byte)(nr << 5 | 0x10 | ns << 1), part, tx.Count > 0);
            ns = (byte)((ns + 1) & 7);
        }

        void Frame(byte ctl, byte[] info, bool seg)
        {
            List<byte> f = new List<byte>();
            int len = 6 + server.Length + (info.Length > 0 ? info.Length + 2 : 0);
            f.Add((byte)(0xA0 | (seg ? 8 : 0) | len >> 8));
            f.Add((byte)len);
            f.AddRange(client);
            f.AddRange(server);
            f.Add(ctl);
            if (info.Length > 0) { AddFcs(f); f.AddRange(info); }
            AddFcs(f);
            f.Insert(0, 0x7E);
            f.Add(0x7E);
            port.Write(f.ToArray());
        }

        static void AddFcs(List<byte> f)
        {
            ushort c = Fcs(f.ToArray(), 0, f.Count);
            f.Add((byte)c);
            f.Add((byte)(c >> 8));
        }

        static ushort Fcs(byte[] b, int off, int len)
        {
            int crc = 0xFFFF;
            for (int i = off; i < off + len; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1;
            }
            return (ushort)~crc;
        }

        // ---------------------------------------------------------------- COSEM
        byte[] Apdu(byte[] a)
        {
            if (a[0] == 0x60) return Aarq(a);
            if (a[0] == 0xC8 || a[0] == 0xC9 || a[0] == 0xCB)
            {
                if (mech != 5) return null;
                byte[] plain = Unprotect(a);
                return plain == null ? null : Protect(Service(plain));
            }
            if (mech == 5 || (a[0] != 0xC0 && a[0] != 0xC1 && a[0] != 0xC3)) return null;
            return Service(a);
        }

        byte[] Aarq(byte[] a)
        {
            int ctx = 1, m = 0;
            byte[] auth = null, ui = null;
            clientTitle = null;
            for (int p = 2; p + 1 < a.Length; p += 2 + a[p + 1])
            {
                byte[] v = a.Skip(p + 2).Take(a[p + 1]).ToArray();
                if (a[p] == 0xA1) ctx = v[v.Length - 1];
                if (a[p] == 0xA6) clientTitle = v.Skip(2).ToArray();
                if (a[p] == 0x8B) m = v[v.Length - 1];
                if (a[p] == 0xAC) auth = v.Skip(2).ToArray();
                if (a[p] == 0xBE) ui = v.Skip(2).ToArray();
            }
            int sap = client[0] >> 1;
            int want = sap == 16 ? 0 : sap == 18 ? 5 : sap == 48 ? 2 : 1;
            int diag = m != want ? (m == 0 ? 14 : 11) : (m == 5) != (ctx == 3) ? 2 : 0;
            mech = m;
            if (diag == 0 && m == 1 && Encoding.ASCII.GetString(auth) != st.Key("lls")) diag = 13;
            if (diag == 0 && m == 5)
            {
                sc = ui[2 + (ui[1] >= 0x80 ? ui[1] - 0x80 : 0)];
                ui = Unprotect(ui);
                if (ui == null) diag = 13;
            }
            if (diag == 0) maxPdu = ui[ui.Length - 2] << 8 | ui[ui.Length - 1];
            string r = "A1090607608574050801" + ctx.ToString("X2") + "A2030201" + (diag == 0 ? "00" : "01") + "A305A1030201" + diag.ToString("X2");
            assoc = diag != 0 ? 0 : m >= 2 ? 1 : 2;
            if (diag == 0)
            {
                if (m == 5) r += "A40A0408" + st.Key("systitle").Replace(" ", "");
                if (m >= 2)
                {
                    ctos = auth;
                    stoc = new byte[16];
                    new RNGCryptoServiceProvider().GetBytes(stoc);
                    r += "880207808907608574050802" + m.ToString("X2") + "AA1280" + "10" + Program.Hex(stoc);
                }
                byte[] init = Program.FromHex("0800065F1F0400007E1F04000007");
                string u = Program.Hex(m == 5 ? Protect(init) : init);
                r += "BE" + (u.Length / 2 + 2).ToString("X2") + "04" + (u.Length / 2).ToString("X2") + u;
            }
            return Program.FromHex("61" + (r.Length / 2).ToString("X2") + r);
        }

        byte[] Service(byte[] a)
        {
            string inv = a[2].ToString("X2");
            string h = Program.Hex(a);
            if (assoc == 0 || (assoc == 1 && !h.StartsWith("C301", StringComparison.Ordinal))) return null;
            if (a[0] == 0xC0 && a[1] == 0x01)
            {
                string v = Value(a, 3);
                if (v == null) return Program.FromHex("C401" + inv + "0104");
                int room = Math.Min(maxPdu, 0x400) - 32;
                if (v.Length / 2 <= room) return Program.FromHex("C401" + inv + "00" + v);
                blocks.Clear();
                if (a[3] == 0 && a[4] == 7 && a[11] == 2)
                {
                    // profile buffer: cut at whole rows, the array header goes with the first block
                    byte[] b = Program.FromHex(v);
                    int p = 1;
                    Program.ReadLen(b, ref p);
                    string cur = v.Substring(0, 2 * p);
                    for (int q = p; q < b.Length; q = p)
                    {
                        p = Program.Skip(b, q);
                        if (cur.Length > 0 && cur.Length / 2 + p - q > room) { blocks.Add(cur); cur = ""; }
                        cur += v.Substring(2 * q, 2 * (p - q));
                    }
                    blocks.Add(cur);
                }
                else
                    for (int i = 0; i < v.Length; i += room * 2) blocks.Add(v.Substring(i, Math.Min(room * 2, v.Length - i)));
                return Block(inv, 1);
            }
            if (a[0] == 0xC0 && a[1] == 0x02)
            {
                int n = (int)(a[3] << 24 | a[4] << 16 | a[5] << 8 | a[6]) + 1;
                return n <= blocks.Count ? Block(inv, n) : Program.FromHex("C402" + inv + "01" + n.ToString("X8") + "0113");
            }
            if (a[0] == 0xC0 && a[1] == 0x03)
            {
                string r = "C403" + inv + a[3].ToString("X2");
                for (int i = 0; i < a[3]; i++)
                {
                    string v = Value(a, 4 + 10 * i);
                    r += v == null ? "0104" : "00" + v;
                }
                return Program.FromHex(r);
            }
            if (a[0] == 0xC1 && a[1] == 0x01)
                return Program.FromHex("C501" + inv + Set(Key(a, 3), h.Substring(26)));
            if (a[0] == 0xC1 && (a[1] == 0x02 || a[1] == 0x03))
            {
                int p = a[1] == 0x02 ? 13 : 3;
                if (a[1] == 0x02) { setKey = Key(a, 3); setData = ""; }
                bool last = a[p] != 0;
                string no = h.Substring(2 * p + 2, 8);
                p += 5;
                int n = Program.ReadLen(a, ref p);
                setData += h.Substring(2 * p, 2 * n);
                return Program.FromHex(last ? "C503" + inv + Set(setKey, setData) + no : "C502" + inv + no);
            }
            if (a[0] == 0xC3 && a[1] == 0x01)
            {
                string k = Key(a, 3);
                if (k == "15 0.0.40.0.0.255 1") return Hls(inv, a.Skip(13).ToArray());
                int res;
                string size = k.StartsWith("18 ") ? k.Substring(0, k.LastIndexOf(' ')) + " 2" : "";
                if (!st.Act.TryGetValue(k, out res) && st.Obj.ContainsKey(size))
                    res = st.Image.Action(a[11], a.Skip(13).ToArray(), Convert.ToInt32(st.Obj[size].Substring(2), 16));
                return Program.FromHex("C701" + inv + res.ToString("X2"));
            }
            return null;
        }

        byte[] Block(string inv, int n)
        {
            string raw = blocks[n - 1];
            return Program.FromHex("C402" + inv + (n == blocks.Count ? "01" : "00") + n.ToString("X8") + "00" + Program.Len(raw.Length / 2) + raw);
        }

        /// <summary>"class obis attr" of the descriptor at p (class 2, LN 6, attribute/method 1).</summary>
        static string Key(byte[] a, int p)
        {
            return (a[p] << 8 | a[p + 1]) + " " + string.Join(".", a.Skip(p + 2).Take(6)) + " " + a[p + 8];
        }

        /// <summary>The value of the attribute described at p (selective access after it), or null.</summary>
        string Value(byte[] a, int p)
        {
            string k = Key(a, p);
            string[] w = k.Split(' ');
            if (k == "8 0.0.1.0.0.255 2") return "090C" + Program.DateTimeHex(st.Clock());
            if (k == "1 0.0.96.1.127.255 2")
            {
                string t = Program.DateTimeHex(st.Clock());
                string c = new Encrpty.Encrpty().Encrpty_AES128(t, st.Key("baseak"), st.Key("baseek"), st.Key("baseiv"), st.Key("baseauth"));
                return "0202090C" + t + "09" + Program.Len(c.Length / 2) + c;
            }
            if (w[0] == "7" && w[2] == "2" && st.Rows.ContainsKey(w[1]))
            {
                IEnumerable<string> rows = st.Rows[w[1]];
                if (a.Length > p + 10 && a[p + 9] == 1 && a[p + 10] == 1)
                {
                    // range_descriptor: structure { restricting object, from, to, selected values }
                    int q = Program.Skip(a, p + 13);
                    string from = Program.TimeKey(Program.Hex(a.Skip(q + 2).Take(12).ToArray()));
                    q = Program.Skip(a, q);
                    string to = Program.TimeKey(Program.Hex(a.Skip(q + 2).Take(12).ToArray()));
                    rows = rows.Where(r => string.CompareOrdinal(Program.TimeKey(r.Substring(8, 24)), from) >= 0 && string.CompareOrdinal(Program.TimeKey(r.Substring(8, 24)), to) <= 0).ToList();
                }
                return "01" + Program.Len(rows.Count()) + string.Concat(rows);
            }
            if (w[0] == "18" && new[] { "3", "4", "6", "7" }.Contains(w[2]) && st.Obj.ContainsKey("18 " + w[1] + " 2"))
                return st.Image.Attribute(int.Parse(w[2]), st.Key("imagebits") == "1" || st.Key("imagebits") == "1 " + w[1]);
            string v;
            return st.Obj.TryGetValue(k, out v) ? v : null;
        }

        string Set(string k, string data)
        {
            if (k == "8 0.0.1.0.0.255 2")
            {
                string t = data.Substring(4);
                Func<int, int, int> n = (o, l) => Convert.ToInt32(t.Substring(o, l), 16);
                DateTime d = new DateTime(n(0, 4), n(4, 2), n(6, 2), n(10, 2), n(12, 2), n(14, 2) == 0xFF ? 0 : n(14, 2));
                st.Keys["clockoffset"] = ((int)(d - DateTime.Now).TotalSeconds).ToString();
                return "00";
            }
            if (!st.Obj.ContainsKey(k)) return "04";
            st.Obj[k] = data;
            return "00";
        }

        /// <summary>reply_to_HLS_authentication: checks f(StoC), answers f(CtoS).</summary>
        byte[] Hls(string inv, byte[] param)
        {
            byte[] f = param.Skip(2).ToArray(), reply;
            if (mech == 2)
            {
                if (Program.Hex(f) != Program.Hex(Ecb(stoc))) { assoc = 0; return Program.FromHex("C701" + inv + "03"); }
                reply = Ecb(ctos);
            }
            else
            {
                byte[] fcb = f.Skip(1).Take(4).ToArray();
                if (Program.Hex(f.Skip(5).ToArray()) != Program.Hex(Gcm(clientTitle, fcb, stoc, new byte[0]))) { assoc = 0; return Program.FromHex("C701" + inv + "03"); }
                byte[] mfc = Counter();
                reply = new[] { sc }.Concat(mfc).Concat(Gcm(st.HexKey("systitle"), mfc, ctos, new byte[0])).ToArray();
            }
            assoc = 2;
            return Program.FromHex("C701" + inv + "000100" + "09" + reply.Length.ToString("X2") + Program.Hex(reply));
        }

        byte[] Ecb(byte[] d)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.Zeros;
                aes.Key = st.HexKey("ek");
                return aes.CreateEncryptor().TransformFinalBlock(d, 0, d.Length);
            }
        }

        byte[] Counter()
        {
            uint v = fc++;
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        byte[] Gcm(byte[] title, byte[] fcb, byte[] aad, byte[] msg)
        {
            return Program.FromHex(new Encrpty.Encrpty().Encrpty_AES128(Program.Hex(msg), st.Key("ak").Replace(" ", "") + Program.Hex(aad), st.Key("ek").Replace(" ", ""), Program.Hex(title) + Program.Hex(fcb), sc.ToString("X2")));
        }

        byte[] Protect(byte[] apdu)
        {
            if (apdu == null) return null;
            byte[] fcb = Counter(), title = st.HexKey("systitle");
            byte[] body = (sc & 0x20) != 0 ? Gcm(title, fcb, new byte[0], apdu) : apdu.Concat(Gcm(title, fcb, apdu, new byte[0])).ToArray();
            byte tag = (byte)(apdu[0] == 0x08 ? 0x28 : apdu[0] + 8);
            return new[] { tag }.Concat(Program.FromHex(Program.Len(body.Length + 5))).Concat(new[] { sc }).Concat(fcb).Concat(body).ToArray();
        }

        /// <summary>Deciphers a glo- APDU from the client; null when its tag does not check.</summary>
        byte[] Unprotect(byte[] a)
        {
            int p = 1, n = Program.ReadLen(a, ref p);
            byte[] fcb = a.Skip(p + 1).Take(4).ToArray(), body = a.Skip(p + 5).Take(n - 5).ToArray();
            byte[] plain = body.Take(body.Length - 12).ToArray();
            if ((sc & 0x20) != 0) plain = Gcm(clientTitle, fcb, new byte[0], plain).Take(plain.Length).ToArray();
            byte[] check = (sc & 0x20) != 0 ? Gcm(clientTitle, fcb, new byte[0], plain) : plain.Concat(Gcm(clientTitle, fcb, plain, new byte[0])).ToArray();
            return Program.Hex(check) == Program.Hex(body) ? plain : null;
        }
    }
}
