// Stands in for MWControlSuite's MWTreeNodeWrapper, not served here: the object a tree node's Tag holds, carrying the
// core object the node shows.
namespace MWControlSuite
{
    public class MWTreeNodeWrapper
    {
        public object CoreObject { get; set; }
    }
}
