// Stand-in for the native MXP library's result record (a type code and its payload), as handed
// out one at a time by the processor and turned into mxpdll's result classes by its wrapper.
namespace MxpEngine
{
	/// <summary>
	/// Result kinds, numbered as the native library numbers them.
	/// </summary>
	public enum MxpResultType
	{
		Warning = -2,
		Error = -1,
		Text = 1,
		LineTag = 2,
		Flag = 3,
		Variable = 4,
		Format = 5,
		Link = 6,
		Send = 7,
		Expire = 8,
		SendToMud = 9,
		HorizontalLine = 10
	}

	/// <summary>
	/// One result of processing; each kind fills the fields it needs.
	/// </summary>
	public class MxpResult
	{
		public MxpResultType Type;
		/// <summary>text to show, message, link text, variable value, expired name or reply to the MUD</summary>
		public string Text = "";
		/// <summary>flag, variable or link name</summary>
		public string Name = "";
		/// <summary>link address or command to send</summary>
		public string Target = "";
		public string Hint = "";
		public bool Begin;
		public bool Erase;
		public bool ToPrompt;
		public bool IsMenu;
		public int Number;
		/// <summary>format: which fields apply, style bits, colours as 0xRRGGBB, font and size</summary>
		public int UseMask;
		public byte Attributes;
		public int Fg;
		public int Bg;
		public string Font = "";
		public int Size;
	}
}
