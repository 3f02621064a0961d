/*
 * Holds an array of Slabtributes.SlabtributeData items so that XmlSerializer can write and read
 * them as one Slabtributes element, with each item tagged by its own type.
 */
using System;

namespace GarteLio
{
    public class SerializedSlabtributes
    {
		/// <summary>
		/// Each type the array may hold has its own XmlArrayItem entry giving its element name, and
		/// on reading that element name decides which type is created.
		/// </summary>
		[System.Xml.Serialization.XmlArray("Slabtributes")]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeData", Type = typeof(Slabtributes.SlabtributeData))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeBoolean", Type = typeof(Slabtributes.SlabtributeBoolean))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeCurrency", Type = typeof(Slabtributes.SlabtributeCurrency))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeDate", Type = typeof(Slabtributes.SlabtributeDate))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeL", Type = typeof(Slabtributes.SlabtributeL))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeNumeric", Type = typeof(Slabtributes.SlabtributeNumeric))]
		[System.Xml.Serialization.XmlArrayItem(ElementName = "SlabtributeText", Type = typeof(Slabtributes.SlabtributeText))]
		public Slabtributes.SlabtributeData[] Slabtributes;
    }
}
