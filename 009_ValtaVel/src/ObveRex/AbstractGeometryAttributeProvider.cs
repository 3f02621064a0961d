/*
 * Gives an object a string-keyed attribute store that can be read and written by name, through
 * dynamic member access, an indexer or typed helpers. Writes made by name raise PropertyChanged.
 * Initialize decides what the provider wraps: a passed AttributeDictionary becomes the store and
 * the provider wraps itself, while any other object gets a fresh store and is wrapped, so its
 * public instance properties answer to the same names. Reads look in the store first and fall back
 * to the wrapped object's property. Writes go to a wrapped object's property of that name when
 * there is one, and to the store otherwise.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Dynamic;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using PelleVio;

namespace ObveRex
{
    [Serializable()]
    public class AbstractGeometryAttributeProvider
        : DynamicObject, IGeometryAttributeProvider, INotifyPropertyChanged
    {

        /// <summary>
        /// Returns the provider typed as dynamic, so callers can write x.d.Name; public members of
        /// the actual type bind first, and other names reach TryGetMember and TrySetMember, which
        /// use the attribute store.
        /// </summary>
        public dynamic d {
            get { return this; }
        }

        private PropertyChangedEventHandler PropertyChangedEventHandlerField;

        public event PropertyChangedEventHandler PropertyChanged { add { PropertyChangedEventHandlerField += value; } remove { PropertyChangedEventHandlerField -= value; } }

        [NonSerialized]
        private Object instance = null;
        [NonSerialized]
        private Type instanceType = null;
        [NonSerialized]
        private PropertyInfo[] __instanceProperties = null;

        [NonSerialized]
        private AttributeDictionary attributesField;

        #region INotifyPropertyChanging support

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression) {
            // Takes the property name from a lambda such as () => Width, giving "Width"; a lambda
            // whose body is not a member access makes the cast throw.
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }

        protected virtual void OnPropertyChanged(
            [CallerMemberName]
            string propertyName = null) {
            PropertyChangedEventHandlerField?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "") { OnPropertyChanged(propertyName); }

        protected virtual bool SetProperty<T>(ref T storage, T value,
            [CallerMemberName]
            string propertyName = null) {
            // Compares with object.Equals, so an equal value neither stores nor raises
            // PropertyChanged, and the result is false.
            if (Equals(storage, value)) {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        protected virtual void SetProperty<T>(Action changeCode, string propertyName, T previousValue, T newValue) {
            // Runs the change first so handlers see the new state; the two values are not compared
            // and the event is raised every time.
            changeCode();
            OnPropertyChanged(propertyName);
        }
        #endregion

        [SpecialName]
        private PropertyInfo[] __InstanceProperties {
            get {
                // Filled once from instanceType, so Initialize must have run; later calls reuse
                // the cached array.
                if (__instanceProperties == null) {
                    __instanceProperties = instanceType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                }
                return __instanceProperties;
            }
        }

        public AbstractGeometryAttributeProvider() { Initialize(this); }

        public AbstractGeometryAttributeProvider(Object instance) { Initialize(instance); }

        protected virtual void Initialize(object instance) {
            // An attribute dictionary handed in becomes the attribute store of this provider.
            attributesField = instance as AttributeDictionary ?? new AttributeDictionary();
            // When the argument is a dictionary the provider wraps itself, so the later instance
            // != this checks skip native property lookup and names go to the store.
            this.instance = instance is AttributeDictionary ? this : instance;
            instanceType = this.instance.GetType();
        }

        public override IEnumerable<string> GetDynamicMemberNames() {
            return Attributes.Keys;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result) {
            // Always reports success: an unknown name yields null instead of a binder error.
            result = GetProperty<object>(binder.Name);
            return true;
        }

        public virtual bool TrySetMember(string name, object value) {
            MemberInfo memberInfo;
            // A writable public property of a wrapped object takes the value; if the property
            // exists but cannot be written, false is returned and the store is not touched.
            if (instance != this && HasNativeProperty(name, out memberInfo)) {
                return SetProperty(instance, name, value);
            }
            CreateOrUpdateProperty(name, value);
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) {
            return TrySetMember(binder.Name, value);
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
            return InvokeMethod(instance, binder.Name, args, out result);
        }

        protected bool GetProperty(object instance, string name, out object result) {
            PropertyInfo property = instance.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || !property.CanRead) {
                result = null;
                return false;
            }
            result = property.GetValue(instance, null);
            return true;
        }

        protected bool SetProperty(object instance, string name, object value) {
            PropertyInfo property = instance.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property == null || !property.CanWrite) {
                return false;
            }
            property.SetValue(instance, value, null);
            OnPropertyChanged(name);
            return true;
        }

        protected bool InvokeMethod(object instance, string name, object[] args, out object result) {
            // Matches parameter types exactly against the arguments' runtime types, with null
            // taken as object: args {3, "a"} look for an (Int32, String) overload, so an (Int64,
            // String) method is not found.
            MethodInfo method = instance.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null);
            if (method == null) {
                result = null;
                return false;
            }
            result = method.Invoke(instance, args);
            return true;
        }

        public object this[string key] {
            get {
                return GetProperty<object>(key);
            }
            set {
                TrySetMember(key, value);
            }
        }
        protected bool HasNativeProperty(string propertyName, out MemberInfo memberInfo) {
            memberInfo = __InstanceProperties.FirstOrDefault(p => p.Name == propertyName);
            return memberInfo != null;
        }

        protected T GetProperty<T>(
            [CallerMemberName]
            string name = null) {
            object value;
            MemberInfo memberInfo;
            // The store wins over a property of the same name, even when it holds null, which
            // gives default(T); a stored value of another type makes the cast throw.
            if (Attributes.TryGetValue(name, out value)) {
                return value == null ? default(T) : (T)value;
            }
            // Falls back to the wrapped object's readable public property; a null property value
            // also gives default(T).
            if (instance != this && HasNativeProperty(name, out memberInfo) && GetProperty(instance, name, out value) && value != null) {
                return (T)value;
            }
            return default(T);
        }


        protected void CreateOrUpdateProperty(string key, object value) {
            Attributes[key] = value;
            OnPropertyChanged(key);
        }

        protected void CreateOrUpdateProperty(
            object value,
            [CallerMemberName]
            string key = null) {
            CreateOrUpdateProperty(key, value);
        }

        public IEnumerable<KeyValuePair<string, object>> GetProperties(bool includeInstanceProperties = false) {
            List<KeyValuePair<string, object>> properties = Attributes.ToList();
            // Instance properties are appended after the attributes without merging, so a name
            // present in both appears twice; indexed properties are left out because they need
            // arguments.
            if (includeInstanceProperties && instance != this) {
                foreach (PropertyInfo property in __InstanceProperties.Where(p => p.CanRead && p.GetIndexParameters().Length == 0)) {
                    properties.Add(new KeyValuePair<string, object>(property.Name, property.GetValue(instance, null)));
                }
            }
            return properties;
        }

        public bool Contains(KeyValuePair<string, object> item, bool includeInstanceProperties = false) {
            return GetProperties(includeInstanceProperties).Any(p => p.Key == item.Key && Equals(p.Value, item.Value));
        }

        [XmlElement("Attributes")]
        public AttributeDictionary SerializedAttributes {
            get {
                return attributesField ?? (attributesField = new AttributeDictionary());
            }
            set {
                // A null from the XML serializer or a caller becomes an empty store.
                attributesField = value ?? new AttributeDictionary();
            }
        }

        [XmlIgnore]
        public Dictionary<string, Object> Attributes {
            get {
                return SerializedAttributes;
            }
            set {
                // Copies the entries first, so assigning the current store to itself survives the
                // Clear below; the store object is kept, only its contents are replaced, and no
                // PropertyChanged is raised.
                List<KeyValuePair<string, object>> entries = value == null ? new List<KeyValuePair<string, object>>() : value.ToList();
                SerializedAttributes.Clear();
                foreach (KeyValuePair<string, object> attribute in entries) {
                    attributesField[attribute.Key] = attribute.Value;
                }
            }
        }
        public bool TryGetValue<T>(string key, ref T value) {
            object found;
            // Only the attribute store is searched, and the value must already be a T: a stored
            // int 5 read as double returns false and leaves value as it was; a stored null also
            // returns false.
            if (!Attributes.TryGetValue(key, out found) || !(found is T)) {
                return false;
            }
            value = (T)found;
            return true;
        }
        public T TryGetValue<T>(string key, T defaultValue) {
            // Returns defaultValue when the key is missing or holds another type.
            T value = defaultValue;
            TryGetValue(key, ref value);
            return value;
        }
    }
}
