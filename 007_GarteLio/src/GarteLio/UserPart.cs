/*
 * A reserved area whose SourceDigitalTemplate getter uses the name of MainPage's current template
 * when that template's UID matches the one recorded on this area. If there is no match, it falls
 * back to a value from setup.xml in the current slab folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PririRen;
using GarviZo;
using ObveRex;
using ValtaVel;
using SOLNEBEX_DBLib.Database;

namespace GarteLio;

public class UserPart : ReservedArea
{
	public override string SourceDigitalTemplate
	{
		get
		{
			if (base.hasSourceDigitalTemplate)
			{
				var sourceDigitalTemplate = MainPage.SourceDigitalTemplate;
				if (sourceDigitalTemplate?.UID == base.SourceDigitalTemplateUID)
				{
					return sourceDigitalTemplate.Name;
				}
			}
			SlabSetup setup = SetupDataFile.LoadFromPath<SlabSetup>(MainPage.Setup.CurrentSlabFolder.Path + "/setup.xml");
			// Names containing Part_S give the slab's full width, and every other name gives its
			// length, both as text.
			if (base.Name.Contains("Part_S"))
			{
				return setup.FullWidth.ToString();
			}
			return setup.Length.ToString();
		}
	}

	public UserPart()
	{
	}

	public UserPart(ObveRex.Region r)
		: base(r)
	{
	}

	public UserPart(ReservedArea ra)
		: base(ra)
	{
	}

	public UserPart(BasicL2D l2d)
		: base(l2d)
	{
	}

	public UserPart(List<BasicPoint> polygon)
		: base(polygon)
	{
	}

	public UserPart(BasicPoint min, BasicPoint max)
		: base(min, max)
	{
	}

	public UserPart(BasicRectangle2D rect, Dictionary<string, object> attributes = null)
		: base(rect, attributes)
	{
	}

	public override object Clone()
	{
		return null;
	}

	public override void RenderFill(IGeometryRenderer renderer, Color color)
	{
		// Delegates to the overload below with finalOrientation set to true; that overload's body
		// is empty, so nothing is filled.
		RenderFill(renderer, color, finalOrientation: true);
	}

	public override void RenderFill(IGeometryRenderer renderer, Color color, bool finalOrientation)
	{
	}
}
