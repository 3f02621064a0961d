/*
 * Builds one slab in memory for a brand and writes it to a file. The constructor creates a
 * DiskSlab with an empty identifier, empty attribute data and the brand's attribute definitions.
 * SetProperties copies editable named values into those attributes. SetImage, SetMarkup and
 * SetUnusable each attach an image and replace the slab's defined regions with a single region.
 * They can also record whether location marks were found. Save stamps FILE_ID from the file name
 * at write time, so it reflects the last name saved to.
 */
using Imaging;
using TelbeRo;
using GarteLio;
using GarteLio.XMLtributes;
using Gallevan;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using static GarteLio.XMLtributes.XMLtributeDefinitionSet;

namespace PrideTra
{
    public class QueuedSlab
    {
        private DiskSlab slab;
        private SlabtributeDefinitionSet definitionSet;

        public QueuedSlab(int brandID)
        {
            slab = new DiskSlab();
            slab.SetIdentifier(Guid.Empty);
            slab.SetBrandID(brandID);
            slab.SetXMLtributes(new XMLtributeData());
            definitionSet = XMLtributeManager.Instance().Slabtributes(brandID, true).SlabtributeDefinitions;
        }

        /// <summary>
        /// Names with no definition, read-only definitions and UNCLASSIFIED ones are skipped
        /// silently. Each value is stored as its ToString() text, so a null value throws.
        /// </summary>
        public void SetProperties(Dictionary<string, object> properties)
        {
            foreach (string key in properties.Keys)
            {
                var definition = definitionSet.GetByName(key);
                if (definition != null && !definition.ReadOnly && definition.Category != KnownXMLtributeCategories.UNCLASSIFIED)
                {
                    var value = properties[key].ToString();

                    // Glossary values are nested under one compound element for the root glossary
                    // element. That element is created on first need, with the current time and
                    // the glossary definition's log level, and then reused.
                    if (definition.IsFromGlossary())
                    {
                        var glossaryPart = slab.XMLtributes.GetData(definitionSet.RootGlossaryElement);

                        if (glossaryPart == null)
                        {
                            glossaryPart = new XMLtributeData.CompoundElementData(definitionSet.RootGlossaryElement, null, DateTime.Now,
                                definitionSet.GetGlossaryDefinition(definitionSet.RootGlossaryElement).LogLevel);
                            slab.XMLtributes.AddOrReplace(glossaryPart);
                        }

                        glossaryPart.AddOrReplace(definitionSet.GetByName(definition.Name), value);
                    }
                    else
                    {
                        slab.XMLtributes.AddOrReplace(definitionSet.GetByName(definition.Name), value);
                    }
                }
            }
        }

        /// <summary>
        /// The location-mark search only records a found flag; the edited bitmap and the mark list
        /// it yields are discarded.
        /// </summary>
        public void SetImage(Bitmap image, Color backgroundColor, double mmPixelScale, PointF origin, bool findLocationMarks = false)
        {
            if (findLocationMarks)
            {
                FindLocationMarks(image, backgroundColor);
            }
            // The usable region covers the whole image in pixels, scaled by mmPixelScale. For
            // example, a 4000 by 2000 image at 0.8 gives a polygon from (0,0) to (4000,2000) at
            // origin with scale 0.8000. Values are formatted with F2/F4 in the invariant culture.
            DefinedRegion usable = DefinedRegion.Parse(FormattableString.Invariant($"<DefinedRegion><RegionType>Usable</RegionType><Location><X>{origin.X:F2}</X><Y>{origin.Y:F2}</Y></Location><Scalex>{mmPixelScale:F4}</Scalex><Scaley>{mmPixelScale:F4}</Scaley><Rotation>0</Rotation><Path><PolygonPoint><X>0</X><Y>0</Y></PolygonPoint><PolygonPoint><X>0</X><Y>{image.Height }</Y></PolygonPoint><PolygonPoint><X>{image.Width}</X><Y>{image.Height}</Y></PolygonPoint><PolygonPoint><X>{image.Width}</X><Y>0</Y></PolygonPoint></Path><Enabled>true</Enabled></DefinedRegion>"));
            // Any earlier regions are replaced, not added to.
            slab.DefinedRegions = new[] { usable };
            slab.SetImage(image);
        }

        private void SetLocationMarksFound(bool found)
        {
            // The attribute is written only when marks are found. A false result leaves any
            // earlier LOCATIONMARKSFOUND value in place.
            if (found)
            {
                slab.XMLtributes.AddOrReplace(new XMLtributeData.StringData("LOCATIONMARKSFOUND", 
                    found.ToString()));
            }
        }

        public void SetMarkup(Bitmap image, Color backgroundColor, bool findLocationMarks = false)
        {
            slab.SetImage(image);

            // A fresh random ID is assigned on every call.
            slab.ID = Guid.NewGuid();
            if(findLocationMarks)
            {
                FindLocationMarks(image, backgroundColor);
            }

            // The Primary region uses fixed coordinates at scale 1, regardless of the image's
            // size.
            slab.DefinedRegions = new[] { DefinedRegion.Parse("<DefinedRegion><RegionType>Primary</RegionType><Location><X>10</X><Y>18</Y></Location><Scalex>1</Scalex><Scaley>1</Scaley><Rotation>0</Rotation><Path><PolygonPoint><X>0</X><Y>0</Y></PolygonPoint><PolygonPoint><X>0</X><Y>530</Y></PolygonPoint><PolygonPoint><X>3190</X><Y>530</Y></PolygonPoint><PolygonPoint><X>3190</X><Y>0</Y></PolygonPoint></Path><Enabled>true</Enabled></DefinedRegion>") };
        }

        public void SetUnusable(Bitmap image, Color backgroundColor)
        {
            slab.SetImage(image);

            slab.ID = Guid.NewGuid();

            // Same fixed Primary region as SetMarkup, with no location-mark search.
            slab.DefinedRegions = new[] { DefinedRegion.Parse("<DefinedRegion><RegionType>Primary</RegionType><Location><X>10</X><Y>18</Y></Location><Scalex>1</Scalex><Scaley>1</Scaley><Rotation>0</Rotation><Path><PolygonPoint><X>0</X><Y>0</Y></PolygonPoint><PolygonPoint><X>0</X><Y>530</Y></PolygonPoint><PolygonPoint><X>3190</X><Y>530</Y></PolygonPoint><PolygonPoint><X>3190</X><Y>0</Y></PolygonPoint></Path><Enabled>true</Enabled></DefinedRegion>") };
        }

        public bool Save(string fileName)
        {
            // FILE_ID is the file name without its folder or extension, so "C:\q\A123.slab" gives
            // "A123".
            slab.XMLtributes.AddOrReplace(new XMLtributeData.StringData("FILE_ID", 
                Path.GetFileNameWithoutExtension(fileName)));
            // True only when the slab export reports ExportStatus.Success.
            return slab.Save(fileName, true) == GarteLio.Slab.ExportStatus.Success;
        }

        private void FindLocationMarks(Bitmap image, Color backgroundColor, out EditableBitmap editableBitmap, out List<List<Point>> locationMarks)
        {
            SetLocationMarksFound(image.FindLocationMarks(backgroundColor, out editableBitmap, out locationMarks));
        }

        /// <summary>
        /// Wraps the out-parameter overload and returns only the editable bitmap, dropping the mark
        /// list.
        /// </summary>
        private EditableBitmap FindLocationMarks(Bitmap image, Color backgroundColor)
        {
            FindLocationMarks(image, backgroundColor, out EditableBitmap editableBitmap, out List<List<Point>> locationMarks);
            return editableBitmap;
        }
    }
}
