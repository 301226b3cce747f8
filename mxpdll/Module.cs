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
    public static std.d* bmk(cMXPState* a, std.d* b)
    {
        // Addresses are computed through int, so every offset in this file holds only in a 32-bit
        // process.
        boe(b, (std.d*)((int)(void*)(int)a + 56));
        std.d* result = b;
        return result;
    }

    /// <summary>
    /// Reads the int at offset 84 of the state as is; nothing here checks its range.
    /// </summary>
    public static int bml(cMXPState* a)
    {
        int value = *(int*)((int)(void*)(int)a + 84);
        return value;
    }

    public static void bmn(std.e* a)
    {
        bpp((std.bk*)a);
    }

    public static void bmo(std.f* a)
    {
        bpw((std.j*)a);
    }

    public static void bmp(std.g* a)
    {
        bqd((std.ce*)a);
    }

    public static void bmq(std.i* a)
    {
        bpg((std.aq*)a);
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
            delete((void*)a);
        }
        // The pointer is returned even after delete, so callers must not use the result when they
        // passed an odd b.
        cEntityManager* result = a;
        return result;
    }

    /// <summary>
    /// Same flag rule as above: always destroyed, freed only when bit 0 of b is set.
    /// </summary>
    public static void* bmt(cMXPParser* a, uint b)
    {
        cmi(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        cMXPParser* result = a;
        return result;
    }

    /// <summary>
    /// Same flag rule: bmv always runs, and memory is freed only when bit 0 of b is set.
    /// </summary>
    public static void* bmu(sInternalElement* a, uint b)
    {
        bmv(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        sInternalElement* result = a;
        return result;
    }

    /// <summary>
    /// The field at offset 48 is zeroed before bod runs, so bod already sees it cleared.
    /// </summary>
    public static void bmw(cElementManager* a)
    {
        *(int*)((int)(void*)(int)a + 48) = 0;
        bod(a);
    }

    /// <summary>
    /// Only the pointer is stored and nothing is copied, so st must stay alive as long as this
    /// manager may use it.
    /// </summary>
    public static void bmx(cElementManager* a, cMXPState* st)
    {
        *(int*)((int)(void*)(int)a + 52) = (int)st;
    }

    /// <summary>
    /// True when name is found by any of the three lookups, at offsets 0, 12 and 36.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bna(cElementManager* a, std.d* name)
    {
        int found;
        // The && chain stops at the first nonzero lookup, so later tables are not searched once
        // one matches.
        if (bpt((std.bk*)a, name) == 0 && bqa((std.j*)((int)(void*)(int)a + 12), name) == 0 && bpm((std.aq*)((int)(void*)(int)a + 36), name) == 0)
        {
            found = 0;
        }
        else
        {
            found = 1;
        }
        sbyte result = (sbyte)found;
        return result != 0;
    }

    /// <summary>
    /// Same as bna but leaves out the table at offset 0, so a name found only there gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bnb(cElementManager* a, std.d* name)
    {
        int found;
        if (bqa((std.j*)((int)(void*)(int)a + 12), name) == 0 && bpm((std.aq*)((int)(void*)(int)a + 36), name) == 0)
        {
            found = 0;
        }
        else
        {
            found = 1;
        }
        sbyte result = (sbyte)found;
        return result != 0;
    }

    /// <summary>
    /// Checks only the table at offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bnc(cElementManager* a, std.d* name)
    {
        int found;
        if (bpt((std.bk*)a, name) == 0)
        {
            found = 0;
        }
        else
        {
            found = 1;
        }
        sbyte result = (sbyte)found;
        return result != 0;
    }

    public static void bno(chunk* a)
    {
        cig((std.d*)((int)(void*)(int)a + 4));
    }

    [SpecialName]
    public static sElementPart* bnp(sElementPart* a)
    {
        boe((std.d*)((int)(void*)(int)a + 4));
        return a;
    }

    [SpecialName]
    public static std.i* bnq(std.i* a, std.i* b)
    {
        bpf((std.aq*)a, (std.aq*)b);
        return a;
    }

    public static void* bnw(sElementPart* a, uint b)
    {
        bnx(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        sElementPart* result = a;
        return result;
    }

    public static void bnx(sElementPart* a)
    {
        cig((std.d*)((int)(void*)(int)a + 4));
    }

    public static std.i* bnz(std.i* a, std.i* b)
    {
        bph((std.aq*)a, (std.aq*)b);
        std.i* result = a;
        return result;
    }

    public static void* bob(sElement* a, uint b)
    {
        boc(a);
        if ((b & 1) != 0)
        {
            delete((void*)a);
        }
        sElement* result = a;
        return result;
    }

    public static std.d* bof(std.d* a, std.d* _Right)
    {
        std.d* _Result = brz(a, _Right);
        return _Result;
    }

    /// <summary>
    /// Calls bry with a count of 1, so exactly one _Ch is passed.
    /// </summary>
    public static std.d* bog(std.d* a, sbyte _Ch)
    {
        std.d* _Result = bry(a, (uint)1, _Ch);
        return _Result;
    }

    public static std.d.iterator* boi(std.d* a, std.d.iterator* it)
    {
        bsb(it, dbq(a));
        std.d.iterator* result = it;
        return result;
    }

    public static std.d.const_iterator* boi(std.d* a, std.d.const_iterator* it)
    {
        bom(it, chz(a));
        std.d.const_iterator* result = it;
        return result;
    }

    /// <summary>
    /// The end iterator is the start pointer plus the length at offset 20. For example, a start of
    /// 1000 and a length of 5 give 1005.
    /// </summary>
    public static std.d.const_iterator* boj(std.d* a, std.d.const_iterator* it)
    {
        bom(it, (sbyte*)((int)(void*)chz(a) + *(int*)((int)(void*)(int)a + 20)));
        std.d.const_iterator* result = it;
        return result;
    }

    /// <summary>
    /// _Off is added without any check against the length, so the caller must keep it in range.
    /// </summary>
    public static sbyte* bok(std.d* a, uint _Off)
    {
        void* data = dbq(a);
        int offset = (int)_Off;
        void* position = (void*)((int)data + offset);
        return (sbyte*)position;
    }

    /// <summary>
    /// Empty means the length at offset 20 is zero; the buffer itself is not examined.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bol(std.d* a)
    {
        int length = *(int*)((int)(void*)(int)a + 20);
        return length == 0;
    }

    /// <summary>
    /// A new iterator starts as a null pointer and must be assigned before use.
    /// </summary>
    [SpecialName]
    public static std.d.const_iterator* bom(std.d.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sbyte* bon(std.d.const_iterator* a)
    {
        sbyte* current = (sbyte*)*(int*)a;
        return current;
    }

    /// <summary>
    /// Steps forward one byte, with no check against the end.
    /// </summary>
    public static std.d.const_iterator* boo(std.d.const_iterator* a)
    {
        *(int*)a = *(int*)a + 1;
        std.d.const_iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bop(std.d.const_iterator* a, std.d.const_iterator* _Right)
    {
        return !bsc(a, _Right);
    }

    public static void bor(std.az* a)
    {
        bsh(a);
    }

    /// <summary>
    /// begin is the node that the head's first link points to. The head acts as a sentinel.
    /// </summary>
    public static std.az.iterator* bos(std.az* a, std.az.iterator* it)
    {
        brm(it, *(int*)bsd((std.bn._Node*)*(int*)((int)(void*)(int)a + 4)));
        std.az.iterator* result = it;
        return result;
    }

    /// <summary>
    /// end is the head sentinel itself, so an empty list gives begin == end.
    /// </summary>
    public static std.az.iterator* bot(std.az* a, std.az.iterator* it)
    {
        brm(it, *(int*)((int)(void*)(int)a + 4));
        std.az.iterator* result = it;
        return result;
    }

    /// <summary>
    /// Clears the list and frees every node except the head.
    /// </summary>
    public static void bov(std.az* a)
    {
        std.bn._Node* head = (std.bn._Node*)*(int*)((int)(void*)(int)a + 4);
        // The first real node is saved before the head is linked back to itself, because after
        // that the chain is no longer reachable from the head.
        std.bn._Node* node = (std.bn._Node*)*(int*)bsd(head);
        *(int*)bsd(head) = (int)head;
        *(int*)bse(head) = (int)head;
        *(int*)((int)(void*)(int)a + 8) = 0;
        // The old chain ends at the head, so the walk stops there. On an empty list, node is
        // already the head and the body never runs.
        while (node != head)
        {
            // next is read first so the walk never touches the node after bsl and bsk have been
            // given it.
            std.bn._Node* next = (std.bn._Node*)*(int*)bsd(node);
            bsl((std.cl*)a, node);
            bsk((std.cl*)a, node, 1u);
            node = next;
        }
    }

    public static void box(std.ap* a)
    {
        bsr(a);
    }

    public static std.ap.iterator* boz(std.ap* a, std.ap.iterator* it)
    {
        brj(it, *(int*)bsm((std.bp._Node*)*(int*)((int)(void*)(int)a + 4)));
        std.ap.iterator* result = it;
        return result;
    }

    public static std.ap.const_iterator* boz(std.ap* a, std.ap.const_iterator* it)
    {
        bre(it, *(int*)bsm((std.bp._Node*)*(int*)((int)(void*)(int)a + 4)));
        std.ap.const_iterator* result = it;
        return result;
    }

    public static std.ap.iterator* bpa(std.ap* a, std.ap.iterator* it)
    {
        brj(it, *(int*)((int)(void*)(int)a + 4));
        std.ap.iterator* result = it;
        return result;
    }

    public static std.ap.const_iterator* bpa(std.ap* a, std.ap.const_iterator* it)
    {
        bre(it, *(int*)((int)(void*)(int)a + 4));
        std.ap.const_iterator* result = it;
        return result;
    }

    /// <summary>
    /// Same clear as bov for this list type: head relinked to itself, count set to 0, then old
    /// nodes walked and handed off.
    /// </summary>
    public static void bpd(std.ap* a)
    {
        std.bp._Node* head = (std.bp._Node*)*(int*)((int)(void*)(int)a + 4);
        std.bp._Node* node = (std.bp._Node*)*(int*)bsm(head);
        *(int*)bsm(head) = (int)head;
        *(int*)bsn(head) = (int)head;
        *(int*)((int)(void*)(int)a + 8) = 0;
        while (node != head)
        {
            std.bp._Node* next = (std.bp._Node*)*(int*)bsm(node);
            bsv((std.cn*)a, node);
            bsu((std.cn*)a, node, 1u);
            node = next;
        }
    }

    public static void bpg(std.aq* a)
    {
        btj(a);
    }

    public static std.aq.const_iterator* bpi(std.aq* a, std.aq.const_iterator* it)
    {
        bra(it, *(int*)dbl(a));
        std.aq.const_iterator* result = it;
        return result;
    }

    public static std.aq.const_iterator* bpj(std.aq* a, std.aq.const_iterator* it)
    {
        bra(it, *(int*)((int)(void*)(int)a + 4));
        std.aq.const_iterator* result = it;
        return result;
    }

    /// <summary>
    /// The old value behind bti is passed to bte before being overwritten. All three pointers are
    /// then reset to the base at offset 4, and the count at offset 8 is set to 0.
    /// </summary>
    public static void bpk(std.aq* a)
    {
        bte(a, *(int*)bti(a));
        *(int*)bti(a) = *(int*)((int)(void*)(int)a + 4);
        *(int*)((int)(void*)(int)a + 8) = 0;
        *(int*)btg(a) = *(int*)((int)(void*)(int)a + 4);
        *(int*)bth(a) = *(int*)((int)(void*)(int)a + 4);
    }

    public static void bpp(std.bk* a)
    {
        btt(a);
    }

    public static std.bk.iterator* bpq(std.bk* a, std.bk.iterator* it)
    {
        brq(it, *(int*)bts(a));
        std.bk.iterator* result = it;
        return result;
    }

    public static std.bk.iterator* bpr(std.bk* a, std.bk.iterator* it)
    {
        brq(it, *(int*)((int)(void*)(int)a + 4));
        std.bk.iterator* result = it;
        return result;
    }

    public static void bpw(std.j* a)
    {
        bue(a);
    }

    public static std.j.iterator* bpx(std.j* a, std.j.iterator* it)
    {
        bqg(it, *(int*)bub(a));
        std.j.iterator* result = it;
        return result;
    }

    public static std.j.iterator* bpy(std.j* a, std.j.iterator* it)
    {
        bqg(it, *(int*)((int)(void*)(int)a + 4));
        std.j.iterator* result = it;
        return result;
    }

    /// <summary>
    /// Same order as bpk: bua first gets the old value behind bud, then the pointers are reset to
    /// the base at offset 4 and the count is zeroed.
    /// </summary>
    public static void bpz(std.j* a)
    {
        bua(a, *(int*)bud(a));
        *(int*)bud(a) = *(int*)((int)(void*)(int)a + 4);
        *(int*)((int)(void*)(int)a + 8) = 0;
        *(int*)bub(a) = *(int*)((int)(void*)(int)a + 4);
        *(int*)buc(a) = *(int*)((int)(void*)(int)a + 4);
    }

    public static void bqd(std.ce* a)
    {
        bum(a);
    }

    [SpecialName]
    public static std.j.iterator* bqg(std.j.iterator* a)
    {
        buq((std.j.const_iterator*)a);
        return a;
    }

    public static std.ca* bqh(std.j.iterator* a)
    {
        std.ca* result = bup((std.j.const_iterator*)a);
        return result;
    }

    public static std.j.iterator* bqi(std.j.iterator* a)
    {
        bur((std.j.const_iterator*)a);
        std.j.iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqj(std.j.const_iterator* a, std.j.const_iterator* _Right)
    {
        return !bus(a, _Right);
    }

    public static void bql(std.al* a)
    {
        bva(a);
    }

    public static std.al.iterator* bqm(std.al* a, std.al.iterator* it)
    {
        bqt(it, *(int*)buv((std.cj._Node*)*(int*)((int)(void*)(int)a + 4)));
        std.al.iterator* result = it;
        return result;
    }

    public static std.al.const_iterator* bqm(std.al* a, std.al.const_iterator* it)
    {
        bqw(it, *(int*)buv((std.cj._Node*)*(int*)((int)(void*)(int)a + 4)));
        std.al.const_iterator* result = it;
        return result;
    }

    public static std.al.iterator* bqn(std.al* a, std.al.iterator* it)
    {
        bqt(it, *(int*)((int)(void*)(int)a + 4));
        std.al.iterator* result = it;
        return result;
    }

    public static std.al.const_iterator* bqn(std.al* a, std.al.const_iterator* it)
    {
        bqw(it, *(int*)((int)(void*)(int)a + 4));
        std.al.const_iterator* result = it;
        return result;
    }

    /// <summary>
    /// Empty is decided by the count at offset 8 alone.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqo(std.al* a)
    {
        int count = *(int*)((int)(void*)(int)a + 8);
        return count == 0;
    }

    /// <summary>
    /// Same clear as bov: the head is relinked and the count zeroed before the old chain is walked,
    /// with next saved before each node is handed off.
    /// </summary>
    public static void bqs(std.al* a)
    {
        std.cj._Node* head = (std.cj._Node*)*(int*)((int)(void*)(int)a + 4);
        std.cj._Node* node = (std.cj._Node*)*(int*)buv(head);
        *(int*)buv(head) = (int)head;
        *(int*)buw(head) = (int)head;
        *(int*)((int)(void*)(int)a + 8) = 0;
        while (node != head)
        {
            std.cj._Node* next = (std.cj._Node*)*(int*)buv(node);
            bve((std.cy*)a, node);
            bvd((std.cy*)a, node, 1u);
            node = next;
        }
    }

    [SpecialName]
    public static std.al.iterator* bqt(std.al.iterator* a)
    {
        bqw((std.al.const_iterator*)a);
        return a;
    }

    public static sParam* bqu(std.al.iterator* a)
    {
        sParam* result = bqx((std.al.const_iterator*)a);
        return result;
    }

    public static std.al.iterator* bqv(std.al.iterator* a)
    {
        bqy((std.al.const_iterator*)a);
        std.al.iterator* result = a;
        return result;
    }

    /// <summary>
    /// Starts as a null node pointer.
    /// </summary>
    [SpecialName]
    public static std.al.const_iterator* bqw(std.al.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static sParam* bqx(std.al.const_iterator* a)
    {
        sParam* result = bux(*(int*)a);
        return result;
    }

    /// <summary>
    /// Advances by following the node's next link. Past the last element it lands on the head,
    /// which is end.
    /// </summary>
    public static std.al.const_iterator* bqy(std.al.const_iterator* a)
    {
        *(int*)a = *(int*)buv((std.cj._Node*)*(int*)a);
        std.al.const_iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bqz(std.al.const_iterator* a, std.al.const_iterator* _Right)
    {
        return !bvf(a, _Right);
    }

    [SpecialName]
    public static std.aq.const_iterator* bra(std.aq.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.bs* brb(std.aq.const_iterator* a)
    {
        std.bs* result = bvh(a);
        return result;
    }

    public static std.aq.const_iterator* brc(std.aq.const_iterator* a)
    {
        bvj(a);
        std.aq.const_iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brd(std.aq.const_iterator* a, std.aq.const_iterator* _Right)
    {
        return !bvi(a, _Right);
    }

    [SpecialName]
    public static std.ap.const_iterator* bre(std.ap.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }

    public static std.d* brf(std.ap.const_iterator* a)
    {
        std.d* result = bso(*(int*)a);
        return result;
    }

    /// <summary>
    /// Advances by following the node's next link, reaching the head after the last element.
    /// </summary>
    public static std.ap.const_iterator* brg(std.ap.const_iterator* a)
    {
        *(int*)a = *(int*)bsm((std.bp._Node*)*(int*)a);
        std.ap.const_iterator* result = a;
        return result;
    }

    /// <summary>
    /// Iterators are equal only when they point at the same node. Two nodes holding equal values
    /// still compare unequal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brh(std.ap.const_iterator* a, std.ap.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool bri(std.ap.const_iterator* a, std.ap.const_iterator* _Right)
    {
        return !brh(a, _Right);
    }

    [SpecialName]
    public static std.ap.iterator* brj(std.ap.iterator* a)
    {
        bre((std.ap.const_iterator*)a);
        return a;
    }

    public static std.d* brk(std.ap.iterator* a)
    {
        std.d* result = brf((std.ap.const_iterator*)a);
        return result;
    }

    public static std.ap.iterator* brl(std.ap.iterator* a)
    {
        brg((std.ap.const_iterator*)a);
        std.ap.iterator* result = a;
        return result;
    }

    [SpecialName]
    public static std.az.iterator* brm(std.az.iterator* a)
    {
        bvm((std.az.const_iterator*)a);
        return a;
    }

    public static sElementPart** brn(std.az.iterator* a)
    {
        sElementPart** result = bvn((std.az.const_iterator*)a);
        return result;
    }

    public static std.az.iterator* bro(std.az.iterator* a)
    {
        bvo((std.az.const_iterator*)a);
        std.az.iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brp(std.az.const_iterator* a, std.az.const_iterator* _Right)
    {
        return !bvp(a, _Right);
    }

    [SpecialName]
    public static std.bk.iterator* brq(std.bk.iterator* a)
    {
        bvu((std.bk.const_iterator*)a);
        return a;
    }

    public static std.bv* brr(std.bk.iterator* a)
    {
        std.bv* result = bvt(a);
        return result;
    }

    public static std.bk.iterator* brs(std.bk.iterator* a)
    {
        bvv((std.bk.const_iterator*)a);
        std.bk.iterator* result = a;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool brt(std.bk.const_iterator* a, std.bk.const_iterator* _Right)
    {
        return !bvw(a, _Right);
    }

    public static void brv(std.bv* a)
    {
        cig((std.d*)a);
    }

    public static void brw(std.ca* a)
    {
        cig((std.d*)a);
    }

    public static void brx(std.cf* a)
    {
        cig((std.d*)((int)(void*)(int)a + 4));
    }

}
