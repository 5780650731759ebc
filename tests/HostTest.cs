using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from fresh PlayerPrefs and the host's layout; the log is what Debug.Log printed.
public abstract class HostTest
{
    public static string LastPost;
    protected readonly StringWriter Log = new StringWriter();

    // A feedback listener on this machine, reached through http_proxy.
    static HostTest()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        new Thread(() =>
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                StreamReader reader = new StreamReader(client.GetStream());
                string request = reader.ReadLine(), line;
                int length = 0;
                while ((line = reader.ReadLine()) != string.Empty)
                {
                    if (line.StartsWith("Content-Length:")) length = int.Parse(line.Substring(15));
                }
                char[] body = new char[length];
                reader.ReadBlock(body, 0, length);
                LastPost = request + "\n" + new string(body);
                byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                client.GetStream().Write(reply, 0, reply.Length);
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
        foreach (string line in lines)
        {
            Assert.DoesNotMatch("^(error|unknown)", Host.Run(line));
        }
    }
}
