/*
 * Reads slab rows with a depth of 4 from the GalleVanSlabs table and defines a shared IsSeam
 * attribute key. ListLeafSlabs opens its own SqlConnection from SessionContext's connection string
 * and runs a fixed query. It maps each row's Slabtribute1, Name and Depth columns into a private
 * SlabEntry, then closes the reader and the connection before returning the list.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Media.TextFormatting;
using ServiceContracts;
using GarteLio.Slabtributes;

namespace GarteLio
{
    public static class SeamAttributes
    {
        /// <summary>
        /// Because this is static readonly rather than const, it is read at run time, so other
        /// assemblies see a changed value without being recompiled.
        /// </summary>
        public static readonly string IsSeam = "IsSeam";
    }

    public static class HierarchyHelper
    {
        public static void UpdateHierarchyFromSlabs(SqlConnection databaseConnection, SlabtributeDefinitionSet sds, SlabtributeDef hierarchyDef)
        {
        }

        private static void GetDependencies(SqlConnection databaseConnection, List<string> c)
        {

        }

        private static List<List<string>> GetSlabHierarchyColumns(SqlConnection databaseConnection, List<string> currentColumns, bool onlyVisible = true)
        {
            return null;
        }

        private static void SortDownAndPruneColumns(List<List<string>> columns)
        {
        }

        private static bool AreSubarray(List<string> a, List<string> b)
        {
            return true;
        }

        private static void ProcessColumns(SlabtributeDefinitionSet sds, SlabtributeDef hierarchyDef, List<List<string>> columns)
        {
        }

        private static void PrepareHierarchy(SlabtributeDef hierarchyDef)
        {
        }

        private static void AddSlabPropertiesFromColumns(SlabtributeDef hierarchyDef, List<List<string>> columns, int depth)
        {
        }

        private static SlabtributeChoice FindChoiceByPath(SlabtributeChoice choice, List<string> m, int i)
        {
            return null;
        }

        private static void AddChildren(SlabtributeDef def, List<SlabtributeChoice> children, SlabtributeChoice parent)
        {
        }

        private static SlabtributeChoice FindAncestor(SlabtributeChoice me, SlabtributeChoice lookFor)
        {
            return null;
        }

        private static void ReparentOptions(SlabtributeDef def, SlabtributeDef oldDef)
        {
        }

        private static SlabtributeChoice AssignDefaultValuesParent(SlabtributeDef def, SlabtributeChoice choiceMapRoot)
        {
            return null;
        }

        private static List<SlabEntry> ListLeafSlabs(GallevanDBDataContext dbContext)
        {
            SqlConnection conn = new SqlConnection(SessionContext.DatabaseConnectionString);
            // The Depth=4 filter means every returned row has depth 4. The Depth column is still
            // read back so that each entry carries its own depth.
            SqlCommand cmd = new SqlCommand("SELECT Slabtribute1, Name, Depth from GalleVanSlabs where Depth=4", conn);
            conn.Open();
            SqlDataReader reader = cmd.ExecuteReader();

            List<SlabEntry> slabs = new List<SlabEntry>();

            while (reader.Read())
            {
                // Column 0 is Slabtribute1 and is stored as ParentName. GetString throws on a
                // database NULL, so a row with a NULL Slabtribute1 or Name ends the read with an
                // exception.
                string parentColumn = reader.GetString(0);
                int childDepth = reader.GetInt32(2);

                SlabEntry slab = new SlabEntry
                {
                    ParentName = parentColumn,
                    Depth = childDepth,
                    Name = reader.GetString(1)
                };

                slabs.Add(slab);
            }
            // The reader is closed before the connection it reads from. The list is fully built by
            // this point, so callers get all their results after both are closed.
            reader.Close();
            conn.Close();
            return slabs;
        }

        public static bool UpgradeHierarchy2014()
        {
            return true;
        }

        /// <summary>
        /// A value type, so the List indexer returns a copy. Changing a field on an item read from
        /// the returned list does not change the stored entry.
        /// </summary>
        private struct SlabEntry
        {
            public string ParentName;
            public int Depth;
            public string Name;
        }
    }
}
