// A plain stand-in for the game's score server: on 127.0.0.1 it answers the POST to
// check_scores_new.php with the best scores of episodes 1 to 4 as "n-n-n-n", read from a small
// text file. The game reaches it as its HTTP proxy.
//   dotnet run --project stubs/ScoreServer -- PORT stubs/ScoreServer/scores.txt
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class ScoreServer {

	static void Main(string[] args) {
		TcpListener server = Listen(int.Parse(args[0]), args[1]);
		Console.WriteLine("score server on " + server.LocalEndpoint);
		Task.Delay(-1).Wait();
	}

	/// <summary>
	/// Port 0 takes a free one; LocalEndpoint tells which.
	/// </summary>
	public static TcpListener Listen(int port, string file) {
		TcpListener server = new TcpListener(IPAddress.Loopback, port);
		server.Start();
		Task.Run(async () => {
			while (true) {
				TcpClient client = await server.AcceptTcpClientAsync();
				_ = Task.Run(() => Answer(client, file));
			}
		});
		return server;
	}

	static void Answer(TcpClient client, string file) {
		using (client) {
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			int length = 0;
			for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine()) {
				if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) {
					length = int.Parse(line.Substring(15).Trim());
				}
			}
			reader.Read(new char[length], 0, length);
			bool found = request[0] == "POST" && request.Length > 1 && request[1].EndsWith("/check_scores_new.php");
			string body = found ? File.ReadAllText(file).Trim() : "not found";
			byte[] answer = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
				+ "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
			stream.Write(answer, 0, answer.Length);
		}
	}
}
