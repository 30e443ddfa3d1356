/*
 * Saves and reloads the settings and form size kept by PersistanceManager in user data files. The
 * files go to a temporary folder created for each test and removed after it. The tests cover a
 * round trip through two forms, a file of unexpected content that must not load, and
 * RestoreDefaults removing the file and stopping later writes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BrariRen.Windows.Forms;
using Xunit;

namespace MoneyProfesor.Tests
{
	// Mono takes the user data folders from XDG_DATA_HOME and XDG_CONFIG_HOME, read on each call:
	// pointing them at a temp folder keeps the real user's settings untouched. AllUsersFileName is
	// left out: its folder is under /usr/share.
	public class PersistanceManagerTests : IDisposable
	{
		/// <summary>
		/// A new GUID per test instance keeps folders of different tests apart.
		/// </summary>
		readonly string temp = Path.Combine(Path.GetTempPath(), "mp-pm-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// The previous values are kept so Dispose can put them back after each test.
		/// </summary>
		readonly string oldData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
		readonly string oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

		public PersistanceManagerTests()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(temp, "data"));
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(temp, "config"));
			// ProjectNameSpace is static and shared, so it is set only if nothing else has already
			// set it.
			if (BrariRen.Resources.SharedResources.ProjectNameSpace == null)
				BrariRen.Resources.SharedResources.ProjectNameSpace = "MoneyProfesor";
			// as frmMain does: the messages for an unreadable file
			BrariRen.Resources.SharedResources.RegisterResourceManager("Shared", "PersistanceManager.strings");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldData);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfig);
			// The whole temporary tree, data and config, is removed recursively.
			Directory.Delete(temp, true);
		}

		static PersistanceManager Make(Form form)
		{
			PersistanceManager pm = new PersistanceManager();
			pm.LocalUserFileName = "local.bin";
			pm.RoamingUserFileName = "roaming.bin";
			pm.ManagedForm = form;
			return pm;
		}

		// the same path string the class builds
		static string LocalFile()
		{
			return string.Format(@"{0}\{1}", Application.LocalUserAppDataPath, "local.bin");
		}

		[Fact]
		public void WritesSettingsAndFormSizeAndReadsThemBack()
		{
			using (Form form = new Form())
			{
				// The first form writes a size and a roaming flag; a fresh manager on a second
				// form must read both back.
				PersistanceManager pm = Make(form);
				pm.Deserialize();
				form.Show();
				form.Size = new Size(345, 267);
				pm.RoamingUserSettings["Welcome"] = true;
				pm.Serialize();
			}
			using (Form form = new Form())
			{
				PersistanceManager pm = Make(form);
				form.Show();
				// The second form is already shown before loading, and the stored 345 x 267 size
				// is then expected on it.
				pm.Deserialize();
				Assert.Equal(true, pm.RoamingUserSettings["Welcome"]);
				Assert.Equal(new Size(345, 267), form.Size);
			}
		}

		[Fact]
		public void AFileHoldingOtherTypesIsNotReadBack()
		{
			Hashtable other = new Hashtable();
			other["List"] = new ArrayList { 1 };
			using (FileStream file = File.Create(LocalFile()))
				new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(file, other);

			PersistanceManager pm = Make(null);
			pm.Deserialize();
			Assert.False(pm.LocalUserSettings.ContainsKey("List"));
		}

		[Fact]
		public void RestoreDefaultsDeletesTheFilesAndStopsLaterWrites()
		{
			PersistanceManager pm = Make(null);
			pm.Deserialize();
			pm.LocalUserSettings["Key"] = 1;
			pm.Serialize();
			Assert.True(File.Exists(LocalFile()));

			// RestoreDefaults deletes the local file and clears WillSerialize, so the later
			// Serialize writes nothing.
			pm.RestoreDefaults();
			Assert.False(File.Exists(LocalFile()));
			pm.Serialize();
			Assert.False(File.Exists(LocalFile()));
			Assert.False(pm.WillSerialize);
		}
	}
}
