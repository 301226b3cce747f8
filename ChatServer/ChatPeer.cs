using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ChatServer
{
	/// <summary>
	/// One chat connection: its socket, what the peer told us about itself, the flags we gave it
	/// and the file transfer under way with it, if any.
	/// </summary>
	internal class ChatPeer
	{
		public readonly TcpClient Client;
		public readonly NetworkStream Stream;

		public string Name = "", Address = "", Group = "", Version = "";
		public int Port;

		// Set by the ChatIgnore/ChatPrivate/ChatServe/ChatCommands/ChatTransfers/ChatSnoop calls;
		// Snooping is set when the peer asks to snoop us and may.
		public bool Ignored, Private, Served, AllowCommands, AllowTransfers, AllowSnoop, Snooping;

		public FileStream File;
		public string FileName;
		public long FileLength, FileDone;
		public bool Sending;

		public ChatPeer(TcpClient client)
		{
			Client = client;
			Stream = client.GetStream();
		}

		public void Write(byte[] data)
		{
			lock(this) Stream.Write(data, 0, data.Length);
		}

		public void Write(string text)
		{
			Write(Encoding.Default.GetBytes(text));
		}

		/// <summary>
		/// Reads the handshake up to a newline, or up to the end when the other side closes.
		/// </summary>
		public string ReadLine()
		{
			MemoryStream line = new MemoryStream();
			int b;
			while((b = Stream.ReadByte()) >= 0 && b != '\n') line.WriteByte((byte) b);
			return Encoding.Default.GetString(line.ToArray());
		}

		/// <summary>
		/// Reads the unterminated rest of a call, "&lt;address&gt;&lt;port&gt;": what has arrived once
		/// at least the five port characters are there. Nothing else comes before the answer.
		/// </summary>
		public string ReadRest()
		{
			MemoryStream rest = new MemoryStream();
			byte[] buffer = new byte[256];
			int n;
			while((rest.Length < 5 || Client.Available > 0) && (n = Stream.Read(buffer, 0, buffer.Length)) > 0)
				rest.Write(buffer, 0, n);
			return Encoding.Default.GetString(rest.ToArray());
		}

		public string Flags()
		{
			return (AllowCommands ? "C" : "") + (Ignored ? "I" : "") + (Private ? "P" : "") + (Served ? "S" : "")
				+ (AllowTransfers ? "T" : "") + (AllowSnoop ? "N" : "") + (Snooping ? "n" : "");
		}

		public void CloseFile()
		{
			FileStream file = File;
			File = null;
			if(file != null) file.Close();
		}
	}
}
