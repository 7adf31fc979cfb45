// Stand-in for the game's web server and for the page the connectivity check fetches, reached as
// an HTTP proxy (http_proxy=http://127.0.0.1:PORT): a path ending in message/index.php gets the
// JSON of stubs/server/message.json, read anew for each request; the daily result request is taken; anything
// else gets 200. Each request is logged.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Server
{
	/// <summary>The message file; this folder's message.json unless set.</summary>
	public static string MessageFile = typeof(Server).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "MessageFile").Value;

	public static void Main(string[] args)
	{
		Start(int.Parse(args[0]));
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Listens on 127.0.0.1 at the port (0: any free one) and gives the port.</summary>
	public static int Start(int port)
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				using TcpClient client = listener.AcceptTcpClient();
				Answer(client.GetStream());
			}
		}) { IsBackground = true }.Start();
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Console.WriteLine("[server] listening on 127.0.0.1:" + port);
		return port;
	}

	static void Answer(NetworkStream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		string url = request.Length > 1 ? request[1] : string.Empty;
		string path = url.Split('?')[0];
		Console.WriteLine("[server] " + request[0] + " " + url);
		string body = string.Empty;
		if (path.EndsWith("message/index.php"))
		{
			body = File.ReadAllText(MessageFile);
		}
		else if (path.EndsWith("daily/result.php"))
		{
			Console.WriteLine("[server] daily result taken: " + Uri.UnescapeDataString(url.Substring(url.IndexOf('?') + 1)));
		}
		byte[] content = Encoding.UTF8.GetBytes(body);
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(head);
		stream.Write(content);
	}
}
