/*
 * Runs the chat side of the program. Setting calls store values in fields. StartChatServer opens a
 * listener whose background thread answers each incoming socket on its own thread, and Call dials
 * out. Either way, each peer ends up in the shared peers list with one thread running Read on it.
 * Read splits the byte stream into commands, and Dispatch answers them through Send, which frames
 * every message as a command byte, text and End. File transfers go block by block: the receiver
 * asks for each block and the sender answers with exactly one, until FileDone reaches FileLength.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ChatServer
{
	/// <summary>
	/// The chat engine Commands drives through its Wrapper: a listening socket and one
	/// TCP connection per peer speaking the peer-to-peer MUD chat protocol. Everything it has to
	/// say goes to the caller through IChatEvents, from the calling thread or a connection's thread.
	/// Results are 0 for done and -1 for failed, the reason going out as chat text.
	/// </summary>
	internal class ChatEngine
	{
		// After the handshake each message is one command byte, its text and the End byte.
		private const int NameChange = 1, RequestConnections = 2, ConnectionList = 3, TextEverybody = 4,
			TextPersonal = 5, TextGroup = 6, Message = 7, DoNotDisturb = 8, Version = 19,
			FileStart = 20, FileDeny = 21, FileBlockRequest = 22, FileBlock = 23, FileEnd = 24, FileCancelled = 25,
			PingRequest = 26, PingResponse = 27, PeekConnectionsRequest = 28, PeekList = 29,
			SnoopStart = 30, SnoopData = 31;
		/// <summary>
		/// Read treats the first End byte after a command as the end of that message's text.
		/// </summary>
		private const byte End = 0xFF;
		// A file block is always this many bytes after its command byte, and has no End byte.
		private const int BlockSize = 500;
		/// <summary>
		/// Used whenever a port text fails to parse, both for a caller's advertised port and for
		/// Call.
		/// </summary>
		private const int DefaultPort = 4050;
		// A call that gets no answer in this time fails.
		private const int HandshakeTimeout = 10000;

		private readonly IChatEvents events;
		/// <summary>
		/// Touched only under its own lock; loops work on the copy Peers returns, so other threads
		/// can add or remove peers meanwhile.
		/// </summary>
		private readonly List<ChatPeer> peers = new List<ChatPeer>();
		/// <summary>
		/// Non-null only while the server listens; ChatPort restarts the server when this is set.
		/// </summary>
		private TcpListener listener;

		/// <summary>
		/// Sent in every handshake and name change; starts as the logged-in user's name.
		/// </summary>
		private string name = Environment.UserName;
		private string version = "ChatServer";
		/// <summary>
		/// When empty, Call advertises the local address of its outgoing socket instead.
		/// </summary>
		private string ip = "";
		/// <summary>
		/// Port listened on, and advertised in outgoing calls padded to five characters.
		/// </summary>
		private int port = DefaultPort;
		// The API has no way to answer a call by hand, so calls are taken only with auto-accept on.
		private bool autoAccept, dnd;
		/// <summary>
		/// Colours for echoed chat; -1 leaves the text uncoloured, as Colour shows.
		/// </summary>
		private int fore = -1, back = -1;
		/// <summary>
		/// Received files are created in downloadPath, and sent files are read from uploadPath,
		/// each combined with a file name.
		/// </summary>
		private string downloadPath = "", uploadPath = "", soundPath = "";

		public ChatEngine(IChatEvents events)
		{
			this.events = events;
		}

		#region server
		/// <summary>
		/// The new listener is started before the old one is stopped, so a failure to bind leaves
		/// any running server as it was. Only then does the new listener replace the old one and
		/// get its own accept thread.
		/// </summary>
		public int StartChatServer()
		{
			TcpListener started = new TcpListener(IPAddress.Any, port);
			try
			{
				started.Start();
			}
			catch(SocketException e)
			{
				Text("Cannot start the chat server on port " + port + ": " + e.Message);
				return -1;
			}
			// Stopping the old listener makes its blocked accept throw, which ends that listener's
			// Accept thread.
			StopListening();
			listener = started;
			Run(() => Accept(started));
			Text("Chat server listening on port " + port + ".");
			return 0;
		}

		public int StopChatServer()
		{
			StopListening();
			// When a reading thread later sees its connection end, its Remove returns false, so no
			// second closing message is printed.
			foreach(ChatPeer peer in Peers()) Remove(peer);
			Text("Chat server stopped.");
			return 0;
		}

		public int ChatPort(int port)
		{
			this.port = port;
			// While listening, the new port takes effect at once, and StartChatServer reports the
			// result itself.
			if(listener != null) return StartChatServer();
			Text("Chat port set to " + port + ".");
			return 0;
		}

		/// <summary>
		/// Unlike ChatPort, this never restarts the listener; the port applies at the next
		/// StartChatServer and in later calls.
		/// </summary>
		public int SetPort(int port)
		{
			this.port = port;
			return 0;
		}

		public int SetIP(string address)
		{
			ip = address;
			return 0;
		}

		public int SetVersion(string version)
		{
			this.version = version;
			return 0;
		}

		public int ChatName(string name)
		{
			this.name = name;
			// Every connected peer is told the new name in a NameChange message.
			foreach(ChatPeer peer in Peers()) Send(peer, NameChange, name);
			Text("You are now known as " + name + ".");
			return 0;
		}

		public int AutoAccept(bool on)
		{
			autoAccept = on;
			Text("Auto-accept is " + (on ? "on." : "off."));
			return 0;
		}

		public int DND(bool on)
		{
			// While on, Answer refuses incoming calls; peers learn of it through DoNotDisturb
			// messages, which their Dispatch prints as text.
			dnd = on;
			foreach(ChatPeer peer in Peers())
				Send(peer, DoNotDisturb, "\n" + name + (on ? " is now" : " is no longer") + " in do not disturb mode.\n");
			Text("Do not disturb is " + (on ? "on." : "off."));
			return 0;
		}

		public int ChatFore(int nFore)
		{
			fore = nFore;
			return 0;
		}

		public int ChatBack(int nBack)
		{
			back = nBack;
			return 0;
		}

		public int DownloadPath(string path)
		{
			downloadPath = path;
			return 0;
		}

		public int UploadPath(string path)
		{
			uploadPath = path;
			return 0;
		}

		public int SoundPath(string path)
		{
			soundPath = path;
			return 0;
		}

		private void StopListening()
		{
			TcpListener stopped = listener;
			listener = null;
			if(stopped != null) stopped.Stop();
		}

		/// <summary>
		/// Each accepted socket is answered on its own thread, so a slow handshake never holds up
		/// the next accept; the loop ends only when the listener is stopped.
		/// </summary>
		private void Accept(TcpListener from)
		{
			try
			{
				while(true)
				{
					TcpClient client = from.AcceptTcpClient();
					Run(() => Answer(client));
				}
			}
			catch(SocketException) { }
			catch(ObjectDisposedException) { }
		}
		#endregion

		#region connections
		/// <summary>
		/// Answers "CHAT:&lt;name&gt;\n&lt;address&gt;&lt;port&gt;" with "YES:&lt;name&gt;\n", or with "NO" when in do
		/// not disturb mode or not accepting calls, then reads the connection on this thread.
		/// </summary>
		private void Answer(TcpClient client)
		{
			ChatPeer peer;
			try
			{
				// A read that times out throws IOException, which closes the socket below.
				client.ReceiveTimeout = HandshakeTimeout;
				peer = new ChatPeer(client);
				string call = peer.ReadLine();
				if(!call.StartsWith("CHAT:"))
				{
					client.Close();
					return;
				}
				// The caller's name is the rest of its first line after "CHAT:".
				peer.Name = call.Substring(5);
				string rest = peer.ReadRest();
				int split = Math.Max(0, rest.Length - 5);
				peer.Address = rest.Substring(0, split).Trim();
				// An empty address falls back to the socket's remote address.
				if(peer.Address.Length == 0) peer.Address = ((IPEndPoint) client.Client.RemoteEndPoint).Address.ToString();
				if(!int.TryParse(rest.Substring(split).Trim(), out peer.Port)) peer.Port = DefaultPort;

				// Do not disturb is checked first, so it is the reason given when both apply.
				string refusal = dnd ? "you are in do not disturb mode" : !autoAccept ? "auto-accept is off" : null;
				if(refusal != null)
				{
					peer.Write("NO");
					client.Close();
					Text(peer.Name + " (" + peer.Address + ") called you; the call was refused: " + refusal + ".");
					return;
				}
				lock(peers) peers.Add(peer);
				peer.Write("YES:" + name + "\n");
				// Zero means no timeout, so Read can wait between messages for as long as the
				// connection lasts.
				client.ReceiveTimeout = 0;
			}
			catch(IOException)
			{
				client.Close();
				return;
			}
			// Our version is the first message after the handshake; the peer's Dispatch stores it
			// for ChatVersions.
			Send(peer, Version, version);
			Text("Chat connection from " + peer.Name + " (" + peer.Address + ":" + peer.Port + ") accepted.");
			// Read runs on this thread, the one Accept started for the connection.
			Read(peer);
		}

		/// <summary>
		/// Waits up to HandshakeTimeout for the answer. On YES the peer is listed, sent our version
		/// and read on a new thread; a refusal or a socket or I/O failure returns -1.
		/// </summary>
		public int Call(string address, string portText)
		{
			int callPort;
			// An unparsable port text, an empty one included, falls back to DefaultPort.
			if(!int.TryParse(portText, out callPort)) callPort = DefaultPort;
			TcpClient client = new TcpClient();
			ChatPeer peer;
			try
			{
				client.Connect(address, callPort);
				client.ReceiveTimeout = HandshakeTimeout;
				peer = new ChatPeer(client) { Address = address, Port = callPort };
				string ownAddress = ip.Length > 0 ? ip : ((IPEndPoint) client.Client.LocalEndPoint).Address.ToString();
				// Our port is padded to five characters so the answerer can split it off the end
				// of the address.
				peer.Write("CHAT:" + name + "\n" + ownAddress + port.ToString().PadRight(5));
				string answer = peer.ReadLine();
				if(!answer.StartsWith("YES:"))
				{
					client.Close();
					Text(address + ":" + callPort + " refused the call.");
					return -1;
				}
				// The answerer's name is everything after "YES:" on its line.
				peer.Name = answer.Substring(4);
				client.ReceiveTimeout = 0;
			}
			catch(Exception e) when (e is SocketException || e is IOException)
			{
				client.Close();
				Text("Cannot call " + address + ":" + callPort + ": " + e.Message);
				return -1;
			}
			lock(peers) peers.Add(peer);
			Send(peer, Version, version);
			Text("Chat connection to " + peer.Name + " (" + address + ":" + callPort + ") established.");
			Run(() => Read(peer));
			return 0;
		}

		public int UnChat(string name)
		{
			ChatPeer peer = Peer(name);
			if(peer == null) return -1;
			// Closing the socket ends the peer's Read loop, whose own Remove then returns false,
			// so the closing message is printed only here.
			Remove(peer);
			Text("Chat connection to " + peer.Name + " closed.");
			return 0;
		}

		public int RequestConnects(string name)
		{
			return Request(name, RequestConnections, "");
		}

		public int PeekConnections(string name)
		{
			return Request(name, PeekConnectionsRequest, "");
		}

		public int Ping(string name)
		{
			// The tick count travels to the peer and comes back unchanged in PingResponse, where
			// its age gives the round trip.
			return Request(name, PingRequest, DateTime.UtcNow.Ticks.ToString());
		}

		public int Snoop(string name)
		{
			return Request(name, SnoopStart, "");
		}

		public string ChatList()
		{
			ChatPeer[] all = Peers();
			if(all.Length == 0) return "No chat connections.";
			// Columns are padded to fixed widths; a longer value pushes the rest of its row right
			// instead of being cut.
			StringBuilder list = new StringBuilder(string.Format("{0,-15} {1,-15} {2,-5} {3,-15} {4}", "Name", "Address", "Port", "Group", "Flags"));
			foreach(ChatPeer peer in all)
				list.Append(string.Format("\n{0,-15} {1,-15} {2,-5} {3,-15} {4}", peer.Name, peer.Address, peer.Port, peer.Group, peer.Flags()));
			return list.ToString();
		}

		public string ChatVersions()
		{
			ChatPeer[] all = Peers();
			if(all.Length == 0) return "No chat connections.";
			StringBuilder list = new StringBuilder(string.Format("{0,-15} {1}", "Name", "Version"));
			foreach(ChatPeer peer in all) list.Append(string.Format("\n{0,-15} {1}", peer.Name, peer.Version));
			return list.ToString();
		}

		/// <summary>
		/// Reads a connection until it closes: a file block is the command byte and BlockSize bytes,
		/// every other message runs up to the End byte.
		/// </summary>
		private void Read(ChatPeer peer)
		{
			// A failed read or a closed stream ends the loop just as end of stream does. The peer
			// is then removed, and the message is printed only if this thread removed it.
			try
			{
				// Buffering lets the one-byte reads below come from memory rather than from the
				// socket each time.
				Stream input = new BufferedStream(peer.Stream);
				MemoryStream text = new MemoryStream();
				int code, b = 0;
				while((code = input.ReadByte()) >= 0)
				{
					// File blocks carry raw bytes that may include End, so they are read by length
					// instead of up to a terminator.
					if(code == FileBlock)
					{
						byte[] block = new byte[BlockSize];
						// n starts at 1, so a full read leaves it positive; it is zero or less
						// only when the stream ends mid-block, which ends the connection.
						int got = 0, n = 1;
						while(got < BlockSize && (n = input.Read(block, got, BlockSize - got)) > 0) got += n;
						if(n <= 0) break;
						ReceiveBlock(peer, block);
						continue;
					}
					// The buffer is reused for each message, so it is emptied first.
					text.SetLength(0);
					while((b = input.ReadByte()) >= 0 && b != End) text.WriteByte((byte) b);
					// A stream that ends before the End byte drops the partial message and closes
					// the connection.
					if(b < 0) break;
					// Dispatch runs on this thread, so a slow handler holds up this peer's later
					// messages.
					Dispatch(peer, code, Encoding.Default.GetString(text.ToArray()));
				}
			}
			catch(IOException) { }
			catch(ObjectDisposedException) { }
			if(Remove(peer)) Text("Chat connection to " + peer.Name + " closed.");
		}

		private void Dispatch(ChatPeer peer, int code, string text)
		{
			// Command codes not listed here are ignored.
			switch(code)
			{
				case NameChange:
					// The old name is printed before it is replaced.
					Text(peer.Name + " is now known as " + text + ".");
					peer.Name = text;
					break;
				case RequestConnections:
					// Answers with our public connections, which the asker then calls through
					// CallAll.
					Send(peer, ConnectionList, Listed(peer, false));
					break;
				case ConnectionList:
					CallAll(peer, text);
					break;
				case TextEverybody:
					// Served peers get everybody's public text, and everybody gets theirs.
					foreach(ChatPeer other in Peers())
						if(other != peer && (peer.Served || other.Served)) Send(other, code, text);
					Show(peer, text);
					break;
				case TextPersonal:
					// Decided on arrival, before the caller sees the text.
					bool run = peer.AllowCommands && !peer.Ignored;
					Show(peer, text);
					if(run) Execute(text);
					break;
				case TextGroup:
					// Group text starts with the 15-character group name that Group pads or cuts;
					// that part is dropped, and shorter text shows as empty.
					Show(peer, text.Length > 15 ? text.Substring(15) : "");
					break;
				case Message:
				case DoNotDisturb:
					// Both carry text framed by newlines, which are trimmed before printing.
					Text(text.Trim('\n'));
					break;
				case Version:
					peer.Version = text;
					break;
				case FileStart:
					ReceiveFile(peer, text);
					break;
				case FileDeny:
					// Our outgoing file is closed when the peer refuses it.
					peer.CloseFile();
					Text(text.Trim('\n'));
					break;
				case FileBlockRequest:
					// Each request is answered with exactly one block, read from where the last
					// one ended.
					SendBlock(peer);
					break;
				case FileEnd:
					// Sent by the receiver once it has the whole length; only then is our sending
					// side done.
					if(peer.File != null) Text("Sent " + peer.FileName + " to " + peer.Name + " (" + peer.FileDone + " bytes).");
					peer.CloseFile();
					break;
				case FileCancelled:
					if(peer.File != null) Text(peer.Name + " cancelled the transfer of " + peer.FileName + ".");
					peer.CloseFile();
					break;
				case PingRequest:
					Send(peer, PingResponse, text);
					break;
				case PingResponse:
					long ticks;
					// Sent at tick 10,000,000 and back at 10,450,000: 450,000 / 10,000 ticks per
					// millisecond = 45 ms.
					if(long.TryParse(text, out ticks))
						Text("Ping returned from " + peer.Name + ": " + (DateTime.UtcNow.Ticks - ticks) / TimeSpan.TicksPerMillisecond + " ms.");
					break;
				case PeekConnectionsRequest:
					Send(peer, PeekList, Listed(peer, true));
					break;
				case PeekList:
					ShowPeek(peer, text);
					break;
				case SnoopStart:
					SnoopRequest(peer);
					break;
				case SnoopData:
					// Two digits of foreground colour, two of background, then the line.
					int foreground, background;
					// "0704look" gives foreground 7, background 4 and the line "look".
					if(text.Length >= 4 && int.TryParse(text.Substring(0, 2), out foreground) && int.TryParse(text.Substring(2, 2), out background))
						events.PrintSnoop(Colour(text.Substring(4), foreground, background));
					break;
			}
		}

		// Public connections other than the asker's: "address,port," for a request, and
		// "address~port~name~" for a peek.
		private string Listed(ChatPeer asker, bool names)
		{
			// Each entry ends with its separator. An empty list is what askers report as no public
			// connections.
			StringBuilder list = new StringBuilder();
			foreach(ChatPeer peer in Peers())
				if(peer != asker && !peer.Private)
					list.Append(names ? peer.Address + "~" + peer.Port + "~" + peer.Name + "~" : peer.Address + "," + peer.Port + ",");
			return list.ToString();
		}

		private void CallAll(ChatPeer from, string list)
		{
			string[] parts = list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			Text(from.Name + " sent " + parts.Length / 2 + " connections.");
			// A leftover address without a port is skipped by the i + 1 bound.
			for(int i = 0; i + 1 < parts.Length; i += 2)
			{
				// Declared inside the loop, so each thread's lambda captures its own pair.
				string address = parts[i], callPort = parts[i + 1];
				bool known = false;
				// A peer already connected at the same address and port is not called again; the
				// port is compared as text.
				foreach(ChatPeer peer in Peers()) known |= peer.Address == address && peer.Port.ToString() == callPort;
				// Each call gets its own thread, since Call blocks until the handshake ends or
				// times out.
				if(!known) Run(() => Call(address, callPort));
			}
		}

		private void ShowPeek(ChatPeer from, string list)
		{
			string[] parts = list.Split('~');
			if(parts.Length < 3)
			{
				Text(from.Name + " has no public connections.");
				return;
			}
			StringBuilder table = new StringBuilder(from.Name + "'s connections:\n" + string.Format("{0,-15} {1,-15} {2}", "Name", "Address", "Port"));
			// Each entry is three parts in the order address, port, name, shown as name, address,
			// port.
			for(int i = 0; i + 2 < parts.Length; i += 3) table.Append(string.Format("\n{0,-15} {1,-15} {2}", parts[i + 2], parts[i], parts[i + 1]));
			Text(table.ToString());
		}
		#endregion

		#region messages
		public int Chat(string name, string line)
		{
			// The peer gets the full sentence framed by newlines. Our echo uses the name as the
			// peer stores it, whatever case was typed.
			return Personal(name, "\n" + this.name + " chats to you, '" + line + "'\n", to => "You chat to " + to + ", '" + line + "'");
		}

		public int Emote(string name, string line)
		{
			return Personal(name, "\n" + this.name + " " + line + "\n", to => "You emote to " + to + ": " + this.name + " " + line);
		}

		public int ChatAll(string line)
		{
			// Goes to every peer, whatever their group or flags, and is echoed even with no peers
			// connected.
			return Everybody("\n" + name + " chats to everybody, '" + line + "'\n", "You chat to everybody, '" + line + "'");
		}

		public int EmoteAll(string line)
		{
			return Everybody("\n" + name + " " + line + "\n", "You emote to everybody: " + name + " " + line);
		}

		public int ChatGroup(string group, string line)
		{
			return Group(group, "\n" + name + " chats to the group, '" + line + "'\n", "You chat to " + group + ", '" + line + "'");
		}

		public int EmoteGroup(string group, string line)
		{
			return Group(group, "\n" + name + " " + line + "\n", "You emote to " + group + ": " + name + " " + line);
		}

		/// <summary>
		/// Feeds one line of MUD output, with its colours, to every peer snooping us.
		/// </summary>
		public int SendSnoop(string line, int fore, int back)
		{
			// Colours are padded to two digits, so 7 and 4 go out as "0704"; a peer that is not
			// snooping gets nothing.
			foreach(ChatPeer peer in Peers())
				if(peer.Snooping) Send(peer, SnoopData, fore.ToString().PadLeft(2, '0') + back.ToString().PadLeft(2, '0') + line);
			return 0;
		}

		private int Personal(string name, string text, Func<string, string> echo)
		{
			ChatPeer peer = Peer(name);
			// Returns -1, after Peer has printed why, when no peer has that name.
			if(peer == null) return -1;
			Send(peer, TextPersonal, text);
			Echo(echo(peer.Name));
			return 0;
		}

		private int Everybody(string text, string echo)
		{
			foreach(ChatPeer peer in Peers()) Send(peer, TextEverybody, text);
			Echo(echo);
			return 0;
		}

		// The group name goes first, padded or cut to 15 characters.
		private int Group(string group, string text, string echo)
		{
			// Returns -1 and echoes nothing when no peer's group matches, ignoring case.
			int sent = 0;
			foreach(ChatPeer peer in Peers())
			{
				if(!string.Equals(peer.Group, group, StringComparison.OrdinalIgnoreCase)) continue;
				// "friends" goes out followed by eight spaces; a longer name is cut to its first
				// 15 characters, which the receiver's Dispatch strips.
				Send(peer, TextGroup, group.PadRight(15).Substring(0, 15) + text);
				sent++;
			}
			if(sent == 0)
			{
				Text("No one is in the group " + group + ".");
				return -1;
			}
			Echo(echo);
			return 0;
		}

		private void Show(ChatPeer from, string text)
		{
			// Text from an ignored peer is not shown, though TextEverybody still relays it to
			// others.
			if(!from.Ignored) Echo(text.Trim('\n'));
		}

		// A personal chat from a peer allowed commands is run: the text between the quotes of
		// "<name> chats to you, '<text>'".
		private void Execute(string text)
		{
			const string Marker = " chats to you, '";
			text = text.Trim('\n');
			// The command is everything after the first match up to the closing quote: "x chats to
			// you, 'look'" gives "look".
			int start = text.IndexOf(Marker);
			if(start >= 0 && text.EndsWith("'"))
			{
				start += Marker.Length;
				events.ExecuteCommand(text.Substring(start, text.Length - 1 - start));
			}
		}

		private void Echo(string text)
		{
			events.PrintChatMessage(Colour(text, fore, back));
		}

		// ANSI colour codes for a foreground of 0-15 (8-15 bright) and a background of 0-7; a
		// negative colour is left alone.
		private static string Colour(string text, int fore, int back)
		{
			// Foreground 3 gives "33", and foreground 11 gives "1;33" (bold, then 22 + 11).
			// Background 4 adds "44", so 11 on 4 yields ESC[1;33;44m.
			string codes = (fore < 0 ? "" : fore < 8 ? (30 + fore) + ";" : "1;" + (22 + fore) + ";") + (back < 0 ? "" : (40 + back) + ";");
			// With no colour at all the text is returned as it is; otherwise a reset follows it.
			return codes.Length == 0 ? text : "\x1b[" + codes.TrimEnd(';') + "m" + text + "\x1b[0m";
		}
		#endregion

		#region flags
		public int ChatIgnore(string name)
		{
			return Toggle(name, p => p.Ignored = !p.Ignored, " is now ignored.", " is no longer ignored.");
		}

		public int ChatPrivate(string name)
		{
			return Toggle(name, p => p.Private = !p.Private, " is now private.", " is no longer private.");
		}

		public int ChatServe(string name)
		{
			return Toggle(name, p => p.Served = !p.Served, " is now served.", " is no longer served.");
		}

		public int ChatCommands(string name)
		{
			return Toggle(name, p => p.AllowCommands = !p.AllowCommands, " may now send you commands.", " may no longer send you commands.");
		}

		public int ChatTransfers(string name)
		{
			return Toggle(name, p => p.AllowTransfers = !p.AllowTransfers, " may now send you files.", " may no longer send you files.");
		}

		public int ChatSnoop(string name)
		{
			// Taking the permission away also ends a snoop under way.
			return Toggle(name, p => { p.Snooping = false; return p.AllowSnoop = !p.AllowSnoop; }, " may now snoop you.", " may no longer snoop you.");
		}

		public int ChatGroupSet(string name, string group)
		{
			// On when the new group is not empty; an empty group reports the peer as in no group.
			return Toggle(name, p => (p.Group = group).Length > 0, " is now in the group " + group + ".", " is in no group.");
		}

		public int ChatGroupRemove(string name)
		{
			// The lambda always returns false, so only the off message is printed.
			return Toggle(name, p => (p.Group = "").Length > 0, "", " is in no group.");
		}

		/// <summary>
		/// change both applies the change and returns whether the flag is now on, which picks the
		/// message.
		/// </summary>
		private int Toggle(string name, Func<ChatPeer, bool> change, string on, string off)
		{
			ChatPeer peer = Peer(name);
			if(peer == null) return -1;
			Text(peer.Name + (change(peer) ? on : off));
			return 0;
		}

		private void SnoopRequest(ChatPeer peer)
		{
			if(!peer.AllowSnoop)
			{
				Send(peer, Message, "\nYou may not snoop " + name + ".\n");
				Text(peer.Name + " tried to snoop you.");
				return;
			}
			// When allowed, each SnoopStart flips the state, so the same request starts and stops
			// a snoop.
			peer.Snooping = !peer.Snooping;
			string now = peer.Snooping ? " now" : " no longer";
			Send(peer, Message, "\nYou are" + now + " snooping " + name + ".\n");
			Text(peer.Name + " is" + now + " snooping you.");
		}
		#endregion

		#region files
		public int SendFile(string name, string file)
		{
			ChatPeer peer = Peer(name);
			if(peer == null) return -1;
			// File serves both directions, so one transfer per peer at a time, sending or
			// receiving.
			if(peer.File != null)
			{
				Text("A file transfer with " + peer.Name + " is already under way.");
				return -1;
			}
			try
			{
				peer.File = File.OpenRead(Path.Combine(uploadPath, file));
			}
			catch(Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Text("Cannot send " + file + ": " + e.Message);
				return -1;
			}
			peer.Sending = true;
			peer.FileName = Path.GetFileName(file);
			peer.FileLength = peer.File.Length;
			peer.FileDone = 0;
			Text("Sending " + peer.FileName + " (" + peer.FileLength + " bytes) to " + peer.Name + ".");
			// Nothing more is sent until the receiver answers with FileBlockRequest or FileDeny.
			Send(peer, FileStart, peer.FileName + "," + peer.FileLength);
			return 0;
		}

		public int FileCancel(string name)
		{
			ChatPeer peer = Peer(name);
			if(peer == null) return -1;
			if(peer.File == null)
			{
				Text("No file transfer with " + peer.Name + ".");
				return -1;
			}
			// The peer is told before our file is closed.
			Send(peer, FileCancelled, "");
			Text("Transfer of " + peer.FileName + " cancelled.");
			peer.CloseFile();
			return 0;
		}

		public string FileStatus(string name)
		{
			// FindPeer is used so that a missing name is reported only in the returned text, not
			// also as chat text.
			ChatPeer peer = FindPeer(name);
			if(peer == null) return "You are not connected to anyone named " + name + ".";
			if(peer.File == null) return "No file transfer with " + peer.Name + ".";
			// A zero-length file shows 100% without dividing; 1000 of 4000 bytes shows 25%.
			return (peer.Sending ? "Sending " + peer.FileName + " to " : "Receiving " + peer.FileName + " from ") + peer.Name + ": "
				+ peer.FileDone + " of " + peer.FileLength + " bytes (" + (peer.FileLength == 0 ? 100 : peer.FileDone * 100 / peer.FileLength) + "%).";
		}

		// "<file name>,<length>": taken into the download path if the peer may send files.
		private void ReceiveFile(ChatPeer peer, string text)
		{
			// The last comma splits name from length, so a name containing commas still parses; a
			// malformed announcement is ignored without reply.
			int comma = text.LastIndexOf(',');
			long length;
			if(comma < 0 || !long.TryParse(text.Substring(comma + 1), out length)) return;
			// Only the last path component is kept, so the file is created directly in
			// downloadPath.
			string file = Path.GetFileName(text.Substring(0, comma));
			// Refused when the peer may not send files or a transfer with it is already under way.
			if(!peer.AllowTransfers || peer.File != null)
			{
				Send(peer, FileDeny, "\n" + name + " does not accept " + file + " from you.\n");
				Text(peer.Name + " tried to send you " + file + ".");
				return;
			}
			try
			{
				// File.Create replaces an existing file of the same name.
				peer.File = File.Create(Path.Combine(downloadPath, file));
			}
			catch(Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Send(peer, FileDeny, "\n" + name + " cannot take " + file + ".\n");
				Text("Cannot receive " + file + ": " + e.Message);
				return;
			}
			peer.Sending = false;
			peer.FileName = file;
			peer.FileLength = length;
			peer.FileDone = 0;
			Text("Receiving " + file + " (" + length + " bytes) from " + peer.Name + ".");
			// For a zero-length file this ends the transfer at once with FileEnd.
			NextBlock(peer);
		}

		private void ReceiveBlock(ChatPeer peer, byte[] block)
		{
			// Blocks arriving with no receive under way are dropped.
			if(peer.File == null || peer.Sending) return;
			// Every block is BlockSize bytes, so the last is cut to what remains: a 1200-byte file
			// writes 500, 500, then 200.
			int n = (int) Math.Min(BlockSize, peer.FileLength - peer.FileDone);
			peer.File.Write(block, 0, n);
			peer.FileDone += n;
			NextBlock(peer);
		}

		// Asks for the next block, or ends the transfer once the whole length has come.
		private void NextBlock(ChatPeer peer)
		{
			if(peer.FileDone < peer.FileLength)
			{
				Send(peer, FileBlockRequest, "");
				return;
			}
			peer.CloseFile();
			Send(peer, FileEnd, "");
			Text("Received " + peer.FileName + " from " + peer.Name + " (" + peer.FileLength + " bytes).");
		}

		private void SendBlock(ChatPeer peer)
		{
			FileStream file = peer.File;
			if(file == null || !peer.Sending) return;
			// One extra byte holds the command; a block is sent without End.
			byte[] block = new byte[BlockSize + 1];
			block[0] = FileBlock;
			// Reads until the block is full or the file ends; bytes past the end stay zero, and
			// the receiver cuts them off by length.
			int got = 0, n;
			while(got < BlockSize && (n = file.Read(block, 1 + got, BlockSize - got)) > 0) got += n;
			// FileDone counts only bytes actually read, so the status never runs past the file
			// length.
			peer.FileDone += got;
			Write(peer, block);
		}
		#endregion

		#region plumbing
		private ChatPeer[] Peers()
		{
			// A copy, so callers can loop without holding the lock while sends block or peers
			// change.
			lock(peers) return peers.ToArray();
		}

		private ChatPeer FindPeer(string name)
		{
			// The first match ignoring case wins, so with duplicate names the earliest listed peer
			// is chosen.
			foreach(ChatPeer peer in Peers())
				if(string.Equals(peer.Name, name, StringComparison.OrdinalIgnoreCase)) return peer;
			return null;
		}

		private ChatPeer Peer(string name)
		{
			ChatPeer peer = FindPeer(name);
			if(peer == null) Text("You are not connected to anyone named " + name + ".");
			return peer;
		}

		private int Request(string name, int code, string text)
		{
			ChatPeer peer = Peer(name);
			if(peer == null) return -1;
			Send(peer, code, text);
			return 0;
		}

		private void Send(ChatPeer peer, int code, string text)
		{
			// "hi" becomes four bytes: the code, 'h', 'i' and End.
			byte[] body = Encoding.Default.GetBytes(text);
			byte[] data = new byte[body.Length + 2];
			data[0] = (byte) code;
			body.CopyTo(data, 1);
			data[data.Length - 1] = End;
			Write(peer, data);
		}

		// A connection that fails while writing is left for its reading thread to close.
		private static void Write(ChatPeer peer, byte[] data)
		{
			try
			{
				peer.Write(data);
			}
			catch(IOException) { }
			catch(ObjectDisposedException) { }
		}

		private bool Remove(ChatPeer peer)
		{
			lock(peers)
			{
				// Only the caller that takes the peer out of the list goes on to close it, so
				// closing happens once.
				if(!peers.Remove(peer)) return false;
			}
			try
			{
				// Shutting down before Close makes a blocked read on the reading thread return,
				// ending its Read loop.
				peer.Client.Client.Shutdown(SocketShutdown.Both);
			}
			catch(SocketException) { }
			catch(ObjectDisposedException) { }
			peer.Client.Close();
			peer.CloseFile();
			return true;
		}

		private void Text(string text)
		{
			events.PrintChatText(text);
		}

		private static void Run(ThreadStart work)
		{
			// Background threads do not keep the process alive once its foreground threads end.
			new Thread(work) { IsBackground = true }.Start();
		}
		#endregion
	}
}
