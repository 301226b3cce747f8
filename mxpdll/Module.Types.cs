// The native MXP library's types that the Module*.cs code names. The code only uses them as
// pointer targets (fields are reached by raw byte offsets), so each is an opaque empty struct;
// std holds the C++ standard library's template instantiations, named by what each holds.
internal struct _s__ThrowInfo { }
internal struct cElementManager { }
internal struct cEntityManager { }
internal struct chunk { }
internal struct closingTag { }
internal struct cMXPParser { }
internal struct cMXPProcessor { }
internal struct cMXPState { }
internal struct cResultHandler { }
internal struct flagStruct { }
internal struct formatStruct { }
internal struct gaugeStruct { }
internal struct HINSTANCE__ { }
internal struct imageStruct { }
internal struct internalWindowStruct { }
internal struct linkStruct { }
internal struct moveStruct { }
internal struct mxpResult { }
internal struct relocateStruct { }
internal struct RGB { }
internal struct sElement { }
internal struct sElementPart { }
internal struct sendStruct { }
internal struct sInternalElement { }
internal struct soundStruct { }
internal struct sParam { }
internal struct statStruct { }
internal struct varStruct { }
internal struct windowStruct { }

namespace std
{
    // std::string and the library pieces it uses
    internal struct @string
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct _String_base { }
    internal struct exception { }
    internal struct _Lockit { }
    internal struct _DebugHeapTag_t { }
    internal struct _DebugHeapString { }
    internal struct debug_heap_basic_string { }
    internal struct _Timevec { }
    internal struct locale { }
    internal struct bidirectional_iterator_tag { }
    internal struct string_less { }
    // map<string, ...> with its tree, value pair, node and allocators
    internal struct string_tree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct string_tree_val
    {
        internal struct _Node { }
    }
    internal struct string_tree_nod { }
    internal struct string_tree_pair { }
    internal struct string_tree_pair_allocator { }
    internal struct string_tree_node_allocator { }
    internal struct string_tree_nodeptr_allocator { }
    // A second map<string, ...>, the one the map wrapper string_map holds
    internal struct string_map { }
    internal struct string_map_tree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct string_map_tree_val
    {
        internal struct _Node { }
    }
    internal struct string_map_tree_nod { }
    internal struct string_map_pair { }
    internal struct string_map_pair_allocator { }
    internal struct string_map_node_allocator { }
    internal struct string_map_nodeptr_allocator { }
    // The element manager's maps (the name maps at offsets 0, 12 and 36), and the pairs their iterators give
    internal struct first_name_map { }
    internal struct first_name_tree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct first_name_pair { }
    internal struct second_name_map { }
    internal struct second_name_tree
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct second_name_pair { }
    internal struct other_map { }
    internal struct other_tree { }
    internal struct third_name_map { }
    internal struct third_name_tree
    {
        internal struct const_iterator { }
    }
    internal struct third_name_pair { }
    internal struct int_string_pair { }
    // list<chunk>, the parser's queue
    internal struct chunk_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct chunk_list_val
    {
        internal struct _Node { }
    }
    internal struct chunk_allocator { }
    internal struct chunk_list_node_allocator { }
    internal struct chunk_list_nodeptr_allocator { }
    // list<closingTag*>
    internal struct closing_tag_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct closing_tag_list_val
    {
        internal struct _Node { }
    }
    internal struct closing_tag_allocator { }
    internal struct closing_tag_list_node_allocator { }
    internal struct closing_tag_list_nodeptr_allocator { }
    // list<mxpResult*>, the result handler's queue
    internal struct result_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct result_list_val
    {
        internal struct _Node { }
    }
    internal struct result_allocator { }
    internal struct result_list_node_allocator { }
    internal struct result_list_nodeptr_allocator { }
    // list<sParam>, list<string> and list<sElementPart*>
    internal struct param_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct param_list_val
    {
        internal struct _Node { }
    }
    internal struct param_list_node_allocator { }
    internal struct string_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct string_list_val
    {
        internal struct _Node { }
    }
    internal struct string_list_node_allocator { }
    internal struct element_part_list
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct element_part_list_val
    {
        internal struct _Node { }
    }
    internal struct element_part_list_node_allocator { }
    // An allocator, copied like the containers' allocators; which one is not shown
    internal struct allocator { }
    // Only copied, with no use that shows more
    internal struct bl { }
    internal struct hl { }
}
