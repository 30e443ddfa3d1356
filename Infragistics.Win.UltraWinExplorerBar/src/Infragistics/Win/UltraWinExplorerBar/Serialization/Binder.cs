using System;

namespace Infragistics.Win.UltraWinExplorerBar.Serialization
{
	/// <summary>
	/// Overridden to handle serialization and deserialization of type changes.
	/// </summary>
	public class Binder : Infragistics.Win.Serialization.Binder
	{
        /// <summary>
        /// Called by the formatter to resolve between two Types.
        /// </summary>
        /// <param name="assemblyName">The target type assembly name</param>
        /// <param name="typeName">The target type name</param>
        /// <returns>The resolved type.</returns>
        public override Type BindToType(string assemblyName, string typeName)
		{
			// Only types recorded under the unversioned library name are redirected; all others go
			// to the base binder unchanged.
			if (assemblyName != "Infragistics.Win.UltraWinExplorerBar")
				return base.BindToType(assemblyName, typeName);
			
			Type targetType = null;

			// On .NET 1.1, we'll get a security prompt this will allow access to the full assembly name
			// which will include the key.
			// We should never need to handle throwing the SecurityException, but just in case some new security change somewhere
			// we'll recognize that our assembly and the dll are the same, we just can't get the full name so we'll append
			// the string ".v3"
			try
			{
				// Uses the full name of the loaded library, which includes version and key, so old
				// settings bind to current types.
				assemblyName = typeof(UltraExplorerBar).Assembly.FullName;
			}
			catch (System.Security.SecurityException)
			{
				// If the full name cannot be read, the versioned short name is built instead.
				assemblyName += ".v3";
			}

			targetType = Type.GetType( String.Format("{0}, {1}", typeName, assemblyName ) );

			// Falls back to the base binder when the combined name does not resolve.
			if (targetType == null)
				return base.BindToType( assemblyName, typeName );

			return targetType;
		
		}
	}
}
