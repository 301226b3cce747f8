using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;

internal unsafe partial class Module
{
    /// <summary>
    /// Each extern is a native entry point called directly. SuppressUnmanagedCodeSecurity skips the
    /// code-access-security stack walk on every call, and PreserveSig keeps the native return value
    /// as is.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* @new(uint p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void delete(void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int atoi(sbyte* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringThrowOutOfRange(std._String_base* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memcpy(void* p1, void* p2, uint p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint strlen(sbyte* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __CxxUnregisterExceptionObject(void* p1, int p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void _CxxThrowException(void* p1, _s__ThrowInfo* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxRegisterExceptionObject(void* p1, void* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxDetectRethrow(void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxExceptionFilter(void* p1, void* p2, int p3, void* p4);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memmove(void* p1, void* p2, uint p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void StringThrowLengthError(std._String_base* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memset(void* p1, int p2, uint p3);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* ExceptionConstruct(exception* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void ExceptionDestruct(exception* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void DebugHeapFree(void* p1);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* ExceptionConstruct(exception* p1, exception* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int memcmp(void* p1, void* p2, uint p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int isxdigit(int p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int tolower(int p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* strcpy(sbyte* p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* DebugHeapAlloc(uint p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memchr(void* p1, int p2, uint p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int _DllMainCRTStartup(void* p1, uint p2, void* p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void Sleep(uint p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int InterlockedExchange(int* p1, int p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern uint GetCurrentThreadId();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void LockitDestruct(std._Lockit* p1);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std._Lockit* LockitConstruct(std._Lockit* p1, int p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* DebugHeapAlloc(uint p1, std._DebugHeapTag_t* p2, sbyte* p3, int p4);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void free(void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int toupper(int p1);

    /// <summary>
    /// Passes the state's field at offset 56 with b to StringConstruct, then returns b so the
    /// caller can use the result in place.
    /// </summary>
    public static std.@string* bmk(cMXPState* a, std.@string* b)
    {
        // Addresses are computed through int, so every offset in this file holds only in a 32-bit
        // process.
        StringConstruct(b, (std.@string*)((int)a + 56));
        return b;
    }

    /// <summary>
    /// Reads the int at offset 84 of the state as is; nothing here checks its range.
    /// </summary>
    public static int bml(cMXPState* a)
    {
        return *(int*)((int)a + 84);
    }

    public static void FirstNameMapDestruct(std.first_name_map* a)
    {
        FirstNameTreeDestruct((std.first_name_tree*)a);
    }

    public static void SecondNameMapDestruct(std.second_name_map* a)
    {
        SecondNameTreeDestruct((std.second_name_tree*)a);
    }

    public static void OtherMapDestruct(std.other_map* a)
    {
        OtherTreeDestruct((std.other_tree*)a);
    }

    public static void ThirdNameMapDestruct(std.third_name_map* a)
    {
        ThirdNameTreeDestruct((std.third_name_tree*)a);
    }

    /// <summary>
    /// Deleting-destructor pattern. The object is always destroyed, but its memory is freed only
    /// when bit 0 of b is set. Passing 0 suits storage the caller owns.
    /// </summary>
    public static void* DeleteEntityManager(cEntityManager* a, uint b)
    {
        EntityManagerDestruct(a);
        // Only the low bit is tested. For example, b = 3 frees and b = 2 does not.
        if ((b & 1) != 0)
        {
            delete(a);
        }
        // The pointer is returned even after delete, so callers must not use the result when they
        // passed an odd b.
        return a;
    }

    /// <summary>
    /// Same flag rule as above: always destroyed, freed only when bit 0 of b is set.
    /// </summary>
    public static void* DeleteParser(cMXPParser* a, uint b)
    {
        ParserDestruct(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Same flag rule: InternalElementDestruct always runs, and memory is freed only when bit 0 of
    /// b is set.
    /// </summary>
    public static void* DeleteInternalElement(sInternalElement* a, uint b)
    {
        InternalElementDestruct(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// The field at offset 48 is zeroed before bod runs, so bod already sees it cleared.
    /// </summary>
    public static void bmw(cElementManager* a)
    {
        *(int*)((int)a + 48) = 0;
        bod(a);
    }

    /// <summary>
    /// Only the pointer is stored and nothing is copied, so st must stay alive as long as this
    /// manager may use it.
    /// </summary>
    public static void ElementManagerSetState(cElementManager* a, cMXPState* st)
    {
        *(int*)((int)a + 52) = (int)st;
    }

    /// <summary>
    /// True when name is found by any of the three lookups, at offsets 0, 12 and 36.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasName(cElementManager* a, std.@string* name)
    {
        // The || chain stops at the first nonzero lookup, so later tables are not searched once
        // one matches.
        return FirstNameTreeCount((std.first_name_tree*)a, name) != 0 || SecondNameTreeCount((std.second_name_tree*)((int)a + 12), name) != 0 || ThirdNameTreeCount((std.third_name_tree*)((int)a + 36), name) != 0;
    }

    /// <summary>
    /// Same as ElementManagerHasName but leaves out the table at offset 0, so a name found only
    /// there gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasNameAfterFirst(cElementManager* a, std.@string* name)
    {
        return SecondNameTreeCount((std.second_name_tree*)((int)a + 12), name) != 0 || ThirdNameTreeCount((std.third_name_tree*)((int)a + 36), name) != 0;
    }

    /// <summary>
    /// Checks only the table at offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementManagerHasNameInFirst(cElementManager* a, std.@string* name)
    {
        return FirstNameTreeCount((std.first_name_tree*)a, name) != 0;
    }

    public static void ChunkDestruct(chunk* a)
    {
        StringDestruct((std.@string*)((int)a + 4));
    }

    [SpecialName]
    public static sElementPart* ElementPartConstruct(sElementPart* a)
    {
        StringConstruct((std.@string*)((int)a + 4));
        return a;
    }

    [SpecialName]
    public static std.third_name_map* ThirdNameMapCopyConstruct(std.third_name_map* a, std.third_name_map* b)
    {
        ThirdNameTreeCopyConstruct((std.third_name_tree*)a, (std.third_name_tree*)b);
        return a;
    }

    public static void* DeleteElementPart(sElementPart* a, uint b)
    {
        ElementPartDestruct(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    public static void ElementPartDestruct(sElementPart* a)
    {
        StringDestruct((std.@string*)((int)a + 4));
    }

    public static std.third_name_map* ThirdNameMapAssign(std.third_name_map* a, std.third_name_map* b)
    {
        ThirdNameTreeAssign((std.third_name_tree*)a, (std.third_name_tree*)b);
        return a;
    }

    public static void* DeleteElement(sElement* a, uint b)
    {
        ElementDestruct(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    public static std.@string* StringCopyAssign(std.@string* a, std.@string* _Right)
    {
        return StringAssign(a, _Right);
    }

    /// <summary>
    /// Calls StringAppend with a count of 1, so exactly one _Ch is passed.
    /// </summary>
    public static std.@string* StringAppendChar(std.@string* a, sbyte _Ch)
    {
        return StringAppend(a, 1u, _Ch);
    }

    public static std.@string.iterator* StringBegin(std.@string* a, std.@string.iterator* it)
    {
        StringIteratorConstruct(it, StringPtr(a));
        return it;
    }

    public static std.@string.const_iterator* StringBegin(std.@string* a, std.@string.const_iterator* it)
    {
        StringConstIteratorConstruct(it, StringConstPtr(a));
        return it;
    }

    /// <summary>
    /// The end iterator is the start pointer plus the length at offset 20. For example, a start of
    /// 1000 and a length of 5 give 1005.
    /// </summary>
    public static std.@string.const_iterator* StringEnd(std.@string* a, std.@string.const_iterator* it)
    {
        StringConstIteratorConstruct(it, (sbyte*)((int)StringConstPtr(a) + *(int*)((int)a + 20)));
        return it;
    }

    /// <summary>
    /// _Off is added without any check against the length, so the caller must keep it in range.
    /// </summary>
    public static sbyte* StringAt(std.@string* a, uint _Off)
    {
        return (sbyte*)((int)StringPtr(a) + (int)_Off);
    }

    /// <summary>
    /// Empty means the length at offset 20 is zero; the buffer itself is not examined.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringEmpty(std.@string* a)
    {
        int length = *(int*)((int)a + 20);
        return length == 0;
    }

    /// <summary>
    /// A new iterator starts as a null pointer and must be assigned before use.
    /// </summary>
    [SpecialName]
    public static std.@string.const_iterator* StringConstIteratorConstruct(std.@string.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sbyte* StringConstIteratorValue(std.@string.const_iterator* a)
    {
        return (sbyte*)*(int*)a;
    }

    /// <summary>
    /// Steps forward one byte, with no check against the end.
    /// </summary>
    public static std.@string.const_iterator* StringConstIteratorIncrement(std.@string.const_iterator* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringConstIteratorNotEquals(std.@string.const_iterator* a, std.@string.const_iterator* _Right)
    {
        return !StringConstIteratorEquals(a, _Right);
    }

    public static void ElementPartListDestruct(std.element_part_list* a)
    {
        ElementPartListTidy(a);
    }

    /// <summary>
    /// begin is the node that the head's first link points to. The head acts as a sentinel.
    /// </summary>
    public static std.element_part_list.iterator* ElementPartListBegin(std.element_part_list* a, std.element_part_list.iterator* it)
    {
        ElementPartListIteratorConstruct(it, *(int*)ElementPartListNodeNext((std.element_part_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    /// <summary>
    /// end is the head sentinel itself, so an empty list gives begin == end.
    /// </summary>
    public static std.element_part_list.iterator* ElementPartListEnd(std.element_part_list* a, std.element_part_list.iterator* it)
    {
        ElementPartListIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Clears the list and frees every node except the head.
    /// </summary>
    public static void ElementPartListClear(std.element_part_list* a)
    {
        std.element_part_list_val._Node* head = (std.element_part_list_val._Node*)*(int*)((int)a + 4);
        // The first real node is saved before the head is linked back to itself, because after
        // that the chain is no longer reachable from the head.
        std.element_part_list_val._Node* node = (std.element_part_list_val._Node*)*(int*)ElementPartListNodeNext(head);
        *(int*)ElementPartListNodeNext(head) = (int)head;
        *(int*)ElementPartListNodePrev(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        // The old chain ends at the head, so the walk stops there. On an empty list, node is
        // already the head and the body never runs.
        while (node != head)
        {
            // next is read first so the walk never touches the node after
            // ElementPartListNodeAllocDestroy and ElementPartListNodeAllocDeallocate have been
            // given it.
            std.element_part_list_val._Node* next = (std.element_part_list_val._Node*)*(int*)ElementPartListNodeNext(node);
            ElementPartListNodeAllocDestroy((std.element_part_list_node_allocator*)a, node);
            ElementPartListNodeAllocDeallocate((std.element_part_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    public static void StringListDestruct(std.string_list* a)
    {
        StringListTidy(a);
    }

    public static std.string_list.iterator* StringListBegin(std.string_list* a, std.string_list.iterator* it)
    {
        StringListIteratorConstruct(it, *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.string_list.const_iterator* StringListBegin(std.string_list* a, std.string_list.const_iterator* it)
    {
        StringListConstIteratorConstruct(it, *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.string_list.iterator* StringListEnd(std.string_list* a, std.string_list.iterator* it)
    {
        StringListIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    public static std.string_list.const_iterator* StringListEnd(std.string_list* a, std.string_list.const_iterator* it)
    {
        StringListConstIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Same clear as ElementPartListClear for this list type: head relinked to itself, count set to
    /// 0, then old nodes walked and handed off.
    /// </summary>
    public static void StringListClear(std.string_list* a)
    {
        std.string_list_val._Node* head = (std.string_list_val._Node*)*(int*)((int)a + 4);
        std.string_list_val._Node* node = (std.string_list_val._Node*)*(int*)StringListNodeNext(head);
        *(int*)StringListNodeNext(head) = (int)head;
        *(int*)StringListNodePrev(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        while (node != head)
        {
            std.string_list_val._Node* next = (std.string_list_val._Node*)*(int*)StringListNodeNext(node);
            StringListNodeAllocDestroy((std.string_list_node_allocator*)a, node);
            StringListNodeAllocDeallocate((std.string_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    public static void ThirdNameTreeDestruct(std.third_name_tree* a)
    {
        ThirdNameTreeTidy(a);
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeBegin(std.third_name_tree* a, std.third_name_tree.const_iterator* it)
    {
        ThirdNameTreeConstIteratorConstruct(it, *(int*)ThirdNameTreeLeftmostConst(a));
        return it;
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeEnd(std.third_name_tree* a, std.third_name_tree.const_iterator* it)
    {
        ThirdNameTreeConstIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// The old value behind ThirdNameTreeRoot is passed to ThirdNameTreeErase before being
    /// overwritten. All three pointers are then reset to the base at offset 4, and the count at
    /// offset 8 is set to 0.
    /// </summary>
    public static void ThirdNameTreeClear(std.third_name_tree* a)
    {
        ThirdNameTreeErase(a, *(int*)ThirdNameTreeRoot(a));
        *(int*)ThirdNameTreeRoot(a) = *(int*)((int)a + 4);
        *(int*)((int)a + 8) = 0;
        *(int*)ThirdNameTreeLeftmost(a) = *(int*)((int)a + 4);
        *(int*)ThirdNameTreeRightmost(a) = *(int*)((int)a + 4);
    }

    public static void FirstNameTreeDestruct(std.first_name_tree* a)
    {
        FirstNameTreeTidy(a);
    }

    public static std.first_name_tree.iterator* FirstNameTreeBegin(std.first_name_tree* a, std.first_name_tree.iterator* it)
    {
        FirstNameTreeIteratorConstruct(it, *(int*)FirstNameTreeLeftmost(a));
        return it;
    }

    public static std.first_name_tree.iterator* FirstNameTreeEnd(std.first_name_tree* a, std.first_name_tree.iterator* it)
    {
        FirstNameTreeIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    public static void SecondNameTreeDestruct(std.second_name_tree* a)
    {
        SecondNameTreeTidy(a);
    }

    public static std.second_name_tree.iterator* SecondNameTreeBegin(std.second_name_tree* a, std.second_name_tree.iterator* it)
    {
        SecondNameTreeIteratorConstruct(it, *(int*)SecondNameTreeLeftmost(a));
        return it;
    }

    public static std.second_name_tree.iterator* SecondNameTreeEnd(std.second_name_tree* a, std.second_name_tree.iterator* it)
    {
        SecondNameTreeIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Same order as ThirdNameTreeClear: SecondNameTreeErase first gets the old value behind
    /// SecondNameTreeRoot, then the pointers are reset to the base at offset 4 and the count is
    /// zeroed.
    /// </summary>
    public static void SecondNameTreeClear(std.second_name_tree* a)
    {
        SecondNameTreeErase(a, *(int*)SecondNameTreeRoot(a));
        *(int*)SecondNameTreeRoot(a) = *(int*)((int)a + 4);
        *(int*)((int)a + 8) = 0;
        *(int*)SecondNameTreeLeftmost(a) = *(int*)((int)a + 4);
        *(int*)SecondNameTreeRightmost(a) = *(int*)((int)a + 4);
    }

    public static void OtherTreeDestruct(std.other_tree* a)
    {
        OtherTreeTidy(a);
    }

    [SpecialName]
    public static std.second_name_tree.iterator* SecondNameTreeIteratorConstruct(std.second_name_tree.iterator* a)
    {
        SecondNameTreeConstIteratorConstruct((std.second_name_tree.const_iterator*)a);
        return a;
    }

    public static std.second_name_pair* SecondNameTreeIteratorValue(std.second_name_tree.iterator* a)
    {
        return SecondNameTreeConstIteratorValue((std.second_name_tree.const_iterator*)a);
    }

    public static std.second_name_tree.iterator* SecondNameTreeIteratorIncrement(std.second_name_tree.iterator* a)
    {
        SecondNameTreeConstIteratorIncrement((std.second_name_tree.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool SecondNameTreeConstIteratorNotEquals(std.second_name_tree.const_iterator* a, std.second_name_tree.const_iterator* _Right)
    {
        return !SecondNameTreeConstIteratorEquals(a, _Right);
    }

    public static void ParamListDestruct(std.param_list* a)
    {
        ParamListTidy(a);
    }

    public static std.param_list.iterator* ParamListBegin(std.param_list* a, std.param_list.iterator* it)
    {
        ParamListIteratorConstruct(it, *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.param_list.const_iterator* ParamListBegin(std.param_list* a, std.param_list.const_iterator* it)
    {
        ParamListConstIteratorConstruct(it, *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.param_list.iterator* ParamListEnd(std.param_list* a, std.param_list.iterator* it)
    {
        ParamListIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    public static std.param_list.const_iterator* ParamListEnd(std.param_list* a, std.param_list.const_iterator* it)
    {
        ParamListConstIteratorConstruct(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Empty is decided by the count at offset 8 alone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ParamListEmpty(std.param_list* a)
    {
        int count = *(int*)((int)a + 8);
        return count == 0;
    }

    /// <summary>
    /// Same clear as ElementPartListClear: the head is relinked and the count zeroed before the old
    /// chain is walked, with next saved before each node is handed off.
    /// </summary>
    public static void ParamListClear(std.param_list* a)
    {
        std.param_list_val._Node* head = (std.param_list_val._Node*)*(int*)((int)a + 4);
        std.param_list_val._Node* node = (std.param_list_val._Node*)*(int*)ParamListNodeNext(head);
        *(int*)ParamListNodeNext(head) = (int)head;
        *(int*)ParamListNodePrev(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        while (node != head)
        {
            std.param_list_val._Node* next = (std.param_list_val._Node*)*(int*)ParamListNodeNext(node);
            ParamListNodeAllocDestroy((std.param_list_node_allocator*)a, node);
            ParamListNodeAllocDeallocate((std.param_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    [SpecialName]
    public static std.param_list.iterator* ParamListIteratorConstruct(std.param_list.iterator* a)
    {
        ParamListConstIteratorConstruct((std.param_list.const_iterator*)a);
        return a;
    }

    public static sParam* ParamListIteratorValue(std.param_list.iterator* a)
    {
        return ParamListConstIteratorValue((std.param_list.const_iterator*)a);
    }

    public static std.param_list.iterator* ParamListIteratorIncrement(std.param_list.iterator* a)
    {
        ParamListConstIteratorIncrement((std.param_list.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// Starts as a null node pointer.
    /// </summary>
    [SpecialName]
    public static std.param_list.const_iterator* ParamListConstIteratorConstruct(std.param_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sParam* ParamListConstIteratorValue(std.param_list.const_iterator* a)
    {
        return ParamListNodeValue(*(int*)a);
    }

    /// <summary>
    /// Advances by following the node's next link. Past the last element it lands on the head,
    /// which is end.
    /// </summary>
    public static std.param_list.const_iterator* ParamListConstIteratorIncrement(std.param_list.const_iterator* a)
    {
        *(int*)a = *(int*)ParamListNodeNext((std.param_list_val._Node*)*(int*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ParamListConstIteratorNotEquals(std.param_list.const_iterator* a, std.param_list.const_iterator* _Right)
    {
        return !ParamListConstIteratorEquals(a, _Right);
    }

    [SpecialName]
    public static std.third_name_tree.const_iterator* ThirdNameTreeConstIteratorConstruct(std.third_name_tree.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.third_name_pair* ThirdNameTreeConstIteratorValue(std.third_name_tree.const_iterator* a)
    {
        return ThirdNameTreeConstIteratorDeref(a);
    }

    public static std.third_name_tree.const_iterator* ThirdNameTreeConstIteratorIncrement(std.third_name_tree.const_iterator* a)
    {
        ThirdNameTreeConstIteratorStep(a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ThirdNameTreeConstIteratorNotEquals(std.third_name_tree.const_iterator* a, std.third_name_tree.const_iterator* _Right)
    {
        return !ThirdNameTreeConstIteratorEquals(a, _Right);
    }

    [SpecialName]
    public static std.string_list.const_iterator* StringListConstIteratorConstruct(std.string_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.@string* StringListConstIteratorValue(std.string_list.const_iterator* a)
    {
        return StringListNodeValue(*(int*)a);
    }

    /// <summary>
    /// Advances by following the node's next link, reaching the head after the last element.
    /// </summary>
    public static std.string_list.const_iterator* StringListConstIteratorIncrement(std.string_list.const_iterator* a)
    {
        *(int*)a = *(int*)StringListNodeNext((std.string_list_val._Node*)*(int*)a);
        return a;
    }

    /// <summary>
    /// Iterators are equal only when they point at the same node. Two nodes holding equal values
    /// still compare unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringListConstIteratorEquals(std.string_list.const_iterator* a, std.string_list.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool StringListConstIteratorNotEquals(std.string_list.const_iterator* a, std.string_list.const_iterator* _Right)
    {
        return !StringListConstIteratorEquals(a, _Right);
    }

    [SpecialName]
    public static std.string_list.iterator* StringListIteratorConstruct(std.string_list.iterator* a)
    {
        StringListConstIteratorConstruct((std.string_list.const_iterator*)a);
        return a;
    }

    public static std.@string* StringListIteratorValue(std.string_list.iterator* a)
    {
        return StringListConstIteratorValue((std.string_list.const_iterator*)a);
    }

    public static std.string_list.iterator* StringListIteratorIncrement(std.string_list.iterator* a)
    {
        StringListConstIteratorIncrement((std.string_list.const_iterator*)a);
        return a;
    }

    [SpecialName]
    public static std.element_part_list.iterator* ElementPartListIteratorConstruct(std.element_part_list.iterator* a)
    {
        ElementPartListConstIteratorConstruct((std.element_part_list.const_iterator*)a);
        return a;
    }

    public static sElementPart** ElementPartListIteratorValue(std.element_part_list.iterator* a)
    {
        return ElementPartListConstIteratorValue((std.element_part_list.const_iterator*)a);
    }

    public static std.element_part_list.iterator* ElementPartListIteratorIncrement(std.element_part_list.iterator* a)
    {
        ElementPartListConstIteratorIncrement((std.element_part_list.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool ElementPartListConstIteratorNotEquals(std.element_part_list.const_iterator* a, std.element_part_list.const_iterator* _Right)
    {
        return !ElementPartListConstIteratorEquals(a, _Right);
    }

    [SpecialName]
    public static std.first_name_tree.iterator* FirstNameTreeIteratorConstruct(std.first_name_tree.iterator* a)
    {
        FirstNameTreeConstIteratorConstruct((std.first_name_tree.const_iterator*)a);
        return a;
    }

    public static std.first_name_pair* FirstNameTreeIteratorValue(std.first_name_tree.iterator* a)
    {
        return FirstNameTreeIteratorDeref(a);
    }

    public static std.first_name_tree.iterator* FirstNameTreeIteratorIncrement(std.first_name_tree.iterator* a)
    {
        FirstNameTreeConstIteratorIncrement((std.first_name_tree.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool FirstNameTreeConstIteratorNotEquals(std.first_name_tree.const_iterator* a, std.first_name_tree.const_iterator* _Right)
    {
        return !FirstNameTreeConstIteratorEquals(a, _Right);
    }

    public static void FirstNamePairDestruct(std.first_name_pair* a)
    {
        StringDestruct((std.@string*)a);
    }

    public static void SecondNamePairDestruct(std.second_name_pair* a)
    {
        StringDestruct((std.@string*)a);
    }

    public static void IntStringPairDestruct(std.int_string_pair* a)
    {
        StringDestruct((std.@string*)((int)a + 4));
    }

}
