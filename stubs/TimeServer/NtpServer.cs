// Stand-in for the internet time servers: an SNTP server on UDP 127.0.0.1:123 answering with this machine's UTC clock.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class NtpServer
{
    public const string Address = "127.0.0.1";
    static Socket socket;

    // Points InternetTimeUtility at it through env GAME_TIME_SERVER unless that is already set, then binds (with ReuseAddress, so other
    // processes can too) and answers on a background thread; once bound, later calls bind nothing.
    public static void EnsureStarted()
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_TIME_SERVER"))) Environment.SetEnvironmentVariable("GAME_TIME_SERVER", Address);
        lock (typeof(NtpServer))
        {
            if (socket != null) return;
            var s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            try { s.Bind(new IPEndPoint(IPAddress.Parse(Address), 123)); }
            catch (SocketException e) { Console.WriteLine("NtpServer: cannot bind " + Address + ":123 (" + e.SocketErrorCode + ")"); s.Dispose(); return; }
            socket = s;
            new Thread(Serve) { IsBackground = true, Name = "NtpServer" }.Start();
            Console.WriteLine("NtpServer: answering on " + Address + ":123");
        }
    }

    static void Serve()
    {
        var request = new byte[48];
        while (true)
        {
            EndPoint client = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                if (socket.ReceiveFrom(request, ref client) < 48) continue;
                var reply = new byte[48];
                reply[0] = (byte)(request[0] & 0x38 | 4);   // leap 0, the client's version, mode 4 (server)
                reply[1] = 1;                                // stratum 1
                reply[2] = request[2];
                reply[3] = 0xEC;                             // precision about 1 microsecond
                "LOCL"u8.CopyTo(reply.AsSpan(12));
                Array.Copy(request, 40, reply, 24, 8);       // originate = the client's transmit time
                DateTime now = DateTime.UtcNow;
                Put(reply, 16, now);
                Put(reply, 32, now);
                Put(reply, 40, DateTime.UtcNow);
                socket.SendTo(reply, client);
            }
            catch (SocketException) { }
        }
    }

    // NTP timestamp: big-endian seconds since 1900-01-01 UTC, then a 32-bit fraction of a second.
    static void Put(byte[] b, int at, DateTime utc)
    {
        long ticks = (utc - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks;
        ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond), fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
        for (int i = 0; i < 4; i++)
        {
            b[at + 3 - i] = (byte)(seconds >> 8 * i);
            b[at + 7 - i] = (byte)(fraction >> 8 * i);
        }
    }
}
