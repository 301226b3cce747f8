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
    public static extern void dbc(std._String_base* p1);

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
    public static extern void dbd(std._String_base* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* memset(void* p1, int p2, uint p3);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* dbe(exception* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void dbf(exception* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void dbg(void* p1);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern exception* dbe(exception* p1, exception* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int memcmp(void* p1, void* p2, uint p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int isxdigit(int p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int tolower(int p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern sbyte* strcpy(sbyte* p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* dbh(uint p1);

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
    public static extern void dbi(std._Lockit* p1);

    [SuppressUnmanagedCodeSecurity, SpecialName, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern std._Lockit* dbj(std._Lockit* p1, int p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void* dbh(uint p1, std._DebugHeapTag_t* p2, sbyte* p3, int p4);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void free(void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int toupper(int p1);

    /// <summary>
    /// Passes the state's field at offset 56 with b to boe, then returns b so the caller can use
    /// the result in place.
    /// </summary>
    public static std.@string* bmk(cMXPState* a, std.@string* b)
    {
        // Addresses are computed through int, so every offset in this file holds only in a 32-bit
        // process.
        boe(b, (std.@string*)((int)a + 56));
        return b;
    }

    /// <summary>
    /// Reads the int at offset 84 of the state as is; nothing here checks its range.
    /// </summary>
    public static int bml(cMXPState* a)
    {
        return *(int*)((int)a + 84);
    }

    public static void bmn(std.first_name_map* a)
    {
        bpp((std.first_name_tree*)a);
    }

    public static void bmo(std.second_name_map* a)
    {
        bpw((std.second_name_tree*)a);
    }

    public static void bmp(std.other_map* a)
    {
        bqd((std.other_tree*)a);
    }

    public static void bmq(std.third_name_map* a)
    {
        bpg((std.third_name_tree*)a);
    }

    /// <summary>
    /// Deleting-destructor pattern. The object is always destroyed, but its memory is freed only
    /// when bit 0 of b is set. Passing 0 suits storage the caller owns.
    /// </summary>
    public static void* bms(cEntityManager* a, uint b)
    {
        cij(a);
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
    public static void* bmt(cMXPParser* a, uint b)
    {
        cmi(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    /// <summary>
    /// Same flag rule: bmv always runs, and memory is freed only when bit 0 of b is set.
    /// </summary>
    public static void* bmu(sInternalElement* a, uint b)
    {
        bmv(a);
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
    public static void bmx(cElementManager* a, cMXPState* st)
    {
        *(int*)((int)a + 52) = (int)st;
    }

    /// <summary>
    /// True when name is found by any of the three lookups, at offsets 0, 12 and 36.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bna(cElementManager* a, std.@string* name)
    {
        // The || chain stops at the first nonzero lookup, so later tables are not searched once
        // one matches.
        return bpt((std.first_name_tree*)a, name) != 0 || bqa((std.second_name_tree*)((int)a + 12), name) != 0 || bpm((std.third_name_tree*)((int)a + 36), name) != 0;
    }

    /// <summary>
    /// Same as bna but leaves out the table at offset 0, so a name found only there gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bnb(cElementManager* a, std.@string* name)
    {
        return bqa((std.second_name_tree*)((int)a + 12), name) != 0 || bpm((std.third_name_tree*)((int)a + 36), name) != 0;
    }

    /// <summary>
    /// Checks only the table at offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bnc(cElementManager* a, std.@string* name)
    {
        return bpt((std.first_name_tree*)a, name) != 0;
    }

    public static void bno(chunk* a)
    {
        cig((std.@string*)((int)a + 4));
    }

    [SpecialName]
    public static sElementPart* bnp(sElementPart* a)
    {
        boe((std.@string*)((int)a + 4));
        return a;
    }

    [SpecialName]
    public static std.third_name_map* bnq(std.third_name_map* a, std.third_name_map* b)
    {
        bpf((std.third_name_tree*)a, (std.third_name_tree*)b);
        return a;
    }

    public static void* bnw(sElementPart* a, uint b)
    {
        bnx(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    public static void bnx(sElementPart* a)
    {
        cig((std.@string*)((int)a + 4));
    }

    public static std.third_name_map* bnz(std.third_name_map* a, std.third_name_map* b)
    {
        bph((std.third_name_tree*)a, (std.third_name_tree*)b);
        return a;
    }

    public static void* bob(sElement* a, uint b)
    {
        boc(a);
        if ((b & 1) != 0)
        {
            delete(a);
        }
        return a;
    }

    public static std.@string* bof(std.@string* a, std.@string* _Right)
    {
        return brz(a, _Right);
    }

    /// <summary>
    /// Calls bry with a count of 1, so exactly one _Ch is passed.
    /// </summary>
    public static std.@string* bog(std.@string* a, sbyte _Ch)
    {
        return bry(a, 1u, _Ch);
    }

    public static std.@string.iterator* boi(std.@string* a, std.@string.iterator* it)
    {
        bsb(it, dbq(a));
        return it;
    }

    public static std.@string.const_iterator* boi(std.@string* a, std.@string.const_iterator* it)
    {
        bom(it, chz(a));
        return it;
    }

    /// <summary>
    /// The end iterator is the start pointer plus the length at offset 20. For example, a start of
    /// 1000 and a length of 5 give 1005.
    /// </summary>
    public static std.@string.const_iterator* boj(std.@string* a, std.@string.const_iterator* it)
    {
        bom(it, (sbyte*)((int)chz(a) + *(int*)((int)a + 20)));
        return it;
    }

    /// <summary>
    /// _Off is added without any check against the length, so the caller must keep it in range.
    /// </summary>
    public static sbyte* bok(std.@string* a, uint _Off)
    {
        return (sbyte*)((int)dbq(a) + (int)_Off);
    }

    /// <summary>
    /// Empty means the length at offset 20 is zero; the buffer itself is not examined.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bol(std.@string* a)
    {
        int length = *(int*)((int)a + 20);
        return length == 0;
    }

    /// <summary>
    /// A new iterator starts as a null pointer and must be assigned before use.
    /// </summary>
    [SpecialName]
    public static std.@string.const_iterator* bom(std.@string.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sbyte* bon(std.@string.const_iterator* a)
    {
        return (sbyte*)*(int*)a;
    }

    /// <summary>
    /// Steps forward one byte, with no check against the end.
    /// </summary>
    public static std.@string.const_iterator* boo(std.@string.const_iterator* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bop(std.@string.const_iterator* a, std.@string.const_iterator* _Right)
    {
        return !bsc(a, _Right);
    }

    public static void bor(std.element_part_list* a)
    {
        bsh(a);
    }

    /// <summary>
    /// begin is the node that the head's first link points to. The head acts as a sentinel.
    /// </summary>
    public static std.element_part_list.iterator* bos(std.element_part_list* a, std.element_part_list.iterator* it)
    {
        brm(it, *(int*)bsd((std.element_part_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    /// <summary>
    /// end is the head sentinel itself, so an empty list gives begin == end.
    /// </summary>
    public static std.element_part_list.iterator* bot(std.element_part_list* a, std.element_part_list.iterator* it)
    {
        brm(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Clears the list and frees every node except the head.
    /// </summary>
    public static void bov(std.element_part_list* a)
    {
        std.element_part_list_val._Node* head = (std.element_part_list_val._Node*)*(int*)((int)a + 4);
        // The first real node is saved before the head is linked back to itself, because after
        // that the chain is no longer reachable from the head.
        std.element_part_list_val._Node* node = (std.element_part_list_val._Node*)*(int*)bsd(head);
        *(int*)bsd(head) = (int)head;
        *(int*)bse(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        // The old chain ends at the head, so the walk stops there. On an empty list, node is
        // already the head and the body never runs.
        while (node != head)
        {
            // next is read first so the walk never touches the node after bsl and bsk have been
            // given it.
            std.element_part_list_val._Node* next = (std.element_part_list_val._Node*)*(int*)bsd(node);
            bsl((std.element_part_list_node_allocator*)a, node);
            bsk((std.element_part_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    public static void box(std.string_list* a)
    {
        bsr(a);
    }

    public static std.string_list.iterator* boz(std.string_list* a, std.string_list.iterator* it)
    {
        brj(it, *(int*)bsm((std.string_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.string_list.const_iterator* boz(std.string_list* a, std.string_list.const_iterator* it)
    {
        bre(it, *(int*)bsm((std.string_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.string_list.iterator* bpa(std.string_list* a, std.string_list.iterator* it)
    {
        brj(it, *(int*)((int)a + 4));
        return it;
    }

    public static std.string_list.const_iterator* bpa(std.string_list* a, std.string_list.const_iterator* it)
    {
        bre(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Same clear as bov for this list type: head relinked to itself, count set to 0, then old
    /// nodes walked and handed off.
    /// </summary>
    public static void bpd(std.string_list* a)
    {
        std.string_list_val._Node* head = (std.string_list_val._Node*)*(int*)((int)a + 4);
        std.string_list_val._Node* node = (std.string_list_val._Node*)*(int*)bsm(head);
        *(int*)bsm(head) = (int)head;
        *(int*)bsn(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        while (node != head)
        {
            std.string_list_val._Node* next = (std.string_list_val._Node*)*(int*)bsm(node);
            bsv((std.string_list_node_allocator*)a, node);
            bsu((std.string_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    public static void bpg(std.third_name_tree* a)
    {
        btj(a);
    }

    public static std.third_name_tree.const_iterator* bpi(std.third_name_tree* a, std.third_name_tree.const_iterator* it)
    {
        bra(it, *(int*)dbl(a));
        return it;
    }

    public static std.third_name_tree.const_iterator* bpj(std.third_name_tree* a, std.third_name_tree.const_iterator* it)
    {
        bra(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// The old value behind bti is passed to bte before being overwritten. All three pointers are
    /// then reset to the base at offset 4, and the count at offset 8 is set to 0.
    /// </summary>
    public static void bpk(std.third_name_tree* a)
    {
        bte(a, *(int*)bti(a));
        *(int*)bti(a) = *(int*)((int)a + 4);
        *(int*)((int)a + 8) = 0;
        *(int*)btg(a) = *(int*)((int)a + 4);
        *(int*)bth(a) = *(int*)((int)a + 4);
    }

    public static void bpp(std.first_name_tree* a)
    {
        btt(a);
    }

    public static std.first_name_tree.iterator* bpq(std.first_name_tree* a, std.first_name_tree.iterator* it)
    {
        brq(it, *(int*)bts(a));
        return it;
    }

    public static std.first_name_tree.iterator* bpr(std.first_name_tree* a, std.first_name_tree.iterator* it)
    {
        brq(it, *(int*)((int)a + 4));
        return it;
    }

    public static void bpw(std.second_name_tree* a)
    {
        bue(a);
    }

    public static std.second_name_tree.iterator* bpx(std.second_name_tree* a, std.second_name_tree.iterator* it)
    {
        bqg(it, *(int*)bub(a));
        return it;
    }

    public static std.second_name_tree.iterator* bpy(std.second_name_tree* a, std.second_name_tree.iterator* it)
    {
        bqg(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Same order as bpk: bua first gets the old value behind bud, then the pointers are reset to
    /// the base at offset 4 and the count is zeroed.
    /// </summary>
    public static void bpz(std.second_name_tree* a)
    {
        bua(a, *(int*)bud(a));
        *(int*)bud(a) = *(int*)((int)a + 4);
        *(int*)((int)a + 8) = 0;
        *(int*)bub(a) = *(int*)((int)a + 4);
        *(int*)buc(a) = *(int*)((int)a + 4);
    }

    public static void bqd(std.other_tree* a)
    {
        bum(a);
    }

    [SpecialName]
    public static std.second_name_tree.iterator* bqg(std.second_name_tree.iterator* a)
    {
        buq((std.second_name_tree.const_iterator*)a);
        return a;
    }

    public static std.second_name_pair* bqh(std.second_name_tree.iterator* a)
    {
        return bup((std.second_name_tree.const_iterator*)a);
    }

    public static std.second_name_tree.iterator* bqi(std.second_name_tree.iterator* a)
    {
        bur((std.second_name_tree.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqj(std.second_name_tree.const_iterator* a, std.second_name_tree.const_iterator* _Right)
    {
        return !bus(a, _Right);
    }

    public static void bql(std.param_list* a)
    {
        bva(a);
    }

    public static std.param_list.iterator* bqm(std.param_list* a, std.param_list.iterator* it)
    {
        bqt(it, *(int*)buv((std.param_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.param_list.const_iterator* bqm(std.param_list* a, std.param_list.const_iterator* it)
    {
        bqw(it, *(int*)buv((std.param_list_val._Node*)*(int*)((int)a + 4)));
        return it;
    }

    public static std.param_list.iterator* bqn(std.param_list* a, std.param_list.iterator* it)
    {
        bqt(it, *(int*)((int)a + 4));
        return it;
    }

    public static std.param_list.const_iterator* bqn(std.param_list* a, std.param_list.const_iterator* it)
    {
        bqw(it, *(int*)((int)a + 4));
        return it;
    }

    /// <summary>
    /// Empty is decided by the count at offset 8 alone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqo(std.param_list* a)
    {
        int count = *(int*)((int)a + 8);
        return count == 0;
    }

    /// <summary>
    /// Same clear as bov: the head is relinked and the count zeroed before the old chain is walked,
    /// with next saved before each node is handed off.
    /// </summary>
    public static void bqs(std.param_list* a)
    {
        std.param_list_val._Node* head = (std.param_list_val._Node*)*(int*)((int)a + 4);
        std.param_list_val._Node* node = (std.param_list_val._Node*)*(int*)buv(head);
        *(int*)buv(head) = (int)head;
        *(int*)buw(head) = (int)head;
        *(int*)((int)a + 8) = 0;
        while (node != head)
        {
            std.param_list_val._Node* next = (std.param_list_val._Node*)*(int*)buv(node);
            bve((std.param_list_node_allocator*)a, node);
            bvd((std.param_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }

    [SpecialName]
    public static std.param_list.iterator* bqt(std.param_list.iterator* a)
    {
        bqw((std.param_list.const_iterator*)a);
        return a;
    }

    public static sParam* bqu(std.param_list.iterator* a)
    {
        return bqx((std.param_list.const_iterator*)a);
    }

    public static std.param_list.iterator* bqv(std.param_list.iterator* a)
    {
        bqy((std.param_list.const_iterator*)a);
        return a;
    }

    /// <summary>
    /// Starts as a null node pointer.
    /// </summary>
    [SpecialName]
    public static std.param_list.const_iterator* bqw(std.param_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sParam* bqx(std.param_list.const_iterator* a)
    {
        return bux(*(int*)a);
    }

    /// <summary>
    /// Advances by following the node's next link. Past the last element it lands on the head,
    /// which is end.
    /// </summary>
    public static std.param_list.const_iterator* bqy(std.param_list.const_iterator* a)
    {
        *(int*)a = *(int*)buv((std.param_list_val._Node*)*(int*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqz(std.param_list.const_iterator* a, std.param_list.const_iterator* _Right)
    {
        return !bvf(a, _Right);
    }

    [SpecialName]
    public static std.third_name_tree.const_iterator* bra(std.third_name_tree.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.third_name_pair* brb(std.third_name_tree.const_iterator* a)
    {
        return bvh(a);
    }

    public static std.third_name_tree.const_iterator* brc(std.third_name_tree.const_iterator* a)
    {
        bvj(a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brd(std.third_name_tree.const_iterator* a, std.third_name_tree.const_iterator* _Right)
    {
        return !bvi(a, _Right);
    }

    [SpecialName]
    public static std.string_list.const_iterator* bre(std.string_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.@string* brf(std.string_list.const_iterator* a)
    {
        return bso(*(int*)a);
    }

    /// <summary>
    /// Advances by following the node's next link, reaching the head after the last element.
    /// </summary>
    public static std.string_list.const_iterator* brg(std.string_list.const_iterator* a)
    {
        *(int*)a = *(int*)bsm((std.string_list_val._Node*)*(int*)a);
        return a;
    }

    /// <summary>
    /// Iterators are equal only when they point at the same node. Two nodes holding equal values
    /// still compare unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brh(std.string_list.const_iterator* a, std.string_list.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bri(std.string_list.const_iterator* a, std.string_list.const_iterator* _Right)
    {
        return !brh(a, _Right);
    }

    [SpecialName]
    public static std.string_list.iterator* brj(std.string_list.iterator* a)
    {
        bre((std.string_list.const_iterator*)a);
        return a;
    }

    public static std.@string* brk(std.string_list.iterator* a)
    {
        return brf((std.string_list.const_iterator*)a);
    }

    public static std.string_list.iterator* brl(std.string_list.iterator* a)
    {
        brg((std.string_list.const_iterator*)a);
        return a;
    }

    [SpecialName]
    public static std.element_part_list.iterator* brm(std.element_part_list.iterator* a)
    {
        bvm((std.element_part_list.const_iterator*)a);
        return a;
    }

    public static sElementPart** brn(std.element_part_list.iterator* a)
    {
        return bvn((std.element_part_list.const_iterator*)a);
    }

    public static std.element_part_list.iterator* bro(std.element_part_list.iterator* a)
    {
        bvo((std.element_part_list.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brp(std.element_part_list.const_iterator* a, std.element_part_list.const_iterator* _Right)
    {
        return !bvp(a, _Right);
    }

    [SpecialName]
    public static std.first_name_tree.iterator* brq(std.first_name_tree.iterator* a)
    {
        bvu((std.first_name_tree.const_iterator*)a);
        return a;
    }

    public static std.first_name_pair* brr(std.first_name_tree.iterator* a)
    {
        return bvt(a);
    }

    public static std.first_name_tree.iterator* brs(std.first_name_tree.iterator* a)
    {
        bvv((std.first_name_tree.const_iterator*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brt(std.first_name_tree.const_iterator* a, std.first_name_tree.const_iterator* _Right)
    {
        return !bvw(a, _Right);
    }

    public static void brv(std.first_name_pair* a)
    {
        cig((std.@string*)a);
    }

    public static void brw(std.second_name_pair* a)
    {
        cig((std.@string*)a);
    }

    public static void brx(std.int_string_pair* a)
    {
        cig((std.@string*)((int)a + 4));
    }

}
