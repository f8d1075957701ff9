// Stands in for the patch CDN (patch-cdn.example) and the geo-ip service (geoip.example): a small HTTP
// server on loopback. A GET of /<first segment>/<path> serves <data folder>/<path> (the AppInfo file, the
// patch lists and the tables the data helper ships in data/patch); /api/ip_country.php answers the
// country set for this machine as the JSON the client reads.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
	public class PatchServer
	{
		readonly Settings m_Settings;
		readonly TcpListener m_Listener;

		public PatchServer(Settings settings)
		{
			m_Settings = settings;
			m_Listener = new TcpListener(IPAddress.Loopback, settings.HttpPort);
		}

		public int Port { get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; } }

		public void Start()
		{
			m_Listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient client = m_Listener.AcceptTcpClient();
						new Thread(() => Serve(client)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
			}) { IsBackground = true }.Start();
		}

		public void Stop() { m_Listener.Stop(); }

		void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string[] request = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				if (request.Length < 2)
					return;

				string path = Uri.UnescapeDataString(request[1].Split('?')[0]);
				string status = "200 OK";
				byte[] body;
				if (path == "/api/ip_country.php")
					body = Encoding.UTF8.GetBytes("{\"country\":\"" + m_Settings.Country + "\"}");
				else
				{
					string[] parts = path.TrimStart('/').Split('/', 2);
					string file = Path.Combine(m_Settings.DataDir, parts.Length > 1 ? parts[1] : "");
					body = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes(status = "404 Not Found");
				}
				Console.WriteLine("http GET {0} -> {1}", path, status);

				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
				stream.Write(head, 0, head.Length);
				stream.Write(body, 0, body.Length);
			}
		}
	}
}
