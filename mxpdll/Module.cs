/*
 * Declares unmanaged entry points for C runtime memory, string, character, exception, locking and
 * threading routines, and builds on them small helpers that work on native object layouts through
 * raw pointers and fixed byte offsets. Addresses are handled as int, so these offsets describe a
 * layout with 4-byte pointers. Most helpers wrap containers (strings, linked lists with a head
 * node pointer at offset 4, and trees with a head pointer at offset 4), offering begin, end, clear
 * and iterator functions that write into caller-supplied storage and return it. Destruct functions
 * forward to a Tidy routine or StringDestruct, and Delete functions pair a destructor with an
 * optional delete. An element manager keeps name tables at offsets 0, 12 and 36 and a state
 * pointer at offset 52.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal unsafe partial class Module
{
    /// <summary>
    /// None of these externs has a managed body: MethodImplOptions.Unmanaged marks the
    /// implementation as native code, PreserveSig passes values through as declared, and
    /// SuppressUnmanagedCodeSecurity skips the runtime's security check for unmanaged calls. Sizes
    /// and counts are passed as 32-bit uint.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* @new(uint size);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void delete(void* memory);

    /// <summary>
    /// Standard atoi: converts the leading decimal digits of a null-terminated string to int.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int atoi(sbyte* text);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringThrowOutOfRange(std._String_base* text);

    /// <summary>
    /// memcpy requires source and destination not to overlap. Use memmove when they may.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memcpy(void* dest, void* source, uint count);

    /// <summary>
    /// strlen counts bytes up to the terminating zero, which is not included in the count.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint strlen(sbyte* text);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __CxxUnregisterExceptionObject(void* frameInfo, int rethrow);

    /// <summary>
    /// _CxxThrowException raises a native C++ exception described by throwInfo. It does not return
    /// normally.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* frameInfo);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxDetectRethrow(void* exceptionPointers);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildCopy);

    /// <summary>
    /// memmove allows overlapping ranges, unlike memcpy.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memmove(void* dest, void* source, uint count);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringThrowLengthError(std._String_base* text);

    /// <summary>
    /// memset stores the low byte of value into each of the count bytes and returns dest.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memset(void* dest, int value, uint count);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* ExceptionConstruct(exception* ex);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ExceptionDestruct(exception* ex);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void DebugHeapFree(void* memory);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* ExceptionConstruct(exception* ex, exception* other);

    /// <summary>
    /// memcmp returns a negative, zero or positive int from the first differing byte, compared as
    /// unsigned.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int memcmp(void* left, void* right, uint count);

    /// <summary>
    /// These character routines take an int that must be representable as unsigned char or be EOF,
    /// so a negative sbyte should be converted before it is passed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int isxdigit(int ch);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int tolower(int ch);

    /// <summary>
    /// strcpy copies through the terminator, so dest needs strlen(source) + 1 bytes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* strcpy(sbyte* dest, sbyte* source);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* DebugHeapAlloc(uint size);

    /// <summary>
    /// memchr returns the first matching byte within count bytes, or null.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memchr(void* memory, int value, uint count);

    /// <summary>
    /// The C runtime's DLL entry point. dwReason tells it whether a process or thread is attaching
    /// or detaching.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int _DllMainCRTStartup(void* hModule, uint dwReason, void* lpvReserved);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void Sleep(uint milliseconds);

    /// <summary>
    /// InterlockedExchange stores value atomically and returns the value target held before.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int InterlockedExchange(int* target, int value);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint GetCurrentThreadId();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void LockitDestruct(std._Lockit* lockit);

    /// <summary>
    /// LockitConstruct takes the lock selected by kind, and LockitDestruct releases it. They must
    /// be called in pairs around the guarded code.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std._Lockit* LockitConstruct(std._Lockit* lockit, int kind);

    /// <summary>
    /// This DebugHeapAlloc overload also takes a tag plus the file and line of the call, while the
    /// overload above takes only a size.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* DebugHeapAlloc(uint size, std._DebugHeapTag_t* tag, sbyte* file, int line);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void free(void* memory);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int toupper(int ch);

    /// <summary>
    /// Copy-constructs result from the state's string at offset 56, then returns result so the
    /// caller can use it in place.
    /// </summary>
    public static std.@string* bmk(cMXPState* state, std.@string* result)
    {
        // result should be raw storage. StringConstruct builds a new string there, and nothing
        // destroys whatever was there before.
        StringConstruct(result, (std.@string*)((int)state + 56));
        return result;
    }

    public static int bml(cMXPState* state)
    {
        // Reads the 4-byte int at byte offset 84 of the state and returns it unchanged.
        return *(int*)((int)state + 84);
    }

    public static void FirstNameMapDestruct(std.first_name_map* map)
    {
        // The map is passed as its tree at the same address, so the tree must start at offset 0 of
        // the map. The three map destructors below rely on the same layout.
        FirstNameTreeDestruct((std.first_name_tree*)map);
    }

    public static void SecondNameMapDestruct(std.second_name_map* map)
    {
        SecondNameTreeDestruct((std.second_name_tree*)map);
    }

    public static void OtherMapDestruct(std.other_map* map)
    {
        OtherTreeDestruct((std.other_tree*)map);
    }

    public static void ThirdNameMapDestruct(std.third_name_map* map)
    {
        ThirdNameTreeDestruct((std.third_name_tree*)map);
    }

    /// <summary>
    /// Deleting-destructor pattern. The object is always destroyed, but its memory is freed only
    /// when bit 0 of flags is set. Passing 0 suits storage the caller owns.
    /// </summary>
    public static void* DeleteEntityManager(cEntityManager* entities, uint flags)
    {
        // The destructor runs before delete, so delete only releases memory that has already been
        // torn down.
        EntityManagerDestruct(entities);
        // Only the low bit is tested. For example, flags = 3 frees and flags = 2 does not.
        if ((flags & 1) != 0)
        {
            delete(entities);
        }
        // The pointer is returned even after delete, so callers must not use the result when they
        // passed an odd flags value.
        return entities;
    }

    /// <summary>
    /// Same flag rule as above: always destroyed, freed only when bit 0 of flags is set.
    /// </summary>
    public static void* DeleteParser(cMXPParser* parser, uint flags)
    {
        // Order matters as in DeleteEntityManager. With flags = 0 the parser is torn down but its
        // storage stays with the caller.
        ParserDestruct(parser);
        if ((flags & 1) != 0)
        {
            delete(parser);
        }
        return parser;
    }

    /// <summary>
    /// Same flag rule: InternalElementDestruct always runs, and memory is freed only when bit 0 of
    /// flags is set.
    /// </summary>
    public static void* DeleteInternalElement(sInternalElement* element, uint flags)
    {
        // With flags = 1, InternalElementDestruct runs and then delete releases the element's
        // memory.
        InternalElementDestruct(element);
        if ((flags & 1) != 0)
        {
            delete(element);
        }
        return element;
    }

    public static void bmw(cElementManager* manager)
    {
        *(int*)((int)manager + 48) = 0;
        // The int at offset 48 is cleared before bod runs, so bod sees 0 in that field.
        bod(manager);
    }

    /// <summary>
    /// Only the pointer is stored and nothing is copied, so state must stay alive as long as this
    /// manager may use it.
    /// </summary>
    public static void ElementManagerSetState(cElementManager* manager, cMXPState* state)
    {
        *(int*)((int)manager + 52) = (int)state;
    }

    /// <summary>
    /// The first table is read at the manager's own address, the others at offsets 12 and 36. Only
    /// a nonzero count is tested, so a count of 2 gives the same true as a count of 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasName(cElementManager* manager, std.@string* name)
    {
        // The || chain stops at the first nonzero lookup, so later tables are not searched once
        // one matches.
        return FirstNameTreeCount((std.first_name_tree*)manager, name) != 0 || SecondNameTreeCount((std.second_name_tree*)((int)manager + 12), name) != 0 || ThirdNameTreeCount((std.third_name_tree*)((int)manager + 36), name) != 0;
    }

    /// <summary>
    /// Same as ElementManagerHasName but leaves out the table at offset 0, so a name found only there gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasNameAfterFirst(cElementManager* manager, std.@string* name)
    {
        // For example, a name held only in the table at offset 36 fails the first count and then
        // passes the second.
        return SecondNameTreeCount((std.second_name_tree*)((int)manager + 12), name) != 0 || ThirdNameTreeCount((std.third_name_tree*)((int)manager + 36), name) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasNameInFirst(cElementManager* manager, std.@string* name)
    {
        // Searches only offset 0. Combined with || with ElementManagerHasNameAfterFirst, it gives
        // the same answer as ElementManagerHasName.
        return FirstNameTreeCount((std.first_name_tree*)manager, name) != 0;
    }

    public static void ChunkDestruct(chunk* piece)
    {
        // Only the string at offset 4 is destroyed. The 4 bytes before it are not touched.
        StringDestruct((std.@string*)((int)piece + 4));
    }

    [SpecialName]
    public static sElementPart* ElementPartConstruct(sElementPart* part)
    {
        // Only the string at offset 4 is constructed. The first 4 bytes of the part are left as
        // they were.
        StringConstruct((std.@string*)((int)part + 4));
        return part;
    }

    [SpecialName]
    public static std.third_name_map* ThirdNameMapCopyConstruct(std.third_name_map* map, std.third_name_map* other)
    {
        // The map's tree sits at offset 0, so copying the tree copies the whole map. The map is
        // returned for chaining.
        ThirdNameTreeCopyConstruct((std.third_name_tree*)map, (std.third_name_tree*)other);
        return map;
    }

    public static void* DeleteElementPart(sElementPart* part, uint flags)
    {
        // ElementPartDestruct destroys only the string at offset 4. The delete that follows, on an
        // odd flags value, releases the whole part.
        ElementPartDestruct(part);
        if ((flags & 1) != 0)
        {
            delete(part);
        }
        return part;
    }

    public static void ElementPartDestruct(sElementPart* part)
    {
        // Mirrors ElementPartConstruct: only the string at offset 4 is torn down.
        StringDestruct((std.@string*)((int)part + 4));
    }

    public static std.third_name_map* ThirdNameMapAssign(std.third_name_map* map, std.third_name_map* other)
    {
        // Returns the left-hand map, so assignments can be chained.
        ThirdNameTreeAssign((std.third_name_tree*)map, (std.third_name_tree*)other);
        return map;
    }

    public static void* DeleteElement(sElement* element, uint flags)
    {
        // Same order as the other Delete functions: ElementDestruct first, then delete only when
        // bit 0 of flags is set.
        ElementDestruct(element);
        if ((flags & 1) != 0)
        {
            delete(element);
        }
        return element;
    }

    public static std.@string* StringCopyAssign(std.@string* text, std.@string* _Right)
    {
        // The result is whatever StringAssign returns, passed on unchanged.
        return StringAssign(text, _Right);
    }

    /// <summary>
    /// Calls StringAppend with a count of 1, so exactly one _Ch is passed.
    /// </summary>
    public static std.@string* StringAppendChar(std.@string* text, sbyte _Ch)
    {
        return StringAppend(text, 1u, _Ch);
    }

    public static std.@string.iterator* StringBegin(std.@string* text, std.@string.iterator* it)
    {
        // Builds a mutable iterator over the first character, taken from StringPtr.
        StringIteratorConstruct(it, StringPtr(text));
        return it;
    }

    public static std.@string.const_iterator* StringBegin(std.@string* text, std.@string.const_iterator* it)
    {
        StringConstIteratorConstruct(it, StringConstPtr(text));
        return it;
    }

    public static std.@string.const_iterator* StringEnd(std.@string* text, std.@string.const_iterator* it)
    {
        // The end iterator is the data pointer plus the length stored at offset 20. For length 5
        // it points 5 bytes past the first character, one past the last one.
        StringConstIteratorConstruct(it, (sbyte*)((int)StringConstPtr(text) + *(int*)((int)text + 20)));
        return it;
    }

    public static sbyte* StringAt(std.@string* text, uint _Off)
    {
        // There is no range check. _Off is added to the data pointer as is, so callers must keep
        // it below the length at offset 20.
        return (sbyte*)((int)StringPtr(text) + (int)_Off);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringEmpty(std.@string* text)
    {
        // The same length field StringEnd adds to the data pointer. Zero means no characters.
        int length = *(int*)((int)text + 20);
        return length == 0;
    }

    /// <summary>
    /// The default iterator holds a null pointer. StringBegin and StringEnd use the overload that
    /// takes a real position.
    /// </summary>
    [SpecialName]
    public static std.@string.const_iterator* StringConstIteratorConstruct(std.@string.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    public static sbyte* StringConstIteratorValue(std.@string.const_iterator* iterator)
    {
        // The iterator is a single pointer word, so its value is that character pointer itself.
        return (sbyte*)*(int*)iterator;
    }

    public static std.@string.const_iterator* StringConstIteratorIncrement(std.@string.const_iterator* iterator)
    {
        *(int*)iterator = *(int*)iterator + 1;
        // Moves forward one byte, since each element is one sbyte.
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringConstIteratorNotEquals(std.@string.const_iterator* iterator, std.@string.const_iterator* _Right)
    {
        // Defined as the negation of StringConstIteratorEquals, so the two can never disagree.
        return !StringConstIteratorEquals(iterator, _Right);
    }

    public static void ElementPartListDestruct(std.element_part_list* list)
    {
        // Destruction is just ElementPartListTidy. Nothing else in the list is released here.
        ElementPartListTidy(list);
    }

    public static std.element_part_list.iterator* ElementPartListBegin(std.element_part_list* list, std.element_part_list.iterator* it)
    {
        // The head node pointer sits at offset 4, and begin is the head's next node. In an empty
        // list the head links to itself, so begin and end hold the same node.
        ElementPartListIteratorConstruct(it, *(int*)ElementPartListNodeNext((std.element_part_list_val._Node*)*(int*)((int)list + 4)));
        return it;
    }

    public static std.element_part_list.iterator* ElementPartListEnd(std.element_part_list* list, std.element_part_list.iterator* it)
    {
        // End is the head node itself, which is never a real element.
        ElementPartListIteratorConstruct(it, *(int*)((int)list + 4));
        return it;
    }

    public static void ElementPartListClear(std.element_part_list* list)
    {
        // The head is detached first: its next and prev point back to itself and the count at
        // offset 8 is zeroed before any node is handed off. The list already reads as empty while
        // the saved old chain is walked.
        std.element_part_list_val._Node* head = (std.element_part_list_val._Node*)*(int*)((int)list + 4);
        std.element_part_list_val._Node* node = (std.element_part_list_val._Node*)*(int*)ElementPartListNodeNext(head);
        *(int*)ElementPartListNodeNext(head) = (int)head;
        *(int*)ElementPartListNodePrev(head) = (int)head;
        *(int*)((int)list + 8) = 0;
        // The old chain is circular through the head, so reaching the head again means every old
        // node has been visited.
        while (node != head)
        {
            // next is read first so the walk never touches the node after ElementPartListNodeAllocDestroy and ElementPartListNodeAllocDeallocate have been
            // given it.
            std.element_part_list_val._Node* next = (std.element_part_list_val._Node*)*(int*)ElementPartListNodeNext(node);
            // The list pointer is cast to its node allocator, so the allocator must start at
            // offset 0 of the list. Destroy comes before deallocate, and 1u is the node count
            // passed.
            ElementPartListNodeAllocDestroy((std.element_part_list_node_allocator*)list, node);
            ElementPartListNodeAllocDeallocate((std.element_part_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }

    public static void StringListDestruct(std.string_list* list)
    {
        StringListTidy(list);
    }

    public static std.string_list.iterator* StringListBegin(std.string_list* list, std.string_list.iterator* it)
    {
        // Same layout as the element part list: head pointer at offset 4, and begin is the head's
        // next node.
        StringListIteratorConstruct(it, *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)((int)list + 4)));
        return it;
    }

    public static std.string_list.const_iterator* StringListBegin(std.string_list* list, std.string_list.const_iterator* it)
    {
        StringListConstIteratorConstruct(it, *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)((int)list + 4)));
        return it;
    }

    public static std.string_list.iterator* StringListEnd(std.string_list* list, std.string_list.iterator* it)
    {
        // End holds the head node, which StringListConstIteratorIncrement reaches after the last
        // element.
        StringListIteratorConstruct(it, *(int*)((int)list + 4));
        return it;
    }

    public static std.string_list.const_iterator* StringListEnd(std.string_list* list, std.string_list.const_iterator* it)
    {
        StringListConstIteratorConstruct(it, *(int*)((int)list + 4));
        return it;
    }

    /// <summary>
    /// Same clear as ElementPartListClear for this list type: head relinked to itself, count set to 0, then old
    /// nodes walked and handed off.
    /// </summary>
    public static void StringListClear(std.string_list* list)
    {
        std.string_list_val._Node* head = (std.string_list_val._Node*)*(int*)((int)list + 4);
        std.string_list_val._Node* node = (std.string_list_val._Node*)*(int*)StringListNodeNext(head);
        *(int*)StringListNodeNext(head) = (int)head;
        *(int*)StringListNodePrev(head) = (int)head;
        *(int*)((int)list + 8) = 0;
        // With two strings, node starts at the first and moves to the second. Then next is the
        // head, and the loop ends after two hand-offs.
        while (node != head)
        {
            std.string_list_val._Node* next = (std.string_list_val._Node*)*(int*)StringListNodeNext(node);
            StringListNodeAllocDestroy((std.string_list_node_allocator*)list, node);
            StringListNodeAllocDeallocate((std.string_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }

    public static void ThirdNameTreeDestruct(std.third_name_tree* tree)
    {
        // Destruction is only ThirdNameTreeTidy.
        ThirdNameTreeTidy(tree);
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeBegin(std.third_name_tree* tree, std.third_name_tree.const_iterator* it)
    {
        // Begin starts at the node ThirdNameTreeLeftmostConst gives, and end at the head pointer
        // at offset 4. After ThirdNameTreeClear, leftmost is that head, so begin equals end.
        ThirdNameTreeConstIteratorConstruct(it, *(int*)ThirdNameTreeLeftmostConst(tree));
        return it;
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeEnd(std.third_name_tree* tree, std.third_name_tree.const_iterator* it)
    {
        ThirdNameTreeConstIteratorConstruct(it, *(int*)((int)tree + 4));
        return it;
    }

    /// <summary>
    /// The old value behind ThirdNameTreeRoot is passed to ThirdNameTreeErase before being overwritten. All three pointers are
    /// then reset to the base at offset 4, and the count at offset 8 is set to 0.
    /// </summary>
    public static void ThirdNameTreeClear(std.third_name_tree* tree)
    {
        // Erase must receive the root before it is overwritten. Reversing these steps would pass
        // the head instead and leave the old nodes unreached.
        ThirdNameTreeErase(tree, *(int*)ThirdNameTreeRoot(tree));
        *(int*)ThirdNameTreeRoot(tree) = *(int*)((int)tree + 4);
        *(int*)((int)tree + 8) = 0;
        *(int*)ThirdNameTreeLeftmost(tree) = *(int*)((int)tree + 4);
        *(int*)ThirdNameTreeRightmost(tree) = *(int*)((int)tree + 4);
    }

    public static void FirstNameTreeDestruct(std.first_name_tree* tree)
    {
        // Destruction is only FirstNameTreeTidy.
        FirstNameTreeTidy(tree);
    }

    public static std.first_name_tree.iterator* FirstNameTreeBegin(std.first_name_tree* tree, std.first_name_tree.iterator* it)
    {
        // Uses the mutable FirstNameTreeLeftmost, unlike the third tree's const begin.
        FirstNameTreeIteratorConstruct(it, *(int*)FirstNameTreeLeftmost(tree));
        return it;
    }

    public static std.first_name_tree.iterator* FirstNameTreeEnd(std.first_name_tree* tree, std.first_name_tree.iterator* it)
    {
        // End holds the head pointer at offset 4.
        FirstNameTreeIteratorConstruct(it, *(int*)((int)tree + 4));
        return it;
    }

    public static void SecondNameTreeDestruct(std.second_name_tree* tree)
    {
        // Destruction is only SecondNameTreeTidy.
        SecondNameTreeTidy(tree);
    }

    public static std.second_name_tree.iterator* SecondNameTreeBegin(std.second_name_tree* tree, std.second_name_tree.iterator* it)
    {
        // Begin takes the leftmost node, and end below takes the head at offset 4.
        SecondNameTreeIteratorConstruct(it, *(int*)SecondNameTreeLeftmost(tree));
        return it;
    }

    public static std.second_name_tree.iterator* SecondNameTreeEnd(std.second_name_tree* tree, std.second_name_tree.iterator* it)
    {
        SecondNameTreeIteratorConstruct(it, *(int*)((int)tree + 4));
        return it;
    }

    /// <summary>
    /// Same order as ThirdNameTreeClear: SecondNameTreeErase first gets the old value behind SecondNameTreeRoot, then the pointers are reset to
    /// the base at offset 4 and the count is zeroed.
    /// </summary>
    public static void SecondNameTreeClear(std.second_name_tree* tree)
    {
        // The same step order as in ThirdNameTreeClear applies here for the same reason.
        SecondNameTreeErase(tree, *(int*)SecondNameTreeRoot(tree));
        *(int*)SecondNameTreeRoot(tree) = *(int*)((int)tree + 4);
        *(int*)((int)tree + 8) = 0;
        *(int*)SecondNameTreeLeftmost(tree) = *(int*)((int)tree + 4);
        *(int*)SecondNameTreeRightmost(tree) = *(int*)((int)tree + 4);
    }

    public static void OtherTreeDestruct(std.other_tree* tree)
    {
        // Destruction is only OtherTreeTidy.
        OtherTreeTidy(tree);
    }

    [SpecialName]
    public static std.second_name_tree.iterator* SecondNameTreeIteratorConstruct(std.second_name_tree.iterator* iterator)
    {
        // The mutable and const iterators share one layout, so the mutable one is cast and built
        // by the const constructor.
        SecondNameTreeConstIteratorConstruct((std.second_name_tree.const_iterator*)iterator);
        return iterator;
    }

    public static std.second_name_pair* SecondNameTreeIteratorValue(std.second_name_tree.iterator* iterator)
    {
        // Reads through the const iterator but hands back a mutable pair pointer.
        return SecondNameTreeConstIteratorValue((std.second_name_tree.const_iterator*)iterator);
    }

    public static std.second_name_tree.iterator* SecondNameTreeIteratorIncrement(std.second_name_tree.iterator* iterator)
    {
        // Stepping is done by the const increment on the same storage.
        SecondNameTreeConstIteratorIncrement((std.second_name_tree.const_iterator*)iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool SecondNameTreeConstIteratorNotEquals(std.second_name_tree.const_iterator* iterator, std.second_name_tree.const_iterator* _Right)
    {
        // Negation of SecondNameTreeConstIteratorEquals.
        return !SecondNameTreeConstIteratorEquals(iterator, _Right);
    }

    public static void ParamListDestruct(std.param_list* list)
    {
        // Destruction is only ParamListTidy.
        ParamListTidy(list);
    }

    public static std.param_list.iterator* ParamListBegin(std.param_list* list, std.param_list.iterator* it)
    {
        // Begin is the next node of the head at offset 4. For an empty list this is the head,
        // equal to ParamListEnd.
        ParamListIteratorConstruct(it, *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)((int)list + 4)));
        return it;
    }

    public static std.param_list.const_iterator* ParamListBegin(std.param_list* list, std.param_list.const_iterator* it)
    {
        // Const overload with the same begin position.
        ParamListConstIteratorConstruct(it, *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)((int)list + 4)));
        return it;
    }

    public static std.param_list.iterator* ParamListEnd(std.param_list* list, std.param_list.iterator* it)
    {
        // End is the head node.
        ParamListIteratorConstruct(it, *(int*)((int)list + 4));
        return it;
    }

    public static std.param_list.const_iterator* ParamListEnd(std.param_list* list, std.param_list.const_iterator* it)
    {
        // Const overload of end, also the head node.
        ParamListConstIteratorConstruct(it, *(int*)((int)list + 4));
        return it;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ParamListEmpty(std.param_list* list)
    {
        // Reads the count at offset 8, the field ParamListClear sets to 0.
        int count = *(int*)((int)list + 8);
        return count == 0;
    }

    /// <summary>
    /// Same clear as ElementPartListClear: the head is relinked and the count zeroed before the old chain is walked,
    /// with next saved before each node is handed off.
    /// </summary>
    public static void ParamListClear(std.param_list* list)
    {
        std.param_list_val._Node* head = (std.param_list_val._Node*)*(int*)((int)list + 4);
        std.param_list_val._Node* node = (std.param_list_val._Node*)*(int*)ParamListNodeNext(head);
        *(int*)ParamListNodeNext(head) = (int)head;
        *(int*)ParamListNodePrev(head) = (int)head;
        *(int*)((int)list + 8) = 0;
        while (node != head)
        {
            std.param_list_val._Node* next = (std.param_list_val._Node*)*(int*)ParamListNodeNext(node);
            ParamListNodeAllocDestroy((std.param_list_node_allocator*)list, node);
            ParamListNodeAllocDeallocate((std.param_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }

    [SpecialName]
    public static std.param_list.iterator* ParamListIteratorConstruct(std.param_list.iterator* iterator)
    {
        // The mutable iterator is built by the const constructor on the same storage.
        ParamListConstIteratorConstruct((std.param_list.const_iterator*)iterator);
        return iterator;
    }

    public static sParam* ParamListIteratorValue(std.param_list.iterator* iterator)
    {
        // Forwards to the const value read.
        return ParamListConstIteratorValue((std.param_list.const_iterator*)iterator);
    }

    public static std.param_list.iterator* ParamListIteratorIncrement(std.param_list.iterator* iterator)
    {
        // Stepping is done by the const increment.
        ParamListConstIteratorIncrement((std.param_list.const_iterator*)iterator);
        return iterator;
    }

    [SpecialName]
    public static std.param_list.const_iterator* ParamListConstIteratorConstruct(std.param_list.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    public static sParam* ParamListConstIteratorValue(std.param_list.const_iterator* iterator)
    {
        // The stored node pointer is handed to ParamListNodeValue to reach the sParam in that
        // node.
        return ParamListNodeValue(*(int*)iterator);
    }

    public static std.param_list.const_iterator* ParamListConstIteratorIncrement(std.param_list.const_iterator* iterator)
    {
        *(int*)iterator = *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ParamListConstIteratorNotEquals(std.param_list.const_iterator* iterator, std.param_list.const_iterator* _Right)
    {
        // Negation of ParamListConstIteratorEquals.
        return !ParamListConstIteratorEquals(iterator, _Right);
    }

    [SpecialName]
    public static std.third_name_tree.const_iterator* ThirdNameTreeConstIteratorConstruct(std.third_name_tree.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        // The default position is a null node pointer.
        return iterator;
    }

    public static std.third_name_pair* ThirdNameTreeConstIteratorValue(std.third_name_tree.const_iterator* iterator)
    {
        // Reading goes through ThirdNameTreeConstIteratorDeref.
        return ThirdNameTreeConstIteratorDeref(iterator);
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeConstIteratorIncrement(std.third_name_tree.const_iterator* iterator)
    {
        // Stepping goes through ThirdNameTreeConstIteratorStep. The iterator is returned for
        // chaining.
        ThirdNameTreeConstIteratorStep(iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ThirdNameTreeConstIteratorNotEquals(std.third_name_tree.const_iterator* iterator, std.third_name_tree.const_iterator* _Right)
    {
        // Negation of ThirdNameTreeConstIteratorEquals.
        return !ThirdNameTreeConstIteratorEquals(iterator, _Right);
    }

    [SpecialName]
    public static std.string_list.const_iterator* StringListConstIteratorConstruct(std.string_list.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        // The default position is a null node pointer.
        return iterator;
    }

    public static std.@string* StringListConstIteratorValue(std.string_list.const_iterator* iterator)
    {
        // The stored node pointer is handed to StringListNodeValue to reach the string in that
        // node.
        return StringListNodeValue(*(int*)iterator);
    }

    public static std.string_list.const_iterator* StringListConstIteratorIncrement(std.string_list.const_iterator* iterator)
    {
        *(int*)iterator = *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)iterator);
        // Follows the node's next link. After the last element this reaches the head, which
        // StringListEnd returns.
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringListConstIteratorEquals(std.string_list.const_iterator* iterator, std.string_list.const_iterator* _Right)
    {
        // Compares only the single stored pointer word, so two iterators are equal exactly when
        // they hold the same node.
        return *(int*)iterator == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringListConstIteratorNotEquals(std.string_list.const_iterator* iterator, std.string_list.const_iterator* _Right)
    {
        // Negation of StringListConstIteratorEquals.
        return !StringListConstIteratorEquals(iterator, _Right);
    }

    [SpecialName]
    public static std.string_list.iterator* StringListIteratorConstruct(std.string_list.iterator* iterator)
    {
        // The mutable iterator is built by the const constructor on the same storage.
        StringListConstIteratorConstruct((std.string_list.const_iterator*)iterator);
        return iterator;
    }

    public static std.@string* StringListIteratorValue(std.string_list.iterator* iterator)
    {
        // Forwards to the const read.
        return StringListConstIteratorValue((std.string_list.const_iterator*)iterator);
    }

    public static std.string_list.iterator* StringListIteratorIncrement(std.string_list.iterator* iterator)
    {
        // Stepping is done by the const increment.
        StringListConstIteratorIncrement((std.string_list.const_iterator*)iterator);
        return iterator;
    }

    [SpecialName]
    public static std.element_part_list.iterator* ElementPartListIteratorConstruct(std.element_part_list.iterator* iterator)
    {
        // The mutable iterator is built by the const constructor on the same storage.
        ElementPartListConstIteratorConstruct((std.element_part_list.const_iterator*)iterator);
        return iterator;
    }

    public static sElementPart** ElementPartListIteratorValue(std.element_part_list.iterator* iterator)
    {
        // The list holds sElementPart pointers, so this returns the address of the stored pointer,
        // not the part itself.
        return ElementPartListConstIteratorValue((std.element_part_list.const_iterator*)iterator);
    }

    public static std.element_part_list.iterator* ElementPartListIteratorIncrement(std.element_part_list.iterator* iterator)
    {
        ElementPartListConstIteratorIncrement((std.element_part_list.const_iterator*)iterator);
        // Stepping is done by the const increment.
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementPartListConstIteratorNotEquals(std.element_part_list.const_iterator* iterator, std.element_part_list.const_iterator* _Right)
    {
        // Negation of ElementPartListConstIteratorEquals.
        return !ElementPartListConstIteratorEquals(iterator, _Right);
    }

    [SpecialName]
    public static std.first_name_tree.iterator* FirstNameTreeIteratorConstruct(std.first_name_tree.iterator* iterator)
    {
        // The mutable iterator is built by the const constructor on the same storage.
        FirstNameTreeConstIteratorConstruct((std.first_name_tree.const_iterator*)iterator);
        return iterator;
    }

    public static std.first_name_pair* FirstNameTreeIteratorValue(std.first_name_tree.iterator* iterator)
    {
        // Unlike the other mutable iterators, this one reads through its own
        // FirstNameTreeIteratorDeref rather than the const read.
        return FirstNameTreeIteratorDeref(iterator);
    }

    public static std.first_name_tree.iterator* FirstNameTreeIteratorIncrement(std.first_name_tree.iterator* iterator)
    {
        // Stepping is done by the const increment.
        FirstNameTreeConstIteratorIncrement((std.first_name_tree.const_iterator*)iterator);
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool FirstNameTreeConstIteratorNotEquals(std.first_name_tree.const_iterator* iterator, std.first_name_tree.const_iterator* _Right)
    {
        // Negation of FirstNameTreeConstIteratorEquals.
        return !FirstNameTreeConstIteratorEquals(iterator, _Right);
    }

    public static void FirstNamePairDestruct(std.first_name_pair* pair)
    {
        // Only the string at the start of the pair is destroyed. The rest of the pair is not
        // touched.
        StringDestruct((std.@string*)pair);
    }

    public static void SecondNamePairDestruct(std.second_name_pair* pair)
    {
        // Same as FirstNamePairDestruct: only the string at offset 0 is destroyed.
        StringDestruct((std.@string*)pair);
    }

    public static void IntStringPairDestruct(std.int_string_pair* pair)
    {
        // The string sits at offset 4, after a 4-byte int, and only the string is destroyed.
        StringDestruct((std.@string*)((int)pair + 4));
    }

}
