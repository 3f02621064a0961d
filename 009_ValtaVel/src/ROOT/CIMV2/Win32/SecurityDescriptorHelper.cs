/*
 * Wraps the WMI class named by CreatedClassName in root\cimv2 as a component. Each wrapper either
 * binds a ManagementObject found by scope and path, or wraps a ManagementBaseObject it is handed,
 * which may have no path of its own. The wrapper exposes that object's system properties, path and
 * scope, and can commit or delete it. Static GetInstances and CreateInstance find or create
 * instances and return them wrapped, with the nested collection and enumerator wrapping each item
 * as it is read. Six static conversion methods pass a security descriptor in binary, SDDL or Win32
 * form to the matching WMI method through InvokeStatic. They return the converted form and the
 * method's return code. A single static scope is shared by all of these; constructors fill it with
 * root\cimv2 when it is unset.
 */
namespace ROOT.CIMV2.Win32
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Management;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;

    // 
    //This class owns a WMI instance definition named WIN32_SecurityDescriptorHelper
    //The description of that class is :-
    // The Win32_SecurityDescriptorHelper class implements additional methods used
    // in the conversion of security descriptors to different formats.
    // This class implements conversion routines between the security descriptor
    // formats: Win32, SDDL and binary form.
    public class SecurityDescriptorHelper : Component
    {
        // 
        // default scope path for cimv2/Win32 provider types.
        private static string CreatedWmiNamespace = @"root\cimv2";

        // 
        // default classname for cimv2/Win32 provider types.
        private static string CreatedClassName = "WIN32_SecurityDescriptorHelper";

        // 
        // default management scope (namespace) for cimv2/Win32 provider types.        
        static System.Management.ManagementScope _StaticScope = null;

        /// <summary>
        /// Holds the reader for the wrapped object's double-underscore properties. Every
        /// constructor ends by rebuilding it over the object it has just accepted.
        /// </summary>
        private ManagementSystemProperties _SystemProperties;

        /// <summary>
        /// Holds the bound WMI object when the helper is not embedded; Scope, Path, CommitObject
        /// and Delete act on it. It stays unset when the ManagementBaseObject constructor is used.
        /// </summary>
        private System.Management.ManagementObject PrivateLateBoundObject;

        /// <summary>
        /// Backs AutoCommit; Initialize sets it to true on every construction path.
        /// </summary>
        private bool AutoCommitProp;

        /// <summary>
        /// Set only by the ManagementBaseObject constructor, together with isEmbedded.
        /// </summary>
        private System.Management.ManagementBaseObject embeddedObj;

        /// <summary>
        /// Holds the object that LateBoundObject hands out: PrivateLateBoundObject for a bound
        /// wrapper, embeddedObj for a wrapped base object.
        /// </summary>
        private System.Management.ManagementBaseObject curObj;

        /// <summary>
        /// Becomes true only in the ManagementBaseObject constructor. While it is true, Scope and
        /// Path read null, and their setters and both CommitObject overloads do nothing.
        /// </summary>
        private bool isEmbedded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper()
        {
            // A null path makes InitializeObject skip the class check, so this gives an object at
            // the shared static scope with no path set yet.
            this.InitializeObject(null, null, null);
        }

        // note that the default path is just the namespace and does not include any default key properties
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
                base()
        {
            // No scope is given, so InitializeObject falls back on the shared static scope for the
            // bound object.
            this.InitializeObject(null, path, getOptions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) : 
                base()
        {
            // A path that is not null must name this class or resolve to an object of it or a
            // subclass. Otherwise ArgumentException is thrown before any object is stored.
            this.InitializeObject(mgmtScope, path, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementPath path) : 
                base()
        {
            this.InitializeObject(null, path, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
                base()
        {
            // A null scope is replaced by the shared static scope; a non-null path still goes
            // through the class check first.
            this.InitializeObject(mgmtScope, path, getOptions);
        }

        /// <summary>
        /// Wraps a ManagementObject the caller already holds, with no fetch by path. Its __CLASS or
        /// one entry of __DERIVATION must match the class name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementObject theObject) : 
                base()
        {
            // Initialize runs first only to set AutoCommit; the system-property reader it builds
            // is replaced below once the object is accepted.
            Initialize();
            if (CheckIfProperClass(theObject) == true)
            {
                PrivateLateBoundObject = theObject;
                _SystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
                curObj = PrivateLateBoundObject;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        /// <summary>
        /// Wraps an object such as a method output or an embedded value. The helper then reports no
        /// scope or path, and commit calls have no effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementBaseObject theObject) : 
                base()
        {
            Initialize();
            if (CheckIfProperClass(theObject) == true)
            {
                embeddedObj = theObject;
                _SystemProperties = new ManagementSystemProperties(theObject);
                curObj = embeddedObj;
                isEmbedded = true;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always answers root\cimv2, whatever scope the wrapped object actually uses.
                return CreatedWmiNamespace;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This same fixed name is what both CheckIfProperClass overloads compare against.
                return CreatedClassName;
            }
        }

        // Use this property to retrieve system properties
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementSystemProperties SystemProperties
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SystemProperties;
            }
        }

        // Property returns the underlying lateBound object
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Management.ManagementBaseObject LateBoundObject
        {
            // Returns curObj, so for an embedded wrapper callers get the wrapped base object
            // itself.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return curObj;
            }
        }

        // this property returns the scope that is used by the put and delete methods
        // to check for class existence
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Management.ManagementScope Scope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An embedded wrapper has no scope of its own, so it answers null.
                if (isEmbedded == false)
                    return PrivateLateBoundObject.Scope;
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An assignment to an embedded wrapper is ignored without error.
                if (isEmbedded == false)
                    PrivateLateBoundObject.Scope = value;
            }
        }

        // Sets a value indicating if the object commits the changes immediately to WMI. 
        // The default is 'true'.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCommit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return AutoCommitProp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                AutoCommitProp = value;
            }
        }

        [Browsable(true)]
        public System.Management.ManagementPath Path
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An embedded wrapper answers null here as well.
                if (isEmbedded == false)
                    return PrivateLateBoundObject.Path;
                return null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isEmbedded == false)
                {
                    // The check runs with no scope or options. A path whose class name differs is
                    // therefore resolved through a fresh ManagementObject built from the path
                    // alone, and accepted if that object is of the class or a subclass.
                    if (CheckIfProperClass(null, value, null) != true)
                        throw new System.ArgumentException("Class name does not match.");
                    PrivateLateBoundObject.Path = value;
                }
            }
        }

        /// <summary>
        /// Shared by every instance and all static members. Setting it changes the default scope
        /// for later constructors, GetInstances, CreateInstance and every conversion method.
        /// </summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static System.Management.ManagementScope StaticScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _StaticScope;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _StaticScope = value;
            }
        }

        /// <summary>
        /// Checks the class name carried in the path first, with no lookup; for example, a path
        /// naming win32_securitydescriptorhelper matches through ignore-case. Otherwise it builds a
        /// ManagementObject from the same scope, path and options and tests it like any other
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions OptionsParam)
        {
            if (path != null && string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                return true;
            return CheckIfProperClass(new System.Management.ManagementObject(mgmtScope, path, OptionsParam));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
            // Compares ignoring case under the invariant culture. A null object skips this test
            // and the derivation test, and ends as false.
            if (theObj != null && string.Compare((string)theObj["__CLASS"], this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                return true;
            // __DERIVATION lists the ancestor classes, so an instance of a class derived from this
            // one is also accepted.
            System.Array parentClasses = theObj == null ? null : (System.Array)theObj["__DERIVATION"];
            if (parentClasses != null)
            {
                foreach (string parentClass in parentClasses)
                {
                    if (string.Compare(parentClass, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        return true;
                }
            }
            return false;
        }

        // Commits object changes to WMI
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void CommitObject()
        {
            // Writes the bound object back to WMI with Put; an embedded wrapper does nothing here.
            if (isEmbedded == false)
                PrivateLateBoundObject.Put();
        }

        /// <summary>
        /// Same as CommitObject(), but passes the caller's PutOptions on to Put.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void CommitObject(System.Management.PutOptions putOptions)
        {
            if (isEmbedded == false)
                PrivateLateBoundObject.Put(putOptions);
        }

        /// <summary>
        /// First step of every constructor. It sets AutoCommit to true and builds system properties
        /// over PrivateLateBoundObject as it stands; the constructor then replaces these once the
        /// real object is known.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            AutoCommitProp = true;
            _SystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetNamespace()
        {
            return CreatedWmiNamespace;
        }

        /// <summary>
        /// Order matters in this method. The static scope is filled first so the new object can
        /// fall back on it. The class check runs before any field is assigned, so a mismatch throws
        /// with nothing stored. Only then is the object created, made current and given its
        /// system-property reader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            // Check that our static variable for location is set, otherwise assign it
            if ((_StaticScope == null))
            {
                _StaticScope = new ManagementScope();
                // Only the namespace is set; the rest of the scope path keeps ManagementScope's
                // defaults. The result is stored and shared, unlike the fallback scopes built in
                // GetInstances and CreateInstance.
                _StaticScope.Path.NamespacePath = GetNamespace();
            }
            Initialize();
            if (path != null && CheckIfProperClass(mgmtScope, path, getOptions) != true)
                throw new System.ArgumentException("Class name does not match.");
            // A caller's scope wins; otherwise the shared static scope is used.
            PrivateLateBoundObject = new System.Management.ManagementObject(mgmtScope ?? _StaticScope, path, getOptions);
            _SystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
            curObj = PrivateLateBoundObject;
        }

        // Different overloads of GetInstances() help in enumerating instances of the WMI class.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances()
        {
            // Null scope, condition and property list select every instance with all properties,
            // through the query-based overload.
            return GetInstances(null, null, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }

        /// <summary>
        /// Enumerates through the class object instead of a query. A null scope falls back on the
        /// static scope, or on a new root\cimv2 scope that is not stored back when the static scope
        /// is unset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
            if (mgmtScope == null)
            {
                if (_StaticScope == null)
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else
                {
                    mgmtScope = _StaticScope;
                }
            }
            System.Management.ManagementPath pathObj = new System.Management.ManagementPath();
            pathObj.ClassName = CreatedClassName;
            pathObj.NamespacePath = CreatedWmiNamespace;
            System.Management.ManagementClass clsObject = new System.Management.ManagementClass(mgmtScope, pathObj, null);
            // Only default options get EnsureLocatable, which asks WMI to return objects with
            // their paths so the wrappers can commit or delete through them. Options passed in are
            // used exactly as given.
            if (enumOptions == null)
            {
                enumOptions = new System.Management.EnumerationOptions();
                enumOptions.EnsureLocatable = true;
            }
            return new SecurityDescriptorHelperCollection(clsObject.GetInstances(enumOptions));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        /// <summary>
        /// Builds a WQL SELECT on the class name from the optional WHERE condition and property
        /// list, and falls back for a null scope as the overload above does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if (mgmtScope == null)
            {
                if (_StaticScope == null)
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else
                {
                    mgmtScope = _StaticScope;
                }
            }
            System.Management.ManagementObjectSearcher objectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new System.Management.SelectQuery(CreatedClassName, condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            // No options can be passed to this overload, so EnsureLocatable is always set.
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            // Results are not wrapped here; the collection wraps each object as it is read.
            return new SecurityDescriptorHelperCollection(objectSearcher.Get());
        }

        /// <summary>
        /// Makes a new, unsaved instance from the class definition at the static scope, or at a
        /// fresh root\cimv2 scope when none is set. ManagementClass.CreateInstance returns a
        /// ManagementObject, so the bound-object constructor is chosen and CommitObject can later
        /// Put it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public static SecurityDescriptorHelper CreateInstance()
        {
            System.Management.ManagementScope mgmtScope = null;
            if (_StaticScope == null)
            {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
            }
            else
            {
                mgmtScope = _StaticScope;
            }
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(CreatedClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            return new SecurityDescriptorHelper(tmpMgmtClass.CreateInstance());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void Delete()
        {
            // Removes the bound instance from WMI through its path.
            PrivateLateBoundObject.Delete();
        }

        /// <summary>
        /// Adapts a ManagementObjectCollection so that items come out as SecurityDescriptorHelper
        /// wrappers. Count and IsSynchronized come straight from the inner collection, while
        /// SyncRoot is the adapter itself.
        /// </summary>
        public class SecurityDescriptorHelperCollection : object, ICollection, IEnumerable
        {            
			private ManagementObjectCollection objCollection;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SecurityDescriptorHelperCollection(ManagementObjectCollection objCollection)
            {
                this.objCollection = objCollection;
            }

            public virtual int Count
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return objCollection.Count;
                }
            }

            public virtual bool IsSynchronized
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return objCollection.IsSynchronized;
                }
            }

            public virtual object SyncRoot
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return this;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void CopyTo(System.Array array, int index)
            {
                objCollection.CopyTo(array, index);
                for (int i = 0; i < array.Length; i++)
                    array.SetValue(new SecurityDescriptorHelper((System.Management.ManagementObject)array.GetValue(i)), i);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                // Each enumeration starts from a fresh enumerator of the inner collection.
                return new SecurityDescriptorHelperEnumerator(objCollection.GetEnumerator());
            }

            /// <summary>
            /// Forwards MoveNext and Reset to the inner enumerator and does its wrapping only in
            /// Current.
            /// </summary>
            public class SecurityDescriptorHelperEnumerator : object, System.Collections.IEnumerator
            {                
				private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public SecurityDescriptorHelperEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    enumerator = objEnum;
                }

                public virtual object Current
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get
                    {
                        // Builds a new wrapper on every read, so two reads at the same position
                        // give distinct wrappers over one ManagementObject. The class check runs
                        // each time, and an item of another class throws ArgumentException here.
                        return new SecurityDescriptorHelper((System.Management.ManagementObject)enumerator.Current);
                    }
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual bool MoveNext()
                {
                    return enumerator.MoveNext();
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual void Reset()
                {
                    enumerator.Reset();
                }
            }
        }

        // TypeConverter to handle null values for ValueType properties
        public class WMIValueTypeConverter : TypeConverter
        {            
			/// <summary>
			/// Holds the converter for the wrapped type; every member except ConvertTo simply
			/// forwards to it.
			/// </summary>
			private TypeConverter baseConverter;

            /// <summary>
            /// Kept so that ConvertTo can test whether the wrapped type is an enum.
            /// </summary>
            private Type baseType;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WMIValueTypeConverter(Type inBaseType)
            {
                baseConverter = TypeDescriptor.GetConverter(inBaseType);
                baseType = inBaseType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return baseConverter.CanConvertFrom(context, sourceType);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return baseConverter.CanConvertTo(context, destinationType);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return baseConverter.ConvertFrom(context, culture, value);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return baseConverter.CreateInstance(context, propertyValues);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetCreateInstanceSupported(context);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return baseConverter.GetProperties(context, value, attributes);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetPropertiesSupported(context);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValues(context);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesExclusive(context);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesSupported(context);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // A WMI null shows as NULL_ENUM_VALUE for an enum and as empty text otherwise.
                bool isNull = value == null && context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false;
                // When there is no context, isNull is false, so a null value reaches the base
                // converter unchanged.
                if (baseType.BaseType == typeof(System.Enum))
                {
                    // This test comes before the null test, so an enum value requested as its own
                    // type comes back unconverted.
                    if (value != null && value.GetType() == destinationType)
                        return value;
                    if (isNull)
                        return "NULL_ENUM_VALUE";
                    return baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                // For types other than enums, the text is blanked even for a non-null value
                // whenever the descriptor reports nothing to serialise. For example, value 5 with
                // ShouldSerializeValue false gives "", while with true the base converter formats
                // it.
                if (isNull || (context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                    return "";
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }

        // Embedded class to represent WMI system Properties.
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {            
			/// <summary>
			/// Holds the WMI object whose double-underscore system properties are read. Values are
			/// fetched on each access, not cached.
			/// </summary>
			private System.Management.ManagementBaseObject PrivateLateBoundObject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ManagementSystemProperties(System.Management.ManagementBaseObject ManagedObject)
            {
                this.PrivateLateBoundObject = ManagedObject;
            }

            [Browsable(true)]
            public int GENUS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // The value is unboxed straight to int, so a missing __GENUS throws rather
                    // than giving 0.
                    return (int)(PrivateLateBoundObject["__GENUS"]);
                }
            }

            [Browsable(true)]
            public string CLASS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__CLASS"]);
                }
            }

            [Browsable(true)]
            public string SUPERCLASS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__SUPERCLASS"]);
                }
            }

            [Browsable(true)]
            public string DYNASTY
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__DYNASTY"]);
                }
            }

            [Browsable(true)]
            public string RELPATH
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__RELPATH"]);
                }
            }

            [Browsable(true)]
            public int PROPERTY_COUNT
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // The same unboxing rule as GENUS applies, so a missing count throws.
                    return (int)(PrivateLateBoundObject["__PROPERTY_COUNT"]);
                }
            }

            [Browsable(true)]
            public string[] DERIVATION
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Cast straight to string[]; this is the list CheckIfProperClass walks when it
                    // accepts subclasses.
                    return (string[])(PrivateLateBoundObject["__DERIVATION"]);
                }
            }

            [Browsable(true)]
            public string SERVER
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__SERVER"]);
                }
            }

            [Browsable(true)]
            public string NAMESPACE
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (string)(PrivateLateBoundObject["__NAMESPACE"]);
                }
            }

            [Browsable(true)]
            public string PATH
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    // Unlike RELPATH, __PATH includes the server and namespace parts.
                    return (string)(PrivateLateBoundObject["__PATH"]);
                }
            }
        }

        /// <summary>
        /// Converts a binary descriptor to SDDL text through the WMI method of the same name. SDDL
        /// is filled from the output whatever the return code says, so callers should test the
        /// returned code before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint BinarySDToSDDL(byte[] BinarySD, out string SDDL)
        {
            System.Management.ManagementBaseObject outParams = InvokeStatic("BinarySDToSDDL", "BinarySD", BinarySD);
            SDDL = System.Convert.ToString(outParams.Properties["SDDL"].Value);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint BinarySDToWin32SD(byte[] BinarySD, out System.Management.ManagementBaseObject Descriptor)
        {
            // Descriptor comes back as a ManagementBaseObject with no path, the same form that
            // Win32SDToBinarySD and Win32SDToSDDL take as input.
            System.Management.ManagementBaseObject outParams = InvokeStatic("BinarySDToWin32SD", "BinarySD", BinarySD);
            Descriptor = (System.Management.ManagementBaseObject)outParams.Properties["Descriptor"].Value;
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint SDDLToBinarySD(string SDDL, out byte[] BinarySD)
        {
            System.Management.ManagementBaseObject outParams = InvokeStatic("SDDLToBinarySD", "SDDL", SDDL);
            // The output is cast, not converted, so a missing BinarySD gives a null array rather
            // than an empty one.
            BinarySD = (byte[])outParams.Properties["BinarySD"].Value;
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint SDDLToWin32SD(string SDDL, out System.Management.ManagementBaseObject Descriptor)
        {
            // Parses SDDL text into the Win32 form; as elsewhere, the output is read before the
            // return code is checked.
            System.Management.ManagementBaseObject outParams = InvokeStatic("SDDLToWin32SD", "SDDL", SDDL);
            Descriptor = (System.Management.ManagementBaseObject)outParams.Properties["Descriptor"].Value;
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Win32SDToBinarySD(System.Management.ManagementBaseObject Descriptor, out byte[] BinarySD)
        {
            // Turns the Win32 form back into bytes; the same null rule as SDDLToBinarySD applies
            // to the cast.
            System.Management.ManagementBaseObject outParams = InvokeStatic("Win32SDToBinarySD", "Descriptor", Descriptor);
            BinarySD = (byte[])outParams.Properties["BinarySD"].Value;
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Win32SDToSDDL(System.Management.ManagementBaseObject Descriptor, out string SDDL)
        {
            // Converts the Win32 form to SDDL text; pairing this with SDDLToWin32SD round-trips
            // between the two forms.
            System.Management.ManagementBaseObject outParams = InvokeStatic("Win32SDToSDDL", "Descriptor", Descriptor);
            SDDL = System.Convert.ToString(outParams.Properties["SDDL"].Value);
            return System.Convert.ToUInt32(outParams.Properties["ReturnValue"].Value);
		}

        /// <summary>
        /// Runs a static method of the WMI class on the class itself, with its one input parameter;
        /// the answer holds its outputs and ReturnValue.
        /// </summary>
        private static System.Management.ManagementBaseObject InvokeStatic(string method, string parameter, object value)
        {
            // Uses the shared static scope exactly as it stands, so a scope set through
            // StaticScope, or filled by an earlier constructor, decides where the conversion runs.
            System.Management.ManagementClass classObj = new System.Management.ManagementClass(_StaticScope, new System.Management.ManagementPath(CreatedClassName), null);
            // GetMethodParameters supplies the in-parameter object for the named method, and the
            // single value is then assigned to it by name.
            System.Management.ManagementBaseObject inParams = classObj.GetMethodParameters(method);
            inParams[parameter] = value;
            // The returned object holds the method's out-parameters and ReturnValue, which each
            // caller reads by property name.
            return classObj.InvokeMethod(method, inParams, null);
        }
    }
}
