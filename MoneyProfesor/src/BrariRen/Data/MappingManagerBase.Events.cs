/*
 * Extends the standard row-change arguments with the object mapped to that row, and declares the
 * matching handler delegate, which MappingManagerBase raises for added, changed and deleted rows.
 */
using System.Data;

namespace BrariRen.Data
{
    #region class MappedObjectChangeEventArgs
    public class MappedObjectChangeEventArgs : DataRowChangeEventArgs
    {
        /// <summary>
        /// Row and action go to the base arguments unchanged; mappedObject is stored as given.
        /// </summary>
        public MappedObjectChangeEventArgs(DataRow row, DataRowAction action, object mappedObject) : base(row, action)
        {
            this.mappedObject = mappedObject;
        }

        public object MappedObject
        {
            get 
            { 
                return this.mappedObject; 
            }
        }
        private object mappedObject;
    }
    #endregion

	// -------------------------------------------------------------
	// Delegates
	// -------------------------------------------------------------
    #region event handler MappedObjectChangedEventHandler
    public delegate void MappedObjectChangedEventHandler(object sender, MappedObjectChangeEventArgs e);
    #endregion
}
