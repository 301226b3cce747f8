namespace PuttyControl
{
	/// <summary>
	/// The Win32 keyboard messages PuttyControl sorts between the terminal and the input line.
	/// </summary>
	public class KeyMessages
	{
		public const int WM_KEYDOWN = 0x100;
		public const int WM_KEYUP = 0x101;
		public const int WM_CHAR = 0x102;
		public const int WM_SYSKEYDOWN = 0x104;
		public const int WM_SYSKEYUP = 0x105;
	}
}
