/*
 * Puts an options dataset in a Hashtable, writes and reads it with BinaryFormatter through a
 * memory stream, and checks that its single row and false ShowWelcomeWizard value come back.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class TypedDataSetTests
	{
		// The persistence manager keeps RoamingOptions in a BinaryFormatter-written Hashtable.
		[Fact]
		public void RoamingOptionsSurviveTheSettingsRoundTrip()
		{
			RoamingOptions options = new RoamingOptions();
			options.Options.AddOptionsRow(false);
			Hashtable settings = new Hashtable();
			settings["Options"] = options;
			MemoryStream stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, settings);
			// Rewinding is needed, or Deserialize would start at the end of the written data.
			stream.Position = 0;
			RoamingOptions read = (RoamingOptions)((Hashtable)new BinaryFormatter().Deserialize(stream))["Options"];
			Assert.Single(read.Options.Rows);
			Assert.False(read.Options[0].ShowWelcomeWizard);
		}
	}
}
