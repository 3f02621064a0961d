/*
 * Records where a slab sits by walking a slabtribute choice up through its parents. The choice
 * names are joined root-first with '/' into a breadcrumb, which is written to the database with or
 * without the location name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace GarteLio
{
    public static class InventoryHelper
    {
        public static bool UpdateSlabLocation(SqlConnection connection, string inventoryID, string view, SlabtributeChoice location, bool updatePosition)
        {
            List<SlabtributeChoice> treeViewPath        = BuildTreeViewPath(location);

            string                  breadcrumb = BuildBreadcrumb(treeViewPath);

            // True writes both the location name and the breadcrumb; false changes only the
            // breadcrumb. The method returns true either way.
            if (updatePosition)
                ServiceContracts.GallevanDBDataContext.UpdateSlabLocationAndBreadCrumb(connection, inventoryID, view, location.Name, breadcrumb);
            else
                ServiceContracts.GallevanDBDataContext.UpdateSlabBreadCrumb(connection, inventoryID, view, breadcrumb);

            return true;
        }

        private static List<SlabtributeChoice> BuildTreeViewPath(SlabtributeChoice stc)
        {
            List<SlabtributeChoice> treeView            = new List<SlabtributeChoice>();

            treeView.Add(stc);

            Guid parentGUIID = stc.Parent;

            // The walk stops at an empty Parent or at a parent ID missing from ChoiceDictionary;
            // in the second case the path starts at the highest choice found.
            while (!parentGUIID.Equals(Guid.Empty))
            {
                if (AppConstants.slabtributeDefinitions.ChoiceDictionary.TryGetValue(parentGUIID, out SlabtributeChoice parentChoice))
                {
                    treeView.Add(parentChoice);

                    parentGUIID = parentChoice.Parent;
                }
                else
                    break;
            }

            // Entries were added leaf-first, so reversing puts the root first. For example, Rack 3
            // under Bay A under Warehouse becomes Warehouse/Bay A/Rack 3.
            treeView.Reverse();

            return treeView;
        }

        private static string BuildBreadcrumb(List<SlabtributeChoice> treeViewPath)
        {
            return String.Join("/", treeViewPath.Select(current => current.Name));
        }
    }
}
