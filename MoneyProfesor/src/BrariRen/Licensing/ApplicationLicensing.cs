using System;
using System.IO;
using System.Windows.Forms;

namespace BrariRen.Licensing
{
	/// <summary>
	/// Keeps the product key the user entered with the user's settings and asks the vendor's
	/// licence server whether it is valid for the product. No key is made here.
	/// </summary>
	public class ApplicationLicensing
	{
		private Uri productURL;
		private bool perUser;

		public ApplicationLicensing(Uri productURL, bool perUser)
		{
			this.productURL = productURL;
			this.perUser = perUser;
		}

		/// <summary>
		/// The key is kept beside the user's roaming settings, or beside the settings of all users.
		/// </summary>
		private string KeyPath
		{
			get { return Path.Combine(perUser ? Application.UserAppDataPath : Application.CommonAppDataPath, "licence"); }
		}

		public string Key
		{
			get { return File.Exists(KeyPath) ? File.ReadAllText(KeyPath) : null; }
			set { File.WriteAllText(KeyPath, value); }
		}

		public bool IsKeyValid()
		{
			return new LicenceServer.LicenceService().IsKeyValid(productURL, Key);
		}
	}
}
