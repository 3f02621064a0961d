using System.Collections.Generic;
using System.Linq;

namespace GarteLio.Slabtributes
{
    /// <summary>
    /// A list of slabtribute choices, each with its own children.
    /// </summary>
    public class SlabtributeChoices : List<SlabtributeChoice>
    {
        /// <summary>
        /// The choices in this list and below it whose Path is the given one.
        /// </summary>
        public List<SlabtributeChoice> FindByPath(string path)
        {
            List<SlabtributeChoice> found = this.Where(choice => choice.Path == path).ToList();
            foreach (SlabtributeChoice choice in this.Where(choice => choice.Children != null))
            {
                found.AddRange(choice.Children.FindByPath(path));
            }
            return found;
        }
    }
}
