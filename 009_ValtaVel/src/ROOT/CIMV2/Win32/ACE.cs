using System;
using System.ComponentModel;
using System.Management;
using System.Collections;
using System.Runtime.CompilerServices;

namespace ROOT.CIMV2.Win32
{
    /// <summary>
    ///<para>The <see cref="ACE"/> WMI class represents a Win32_ACE entry in the root\CIMV2 namespace.</para>
    ///<para>The ACE access control entry is a component of an Access Control List (Win32_ACL) that defines access rights for a particular Win32_Trustee. 
    ///The ACE is the way to provide Discretionary Access Control Lists (DACL) for an object. A DACL defines controls that regulate access to the object. 
    ///An ACE consists of a GUID, a mask that represents rights, a type (access allowed, access denied, or audit), and identifies a Win32_Trustee.</para>
    ///</summary>
    public class ACE : System.ComponentModel.Component
    {
        /// <summary>
        /// <para>ValueTypeConverter enables conversion of WMI value types to different representations and also validates the underlying CIM type when setting a value</para>
        /// </summary>
        public class WMIValueTypeConverter : TypeConverter
        {
            private TypeConverter baseConverter;
            private Type baseType;

            // Creates the base type converter to use to supply type conversion services to the value type, contingent upon the underlying CIM type
            /// <summary>
            /// <para>Initializes a new instance of the <see cref='ACE.WMIValueTypeConverter'/> class</para>
            /// </summary>
            public WMIValueTypeConverter(Type inBaseType)
            {
                baseConverter = TypeDescriptor.GetConverter(inBaseType);
                baseType = inBaseType;
            }

            // Determines whether the type converter can convert an object of the specified CIM type to the type of this converter.
            /// <summary>
            /// <para>Overloaded. Determines if this converter can convert an object.</para>
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return baseConverter.CanConvertFrom(context, sourceType);
            }

            // Determines whether the type converter can convert this type to the value type of this converter.
            /// <summary>
            /// <para>Overloaded. Determines if an object can be converted.</para>
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return baseConverter.CanConvertTo(context, destinationType);
            }

            // Converts the specified value to a WMI type 
            /// <summary>
            /// <para>Converts a supplied value into the CIM value type
            ///  represented by this converter</para>
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return baseConverter.ConvertFrom(context, culture, value);
            }

            // Creates a new instance of the type that this ValueType represents
            /// <summary>
            /// <para>Creates a new instance of the Value Type represented
            ///  by this converter</para>
            /// </summary>
            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return baseConverter.CreateInstance(context, propertyValues);
            }

            // Determines whether changing a value on this object should require a call to CreateInstance to create a new value.
            /// <summary>
            /// <para>Determines whether a new instance of the CIM value type
            ///  represented by this converter is created when any
            ///  property value provided to CreateInstance is modified</para>
            /// </summary>
            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetCreateInstanceSupported(context);
            }

            // Gets a collection of properties for the type of this converter.
            /// <summary>
            /// <para>Overloaded. Retrieves the properties of this object.</para>
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return baseConverter.GetProperties(context, value, attributes);
            }

            // Determines whether this object supports properties.
            /// <summary>
            /// <para>Determines whether the WMI value type contains sub-properties. For example, a CIM_DateTime
            /// contains the sub-properties "Year", "Month", "Day", "Hour", "Minute", etc.</para>
            /// </summary>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetPropertiesSupported(context);
            }

            // Gets a collection of standard values for the type this converter is designated for.
            /// <summary>
            /// <para>Gets a collection of standard or common values supported by the CIM value type
            ///  represented by this converter</para>
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValues(context);
            }

            // Determines whether the collection of standard values returned from GetStandardValues is an exclusive list.
            /// <summary>
            /// <para>Determines whether the set of common or standard values returned by GetStandardValues is an
            /// exclusive list of possible values, using the TypeConverter.IsValid method. If the list
            /// is exclusive, IsValid returns false for any object that is not on the list.</para>
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesExclusive(context);
            }

            // Determines if this object supports a standard set of values that can be picked from a list.
            /// <summary>
            /// <para>Determines if the list of common or standard values returned by GetStandardValues
            /// is a fixed list. True is returned if the collection returned by GetStandardValues
            /// is a complete list; otherwise, false is returned. This method can return true in cases
            /// where the list is not complete and additional values may be possible.</para>
            /// </summary>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesSupported(context);
            }

            // Converts the given value to a string 
            /// <summary>
            /// <para>Converts the CIM value type represented by this converter to the specified destination Type</para>
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                // A WMI null shows as NULL_ENUM_VALUE for an enum and as empty text otherwise.
                bool isNull = value == null && context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false;
                if (baseType.BaseType == typeof(System.Enum))
                {
                    if (value != null && value.GetType() == destinationType)
                        return value;
                    if (isNull)
                        return "NULL_ENUM_VALUE";
                    return baseConverter.ConvertTo(context, culture, value, destinationType);
                }
                if (isNull || (context != null && context.PropertyDescriptor.ShouldSerializeValue(context.Instance) == false))
                    return "";
                return baseConverter.ConvertTo(context, culture, value, destinationType);
            }
        }

        /// <summary>
        /// <para>Represents the WMI system properties of an instance.</para>
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            // Private property to hold the wrapped ManagementObject
            private ManagementBaseObject PrivateLateBoundObject;

            /// <summary>
            /// <para>Initializes a new instance of the <see cref='ACE.ManagementSystemProperties'/> type.</para>
            /// </summary>
            public ManagementSystemProperties(ManagementBaseObject ManagedObject)
            {
                // Holds the reference without copying or checking it, so a null argument only
                // surfaces later as a NullReferenceException from any of the property getters
                // below.
                this.PrivateLateBoundObject = ManagedObject;
            }

            ///<summary>
            ///<para>Gets the __GENUS system property.</para>
            ///</summary>
            [Browsable(true)]
            public int GENUS
            {
                get
                {
                    // Unboxing cast: a missing or null __GENUS value throws rather than yielding
                    // 0, because int has no null representation.
                    return (int)(PrivateLateBoundObject["__GENUS"]);
                }
            }

            ///<summary>
            ///<para>Gets the __CLASS system property.</para>
            ///</summary>
            [Browsable(true)]
            public string CLASS
            {
                get
                {
                    // Reference cast, so a null system property comes back as null rather than
                    // throwing; only a value of another type throws InvalidCastException.
                    return (string)(PrivateLateBoundObject["__CLASS"]);
                }
            }

            ///<summary>
            ///<para>Gets the __SUPERCLASS system property.</para>
            ///</summary>
            [Browsable(true)]
            public string SUPERCLASS
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__SUPERCLASS"]);
                }
            }

            ///<summary>
            ///<para>Gets the __DYNASTY system property.</para>
            ///</summary>
            [Browsable(true)]
            public string DYNASTY
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__DYNASTY"]);
                }
            }

            /// <summary>
            /// <para>Gets the __RELPATH system property.</para>
            /// </summary>
            [Browsable(true)]
            public string RELPATH
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__RELPATH"]);
                }
            }

            /// <summary>
            /// <para>Gets the __PROPERTY_COUNT system property.</para>
            /// </summary>
            [Browsable(true)]
            public int PROPERTY_COUNT
            {
                get
                {
                    // Same unboxing rule as GENUS: a null __PROPERTY_COUNT throws instead of
                    // returning 0.
                    return (int)(PrivateLateBoundObject["__PROPERTY_COUNT"]);
                }
            }

            /// <summary>
            /// <para>Gets the __DERIVATION system property.</para>
            /// </summary>
            [Browsable(true)]
            public string[] DERIVATION
            {
                get
                {
                    // The array is returned as stored in the wrapped object, so callers that
                    // modify its elements change that object's view of the value.
                    return (string[])(PrivateLateBoundObject["__DERIVATION"]);
                }
            }

            ///<summary>
            ///<para>Gets the __SERVER system property.</para>
            ///</summary>
            [Browsable(true)]
            public string SERVER
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__SERVER"]);
                }
            }

            ///<summary>
            ///<para>Gets the __NAMESPACE system property.</para>
            ///</summary>
            [Browsable(true)]
            public string NAMESPACE
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__NAMESPACE"]);
                }
            }

            ///<summary>
            ///<para>Gets the __PATH system property.</para>
            ///</summary>
            [Browsable(true)]
            public string PATH
            {
                get
                {
                    return (string)(PrivateLateBoundObject["__PATH"]);
                }
            }
        }

        /// <summary>
        /// <para>Represents a strongly typed collection of <see cref='ACE'/></para>
        /// </summary>
        public class ACECollection : ICollection
        {
            private ManagementObjectCollection objectCollection;
            // Create an enumerator for the collection. Just convert the enumerator
            // for the underlying collection to an ACE enumerator.
            /// <summary>
            /// <para>Represents the enumerator for the collection.</para>
            /// </summary>
            public class ACEEnumerator : IEnumerator
            {
                /// <summary>
                /// Wraps the underlying WMI enumerator; every member of this class depends on it,
                /// so a null here (see GetEnumerator) makes Current throw NullReferenceException.
                /// </summary>
                private ManagementObjectCollection.ManagementObjectEnumerator enumerator;
                /// <summary>
                /// <para>Initializes a new instance of the <see cref='ACE.ACECollection.ACEEnumerator'/>
                ///  class that can enumerate the items of the <see cref='ACE'/> instance provided.</para>
                /// </summary>
                public ACEEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    this.enumerator = objEnum;
                }

                /// <summary>
                /// <para>Gets the current object in the collection</para>
                /// </summary>
                public virtual object Current
                {
                    get
                    {
                        // Builds a fresh ACE wrapper on every read, so two reads of Current at the
                        // same position return different instances that share the same
                        // ManagementObject. The cast throws if the underlying item is a
                        // ManagementBaseObject that is not a ManagementObject.
                        return new ACE(((ManagementObject)(enumerator.Current)));
                    }
                }

                /// <summary>
                /// <para>Moves to the next item in the collection.</para>
                /// </summary>
                public virtual bool MoveNext()
                {
                    return enumerator.MoveNext();
                }

                /// <summary>
                /// <para>Moves to the first item in the collection.</para>
                /// </summary>
                public virtual void Reset()
                {
                    enumerator.Reset();
                }
            }

            /// <summary>
            /// <para>Initializes a new instance of the <see cref='ACE.ACECollection'/> class that can iterate over the provided collection.</para>
            /// </summary>
            public ACECollection(ManagementObjectCollection objCollection)
            {
                // A null collection is allowed; Count, IsSynchronized, CopyTo and GetEnumerator
                // each check for it and act as if the collection were empty.
                this.objectCollection = objCollection;
            }

            /// <summary>
            /// <para>Gets the count of this iterator.</para>
            /// </summary>
            public virtual int Count
            {
                get
                {
                    // An empty (null-backed) collection reports 0 instead of throwing, so Count is
                    // safe to call before deciding whether to enumerate.
                    if ((objectCollection != null))
                    {
                        // ManagementObjectCollection.Count may have to walk the query results to
                        // count them, so reading it on a large result set can be costly.
                        return objectCollection.Count;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            /// <summary>
            /// <para>Indicates whether the ACECollection is synchronized.</para>
            /// </summary>
            public virtual bool IsSynchronized
            {
                get
                {
                    if ((objectCollection != null))
                    {
                        return objectCollection.IsSynchronized;
                    }
                    else
                    {
                        // With no backing collection this reports false.
                        return default(bool);
                    }
                }
            }

            /// <summary>
            /// <para>Gets the object that can be used to synchronize access to the collection.</para>
            /// </summary>
            public virtual object SyncRoot
            {
                get
                {
                    // The lock object is this wrapper, not the inner collection's SyncRoot, so
                    // locking here does not serialize with code that locks the
                    // ManagementObjectCollection directly.
                    return this;
                }
            }

            /// <summary>
            /// <para>Copies the elements of the collection to an array, starting at the given index.</para>
            /// </summary>
            public virtual void CopyTo(Array array, int index)
            {
                // With no backing collection nothing is copied and no argument checks run, so a
                // null array or a bad index goes unreported in that case.
                if ((objectCollection != null))
                {
                    // Copies the raw ManagementObject items, not ACE wrappers, so the target array
                    // must accept ManagementBaseObject elements; only enumeration yields ACE
                    // instances.
                    objectCollection.CopyTo(array, index);
                }
            }

            /// <summary>
            /// <para>Represents an enumerator to navigate the collection</para>
            /// </summary>
            public virtual IEnumerator GetEnumerator()
            {
                if ((objectCollection != null))
                {
                    // Each call takes a new enumerator from the inner collection, so concurrent
                    // foreach loops do not share position.
                    return new ACECollection.ACEEnumerator(objectCollection.GetEnumerator());
                }
                else
                {
                    // The enumerator is still created with no inner enumerator; its Current getter
                    // would then throw NullReferenceException.
                    return new ACECollection.ACEEnumerator(null);
                }
            }
        }

        /// <summary>
        /// <para>Represents the AceTypeValues in a WMI backed class</para>
        /// </summary>
        public enum AceTypeValues
        {
            /// <summary>
            /// The numbers match the raw uint value of the WMI AceType property: 0 allow, 1 deny, 2
            /// audit.
            /// </summary>
            Access_Allowed = 0,

            Access_Denied = 1,

            Audit = 2,

            /// <summary>
            /// Value 3 lies outside the three WMI entry types and serves as the enum's null marker.
            /// </summary>
            NULL_ENUM_VALUE = 3,
        }

        /// <summary>
        /// Doubled backslash is the C# escape; the namespace text itself holds a single backslash.
        /// </summary>
        private static string CreatedWmiNamespace = "root\\cimv2";

        /// <summary>
        /// WMI class name that instances of this wrapper are expected to belong to.
        /// </summary>
        private static string CreatedClassName = "Win32_ACE";

        /// <summary>
        /// Shared by all instances; null here means no static scope has been set.
        /// </summary>
        private static ManagementScope statMgmtScope = ((ManagementScope)(null));

        private ACE.ManagementSystemProperties PrivateSystemProperties;

        /// <summary>
        /// Holds the bound ManagementObject for this instance; an embedded instance uses
        /// embeddedObj instead.
        /// </summary>
        private ManagementObject threadMgmtObject;

        /// <summary>
        /// Controls whether property writes are saved at once or wait for an explicit CommitObject
        /// call.
        /// </summary>
        private bool AutoCommitProp;

        private ManagementBaseObject privateLateBoundObject;

        private ManagementBaseObject embeddedObj;

        /// <summary>
        /// Tells which of privateLateBoundObject or embeddedObj is the live object for this
        /// instance.
        /// </summary>
        private bool isEmbedded;

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class.</para>
        ///</summary>
        public ACE()
        {
            this.InitializeObject(null, null, null);
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementPath path, ObjectGetOptions getOptions)
        {
            this.InitializeObject(null, path, getOptions);
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementScope mgmtScope, ManagementPath path)
        {
            this.InitializeObject(mgmtScope, path, null);
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementPath path)
        {
            this.InitializeObject(null, path, null);
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
            this.InitializeObject(mgmtScope, path, getOptions);
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementObject theObject)
        {
            Initialize();
            if (CheckIfProperClass(theObject) == true)
            {
                threadMgmtObject = theObject;
                PrivateSystemProperties = new ManagementSystemProperties(threadMgmtObject);
                privateLateBoundObject = threadMgmtObject;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementBaseObject theObject)
        {
            Initialize();
            if (CheckIfProperClass(theObject) == true)
            {
                embeddedObj = theObject;
                PrivateSystemProperties = new ManagementSystemProperties(theObject);
                privateLateBoundObject = embeddedObj;
                isEmbedded = true;
            }
            else
            {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        ///<summary>
        ///<para>Gets the name of the namespace in which the instance of WMI class is created.</para>
        ///</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace
        {
            get
            {
                return CreatedWmiNamespace;
            }
        }

        ///<summary>
        ///<para>Get the the WMI class name for instance.</para>
        ///</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName
        {
            get
            {
                string strRet = CreatedClassName;
                if (privateLateBoundObject != null && privateLateBoundObject.ClassPath != null)
                {
                    strRet = (string)privateLateBoundObject["__CLASS"];
                    if (string.IsNullOrEmpty(strRet))
                        strRet = CreatedClassName;
                }
                return strRet;
            }
        }

        ///<summary>
        ///<para>Gets properties of ManagementSystemProperties type that has all the system properties for the instance.</para>
        ///</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ACE.ManagementSystemProperties SystemProperties
        {
            get
            {
                return PrivateSystemProperties;
            }
        }

        ///<summary>
        ///<para>Gets the underlying lateBound WMI object.</para> 
        ///</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Management.ManagementBaseObject LateBoundObject
        {
            get
            {
                return privateLateBoundObject;
            }
        }

        ///<summary>
        ///<para>Gets or sets the scope in which the ManagementObject is to function (ie: &quot;Which Machine?&quot;, &quot;which namespace?&quot;).</para>
        ///</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementScope Scope
        {
            get
            {
                if (isEmbedded == false)
                    return threadMgmtObject.Scope;
                return null;
            }
            set
            {
                if (isEmbedded == false)
                    threadMgmtObject.Scope = value;
            }
        }

        ///<summary>
        ///<para>Gets or sets a value indicating whether the 
        ///  object is automatically saved after you call the InvokeMethod method.</para>
        ///</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCommit
        {
            get
            {
                return AutoCommitProp;
            }
            set
            {
                AutoCommitProp = value;
            }
        }

        ///<summary>
        ///<para>Gets or sets the WMI object path of this object.</para>
        ///</summary>
        [Browsable(true)]
        public ManagementPath Path
        {
            get
            {
                if (isEmbedded == false)
                    return threadMgmtObject.Path;
                return null;
            }
            set
            {
                if (isEmbedded == false)
                {
                    if (CheckIfProperClass(null, value, null) != true)
                        throw new System.ArgumentException("Class name does not match.");
                    threadMgmtObject.Path = value;
                }
            }
        }

        ///<summary>
        ///<para>Gets or sets the scope (namespace path) to use when searching with 
        /// the object type.</para>
        ///</summary>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static ManagementScope StaticScope
        {
            get
            {
                return statMgmtScope;
            }
            set
            {
                statMgmtScope = value;
            }
        }

        /// <summary>
        /// <para>Gets a value indicating whether the AccessMask property is null.</para>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsAccessMaskNull
        {
            get
            {
                return privateLateBoundObject["AccessMask"] == null;
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.AccessMask'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> Bit flags representing rights granted/denied to the trustee</para>
        /// <para>Type: System.UInt32</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Bit flags representing rights granted/denied to the trustee")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public uint AccessMask
        {
            get
            {
                if (privateLateBoundObject["AccessMask"] == null)
                    return System.Convert.ToUInt32(0);
                return (uint)privateLateBoundObject["AccessMask"];
            }
            set
            {
                privateLateBoundObject["AccessMask"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets a value indicating whether the AceFlags property is null.</para>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsAceFlagsNull
        {
            get
            {
                return privateLateBoundObject["AceFlags"] == null;
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.AceFlags'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> Bit flags specifying inheritance of the ACE</para>
        /// <para>Type: System.UInt32</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Bit flags specifying inheritance of the ACE")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public uint AceFlags
        {
            get
            {
                if (privateLateBoundObject["AceFlags"] == null)
                    return System.Convert.ToUInt32(0);
                return (uint)privateLateBoundObject["AceFlags"];
            }
            set
            {
                privateLateBoundObject["AceFlags"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets a value indicating whether the AceType property is null.</para>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAceTypeNull
        {
            get
            {
                return privateLateBoundObject["AceType"] == null;
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.AceType'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> The type of ACE entry this is</para>
        /// <para>Type: System.UInt32</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The type of ACE entry this is")]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public ACE.AceTypeValues AceType
        {
            get
            {
                if (privateLateBoundObject["AceType"] == null)
                    return (ACE.AceTypeValues)System.Enum.ToObject(typeof(ACE.AceTypeValues), 3);
                return (ACE.AceTypeValues)System.Convert.ToInt32(privateLateBoundObject["AceType"]);
            }
            set
            {
                if (ACE.AceTypeValues.NULL_ENUM_VALUE == value)
                    privateLateBoundObject["AceType"] = null;
                else
                    privateLateBoundObject["AceType"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.GuidInheritedObjectType'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> The guid associated with the parent of the object these rights apply to</para>
        /// <para>Type: System.String</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The guid associated with the parent of the object these rights apply to")]
        public string GuidInheritedObjectType
        {
            get
            {
                return (string)privateLateBoundObject["GuidInheritedObjectType"];
            }
            set
            {
                privateLateBoundObject["GuidInheritedObjectType"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.GuidObjectType'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> The guid associated with the type of object these rights apply to</para>
        /// <para>Type: System.String</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The guid associated with the type of object these rights apply to")]
        public string GuidObjectType
        {
            get
            {
                return (string)privateLateBoundObject["GuidObjectType"];
            }
            set
            {
                privateLateBoundObject["GuidObjectType"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets a value indicating whether the TIME_CREATED property is null.</para>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsTIME_CREATEDNull
        {
            get
            {
                return privateLateBoundObject["TIME_CREATED"] == null;
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.TIME_CREATED'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para>Type: System.UInt64</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong TIME_CREATED
        {
            get
            {
                if (privateLateBoundObject["TIME_CREATED"] == null)
                    return System.Convert.ToUInt64(0);
                return (ulong)privateLateBoundObject["TIME_CREATED"];
            }
            set
            {
                privateLateBoundObject["TIME_CREATED"] = value;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        /// <summary>
        /// <para>Gets or sets the <see cref='ACE.Trustee'/> property value.</para>
        /// </summary>
        /// <value>
        /// <para> The trustee of this ACE entry</para>
        /// <para>Type: Trustee</para>
        /// </value>
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The trustee of this ACE entry")]
        public Trustee Trustee
        {
            get
            {
                if (privateLateBoundObject["Trustee"] == null)
                    return null;
                return new Trustee((System.Management.ManagementBaseObject)privateLateBoundObject["Trustee"]);
            }
            set
            {
                privateLateBoundObject["Trustee"] = value?.LateBoundObject;
                if (isEmbedded == false && AutoCommitProp == true)
                    threadMgmtObject.Put();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions optionsParam)
        {
            if (path != null && string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                return true;
            return CheckIfProperClass(new System.Management.ManagementObject(mgmtScope, path, optionsParam));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
            if (theObj != null && string.Compare((string)theObj["__CLASS"], this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                return true;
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

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAccessMask()
        {
            return this.IsAccessMaskNull == false;
        }

        // Helper function to set AccessMask to NULL
        private void ResetAccessMask()
        {
            privateLateBoundObject["AccessMask"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAceFlags()
        {
            return this.IsAceFlagsNull == false;
        }

        // Helper function to set AceFlags to NULL
        private void ResetAceFlags()
        {
            privateLateBoundObject["AceFlags"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAceType()
        {
            return this.IsAceTypeNull == false;
        }

        // Helper function to set AceType to NULL
        private void ResetAceType()
        {
            privateLateBoundObject["AceType"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to set GuidInheritedObjectType to NULL
        private void ResetGuidInheritedObjectType()
        {
            privateLateBoundObject["GuidInheritedObjectType"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to set GuidObjectType to NULL
        private void ResetGuidObjectType()
        {
            privateLateBoundObject["GuidObjectType"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeTIME_CREATED()
        {
            return this.IsTIME_CREATEDNull == false;
        }

        // Helper function to set TIME_CREATED to NULL
        private void ResetTIME_CREATED()
        {
            privateLateBoundObject["TIME_CREATED"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        // Helper function to set Trustee to NULL
        private void ResetTrustee()
        {
            privateLateBoundObject["Trustee"] = null;
            if (isEmbedded == false && AutoCommitProp == true)
                threadMgmtObject.Put();
        }

        ///<summary>
        /// <para>Commits / saves WMI object into managed WMI's repository.</para>
        ///</summary>
        [Browsable(true)]
        public void CommitObject()
        {
            if (isEmbedded == false)
                threadMgmtObject.Put();
        }

        ///<summary>
        /// <para>Commits / saves WMI object into the WMI server.</para>
        /// <para>This version of CommitObject accepts desired PutOptions.</para>
        ///</summary>
        [Browsable(true)]
        public void CommitObject(System.Management.PutOptions putOptions)
        {
            if (isEmbedded == false)
                threadMgmtObject.Put(putOptions);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            AutoCommitProp = true;
            isEmbedded = false;
        }

        private static string ConstructPath()
        {
            return CreatedWmiNamespace + ":" + CreatedClassName;
        }

        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            Initialize();
            if (path != null && CheckIfProperClass(mgmtScope, path, getOptions) != true)
                throw new System.ArgumentException("Class name does not match.");
            threadMgmtObject = new System.Management.ManagementObject(mgmtScope, path, getOptions);
            PrivateSystemProperties = new ManagementSystemProperties(threadMgmtObject);
            privateLateBoundObject = threadMgmtObject;
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances()
        {
            return GetInstances(null, null, null);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
            if (mgmtScope == null)
            {
                if (statMgmtScope == null)
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else
                {
                    mgmtScope = statMgmtScope;
                }
            }
            System.Management.ManagementPath pathObj = new System.Management.ManagementPath();
            pathObj.ClassName = CreatedClassName;
            pathObj.NamespacePath = CreatedWmiNamespace;
            System.Management.ManagementClass clsObject = new System.Management.ManagementClass(mgmtScope, pathObj, null);
            if (enumOptions == null)
            {
                enumOptions = new System.Management.EnumerationOptions();
                enumOptions.EnsureLocatable = true;
            }
            return new ACECollection(clsObject.GetInstances(enumOptions));
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
            return GetInstances(mgmtScope, condition, null);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
            return GetInstances(mgmtScope, null, selectedProperties);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            if (mgmtScope == null)
            {
                if (statMgmtScope == null)
                {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else
                {
                    mgmtScope = statMgmtScope;
                }
            }
            System.Management.ManagementObjectSearcher objectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new System.Management.SelectQuery(CreatedClassName, condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            enumOptions.EnsureLocatable = true;
            objectSearcher.Options = enumOptions;
            return new ACECollection(objectSearcher.Get());
        }

        ///<summary>
        /// <para>Creates a new instance of the <see cref='ACE'/> class representing a WMI object.</para>
        ///</summary>
        [Browsable(true)]
        public static ACE CreateInstance()
        {
            System.Management.ManagementScope mgmtScope = null;
            if (statMgmtScope == null)
            {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
            }
            else
            {
                mgmtScope = statMgmtScope;
            }
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(CreatedClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            return new ACE(tmpMgmtClass.CreateInstance());
        }

        ///<summary>
        /// <para>Deletes object from WMI repository.</para>
        ///</summary>
        [Browsable(true)]
        public void Delete()
        {
            threadMgmtObject.Delete();
        }
    }
}
