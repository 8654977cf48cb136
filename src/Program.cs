using System;
using System.Windows.Forms;

namespace PocketPazaak
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			// Runs the message loop until MainForm closes, then the program ends.
			Application.Run(new MainForm());
		}
	}
}
