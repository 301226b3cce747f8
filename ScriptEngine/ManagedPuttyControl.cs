/*
 * Terminal view that shows session text by converting MXP markup to ANSI, passing it through a
 * MemColourTrack and writing it with OutString. It also holds a '|'-separated filter list and the
 * session, mud and player names. WriteConfig stores these as XML attributes and ReadConfig reads
 * them back.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	public class ManagedPuttyControl : PuttyControl.PuttyControl, IManagedControl {
		public string[] filter;
		MemColourTrack memColourTrack;
		string session;
		public string mud;
		public string player;
		
		public string Filters {
			get {
				string joined = "";
				if( filter != null ) {
					foreach( string part in filter ) {
						// Parts are joined with '|', so {"a", "b"} gives a|b; a null array gives
						// an empty string.
						if( joined != "" ) joined += "|";
						joined += part;
					}
				}
				return joined;
			}
			set {
				filter = value.Split('|');
			}
		}
		
		public ManagedPuttyControl() {
			memColourTrack = new MemColourTrack();
			mud = "";
			player = "";
		}
		
		// Service interface methods
		public string Session {
			get { return session; }
			set { session = value; }
		}

		// IManagedControl methods
		public void SetText(string text) {
			// pass it through MXP convert
			text = MxpConvert.ToAnsi( text );
			text = memColourTrack.Track( text );
			OutString(text);
		}

		// Serialize and deserialize		
		public void WriteConfig(XmlTextWriter writer) {
			// Empty filters, mud and player, and a null session, are not written.
			if( Filters != "" ) writer.WriteAttributeString( "filter", Filters );
			if( session != null ) writer.WriteAttributeString( "session", session );
			if( mud != "" ) writer.WriteAttributeString( "mud", mud );
			if( player != "" ) writer.WriteAttributeString( "player", player );
		}
		
		public void ReadConfig(XmlTextReader reader) {
			string filters;
			try {
				filters = reader.GetAttribute( "filter" );
				session = reader.GetAttribute( "session" );
				mud = reader.GetAttribute( "mud" );
				player = reader.GetAttribute( "player" );
			} catch {
				return;
			}
			
			if( filters != null ) filter = filters.Split('|');
		}
		
		public string Type() {
			return "PuttyControl";
		}
		
		public void Clear() {
			SetText( "\x1B[2J" );	// cls
			// The colour tracker is replaced after the clear has gone out, so later text starts
			// from fresh state.
			memColourTrack = new MemColourTrack();
		}
	}
}
