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

        private ManagementSystemProperties _SystemProperties;

        /// <summary>
        /// The bound management object for this wrapper. SystemProperties is built from it in
        /// Initialize.
        /// </summary>
        private System.Management.ManagementObject PrivateLateBoundObject;

        /// <summary>
        /// Backing field for AutoCommit. Initialize sets it to true.
        /// </summary>
        private bool AutoCommitProp;

        /// <summary>
        /// Held separately from PrivateLateBoundObject, alongside isEmbedded, so a wrapper can
        /// stand for an object without its own instance path.
        /// </summary>
        private System.Management.ManagementBaseObject embeddedObj;

        /// <summary>
        /// The object that property reads and writes go through, whether that is the bound instance
        /// or the embedded one.
        /// </summary>
        private System.Management.ManagementBaseObject curObj;

        private bool isEmbedded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper()
        {
        }

        // note that the default path is just the namespace and does not include any default key properties
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
                base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path) : 
                base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementPath path) : 
                base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions) : 
                base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementObject theObject) : 
                base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SecurityDescriptorHelper(System.Management.ManagementBaseObject theObject) : 
                base()
        {
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default(string);
			}
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always the fixed class name from CreatedClassName, whichever instance or path
                // this object was built from.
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
				return default(ManagementSystemProperties);
			}
        }

        // Property returns the underlying lateBound object
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Management.ManagementBaseObject LateBoundObject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default(System.Management.ManagementBaseObject);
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
				return default(System.Management.ManagementScope);
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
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
				return default(bool);
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [Browsable(true)]
        public System.Management.ManagementPath Path
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
				return default(System.Management.ManagementPath);
			}
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static System.Management.ManagementScope StaticScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null until InitializeObject or a caller has assigned a scope.
                return _StaticScope;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // This is a static field, so assigning it changes the scope for every
                // SecurityDescriptorHelper in the process, not just one instance.
                _StaticScope = value;
            }
        }

        /// <summary>
        /// Checks that the object at the given path is of class CreatedClassName before this
        /// wrapper binds to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions OptionsParam)
        {
			return default(bool);
        }

        /// <summary>
        /// Checks the same condition for an object that has already been retrieved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
			return default(bool);
        }

        // Commits object changes to WMI
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void CommitObject()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void CommitObject(System.Management.PutOptions putOptions)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // AutoCommitProp starts as true here, so changes are committed immediately unless a
            // caller turns AutoCommit off afterwards.
            AutoCommitProp = true;
            // The wrapper captures PrivateLateBoundObject as it is at this moment. If that field
            // is reassigned later, SystemProperties keeps reporting on the earlier object unless
            // Initialize runs again.
            _SystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetNamespace()
        {
			return default(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            // Check that our static variable for location is set, otherwise assign it
            if ((_StaticScope == null))
            {
                // Created lazily on first use and then shared by every instance, because the field
                // is static. The namespace path is set right after creation, so the scope never
                // points at the default namespace once this block has run.
                _StaticScope = new ManagementScope();
                // GetNamespace supplies the namespace path, and the CreatedWmiNamespace field
                // holds root\cimv2 as the default.
                _StaticScope.Path.NamespacePath = GetNamespace();
            }
        }

        // Different overloads of GetInstances() help in enumerating instances of the WMI class.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances()
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string condition)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string[] selectedProperties)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(string condition, string[] selectedProperties)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SecurityDescriptorHelperCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
			return default(SecurityDescriptorHelperCollection);
        }

        /// <summary>
        /// Creates a new instance of the class in the shared StaticScope.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public static SecurityDescriptorHelper CreateInstance()
        {
			return default(SecurityDescriptorHelper);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Browsable(true)]
        public void Delete()
        {
        }

        /// <summary>
        /// A typed view over a ManagementObjectCollection, so callers can enumerate results as
        /// SecurityDescriptorHelper items rather than raw management objects.
        /// </summary>
        public class SecurityDescriptorHelperCollection : object, ICollection, IEnumerable
        {            
			/// <summary>
			/// The wrapped query result. Count, CopyTo and enumeration are all meant to read
			/// through this collection.
			/// </summary>
			private ManagementObjectCollection objCollection;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public SecurityDescriptorHelperCollection(ManagementObjectCollection objCollection)
            {
            }

            public virtual int Count
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(int);
				}
            }

            public virtual bool IsSynchronized
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(bool);
				}
            }

            public virtual object SyncRoot
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(object);
				}
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual void CopyTo(System.Array array, int index)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
				return default(System.Collections.IEnumerator);
			}

            /// <summary>
            /// Walks the wrapped ManagementObjectEnumerator and hands out typed items. Current is
            /// only meaningful after MoveNext has returned true.
            /// </summary>
            public class SecurityDescriptorHelperEnumerator : object, System.Collections.IEnumerator
            {                
				/// <summary>
				/// The underlying enumerator this one advances in step with.
				/// </summary>
				private ManagementObjectCollection.ManagementObjectEnumerator enumerator;

                [MethodImpl(MethodImplOptions.NoInlining)]
                public SecurityDescriptorHelperEnumerator(ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                }

                public virtual object Current
                {
                    [MethodImpl(MethodImplOptions.NoInlining)]
                    get
                    {
						return default(object);
					}
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual bool MoveNext()
                {
					return default(bool);
				}

                [MethodImpl(MethodImplOptions.NoInlining)]
                public virtual void Reset()
                {
                }
            }
        }

        // TypeConverter to handle null values for ValueType properties
        public class WMIValueTypeConverter : TypeConverter
        {            
			/// <summary>
			/// The converter for baseType, which this class delegates to for values that are not
			/// null.
			/// </summary>
			private TypeConverter baseConverter;

            private Type baseType;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public WMIValueTypeConverter(Type inBaseType)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
				return default(object);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
				return default(object);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
				return default(PropertyDescriptorCollection);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
				return default(StandardValuesCollection);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
				return default(bool);
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
				return default(object);
			}
        }

        // Embedded class to represent WMI system Properties.
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {            
			/// <summary>
			/// The object whose system properties are read. It is fixed when the constructor runs.
			/// </summary>
			private System.Management.ManagementBaseObject PrivateLateBoundObject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ManagementSystemProperties(System.Management.ManagementBaseObject ManagedObject)
            {
            }

            [Browsable(true)]
            public int GENUS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(int);
				}
            }

            [Browsable(true)]
            public string CLASS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            [Browsable(true)]
            public string SUPERCLASS
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            [Browsable(true)]
            public string DYNASTY
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            [Browsable(true)]
            public string RELPATH
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            /// <summary>
            /// Counts the non-system properties of the object.
            /// </summary>
            [Browsable(true)]
            public int PROPERTY_COUNT
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(int);
				}
            }

            /// <summary>
            /// Lists the class ancestry, from the immediate superclass up to the root class.
            /// </summary>
            [Browsable(true)]
            public string[] DERIVATION
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string[]);
				}
            }

            [Browsable(true)]
            public string SERVER
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            [Browsable(true)]
            public string NAMESPACE
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }

            [Browsable(true)]
            public string PATH
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
					return default(string);
				}
            }
        }

        /// <summary>
        /// Converts a binary security descriptor into its SDDL text form. The uint result is a
        /// status code. C# requires SDDL to be assigned on every return path, so callers always
        /// receive a value, which may be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint BinarySDToSDDL(byte[] BinarySD, out string SDDL)
        {
			SDDL = default(string);
			return default(uint);
		}

        /// <summary>
        /// Converts binary form into a structured descriptor object. Descriptor is always assigned
        /// before the method returns, as any out parameter must be.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint BinarySDToWin32SD(byte[] BinarySD, out System.Management.ManagementBaseObject Descriptor)
        {
			Descriptor = default(System.Management.ManagementBaseObject);
			return default(uint);
		}

        /// <summary>
        /// Converts SDDL text into binary form. Check the returned status before using BinarySD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint SDDLToBinarySD(string SDDL, out byte[] BinarySD)
        {
			BinarySD = default(byte[]);
			return default(uint);
		}

        /// <summary>
        /// Converts SDDL text into a structured descriptor object. Check the returned status before
        /// using Descriptor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint SDDLToWin32SD(string SDDL, out System.Management.ManagementBaseObject Descriptor)
        {
			Descriptor = default(System.Management.ManagementBaseObject);
			return default(uint);
		}

        /// <summary>
        /// Converts a structured descriptor object into binary form. Check the returned status
        /// before using BinarySD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Win32SDToBinarySD(System.Management.ManagementBaseObject Descriptor, out byte[] BinarySD)
        {
			BinarySD = default(byte[]);
			return default(uint);
		}

        /// <summary>
        /// Converts a structured descriptor object into SDDL text. Check the returned status before
        /// using SDDL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static uint Win32SDToSDDL(System.Management.ManagementBaseObject Descriptor, out string SDDL)
        {
			SDDL = default(string);
			return default(uint);
		}
    }
}
