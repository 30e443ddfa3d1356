/*
 * Keeps three settings tables (local user, roaming user and all users) and loads each from, or
 * saves it to, a file named by the matching property under the application's data folder for that
 * scope, using BinaryFormatter. While a managed form is attached, its Load event marks it ready,
 * and its move and resize events then record its place and size in the local user table.
 * Deserialize must run before anything is recorded, because the tables stay null until then. It
 * also puts saved values back on the form only after Load has fired. Serialize writes the tables
 * out unless RestoreDefaults has deleted the files and turned saving off.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BrariRen.Resources;
using System.Diagnostics;

namespace BrariRen.Windows.Forms
{
    public class PersistanceManager : Component
    {
        #region Constants
        /// <summary>
        /// Keys in LocalUserSettings that Serialize, Deserialize and the form handlers share;
        /// changing a value leaves entries already saved under the old key unread.
        /// </summary>
        public const string ManagedFormSize = "ManagedFormSize";
        public const string ManagedFormLocation = "ManagedFormLocation";
        public const string ManagedFormState = "ManagedFormState";
        #endregion

        // public events
        #region EventHandler DefaultsRestored
        [Description("Occurs after the persistant settings (if any) are abandoned.")]
        [Category("Behavior")]
        public event EventHandler DefaultsRestored;
        #endregion
        #region EventHandler Deserialized
        /// <summary>
        /// Raised at the end of every Deserialize call, even when no file existed or a file could
        /// not be read.
        /// </summary>
        [Description("Occurs after the persistant settings (if any) are deserialized.")]
        [Category("Behavior")]
        public event EventHandler Deserialized;
        #endregion
        #region EventHandler Serializing
        /// <summary>
        /// Raised inside Serialize after the window-state entry is updated but before any file is
        /// written, so handlers can still add entries. It is not raised once settings are
        /// abandoned.
        /// </summary>
        [Description("Occurs before the persistant settings (if any) are serialized.")]
        [Category("Behavior")]
        public event EventHandler Serializing;
        #endregion
        
        // public properties
        #region string AllUsersFileName
        [Description("The filename used when persisting application data that is shared among all users.")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public string AllUsersFileName
        {
            get 
            { 
                return this._AllUsersFileName; 
            }
            set 
            { 
                this._AllUsersFileName = value; 
            }
        }
        /// <summary>
        /// Null or empty skips reading, writing and deleting the all-users file; otherwise the name
        /// is appended to CommonAppDataPath after a backslash.
        /// </summary>
        private string _AllUsersFileName = null;
        #endregion
        #region Hashtable AllUsersSettings
        [Browsable(false)]
        public Hashtable AllUsersSettings
        {
            get 
            { 
                return this._AllUsersSettings; 
            }
        }
        /// <summary>
        /// Stays null until Deserialize runs with AllUsersFileName set. From then on it holds a
        /// table, empty if the file was missing or unreadable.
        /// </summary>
        private Hashtable _AllUsersSettings = null;
        #endregion
        #region string LocalUserFileName
        [Description("The filename used when persisting application data of a local, non-roaming user.")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public string LocalUserFileName
        {
            get 
            { 
                return this._LocalUserFileName; 
            }
            set 
            { 
                this._LocalUserFileName = value; 
            }
        }
        /// <summary>
        /// Null or empty skips the local-user file, and with it the saving and restoring of the
        /// managed form's place, size and state.
        /// </summary>
        private string _LocalUserFileName = null;
        #endregion
        #region Hashtable LocalUserSettings
        [Browsable(false)]
        public Hashtable LocalUserSettings
        {
            get 
            { 
                return this._LocalUserSettings; 
            }
        }
        /// <summary>
        /// Null until Deserialize runs with LocalUserFileName set; while it is null, the form
        /// handlers record nothing and the form is not restored.
        /// </summary>
        private Hashtable _LocalUserSettings = null;
        #endregion
        #region Form ManagedForm
        [Description("A single form whose most common properties will be persisted automatically. Typically, this will be the main form of the application.")]
        [TypeConverter(typeof(ReferenceConverter))]
        [Category("Behavior")]
        [DefaultValue(null)]
        public Form ManagedForm
        {
            get 
            { 
                return this._ManagedForm; 
            }
            set
            {
                // remove the event handlers from the old form
                if (this._ManagedForm != null)
                {
                    // ManagedForm still returns the old form here, since the field is replaced
                    // only afterwards.
                    DetachManagedFormHandlers();
                }

                this._ManagedForm = value;

                // add the event handlers to the new managed form
                if (this._ManagedForm != null)
                {
                    // Attach runs after the assignment because it reads ManagedForm.
                    AttachManagedFormHandlers();
                }
            }
        }
        private Form _ManagedForm = null;
        /// <summary>
        /// Set true only by the form's Load handler and not cleared when ManagedForm is replaced;
        /// it gates both recording and restoring of form settings.
        /// </summary>
        private bool _ManagedFormInitialized = false;
        #endregion
        #region string RoamingUserFileName
        [Description("The filename used when persisting application data of a roaming user.")]
        [Category("Behavior")]
        [DefaultValue(null)]
        public string RoamingUserFileName
        {
            get 
            { 
                return this._RoamingUserFileName; 
            }
            set 
            { 
                this._RoamingUserFileName = value; 
            }
        }
        private string _RoamingUserFileName = null;
        #endregion
        #region Hashtable RoamingUserSettings
        [Browsable(false)]
        public Hashtable RoamingUserSettings
        {
            get
            {
                return this._RoamingUserSettings;
            }
        }
        private Hashtable _RoamingUserSettings = null;
        #endregion
        #region bool WillSerialize
        [Browsable(false)]
        public bool WillSerialize
        {
            get 
            { 
                // False once RestoreDefaults has run; nothing in this class sets the flag back.
                return !this.abandonSettings; 
            }
        }
        #endregion

        // private members
        #region bool abandonSettings
        private bool abandonSettings = false;
        #endregion
        private System.ComponentModel.Container components = null;

        // instance methods
        #region PersistanceManager(...)
        public PersistanceManager(IContainer container)
        {
            // add this object to the container
            container.Add(this);

            // initialize
            InitializeComponent();
        }
        public PersistanceManager()
        {
            // initialize
            InitializeComponent();
        }
        #endregion

        #region InitializeComponent()
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        // public methods
        #region Deserialize()
        public void Deserialize()
        {
            // setup the file paths
            if ((this.LocalUserFileName != null) && (this.LocalUserFileName != string.Empty))
            {
                // With LocalUserFileName "prefs.bin", the path is LocalUserAppDataPath followed by
                // "\prefs.bin".
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.LocalUserAppDataPath, this.LocalUserFileName);
                // The field is passed by ref so a loaded table replaces it outright; if no file
                // exists, the current table is kept.
                DataDeserialization(filePath, ref this._LocalUserSettings);
            }

            if ((this.RoamingUserFileName != null) && (this.RoamingUserFileName != string.Empty))
            {
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.UserAppDataPath, this.RoamingUserFileName);
                DataDeserialization(filePath, ref this._RoamingUserSettings);
            }

            if ((this.AllUsersFileName != null) && (this.AllUsersFileName != string.Empty))
            {
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.CommonAppDataPath, this.AllUsersFileName);
                DataDeserialization(filePath, ref this._AllUsersSettings);
            }

            // setup the forms persistant settings
            if ((this.ManagedForm != null) && this._ManagedFormInitialized && (this.LocalUserSettings != null))
            {
                // Each entry is applied only when present, so on a first run the form keeps its
                // designer values.
                if (this.LocalUserSettings.ContainsKey(ManagedFormLocation))
                {
                    // Mono places a form by its StartPosition after OnLoad, over the place set here.
                    this.ManagedForm.StartPosition = FormStartPosition.Manual;
                    // The unboxing cast throws if a value of another type was stored under this
                    // key.
                    this.ManagedForm.Location = (System.Drawing.Point)this.LocalUserSettings[ManagedFormLocation];
                }

                if (this.LocalUserSettings.ContainsKey(ManagedFormSize))
                {
                    this.ManagedForm.Size = (System.Drawing.Size)this.LocalUserSettings[ManagedFormSize];
                }

                if (this.LocalUserSettings.ContainsKey(ManagedFormState))
                {
                    // This entry exists only when Serialize saw the form maximized, so the form is
                    // either maximized here or left as designed.
                    this.ManagedForm.WindowState = (System.Windows.Forms.FormWindowState)this.LocalUserSettings[ManagedFormState];
                }
            }
            // send the deserialize notification
            OnDeserialized(EventArgs.Empty);
        }
        #endregion
        #region DataDeserialization(...)
        private void DataDeserialization(string filePath, ref Hashtable collection)
        {
            // look for an existing file of preferences
            if (File.Exists(filePath))
            {
                // Declared outside the try so the finally block can close a stream that opened
                // before deserializing failed.
                FileStream fileStream = null;
                try
                {
                    fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read);

                    // get the collection of persistant user settings
                    BinaryFormatter formatter = new BinaryFormatter();
                    // The binder is consulted for each type in the stream; a rejected type throws
                    // into the catch below, leaving the table as it was.
                    formatter.Binder = new SettingsBinder();
                    // Content that is not a Hashtable makes this cast throw, and the exception is
                    // caught below like any read failure.
                    collection = (Hashtable)formatter.Deserialize(fileStream);
                }
                catch (System.Exception exc)
                {
                    // A failure is only traced, so Deserialize goes on to the remaining files and
                    // still raises Deserialized.
                    Trace.WriteLine(SharedResources.GetString("PersistanceManager.strings", "ERR_UnknownException_Reading", exc.GetType().FullName, filePath), base.GetType().FullName);
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }

            // make sure it's initialized even if we couldn't deserialize
            if (collection == null)
            {
                // After this, every configured table is non-null, which Serialize and the form
                // handlers rely on.
                collection = new Hashtable();
            }
        }
        #endregion
        #region DeleteCache()
        private void DeleteCache(string filePath)
        {
            // delete the file if it exists
            if (File.Exists(filePath))
            {
                try
                {
                    // A failed delete is traced and ignored, so the remaining files are still
                    // attempted.
                    File.Delete(filePath);
                }
                catch (System.Exception exc)
                {
                    Trace.WriteLine(SharedResources.GetString("PersistanceManager.strings", "ERR_UnknownException_Deleting", exc.GetType().FullName, filePath), base.GetType().FullName);
                }
            }
        }
        #endregion

        #region RestoreDefaults()
        /// <summary>
        /// Sets the abandon flag first so any later Serialize writes nothing back. It detaches the
        /// form so no further moves are recorded, and it leaves the in-memory tables as they are.
        /// </summary>
        public void RestoreDefaults()
        {
            // abandon any further settings persistance during shutdown
            this.abandonSettings = true;

            // detach the forms events
            DetachManagedFormHandlers();

            // Delete all the files
            if ((this.LocalUserFileName != null) && (this.LocalUserFileName != string.Empty))
            {
                // Same path rule as Deserialize, so this deletes the file that Deserialize read.
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.LocalUserAppDataPath, this.LocalUserFileName);
                DeleteCache(filePath);
            }

            if ((this.RoamingUserFileName != null) && (this.RoamingUserFileName != string.Empty))
            {
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.UserAppDataPath, this.RoamingUserFileName);
                DeleteCache(filePath);
            }

            if ((this.AllUsersFileName != null) && (this.AllUsersFileName != string.Empty))
            {
                string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.CommonAppDataPath, this.AllUsersFileName);
                DeleteCache(filePath);
            }

            // send the defaults restored notification
            OnDefaultsRestored(EventArgs.Empty);
        }
        #endregion

        #region Serialize()
        /// <summary>
        /// Does nothing after RestoreDefaults. Otherwise it updates the state entry, raises
        /// Serializing, then writes each configured file.
        /// </summary>
        public void Serialize()
        {
            // only serialize data if user has not requested to abandon the settings
            if (!this.abandonSettings)
            {
                // store the forms persistant settings
                if ((this.LocalUserSettings != null) && (this.ManagedForm != null) && this._ManagedFormInitialized)
                {
                    // Only Maximized is stored; a form closed minimized or normal has the entry
                    // removed, so the next Deserialize leaves WindowState untouched.
                    if (this.ManagedForm.WindowState == FormWindowState.Maximized)
                    {
                        this.LocalUserSettings[ManagedFormState] = FormWindowState.Maximized;
                    }
                    // don't save the default state so that the controls defaults are used in future
                    else
                    {
                        // Removing a missing key from a Hashtable does nothing, so this is
                        // harmless when no state was saved.
                        this.LocalUserSettings.Remove(ManagedFormState);
                    }
                }

                // send the serializing notification
                OnSerializing(EventArgs.Empty);

                // setup the file paths
                if ((this.LocalUserFileName != null) && (this.LocalUserFileName != string.Empty))
                {
                    // Skipped when LocalUserSettings is still null, because DataSerialization
                    // ignores a null table.
                    string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.LocalUserAppDataPath, this.LocalUserFileName);
                    DataSerialization(filePath, this.LocalUserSettings);
                }

                if ((this.RoamingUserFileName != null) && (this.RoamingUserFileName != string.Empty))
                {
                    string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.UserAppDataPath, this.RoamingUserFileName);
                    DataSerialization(filePath, this.RoamingUserSettings);
                }

                if ((this.AllUsersFileName != null) && (this.AllUsersFileName != string.Empty))
                {
                    string filePath = string.Format(@"{0}\{1}", System.Windows.Forms.Application.CommonAppDataPath, this.AllUsersFileName);
                    DataSerialization(filePath, this.AllUsersSettings);
                }
            }
        }
        #endregion
        #region DataSerialization(...)
        private void DataSerialization(string filePath, Hashtable collection)
        {
            // A null table means Deserialize never ran for this file, so no empty file is written
            // over the one on disk.
            if (collection != null)
            {
                FileStream fileStream = null;
                try
                {
                    // FileMode.Create truncates an existing file or creates a new one.
                    fileStream = File.Open(filePath, FileMode.Create, FileAccess.ReadWrite);
                    // Serialize the hashtable
                    BinaryFormatter formatter = new BinaryFormatter();
                    // Every key and value must be serializable; otherwise the exception is traced
                    // below.
                    formatter.Serialize(fileStream, collection);
                }
                catch (System.Exception exc)
                {
                    Trace.WriteLine(SharedResources.GetString("PersistanceManager.strings", "ERR_UnknownException_Writing", exc.GetType().FullName, filePath), base.GetType().FullName);
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }
        }
        #endregion

        #region AttachManagedFormHandlers()
        private void AttachManagedFormHandlers()
        {
            if (this.ManagedForm != null)
            {
                // Load marks the form ready; the other two handlers record its bounds from then
                // on.
                this.ManagedForm.Load += new EventHandler(Form_Load);
                this.ManagedForm.LocationChanged += new EventHandler(Form_LocationChanged);
                this.ManagedForm.SizeChanged += new EventHandler(Form_SizeChanged);
            }
        }
        #endregion
        #region DetachManagedFormHandlers()
        private void DetachManagedFormHandlers()
        {
            if (this.ManagedForm != null)
            {
                // Removal works with new delegate instances because delegates compare equal by
                // target and method.
                this.ManagedForm.Load -= new EventHandler(Form_Load);
                this.ManagedForm.LocationChanged -= new EventHandler(Form_LocationChanged);
                this.ManagedForm.SizeChanged -= new EventHandler(Form_SizeChanged);
            }
        }
        #endregion

        #region OnDefaultsRestored(...)
        protected virtual void OnDefaultsRestored(EventArgs e)
        {
            if (this.DefaultsRestored != null)
            {
                this.DefaultsRestored(this, e);
            }
        }
        #endregion
        
        #region OnDeserialized(...)
        protected virtual void OnDeserialized(EventArgs e)
        {
            if (this.Deserialized != null)
            {
                this.Deserialized(this, e);
            }
        }
        #endregion

        #region OnSerializing(...)
        protected virtual void OnSerializing(EventArgs e)
        {
            if (this.Serializing != null)
            {
                this.Serializing(this, e);
            }
        }
        #endregion

        #region Form_Load(...)
        private void Form_Load(object sender, EventArgs e)
        {
            // flag that load has occured
            this._ManagedFormInitialized = true;
        }
        #endregion
        #region Form_LocationChanged(...)
        private void Form_LocationChanged(object sender, EventArgs e)
        {
            // Only Normal state is recorded. For example, maximizing fires LocationChanged in the
            // Maximized state, so the saved location stays that of the last normal window.
            if ((this.LocalUserSettings != null) && this._ManagedFormInitialized && this.ManagedForm.WindowState == FormWindowState.Normal)
            {
                this.LocalUserSettings[ManagedFormLocation] = this.ManagedForm.Location;
            }
        }
        #endregion
        #region Form_SizeChanged(...)
        private void Form_SizeChanged(object sender, EventArgs e)
        {
            if ((this.LocalUserSettings != null) && this._ManagedFormInitialized && this.ManagedForm.WindowState == FormWindowState.Normal)
            {
                // Same rule as for location, so the stored size is the restored size, not the
                // maximized one.
                this.LocalUserSettings[ManagedFormSize] = this.ManagedForm.Size;
            }
        }
        #endregion

        #region SettingsBinder
        // Another user may write the all-users file, so a settings file is read back only when it
        // holds the types settings are kept in: the collection, the managed form's place, size and
        // state, and typed DataSets in their XML form (which carries a Version).
        private sealed class SettingsBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Type.GetType returns null for a type it cannot resolve, and null matches none of
                // the checks below.
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                // IsSubclassOf excludes DataSet itself, so only derived typed DataSets are
                // accepted.
                if ((type == typeof(Hashtable)) || (type == typeof(Version)) || (type == typeof(System.Drawing.Point))
                    || (type == typeof(System.Drawing.Size)) || (type == typeof(FormWindowState))
                    || ((type != null) && type.IsSubclassOf(typeof(System.Data.DataSet))))
                {
                    return type;
                }
                // Thrown out of Deserialize on the formatter, then caught and traced in
                // DataDeserialization.
                throw new System.Runtime.Serialization.SerializationException(string.Format("Settings do not hold the type {0}.", typeName));
            }
        }
        #endregion
    }
}
