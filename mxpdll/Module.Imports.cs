// The native functions and overloads the Module*.cs code calls but that are not in those files.
// They are declared as Module.cs declares the C runtime's (extern, no body). None of them is
// reached on this platform: Mxp's entry points (Module.Entry.cs) run the managed stand-in engine,
// and no code path from them calls into the library's internals.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module
{
    /// <summary>
    /// Each declaration is extern with MethodImplOptions.Unmanaged and no DllImport, so it gives
    /// only a signature the runtime must bind to native code. PreserveSig returns the native result
    /// as is, and SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementManagerDestruct(cElementManager* manager);

    /// <summary>
    /// All parameters are raw pointers, so callers must pass memory that keeps a fixed address for
    /// the whole call, such as unmanaged storage or a fixed block. The void return means nothing
    /// can come back through the signature.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void InternalElementDestruct(sInternalElement* element);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementDestruct(sElement* element);

    /// <summary>
    /// This takes the same cElementManager pointer as ElementManagerDestruct and returns nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void bod(cElementManager* manager);

    /// <summary>
    /// The three StringConstruct overloads differ only in argument count, one, two or four, and C#
    /// picks one by that count. In each, the first argument is the string storage being set up.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringConstruct(std.@string* text);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringConstruct(std.@string* text, std.@string* other);

    /// <summary>
    /// offset and count are uint, so an int that is negative and cast unchecked becomes huge: -1
    /// turns into 4294967295.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringConstruct(std.@string* text, std.@string* other, uint offset, uint count);

    /// <summary>
    /// The sbyte* parameters here and below carry 8-bit characters, not UTF-16 chars. A C# string
    /// must first be converted to a byte buffer and that buffer fixed before its address is passed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string.const_iterator* StringConstIteratorConstruct(std.@string.const_iterator* iterator, sbyte* ptr);

    /// <summary>
    /// Copy construct and assign both take the target first and the source second.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ThirdNameTreeCopyConstruct(std.third_name_tree* tree, std.third_name_tree* other);

    /// <summary>
    /// This has the same target-then-source order as the copy constructor above, with a void
    /// return.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ThirdNameTreeAssign(std.third_name_tree* tree, std.third_name_tree* other);

    /// <summary>
    /// The Count entries take the key as a pointer to a string object, not as a character pointer,
    /// and return an unsigned count.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint ThirdNameTreeCount(std.third_name_tree* tree, std.@string* key);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint FirstNameTreeCount(std.first_name_tree* tree, std.@string* key);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint SecondNameTreeCount(std.second_name_tree* tree, std.@string* key);

    /// <summary>
    /// The iterator constructors from here to FirstNameTreeIteratorConstruct take the storage to
    /// fill first and the node as an int rather than a typed pointer. Each returns a pointer of the
    /// iterator's own type.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.second_name_tree.iterator* SecondNameTreeIteratorConstruct(std.second_name_tree.iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.param_list.iterator* ParamListIteratorConstruct(std.param_list.iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.param_list.const_iterator* ParamListConstIteratorConstruct(std.param_list.const_iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.third_name_tree.const_iterator* ThirdNameTreeConstIteratorConstruct(std.third_name_tree.const_iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_list.const_iterator* StringListConstIteratorConstruct(std.string_list.const_iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_list.iterator* StringListIteratorConstruct(std.string_list.iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.element_part_list.iterator* ElementPartListIteratorConstruct(std.element_part_list.iterator* iterator, int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.first_name_tree.iterator* FirstNameTreeIteratorConstruct(std.first_name_tree.iterator* iterator, int node);

    /// <summary>
    /// The (count, character) order differs from CharTraitsAssign, which takes the destination
    /// first and then the count and character.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringAppend(std.@string* text, uint count, sbyte ch);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringAssign(std.@string* text, std.@string* other);

    /// <summary>
    /// The mutable string iterator is built from an sbyte* position, like the const one above.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string.iterator* StringIteratorConstruct(std.@string.iterator* iterator, sbyte* ptr);

    /// <summary>
    /// The Equals entries compare two iterators passed by pointer and return bool; both pointers
    /// must refer to initialised iterators.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool StringConstIteratorEquals(std.@string.const_iterator* iterator, std.@string.const_iterator* other);

    /// <summary>
    /// The Next/Prev entries return the address of a node pointer rather than the pointer itself.
    /// One dereference gives the neighbour node, and storing through the result changes the link.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.element_part_list_val._Node** ElementPartListNodeNext(std.element_part_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.element_part_list_val._Node** ElementPartListNodePrev(std.element_part_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementPartListTidy(std.element_part_list* list);

    /// <summary>
    /// Deallocate takes a count of nodes while Destroy takes a single node. Both need the allocator
    /// object as their first argument.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementPartListNodeAllocDeallocate(std.element_part_list_node_allocator* allocator, std.element_part_list_val._Node* node, uint count);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementPartListNodeAllocDestroy(std.element_part_list_node_allocator* allocator, std.element_part_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_list_val._Node** StringListNodeNext(std.string_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_list_val._Node** StringListNodePrev(std.string_list_val._Node* node);

    /// <summary>
    /// Unlike the Next/Prev entries, the value accessor takes its node as an int and returns a
    /// string pointer directly.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* StringListNodeValue(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringListTidy(std.string_list* list);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringListNodeAllocDeallocate(std.string_list_node_allocator* allocator, std.string_list_val._Node* node, uint count);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringListNodeAllocDestroy(std.string_list_node_allocator* allocator, std.string_list_val._Node* node);

    /// <summary>
    /// Erase takes the subtree root as an int, while Tidy below takes only the tree.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ThirdNameTreeErase(std.third_name_tree* tree, int root);

    /// <summary>
    /// Leftmost, Rightmost and Root return untyped void**, so callers must cast the result to the
    /// tree's node type before use.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** ThirdNameTreeLeftmost(std.third_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** ThirdNameTreeRightmost(std.third_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** ThirdNameTreeRoot(std.third_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ThirdNameTreeTidy(std.third_name_tree* tree);

    /// <summary>
    /// StringLess needs a comparer object pointer as well as the two strings, and returns bool for
    /// left ordered before right.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool StringLess(std.string_less* less, std.@string* left, std.@string* right);

    /// <summary>
    /// The first tree has only Leftmost and Tidy here, while the second and third trees also have
    /// Rightmost and Root.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** FirstNameTreeLeftmost(std.first_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void FirstNameTreeTidy(std.first_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void SecondNameTreeErase(std.second_name_tree* tree, int root);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** SecondNameTreeLeftmost(std.second_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** SecondNameTreeRightmost(std.second_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** SecondNameTreeRoot(std.second_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void SecondNameTreeTidy(std.second_name_tree* tree);

    /// <summary>
    /// OtherTreeTidy takes its own tree type, other_tree, and is the only entry for that type.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void OtherTreeTidy(std.other_tree* tree);

    /// <summary>
    /// This returns a pointer to a second_name_pair, so a caller reads key and value through the
    /// iterator without copying the pair.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.second_name_pair* SecondNameTreeConstIteratorValue(std.second_name_tree.const_iterator* iterator);

    /// <summary>
    /// This constructor takes only the iterator, with no node, unlike the int-node constructors
    /// above.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void SecondNameTreeConstIteratorConstruct(std.second_name_tree.const_iterator* iterator);

    /// <summary>
    /// Increment and Equals together let a caller walk from one const iterator to another,
    /// comparing after each step.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void SecondNameTreeConstIteratorIncrement(std.second_name_tree.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool SecondNameTreeConstIteratorEquals(std.second_name_tree.const_iterator* iterator, std.second_name_tree.const_iterator* other);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.param_list_val._Node** ParamListNodeNext(std.param_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.param_list_val._Node** ParamListNodePrev(std.param_list_val._Node* node);

    /// <summary>
    /// ParamListNodeValue returns an sParam pointer from an int node, like the string-list value
    /// accessor.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sParam* ParamListNodeValue(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ParamListTidy(std.param_list* list);

    /// <summary>
    /// These mirror the string-list allocator pair: a counted deallocate and a single-node destroy,
    /// each taking the allocator first.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ParamListNodeAllocDeallocate(std.param_list_node_allocator* allocator, std.param_list_val._Node* node, uint count);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ParamListNodeAllocDestroy(std.param_list_node_allocator* allocator, std.param_list_val._Node* node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool ParamListConstIteratorEquals(std.param_list.const_iterator* iterator, std.param_list.const_iterator* other);

    /// <summary>
    /// Deref returns a pointer to a third_name_pair, and Step below advances the iterator in place
    /// with a void return.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.third_name_pair* ThirdNameTreeConstIteratorDeref(std.third_name_tree.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool ThirdNameTreeConstIteratorEquals(std.third_name_tree.const_iterator* iterator, std.third_name_tree.const_iterator* other);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ThirdNameTreeConstIteratorStep(std.third_name_tree.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementPartListConstIteratorConstruct(std.element_part_list.const_iterator* iterator);

    /// <summary>
    /// This returns sElementPart**, the address of the list slot, so one dereference gives the
    /// element part pointer stored in the list.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sElementPart** ElementPartListConstIteratorValue(std.element_part_list.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ElementPartListConstIteratorIncrement(std.element_part_list.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool ElementPartListConstIteratorEquals(std.element_part_list.const_iterator* iterator, std.element_part_list.const_iterator* other);

    /// <summary>
    /// FirstNameTreeIteratorDeref works on a mutable iterator, while the increment and equality
    /// entries below take const iterators.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.first_name_pair* FirstNameTreeIteratorDeref(std.first_name_tree.iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void FirstNameTreeConstIteratorConstruct(std.first_name_tree.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void FirstNameTreeConstIteratorIncrement(std.first_name_tree.const_iterator* iterator);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool FirstNameTreeConstIteratorEquals(std.first_name_tree.const_iterator* iterator, std.first_name_tree.const_iterator* other);

    /// <summary>
    /// CharTraitsCopy and CharTraitsMove share the (dest, source, count) order, and count is in
    /// bytes because the elements are sbyte.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void CharTraitsCopy(sbyte* dest, sbyte* source, uint count);

    /// <summary>
    /// CharTraitsCompare returns an int whose sign gives the order of the two byte ranges over
    /// count bytes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int CharTraitsCompare(sbyte* left, sbyte* right, uint count);

    /// <summary>
    /// CharTraitsLength takes only a character pointer and returns a uint length.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint CharTraitsLength(sbyte* chars);

    /// <summary>
    /// StringSize and StringLength further down have the same uint-returning signature over a
    /// string pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint StringSize(std.@string* text);

    /// <summary>
    /// StringSetLength returns nothing, so the new length can be confirmed only through StringSize
    /// or StringLength.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringSetLength(std.@string* text, uint length);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void CharTraitsAssign(sbyte* dest, uint count, sbyte ch);

    /// <summary>
    /// StringGrow returns bool and takes the wanted size as uint along with a trim flag.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern bool StringGrow(std.@string* text, uint newSize, bool trim);

    /// <summary>
    /// StringConstPtr, StringCStr and StringPtr all map a string pointer to an sbyte pointer to its
    /// characters.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* StringConstPtr(std.@string* text);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void CharTraitsMove(sbyte* dest, sbyte* source, uint count);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void cid(std.bl* target, std.bl* other);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* StringCStr(std.@string* text);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringDestruct(std.@string* text);

    /// <summary>
    /// EntityManagerDestruct takes a cEntityManager pointer, a different type from the element
    /// manager entries at the top.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void EntityManagerDestruct(cEntityManager* entities);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint StringLength(std.@string* text);

    /// <summary>
    /// PairDestruct works on a string_tree_pair, and NodeKey below returns a string pointer from a
    /// string_tree node.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void PairDestruct(std.string_tree_pair* pair);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.@string* NodeKey(std.string_tree_val._Node* node);

    /// <summary>
    /// TreeLeftmost returns a typed Node**, while MapNewHead returns a plain Node*.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_tree_val._Node** TreeLeftmost(std.string_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_tree_val._Node* MapNewHead(std.string_tree* tree);

    /// <summary>
    /// The parser, processor and state each have their own destruct entry, each taking a pointer to
    /// that object.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ParserDestruct(cMXPParser* parser);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void NativeProcessorDestruct(cMXPProcessor* processor);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StateDestruct(cMXPState* state);

    /// <summary>
    /// RGB is passed by value, so the callee gets its own copy of the colour.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StateSetColor(cMXPState* state, RGB color);

    /// <summary>
    /// StateFlushText takes only the state pointer and returns nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StateFlushText(cMXPState* state);

    /// <summary>
    /// StringMapTreeTidy takes the whole tree, while the node helpers below take int nodes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringMapTreeTidy(std.string_map_tree* tree);

    /// <summary>
    /// StringMapNodeIsNil returns an sbyte pointer, not a bool, so a caller must dereference it to
    /// test the flag.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* StringMapNodeIsNil(int node);

    /// <summary>
    /// Left, Parent and Right return addresses of link fields, while SubtreeMax and SubtreeMin
    /// return node pointers directly.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node** StringMapNodeLeft(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node** StringMapNodeParent(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node** StringMapNodeRight(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node* StringMapSubtreeMax(int node);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node* StringMapSubtreeMin(int node);

    /// <summary>
    /// StringMapTreeNewHead mirrors MapNewHead for the string map tree type.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.string_map_tree_val._Node* StringMapTreeNewHead(std.string_map_tree* tree);

    /// <summary>
    /// The Allocate entries take a node count and an int hint and return a single node pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.closing_tag_list_val._Node* AllocateClosingTagListNodes(uint count, int hint);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std.result_list_val._Node* AllocateResultListNodes(uint count, int hint);

    /// <summary>
    /// ResultHandlerDestruct takes only the handler pointer and returns nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ResultHandlerDestruct(cResultHandler* handler);

    /// <summary>
    /// CreateGaugeResult takes the handler, three string pointers and an RGB by value, and returns
    /// an mxpResult pointer of the type that ResultHandlerAddToList accepts.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern mxpResult* CreateGaugeResult(cResultHandler* handler, std.@string* variable, std.@string* maxvariable, std.@string* caption, RGB color);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ResultHandlerAddToList(cResultHandler* handler, mxpResult* result);

    /// <summary>
    /// ResultListFront returns the address of the front slot, and ResultListPopFront returns
    /// nothing. The front result must therefore be read before it is popped.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern mxpResult** ResultListFront(std.result_list* list);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ResultListPopFront(std.result_list* list);

    /// <summary>
    /// LocaleFacetIncref takes its facet as an int rather than a pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void LocaleFacetIncref(int facet);

    /// <summary>
    /// The debug-heap string copy constructor takes the target first and the source second.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void DebugHeapBasicStringCopyConstruct(std.debug_heap_basic_string* text, std.debug_heap_basic_string* other);

    /// <summary>
    /// Here newSize is an int, not a uint as in StringGrow, and it comes with a bool flag.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void DebugHeapBasicStringTidy(std.debug_heap_basic_string* text, bool built, int newSize);

    /// <summary>
    /// This is the const-named form of ThirdNameTreeLeftmost, with the same untyped void** return.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void** ThirdNameTreeLeftmostConst(std.third_name_tree* tree);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* StringPtr(std.@string* text);

    /// <summary>
    /// The @ prefix lets the keyword new serve as a method name, as it does for std.@string. The
    /// call takes a uint size and a placement pointer and returns void*.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* @new(uint size, void* place);

}
