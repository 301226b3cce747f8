// Stand-in for the native MXP (MUD eXtension Protocol) library's processor: reads MUD text with
// MXP line tags, tags and entities, and queues the results a client acts on (text, formats,
// links, sends, variables, flags, replies to the MUD, warnings and errors).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace MxpEngine
{
	/// <summary>
	/// One MXP session: its modes, open tags, entities, elements and queue of results.
	/// </summary>
	public class MxpProcessor
	{
		const int Open = 0, Secure = 1, Locked = 2;
		const int Bold = 1, Italic = 2, Underline = 4, Strikeout = 8, UseFg = 16, UseBg = 32, UseFont = 64, UseSize = 128;

		// tags allowed in open mode; every other tag needs secure mode
		static readonly string[] openTags = { "B", "BOLD", "STRONG", "I", "ITALIC", "EM", "U", "UNDERLINE",
			"S", "STRIKEOUT", "C", "COLOR", "H", "HIGH", "FONT", "BR", "P" };
		static readonly string[] secureTags = { "TT", "HR", "A", "SEND", "EXPIRE", "VAR", "V",
			"!ELEMENT", "!EL", "!ENTITY", "!EN", "SUPPORT", "VERSION" };
		// tags answered as supported whatever the client's settings
		static readonly string[] baseTags = { "b", "bold", "strong", "i", "italic", "em", "u", "underline",
			"s", "strikeout", "c", "color", "h", "high", "font", "tt", "br", "p", "hr", "var", "v",
			"!element", "!el", "!entity", "!en", "support", "version" };

		/// <summary>
		/// Text attributes in force; a copy is kept by each open tag to restore on closing.
		/// </summary>
		class TextFormat
		{
			public byte Attributes;
			public int Fg = 0xFFFFFF;
			public int Bg;
			public string Font = "";
			public int Size;

			public TextFormat Clone()
			{
				return (TextFormat)MemberwiseClone();
			}
		}

		/// <summary>
		/// A tag waiting for its closing tag.
		/// </summary>
		class OpenTag
		{
			public string Name;
			public bool IsOpen;
			public TextFormat Saved;
			public int UseMask;
			public Dictionary<string, string> Args;
			public StringBuilder Text;
			public string Flag = "";
		}

		/// <summary>
		/// An element defined by !ELEMENT.
		/// </summary>
		class Element
		{
			public string Definition;
			public List<string> Names = new List<string>();
			public Dictionary<string, string> Defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			public string Flag;
			public bool Open;
			public bool Empty;
		}

		Queue<MxpResult> results = new Queue<MxpResult>();
		StringBuilder display = new StringBuilder();
		string pending = "";
		int mode = Open;
		int defaultMode = Open;
		bool tempSecure;
		TextFormat format = new TextFormat();
		List<OpenTag> tags = new List<OpenTag>();
		Dictionary<string, string> entities = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		Dictionary<string, Element> elements = new Dictionary<string, Element>(StringComparer.OrdinalIgnoreCase);
		string clientName = "";
		string clientVersion = "";
		string nonProportFont = "";

		public bool SupportsLink = true;
		public bool SupportsGauge;
		public bool SupportsStatus;
		public bool SupportsSound;
		public bool SupportsFrame;
		public bool SupportsImage;
		public bool SupportsRelocate;

		public bool HasResults
		{
			get { return results.Count > 0; }
		}

		/// <summary>
		/// Takes the oldest result, or null when there is none.
		/// </summary>
		public MxpResult NextResult()
		{
			return results.Count > 0 ? results.Dequeue() : null;
		}

		/// <summary>
		/// Processes received text; an incomplete tag, entity or escape sequence at its end waits
		/// for the next call.
		/// </summary>
		public void ProcessText(string text)
		{
			string s = pending + text;
			pending = "";
			Parse(s, false);
			FlushText();
		}

		/// <summary>
		/// Makes open mode the current and default mode.
		/// </summary>
		public void SwitchToOpen()
		{
			mode = defaultMode = Open;
			tempSecure = false;
		}

		public void SetDefaultText(string font, int size, bool bold, bool underline, bool italic, bool strikeout, int fg, int bg)
		{
			format = new TextFormat();
			format.Font = font;
			format.Size = size;
			format.Attributes = (byte)((bold ? Bold : 0) | (underline ? Underline : 0) | (italic ? Italic : 0) | (strikeout ? Strikeout : 0));
			format.Fg = fg;
			format.Bg = bg;
		}

		/// <summary>
		/// Font used by the TT tag.
		/// </summary>
		public void SetNonProportFont(string font)
		{
			nonProportFont = font;
		}

		/// <summary>
		/// Client name and version given in the reply to VERSION.
		/// </summary>
		public void SetClient(string name, string version)
		{
			clientName = name;
			clientVersion = version;
		}

		void Parse(string s, bool definition)
		{
			int i = 0;
			while (i < s.Length)
			{
				char c = s[i];
				if (tempSecure && c != '<' && c != '\x1B')
					tempSecure = false;

				if (c == '\x1B')
				{
					int end = i + 1;
					if (end < s.Length && s[end] == '[')
						for (end++; end < s.Length && (char.IsDigit(s[end]) || s[end] == ';'); end++)
							;
					if (end >= s.Length && !definition)
					{
						pending = s.Substring(i);
						return;
					}
					if (end < s.Length && s[end] == 'z' && s[i + 1] == '[')
						LineTag(s.Substring(i + 2, end - i - 2));
					else
						AddText(s.Substring(i, Math.Min(end + 1, s.Length) - i));
					i = end + 1;
				}
				else if (c == '\n')
				{
					if (!tags.Exists(t => t.Name == "P"))
						AddText("\n");
					mode = defaultMode;
					tempSecure = false;
					i++;
				}
				else if (c == '<' && (mode != Locked || tempSecure))
				{
					int end = TagEnd(s, i + 1);
					int newline = s.IndexOf('\n', i);
					if (end < 0 && newline < 0 && !definition)
					{
						pending = s.Substring(i);
						return;
					}
					if (end < 0)
					{
						Error("unterminated tag: " + s.Substring(i, (newline < 0 ? s.Length : newline) - i));
						AddText("<");
						i++;
					}
					else
					{
						HandleTag(s.Substring(i + 1, end - i - 1), definition);
						i = end + 1;
					}
				}
				else if (c == '&' && mode != Locked)
				{
					int end = i + 1;
					while (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '#' || s[end] == '_' || s[end] == '-' || s[end] == '.'))
						end++;
					if (end >= s.Length && !definition)
					{
						pending = s.Substring(i);
						return;
					}
					if (end < s.Length && s[end] == ';' && end > i + 1)
					{
						string name = s.Substring(i + 1, end - i - 1);
						string value;
						if (TryEntity(name, out value))
							AddText(value);
						else
						{
							Warning("unknown entity: &" + name + ";");
							AddText("&" + name + ";");
						}
						i = end + 1;
					}
					else
					{
						AddText("&");
						i++;
					}
				}
				else
				{
					int end = i + 1;
					while (end < s.Length && "\x1B\n<&".IndexOf(s[end]) < 0)
						end++;
					AddText(s.Substring(i, end - i));
					i = end;
				}
			}
		}

		// position of the '>' ending a tag that starts at 'from', skipping quoted text; -1 if the
		// text or the line ends first
		static int TagEnd(string s, int from)
		{
			char quote = '\0';
			for (int i = from; i < s.Length; i++)
			{
				if (s[i] == '\n')
					return -1;
				if (quote != '\0')
				{
					if (s[i] == quote)
						quote = '\0';
				}
				else if (s[i] == '"' || s[i] == '\'')
					quote = s[i];
				else if (s[i] == '>')
					return i;
			}
			return -1;
		}

		void LineTag(string number)
		{
			int n;
			if (!int.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out n))
			{
				Error("bad line tag: " + number);
				return;
			}
			switch (n)
			{
				case 0: mode = Open; break;
				case 1: mode = Secure; break;
				case 2: mode = Locked; break;
				case 3:
					while (tags.Count > 0)
						CloseLast();
					mode = defaultMode = Open;
					break;
				case 4: tempSecure = true; break;
				case 5: mode = defaultMode = Open; break;
				case 6: mode = defaultMode = Secure; break;
				case 7: mode = defaultMode = Locked; break;
				default:
					if (n >= 10 && n <= 99)
						Send(new MxpResult { Type = MxpResultType.LineTag, Number = n });
					else
						Warning("unknown line tag: " + n);
					break;
			}
		}

		void HandleTag(string body, bool definition)
		{
			bool secure = definition || tempSecure || mode == Secure;
			tempSecure = false;
			if (body.StartsWith("!--"))
				return;
			if (body.StartsWith("/"))
			{
				CloseTag(body.Substring(1).Trim(), secure);
				return;
			}

			List<KeyValuePair<string, string>> args = Tokenize(body);
			if (args == null || args.Count == 0 || args[0].Key != null || args[0].Value.Length == 0
				|| !(char.IsLetter(args[0].Value[0]) || args[0].Value[0] == '!'))
			{
				Error("bad tag: <" + body + ">");
				return;
			}
			string name = args[0].Value.ToUpperInvariant();
			args.RemoveAt(0);
			Element element;
			elements.TryGetValue(name, out element);
			if (element == null && Array.IndexOf(openTags, name) < 0 && Array.IndexOf(secureTags, name) < 0)
			{
				Warning("unknown tag: <" + name + ">");
				return;
			}
			if (!secure && !IsOpenTag(name))
			{
				Warning("secure tag in open mode: <" + name + ">");
				return;
			}

			TextFormat f = format.Clone();
			Dictionary<string, string> m;
			switch (name)
			{
				case "B": case "BOLD": case "STRONG":
					f.Attributes |= Bold;
					OpenFormat(name, Bold, f);
					break;
				case "I": case "ITALIC": case "EM":
					f.Attributes |= Italic;
					OpenFormat(name, Italic, f);
					break;
				case "U": case "UNDERLINE":
					f.Attributes |= Underline;
					OpenFormat(name, Underline, f);
					break;
				case "S": case "STRIKEOUT":
					f.Attributes |= Strikeout;
					OpenFormat(name, Strikeout, f);
					break;
				case "C": case "COLOR":
					m = Map(args, new[] { "FORE", "BACK" });
					OpenFormat(name, SetColor(m, "FORE", ref f.Fg, UseFg) | SetColor(m, "BACK", ref f.Bg, UseBg), f);
					break;
				case "H": case "HIGH":
					f.Fg = High(f.Fg);
					OpenFormat(name, UseFg, f);
					break;
				case "FONT":
					m = Map(args, new[] { "FACE", "SIZE", "COLOR", "BACK" });
					int mask = SetColor(m, "COLOR", ref f.Fg, UseFg) | SetColor(m, "BACK", ref f.Bg, UseBg);
					if (m.ContainsKey("FACE"))
					{
						f.Font = m["FACE"];
						mask |= UseFont;
					}
					if (m.ContainsKey("SIZE") && int.TryParse(m["SIZE"], out f.Size))
						mask |= UseSize;
					OpenFormat(name, mask, f);
					break;
				case "TT":
					f.Font = nonProportFont;
					OpenFormat(name, UseFont, f);
					break;
				case "BR":
					AddText("\n");
					break;
				case "P":
					tags.Add(new OpenTag { Name = name, IsOpen = true });
					break;
				case "HR":
					Send(new MxpResult { Type = MxpResultType.HorizontalLine });
					break;
				case "A":
					tags.Add(new OpenTag { Name = name, Args = Map(args, new[] { "HREF", "HINT", "EXPIRE" }), Text = new StringBuilder() });
					break;
				case "SEND":
					tags.Add(new OpenTag { Name = name, Args = Map(args, new[] { "HREF", "HINT", "EXPIRE" }, "PROMPT"), Text = new StringBuilder() });
					break;
				case "EXPIRE":
					m = Map(args, new[] { "NAME" });
					Send(new MxpResult { Type = MxpResultType.Expire, Text = Get(m, "NAME") });
					break;
				case "VAR": case "V":
					m = Map(args, new[] { "NAME", "DESC" }, "PRIVATE", "PUBLISH", "DELETE", "ADD", "REMOVE");
					if (Get(m, "NAME").Length == 0)
						Error("VAR without a name");
					else
						tags.Add(new OpenTag { Name = name, Args = m, Text = new StringBuilder() });
					break;
				case "!ELEMENT": case "!EL":
					DefineElement(args);
					break;
				case "!ENTITY": case "!EN":
					DefineEntity(args);
					break;
				case "SUPPORT":
					Support(args);
					break;
				case "VERSION":
					string client = clientName.Length > 0 ? " CLIENT=" + Quote(clientName) + " VERSION=" + Quote(clientVersion) : "";
					Send(new MxpResult { Type = MxpResultType.SendToMud, Text = "\x1B[1z<VERSION MXP=1.0" + client + ">" });
					break;
				default:
					UseElement(name, element, args);
					break;
			}
		}

		bool IsOpenTag(string name)
		{
			Element element;
			if (elements.TryGetValue(name, out element))
				return element.Open;
			return Array.IndexOf(openTags, name) >= 0;
		}

		void OpenFormat(string name, int useMask, TextFormat changed)
		{
			tags.Add(new OpenTag { Name = name, IsOpen = IsOpenTag(name), Saved = format, UseMask = useMask });
			format = changed;
			SendFormat(useMask);
		}

		void SendFormat(int useMask)
		{
			Send(new MxpResult { Type = MxpResultType.Format, UseMask = useMask, Attributes = format.Attributes,
				Fg = format.Fg, Bg = format.Bg, Font = format.Font, Size = format.Size });
		}

		// sets a colour from the attribute 'key' if given; returns 'use' when it was set
		int SetColor(Dictionary<string, string> m, string key, ref int rgb, int use)
		{
			if (!m.ContainsKey(key))
				return 0;
			string v = m[key].Trim();
			int value;
			if (v.StartsWith("#") && v.Length == 7 && int.TryParse(v.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
			{
				rgb = value;
				return use;
			}
			Color color = Color.FromName(v);
			if (!color.IsKnownColor)
			{
				Warning("unknown colour: " + v);
				return 0;
			}
			rgb = color.ToArgb() & 0xFFFFFF;
			return use;
		}

		// high intensity: each channel halfway to white
		static int High(int rgb)
		{
			int r = rgb >> 16 & 255, g = rgb >> 8 & 255, b = rgb & 255;
			return (r + (255 - r) / 2) << 16 | (g + (255 - g) / 2) << 8 | (b + (255 - b) / 2);
		}

		void CloseTag(string name, bool secure)
		{
			string key = name.ToUpperInvariant();
			int at = tags.FindLastIndex(t => t.Name == key);
			if (at < 0)
			{
				Warning("closing tag without an open tag: </" + name + ">");
				return;
			}
			if (!secure && !tags[at].IsOpen)
			{
				Warning("secure tag in open mode: </" + name + ">");
				return;
			}
			while (tags.Count > at)
				CloseLast();
		}

		void CloseLast()
		{
			OpenTag tag = tags[tags.Count - 1];
			tags.RemoveAt(tags.Count - 1);
			if (tag.Saved != null)
			{
				format = tag.Saved;
				SendFormat(tag.UseMask);
			}
			string text = tag.Text == null ? "" : tag.Text.ToString();
			switch (tag.Name)
			{
				case "A":
				case "SEND":
					string href = Get(tag.Args, "HREF");
					href = href.Length == 0 ? text : href.Replace("&text;", text);
					string hint = Get(tag.Args, "HINT");
					if (hint.Length == 0)
						hint = href;
					if (!SupportsLink)
						AddText(text);
					else if (tag.Name == "A")
						Send(new MxpResult { Type = MxpResultType.Link, Name = Get(tag.Args, "EXPIRE"), Target = href, Text = text, Hint = hint });
					else
						Send(new MxpResult { Type = MxpResultType.Send, Name = Get(tag.Args, "EXPIRE"), Target = href, Text = text, Hint = hint,
							ToPrompt = tag.Args.ContainsKey("PROMPT"), IsMenu = href.IndexOf('|') >= 0 });
					break;
				case "VAR":
				case "V":
					SetVariable(tag.Args, text);
					break;
				case "P":
					AddText("\n");
					break;
				default:
					if (tag.Flag.Length > 0)
						Send(new MxpResult { Type = MxpResultType.Flag, Begin = false, Name = tag.Flag });
					break;
			}
		}

		// defines (or with DELETE removes) the entity named in 'm' and reports it as a variable
		// unless it is PRIVATE
		void SetVariable(Dictionary<string, string> m, string value)
		{
			string name = Get(m, "NAME");
			bool erase = m.ContainsKey("DELETE");
			if (erase)
				entities.Remove(name);
			else
				entities[name] = value;
			if (!m.ContainsKey("PRIVATE"))
				Send(new MxpResult { Type = MxpResultType.Variable, Name = name, Text = value, Erase = erase });
		}

		void DefineEntity(List<KeyValuePair<string, string>> args)
		{
			Dictionary<string, string> m = Map(args, new[] { "NAME", "VALUE", "DESC" }, "PRIVATE", "PUBLISH", "DELETE", "ADD", "REMOVE");
			if (Get(m, "NAME").Length == 0)
				Error("!ENTITY without a name");
			else
				SetVariable(m, Get(m, "VALUE"));
		}

		void DefineElement(List<KeyValuePair<string, string>> args)
		{
			Dictionary<string, string> m = Map(args, new[] { "NAME", "DEFINITION", "ATT", "TAG", "FLAG" }, "OPEN", "DELETE", "EMPTY");
			string name = Get(m, "NAME");
			if (name.Length == 0)
			{
				Error("!ELEMENT without a name");
				return;
			}
			if (m.ContainsKey("DELETE"))
			{
				elements.Remove(name);
				return;
			}
			Element element = new Element { Definition = Get(m, "DEFINITION"), Flag = Get(m, "FLAG"), Open = m.ContainsKey("OPEN"), Empty = m.ContainsKey("EMPTY") };
			foreach (KeyValuePair<string, string> att in Tokenize(Get(m, "ATT")) ?? new List<KeyValuePair<string, string>>())
			{
				string attName = att.Key ?? att.Value;
				element.Names.Add(attName.ToUpperInvariant());
				element.Defaults[attName] = att.Key != null ? att.Value : "";
			}
			elements[name] = element;
		}

		// opens a defined element: its definition, with &att; replaced by the attribute values,
		// is processed as secure text and closed again with the element
		void UseElement(string name, Element element, List<KeyValuePair<string, string>> args)
		{
			Dictionary<string, string> m = Map(args, element.Names.ToArray());
			string body = element.Definition;
			foreach (string att in element.Names)
				body = Replace(body, "&" + att + ";", m.ContainsKey(att) ? m[att] : element.Defaults[att]);
			if (!element.Empty)
			{
				tags.Add(new OpenTag { Name = name, IsOpen = element.Open, Flag = element.Flag });
				if (element.Flag.Length > 0)
					Send(new MxpResult { Type = MxpResultType.Flag, Begin = true, Name = element.Flag });
			}
			Parse(body, true);
		}

		void Support(List<KeyValuePair<string, string>> args)
		{
			StringBuilder reply = new StringBuilder("\x1B[1z<SUPPORTS");
			if (args.Count == 0)
			{
				foreach (string tag in baseTags)
					reply.Append(" +").Append(tag);
				foreach (string tag in new[] { "a", "send", "expire", "gauge", "stat", "sound", "music", "frame", "dest", "image", "relocate" })
					if (Supports(tag))
						reply.Append(" +").Append(tag);
			}
			foreach (KeyValuePair<string, string> arg in args)
			{
				string tag = arg.Value.Split('.')[0];
				reply.Append(Supports(tag) ? " +" : " -").Append(arg.Value);
			}
			Send(new MxpResult { Type = MxpResultType.SendToMud, Text = reply.Append(">").ToString() });
		}

		bool Supports(string tag)
		{
			switch (tag.ToLowerInvariant())
			{
				case "a": case "send": case "expire": return SupportsLink;
				case "gauge": return SupportsGauge;
				case "stat": return SupportsStatus;
				case "sound": case "music": return SupportsSound;
				case "frame": case "dest": return SupportsFrame;
				case "image": return SupportsImage;
				case "relocate": return SupportsRelocate;
			}
			return Array.IndexOf(baseTags, tag.ToLowerInvariant()) >= 0;
		}

		bool TryEntity(string name, out string value)
		{
			int code;
			if (name.StartsWith("#x") || name.StartsWith("#X"))
			{
				bool ok = int.TryParse(name.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code);
				value = ok ? ((char)code).ToString() : null;
				return ok;
			}
			if (name.StartsWith("#"))
			{
				bool ok = int.TryParse(name.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out code);
				value = ok ? ((char)code).ToString() : null;
				return ok;
			}
			switch (name)
			{
				case "lt": value = "<"; return true;
				case "gt": value = ">"; return true;
				case "amp": value = "&"; return true;
				case "quot": value = "\""; return true;
				case "apos": value = "'"; return true;
				case "nbsp": value = " "; return true;
			}
			return entities.TryGetValue(name, out value);
		}

		// expands the known entities of an attribute value, leaving others (such as &text;) as they are
		string Expand(string v)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < v.Length)
			{
				int end = v[i] == '&' ? v.IndexOf(';', i) : -1;
				string value;
				if (end > i + 1 && TryEntity(v.Substring(i + 1, end - i - 1), out value))
				{
					sb.Append(value);
					i = end + 1;
				}
				else
					sb.Append(v[i++]);
			}
			return sb.ToString();
		}

		// splits a tag's text into values, named (key=value) or not; quotes may hold spaces and '>';
		// null if a quote is not closed
		static List<KeyValuePair<string, string>> Tokenize(string body)
		{
			List<KeyValuePair<string, string>> args = new List<KeyValuePair<string, string>>();
			int i = 0;
			while (true)
			{
				while (i < body.Length && char.IsWhiteSpace(body[i]))
					i++;
				if (i >= body.Length)
					return args;
				string key = null;
				if (body[i] != '"' && body[i] != '\'')
				{
					int start = i;
					while (i < body.Length && !char.IsWhiteSpace(body[i]) && body[i] != '=')
						i++;
					string word = body.Substring(start, i - start);
					if (i >= body.Length || body[i] != '=')
					{
						args.Add(new KeyValuePair<string, string>(null, word));
						continue;
					}
					key = word;
					i++;
				}
				string value;
				if (i < body.Length && (body[i] == '"' || body[i] == '\''))
				{
					int close = body.IndexOf(body[i], i + 1);
					if (close < 0)
						return null;
					value = body.Substring(i + 1, close - i - 1);
					i = close + 1;
				}
				else
				{
					int start = i;
					while (i < body.Length && !char.IsWhiteSpace(body[i]))
						i++;
					value = body.Substring(start, i - start);
				}
				args.Add(new KeyValuePair<string, string>(key, value));
			}
		}

		// gives each value its attribute name: named ones by key, the others in the order of
		// 'names'; a value matching one of 'flags' is set as that flag
		Dictionary<string, string> Map(List<KeyValuePair<string, string>> args, string[] names, params string[] flags)
		{
			Dictionary<string, string> m = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (args == null)
			{
				Error("unclosed quote in tag");
				return m;
			}
			int next = 0;
			bool expand = Array.IndexOf(names, "DEFINITION") < 0;
			foreach (KeyValuePair<string, string> arg in args)
			{
				string value = expand ? Expand(arg.Value) : arg.Value;
				if (arg.Key != null)
					m[arg.Key] = value;
				else if (Array.Exists(flags, flag => flag.Equals(arg.Value, StringComparison.OrdinalIgnoreCase)))
					m[arg.Value] = "";
				else
				{
					while (next < names.Length && m.ContainsKey(names[next]))
						next++;
					if (next < names.Length)
						m[names[next++]] = value;
				}
			}
			return m;
		}

		static string Get(Dictionary<string, string> m, string key)
		{
			string value;
			return m.TryGetValue(key, out value) ? value : "";
		}

		static string Quote(string s)
		{
			return s.IndexOf(' ') >= 0 ? "\"" + s + "\"" : s;
		}

		static string Replace(string s, string old, string value)
		{
			for (int at = s.IndexOf(old, StringComparison.OrdinalIgnoreCase); at >= 0; at = s.IndexOf(old, at + value.Length, StringComparison.OrdinalIgnoreCase))
				s = s.Substring(0, at) + value + s.Substring(at + old.Length);
			return s;
		}

		// text goes to the innermost open link (shown as the link), else to the screen and to
		// every open VAR
		void AddText(string text)
		{
			if (text.Length == 0)
				return;
			OpenTag link = tags.FindLast(t => t.Name == "A" || t.Name == "SEND");
			if (link != null)
			{
				link.Text.Append(text);
				return;
			}
			foreach (OpenTag tag in tags)
				if (tag.Text != null)
					tag.Text.Append(text);
			display.Append(text);
		}

		void FlushText()
		{
			if (display.Length == 0)
				return;
			results.Enqueue(new MxpResult { Type = MxpResultType.Text, Text = display.ToString() });
			display.Length = 0;
		}

		void Send(MxpResult result)
		{
			FlushText();
			results.Enqueue(result);
		}

		void Warning(string text)
		{
			Send(new MxpResult { Type = MxpResultType.Warning, Text = text });
		}

		void Error(string text)
		{
			Send(new MxpResult { Type = MxpResultType.Error, Text = text });
		}
	}
}
