/*
 * Groups state changes into one ordered undo unit. Add filters out null and no-op entries. Update
 * applies the entries oldest first and Revert undoes them newest first, so a reverted batch
 * unwinds in the reverse of its application order. Combine folds a following single property
 * change into the batch, and CancelNullChanges prunes no-op entries recursively. The
 * IXmlSerializable members read and write the entries as a sequence of elements resolved by name
 * to types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CalvoTia
{
	[Serializable]
	public class CompositeStateChange : AbstractStateChange, IEnumerable, IXmlSerializable
	{
		/// <summary>
		/// Kept in application order: index 0 is the oldest entry and the last index the newest,
		/// which Peek, Revert and Combine rely on.
		/// </summary>
		private List<AbstractStateChange> changes;

		/// <summary>
		/// When true, Add keeps entries whose NoChange is true instead of dropping them; null
		/// entries are dropped either way.
		/// </summary>
		private static bool disableNullChangeCulling;

		/// <summary>
		/// Null both for an empty batch and for one holding two or more entries, so a non-null
		/// result means exactly one entry.
		/// </summary>
		public AbstractStateChange SingleChange
		{
			get
			{
				if (changes.Count == 0)
				{
					return null;
				}
				if (changes.Count == 1)
				{
					return changes[0];
				}
				return null;
			}
		}

		/// <summary>
		/// An empty batch counts as no change, because the loop has nothing to reject.
		/// </summary>
		public override bool NoChange
		{
			get
			{
				foreach (AbstractStateChange item in changes)
				{
					if (!item.NoChange)
					{
						return false;
					}
				}
				return true;
			}
		}

		public static bool DisableNullChangeCulling
		{
			get
			{
				return disableNullChangeCulling;
			}
		}

		/// <summary>
		/// Reading past the end gives null instead of throwing; writing at index Count appends, and
		/// writing further out throws, so entries stay contiguous.
		/// </summary>
		public AbstractStateChange this[int index]
		{
			get
			{
				if (changes.Count > index)
				{
					return changes[index];
				}
				return null;
			}
			set
			{
				if (changes.Count > index)
				{
					changes[index] = value;
				}
				else
				{
					if (changes.Count != index)
					{
						throw new ArgumentOutOfRangeException("index");
					}
					changes.Add(value);
				}
			}
		}

		public int Count
		{
			get
			{
				return changes.Count;
			}
		}

		public CompositeStateChange()
		{
			changes = new List<AbstractStateChange>();
		}

		public CompositeStateChange(AbstractStateChange change)
			: this()
		{
			changes.Add(change);
		}

		public void Add(object change)
		{
			Add((AbstractStateChange)change);
		}

		public void Add(AbstractStateChange change)
		{
			if (change != null && (disableNullChangeCulling || !change.NoChange))
			{
				changes.Add(change);
			}
		}

		/// <summary>
		/// Appends the other batch's entries as they are, without the null or NoChange filter of
		/// Add, so the same objects then sit in both batches.
		/// </summary>
		public void Add(CompositeStateChange changes)
		{
			if (changes != null)
			{
				this.changes.AddRange(changes.changes);
			}
		}

		/// <summary>
		/// Return values of the entries are ignored and the batch always reports success.
		/// </summary>
		public override bool Update()
		{
			for (int i = 0; i < changes.Count; i++)
			{
				changes[i].Update();
			}
			return true;
		}

		/// <summary>
		/// Runs from the newest entry back to the oldest so each change is undone on top of the
		/// state its later changes left behind.
		/// </summary>
		public override bool Revert()
		{
			for (int i = changes.Count - 1; i >= 0; i--)
			{
				changes[i].Revert();
			}
			return true;
		}

		/// <summary>
		/// Appends the change as the newest entry, without the NoChange filter of Add.
		/// </summary>
		public void Push(AbstractStateChange change)
		{
			changes.Add(change);
		}

		/// <summary>
		/// The newest entry, or null when there is none.
		/// </summary>
		public AbstractStateChange Peek()
		{
			if (changes.Count == 0)
			{
				return null;
			}
			return changes[changes.Count - 1];
		}

		public void CancelNullOperations()
		{
			CancelNullChanges(this);
		}

		/// <summary>
		/// Reports true whether or not the entry was present.
		/// </summary>
		public bool Remove(AbstractStateChange change)
		{
			changes.Remove(change);
			return true;
		}

		/// <summary>
		/// followingChange must be a CompositeStateChange or the cast throws. When it holds one
		/// property change, entries are scanned newest first: Merged puts the new change in place
		/// of the matched entry and stops, Replaced drops the older entry and keeps scanning, and
		/// Incompatible rejects the combine. Otherwise a clone of the whole following batch is
		/// appended as one nested entry.
		/// </summary>
		public override bool Combine(AbstractStateChange followingChange)
		{
			AbstractStateChange singleChange = ((CompositeStateChange)followingChange).SingleChange;
			if (singleChange != null && singleChange is AbstractPropertyStateChange)
			{
				for (int i = changes.Count - 1; i >= 0; i--)
				{
					AbstractStateChange abstractStateChange = changes[i];
					switch (((AbstractPropertyStateChange)singleChange).Combine(abstractStateChange))
					{
					case CombineResult.Merged:
						changes[i] = singleChange;
						return true;
					case CombineResult.Replaced:
						changes.RemoveAt(i);
						break;
					case CombineResult.Incompatible:
						return false;
					}
				}
			}
			changes.Add(followingChange.Clone() as AbstractStateChange);
			return true;
		}

		public void CancelNullChanges(object changeTarget)
		{
			if (changeTarget is CompositeStateChange)
			{
				CompositeStateChange compositeStateChange = (CompositeStateChange)changeTarget;
				// Walks backwards so RemoveAt never shifts an entry not yet visited. Nested
				// batches are pruned first, so one that becomes empty then reads as NoChange and
				// is removed too; for example, an outer {A, {B}} with B a no-op ends as {A} if A
				// changes state.
				for (int i = compositeStateChange.changes.Count - 1; i >= 0; i--)
				{
					AbstractStateChange abstractStateChange = compositeStateChange.changes[i];
					if (abstractStateChange is CompositeStateChange)
					{
						CancelNullChanges(abstractStateChange);
					}
					if (abstractStateChange.NoChange)
					{
						compositeStateChange.changes.RemoveAt(i);
					}
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return changes.GetEnumerator();
		}

		public void Clear()
		{
			changes.Clear();
		}

		/// <summary>
		/// Each entry is cloned through its own Clone, so the copy shares no entries with this
		/// batch.
		/// </summary>
		public override object Clone()
		{
			CompositeStateChange compositeStateChange = new CompositeStateChange();
			foreach (AbstractStateChange item in changes)
			{
				compositeStateChange.changes.Add(item.Clone() as AbstractStateChange);
			}
			return compositeStateChange;
		}

		public override string ToString()
		{
			string text = "CompositeStateChange:\n{";
			foreach (AbstractStateChange item in changes)
			{
				text = text + "\n\t" + item.ToString();
			}
			return text + "}";
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			bool isEmptyElement = reader.IsEmptyElement;
			// The empty-element flag is taken before ReadStartElement, which consumes a
			// self-closing element whole; reading an end element afterwards would fail.
			reader.ReadStartElement("StateChanges");
			changes.Clear();
			if (isEmptyElement)
			{
				return;
			}
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				// Elements whose name resolves to no type, or to a type outside
				// AbstractStateChange, are skipped rather than failing the whole read.
				Type type = ChilkatHelper.GetType(reader.LocalName);
				if (type == null || !typeof(AbstractStateChange).IsAssignableFrom(type))
				{
					reader.Skip();
					continue;
				}
				XmlSerializer xmlSerializer = new XmlSerializer(type);
				AbstractStateChange abstractStateChange = (AbstractStateChange)xmlSerializer.Deserialize(reader);
				changes.Add(abstractStateChange);
			}
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			foreach (AbstractStateChange item in changes)
			{
				ChilkatHelper.Serialize(writer, item);
			}
		}
	}
}
