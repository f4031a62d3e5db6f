using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using NetComm;

/// <summary>
/// NetComm example: its TCP listener with its TCP client and its TLS server with its TLS client
/// on 127.0.0.1, each echoing a message back; then, given a serial port name, its SMS sender
/// ComPortSMS against an AT modem on that port: it sends one SMS in PDU mode and reads message 1.
/// The TLS certificates are the small PEM files in certs/ (made once with openssl, P-256).
/// </summary>
class Program
{
    static int Main(string[] args)
    {
        bool ok = TcpExchange(15101);
        ok = TlsExchange(15102, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs")) && ok;
        if (args.Length > 0)
            ok = SmsExchange(args[0]) && ok;
        else
            Console.WriteLine("SMS: skipped, give the modem's serial port as argument");
        Console.WriteLine(ok ? "all exchanges done" : "an exchange failed");
        return ok ? 0 : 1;
    }

    static void Echo(object sender, ListenEventArgs e)
    {
        e.Channel.Send(Encoding.ASCII.GetBytes("echo " + Encoding.ASCII.GetString(e.Channel.ByteData)));
    }

    static bool TcpExchange(ushort port)
    {
        TcpListenSvr server = new TcpListenSvr(port);
        server.RecvData += Echo;
        server.StartListen();

        Tcp client = new Tcp();
        string reply = null;
        ManualResetEvent connected = new ManualResetEvent(false), got = new ManualResetEvent(false);
        client.ClinetConnect += (s, e) => connected.Set();
        client.ClientRecvData += (s, e) => { reply = Encoding.ASCII.GetString(e.Channel.ByteData); got.Set(); };
        client.Connect("127.0.0.1", port);
        if (connected.WaitOne(5000))
            client.Send(Encoding.ASCII.GetBytes("hello tcp"));
        got.WaitOne(5000);
        client.Close();
        server.Stop();
        Console.WriteLine("TCP: sent 'hello tcp', got '" + reply + "'");
        return reply == "echo hello tcp";
    }

    static bool TlsExchange(int port, string certs)
    {
        TlsServer server = new TlsServer(IPAddress.Loopback, port);
        server.str_sub_ca_pem_path = Path.Combine(certs, "sub_ca.pem");
        server.str_server_pem_path = Path.Combine(certs, "server.pem");
        server.str_server_key_pem_path = Path.Combine(certs, "server_key.pem");
        server.RecvData += Echo;
        server.StartListen();

        TlsClientChannel client = new TlsClientChannel();
        client.str_client_pem_path = Path.Combine(certs, "client.pem");
        client.str_client_key_pem_path = Path.Combine(certs, "client_key.pem");
        client.str_sub_ca_pem_path = Path.Combine(certs, "sub_ca.pem");
        string reply = null;
        bool connected = false;
        ManualResetEvent got = new ManualResetEvent(false);
        client.ClientConnect += (s, e) => connected = true;
        client.ClientRecvData += (s, e) => { reply = Encoding.ASCII.GetString(e.Channel.ByteData); got.Set(); };
        // The server listens from its own thread: try again until it is up.
        for (int i = 0; i < 20 && !connected; i++)
        {
            client.Connect("127.0.0.1", port);
            if (!connected) Thread.Sleep(250);
        }
        if (connected)
            client.Send(Encoding.ASCII.GetBytes("hello tls"));
        got.WaitOne(5000);
        client.Close();
        server.Stop();
        Console.WriteLine("TLS: sent 'hello tls', got '" + reply + "'");
        return reply == "echo hello tls";
    }

    // Mono's SerialPort never raises DataReceived: hand the modem's answers to ComPortSMS here.
    static void TakeAnswers(ComPortSMS modem)
    {
        if (modem.Port.BytesToRead > 0)
            modem.DataEvent(modem.Port, null);
    }

    static bool SmsExchange(string portName)
    {
        ComPortSMS modem = new ComPortSMS(portName);
        modem.StartListen();
        if (!modem.IsOpen)
        {
            Console.WriteLine("SMS: cannot open " + portName);
            return false;
        }
        SMSInfo sms = new SMSInfo();
        sms.EndTel = "+70000000001";
        sms.Message = "hello sms";
        modem.Send(sms);
        TakeAnswers(modem);
        modem.ReadSMS(1);
        TakeAnswers(modem);
        foreach (string line in modem.GetMsg())
            Console.Write("SMS: " + line);
        string received = modem.SMSList.Count > 0 ? ((SMSInfo)modem.SMSList[0]).Message : null;
        Console.WriteLine("SMS: sent PDU " + sms.MessageResult + ", read message 1: '" + received + "'");
        modem.Close();
        return string.Join("", (string[])modem.GetMsg().ToArray(typeof(string))).Contains("+CMGS:") && received != null;
    }
}
