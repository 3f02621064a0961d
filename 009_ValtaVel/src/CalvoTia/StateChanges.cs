using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace CalvoTia
{
	/// <summary>
	/// Arguments of a <code><see cref="ChangeHandler"/></code> event.
	/// </summary>
	public class StateChangeArgs : EventArgs
	{
	}

	/// <summary>
	/// Adds or removes one id in a selection list (see <code><see cref="GroupManager"/></code>).
	/// </summary>
	public delegate void SelectionChange(List<int> selected, int id);

	/// <summary>
	/// How a property change folds into an earlier change of the same transaction.
	/// </summary>
	public enum CombineResult
	{
		Merged,
		Replaced,
		Incompatible
	}

	/// <summary>
	/// A change of one named property; a later change of the same property of the same target
	/// merges into an earlier one, keeping the earlier old value.
	/// </summary>
	public abstract class AbstractPropertyStateChange : AbstractStateChange
	{
		public string PropertyName;

		/// <summary>
		/// Folds this (later) change into the earlier change: Merged when both change the same
		/// property of the same target (this change then carries the earlier old value), else
		/// Incompatible.
		/// </summary>
		public new CombineResult Combine(AbstractStateChange previousChange)
		{
			AbstractPropertyStateChange previous = previousChange as AbstractPropertyStateChange;
			if (previous == null || previous.target != target || previous.PropertyName != PropertyName || previous.GetType() != GetType())
			{
				return CombineResult.Incompatible;
			}
			TakeOldValueFrom(previous);
			return CombineResult.Merged;
		}

		protected abstract void TakeOldValueFrom(AbstractPropertyStateChange previous);

		/// <summary>
		/// Applies the new value again through the target, without recording it again.
		/// </summary>
		public override bool Update()
		{
			AbstractStateChange change = this;
			return target.Repeat(ref change);
		}

		/// <summary>
		/// Restores the old value through the target.
		/// </summary>
		public override bool Revert()
		{
			return target.Revert(this);
		}
	}

	/// <summary>
	/// The change of one property of an <code><see cref="ExpandingStateChangeOriginator"/></code>.
	/// </summary>
	public class PropertyStateChange : AbstractPropertyStateChange
	{
		public object before;
		public object after;

		public PropertyStateChange()
		{
		}

		public PropertyStateChange(IAbstractStateChangeOriginator target, string propertyName, object before, object after)
		{
			this.target = target;
			PropertyName = propertyName;
			this.before = before;
			this.after = after;
		}

		public override bool NoChange
		{
			get { return Equals(before, after); }
		}

		public override object Clone()
		{
			return new PropertyStateChange(target, PropertyName, before, after);
		}

		protected override void TakeOldValueFrom(AbstractPropertyStateChange previous)
		{
			before = ((PropertyStateChange)previous).before;
		}

		/// <summary>
		/// Writes the old (revert) or new value to the named public property of the owner; false
		/// when the owner has no such writable property.
		/// </summary>
		public bool ApplyTo(object owner, bool revert)
		{
			PropertyInfo property = owner.GetType().GetProperty(PropertyName);
			if (property == null || !property.CanWrite)
			{
				return false;
			}
			property.SetValue(owner, revert ? before : after);
			return true;
		}

		public override string ToString()
		{
			return string.Format("{0}: {1} -> {2}", PropertyName, before, after);
		}
	}

	/// <summary>
	/// A change recorded against a whole list: the list and the change of one of its items.
	/// </summary>
	public class ChangeCollectionStateChanges<T> : AbstractStateChange
	{
		public List<T> List { get; set; } = new List<T>();

		public AbstractStateChange OrdinalItem;

		public override bool NoChange
		{
			get { return OrdinalItem == null || OrdinalItem.NoChange; }
		}

		public override object Clone()
		{
			return new ChangeCollectionStateChanges<T> { target = target, List = new List<T>(List), OrdinalItem = OrdinalItem?.Clone() as AbstractStateChange };
		}

		public override bool Update()
		{
			return OrdinalItem == null || OrdinalItem.Update();
		}

		public override bool Revert()
		{
			return OrdinalItem == null || OrdinalItem.Revert();
		}
	}

	public static class StateChangeExtensions
	{
		/// <summary>
		/// Records the later state changes of the originator into the given history state.
		/// </summary>
		public static void CreateStateChange(this IAbstractStateChangeOriginator originator, HistoryState state)
		{
			originator.StartTransaction(state.StateChanges);
		}

		public static int ToInteger(this string text)
		{
			return int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Writes state changes as XML elements named after their type, and finds the type again from
	/// the element name.
	/// </summary>
	public static class ChilkatHelper
	{
		/// <summary>
		/// The type of the given full or short name among the loaded assemblies; null if none.
		/// </summary>
		public static Type GetType(string typeName)
		{
			Type type = Type.GetType(typeName);
			if (type != null)
			{
				return type;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types.Where(t => t != null).ToArray();
				}
				type = types.FirstOrDefault(t => t.FullName == typeName) ?? types.FirstOrDefault(t => t.Name == typeName);
				if (type != null)
				{
					return type;
				}
			}
			return null;
		}

		public static string GetTypeName(Type type)
		{
			return type.FullName;
		}

		/// <summary>
		/// Writes the value as an element named after its type.
		/// </summary>
		public static void Serialize(XmlWriter writer, object value)
		{
			new XmlSerializer(value.GetType()).Serialize(writer, value);
		}

		/// <summary>
		/// Writes the value as an element of the given name.
		/// </summary>
		public static void XmlSerializeValue(XmlWriter writer, object value, string elementName, XmlAttributeOverrides overrides)
		{
			new XmlSerializer(value.GetType(), overrides, null, new XmlRootAttribute(elementName), null).Serialize(writer, value);
		}
	}
}
