using Infragistics.Shared;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Drawing;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// The base UIElement of the explorer bar
	/// </summary>
	public class UltraExplorerBarUIElement : ControlUIElementBase
	{
		#region Constructor
		
		/// <summary>
		/// The explorer bar is passed as both the control and the owner to the base element.
		/// </summary>
		internal UltraExplorerBarUIElement( UltraExplorerBar ultraExplorerBar ) : base(ultraExplorerBar, ultraExplorerBar)
		{
		}
		#endregion Constructor

		#region BaseClass Overrides

		#region BorderStyle

		/// <summary>
		/// Resolved BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get 
			{ 
				return this.ExplorerBar.BorderStyleResolved;
			}
		}
		#endregion BorderStyle

		#region BorderSides
		/// <summary>
		/// Returns the border sides to draw.
		/// </summary>
		public override Border3DSide BorderSides
		{ 
			get { return Border3DSide.All; }
		}
		#endregion BorderSides

		#region CurrentState

		/// <summary>
		/// CurrentState
		/// </summary>
		protected override long CurrentState
		{
			get { return (long)this.ExplorerBar.CurrentState; }
		}
		#endregion CurrentState

		#region InitAppearance

		/// <summary>
		/// InitAppearance
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ( null == this.ExplorerBar )
				return;

			this.ExplorerBar.ResolveAppearance( ref appearance, ref requestedProps );
		}

		#endregion InitAppearance

		#region KeyActionMappings

		/// <summary>
		/// Returns the key action mappings for the explorer bar.
		/// </summary>
		protected override KeyActionMappingsBase KeyActionMappings
		{
			get { return this.ExplorerBar.KeyActionMappings; }
		}
		#endregion KeyActionMappings

		#region OnPreMouseDown

		/// <summary>
		/// Called just prior to processing a ButtonDown event
		/// </summary>
		/// <param name="msgInfo"></param>
		/// <returns>Whether the event has been handled and should not be processed further</returns>
		protected override bool OnPreMouseDown(ref MouseMessageInfo msgInfo)
		{
			// If the explorer bar can receive focus but doesn't contain it, set the focus
			// forcibly on it, unless AcceptsFocus is false on the explorer bar.
			// 
			if ( !this.ExplorerBar.IsDesignMode && this.ExplorerBar.CanFocus && ! this.ExplorerBar.ContainsFocus && this.ExplorerBar.AcceptsFocusResolved )
			{
				try
				{
					// The UI permission is asserted only when this element's assembly shares the
					// shared assembly's public key; a denied SecurityException is swallowed and
					// focus simply is not taken.
					if ( DisposableObject.HasSamePublicKey( this.GetType( ) ) )
					{
						UIPermission permission = new UIPermission(UIPermissionWindow.AllWindows );
						permission.Assert( );
					}
					this.ExplorerBar.Focus( );
				}
				catch( System.Security.SecurityException )
				{
				}

				// Mouse-down is reported as handled when focus could not be taken, so no further
				// processing happens on an unfocused bar.
				if ( ! this.ExplorerBar.ContainsFocus )
					return true;
			}

			return false;
		}
		#endregion OnPreMouseDown

		#region PerformKeyAction

		/// <summary>
		/// Method to handle mapped Keyboard actions.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="shift"></param>
		/// <param name="control"></param>
		/// <returns></returns>
		protected override bool PerformKeyAction(System.Enum actionCode, bool shift, bool control)
		{
			return this.ExplorerBar.PerformKeyAction((UltraExplorerBarAction)actionCode, shift, control);
		}
		#endregion PerformKeyAction

		#region PositionChildElements
		/// <summary>
		/// Positions the group area element and, if needed, the scrollbar element.
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect = this.RectInsideBorders;
			Rectangle tmpRect = new Rectangle(0,0,0,0);

			// Old children are kept so existing elements are reused via ExtractExistingElement
			// rather than recreated.
			UIElementsCollection oldChildElements = this.ChildElements;

			// create a new childElement collection
			//
			childElementsCollection = null;

			// make sure we don't have a position which would result
			// in an invalid start item in the collection
			//
			this.ExplorerBar.VerifyScrollPosition( );
	
			// Zero when no scrollbar is shown; the group area then takes the full width inside the
			// borders.
			int sbWidth = this.ExplorerBar.ScrollBarWidth;

			// always add the GroupAreaUIElement. If someone has removed it externally
			// then keep adding it back otherwise we will get an exceptions in the
			// verifyChildElements method because the first child element will not be 
			// GroupAreaUIElement which is what it's expecting
			//
			GroupAreaUIElement groupAreaUIElement = (GroupAreaUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof(GroupAreaUIElement), true);

			if ( null == groupAreaUIElement )
				groupAreaUIElement = new GroupAreaUIElement( this );

			// initialize the rect
			// Account for scrollbar width if the scrollbar element is going to be displayed.
			// 
			// ----------------------------------------------------------------------
			tmpRect = rect;
			// Group area gets the width minus the scrollbar, e.g. 200 - 17 = 183 wide; the
			// scrollbar takes the right 17 pixels.
			tmpRect.Width -= sbWidth;
			groupAreaUIElement.Rect = tmpRect;
			// ----------------------------------------------------------------------

			// add it to the childElements collection
			//
			this.ChildElements.Add( groupAreaUIElement );

			// Add a scroll bar ui element at the right if there is a scrollbar.
			// 
			if ( sbWidth > 0 )
			{
				ScrollBarUIElement sbElem = (ScrollBarUIElement)UIElement.ExtractExistingElement( oldChildElements, typeof( ScrollBarUIElement ), true );
				if ( null == sbElem )
					sbElem = new ScrollBarUIElement( this, this.ExplorerBar.ScrollBar );

				tmpRect = rect;
				tmpRect.X = tmpRect.Right - sbWidth;
				tmpRect.Width = sbWidth;
				sbElem.Rect = tmpRect;
				this.ChildElements.Add( sbElem );
			}
		}
		#endregion PositionChildElements

		#region ExplorerBar
		/// <summary>
		/// Returns the UltraExplorerBar.
		/// </summary>
		public UltraExplorerBar ExplorerBar
		{
			get 
			{
				// Ignore the cast since the base class should make sure this is never null.
				//
				return this.Control as UltraExplorerBar;
			}
		}	
		#endregion ExplorerBar

		#region SupportsVerticalMousePanning
		/// <summary>
		/// Indicates if we should try to pan with the mouse when the mouse wheel button is clicked. 
		/// Panning is supported when appropriate scrollbars are visible 
		/// </summary>
		protected override bool SupportsVerticalMousePanning
		{
			get 
			{
				if ( this.ExplorerBar.IsDesignMode || this.ExplorerBar.Groups.Count == 0 )
					return false;

				// Explorer-bar style scrolls the whole group area; otherwise only the selected
				// group's items scroll.
				if ( this.ExplorerBar.IsExplorerBarStyle )
					return this.ExplorerBar.IsGroupScrollingRequired;

				// In the list bar mode, return true only if the we can actually
				// perform scrolling. Also only return true if the middle button was
				// pressed over an element that we can scroll.
				//
				
				if ( null != this.ExplorerBar.SelectedGroup )
				{
					ItemAreaInnerUIElement selectedGroupElem = this.GetDescendant( typeof( ItemAreaInnerUIElement ),
						this.ExplorerBar.SelectedGroup ) as ItemAreaInnerUIElement;

					if ( null == selectedGroupElem )
						return false;

					// Only return true if the mouse is over the group element that we can scroll.
					// Cursor.Position is converted from screen coordinates to our client coordinates.
					//
					if ( null != selectedGroupElem )
					{
						Point point = this.Control.PointToClient( Cursor.Position );					

						if ( !selectedGroupElem.Rect.Contains( point ) )
							return false;
					}

					// Panning is allowed when there is content below (last item clipped) or above
					// (scroll position past 0).
					if ( ! this.ExplorerBar.SelectedGroup.IsLastItemFullyVisible 
						|| 0 < this.ExplorerBar.SelectedGroup.ItemScrollPosition )
						return true;
				}

				return false;
			}
		}
		#endregion SupportsVerticalMousePanning

		#region SupportsHorizontalMousePanning
		/// <summary>
		/// Indicates if we should try to pan with the mouse when the mouse wheel button is clicked. 
		/// Horizontal panning is not supported.
		/// </summary>
		protected override bool SupportsHorizontalMousePanning
		{
			get 
			{ 
				return false; 
			}
		}
		#endregion SupportsHorizontalMousePanning

		#region OnMousePanVertical
		/// <summary>
		/// Called when we need to pan vertically with the mouse. This acutally performs the pan
		/// </summary>
		/// <param name="delta">The amount of pan specified where a positive value means 
		/// we need to scroll down/right and a negative value means up/left</param>
		protected override void OnMousePanVertical( int delta )
		{
			// List-bar style scrolls the selected group by one small step. That code relies on
			// SupportsVerticalMousePanning having confirmed a selected group. Explorer style
			// scrolls the bar by 16 units per call.
			if ( ! this.ExplorerBar.IsExplorerBarStyle )
			{
				if ( delta > 0 )
					this.ExplorerBar.SelectedGroup.DoVerticalScroll_Listbar( ScrollEventType.SmallIncrement );
				else
					this.ExplorerBar.SelectedGroup.DoVerticalScroll_Listbar( ScrollEventType.SmallDecrement );
			}
			else
			{
				if ( delta > 0 )
					this.ExplorerBar.ScrollPosition += 16;
				else
					this.ExplorerBar.ScrollPosition -= 16;
			}
		}
		#endregion OnMousePanVertical

		#endregion BaseClass Overrides
	}
}
