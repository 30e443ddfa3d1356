using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinExplorerBar
{
	/// <summary>
	/// Meta data attribute used to statically validate Infragistics controls at runtime.
	/// </summary>
	[
	AttributeUsage( AttributeTargets.Class, AllowMultiple=false )
	] 
	internal sealed class UltraLicenseAttribute : UltraLicenseBaseAttribute
	{
		#region Private Members

		/// <summary>
		/// Single product entry returned for every check; the values are passed through to
		/// UltraProductInfo unchanged.
		/// </summary>
		private static UltraProductInfoBase[] products = new UltraProductInfoBase[] { new UltraProductInfo("NetAdvantage Suite", "Infragistics.NET.Advantage", "8408", new System.Guid("{2353EDA0-6995-4113-807F-9EB2D7E31649}"), true, (byte)(3), (byte)(3)) };

		#endregion // Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraLicenseAttribute"/>
		/// </summary>
		/// <param name="componentName">The component the attribute is being applied to</param>
		internal UltraLicenseAttribute( string componentName )
			: base( componentName ) { }

		#endregion // Constructor

		#region Base Class Overrides

		#region GetLicensedWithProducts

		/// <summary>
		/// Returns the products with which the control is licensed to ship
		/// </summary>
		/// <returns>The products with which the control is licensed to ship</returns>
		public override UltraProductInfoBase[] GetLicensedWithProducts()
		{
			return UltraLicenseAttribute.products;
		}

		#endregion // GetLicensedWithProducts

		#endregion // Base Class Overrides
	}
}
