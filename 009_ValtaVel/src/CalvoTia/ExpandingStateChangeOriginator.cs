using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Linq.Expressions;
using System.Linq;
using System.Reflection;
using FenreLor;
using PelleVio;
using System.Runtime.CompilerServices;

namespace CalvoTia {
	/// <summary>
	/// Implements a simple mediator that provides a simple of standard services for maintaining a property-centric 
	/// state change capability. This class overrides all instance methods of a dynamic class and supports standard
	/// implementation of state changes such as automatic an undo/redo capability and notification to subscribers that state
	/// has changed.
	/// </summary>
	public class ExpandingStateChangeOriginator : DynamicObject, IAbstractStateChangeOriginator {
		private System.ComponentModel.PropertyChangedEventHandler propertyChanged
			;

		/// <summary>
		/// The transaction list that StartTransaction receives; it collects the later state
		/// changes until EndTransaction.
		/// </summary>
		protected CompositeStateChange changeList;

		private object instance;
		private Type instanceType;
		private PropertyInfo[] _InstanceTypeProperties;

		/// <summary>
		/// The dynamic properties by name. Public, so callers can change them directly without
		/// going through the change-tracking methods.
		/// </summary>
		public SerializableDictionary<string, object> Properties;

		public object Instance {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return instance;
			}
		}

		/// <summary>
		/// The store of the dynamic properties (the Properties dictionary).
		/// </summary>
		protected SerializableDictionary<string, object> BackingStore {
			get {
				return Properties;
			}
		}

		/// <summary>
		/// Raised after each property change, undo and redo, with the name of the property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged {
			[MethodImpl(MethodImplOptions.NoInlining)]
			add {
				propertyChanged += value;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove {
				propertyChanged -= value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression) {
			OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
		}
		/// <summary>
		/// Raises the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the Property.
		/// </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged(
			[CallerMemberName] string propertyName = null) {
			propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Tells the subscribers that a property kept in a field of the subclass has changed.
		/// </summary>
		protected void PropertyHasChanged(string propertyName, object value) {
			OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Writes value into storage and records the change in the open transaction; false when
		/// the value is the same.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual bool SetProperty<T>(ref T storage, T value,
			[CallerMemberName] string propertyName = null) {
			if (Equals(storage, value)) {
				return false;
			}
			T previousValue = storage;
			storage = value;
			Record(new PropertyStateChange(this, propertyName, previousValue, value));
			OnPropertyChanged(propertyName);
			return true;
		}

		/// <summary>
		/// Sets the dynamic property of the calling member's name.
		/// </summary>
		protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null) {
			TrySetMember(propertyName, value);
		}

		/// <summary>
		/// Runs the code that makes the change and records it in the open transaction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SetProperty<T>(Action changeCode, string propertyName, T previousValue, T newValue) {
			changeCode();
			Record(new PropertyStateChange(this, propertyName, previousValue, newValue));
			OnPropertyChanged(propertyName);
		}
		/// <summary>
		/// Starts collecting the state changes of this object in changeList until EndTransaction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void StartTransaction(CompositeStateChange changeList) {
			this.changeList = changeList;
		}
		/// <summary>
		/// Ends the open transaction when it holds no actual change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CancelNullTransactions() {
			if (changeList != null && changeList.NoChange) {
				EndTransaction();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void EndTransaction() {
			changeList = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool InTransaction() {
			return changeList != null;
		}

		/// <summary>
		/// Applies the property change, adds it to the open transaction and notifies.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Update(AbstractStateChange change) {
			change.target = this;
			if (!Apply(change, false)) {
				return false;
			}
			Record(change);
			return true;
		}

		/// <summary>
		/// Restores the old value of the property change (undo) and notifies.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Revert(AbstractStateChange change) {
			return Apply(change, true);
		}

		/// <summary>
		/// Applies the new value of the property change again (redo) and notifies.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool Repeat(ref AbstractStateChange change) {
			return Apply(change, false);
		}

		private void Record(AbstractStateChange change) {
			if (changeList != null) {
				changeList.Add(change);
			}
		}

		/// <summary>
		/// Writes the old (revert) or new value of a property change to the instance or the
		/// Properties dictionary, without recording it.
		/// </summary>
		private bool Apply(AbstractStateChange change, bool revert) {
			PropertyStateChange propertyChange = change as PropertyStateChange;
			if (propertyChange == null) {
				return false;
			}
			object value = revert ? propertyChange.before : propertyChange.after;
			MemberInfo memberInfo;
			if (instance != this && HasNativeProperty(propertyChange.PropertyName, out memberInfo)) {
				SetProperty(instance, propertyChange.PropertyName, value);
			}
			else {
				Properties[propertyChange.PropertyName] = value;
			}
			OnPropertyChanged(propertyChange.PropertyName);
			return true;
		}

		private PropertyInfo[] InstanceTypeProperties {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				if (_InstanceTypeProperties == null) {
					_InstanceTypeProperties = instanceType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
				}
				return _InstanceTypeProperties;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpandingStateChangeOriginator() {
			Initialize(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ExpandingStateChangeOriginator(object instance) {
			Initialize(instance);
		}
		/// <summary>
		/// Wraps the instance whose public properties are read and written by name; the other
		/// names go to the Properties dictionary.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void Initialize(object instance) {
			this.instance = instance;
			instanceType = instance.GetType();
			Properties = new SerializableDictionary<string, object>();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override IEnumerable<string> GetDynamicMemberNames() {
			return Properties.Keys;
		}
		/// <summary>
		/// A dynamic read of a name that is not set yields null instead of a binder exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool TryGetMember(GetMemberBinder binder, out object result) {
			result = GetProperty<object>(binder.Name);
			return true;
		}
		/// <summary>
		/// Sets a property of the wrapped instance or the Properties dictionary by name, recording
		/// the change in the open transaction.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool TrySetMember(string name, object value) {
			object previousValue = GetProperty<object>(name);
			if (Equals(previousValue, value) && (Properties.ContainsKey(name) || instance != this)) {
				return true;
			}
			return Update(new PropertyStateChange(this, name, previousValue, value));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool TrySetMember(SetMemberBinder binder, object value) {
			return TrySetMember(binder.Name, value);
		}
		/// <summary>
		/// Calls a method of the wrapped instance.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result) {
			return InvokeMethod(instance, binder.Name, args, out result);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool GetProperty(object instance, string name, out object result) {
			PropertyInfo property = instance.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property == null || !property.CanRead) {
				result = null;
				return false;
			}
			result = property.GetValue(instance, null);
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool SetProperty(object instance, string name, object value) {
			PropertyInfo property = instance.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property == null || !property.CanWrite) {
				return false;
			}
			property.SetValue(instance, value, null);
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool InvokeMethod(object instance, string name, object[] args, out object result) {
			MethodInfo method = instance.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, args.Select(a => a == null ? typeof(object) : a.GetType()).ToArray(), null);
			if (method == null) {
				result = null;
				return false;
			}
			result = method.Invoke(instance, args);
			return true;
		}
		/// <summary>
		/// Reads and writes a property by name, as TryGetMember and TrySetMember do.
		/// </summary>
		public object this[string key] {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return GetProperty<object>(key);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				TrySetMember(key, value);
			}
		}
		/// <summary>
		/// Whether the wrapped instance has a public property of that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool HasNativeProperty(string propertyName, out MemberInfo memberInfo) {
			memberInfo = InstanceTypeProperties.FirstOrDefault(p => p.Name == propertyName);
			return memberInfo != null;
		}

		/// <summary>
		/// The value of the dynamic property, else of the wrapped instance's property; the type
		/// default when neither is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual T GetProperty<T>([CallerMemberName] string name = null) {
			object value;
			MemberInfo memberInfo;
			if (Properties.TryGetValue(name, out value)) {
				return value == null ? default(T) : (T)value;
			}
			// The subclass's own properties read this store, so only a separate wrapped instance
			// is asked.
			if (instance != this && HasNativeProperty(name, out memberInfo) && GetProperty(instance, name, out value) && value != null) {
				return (T)value;
			}
			return default(T);
		}
		/// <summary>
		/// Sets a dynamic property without recording a state change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void CreateOrUpdateProperty(string key, object value) {
			Properties[key] = value;
			OnPropertyChanged(key);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void CreateOrUpdateProperty(object value, [CallerMemberName] string key = null) {
			CreateOrUpdateProperty(key, value);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<KeyValuePair<string, object>> GetProperties(bool includeInstanceProperties = false) {
			List<KeyValuePair<string, object>> properties = Properties.ToList();
			if (includeInstanceProperties && instance != this) {
				foreach (PropertyInfo property in InstanceTypeProperties.Where(p => p.CanRead && p.GetIndexParameters().Length == 0)) {
					properties.Add(new KeyValuePair<string, object>(property.Name, property.GetValue(instance, null)));
				}
			}
			return properties;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Contains(KeyValuePair<string, object> item,
			bool includeInstanceProperties = false) {
			return GetProperties(includeInstanceProperties).Any(p => p.Key == item.Key && Equals(p.Value, item.Value));
		}
	}
}
