// Stand-in for the mud-list web site that the client's "Refresh Mud List" button reads from (this
// project reaches no outside address): a small HTTP proxy on 127.0.0.1 only, reached through the
// http_proxy setting. It answers the client's two fixed URLs, the stats script with a short text
// and the connection data with the XML of a file, and everything else with 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MudListServer
{
	/// <summary>
	/// Entry point: MudListServer.exe PORT DATAFILE. Serves each connection on its own thread, one
	/// request each; stops when standard input closes or on Ctrl+C.
	/// </summary>
	class Program
	{
		const string GenerateUrl = "http://www.mudlists.com/cgi-bin/wintin/generate_wintin.pl";
		const string DataUrl = "http://www.mudlists.com/resources/clients/wintin/ConnectionData.dat";
		static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

		static byte[] data;

		static int Main(string[] args)
		{
			int port;
			if (args.Length != 2 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: MudListServer.exe PORT DATAFILE");
				return 2;
			}
			data = File.ReadAllBytes(args[1]);

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port);

			Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
			{
				e.Cancel = true;
				listener.Stop();
			};
			Thread input = new Thread(delegate()
			{
				while (Console.In.ReadLine() != null)
				{
				}
				listener.Stop();
			});
			input.IsBackground = true;
			input.Start();

			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Thread t = new Thread(delegate() { Serve(client); });
					t.IsBackground = true;
					t.Start();
				}
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			Console.WriteLine("stopped");
			return 0;
		}

		// Reads one request (a proxy's request line carries the absolute URL), answers it and closes.
		static void Serve(TcpClient client)
		{
			try
			{
				using (client)
				{
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Latin1);
					string request = reader.ReadLine();
					string header;
					while ((header = reader.ReadLine()) != null && header != "")
					{
					}
					if (request == null)
						return;

					string[] parts = request.Split(' ');
					string url = parts.Length == 3 && parts[0] == "GET" ? parts[1] : null;
					string status = "200 OK";
					string type = "text/xml";
					byte[] body = data;
					if (url == GenerateUrl)
					{
						type = "text/plain";
						body = Latin1.GetBytes("Thank you, the mud list has been noted.\r\n");
					}
					else if (url != DataUrl)
					{
						status = "404 Not Found";
						type = "text/plain";
						body = Latin1.GetBytes("Not found\r\n");
					}

					byte[] head = Latin1.GetBytes("HTTP/1.1 " + status + "\r\n"
						+ "Content-Type: " + type + "\r\n"
						+ "Content-Length: " + body.Length + "\r\n"
						+ "Connection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
					Console.WriteLine("{0} -> {1}", request, status);
				}
			}
			catch (IOException)
			{
			}
		}
	}
}
