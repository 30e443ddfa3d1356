/*
 * Reads properties of list bar controls, their groups and their items through reflection, without
 * a compile-time reference to their types. Each type is found by full name among already loaded
 * assemblies. One lazily created instance caches the Type and PropertyInfo objects. Each static
 * Get method goes through TypeInfo, fetches the property on first use, calls GetValue and casts
 * the result. If a type is not loaded its property lookup throws NullReferenceException. A
 * property name that is not found gives a null PropertyInfo, and GetValue then throws the same. A
 * value of the wrong type throws InvalidCastException.
 */
using System;
using System.Reflection;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	#region UltraListbarTypeInfo

	internal class UltraListbarTypeInfo
	{
		/// <summary>
		/// The single shared instance, created on the first TypeInfo access; every cached Type and
		/// PropertyInfo lives on it for the life of the AppDomain.
		/// </summary>
		private static UltraListbarTypeInfo typeInfo = null;

		/// <summary>
		/// A null here means either not yet looked up or not found; a failed search is not
		/// remembered, so it runs again on the next access.
		/// </summary>
		private Type  listbarType  = null;
		private Type  groupType    = null;
		private Type  itemType     = null;

		/// <summary>
		/// Each PropertyInfo is filled from its owning Type on first access and reused after that.
		/// </summary>
		private System.Reflection.PropertyInfo listbarNameProperty           = null;
		private System.Reflection.PropertyInfo listbarLargeImageListProperty = null;
		private System.Reflection.PropertyInfo listbarSmallImageListProperty = null;
		private System.Reflection.PropertyInfo groupsProperty                = null;
		private System.Reflection.PropertyInfo itemsProperty                 = null;
		private System.Reflection.PropertyInfo groupIndexProperty            = null;
		private System.Reflection.PropertyInfo groupKeyProperty              = null;
		private System.Reflection.PropertyInfo groupTextProperty             = null;
		private System.Reflection.PropertyInfo groupStyleProperty            = null;
		private System.Reflection.PropertyInfo itemAppearanceProperty        = null;
		private System.Reflection.PropertyInfo itemIndexProperty             = null;
		private System.Reflection.PropertyInfo itemKeyProperty               = null;
		private System.Reflection.PropertyInfo itemLargeImageIndexProperty   = null;
		private System.Reflection.PropertyInfo itemSmallImageIndexProperty   = null;
		private System.Reflection.PropertyInfo itemTextProperty              = null;
		private System.Reflection.PropertyInfo orientationProperty           = null;

		#region Constructor
		/// <summary>
		/// Private so TypeInfo is the only way to get an instance.
		/// </summary>
		private UltraListbarTypeInfo()
		{
		}
		#endregion // Constructor

		#region Static Accessor Method - TypeInfo
		private static UltraListbarTypeInfo TypeInfo
		{
			get
			{
				if ( null == typeInfo )
					typeInfo = new UltraListbarTypeInfo();

				return typeInfo;
			}
		}

		#endregion // Static Accessor Method - TypeInfo

		#region Properties

		#region ListbarType
		/// <summary>
		/// Resolved by full name through the instance GetType below, not object.GetType.
		/// </summary>
		private Type ListbarType
		{
			get
			{
				if ( null == this.listbarType )
					this.listbarType = GetType( "Infragistics.Win.UltraWinListBar.UltraListBar" );

				return this.listbarType;
			}
		}
		#endregion // ListbarType
		
		#region GroupType
		private Type GroupType
		{
			get
			{
				if ( null == this.groupType )
					this.groupType = GetType( "Infragistics.Win.UltraWinListBar.Group" );
				
				return this.groupType;
			}
		}
		#endregion // GroupType

		#region ItemType
		private Type ItemType
		{
			get
			{
				if ( null == this.itemType )
					this.itemType = GetType( "Infragistics.Win.UltraWinListBar.Item" );
				
				return this.itemType;
			}
		}
		#endregion // ItemType

		#region GroupIndexProperty
		/// <summary>
		/// Type.GetProperty(string) finds only public properties and throws AmbiguousMatchException
		/// if the name matches more than one.
		/// </summary>
		private PropertyInfo GroupIndexProperty
		{
			get
			{
				if ( null == this.groupIndexProperty )
					this.groupIndexProperty = this.GroupType.GetProperty( "Index" );

				return this.groupIndexProperty;
			}
		}
		#endregion GroupIndexProperty

		#region GroupKeyProperty
		private PropertyInfo GroupKeyProperty
		{
			get
			{
				if ( null == this.groupKeyProperty )
					this.groupKeyProperty = this.GroupType.GetProperty( "Key" );

				return this.groupKeyProperty;
			}
		}
		#endregion // GroupKeyProperty

		#region GroupsProperty
		/// <summary>
		/// Looked up on the list bar type, whereas Items is looked up on the group type.
		/// </summary>
		private PropertyInfo GroupsProperty
		{
			get
			{
				if ( null == this.groupsProperty )
					this.groupsProperty = this.ListbarType.GetProperty( "Groups" );

				return this.groupsProperty;
			}
		}
		#endregion // GroupsProperty
		
		#region GroupStyleProperty
		private PropertyInfo GroupStyleProperty
		{
			get
			{
				if ( null == this.groupStyleProperty )
					this.groupStyleProperty = this.GroupType.GetProperty( "Style" );

				return this.groupStyleProperty;
			}
		}
		#endregion // GroupStyleProperty

		#region GroupTextProperty
		private PropertyInfo GroupTextProperty
		{
			get
			{
				if ( null == this.groupTextProperty )
					this.groupTextProperty = this.GroupType.GetProperty( "Text" );

				return this.groupTextProperty;
			}
		}
		#endregion // GroupTextProperty

		#region ItemAppearanceProperty
		private PropertyInfo ItemAppearanceProperty
		{
			get
			{
				if ( null == this.itemAppearanceProperty )
					this.itemAppearanceProperty = this.ItemType.GetProperty( "Appearance" );

				return this.itemAppearanceProperty;
			}
		}
		#endregion // ItemAppearanceProperty

		#region ItemIndexProperty
		private PropertyInfo ItemIndexProperty
		{
			get
			{
				if ( null == this.itemIndexProperty )
					this.itemIndexProperty = this.ItemType.GetProperty( "Index" );

				return this.itemIndexProperty;
			}
		}
		#endregion // ItemIndexProperty

		#region ItemLargeImageIndexProperty
		private PropertyInfo ItemLargeImageIndexProperty
		{
			get
			{
				if ( null == this.itemLargeImageIndexProperty )
					this.itemLargeImageIndexProperty = this.ItemType.GetProperty( "LargeImageIndex" );

				return this.itemLargeImageIndexProperty;
			}
		}
		#endregion // ItemLargeImageIndexProperty

		#region ItemSmallImageIndexProperty
		private PropertyInfo ItemSmallImageIndexProperty
		{
			get
			{
				if ( null == this.itemSmallImageIndexProperty )
					this.itemSmallImageIndexProperty = this.ItemType.GetProperty( "SmallImageIndex" );

				return this.itemSmallImageIndexProperty;
			}
		}
		#endregion // ItemSmallImageIndexProperty

		#region ItemsProperty
		private PropertyInfo ItemsProperty
		{
			get
			{
				if ( null == this.itemsProperty )
					this.itemsProperty = this.GroupType.GetProperty( "Items" );

				return this.itemsProperty;
			}
		}
		#endregion // ItemsProperty

		#region ItemTextProperty
		private PropertyInfo ItemTextProperty
		{
			get
			{
				if ( null == this.itemTextProperty )
					this.itemTextProperty = this.ItemType.GetProperty( "Text" );

				return this.itemTextProperty;
			}
		}
		#endregion // ItemTextProperty		

		#region ItemKeyProperty
		private PropertyInfo ItemKeyProperty
		{
			get
			{
				if ( null == this.itemKeyProperty )
					this.itemKeyProperty = this.ItemType.GetProperty( "Key" );

				return this.itemKeyProperty;
			}
		}
		#endregion // ItemKeyProperty		

		#region ListbarLargeImageListProperty
		private PropertyInfo ListbarLargeImageListProperty
		{
			get
			{
				if ( null == this.listbarLargeImageListProperty )
					this.listbarLargeImageListProperty = this.ListbarType.GetProperty( "LargeImageList" );

				return this.listbarLargeImageListProperty;
			}
		}
		#endregion // ListbarLargeImageListProperty

		#region ListbarNameProperty
		private PropertyInfo ListbarNameProperty
		{
			get
			{
				if ( null == this.listbarNameProperty )
					this.listbarNameProperty = this.ListbarType.GetProperty( "Name" );

				return this.listbarNameProperty;
			}
		}
		#endregion // ListbarNameProperty

		#region ListbarSmallImageListProperty
		private PropertyInfo ListbarSmallImageListProperty
		{
			get
			{
				if ( null == this.listbarSmallImageListProperty )
					this.listbarSmallImageListProperty = this.ListbarType.GetProperty( "SmallImageList" );

				return this.listbarSmallImageListProperty;
			}
		}
		#endregion // ListbarSmallImageListProperty

		#region OrientationProperty
		private PropertyInfo OrientationProperty
		{
			get
			{
				if ( null == this.orientationProperty )
					this.orientationProperty = this.ListbarType.GetProperty( "Orientation" );

				return this.orientationProperty;
			}
		}
		#endregion OrientationProperty
		
		#endregion // Properties

		#region Methods

		#region GetGroupIndex
		/// <summary>
		/// The (int) cast unboxes the value; a boxed value of another type, other than an enum with
		/// an int underlying type, throws InvalidCastException.
		/// </summary>
		internal static int GetGroupIndex( object group )
		{
			return (int)TypeInfo.GroupIndexProperty.GetValue( group, null );
		}
		#endregion // GetGroupIndex
		
		#region GetGroupKey
		internal static string GetGroupKey( object group )
		{
			return (string)TypeInfo.GroupKeyProperty.GetValue( group, null );
		}
		#endregion // GetGroupKey

		#region GetGroups
		/// <summary>
		/// The value must implement ICollection or the cast throws; a null value passes through as
		/// null.
		/// </summary>
		internal static System.Collections.ICollection GetGroups( object listbar )
		{
			return (System.Collections.ICollection)TypeInfo.GroupsProperty.GetValue( listbar, null );
		}
		#endregion // GetGroups
		
		#region GetGroupText
		internal static string GetGroupText( object group )
		{
			return (string)TypeInfo.GroupTextProperty.GetValue( group, null );
		}
		#endregion // GetGroupText

		#region GetGroupStyle
		/// <summary>
		/// Style is returned as a raw int, so callers compare numbers rather than enum members.
		/// </summary>
		internal static int GetGroupStyle( object group )
		{
			return (int)TypeInfo.GroupStyleProperty.GetValue( group, null );
		}
		#endregion // GetGroupStyle
		
		#region GetItemAppearance
		/// <summary>
		/// Cast to AppearanceBase from the shared Infragistics.Win library; a null appearance is
		/// returned as null.
		/// </summary>
		internal static AppearanceBase GetItemAppearance( object item)
		{
			return (AppearanceBase)TypeInfo.ItemAppearanceProperty.GetValue( item, null );
		}
		#endregion // GetItemAppearance

		#region GetItemIndex
		internal static int GetItemIndex( object item)
		{
			return (int)TypeInfo.ItemIndexProperty.GetValue( item, null );
		}
		#endregion // GetItemIndex

		#region GetItemLargeImageIndex
		internal static int GetItemLargeImageIndex( object item)
		{
			return (int)TypeInfo.ItemLargeImageIndexProperty.GetValue( item, null );
		}
		#endregion // GetItemLargeImageIndex

		#region GetItemKey
		internal static string GetItemKey( object item)
		{
			return (string)TypeInfo.ItemKeyProperty.GetValue( item, null );
		}
		#endregion // GetItemKey

		#region GetItems
		internal static System.Collections.ICollection GetItems( object group )
		{
			return (System.Collections.ICollection)TypeInfo.ItemsProperty.GetValue( group, null );
		}
		#endregion // GetItems

		#region GetItemSmallImageIndex
		internal static int GetItemSmallImageIndex( object item )
		{
			return (int)TypeInfo.ItemSmallImageIndexProperty.GetValue( item, null );
		}
		#endregion // GetItemSmallImageIndex
	
		#region GetItemText
		internal static string GetItemText( object item )
		{
			return (string)TypeInfo.ItemTextProperty.GetValue( item, null );
		}
		#endregion // GetItemText

		#region GetListbarLargeImageList
		/// <summary>
		/// The reference casts here and in the string getters pass a null property value through
		/// unchanged.
		/// </summary>
		internal static System.Windows.Forms.ImageList GetListbarLargeImageList( object listbar )
		{
			return (System.Windows.Forms.ImageList)TypeInfo.ListbarLargeImageListProperty.GetValue( listbar, null );
		}
		#endregion // GetListbarLargeImageList

		#region GetListbarName
		internal static string GetListbarName( object listbar )
		{
			return (string)TypeInfo.ListbarNameProperty.GetValue( listbar, null );
		}
		#endregion // GetListbarName

		#region GetListbarSmallImageList
		internal static System.Windows.Forms.ImageList GetListbarSmallImageList( object listbar )
		{
			return (System.Windows.Forms.ImageList)TypeInfo.ListbarSmallImageListProperty.GetValue( listbar, null );
		}
		#endregion // GetListbarSmallImageList

		#region GetOrientation
		/// <summary>
		/// Orientation is returned as a raw int through the same unboxing rule as GetGroupIndex.
		/// </summary>
		internal static int GetOrientation( object listbar )
		{
			return (int)TypeInfo.OrientationProperty.GetValue( listbar, null );
		}
		#endregion // GetOrientation

		#region GetType
		/// <summary>
		/// Scans every assembly currently loaded in the AppDomain, in the order GetAssemblies
		/// returns them, and compares each public type's FullName exactly and case-sensitively. The
		/// first match wins. It does not load any assembly, so the list bar assembly must already
		/// be loaded. It returns null when nothing matches.
		/// </summary>
		private Type GetType( string typename )
		{
			System.Reflection.Assembly[] list = System.AppDomain.CurrentDomain.GetAssemblies();

			foreach ( System.Reflection.Assembly a in list )
			{
				// Every exported type of every assembly is enumerated on each call, which is why
				// the Type fields cache a successful result.
				System.Type[] types = a.GetExportedTypes();
				foreach ( System.Type t in types )
				{
					if ( t.FullName == typename )
						return t;	
				}
			}
			return null;
		}
		#endregion // GetType

		#endregion // Methods
	}

	#endregion // UltraListbarTypeInfo
}
