// Stand-in for outside code: the vendor's licence server cannot be reached from here, so this
// stand-in answers for it and refuses every key.
using System;

namespace LicenceServer
{
	public class LicenceService
	{
		/// <summary>
		/// Asks the server whether the key is valid for the product. Always refused.
		/// </summary>
		public bool IsKeyValid(Uri productURL, string key)
		{
			return false;
		}
	}
}
