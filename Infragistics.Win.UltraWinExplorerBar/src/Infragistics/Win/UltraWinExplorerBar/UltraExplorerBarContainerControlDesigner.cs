using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Designer for the UltraExplorerBarContainerControl control.
	/// </summary>
	public class UltraExplorerBarContainerControlDesigner : UltraScrollableControlDesigner
	{
		/// <summary>
		/// Ensures the bar's context-menu verbs are added to the base collection only once, while
		/// their enabled state is refreshed on every read.
		/// </summary>
		private bool customVerbsAdded = false;
		#region UltraExplorerBarContainerControl
		private UltraExplorerBarContainerControl ExplorerBarContainerControl
		{
			get 
			{
				return this.Control as UltraExplorerBarContainerControl;
			}
		}
		#endregion //UltraExplorerBarContainerControl
		
		#region TargetControl
		/// <summary>
		/// Returns the BaseControl off of which we are creating a designer.
		/// </summary>
		/// <remarks>
		/// <p class="body">When overriding provide the base control that the designer will be associated with.</p>
		/// </remarks>
		public override Control TargetControl
		{
			get
			{
				// The designer acts on the owning explorer bar, not the container itself.
				return this.ExplorerBarContainerControl.ExplorerBar;
			}
		}
		#endregion

		#region SelectionRules
		/// <summary>
		/// Gets the selection rules that indicate the movement capabilities of a component.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that this property is overridden by the derrived control designer.</p>
		/// </remarks>
		public override SelectionRules SelectionRules
		{
			get
			{
				// The container control cannot be moved and can only be sized
				// at the bottom, and only in the explorer bar style.
				//
				SelectionRules selectionRules = base.SelectionRules;

				// The container's position and size come from its group, so moving and sizing from
				// left, right or top are removed. Bottom sizing is kept only in explorer-bar
				// style, and also when no bar is attached.
				if ( (selectionRules & SelectionRules.LeftSizeable) != 0 )
					selectionRules &= ~SelectionRules.LeftSizeable;

				if ( (selectionRules & SelectionRules.RightSizeable) != 0 )
					selectionRules &= ~SelectionRules.RightSizeable;

				if ( (selectionRules & SelectionRules.TopSizeable) != 0 )
					selectionRules &= ~SelectionRules.TopSizeable;

				if ( (selectionRules & SelectionRules.Moveable) != 0 )
					selectionRules &= ~SelectionRules.Moveable;

				if ( null == this.ExplorerBarContainerControl.ExplorerBar )
					return selectionRules;

				if ( ! this.ExplorerBarContainerControl.ExplorerBar.IsExplorerBarStyle
					&& ( selectionRules & SelectionRules.BottomSizeable ) != 0 )
					selectionRules &= ~SelectionRules.BottomSizeable;

				return selectionRules;
			}
		}
		#endregion SelectionRules

		#region Verbs
		/// <summary>
		/// Returns a collection of the context sensitive verbs associated with the designer.
		/// </summary>
		/// <remarks>
		/// <p class="body">When overriding provide a collection of <see cref="DesignerVerb"/> objects that represent the appropriate context sensitive actions for the designer.</p>
		/// </remarks>
		public override DesignerVerbCollection Verbs 
		{
			get
			{
				DesignerVerbCollection verbs = base.Verbs;				

				// As in SelectionRules: a container not yet in a bar has only the base verbs.
				if ( null == this.ExplorerBarContainerControl.ExplorerBar )
					return verbs;

				if ( !this.customVerbsAdded && null != verbs )
				{
					this.ExplorerBarContainerControl.ExplorerBar.ContextMenuManager.AddVerbsToVerbsCollection( verbs );
					this.customVerbsAdded = true;
				}

				this.ExplorerBarContainerControl.ExplorerBar.ContextMenuManager.SetVerbsEnabledStatus();

				return verbs;
			}
		}
		#endregion
	}
}
