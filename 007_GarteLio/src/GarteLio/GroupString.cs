using System.Collections.Generic;
using System.Linq;

namespace GarteLio
{
    /// <summary>
    /// Named values, kept in the order they were added, that print as one line: "Name=value, ...".
    /// </summary>
    public class GroupString : List<KeyValuePair<string, object>>
    {
        public void Add(string name, object value)
        {
            Add(new KeyValuePair<string, object>(name, value));
        }

        public override string ToString()
        {
            return string.Join(", ", this.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
