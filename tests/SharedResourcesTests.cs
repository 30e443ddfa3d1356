/*
 * Registers a resource set and checks that GetString fills the stored message's placeholders with
 * the given arguments; the project namespace is set only when still unset.
 */
using BrariRen.Resources;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class SharedResourcesTests
	{
		[Fact]
		public void GetStringFormatsTheStoredTextWithItsArguments()
		{
			if (SharedResources.ProjectNameSpace == null)
				SharedResources.ProjectNameSpace = "MoneyProfesor";
			SharedResources.RegisterResourceManager("Shared", "PersistanceManager.strings");
			string text = SharedResources.GetString("PersistanceManager.strings", "ERR_UnknownException_Writing", "System.IO.IOException", "/tmp/x.bin");
			Assert.Contains("System.IO.IOException", text);
			Assert.Contains("/tmp/x.bin", text);
		}
	}
}
