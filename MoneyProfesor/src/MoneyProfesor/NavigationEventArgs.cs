using System;

namespace MoneyProfesor
{
	/// <summary>
	/// Passed before the wizard moves from one page to another. Setting Cancel keeps the current
	/// page; NewIndex may be changed to go to another page instead.
	/// </summary>
	public class NavigatingEventArgs : System.ComponentModel.CancelEventArgs
	{
		private int currentIndex;
		private int newIndex;

		public NavigatingEventArgs(int currentIndex, int newIndex)
		{
			this.currentIndex = currentIndex;
			this.newIndex = newIndex;
		}

		public int CurrentIndex
		{
			get
			{
				return this.currentIndex;
			}
		}

		public int NewIndex
		{
			get
			{
				return this.newIndex;
			}
			set
			{
				this.newIndex = value;
			}
		}
	}

	/// <summary>
	/// Passed when the wizard shows a page.
	/// </summary>
	public class NavigateEventArgs : EventArgs
	{
		private int currentIndex;
		private int newIndex;

		public NavigateEventArgs(int currentIndex, int newIndex)
		{
			this.currentIndex = currentIndex;
			this.newIndex = newIndex;
		}

		public int CurrentIndex
		{
			get
			{
				return this.currentIndex;
			}
		}

		public int NewIndex
		{
			get
			{
				return this.newIndex;
			}
		}
	}
}
