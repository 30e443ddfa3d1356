using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace BrariRen.Data
{
    public class MappingManagerBase
    {
		#region event MappedObjectChangedEventHandler MappedObjectChanged
		public event MappedObjectChangedEventHandler MappedObjectChanged;
		#endregion
		#region event EventHandler Updating
		public event EventHandler Updating;
		#endregion
		#region event EventHandler Updated
		public event EventHandler Updated;
        #endregion

		// instance methods
		#region MappingManagerBase(...)
		public MappingManagerBase()
		{
			this.rows2objects = new Hashtable();
			this.objects2rows = new Hashtable();
			this.column2isKey = new Hashtable();
			this.table2type = new HybridDictionary();
			this.type2table = new HybridDictionary();
			this.relation2bwprop = new HybridDictionary();
			this.relation2fwprop = new HybridDictionary();
			this.settingDataRow = false;
			this.pushingData = false;
			this.ignoreRowChanged = false;
		}
        #endregion

        #region GetTypeForRow(...)
        protected virtual Type GetTypeForRow(DataRow row)
        {
            return this.GetCachedTypeForTable(row.Table);
        }
        #endregion

        #region OnMappedObjectChanged(...)
        protected virtual void OnMappedObjectChanged(MappedObjectChangeEventArgs e)
        {
            if (this.MappedObjectChanged != null)
            {
                this.MappedObjectChanged(this, e);
            }
        }
        #endregion
        #region OnUpdating(...)
        protected virtual void OnUpdating(EventArgs e)
        {
            if (this.Updating != null)
            {
                this.Updating(this, e);
            }
        }
        #endregion
        #region OnUpdated(...)
        protected virtual void OnUpdated(EventArgs e)
        {
            if (this.Updated != null)
            {
                this.Updated(this, e);
            }
        }
        #endregion

        #region AddTableTypeMapping(...)
        public void AddTableTypeMapping(DataTable table, Type type)
		{
			if (table == null)
			{
                throw new ArgumentNullException("table");
			}
			if (type == null)
			{
                throw new ArgumentNullException("type");
			}

			// map the table to the object
			if (!this.table2type.Contains(table))
			{
				this.table2type.Add(table, type);
				this.type2table.Add(type, table);
				AttachTableHandlers(table);
			}
			else
			{
				Type mappedType = (Type)this.table2type[table];
				if (type != mappedType)
				{
					// remove the old mapping to accommodate the new one
					if (mappedType != null)
					{
						this.table2type[table] = null;
					}
					this.type2table.Add(type, table);
				}
			}
		}
		#endregion
		#region ClearTableTypeMappings()
		public void ClearTableTypeMappings()
		{
			// remove the handlers
			foreach (DataTable table in this.table2type.Keys)
			{
				DetachTableHandlers(table);
			}

			this.type2table.Clear();
			this.table2type.Clear();
		}
		#endregion

		#region AddBackwardReferenceProperty(...)
		public void AddBackwardReferenceProperty(DataRelation relation, PropertyInfo property)
		{
			if (relation == null)
			{
                throw new ArgumentNullException("relation");
			}
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			// update the relation mapping - overwrite the old property
			if (this.relation2bwprop.Contains(relation) && 
				!this.relation2bwprop[relation].Equals(property))
			{
				RemoveBackwardReferenceProperty(relation);
			}
			if (!this.relation2bwprop.Contains(relation))
			{
				this.relation2bwprop.Add(relation, property);
			}
		}
		#endregion
		#region RemoveBackwardReferenceProperty(...)
		public void RemoveBackwardReferenceProperty(DataRelation relation)
		{
		}
		#endregion

		#region AddForwardReferenceProperty(...)
		public void AddForwardReferenceProperty(DataRelation relation, PropertyInfo property)
		{
			if (relation == null)
			{
				throw new ArgumentNullException("relation");
			}
			if (property == null)
			{
				throw new ArgumentNullException("property");
			}

			// update the relation mapping - overwrite the old property
			if (this.relation2fwprop.Contains(relation) && 
				!this.relation2fwprop[relation].Equals(property))
			{
				RemoveForwardReferenceProperty(relation);
			}
			if (!this.relation2fwprop.Contains(relation))
			{
				this.relation2fwprop.Add(relation, property);
			}
		}
		#endregion
        #region RemoveForwardReferenceProperty(...)
        public void RemoveForwardReferenceProperty(DataRelation relation)
		{
		}
        #endregion

        #region AddReferenceProperties(...)
        public void AddReferenceProperties(DataRelation relation, PropertyInfo forwardReferenceProperty, PropertyInfo backwardReferenceProperty)
		{
			if (relation == null)
			{
				throw new ArgumentNullException("relation");
			}
			// add the reference properties
			if (backwardReferenceProperty != null)
			{
				AddBackwardReferenceProperty(relation, backwardReferenceProperty);
			}
			if (forwardReferenceProperty != null)
			{
				AddForwardReferenceProperty(relation, forwardReferenceProperty);
			}
		}
		#endregion

		#region PullData(...)
		public object[] PullData(DataTable dataTable)
		{
			object[] dataObjects = null;
			// don't chain the pull calls if we're pushing data
			if (!this.pushingData)
			{
				if (dataTable != null)
				{
					// begin the pull
					bool initiator = PushUpdate();

					DataRowCollection rows = dataTable.Rows;
					dataObjects = new object[rows.Count];
					// start the recursive calls
					for (int i = 0; i < rows.Count; i++)
					{
						dataObjects[i] = PullData(rows[i], null);
					}

					// end the pull
					if (initiator)
					{
						PushUpdated();
					}
				}
				else
				{
                    throw new ArgumentNullException();
				}
			}
			return dataObjects;
		}
		#endregion

		#region PullData(...)

		public object PullData(DataRow dataRow, DataRelation parentRelation)
		{
			// map the row to the object
			object dataObject = GetObjectForRow(dataRow);
			// populate the data fields
			InternalSetData(dataRow, dataObject);

			// set the object's back reference property based on the parent relation if any
			if (parentRelation != null)
			{
				InternalSetObjectRefBWD(dataRow, parentRelation);
			}

			// pull the child data
			foreach (DataRelation relation in dataRow.Table.ChildRelations)
			{
				foreach (DataRow childRow in dataRow.GetChildRows(relation))
				{
					PullData(childRow, relation);
				}

				// set the object's forward reference property for the relation
				InternalSetObjectRefFWD(dataRow, relation);
			}

			return dataObject;
		}
		#endregion
		#region DeleteData(...)
		public void DeleteData(object dataObject) 
		{
			if (this.objects2rows.Contains(dataObject))
			{
				DataRow dataRow = this.objects2rows[dataObject] as DataRow;

				// remove the reference to the object
				foreach (DataRelation relation in dataRow.Table.DataSet.Relations)
				{
					if (relation.ChildTable == dataRow.Table)
					{
						DataRow parentRow = dataRow.GetParentRow(relation);
						// a row without a parent row, or whose parent was never pulled, has no reference to remove
						object parentObject = parentRow != null ? this.rows2objects[parentRow] : null;

                        PropertyInfo parentProperty = GetForwardReferenceProperty(relation);
                        if (parentProperty != null && parentObject != null)
                        {
                            if (parentProperty.PropertyType.GetInterface("IList") != null)
                            {
                                IList childrenList = (IList)parentProperty.GetValue(parentObject, null);
                                if (childrenList.Contains(dataObject))
                                {
                                    childrenList.Remove(dataObject);
                                }
                            }
                            else
                            {
                                parentProperty.SetValue(parentObject, null, null);
                            }
                        }
                    }
				}
				dataRow.Delete();
			}
		}
		#endregion

		#region PushData(...)
		public void PushData(object dataObject, bool updateRelated)
		{
			// prevent recursive calls
			this.pushingData = true;

			try
			{
				// Create the data row
				DataRow dataRow = GetRowForObject(dataObject);

				// set the parent relations in the data
				foreach (DataRelation relation in dataRow.Table.ParentRelations)
				{
                    // use the backreference property to establish the relationship
                    PropertyInfo property = GetBackReferenceProperty(relation);
                    if (property != null)
                    {
                        object parentObject = property.GetValue(dataObject, null);
                        if (parentObject != null && this.objects2rows.Contains(parentObject))
                        {
                            DataRow parentRow = (DataRow)this.objects2rows[parentObject];
                            dataRow.SetParentRow(parentRow, relation);
                        }
                        else
                        {
                            if (parentObject == null)
                            {
                                throw new InvalidOperationException(string.Format("PushData(): {0}.{1} is null. Make sure the back reference property is setup before calling PushData.", dataObject.GetType().Name, property.Name));
                            }
                            else if (!this.objects2rows.Contains(parentObject))
                            {
                                throw new InvalidOperationException(string.Format("PushData(): DataRow corresponding to {0}.{1} doesn't exist. Make sure rows in parent tables are present before calling PushData.", dataObject.GetType().Name, property.Name));
                            }
                        }
                    }
				}

                // set the fields in the data
                InternalSetRow(dataRow, dataObject);

                // add the row to the table
                if (dataRow.RowState == DataRowState.Detached)
                {
                    dataRow.Table.Rows.Add(dataRow);
                }

                if (updateRelated)
                {
                    // push related objects based on forward reference properties
                    foreach (DataRelation relation in dataRow.Table.ChildRelations)
                    {
                        PropertyInfo property = GetForwardReferenceProperty(relation);
						if (property != null)
						{
							if (property.PropertyType.GetInterface("IList") != null)
							{
								// collection 
								IList list = (IList)property.GetValue(dataObject, null);
								foreach (object childObject in list)
								{
									PushData(childObject, updateRelated);
								}
							}
							else
							{
								// object reference
								object childObject = property.GetValue(dataObject, null);
								if (childObject != null)
								{
									PushData(childObject, updateRelated);
								}
							}
						}
					}
				}
			}
			finally
			{
				// end the recursive calls, also when the push throws
				this.pushingData = false;
			}
		}
		#endregion

		#region InternalSetData(...)
		private void InternalSetData(DataRow dataRow, object dataObject)
		{
			if (!this.pushingData)
			{
                bool initiator = PushUpdate();

                // loop through the columns setting the object's corresponding property
                foreach (DataColumn column in dataRow.Table.Columns)
				{
					PropertyInfo property = dataObject.GetType().GetProperty(column.ColumnName);
					if (property != null)
					{
						object dataValue;
						try
						{
							dataValue = dataRow[column];
							if (!dataValue.Equals(DBNull.Value))
							{
								Type targetType = property.PropertyType;
								// check to see if we're trying to convert an object to an enum type
								if (targetType.IsEnum)
								{
									property.SetValue(dataObject, Enum.ToObject(targetType, dataValue), null);
								}
								else
								{
									property.SetValue(dataObject, dataValue, null);
								}
							}
						}
						catch (Exception)
						{
						}
					}
				}

                if (initiator)
                {
                    PushUpdated();
                }
            }
		}
		#endregion
		#region InternalSetRow(...)
		private void InternalSetRow(DataRow dataRow, object dataObject)
		{
			// loop through the columns trying to get the corresponding property from the object
			foreach (DataColumn column in dataRow.Table.Columns)
			{
				PropertyInfo property = dataObject.GetType().GetProperty(column.ColumnName);

				if (property != null)
				{
					// key columns are taken from the row into the object
					if (IsKeyColumn(column))
					{
						object rowValue = dataRow[column];
						property.SetValue(dataObject, rowValue, null);
					}
					else
					{	
						try
						{
							object propertyValue = property.GetValue(dataObject, null); 

							// DateTime values that are DateTime.MinValue are not written to the row.
							bool skipValue = false;
							if (property.PropertyType == typeof(DateTime))
							{
								DateTime dateValue = (DateTime) propertyValue; 
								if (dateValue == DateTime.MinValue)
								{
									skipValue = true;
								}
							}
							if (!skipValue)
							{
								dataRow[column] = propertyValue;
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}
		#endregion
		#region IsKeyColumn(...)
		private bool IsKeyColumn(DataColumn column)
		{
			bool isKey = false;
			if (this.column2isKey.Contains(column))
			{
				isKey = (bool)this.column2isKey[column];
			}
			else
			{
				// autoincrement columns are assumed to be primary keys
				if (column.AutoIncrement)
				{
					isKey = true;
				}
				else
				{
                    // check to see if the column is used as a key in any of the constraints
                    foreach (Constraint constraint in column.Table.Constraints)
                    {
                        // check for the constraint on the primary table
                        ForeignKeyConstraint keyConstraint = constraint as ForeignKeyConstraint;
                        if (keyConstraint != null)
                        {
                            foreach (DataColumn c in keyConstraint.Columns)
                            {
                                if (c.Equals(column))
                                {
                                    isKey = true;
                                }
                            }
                        }
                    }
				}

				// cache the boolean value
				this.column2isKey.Add(column, isKey);
			}
			return isKey;
		}
        #endregion

		#region GetObjectForRow(...)
		public object GetObjectForRow(DataRow dataRow)
		{
			object dataObject = null;
			if (this.rows2objects.Contains(dataRow))
			{
				dataObject = this.rows2objects[dataRow];
			}
			else
			{
				// map the row
				Type type = GetTypeForRow(dataRow);
				if (type != null)
				{
					dataObject = Activator.CreateInstance(type);

					// keep track of the row and object for later use
					this.rows2objects.Add(dataRow, dataObject);
					this.objects2rows.Add(dataObject, dataRow);
				}
				else
				{
					throw new ApplicationException(string.Format("An object could not be created for table '{0}'.", dataRow.Table.TableName));
				}
			}
			return dataObject;
		}
		#endregion
		#region DeleteObjectForRow(...)
		public bool DeleteObjectForRow(object dataObject)
		{
			bool deleted = false;
			if (this.rows2objects.ContainsValue(dataObject))
			{
				DataRow row = GetRowForObject(dataObject);
                this.rows2objects.Remove(row);
                this.objects2rows.Remove(dataObject);
                deleted = true;
			}
			return deleted;
		}
		#endregion
		#region GetRowForObject(...)
		public virtual DataRow GetRowForObject(object dataObject)
		{
			DataRow dataRow = null;
			if (this.objects2rows.Contains(dataObject))
			{
				dataRow = (DataRow)this.objects2rows[dataObject];
			}
			else
			{
				// find the data table to add the row to
				DataTable table = GetCachedTableForType(dataObject.GetType());

				if (table != null)
				{
					dataRow = table.NewRow();
					// keep track of the row and object for later use
					this.rows2objects.Add(dataRow, dataObject);
					this.objects2rows.Add(dataObject, dataRow);
				}
			}
			return dataRow;
		}
		#endregion

		#region InternalSetObjectRefBWD(...)
		private bool InternalSetObjectRefBWD(DataRow dataRow, DataRelation parentRelation)
		{
			bool found = false;
			// get the object to use for the reference
			object dataObject = GetObjectForRow(dataRow);

			// get the parent object to set as the reference object
			object parentObject = GetObjectForRow(dataRow.GetParentRow(parentRelation));

			// set the object's back reference property to the parent object if it can be found
            PropertyInfo property = GetBackReferenceProperty(parentRelation);
			if (property != null)
			{
				property.SetValue(dataObject, parentObject, null);
				found = true;
			}
			return found;
		}
		#endregion
		#region InternalSetObjectRefFWD(...)
		private bool InternalSetObjectRefFWD(DataRow dataRow, DataRelation relation)
		{
			bool found = false;
			// get the object to set the forward references on
			object dataObject = GetObjectForRow(dataRow);

			PropertyInfo property = GetForwardReferenceProperty(relation);
			if (property != null)
			{
				if (property.PropertyType.GetInterface("IList") != null)
				{
					// collection 
					IList list = property.GetValue(dataObject, null) as IList;
					// add the children objects to the collection
					foreach (DataRow childRow in dataRow.GetChildRows(relation))
					{
						object childObject = GetObjectForRow(childRow);
						// check for duplicates
						if (!list.Contains(childObject))
						{
							list.Add(childObject);
						}
					}
					found = true;
				}
				else
				{
					// object reference
					DataRow[] childRows = dataRow.GetChildRows(relation);
					DataRow childRow = childRows.Length > 0 ? childRows[0] : null;
					if (childRow != null)
					{
                        property.SetValue(dataObject, GetObjectForRow(childRow), null);
					}
				}
			}
			return found;
		}
		#endregion

		#region GetBackReferenceProperty(...)
		private PropertyInfo GetBackReferenceProperty(DataRelation relation)
		{	
			// return the back reference property object if it exists
			if (this.relation2bwprop.Contains(relation))
			{
                return (PropertyInfo)this.relation2bwprop[relation];
			}
			return null;
		}
		#endregion
		#region GetForwardReferenceProperty(...)
		private PropertyInfo GetForwardReferenceProperty(DataRelation relation)
		{
			// return the fwd reference property object if it exists
			if (this.relation2fwprop.Contains(relation))
			{
				return (PropertyInfo)this.relation2fwprop[relation];
			}
			return null;
		}
		#endregion

		#region GetCachedTypeForTable(...)
		protected Type GetCachedTypeForTable(DataTable table)
		{
			if (this.table2type.Contains(table))
			{
				return (Type)this.table2type[table];
			}
			throw new ApplicationException(string.Format("No type has been mapped to the data table '{0}'.", table.TableName));
		}
		#endregion
		#region GetCachedTableForType(...)
		protected DataTable GetCachedTableForType(Type type)
		{
			if (this.type2table.Contains(type))
			{
				return (DataTable)this.type2table[type];
			}
			throw new ApplicationException(string.Format("No table has been mapped to the type '{0}'.", type.FullName));
		}
		#endregion

		#region event support
		#region AttachTableHandlers(...)
		private void AttachTableHandlers(DataTable table)
		{
			table.Disposed += new EventHandler(table_Disposed);
            table.RowChanged += new DataRowChangeEventHandler(table_RowChanged);
            table.RowDeleted += new DataRowChangeEventHandler(table_RowChanged);
		}
		#endregion
		#region DetachTableHandlers(...)
		private void DetachTableHandlers(DataTable table)
		{
			table.Disposed -= new EventHandler(table_Disposed);
            table.RowChanged -= new DataRowChangeEventHandler(table_RowChanged);
            table.RowDeleted -= new DataRowChangeEventHandler(table_RowChanged);
		}
		#endregion

		#region table_Disposed(...)
		private void table_Disposed(object sender, EventArgs e)
		{
			DataTable table = sender as DataTable;
			// detach the event handlers
			if (this.table2type.Contains(table))
			{
				this.table2type.Remove(table);
				// the types mapped to the table go with it
				foreach (object type in new ArrayList(this.type2table.Keys))
				{
					if (this.type2table[type] == table)
					{
						this.type2table.Remove(type);
					}
				}
				DetachTableHandlers(table);
			}
		}
		#endregion
		#region table_RowChanged(...)
		private void table_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			// decided to use isignorerowchanged to prevent potential bugs that would occur if someone tried to pull or push data
			// in a row change notification handler
			if (!this.ignoreRowChanged)
			{
                object mappedObject = null;
                // get the row
                DataRow dataRow = e.Row;
                switch (e.Action)
                {
                    case DataRowAction.Add:
                        mappedObject = GetObjectForRow(dataRow);
                        OnMappedObjectChanged(new MappedObjectChangeEventArgs(dataRow, e.Action, mappedObject));
                        break;
                    case DataRowAction.Change:
                        // get the mapped object
                        mappedObject = GetObjectForRow(dataRow);

                        // indicate an update is about to be pushed
                        PushUpdate();

                        // synchronize the object properties with the row data
                        InternalSetData(dataRow, mappedObject);

                        // fire the event to give mapped object handlers containing the row information
                        OnMappedObjectChanged(new MappedObjectChangeEventArgs(dataRow, e.Action, mappedObject));

                        // indicate an update has finished pushing
                        PushUpdated();
                        break;
                    case DataRowAction.Delete:
                        // get the mapped object
                        mappedObject = GetObjectForRow(dataRow);

                        // fire the event to give mapped object handlers containing the row information
                        OnMappedObjectChanged(new MappedObjectChangeEventArgs(dataRow, e.Action, mappedObject));
                        break;
                    default:
                        break;
                }
			}
        }
        #endregion
		#region PushUpdate(...)
		private bool PushUpdate()
		{
			bool initiator = false;
			// disable nested calls from handlers
			if (!this.settingDataRow)
			{
				// indicate that the pulling operation has begun
				this.settingDataRow = true;
				initiator = true;
				// indicate an update is beginning
				OnUpdating(EventArgs.Empty);
			}
			return initiator;
		}
		#endregion
		#region PushUpdated(...)
		private void PushUpdated()
		{
			// enable calls
			this.settingDataRow = false;
			OnUpdated(EventArgs.Empty);
		}
		#endregion
		#endregion

        #region bool settingDataRow
        private bool settingDataRow;
        #endregion
		#region bool pushingData
		private bool pushingData;
		#endregion
		#region bool ignoreRowChanged
		private bool ignoreRowChanged;
		public bool IgnoreRowChange
		{
			get 
			{
				return this.ignoreRowChanged;
			}
			set
			{ 
				this.ignoreRowChanged = value;
			}
		}
		#endregion
		/// <summary>
		/// <para>This Object2Row dictionary provides mapped row instances using the data objects as the keys.</para>
		/// <para>This is primarilly used for popluation of RowMade properties when source objects are set.</para>
		/// </summary>
		#region Hashtable objects2rows
		private Hashtable objects2rows;
		#endregion
		/// <summary>
		/// <para>This Row2Object dictionary provides mapped data objects using the actual loaded row instances for the keys.</para>
		/// <para>This is primarilly used for the materialization of the actual objects for the rows.</para>
		/// </summary>
		#region Hashtable rows2objects
		private Hashtable rows2objects;
		#endregion
		#region Hashtable column2isKey
		private Hashtable column2isKey;
		#endregion
		/// <summary>
		/// <para>This Type2Table dictionary provides mapped DataTable instances using the data objects Type as the Key.</para>
		/// <para>This is primarilly used for locating the appropriate DataTable in the provided DataSet that is mapped by the user.</para>
		/// </summary>
		#region HybridDictionary type2table
		private HybridDictionary type2table;
		#endregion
		/// <summary>
		/// <para>This Table2Type dictionary provides Types that DataTable instances are mapped to using the DataTable provided by the user for the Key.</para>
		/// <para>This is primarilly used for verification on the types full name when materizing an object instance from a row.</para>
		/// </summary>
		#region HybridDictionary table2type
		private HybridDictionary table2type;
		#endregion
		#region HybridDictionary relation2bwprop
		private HybridDictionary relation2bwprop;
		#endregion
		#region HybridDictionary relation2fwprop
		private HybridDictionary relation2fwprop;
		#endregion
    }
}
