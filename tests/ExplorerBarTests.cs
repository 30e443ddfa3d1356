/*
 * Checks two explorer-bar behaviours. A serialization binder resolves types named only by the
 * library name without a version, and passes other assembly names to the general Infragistics
 * binder. A container control remembers the key and index of the group it last belonged to.
 */
using Infragistics.Win.UltraWinExplorerBar;
using Xunit;

namespace MoneyProfesor.Tests
{
	public class ExplorerBarTests
	{
		[Fact]
		public void BinderMapsTheUnversionedLibraryNameAndPassesOtherNamesOn()
		{
			var binder = new Infragistics.Win.UltraWinExplorerBar.Serialization.Binder();
			// A known type name under the bare library name resolves to that type; an unknown name
			// gives null.
			Assert.Same(typeof(UltraExplorerBarItem), binder.BindToType("Infragistics.Win.UltraWinExplorerBar", typeof(UltraExplorerBarItem).FullName));
			Assert.Null(binder.BindToType("Infragistics.Win.UltraWinExplorerBar", "No.Such.Type"));

			string mscorlib = typeof(string).Assembly.FullName;
			// Any other assembly must resolve to exactly what the base Infragistics binder
			// returns.
			Assert.Same(new Infragistics.Win.Serialization.Binder().BindToType(mscorlib, "System.String"), binder.BindToType(mscorlib, "System.String"));
		}

		[Fact]
		public void ContainerControlKeepsItsLastGroupKeyAndIndexAfterDetaching()
		{
			UltraExplorerBarContainerControl container = new UltraExplorerBarContainerControl();
			Assert.Equal(string.Empty, container.LastGroupKey);
			Assert.Equal(-1, container.LastGroupIndex);

			using (UltraExplorerBar bar = new UltraExplorerBar())
			{
				UltraExplorerBarGroup group = new UltraExplorerBarGroup();
				group.Key = "Tasks";
				// An unnamed group goes first, so "Tasks" sits at index 1.
				bar.Groups.AddRange(new UltraExplorerBarGroup[] { new UltraExplorerBarGroup(), group });
				group.Container = container;
				Assert.Same(bar, container.ExplorerBar);
				Assert.Same(group, container.Group);

				// Removing the group detaches the container, but LastGroupKey and LastGroupIndex
				// keep "Tasks" and 1.
				bar.Groups.Remove(group);
				Assert.Null(container.ExplorerBar);
				Assert.Null(container.Group);
				Assert.Equal("Tasks", container.LastGroupKey);
				Assert.Equal(1, container.LastGroupIndex);
			}
		}
	}
}
