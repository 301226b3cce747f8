/*
 * Carries the direction text passed to PathMap's direction events.
 */
using System;

namespace ScriptEngine
{
	public class DirectionCommandEventArgs : EventArgs
	{
		public string direction;
		public DirectionCommandEventArgs(string direction) { this.direction = direction; }
	}
}
