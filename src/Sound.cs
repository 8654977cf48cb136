using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Threading;


namespace PocketPazaak
{
	public class Sound
	{

		#region Flags enum

		/// <summary>
		/// Flags for PlaySound; this class only combines ASYNC with FILENAME or MEMORY.
		/// </summary>
		private enum Flags:int
		{

            SND_SYNC = 0x0000, /* play synchronously (default) */

            SND_ASYNC = 0x0001, /* play asynchronously */

            SND_NODEFAULT = 0x0002, /* silence (!default) if sound not found */

            SND_MEMORY = 0x0004, /* pszSound points to a memory file */

            SND_LOOP = 0x0008, /* loop the sound until next sndPlaySound */

            SND_NOSTOP = 0x0010, /* don't stop any currently playing sound */

            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */

            SND_ALIAS = 0x00010000, /* name is a registry alias */

            SND_ALIAS_ID = unchecked((int) 0x00110000), /* alias is a predefined id */

            SND_FILENAME = 0x00020000, /* name is file name */

            SND_RESOURCE = 0x00040004 /* name is resource name or atom */

		}

		#endregion

		#region Constructors
		private byte[] m_soundBytes;
		private string m_fileName;
		/// <summary>
		/// The bytes the device plays from. An asynchronous sound reads them after Play returns,
		/// so they stay pinned until the next sound takes their place.
		/// </summary>
		private static GCHandle m_playingBytes;

		[DllImport("coredll.dll", EntryPoint="waveOutSetVolume", SetLastError=true)]
		public static extern int waveOutSetVolume(System.IntPtr device, int volume);

		[DllImport("coredll.dll", EntryPoint="waveOutGetVolume", SetLastError=true)]
		public static extern int waveOutGetVolume(System.IntPtr device, ref int volume);


		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private static extern int WCE_PlaySound(string szSound, System.IntPtr hMod, int flags);

		[DllImport("CoreDll.DLL", EntryPoint="PlaySound", SetLastError=true)]
		private static extern int WCE_PlaySoundBytes(byte[] szSound, System.IntPtr hMod, int flags);

		public Sound(string fileName)
		{
			m_fileName = fileName;
		}

		/// <summary>
		/// Reads the whole stream into memory up front, so the caller may dispose the stream once
		/// the constructor returns.
		/// </summary>
		public Sound(Stream stream)
		{
			this.m_soundBytes = new byte[stream.Length];
			stream.Read(m_soundBytes, 0, (int) stream.Length);
		}
		#endregion
		#region Play method
		/// <summary>
		/// A file name takes precedence; otherwise the buffered bytes are played from memory. ASYNC
		/// makes the call return before playback ends.
		/// </summary>
		public void Play()
		{
			if (m_fileName != null)
				WCE_PlaySound(m_fileName, System.IntPtr.Zero, (int) Flags.SND_ASYNC | (int)Flags.SND_FILENAME);
			else
			{
				GCHandle pinned = GCHandle.Alloc(m_soundBytes, GCHandleType.Pinned);
				WCE_PlaySoundBytes(m_soundBytes, System.IntPtr.Zero, (int) Sound.Flags.SND_ASYNC | (int) Sound.Flags.SND_MEMORY);
				// The new sound has stopped the one before, so its bytes may go.
				if (m_playingBytes.IsAllocated)
					m_playingBytes.Free();
				m_playingBytes = pinned;
			}
		}
		#endregion

		#region Volumes enum
		/// <summary>
		/// Values are raw waveOut volume words; reading the volume back recognises only these exact
		/// values.
		/// </summary>
		public enum Volumes:int
		{
	        OFF = 00000,
			LOW = 858993459,
			NORMAL = 1717986918,
			MEDIUM = -1717986919,
			HIGH = -858993460,
			VERY_HIGH = -1
		}
		#endregion
		#region Volume property
		public static Volumes Volume
		{
			get
			{
				int vol = 0;
				waveOutGetVolume(IntPtr.Zero, ref vol);

				switch (vol)
				{
					case (int) Sound.Volumes.OFF:
						return Sound.Volumes.OFF;
					case (int) Sound.Volumes.LOW:
						return Sound.Volumes.LOW;
					case	(int) Sound.Volumes.NORMAL:
						return Sound.Volumes.NORMAL;
					case (int) Sound.Volumes.MEDIUM:
						return Sound.Volumes.MEDIUM;
					case (int) Sound.Volumes.HIGH:
						return Sound.Volumes.HIGH;
					case (int) Sound.Volumes.VERY_HIGH:
						return Sound.Volumes.VERY_HIGH;
					// A device volume set elsewhere to any other value is reported as OFF.
					default:
						return Sound.Volumes.OFF;
				}
			}
			set
			{
				waveOutSetVolume(IntPtr.Zero, (int) value);
			}
		}
		#endregion

        /// <summary>
        /// name is a wav embedded under PocketPazaak.sounds. A positive sleepMs blocks the calling
        /// thread that long after playback starts; zero or less returns at once.
        /// </summary>
        public static void PlaySound(string name, int sleepMs)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PocketPazaak.sounds." + name + ".wav"))
            {
                Sound sound = new Sound(stream);
                sound.Play();
                if (sleepMs > 0)
                {
                    Thread.Sleep(sleepMs);
                }
            }
        }
	}
}
