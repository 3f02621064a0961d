/*
 * Turns a layer name into a status line for the UI. The name's numeric suffix is looked up as a
 * thickness row, following its ExtThicknessID when the row is Broken. The row's override layer and
 * dimensions are shown when found, and the raw name otherwise. ConvertBack passes the value
 * through unchanged.
 */
using System;
using System.Linq;
using System.Windows.Data;

namespace SSAdmin.Converters
{
	public class OverrideLayerConverter : IValueConverter
	{
		string LayoutName = "Layer";

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is string layerName)
			{
				int thicknessID;
				int extThicknessID;

				// The prefix length plus one separator character is skipped, so "Layer_12" yields
				// 12; a name of just the prefix plus one character leaves an empty suffix and the
				// parse fails.
				if ( layerName.Length > LayoutName.Length && int.TryParse(layerName.Substring(LayoutName.Length + 1), out thicknessID))
				{
					var pp = NWDatabase.Database.Slabtribute_Thicknesses.First(t => t.ThicknessID == thicknessID);
					// A Broken row is replaced by the row its ExtThicknessID names, which may not
					// exist.
					if (pp.Broken)
					{
						extThicknessID = int.Parse(pp.ExtThicknessID);
						pp = NWDatabase.Database.Slabtribute_Thicknesses.FirstOrDefault(t => t.ThicknessID == extThicknessID);
					}
					if (pp != null)
					{
						return $"Overriding current settings from {pp.OverrideLayer.IfEmpty(pp.ExtThicknessID)} ({pp.ActualThickness.SlabDemensions()})";
					}
				}
				// Reached for any string without a parsable suffix or a resolvable row.
				return $"Overriding current settings from {layerName}";
			}
			return $"Not overriding current settings";
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return value;
		}
	}
}
