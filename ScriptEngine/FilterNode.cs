namespace ScriptEngine
{
    using System.Windows.Forms;
    
    /// <summary>
    /// This is the class that's used in the tree.
    /// </summary>
    public class FilterNode : TreeNode
    {
        public Filter filter;

        /// <summary>
        /// The node's text is set once from the filter's title and does not follow later changes.
        /// </summary>
        public FilterNode(Filter _filter) : base(_filter.title)
        {
            filter = _filter;
        }
    }
}
