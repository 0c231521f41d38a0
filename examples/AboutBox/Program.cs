using System;
using System.Windows.Forms;
using SysMonClientDialogs;

namespace AboutBox
{
	/// <summary>
	/// Opens the About dialog as the Console Tray does: AboutBox.exe VERSION [PATH]
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			FormAboutBox about = new FormAboutBox();
			// A missing version shows as empty text, while a missing path passes null.
			about.specifyServerVersion(args.Length > 0 ? args[0] : "");
			about.specifyBrowseVersionsPath(args.Length > 1 ? args[1] : null);
			Application.Run(about);
		}
	}
}
