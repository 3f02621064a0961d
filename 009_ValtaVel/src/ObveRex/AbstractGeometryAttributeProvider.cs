using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Dynamic;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using PelleVio;

namespace ObveRex
{
    /// <summary>
    /// Attributes can be reached three ways: as dynamic members through DynamicObject, through the
    /// string indexer, and through the Attributes dictionary. Changes are announced through
    /// INotifyPropertyChanged.
    /// </summary>
    [Serializable()]
    public class AbstractGeometryAttributeProvider
        : DynamicObject, IGeometryAttributeProvider, INotifyPropertyChanged
    {

        public dynamic d {
            get { return null; }
        }

        private PropertyChangedEventHandler PropertyChangedEventHandlerField;

        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        /// <summary>
        /// The reflected target and its cached PropertyInfo array are runtime state. Binary
        /// serialization excludes them, so they are empty again after deserialization.
        /// </summary>
        [NonSerialized]
        private Object instance = null;
        [NonSerialized]
        private Type instanceType = null;
        [NonSerialized]
        private PropertyInfo[] __instanceProperties = null;

        /// <summary>
        /// The attribute store is also excluded from binary serialization. Its contents are meant
        /// to travel as XML through SerializedAttributes.
        /// </summary>
        [NonSerialized]
        private AttributeDictionary attributesField;

        #region INotifyPropertyChanging support

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression) { }

        /// <summary>
        /// Through CallerMemberName, a property setter that passes no argument reports its own
        /// name.
        /// </summary>
        protected virtual void OnPropertyChanged(
            [CallerMemberName]
            string propertyName = null) {
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = "") { }

        /// <summary>
        /// The bool result tells the caller whether a change was recorded, so follow-up work can be
        /// skipped when it returns false.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T storage, T value,
            [CallerMemberName]
            string propertyName = null) {
            return true;
        }
        protected virtual void SetProperty<T>(Action changeCode, string propertyName, T previousValue, T newValue) {
        }
        #endregion

        /// <summary>
        /// This property gives access to the reflected properties of the wrapped instance.
        /// </summary>
        [SpecialName]
        private PropertyInfo[] __InstanceProperties {
            get {
                return null;
            }
        }

        public AbstractGeometryAttributeProvider() { }

        public AbstractGeometryAttributeProvider(Object instance) { }

        protected virtual void Initialize(object instance) { }

        public override IEnumerable<string> GetDynamicMemberNames() {
            return null;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result) {
            result = null;
            return true;
        }

        /// <summary>
        /// This name-based overload lets code set an attribute without a SetMemberBinder. The
        /// binder overload below takes the name from the binder instead.
        /// </summary>
        public virtual bool TrySetMember(string name, object value) {
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value) {
            return true;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
            result = null;
            return true;
        }

        protected bool GetProperty(object instance, string name, out object result) {
            result = null;
            return true;
        }

        protected bool SetProperty(object instance, string name, object value) {
            return true;
        }

        protected bool InvokeMethod(object instance, string name, object[] args, out object result) {
            result = null;
            return true;
        }

        public object this[string key] {
            get {
                return null;
            }
            set {
            }
        }
        /// <summary>
        /// A member found on the real type is returned through memberInfo. This lets a native
        /// property be told apart from a dynamic attribute.
        /// </summary>
        protected bool HasNativeProperty(string propertyName, out MemberInfo memberInfo) {
            memberInfo = null;
            return true;
        }

        /// <summary>
        /// When no name is given, the calling property's name becomes the attribute key.
        /// </summary>
        protected T GetProperty<T>(
            [CallerMemberName]
            string name = null) {
            return default(T);
        }


        protected void CreateOrUpdateProperty(string key, object value) {
        }

        protected void CreateOrUpdateProperty(
            object value,
            [CallerMemberName]
            string key = null) {
        }

        /// <summary>
        /// By default, properties reflected from the wrapped instance are not included in the
        /// result.
        /// </summary>
        public IEnumerable<KeyValuePair<string, object>> GetProperties(bool includeInstanceProperties = false) {
            return null;
        }

        public bool Contains(KeyValuePair<string, object> item, bool includeInstanceProperties = false) {
            return true;
        }

        /// <summary>
        /// XmlSerializer cannot write a plain Dictionary. The attributes are therefore exposed
        /// under the element "Attributes" as AttributeDictionary, which implements
        /// IXmlSerializable.
        /// </summary>
        [XmlElement("Attributes")]
        public AttributeDictionary SerializedAttributes {
            get {
                return null;
            }
            set {
            }
        }

        /// <summary>
        /// The plain dictionary view is ignored by XmlSerializer. SerializedAttributes carries the
        /// same data into XML.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, Object> Attributes {
            get {
                return null;
            }
            set {
            }
        }
        public bool TryGetValue<T>(string key, ref T value) {
            return true;
        }
        /// <summary>
        /// This overload returns defaultValue instead of reporting failure. The ref overload above
        /// leaves the caller's value unchanged and returns a bool.
        /// </summary>
        public T TryGetValue<T>(string key, T defaultValue) {
            return default(T);
        }
    }
}
