/*
 * Tests drive FormAboutBox the way a caller would: set the server version and the versions-program
 * path, show the form, then inspect controls looked up by name. They check the title, icon,
 * side-bar image, user and server labels, that the versions button runs the given program, and
 * that OK disposes the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SysMonClientDialogs;
using Xunit;

namespace SysMonClientDialogs.Tests
{
	public class FormAboutBoxTests
	{
		private static FormAboutBox showAbout(string version, string pathVersions)
		{
			FormAboutBox about = new FormAboutBox();
			about.specifyServerVersion(version);
			about.specifyBrowseVersionsPath(pathVersions);
			about.Show();
			// Pumps pending window messages before the test inspects the shown form.
			Application.DoEvents();
			return about;
		}

		private static T find<T>(Form form, string name) where T : Control
		{
			// Searches child controls recursively; indexing [0] throws if no control has that
			// name.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void OpensWithTitleIconAndSideBarFromResources()
		{
			using (FormAboutBox about = showAbout("7.2", null))
			{
				Assert.Equal("About SmartSystems Console Tray", about.Text);
				Assert.Equal(16, about.Icon.Width);
				Assert.Equal(160, find<Label>(about, "labelGraphic").Image.Width);
			}
		}

		[Fact]
		public void LoadShowsUserLevelOfUserInNeitherGroup()
		{
			using (FormAboutBox about = showAbout("7.2", null))
			{
				Assert.Equal("User", find<Label>(about, "labelUser").Text);
			}
		}

		[Fact]
		public void ServerVersionShowsInVersionsBox()
		{
			using (FormAboutBox about = showAbout("7.2.1", null))
			{
				Assert.Equal("SmartSystems Server: 7.2.1", find<Label>(about, "labelServer").Text);
			}
		}

		[Fact]
		public void ApplicationVersionsStartsTheGivenProgram()
		{
			string script = Path.GetTempFileName();
			string left = script + ".ran";
			// The script leaves a marker file when run, so the test can tell that the button
			// started it.
			File.WriteAllText(script, "#!/bin/sh\ntouch '" + left + "'\n");
			Process.Start("chmod", "+x " + script).WaitForExit();

			using (FormAboutBox about = showAbout("7.2", script))
			{
				find<Button>(about, "buttonVersions").PerformClick();
				// Polls up to 100 times at 100 ms, about 10 seconds, for the marker.
				for (int wait = 0; wait < 100 && !File.Exists(left); wait++)
					Thread.Sleep(100);
				Assert.True(File.Exists(left));
			}
		}

		[Fact]
		public void ApplicationVersionsWithNoOrMissingProgramStartsNothing()
		{
			// A null path and a new GUID-named path that does not exist; the test passes if
			// clicking does not throw.
			foreach (string path in new string[] { null, Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) })
			{
				using (FormAboutBox about = showAbout("7.2", path))
				{
					find<Button>(about, "buttonVersions").PerformClick();
				}
			}
		}

		[Fact]
		public void OkDisposesTheDialog()
		{
			// No using block here, because the test expects OK to dispose the form.
			FormAboutBox about = showAbout("7.2", null);
			find<Button>(about, "buttonOk").PerformClick();
			Assert.True(about.IsDisposed);
		}
	}
}
