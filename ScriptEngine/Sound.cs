/*
 * Plays wave sounds for the "sound" and "bell" script commands and for static callers, from a file
 * path or from bytes in memory. The public PlaySound overloads turn their bool options into a flag
 * word, and the private helpers build a SoundPlayer whose play mode Start picks from that word. A
 * file name that does not exist as given is looked for in the program folder, the Windows media
 * folder and the config directory, each with and without ".wav". With bIgnoreErrors set, a failure
 * returns 0 instead of throwing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;
using ICSharpCode.Core.Services;

namespace ScriptEngine
{
	/// <summary>
	/// Play a sound
	/// </summary>
	public class Sound : AbstractService, ICommand
	{
		// The framework's sound player does the work: flag 0x0001 plays asynchronously and 0x0008
		// loops; otherwise the call returns when the sound ends.
		private static int sndPlaySoundA(string lpszSoundName, int uFlags)
		{
			return Start(new System.Media.SoundPlayer(lpszSoundName), uFlags);
		}
		private static int PlaySound(byte [] pszSound, short hMod, long fdwSound)
		{
			return Start(new System.Media.SoundPlayer(new MemoryStream(pszSound)), (int)fdwSound);
		}
		/// <summary>
		/// Returns 1 whenever it does not throw, so a 0 from the public overloads means an error
		/// was swallowed. The loop bit is tested first, so looping wins over asynchronous play.
		/// </summary>
		private static int Start(System.Media.SoundPlayer player, int flags)
		{
			// Loaded here, so a missing or bad file throws to the caller rather than on the player's thread.
			player.Load();
			if ((flags & 0x0008) != 0) player.PlayLooping();
			else if ((flags & 0x0001) != 0) player.Play();
			else player.PlaySync();
			return 1;
		}


		public Sound()
		{
			Initialize += new EventHandler(Sound_Initialize);
		}

		void Sound_Initialize(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Always plays asynchronously and ignores errors, so a sound that can't be found plays
		/// nothing and reports nothing.
		/// </summary>
		public void Play(string fileName)
		{
			PlaySound(fileName, false, true);
		}

		// Process command. Look for verbs that this plugin know about, "sound" and "bell".

		public void ProcessCommand(string verb, string args, string session)
		{
			if( verb == "sound" ) SoundCommand(args);
			if( verb == "bell" ) Play("ding.wav");
		}

		void SoundCommand(string args)
		{
			Interpreter interpreter = (Interpreter)GetSessionService(typeof(Interpreter));

			string fileName = interpreter.GetVArgInBraces(ref args, true);

			if( fileName != null )
				Play(fileName);
		}


		public static int PlaySound ( byte [] audio, bool bSynchronous, bool bIgnoreErrors ) 
		{
			return PlaySound(audio, bSynchronous, bIgnoreErrors, false, false, false);
		}

		public static int PlaySound ( byte [] audio, bool bSynchronous, bool bIgnoreErrors, bool bNoDefault, bool bLoop, bool bNoStop )
		{
			// Starts from 0x0004. An asynchronous looping call gives 0x0004 + 0x0001 + 0x0008 =
			// 0x000D, which Start plays with PlayLooping.
			int flags = 0x0004;

			if (!bSynchronous) flags += 0x0001;
			if (bNoDefault) flags += 0x0002;
			if (bLoop) flags += 0x0008;
			if (bNoStop) flags += 0x0010;

			try
			{
				return PlaySound(audio, 0, flags);
			}
			catch (Exception e)
			{
				if (!bIgnoreErrors) throw e;
				return 0;
			}

		}


		public static int PlaySound ( string sSoundFile, bool bSynchronous, bool bIgnoreErrors ) 
		{
			return PlaySound(sSoundFile, bSynchronous, bIgnoreErrors, false, false, false);
		}

		public static int PlaySound ( string sSoundFile, bool bSynchronous, bool bIgnoreErrors, bool bNoDefault, bool bLoop, bool bNoStop ) 
		{

			PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));

			string configDir = ICSharpCode.Core.Services.PropertyService.ConfigDirectory;

			// The locations are tried in order and the first match wins: for "ding", the program
			// folder's "ding" then "ding.wav", then the same two in the media folder, then in the
			// config directory. If nothing matches and errors are ignored, the name stays as given
			// and the later load failure returns 0.
			if (!File.Exists(sSoundFile))
			{
				// The Windows folder, the parent of the system directory, holds "media".
				string windowsDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);

				if (File.Exists(Path.Combine(Application.StartupPath, sSoundFile)))
					sSoundFile = Path.Combine(Application.StartupPath, sSoundFile);
				else if (File.Exists(Path.Combine(Application.StartupPath, sSoundFile + ".wav")))
					sSoundFile = Path.Combine(Application.StartupPath, sSoundFile + ".wav");
				else if (File.Exists(Path.Combine(windowsDir, "media", sSoundFile)))
					sSoundFile = Path.Combine(windowsDir, "media", sSoundFile);
				else if (File.Exists(Path.Combine(windowsDir, "media", sSoundFile + ".wav")))
					sSoundFile = Path.Combine(windowsDir, "media", sSoundFile + ".wav");

				else if (File.Exists(configDir + sSoundFile))
					sSoundFile = configDir + sSoundFile;
				else if (File.Exists(configDir + sSoundFile + ".wav"))
					sSoundFile = configDir + sSoundFile + ".wav";

				else if (!bIgnoreErrors)
					throw new FileNotFoundException("Sound file doesn't exist.");
			}

			int flags = 0x0000;
			if (!bSynchronous) flags = 0x0001;
			if (bNoDefault) flags += 0x0002;
			if (bLoop) flags += 0x0008;
			if (bNoStop) flags += 0x0010;

			try
			{
				return sndPlaySoundA(sSoundFile, flags);
			}
			catch (Exception e)
			{
				if (!bIgnoreErrors) throw e;
				return 0;
			}
		}
	}
}
