namespace BrariRen.Resources
{
    #region Using directives
    using System;
    using System.Resources;
    using System.Globalization;
    using System.Collections;
    #endregion

    // BrariRen.Resources.SharedResources class
    // 
    // Common resource access for Infragistics related controls. Resource managers are
    // created on first use and cached by resource name, so resources can be reached at
    // run-time in a class-like fashion.
    //
    // NOTE: GetObject just returns you a boxed unboxed object and the editor does not care if it unboxes it or not

    internal sealed class SharedResources
    {
        #region Properties section
        /// <summary>
        /// This property is used to prefix the project's name space when resources are located.
        /// 
        /// This can be set once at run-time if a separate name space is needed to locate the resources.
        /// </summary>
        public static string ProjectNameSpace
        {
            get
            {
                return projectNameSpace;
            }
            set
            {
                // Only allow to set the projectNameSpace once
                //
                if (projectNameSpace != null)
                    throw new System.NotSupportedException();

                // The setter throws once any value has been stored, so the namespace is fixed
                // after the first assignment, and assigning null first leaves it still settable.
                projectNameSpace = value;
            }
        }
        #endregion

        #region Member data
        private static string projectNameSpace;
        private static SharedResources instance;
        private Hashtable resources;
        #endregion

        #region Static constructors
        static SharedResources()
        {
            projectNameSpace = null;
            instance = null;
        }
        #endregion

        #region Constructor
        private SharedResources()
        {
            // synchronized, as managers may be asked for from more than one thread
            resources = Hashtable.Synchronized(new Hashtable());
        }

        #endregion

        #region GetInstance
        /// <summary>
        /// Double-checked lock on the type object: the outer test skips locking once the instance
        /// exists, the inner test stops two threads that both saw null from each creating one.
        /// </summary>
        private static SharedResources GetInstance()
        {
            if (instance == null)
            {
                Type tType = typeof(SharedResources);
                System.Threading.Monitor.Enter(tType);
                try
                {
                    if (instance == null)
                        instance = new SharedResources();
                }
                finally
                {
                    System.Threading.Monitor.Exit(tType);
                }
            }

            return instance;
        }
        #endregion

        #region GetResourceManager
        private ResourceManager GetResourceManager(string resourceName)
        {
            //Look in the cache in case this resource was previously accessed.
            ResourceManager retVal = null;
            SharedResources _instance = GetInstance();
            // The cache is keyed by resource name alone, so a manager already registered through
            // the location overload is returned here without rebuilding its base name.
            if (_instance.resources.Contains(resourceName))
            {
                //Access the previously located the resource
                retVal = (ResourceManager)_instance.resources[resourceName];
            }
            else
            {
                //Access the resource, which may not have been previously read.
                if (projectNameSpace != null && projectNameSpace != string.Empty)
                    retVal = new ResourceManager(string.Format("{0}.{1}", projectNameSpace, resourceName), base.GetType().Assembly);
                else
                    retVal = new ResourceManager(resourceName, base.GetType().Assembly);

                // Two threads missing the cache together each store an equal manager; the last
                // one stays.
                _instance.resources[resourceName] = retVal;
            }

            return retVal;
        }
        #endregion

        #region RegisterResourceManager
        /// <summary>
        /// Pre-registers a manager under a dotted location such as "App.Images.Icons", so later
        /// lookups by the bare resource name find it.
        /// </summary>
        internal static void RegisterResourceManager(string location, string resourceName)
        {
            SharedResources _instance = GetInstance();

            //Look in the cache in case this resource was previously accessed.
            if (_instance.resources.Contains(resourceName) == false)
            {
                //Access the resource, which may not have been previously read.
                ResourceManager retVal = null;
                // Only the first registration for a resource name wins; a second call with a
                // different location leaves the cached manager unchanged.
                if (projectNameSpace != null && projectNameSpace != string.Empty)
                    retVal = new ResourceManager(string.Format("{0}.{1}.{2}", projectNameSpace, location, resourceName), typeof(SharedResources).Assembly);
                else
                    retVal = new ResourceManager(string.Format("{0}.{1}", location, resourceName), typeof(SharedResources).Assembly);

                _instance.resources[resourceName] = retVal;
            }
        }
        #endregion

        #region GetObject

        public static object GetObject(string resourceName, CultureInfo cultureInfo, string itemName)
        {
            object returnObject = null;
            SharedResources _instance = GetInstance();
            if (_instance != null)
            {
                try
                {
                    // A null culture makes the resource manager use the current UI culture; an
                    // unknown item name yields null rather than an exception.
                    returnObject = _instance.GetResourceManager( resourceName ).GetObject(itemName, cultureInfo);
                }
                catch (MissingManifestResourceException ex)
                {
                    throw ex;
                }
            }

            return returnObject;
        }

        public static object GetObject(string resourceName, string itemName)
        {
            return GetObject(resourceName, null, itemName);
        }
        #endregion

        #region GetString

        /// <summary>
        /// This overload forwards null arguments, so the fetched string is returned without
        /// formatting and braces in it stay literal.
        /// </summary>
        public static string GetString(string resourceName, CultureInfo cultureInfo, string itemName)
        {
            return GetString(resourceName, cultureInfo, itemName, null);
        }
        
		public static string GetString(string resourceName, CultureInfo cultureInfo, string itemName, params object[] args)
        {
            return InternalGetString(resourceName, cultureInfo, itemName, args);
        }

        public static string GetString(string resourceName, string itemName)
        {
            return GetString(resourceName, null, itemName);
        }

		public static string GetString(string resourceName, string itemName, params object[] args )
        {
            return GetString(resourceName, null, itemName, args);
        }

        private static string InternalGetString(string resourceName, CultureInfo cultureInfo, string itemName, params object[] args)
        {
            string returnString = null;
            SharedResources _instance = GetInstance();
            if (_instance != null)
            {
                try
                {
                    returnString = _instance.GetResourceManager( resourceName ).GetString(itemName, cultureInfo);
                    
					// if params args were passed in, then do a format on the returned string
                    if ( args != null && args.Length > 0)
                        returnString = string.Format(null,returnString,args);
                }
                catch ( MissingManifestResourceException ex)
                {
                    throw ex;
                }
            }

            return returnString;
        }

        #endregion
    }
}
