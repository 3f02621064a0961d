using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace GarteLio
{
    /// <summary>
    /// Database text forms of layout data.
    /// </summary>
    public static class Database
    {
        /// <summary>
        /// The remnants kept from a production layout as JSON: each remnant's row ID and outline points.
        /// </summary>
        public static string ProductionRemnantListAsJSON(List<NestContour> remnants)
        {
            return JsonConvert.SerializeObject(remnants.Select(r => new { r.uid, points = r.points.Select(p => new { p.x, p.y }) }));
        }
    }
}
