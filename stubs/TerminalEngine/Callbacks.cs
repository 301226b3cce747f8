// Stand-in for the native terminal DLL: the callbacks its host hands it at start-up, as the DLL
// got function pointers and context pointers from the glue.
using System;

namespace TerminalEngine
{
	public unsafe delegate void RawTextCallback(void* events, sbyte* buf, int len);
	public unsafe delegate void EventCallback(void* events);
	public unsafe delegate void MouseLabelCallback(void* events, sbyte* text, sbyte* hint, int left);
	public unsafe delegate void ToolTipCallback(void* events, sbyte* text, sbyte* hint);
	public unsafe delegate int StoreCallback(sbyte* sessname, int command, sbyte* key, sbyte* buf, int buflen, int value, void* store);

	/// <summary>
	/// The host's callbacks with the context pointers they are called with.
	/// </summary>
	public class Callbacks
	{
		public IntPtr events;
		public IntPtr store;
		public RawTextCallback raw_text;
		public EventCallback connect;
		public EventCallback disconnect;
		public MouseLabelCallback mouse_label;
		public ToolTipCallback tooltip;
		public StoreCallback managed_store;
	}
}
