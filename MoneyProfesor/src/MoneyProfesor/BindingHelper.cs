namespace MoneyProfesor {
	#region Using directives
	using System;
	using System.Collections;
	using System.Data;
	using System.Reflection;
		
	using System.Windows.Forms;
	#endregion

	// BindingHelper rebinds the controls of a form to a new DataSet instance and
	// locates rows in a CurrencyManager's list.
	
	internal class BindingHelper
	{
		internal BindingHelper()
		{
			// Nothing to do here
		}
		
		// This method will reconstruct the data bindings of the child controls
		// so that they point to the supplied DataSet.
		internal void PerformDataBindings( BindingContext oldContext, BindingContext newContext, DataSet ds, Control parentControl )
		{
			if(parentControl.Controls.Count == 0)
				return;
			
			// The new context is applied only when no old context was given or this control still
			// shares the old one, so a child with its own context keeps it.
			if(oldContext == null || oldContext == parentControl.BindingContext)
				parentControl.BindingContext = newContext;
			
			foreach(Control c in parentControl.Controls)
			{
				// Mono's controls keep the context they first read, and a binding keeps the manager
				// it was made with, so the child takes its parent's context before its bindings are
				// rebuilt.
				if(oldContext == null || oldContext == c.BindingContext)
					c.BindingContext = parentControl.BindingContext;

				// Controls exposing a DataSource of the same DataSet type are
				// pointed to the new DataSet. Reflection is used to find the property.
				PropertyInfo pi = c.GetType().GetProperty( "DataSource" );
				if( pi != null )
				{
					DataSet currentDataSet = pi.GetValue( c, null ) as DataSet;
					// Only a DataSource of exactly the same DataSet type is replaced; other
					// sources, including tables, are left as they are.
					if ( currentDataSet != null && currentDataSet.GetType() == ds.GetType() )
						pi.SetValue( c, ds, null );
				}
				
				// Get all the binding objects in the current control.
				ArrayList aBindings = new ArrayList();
				aBindings.AddRange(c.DataBindings);
				// Bindings are copied out before clearing because the collection cannot be changed
				// while it is enumerated.
				c.DataBindings.Clear();
				
				foreach(Binding objBinding in aBindings)
				{
					// Mono leaves a removed binding hooked to its control, writing on Validating into
					// the row it stood on, so the old one stops writing.
					objBinding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
					object newDataSource = objBinding.DataSource;
					Type dataSourceType = objBinding.DataSource.GetType();
					
					// A binding whose source is neither a matching DataSet nor a DataTable is
					// re-added with its original source.
					if(objBinding.DataSource is DataSet && dataSourceType == ds.GetType())
					{
						// If using datastore, just make the data binding point to the datastore dataset.
						newDataSource = ds;
					}
					else if(objBinding.DataSource is DataTable)
					{
						DataTable tbl = objBinding.DataSource as DataTable;

						Type dsType = ds.GetType();
							
						// Check to see if the DataTable was originally named in the generated DataSet
						if ( dataSourceType.DeclaringType == dsType )
						{
							// Make the data binding point to the specific datatable in the cloned
							// dataset. Use reflection to get the datatable.
							PropertyInfo tableProperty = dsType.GetProperty( tbl.TableName );
							newDataSource = tableProperty.GetValue( ds, new object[] { } ) as DataTable;
						}
					} 
					
					if(newDataSource != null)
					{
						// Create a new data binding using the current binding
						// information and the new objects.
						Binding updatedBinding  = new Binding(
									objBinding.PropertyName,
									newDataSource,
									objBinding.BindingMemberInfo.BindingMember);
						
						// format data bound DateTime properties.
						if (c.GetType().GetProperty(objBinding.PropertyName).PropertyType.Equals(typeof(System.DateTime)))
						{
							updatedBinding.Format += new ConvertEventHandler(OnConvertDBNull);
							updatedBinding.Parse += new ConvertEventHandler(OnConvertDBNull);
						}

						// Add updated binding to control.
						c.DataBindings.Add(updatedBinding);	
					}
				}			
				// Recurse through all the child controls.
				PerformDataBindings( oldContext, newContext, ds, c );
			}
	
		}
		
		// Replaces a DBNull value with the current date when converting to a DateTime.
		protected virtual void OnConvertDBNull( object sender, ConvertEventArgs e )
		{
			// Only DBNull headed for a DateTime is replaced, so an empty date is shown and saved
			// as the current time.
			if(e.DesiredType != typeof(System.DateTime) || !(e.Value is System.DBNull)) 
				return;

			e.Value = DateTime.Now;
		}
		
		internal void AutosetPositionInManager( BindingManagerBase manager, object rowToSet )
		{
			int index = this.GetRowPositionInBindingManager( manager, rowToSet );
			manager.Position = index;
		}
		
		internal int GetRowPositionInBindingManager( BindingManagerBase bindingManager, object rowItem )
		{
			int position = -1;
				
			// This only works for CurrencyManagers, and since BindingManagerBase does not have a List property,
			// We need to simplest test for the list being "Countable"
				
			CurrencyManager currencyManager = bindingManager as CurrencyManager;
				
			if( null == currencyManager )
				throw new ApplicationException("bindingManager must be a CurrencyManager to support find in List" );
				
			if( currencyManager.List.Count == 0 )
				throw new ApplicationException("re-binding error - there are no items in the CurrencyManager's List" );
			
			for( int i = 0; i < currencyManager.List.Count; i++ )
			{
				DataRowView rowView = currencyManager.List[i] as DataRowView;
				if( null == rowView )
					throw new ApplicationException("CurrencyManager.List items are not DataRowView's as expected" );
				
				// Matching is by reference to the underlying row, so an equal row from another
				// table or copy is not found.
				if( rowView.Row == rowItem )
				{
					position = i;
					break;
				}
			}
				
			if( position == -1 )
				throw new ApplicationException( string.Format("item not found in this CurrencyManager's List: '{0}'.", rowItem.ToString()) );
					
			return position;
		}
	}
}
