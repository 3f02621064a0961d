/*
 * One undoable step: a timestamp and a CompositeStateChange holding the changes made in it.
 * Changes come in through Add, which tries to fold a new change into the newest one of the same
 * type, or through originators that write into the state when it is built. Execute and Unexecute
 * apply and revert the batch. The XML form writes each change in an element named after its type,
 * with extra handling for generic collection changes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace CalvoTia
{
	[Serializable]
	public class HistoryState : ICloneable, IXmlSerializable
	{
		private DateTime timestamp;

		protected CompositeStateChange stateChanges;

		public DateTime Timestamp
		{
			get
			{
				return timestamp;
			}
			set
			{
				timestamp = value;
			}
		}

		public CompositeStateChange StateChanges
		{
			get
			{
				return stateChanges;
			}
		}

		public int StateChangeCount
		{
			get
			{
				return stateChanges.Count;
			}
		}

		public HistoryState()
		{
			// Set from the local clock when the state is created; ReadXml overwrites it with the
			// stored value.
			timestamp = DateTime.Now;
			stateChanges = new CompositeStateChange();
		}

		public HistoryState(AbstractStateChange change)
			: this()
		{
			stateChanges.Add(change);
		}

		/// <summary>
		/// Each originator is given this state to add its own changes to, in the order passed.
		/// </summary>
		public HistoryState(params IAbstractStateChangeOriginator[] originators)
			: this()
		{
			foreach (IAbstractStateChangeOriginator originator in originators)
			{
				originator.CreateStateChange(this);
			}
		}

		/// <summary>
		/// Gives the target a cloned batch so the two states don't share change objects.
		/// </summary>
		protected static void CloneChanges(HistoryState fromStates, HistoryState toStates)
		{
			toStates.stateChanges = (fromStates.stateChanges.Clone() as CompositeStateChange);
		}

		/// <summary>
		/// A non-empty batch is required before indexing the last entry, and NoChange being false
		/// guarantees at least one entry. Returns false when the change was merged into the newest
		/// entry of the same runtime type. Returns true when it was appended, though the batch's
		/// Add may still drop it as a no-op.
		/// </summary>
		public bool Add(AbstractStateChange change)
		{
			if (!stateChanges.NoChange)
			{
				AbstractStateChange abstractStateChange = stateChanges[stateChanges.Count - 1];
				bool sameType = change.GetType() == abstractStateChange.GetType();
				if (sameType && abstractStateChange.Combine(change))
				{
					return false;
				}
			}
			stateChanges.Add(change);
			return true;
		}

		/// <summary>
		/// Invalid as soon as one entry is a no-op; an empty state counts as valid.
		/// </summary>
		public bool IsValid()
		{
			foreach (AbstractStateChange stateChange in stateChanges)
			{
				if (stateChange.NoChange)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reverts whatever was applied and empties the batch, so later Execute or Unexecute calls
		/// do nothing.
		/// </summary>
		public void Cancel()
		{
			stateChanges.Revert();
			stateChanges.Clear();
		}

		public virtual void BuildStateChanges()
		{
		}

		public virtual void Execute()
		{
			stateChanges.Update();
		}

		public virtual void Unexecute()
		{
			stateChanges.Revert();
		}

		public virtual void Repeat()
		{
		}

		public virtual object Clone()
		{
			HistoryState historyState = new HistoryState();
			CloneChanges(this, historyState);
			return historyState;
		}

		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("Timestamp: " + Timestamp.ToString() + "\n");
			string text = "";
			foreach (AbstractStateChange stateChange in stateChanges)
			{
				text = text + stateChange.ToString() + "\n";
			}
			stringBuilder.Append(text);
			return stringBuilder.ToString();
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			reader.ReadStartElement("HistoryState");
			timestamp = reader.ReadElementContentAsDateTime("Timestamp", "");
			// The StateChanges element is copied out as a string and reparsed on its own reader
			// with DTDs prohibited and no resolver; ReadOuterXml also moves the outer reader past
			// it.
			string text = reader.ReadOuterXml();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (TextReader input = new StringReader(text))
			{
				using (XmlReader stateChangesReader = XmlReader.Create(input, settings))
				{
					stateChangesReader.MoveToContent();
					CompositeStateChange compositeStateChange = new CompositeStateChange();
					((IXmlSerializable)compositeStateChange).ReadXml(stateChangesReader);
					stateChanges = compositeStateChange;
				}
			}
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("HistoryState");
			writer.WriteElementString("Timestamp", XmlConvert.ToString(timestamp, XmlDateTimeSerializationMode.RoundtripKind));
			writer.WriteStartElement("StateChanges");
			for (int i = 0; i < stateChanges.Count; i++)
			{
				AbstractStateChange abstractStateChange = stateChanges[i];
				// Each change gets a wrapper element named by its type's short name, which the
				// composite's reader uses to look the type up.
				writer.WriteStartElement(abstractStateChange.GetType().Name);
				Type type = stateChanges[i].GetType();
				// Generic types other than ChangeCollectionStateChanges write an empty wrapper
				// element.
				if (type.IsGenericType)
				{
					Type genericTypeDefinition = type.GetGenericTypeDefinition();
					if (typeof(ChangeCollectionStateChanges<>) == genericTypeDefinition)
					{
						Type itemType = type.GetGenericArguments()[0];
						// The List property and OrdinalItem field are read by reflection, since
						// the item type is only known at run time.
						object list = type.GetProperty("List").GetValue(stateChanges[i], null);
						AbstractStateChange ordinalItem = (AbstractStateChange)type.GetField("OrdinalItem").GetValue(stateChanges[i]);
						// Only the first change in the batch is marked as owner.
						writer.WriteElementString("HistoryOwner", (i != 0) ? "false" : "True");
						XmlAttributeOverrides overrides = new XmlAttributeOverrides();
						writer.WriteStartElement("List");
						writer.WriteAttributeString("Count", ((ICollection)list).Count.ToString());
						writer.WriteAttributeString("GenericType", ChilkatHelper.GetTypeName(itemType));
						ChilkatHelper.XmlSerializeValue(writer, list, "m_items", overrides);
						writer.WriteEndElement();
						writer.WriteStartElement("OrdinalItem");
						ChilkatHelper.Serialize(writer, ordinalItem);
						writer.WriteEndElement();
					}
				}
				else
				{
					ChilkatHelper.Serialize(writer, abstractStateChange);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
