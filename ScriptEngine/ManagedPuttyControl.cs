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
				string s = "";
				if( filter != null ) {
					foreach( string f in filter ) {
						if( s != "" ) s += "|";
						s += f;
					}
				}
				return s;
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
		public void WriteConfig(XmlTextWriter x) {
			if( Filters != "" ) x.WriteAttributeString( "filter", Filters );
			if( session != null ) x.WriteAttributeString( "session", session );
			if( mud != "" ) x.WriteAttributeString( "mud", mud );
			if( player != "" ) x.WriteAttributeString( "player", player );
		}
		
		public void ReadConfig(XmlTextReader x) {
			string f;
			try {
				f = x.GetAttribute( "filter" );
				session = x.GetAttribute( "session" );
				mud = x.GetAttribute( "mud" );
				player = x.GetAttribute( "player" );
			} catch {
				return;
			}
			
			if( f != null ) filter = f.Split('|');
		}
		
		public string Type() {
			return "PuttyControl";
		}
		
		public void Clear() {
			SetText( "\x1B[2J" );	// cls
			memColourTrack = new MemColourTrack();
		}
	}
}
