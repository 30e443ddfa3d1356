/*
 * Holds explorer bar settings as fields for runtime serialization. Writing the object does not
 * read those fields; GetObjectData hands the SerializationInfo to the attached bar's
 * SerializationHelper.
 */
using System;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraExplorerBarStreamer
	
	[Serializable()]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
	sealed public class UltraExplorerBarStreamer : System.Runtime.Serialization.ISerializable
	{
		private UltraExplorerBar explorerBar;
		/// <summary>
		/// These fields mirror explorer bar settings by type; nothing in this class reads or writes
		/// them.
		/// </summary>
		internal bool animationEnabled;
		internal AnimationSpeed animationSpeed;
		internal AppearanceHolder appearanceHolder;
		internal AppearancesCollection appearances;
		internal UIElementBorderStyle borderStyle;
		internal int columnCount;
		internal int columnSpacing;
		internal UltraExplorerBarGroupsCollection groups;
		internal UltraExplorerBarGroupSettings groupSettings;
		internal int groupSpacing;
		internal System.Drawing.Size imageSizeLarge;
		internal System.Drawing.Size imageSizeSmall;
		internal System.Drawing.Color imageTransparentColor;
		internal UltraExplorerBarItemSettings itemSettings;
		internal Margins margins;
		internal ScrollbarStyle scrollbars;
		internal bool showDefaultContextMenu;
		internal StateButtonCheckStyle stateButtonCheckStyle;
		internal UltraExplorerBarStyle style;
		internal DefaultableBoolean useLargeGroupHeaderImages;
		internal UltraExplorerBarViewStyle viewStyle;
		
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// With no bar attached the SerializationInfo is left empty.
			if ( null == this.explorerBar )
				return;
			this.explorerBar.SerializationHelper(info, context);
		}
	}
	#endregion UltraExplorerBarStreamer
}
