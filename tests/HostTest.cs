/*
 * Base for the host tests. A static constructor starts one background HTTP listener on a free
 * loopback port and points http_proxy at it, so WWW posts reach it, and it keeps each post's
 * request line and body in LastPost. Each test's constructor wipes PlayerPrefs, routes console
 * output into Log and lays the scene out again. Run fails the test on any answer that starts with
 * error or unknown.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh PlayerPrefs and the host's layout; Log is what Debug.Log printed.
public abstract class HostTest
{
    public static string LastPost;
    protected readonly StringWriter Log = new StringWriter();

    // The feedback listener on this machine, reached through http_proxy.
    static HostTest()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://" + listener.LocalEndpoint);
        new Thread(() =>
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                StreamReader reader = new StreamReader(client.GetStream());
                string request = reader.ReadLine(), line;
                int length = 0;
                // Headers end at the blank line; Content-Length says how many body characters to
                // read next.
                while ((line = reader.ReadLine()) != string.Empty)
                {
                    if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                }
                char[] body = new char[length];
                reader.ReadBlock(body, 0, length);
                // A proxied request line carries the full URL, which the tests compare.
                LastPost = request + "\n" + new string(body);
                // An empty 200 reply lets the blocking post return.
                client.GetStream().Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"u8);
            }
        }) { IsBackground = true }.Start();
    }

    protected HostTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(Log);
        Host.Layout();
    }

    protected static bool Open(string screen)
    {
        return Host.Show().Contains("[" + screen + "]");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.DoesNotMatch("^(error|unknown)", Host.Run(line));
    }
}
