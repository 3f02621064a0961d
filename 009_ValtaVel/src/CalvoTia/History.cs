/*
 * Undo and redo stack of HistoryState commands with a cursor. The position counts the states
 * currently applied, so states before it can be undone and states from it onwards redone. Adding a
 * new state discards the redo tail. The XML form stores the cursor, the count and then each state
 * in order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using PelleVio;

namespace CalvoTia
{
	[Serializable]
	public class History : IXmlSerializable
	{
		private enum HistoryMode
		{
			None = 0
		}

		private List<HistoryState> states = new List<HistoryState>();

		/// <summary>
		/// Ranges from 0 to the number of states.
		/// </summary>
		private int position;

		private HistoryMode mode;

		/// <summary>
		/// Setting it steps one Undo or Redo at a time and stops at either end, so a value outside
		/// 0..count lands on the nearest end.
		/// </summary>
		public int HistoryPosition
		{
			get
			{
				return position;
			}
			set
			{
				while (position < value && RedoAvailable())
				{
					Redo();
				}
				while (position > value && UndoAvailable())
				{
					Undo();
				}
			}
		}

		public HistoryState LastCommand
		{
			get
			{
				if (position > 0)
				{
					return states[position - 1];
				}
				return null;
			}
		}

		public History()
		{
			position = 0;
		}

		/// <summary>
		/// States that fail IsValid are dropped. Example: five states at position 3 lose the last
		/// two, the new one becomes the fourth, and position becomes 4.
		/// </summary>
		public void AddState(HistoryState cmd)
		{
			if (cmd.IsValid())
			{
				states.RemoveRange(position, states.Count - position);
				states.Add(cmd);
				position++;
			}
		}

		public void Undo()
		{
			if (UndoAvailable())
			{
				// The cursor moves first, so the state just before it is the one undone; Redo
				// applies the state at the cursor and then advances.
				position--;
				states[position].Unexecute();
			}
		}

		public void Redo()
		{
			if (RedoAvailable())
			{
				states[position].Execute();
				position++;
			}
		}

		public void Repeat()
		{
			if (position > 0)
			{
				states[position - 1].Repeat();
			}
		}

		public bool UndoAvailable()
		{
			return position > 0;
		}

		public bool RedoAvailable()
		{
			return position < states.Count;
		}

		public void ClearHistory()
		{
			states.Clear();
			position = 0;
		}

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}

		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			reader.ReadStartElement("History");
			int historyPosition = XmlConvert.ToInt32(reader.ReadElementString("HistoryPosition"));
			int historyCount = reader.ReadElementString("HistoryCount", "").ToInteger();
			states.Clear();
			for (int i = 0; i < historyCount; i++)
			{
				HistoryState historyState = new HistoryState();
				((IXmlSerializable)historyState).ReadXml(reader);
				states.Add(historyState);
			}
			// Clamped so a stored position beyond the states read, or below zero, cannot leave the
			// cursor out of range.
			position = Math.Max(0, Math.Min(historyPosition, states.Count));
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("History");
			writer.WriteElementString("HistoryPosition", XmlConvert.ToString(position));
			writer.WriteElementString("HistoryCount", states.Count.ToString());
			foreach (HistoryState item in states)
			{
				((IXmlSerializable)item).WriteXml(writer);
			}
			writer.WriteEndElement();
		}
	}
}
