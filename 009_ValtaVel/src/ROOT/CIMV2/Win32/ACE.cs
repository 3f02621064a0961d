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
            }

            // Determines whether the type converter can convert an object of the specified CIM type to the type of this converter.
            /// <summary>
            /// <para>Overloaded. Determines if this converter can convert an object.</para>
            /// </summary>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return default(bool);
            }

            // Determines whether the type converter can convert this type to the value type of this converter.
            /// <summary>
            /// <para>Overloaded. Determines if an object can be converted.</para>
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return default(bool);
            }

            // Converts the specified value to a WMI type 
            /// <summary>
            /// <para>Converts a supplied value into the CIM value type
            ///  represented by this converter</para>
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return default(object);
            }

            // Creates a new instance of the type that this ValueType represents
            /// <summary>
            /// <para>Creates a new instance of the Value Type represented
            ///  by this converter</para>
            /// </summary>
            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return default(object);
            }

            // Determines whether changing a value on this object should require a call to CreateInstance to create a new value.
            /// <summary>
            /// <para>Determines whether a new instance of the CIM value type
            ///  represented by this converter is created when any
            ///  property value provided to CreateInstance is modified</para>
            /// </summary>
            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return default(bool);
            }

            // Gets a collection of properties for the type of this converter.
            /// <summary>
            /// <para>Overloaded. Retrieves the properties of this object.</para>
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return default(PropertyDescriptorCollection);
            }

            // Determines whether this object supports properties.
            /// <summary>
            /// <para>Determines whether the WMI value type contains sub-properties. For example, a CIM_DateTime
            /// contains the sub-properties "Year", "Month", "Day", "Hour", "Minute", etc.</para>
            /// </summary>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return default(bool);
            }

            // Gets a collection of standard values for the type this converter is designated for.
            /// <summary>
            /// <para>Gets a collection of standard or common values supported by the CIM value type
            ///  represented by this converter</para>
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return default(StandardValuesCollection);
            }

            // Determines whether the collection of standard values returned from GetStandardValues is an exclusive list.
            /// <summary>
            /// <para>Determines whether the set of common or standard values returned by GetStandardValues is an
            /// exclusive list of possible values, using the TypeConverter.IsValid method. If the list
            /// is exclusive, IsValid returns false for any object that is not on the list.</para>
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return default(bool);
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
                return default(bool);
            }

            // Converts the given value to a string 
            /// <summary>
            /// <para>Converts the CIM value type represented by this converter to the specified destination Type</para>
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                return default(object);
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
                    return default(bool);
                }

                /// <summary>
                /// <para>Moves to the first item in the collection.</para>
                /// </summary>
                public virtual void Reset()
                {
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
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementPath path, ObjectGetOptions getOptions)
        {
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementScope mgmtScope, ManagementPath path)
        {
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementPath path)
        {
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementScope mgmtScope, ManagementPath path, ObjectGetOptions getOptions)
        {
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementObject theObject)
        {
        }

        ///<summary>
        /// <para>Initializes a new instance of the <see cref='ACE'/> class that is bound to a WMI object.</para>
        ///</summary>
        public ACE(ManagementBaseObject theObject)
        {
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
                return default(string);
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
                return default(string);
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
                return default(ACE.ManagementSystemProperties);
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
                return default(System.Management.ManagementBaseObject);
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
                return default(ManagementScope);
            }
            set
            {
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
                return default(bool);
            }
            set
            {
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
                return default(ManagementPath);
            }
            set
            {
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
                return default(ManagementScope);
            }
            set
            {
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
                return default(bool);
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
                return default(uint);
            }
            set
            {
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
                return default(bool);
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
                return default(uint);
            }
            set
            {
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
                return default(bool);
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
                return ((ACE.AceTypeValues)(System.Enum.ToObject(typeof(ACE.AceTypeValues), 0)));
            }
            set
            {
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
                return default(string);
            }
            set
            {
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
                return default(string);
            }
            set
            {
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
                return default(bool);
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
                return default(ulong);
            }
            set
            {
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
                return default(Trustee);
            }
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions optionsParam)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
            return true;
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAccessMask()
        {
            return default(bool);
        }

        // Helper function to set AccessMask to NULL
        private void ResetAccessMask()
        {
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAceFlags()
        {
            return default(bool);
        }

        // Helper function to set AceFlags to NULL
        private void ResetAceFlags()
        {
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeAceType()
        {
            return default(bool);
        }

        // Helper function to set AceType to NULL
        private void ResetAceType()
        {
        }

        // Helper function to set GuidInheritedObjectType to NULL
        private void ResetGuidInheritedObjectType()
        {
        }

        // Helper function to set GuidObjectType to NULL
        private void ResetGuidObjectType()
        {
        }

        // Helper function to determine if a property is NULL
        private bool ShouldSerializeTIME_CREATED()
        {
            return default(bool);
        }

        // Helper function to set TIME_CREATED to NULL
        private void ResetTIME_CREATED()
        {
        }

        // Helper function to set Trustee to NULL
        private void ResetTrustee()
        {
        }

        ///<summary>
        /// <para>Commits / saves WMI object into managed WMI's repository.</para>
        ///</summary>
        [Browsable(true)]
        public void CommitObject()
        {
        }

        ///<summary>
        /// <para>Commits / saves WMI object into the WMI server.</para>
        /// <para>This version of CommitObject accepts desired PutOptions.</para>
        ///</summary>
        [Browsable(true)]
        public void CommitObject(System.Management.PutOptions putOptions)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
        }

        private static string ConstructPath()
        {
            return default(string);
        }

        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances()
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string condition)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string[] selectedProperties)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(string condition, string[] selectedProperties)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Returns all the WMI objects of this type.</para>
        ///</summary>
        public static ACE.ACECollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            return default(ACE.ACECollection);
        }

        ///<summary>
        /// <para>Creates a new instance of the <see cref='ACE'/> class representing a WMI object.</para>
        ///</summary>
        [Browsable(true)]
        public static ACE CreateInstance()
        {
            return default(ACE);
        }

        ///<summary>
        /// <para>Deletes object from WMI repository.</para>
        ///</summary>
        [Browsable(true)]
        public void Delete()
        {
        }
    }
}
