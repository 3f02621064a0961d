/*
 * Exposes instances of the WMI class Win32_SecurityDescriptor in the root\cimv2 namespace as a
 * typed component, reading and writing each property through the late-bound object held in curObj.
 * A wrapper is bound either to a live ManagementObject, whose changes are written back with Put,
 * or to an embedded ManagementBaseObject that has no path or scope and is never committed.
 * Property setters and Reset methods write into curObj and call Put at once only when AutoCommit
 * is true and the wrapper is not embedded; otherwise CommitObject sends the changes. The static
 * GetInstances and CreateInstance methods choose a scope from their argument, the shared
 * StaticScope, or a new root\cimv2 scope. The nested collection and enumerator wrap each returned
 * ManagementObject as a SecurityDescriptor when it is read, while the nested converter and
 * system-properties view support property-grid display.
 */
namespace ROOT.CIMV2.Win32
{
    using System;
    using System.ComponentModel;
    using System.Management;
    using System.Collections;
    using System.Reflection;
    
    /// <summary>
    /// Derives from Component so it can sit on a designer surface. Every typed property indexes
    /// curObj, so one of the constructors must have set curObj before any property is read or
    /// written.
    /// </summary>
    public class SecurityDescriptor : System.ComponentModel.Component
    {
        
        // Private property to hold the WMI namespace in which the class resides.
        private static string CreatedWmiNamespace = "root\\cimv2";
        
        // Private property to hold the name of WMI class which created this class.
        private static string CreatedClassName = "WIN32_SecurityDescriptor";
        
        // Private member variable to hold the ManagementScope which is used by the various methods.
        private static System.Management.ManagementScope statMgmtScope = null;
        
        /// <summary>
        /// View over the double-underscore system properties of the wrapped object. Each
        /// constructor rebuilds it after choosing the object, so it reads the same object as
        /// curObj.
        /// </summary>
        private ManagementSystemProperties PrivateSystemProperties;
        
        // Underlying lateBound WMI object.
        private System.Management.ManagementObject PrivateLateBoundObject;
        
        // Member variable to store the 'automatic commit' behavior for the class.
        private bool AutoCommitProp;
        
        // Private variable to hold the embedded property representing the instance.
        private System.Management.ManagementBaseObject embeddedObj;
        
        // The current WMI object used
        private System.Management.ManagementBaseObject curObj;
        
        // Flag to indicate if the instance is an embedded object.
        private bool isEmbedded;
        
        // Static constructor to initialize WMI namespace and class name.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static SecurityDescriptor()
        {
            CreatedWmiNamespace = "root\\cimv2";
            CreatedClassName = "WIN32_SecurityDescriptor";
            // With the shared scope null, GetInstances and CreateInstance build a fresh root\cimv2
            // scope on each call until StaticScope is assigned.
            statMgmtScope = null;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor()
        {
            // Binds to a path naming only the class. It passes the class check because names are
            // compared ignoring case: ConstructPath yields class name WIN32_SecurityDescriptor,
            // which compares equal to Win32_SecurityDescriptor.
            this.InitializeObject(null, new System.Management.ManagementPath(ConstructPath()), null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            // A null scope or null options are passed on unchanged to the ManagementObject
            // constructor inside InitializeObject; only the path is checked.
            this.InitializeObject(null, path, getOptions);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path)
        {
            this.InitializeObject(mgmtScope, path, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementPath path)
        {
            this.InitializeObject(null, path, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions getOptions)
        {
            this.InitializeObject(mgmtScope, path, getOptions);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementObject theObject)
        {
            // Initialize must run before the object is assigned, because it sets curObj from
            // PrivateLateBoundObject and would otherwise overwrite the value chosen below. It also
            // sets AutoCommit to true.
            Initialize();
            // Accepts the object when its __CLASS or any entry of its __DERIVATION matches, so
            // instances of derived classes are also wrapped.
            if ((CheckIfProperClass(theObject) == true)) {
                PrivateLateBoundObject = theObject;
                PrivateSystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
                curObj = PrivateLateBoundObject;
            }
            else {
                // A null object also ends here, because CheckIfProperClass returns false for null.
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SecurityDescriptor(System.Management.ManagementBaseObject theObject)
        {
            Initialize();
            if ((CheckIfProperClass(theObject) == true)) {
                // PrivateLateBoundObject is left unassigned for an embedded object. Scope, Path,
                // the setters, the Reset methods and CommitObject all test isEmbedded before they
                // use it.
                embeddedObj = theObject;
                PrivateSystemProperties = new ManagementSystemProperties(theObject);
                curObj = embeddedObj;
                // Marking the wrapper embedded turns off every Put, so changes stay inside the
                // object that contains this one.
                isEmbedded = true;
            }
            else {
                throw new System.ArgumentException("Class name does not match.");
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OriginatingNamespace
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Fixed text that does not depend on the wrapped object or on the scope it was
                // loaded from.
                return "ROOT\\CIMV2";
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ManagementClassName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Both CheckIfProperClass overloads compare against this name, ignoring case, to
                // decide whether a path or an object may be wrapped.
                return "Win32_SecurityDescriptor";
            }
        }

        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementSystemProperties SystemProperties
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Built from the same object as curObj, so it reports the system properties of
                // whichever object is wrapped.
                return PrivateSystemProperties;
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ManagementBaseObject LateBoundObject
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Returns the embedded object or the live ManagementObject, whichever this wrapper
                // was built over; changes made through it are committed only by Put.
                return curObj;
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Management.ManagementScope Scope
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // An embedded object has no scope of its own, so null is returned for it.
                if ((isEmbedded == false)) {
                    return PrivateLateBoundObject.Scope;
                }
                else {
                    return null;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Assigning a scope to an embedded wrapper is silently ignored.
                if ((isEmbedded == false)) {
                    PrivateLateBoundObject.Scope = value;
                }
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AutoCommit
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Read by every setter and Reset method. Turning it back on does not write changes
                // already made; call CommitObject for those.
                return AutoCommitProp;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                AutoCommitProp = value;
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        public System.Management.ManagementPath Path
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((isEmbedded == false)) {
                    // For a live object this is the path given to the constructor, or the path of
                    // the instance returned by a query.
                    return PrivateLateBoundObject.Path;
                }
                else {
                    return null;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                if ((isEmbedded == false)) {
                    // A path naming another class is ignored without an exception, unlike the
                    // constructors, which throw ArgumentException.
                    if ((CheckIfProperClass(null, value, null) == true)) {
                        PrivateLateBoundObject.Path = value;
                    }
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static System.Management.ManagementScope StaticScope
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Shared by every wrapper but used only by the static GetInstances and
                // CreateInstance methods; the constructors pass on the scope they are given.
                return statMgmtScope;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                statMgmtScope = value;
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsControlFlagsNull
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Lets callers tell a missing value from a real zero, since the ControlFlags
                // getter returns 0 in both cases.
                if ((curObj["ControlFlags"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.TypeConverter(typeof(WMIValueTypeConverter))]
        [System.ComponentModel.Description("Bit flags that provide information about the descriptor\'s contents and format")]
        public uint ControlFlags
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((curObj["ControlFlags"] == null)) {
                    // A missing value is reported as 0, so a value of 0 alone does not show
                    // whether the property is set.
                    return Convert.ToUInt32(0);
                }
                else {
                    // The cast unboxes, so the stored value must be a boxed uint, as a WMI uint32
                    // property is delivered.
                    return ((uint)(curObj["ControlFlags"]));
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The value is always written into curObj; the check below only decides whether it
                // is also sent to WMI now.
                curObj["ControlFlags"] = value;
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    // Put writes the whole live object, so any other pending changes on it are
                    // sent as well.
                    PrivateLateBoundObject.Put();
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Description("An array of Win32_ACE entries that specify access to the object")]
        public ACE[] DACL
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // A missing DACL gives null, not an empty array.
                if ((curObj["DACL"] == null)) {
                    return null;
                }
                // A new array is built on every read; replacing its elements does not change
                // curObj until the array is assigned back through the setter.
                ACE[] arrManagedDacl = new ACE[((System.Array)(curObj["DACL"])).Length];
                for (int ArrayIndex = 0; (ArrayIndex < ((System.Array)(curObj["DACL"])).Length); ArrayIndex = (ArrayIndex + 1)) {
                    // Each element must be a ManagementBaseObject; it is wrapped through the ACE
                    // constructor that takes one.
                    arrManagedDacl[ArrayIndex] = new ACE(((System.Management.ManagementBaseObject)(((System.Array)(curObj["DACL"])).GetValue(ArrayIndex))));
                }
                return arrManagedDacl;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                System.Management.ManagementBaseObject[] arrDACL = null;
                int arrIndex = 0;
                if ((value == null)) {
                    // Assigning null removes the DACL from the object instead of storing an empty
                    // list.
                    curObj["DACL"] = null;
                }
                else {
                    arrDACL = new System.Management.ManagementBaseObject[value.Length];
                    for (arrIndex = 0; (arrIndex < value.Length); arrIndex = (arrIndex + 1)) {
                        // Null entries keep their index, so the stored array has the same length
                        // as the input: three entries with a null in the middle become object,
                        // null, object.
                        if ((value[arrIndex] != null)) {
                            // Stores the underlying WMI object of each ACE, not the wrapper.
                            arrDACL[arrIndex] = value[arrIndex].LateBoundObject;
                        }
                        else {
                            arrDACL[arrIndex] = null;
                        }
                    }
                    curObj["DACL"] = arrDACL;
                }
                // Runs after both branches, so clearing the DACL is committed in the same way as
                // replacing it.
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    PrivateLateBoundObject.Put();
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Description("The trustee representing the group of the object")]
        public System.Management.ManagementBaseObject Group
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((curObj["Group"] == null)) {
                    return null;
                }
                else {
                    // The as operator yields null if the stored value is not a
                    // ManagementBaseObject.
                    return curObj["Group"] as System.Management.ManagementBaseObject;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The trustee object is assigned directly; null clears the property.
                curObj["Group"] = value;
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    PrivateLateBoundObject.Put();
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Description("The trustee representing the owner of the object")]
        public System.Management.ManagementBaseObject Owner
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((curObj["Owner"] == null)) {
                    return null;
                }
                else {
                    // Like Group, the trustee comes back as a raw ManagementBaseObject with no
                    // typed wrapper.
                    return curObj["Owner"] as System.Management.ManagementBaseObject;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The owner trustee is assigned directly; null clears the property.
                curObj["Owner"] = value;
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    PrivateLateBoundObject.Put();
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Description("An array of Win32_ACE entries that specify which users/groups auditing information is gather" +
            "ed for")]
        public System.Management.ManagementBaseObject[] SACL
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Unlike DACL, the SACL entries are returned as raw objects without ACE wrappers.
                // A missing SACL gives null, since casting null to an array succeeds.
                return ((System.Management.ManagementBaseObject[])(curObj["SACL"]));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // The array is assigned unchanged; null clears the SACL.
                curObj["SACL"] = value;
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    PrivateLateBoundObject.Put();
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTIME_CREATEDNull
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Lets callers tell a missing timestamp from 0, since the TIME_CREATED getter maps
                // both to 0.
                if ((curObj["TIME_CREATED"] == null)) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.TypeConverter(typeof(WMIValueTypeConverter))]
        public ulong TIME_CREATED
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if ((curObj["TIME_CREATED"] == null)) {
                    // A missing value is reported as 0.
                    return Convert.ToUInt64(0);
                }
                else {
                    // The cast unboxes, so the stored value must be a boxed ulong.
                    return ((ulong)(curObj["TIME_CREATED"]));
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // Written to curObj first; committed only when AutoCommit is on and the object is
                // live.
                curObj["TIME_CREATED"] = value;
                if (((isEmbedded == false) 
                            && (AutoCommitProp == true))) {
                    PrivateLateBoundObject.Put();
                }
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions OptionsParam)
        {
            // Only the class name part of the path counts; scope and options are ignored. A null
            // path is rejected, and the name test ignores case under the invariant culture.
            if (((path != null) 
                        && (string.Compare(path.ClassName, this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0))) {
                return true;
            }
            else {
                return false;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckIfProperClass(System.Management.ManagementBaseObject theObj)
        {
            // A null object is rejected before any of its properties are read.
            if ((theObj == null)) {
                return false;
            }
            // The direct class is checked first; a match here skips the walk over the ancestors.
            if ((string.Compare(((string)(theObj["__CLASS"])), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                return true;
            }
            // __DERIVATION lists the ancestor classes of the object. An object whose own class
            // differs but whose derivation contains Win32_SecurityDescriptor still passes.
            System.Array parentClasses = ((System.Array)(theObj["__DERIVATION"]));
            // An object with no derivation list can match only through __CLASS.
            if ((parentClasses != null)) {
                for (int count = 0; (count < parentClasses.Length); count = (count + 1)) {
                    if ((string.Compare(((string)(parentClasses.GetValue(count))), this.ManagementClassName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)) {
                        return true;
                    }
                }
            }
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ShouldSerializeControlFlags()
        {
            if ((this.IsControlFlagsNull == false)) {
                return true;
            }
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetControlFlags()
        {
            // After a reset, the getter returns 0 and IsControlFlagsNull returns true.
            curObj["ControlFlags"] = null;
            // Follows the same commit rule as the setters: Put only for a live object with
            // AutoCommit on.
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetDACL()
        {
            // Clears the DACL, so the DACL getter returns null afterwards.
            curObj["DACL"] = null;
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetGroup()
        {
            // Clears the group trustee; the Group getter then returns null.
            curObj["Group"] = null;
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetOwner()
        {
            // Clears the owner trustee; the Owner getter then returns null.
            curObj["Owner"] = null;
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetSACL()
        {
            // Clears the SACL; the SACL getter then returns null.
            curObj["SACL"] = null;
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ShouldSerializeTIME_CREATED()
        {
            if ((this.IsTIME_CREATEDNull == false)) {
                return true;
            }
            return false;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetTIME_CREATED()
        {
            // After a reset, the getter returns 0 and IsTIME_CREATEDNull returns true.
            curObj["TIME_CREATED"] = null;
            if (((isEmbedded == false) 
                        && (AutoCommitProp == true))) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Browsable(true)]
        public void CommitObject()
        {
            // Needed when AutoCommit is false; for an embedded wrapper nothing happens, because
            // the object that contains it must be committed instead.
            if ((isEmbedded == false)) {
                PrivateLateBoundObject.Put();
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Browsable(true)]
        public void CommitObject(System.Management.PutOptions putOptions)
        {
            if ((isEmbedded == false)) {
                // The options are passed unchanged to Put, so they control how the write is made.
                PrivateLateBoundObject.Put(putOptions);
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Initialize()
        {
            // AutoCommit starts out true, so every property set on a live object is written at
            // once unless the caller turns it off.
            AutoCommitProp = true;
            isEmbedded = false;
            // Built from whatever PrivateLateBoundObject holds at this point. Every caller
            // replaces this value and curObj after Initialize returns, which is why Initialize
            // runs first.
            PrivateSystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
            curObj = PrivateLateBoundObject;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ConstructPath()
        {
            // Namespace and class name joined by a colon make a class path with no key values, so
            // it names the class rather than an instance.
            string strPath = "root\\cimv2:WIN32_SecurityDescriptor";
            return strPath;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeObject(System.Management.ManagementScope mgmtScope, System.Management.ManagementPath path, System.Management.ObjectGetOptions OptionsParam)
        {
            // Sets the defaults before the path is checked, so even a rejected path leaves
            // AutoCommit and isEmbedded set.
            Initialize();
            // A null path skips the class check and goes straight to building the
            // ManagementObject.
            if ((path != null)) {
                if ((CheckIfProperClass(mgmtScope, path, OptionsParam) != true)) {
                    // Thrown before any ManagementObject is created, so a wrong class never gets
                    // wrapped.
                    throw new System.ArgumentException("Class name does not match.");
                }
            }
            // Scope and options may be null; they are handed to the ManagementObject constructor
            // as given.
            PrivateLateBoundObject = new System.Management.ManagementObject(mgmtScope, path, OptionsParam);
            PrivateSystemProperties = new ManagementSystemProperties(PrivateLateBoundObject);
            curObj = PrivateLateBoundObject;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances()
        {
            // The parameterless and single-argument overloads all forward to the overload taking
            // scope, condition and selected properties, with null for the parts not supplied.
            return GetInstances(null, null, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(string condition)
        {
            return GetInstances(null, condition, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(string[] selectedProperties)
        {
            return GetInstances(null, null, selectedProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(string condition, string[] selectedProperties)
        {
            return GetInstances(null, condition, selectedProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(System.Management.ManagementScope mgmtScope, System.Management.EnumerationOptions enumOptions)
        {
            // Scope order: the argument if given, then StaticScope, then a new scope on
            // root\cimv2.
            if ((mgmtScope == null)) {
                if ((statMgmtScope == null)) {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else {
                    mgmtScope = statMgmtScope;
                }
            }
            System.Management.ManagementPath pathObj = new System.Management.ManagementPath();
            pathObj.ClassName = "Win32_SecurityDescriptor";
            // The namespace is set on the path as well as on the default scope, so the class is
            // looked up in root\cimv2.
            pathObj.NamespacePath = CreatedWmiNamespace;
            // The class object is used only to enumerate its instances; null options are passed
            // when it is created.
            System.Management.ManagementClass clsObject = new System.Management.ManagementClass(mgmtScope, pathObj, null);
            if ((enumOptions == null)) {
                enumOptions = new System.Management.EnumerationOptions();
                // Default options ask for locatable results, so each returned instance has a path
                // that later Put or Delete calls can use.
                enumOptions.EnsureLocatable = true;
            }
            // The raw collection is wrapped; items become SecurityDescriptor objects only as they
            // are enumerated or copied.
            return new SecurityDescriptorCollection(clsObject.GetInstances(enumOptions));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition)
        {
            // Forwards with no selected properties, so every property of each match is requested.
            return GetInstances(mgmtScope, condition, null);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(System.Management.ManagementScope mgmtScope, string[] selectedProperties)
        {
            // Forwards with no condition, so every instance is returned with only the listed
            // properties.
            return GetInstances(mgmtScope, null, selectedProperties);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static SecurityDescriptorCollection GetInstances(System.Management.ManagementScope mgmtScope, string condition, string[] selectedProperties)
        {
            // Same scope order as the enumeration overload: argument, then StaticScope, then a new
            // root\cimv2 scope.
            if ((mgmtScope == null)) {
                if ((statMgmtScope == null)) {
                    mgmtScope = new System.Management.ManagementScope();
                    mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
                }
                else {
                    mgmtScope = statMgmtScope;
                }
            }
            // The query is built from the class name, an optional WHERE condition and an optional
            // property list; null for either leaves that part out, so both null select every
            // instance with all properties.
            System.Management.ManagementObjectSearcher ObjectSearcher = new System.Management.ManagementObjectSearcher(mgmtScope, new System.Management.SelectQuery("Win32_SecurityDescriptor", condition, selectedProperties));
            System.Management.EnumerationOptions enumOptions = new System.Management.EnumerationOptions();
            // This overload takes no enumeration options, so locatable results are always
            // requested.
            enumOptions.EnsureLocatable = true;
            ObjectSearcher.Options = enumOptions;
            // Get runs the query; the results are wrapped lazily by the collection.
            return new SecurityDescriptorCollection(ObjectSearcher.Get());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Browsable(true)]
        public static SecurityDescriptor CreateInstance()
        {
            System.Management.ManagementScope mgmtScope = null;
            // CreateInstance takes no scope argument, so it uses StaticScope or a new root\cimv2
            // scope.
            if ((statMgmtScope == null)) {
                mgmtScope = new System.Management.ManagementScope();
                mgmtScope.Path.NamespacePath = CreatedWmiNamespace;
            }
            else {
                mgmtScope = statMgmtScope;
            }
            // Only the class name is given; the namespace comes from the chosen scope.
            System.Management.ManagementPath mgmtPath = new System.Management.ManagementPath(CreatedClassName);
            System.Management.ManagementClass tmpMgmtClass = new System.Management.ManagementClass(mgmtScope, mgmtPath, null);
            // The new instance exists only locally. Nothing reaches WMI until an auto-committing
            // setter or CommitObject calls Put on it.
            return new SecurityDescriptor(tmpMgmtClass.CreateInstance());
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Browsable(true)]
        public void Delete()
        {
            // Asks WMI to delete the instance at the path of the wrapped ManagementObject.
            PrivateLateBoundObject.Delete();
        }
        
        /// <summary>
        /// Holds the raw query or enumeration result and converts its items to SecurityDescriptor
        /// wrappers only when they are read or copied.
        /// </summary>
        public class SecurityDescriptorCollection : System.Collections.ICollection
        {
            
            private ManagementObjectCollection privColObj;
            
            /// <summary>
            /// Wraps the enumerator of the raw collection; moving and resetting are passed straight
            /// through to it.
            /// </summary>
            public class SecurityDescriptorEnumerator : object, System.Collections.IEnumerator
            {
                // Member variable to hold the ManagementObjectEnumerator which is used by the iterators.
                private System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator;
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public SecurityDescriptorEnumerator(System.Management.ManagementObjectCollection.ManagementObjectEnumerator objEnum)
                {
                    enumerator = objEnum;
                }
                
                public virtual object Current
                {
                    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                    get {
                        // Every read of Current builds a new wrapper, so two reads at the same
                        // position give two distinct objects over the same ManagementObject. An
                        // item of the wrong class makes the constructor throw ArgumentException.
                        return new SecurityDescriptor(((System.Management.ManagementObject)(enumerator.Current)));
                    }
                }
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public virtual bool MoveNext()
                {
                    // Returns false once the underlying results are exhausted.
                    return enumerator.MoveNext();
                }
                
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                public virtual void Reset()
                {
                    // Passed straight to the underlying enumerator; whether the results can be
                    // walked again depends on that enumerator.
                    enumerator.Reset();
                }
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public SecurityDescriptorCollection(System.Management.ManagementObjectCollection objCollection)
            {
                privColObj = objCollection;
            }
            
            // Property declaration
            public virtual int Count
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // Taken from the raw collection, so it counts every result returned by the
                    // query or enumeration.
                    return privColObj.Count;
                }
            }
            
            // Property declaration
            public virtual bool IsSynchronized
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // Passed through from the raw collection.
                    return privColObj.IsSynchronized;
                }
            }
            
            // Property declaration
            public virtual object SyncRoot
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // Returns the wrapper itself rather than the raw collection, so code locking
                    // on it does not share a lock with other users of the raw collection.
                    return this;
                }
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public virtual void CopyTo(System.Array array, int index)
            {
                // Copies the raw ManagementObject items first, then replaces them in place.
                privColObj.CopyTo(array, index);
                int nCtr;
                // Walks from index to the end of the array, not only the copied range: with index
                // 2 in an array of length 5, positions 2, 3 and 4 are checked. Only
                // ManagementObject entries are replaced.
                for (nCtr = index; (nCtr < array.Length); nCtr = (nCtr + 1)) {
                    if ((array.GetValue(nCtr) is System.Management.ManagementObject)) {
                        array.SetValue(new SecurityDescriptor(((System.Management.ManagementObject)(array.GetValue(nCtr)))), nCtr);
                    }
                }
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public virtual System.Collections.IEnumerator GetEnumerator()
            {
                // Each call wraps a new enumerator from the raw collection, so separate foreach
                // loops each start at the first result.
                return new SecurityDescriptorEnumerator(privColObj.GetEnumerator());
            }
        }

        // TypeConverter to handle null values for ValueType properties
        public class WMIValueTypeConverter : TypeConverter
        {
            
            /// <summary>
            /// The converter for the property type, obtained once in the constructor and used by
            /// every override.
            /// </summary>
            private TypeConverter baseConverter;
            
            private System.Type baseType;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public WMIValueTypeConverter(System.Type inBaseType)
            {
                // The component model passes in the type of the property that carries the
                // attribute, for example uint for ControlFlags.
                baseConverter = TypeDescriptor.GetConverter(inBaseType);
                baseType = inBaseType;
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
            {
                // This and the following overrides pass their arguments unchanged to the standard
                // converter; only ConvertTo adds handling of its own.
                return baseConverter.CanConvertFrom(context, sourceType);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
            {
                return baseConverter.CanConvertTo(context, destinationType);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return baseConverter.ConvertFrom(context, culture, value);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override object CreateInstance(System.ComponentModel.ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return baseConverter.CreateInstance(context, propertyValues);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool GetCreateInstanceSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return baseConverter.GetCreateInstanceSupported(context);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
            {
                return baseConverter.GetProperties(context, value, attributes);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return baseConverter.GetPropertiesSupported(context);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValues(context);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesExclusive(context);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return baseConverter.GetStandardValuesSupported(context);
            }
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
            {
                // Enum properties: the member named "__ReplaceWithNull" and a null value both
                // become null; any other member goes to the standard converter.
                if (baseType.BaseType == typeof(System.Enum)) {
                    if ((value != null)) {
                        if ((((System.Enum)(value)).ToString() == "__ReplaceWithNull")) {
                            return null;
                        }
                        else {
                            return baseConverter.ConvertTo(context, culture, value, destinationType);
                        }
                    }
                    else {
                        return null;
                    }
                }
                // Bool properties: null is shown as false rather than empty.
                if ((baseType == typeof(bool))) {
                    if ((value == null)) {
                        return baseConverter.ConvertTo(context, culture, false, destinationType);
                    }
                    else {
                        return baseConverter.ConvertTo(context, culture, value, destinationType);
                    }
                }
                // For any other type, the string "__ReplaceWithNull" becomes null before
                // conversion is attempted.
                if ((((value != null) 
                            && (value.GetType() == typeof(string))) 
                            && (((string)(value)) == "__ReplaceWithNull"))) {
                    return null;
                }
                // A null value of any other type stays null and never reaches the standard
                // converter.
                if ((value == null)) {
                    return null;
                }
                else {
                    // A non-null value, such as the uint in ControlFlags, is converted by the
                    // standard converter for its type.
                    return baseConverter.ConvertTo(context, culture, value, destinationType);
                }
            }
        }
        
        /// <summary>
        /// The expandable converter lets a property grid show these values as nested entries under
        /// SystemProperties.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public class ManagementSystemProperties
        {
            
            /// <summary>
            /// The object whose system properties are read; it is the same object the enclosing
            /// wrapper reads.
            /// </summary>
            private System.Management.ManagementBaseObject privLateBoundObject;
            
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ManagementSystemProperties(System.Management.ManagementBaseObject ManagedObject)
            {
                privLateBoundObject = ManagedObject;
            }
            
            [System.ComponentModel.Browsable(true)]
            public int GENUS
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // The cast unboxes, so __GENUS must hold a boxed int.
                    return ((int)(privLateBoundObject["__GENUS"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string CLASS
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return ((string)(privLateBoundObject["__CLASS"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string SUPERCLASS
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return ((string)(privLateBoundObject["__SUPERCLASS"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string DYNASTY
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return ((string)(privLateBoundObject["__DYNASTY"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string RELPATH
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // The relative path names the instance by its class and keys, without the
                    // server or namespace.
                    return ((string)(privLateBoundObject["__RELPATH"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public int PROPERTY_COUNT
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // The cast unboxes, so __PROPERTY_COUNT must hold a boxed int.
                    return ((int)(privLateBoundObject["__PROPERTY_COUNT"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string[] DERIVATION
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // The same ancestor list that CheckIfProperClass walks when the class name
                    // itself does not match.
                    return ((string[])(privLateBoundObject["__DERIVATION"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string SERVER
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return ((string)(privLateBoundObject["__SERVER"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string NAMESPACE
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    return ((string)(privLateBoundObject["__NAMESPACE"]));
                }
            }
            
            [System.ComponentModel.Browsable(true)]
            public string PATH
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get {
                    // The full path, including server and namespace, of the wrapped object.
                    return ((string)(privLateBoundObject["__PATH"]));
                }
            }
        }
    }
}
