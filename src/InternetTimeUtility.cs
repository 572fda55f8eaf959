/*
 * Fetches the current UTC time over NTP and broadcasts it through OnInternetTimeIsReady. Reload
 * clears the result and starts UpdateTimeFromInternet, which walks the server list, pausing before
 * each server and between full passes, until one reply succeeds. GetNetworkTime sends one UDP
 * request and polls each frame until ReceiveCallback clears receiving or the timeout passes. It
 * leaves the parsed result in dateStatic, which the outer loop reads after the inner coroutine
 * finishes. The measured round trip is added to the reply before it is stored and announced.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using UnityEngine;

public class InternetTimeUtility : MonoBehaviour
{
    /// <summary>
    /// Pause in seconds after a full pass over every server fails, before the next pass starts.
    /// </summary>
    readonly float TIME_FOR_TRY_AGAIN = 3.0f;
    /// <summary>
    /// Unscaled wait before each server attempt, including the first one.
    /// </summary>
    readonly float TIME_BETWEEN_SERVER = 0.5f;

    /// <summary>
    /// Upper bound on polling for a reply, measured with realtimeSinceStartup so Time.timeScale
    /// does not affect it.
    /// </summary>
    readonly float TIME_OUT_IN_SECONDS = 4.5f;
    float timeWhenRequestStart;
    float timeWhenRequestBack = -1.0f;

    /// <summary>
    /// A non-empty GAME_TIME_SERVER environment variable replaces the whole list with that single
    /// address; IPAddress.Parse throws on a malformed value when the component is constructed.
    /// </summary>
    byte[][] ipServers = Environment.GetEnvironmentVariable("GAME_TIME_SERVER") is { Length: > 0 } ts ? new[] { IPAddress.Parse(ts).GetAddressBytes() } : new byte[][]{
		new byte[] {23, 102, 23, 44}, 
		new byte[] {24, 56, 178, 140}, 
		new byte[] {131, 107, 13, 100}, 
		new byte[] {64, 113, 32, 5},
		new byte[] {198, 60, 73, 8}
	};

    public static event InternetTimeIsReady OnInternetTimeIsReady;

    /// <summary>
    /// Null until a server answers; the retry loop runs while it is null, and HasTimeFromInternet
    /// reports on it.
    /// </summary>
    DateTime? timeFromInternet = null;

    public DateTime TEMP_TimeInternet = DateTime.MinValue;
    public DateTime TEMP_TimeInternetBeforeProcess = DateTime.MinValue;

    void OnEnable()
    {
        Reload();
    }

    void OnDisable()
    {
        timeFromInternet = null;

        timeWhenRequestBack = -1;
        timeWhenRequestStart = -1;

        StopCoroutine(UpdateTimeFromInternet());
        StopAllCoroutines();
    }

    public bool HasTimeFromInternet()
    {
        return timeFromInternet != null;
    }

    public void Reload()
    {
        timeFromInternet = null;
        // dateStatic must be cleared too, because the loop treats any non-null value seen after a
        // request as success.
        dateStatic = null;
        timeWhenRequestBack = -1;
        timeWhenRequestStart = -1;
        StartCoroutine(UpdateTimeFromInternet());
    }

    private IEnumerator UpdateTimeFromInternet()
    {
        while (timeFromInternet == null)
        {
            // Servers are tried in order; a pass ends early on success, otherwise after the last
            // server the loop waits TIME_FOR_TRY_AGAIN and restarts from the first.
            for (int i = 0; i != ipServers.Length; ++i)
            {
                // Si ya optuvo la hora de internet sal del script
                if (timeFromInternet != null)
                {
                    break;
                }

                yield return CoroutineUtil.WaitForUnscaledSeconds(TIME_BETWEEN_SERVER);

                timeWhenRequestStart = Time.realtimeSinceStartup;
                // Yielding a started coroutine suspends until GetNetworkTime completes, so
                // dateStatic is read only after that attempt has finished.
                yield return StartCoroutine(GetNetworkTime(ipServers[i]));

                if (dateStatic != null)
                {
                    timeFromInternet = dateStatic;
                    timeWhenRequestBack = Time.realtimeSinceStartup;

                    float timeBetweenRequestAndResponse = timeWhenRequestBack - timeWhenRequestStart;

                    TEMP_TimeInternet = (DateTime)timeFromInternet;

                    TEMP_DesfaseSeconds = timeBetweenRequestAndResponse;

                    Logger.Log("ManagerTime", "Son las " + timeFromInternet, Color.red, Logger.CHANNELS.TIME);

                    // The full request-to-response time is added, e.g. a reply of 12:00:00
                    // received 0.3 s after sending becomes 12:00:00.3; TEMP_TimeInternet keeps the
                    // unadjusted value.
                    timeFromInternet = ((DateTime)timeFromInternet).AddSeconds(timeBetweenRequestAndResponse);

                    Logger.Log("ManagerTime", "Son las " + timeFromInternet + " +" + timeBetweenRequestAndResponse + "segundos", Color.red, Logger.CHANNELS.TIME);

                    TEMP_TimeInternetBeforeProcess = (DateTime)timeFromInternet;

                    Logger.Log("ManagerTime", "Son las " + timeFromInternet + " UTC desde " + ipServers[i] + " En " + timeBetweenRequestAndResponse, Color.red, Logger.CHANNELS.TIME);

                    // Subscribers such as ManagerTime receive the adjusted time.
                    if (OnInternetTimeIsReady != null)
                    {
                        OnInternetTimeIsReady((DateTime)timeFromInternet);
                    }

                    StopCoroutine(UpdateTimeFromInternet());
                    yield return null;
                    break;
                }
            }

            yield return CoroutineUtil.WaitForUnscaledSeconds(TIME_FOR_TRY_AGAIN);
        }
    }

    float currentTimeStartTimeOut;
    bool receiving = false;


    public float TEMP_DesfaseSeconds;
    public float TEMP_DesfaseHoras;

    DateTime? dateStatic;


    private IEnumerator GetNetworkTime(byte[] ntpIPServer)
    {
        bool error = false;
        bool timeOutExpired = false;
        Socket socket = null;

        // An NTP packet is 48 bytes; the same buffer is reused to receive the reply.
        byte[] ntpData = new byte[48];
        ntpData[0] = 0x1B; //LeapIndicator = 0 (no warning), VersionNum = 3 (IPv4 only), Mode = 3 (Client Mode)

        // Port 123 is the standard NTP port.
        IPEndPoint ipEndPoint = new IPEndPoint(new IPAddress(ntpIPServer), 123);

        try
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Connect on a UDP socket only sets the default destination, so Send and the receive
            // below need no address.
            socket.Connect(ipEndPoint);
            socket.SendTimeout = 3500;
            socket.Send(ntpData);
            socket.ReceiveTimeout = 3500;

            receiving = true;
            timeOutExpired = false;

            currentTimeStartTimeOut = Time.realtimeSinceStartup;

            // The receive completes on a thread-pool thread, which only clears receiving; parsing
            // stays on the main thread after the polling loop sees the flag drop.
            socket.BeginReceive(ntpData, 0, ntpData.Length, SocketFlags.None, new AsyncCallback(ReceiveCallback), ntpData);
        }
        catch (Exception exception)
        {
            if (socket != null)
            {
                socket.Close();
            }

            Logger.Log(ntpIPServer + " ERROR En primer catch" + exception.ToString());

            dateStatic = null;
            error = true;
        }

        if (!error)
        {
            // Polls once per frame until ReceiveCallback sets receiving false or
            // TIME_OUT_IN_SECONDS passes since the send.
            while (receiving)
            {
                // Hemos tardado demasiado...
                if (Time.realtimeSinceStartup - currentTimeStartTimeOut > TIME_OUT_IN_SECONDS)
                {
                    timeOutExpired = true;
                    // On timeout no parsing happens and dateStatic is left as it was.
                    socket.Close();
                    Logger.Log("ERROR time out expired");
                    break;
                }

                yield return null;
            }

            receiving = false;
            if (!timeOutExpired)
            {

                try
                {
                    socket.Close();

                    // Bytes 40 to 47 hold the transmit timestamp in big-endian order: 32-bit whole
                    // seconds since the NTP epoch that the DateTime below starts from, then a
                    // 32-bit binary fraction of a second.
                    ulong intPart = (ulong)ntpData[40] << 24 | (ulong)ntpData[41] << 16 | (ulong)ntpData[42] << 8 | (ulong)ntpData[43];
                    ulong fractPart = (ulong)ntpData[44] << 24 | (ulong)ntpData[45] << 16 | (ulong)ntpData[46] << 8 | (ulong)ntpData[47];

                    // The fraction is scaled by 1000/2^32, e.g. fractPart 0x80000000 gives 500 ms;
                    // ulong math keeps intPart*1000 from overflowing.
                    var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);
                    var networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long)milliseconds);

                    // A timestamp of zero yields exactly the epoch and is treated as no answer,
                    // leaving dateStatic unchanged.
                    if (networkDateTime != new DateTime(1900, 1, 1))
                    {
                        dateStatic = networkDateTime;
                    }
                }
                catch (Exception exception)
                {
                    if (socket != null)
                    {
                        socket.Close();
                    }

                    Logger.Log(ntpIPServer + " ERROR en el segundo catch" + exception.ToString());

                    dateStatic = null;
                    error = true;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Times one query per server, prints the address, duration and success, then repeats about
    /// every three seconds by starting itself again.
    /// </summary>
    private IEnumerator TestIPServers()
    {
        for (int i = 0; i != ipServers.Length; ++i)
        {

            string ipStr = string.Empty;
            foreach (byte part in ipServers[i])
            {
                ipStr += part + ".";
            }

            byte[] ser = ipServers[i];
            float startTime = Time.realtimeSinceStartup;
            yield return StartCoroutine(GetNetworkTime(ser));

            print(ipStr + ": " + (Time.realtimeSinceStartup - startTime) + " ConsiguiO: " + (dateStatic != null));
        }
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(3.0f));
        StartCoroutine(TestIPServers());
    }

    /// <summary>
    /// Runs when the asynchronous receive finishes; it only signals the polling loop in
    /// GetNetworkTime.
    /// </summary>
    void ReceiveCallback(IAsyncResult ar)
    {
        receiving = false;
    }
}
