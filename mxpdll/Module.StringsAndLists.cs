internal partial class Module
{
    /// <summary>
    /// Stores sizes at the offsets crw reads: screen at 680/684, window at 688/692, font at
    /// 696/700, x before y. Until this runs, crw scales by whatever those fields hold.
    /// </summary>
    public static unsafe void crv(cMXPState* a, int sx, int sy, int wx, int wy, int fx, int fy)
    {
        *(int*)((nint)a + 680) = sx;
        *(int*)((nint)a + 684) = sy;
        *(int*)((nint)a + 688) = wx;
        *(int*)((nint)a + 692) = wy;
        *(int*)((nint)a + 696) = fx;
        *(int*)((nint)a + 700) = fy;
    }
    /// <summary>
    /// Converts a coordinate string to pixels on the axis chosen by isX. A trailing '%' scales
    /// by the window size when inWindow is set, otherwise by the screen size. A trailing 'c'
    /// multiplies by the font size on that axis. Any other ending returns the number unchanged.
    /// </summary>
    public static unsafe int crw(cMXPState* a, std.@string* coord, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isX, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool inWindow)
    {
        // atoi reads the leading digits and stops at the unit character, so "50%" yields 50.
        int value = atoi(cif(coord));
        int total, fontSize;
        sbyte unit;
        int length = (int)cjd(coord);
        unit = *dbk(coord, (uint)(length - 1));
        if (unit == 'c')
        {
            if (isX)
            {
                fontSize = *(int*)((nint)a + 696);
            }
            else
            {
                fontSize = *(int*)((nint)a + 700);
            }
            // A value of 10 with a font size of 8 gives 80.
            value = value * fontSize;
        }
        if (unit == '%')
        {
            if (inWindow)
            {
                int windowSize;
                if (isX)
                {
                    windowSize = *(int*)((nint)a + 688);
                }
                else
                {
                    windowSize = *(int*)((nint)a + 692);
                }
                total = windowSize;
            }
            else
            {
                int screenSize;
                if (isX)
                {
                    screenSize = *(int*)((nint)a + 680);
                }
                else
                {
                    screenSize = *(int*)((nint)a + 684);
                }
                total = screenSize;
            }
            // Multiplying before dividing keeps the result: 50 percent of 1023 is 511, whereas
            // dividing 50 by 100 first would give 0. The division truncates.
            value = (value * total) / 100;
        }
        return value;
    }
    /// <summary>
    /// Replaces with all of _Right. The longer overload clamps uint.MaxValue to the characters
    /// _Right actually has.
    /// </summary>
    public static unsafe std.@string* crx(std.@string* a, uint _Off, uint _N0, std.@string* _Right)
    {
        return crx(a, _Off, _N0, _Right, 0u, uint.MaxValue);
    }
    public static unsafe sbyte* dbk(std.@string* a, uint _Off)
    {
        nint address;
        address = (nint)chz(a) + (int)_Off;
        return (sbyte*)address;
    }
    /// <summary>
    /// The needle length comes from chi(_Ptr).
    /// </summary>
    public static unsafe uint cry(std.@string* a, sbyte* _Ptr, uint _Off)
    {
        return cry(a, _Ptr, _Off, chi(_Ptr));
    }
    public static unsafe std.@string* csa(std.@string* a, std.@string* b, uint _Off, uint _Count)
    {
        boe(b, a, _Off, _Count);
        return b;
    }
    public static unsafe void csc(std.closing_tag_list* a)
    {
        ctj(a);
    }
    /// <summary>
    /// The first element is the header's next node, and cse returns the header itself as the end.
    /// For an empty list the two are the same.
    /// </summary>
    public static unsafe std.closing_tag_list.iterator* csd(std.closing_tag_list* a, std.closing_tag_list.iterator* b)
    {
        csu(b, *cte(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        return b;
    }
    public static unsafe std.closing_tag_list.iterator* cse(std.closing_tag_list* a, std.closing_tag_list.iterator* b)
    {
        csu(b, *(std.closing_tag_list_val._Node**)((nint)a + 4));
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool csf(std.closing_tag_list* a)
    {
        // The element count is kept at offset 8.
        return *(int*)((nint)a + 8) == 0;
    }
    /// <summary>
    /// Empties the list. The header at offset 4 is relinked to itself and the count is zeroed
    /// before any node is freed. Each node's next link is read before that node is released.
    /// </summary>
    public static unsafe void csj(std.closing_tag_list* a)
    {
        std.closing_tag_list_val._Node* head = *(std.closing_tag_list_val._Node**)((nint)a + 4);
        std.closing_tag_list_val._Node* node = *cte(head);
        *cte(head) = head;
        *ctf(head) = head;
        *(int*)((nint)a + 8) = 0;
        while (node != head)
        {
            std.closing_tag_list_val._Node* next = *cte(node);
            ctn((std.closing_tag_list_node_allocator*)a, node);
            ctm((std.closing_tag_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }
    public static unsafe void csm(std.string_map_tree* a)
    {
        ctu(a);
    }
    public static unsafe void csq(std.result_list* a)
    {
        ctz(a);
    }
    public static unsafe std.result_list.iterator* csr(std.result_list* a, std.result_list.iterator* b)
    {
        csy(b, *ctw(*(std.result_list_val._Node**)((nint)a + 4)));
        return b;
    }
    public static unsafe std.result_list.iterator* css(std.result_list* a, std.result_list.iterator* b)
    {
        csy(b, *(std.result_list_val._Node**)((nint)a + 4));
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* csu(std.closing_tag_list.iterator* a)
    {
        cud((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    public static unsafe closingTag** csv(std.closing_tag_list.iterator* a)
    {
        return cue((std.closing_tag_list.const_iterator*)a);
    }
    public static unsafe std.closing_tag_list.iterator* csw(std.closing_tag_list.iterator* a)
    {
        cuf((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool csx(std.closing_tag_list.const_iterator* a, std.closing_tag_list.const_iterator* _Right)
    {
        return !cug(a, _Right);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* csy(std.result_list.iterator* a)
    {
        cuh((std.result_list.const_iterator*)a);
        return a;
    }
    public static unsafe mxpResult** csz(std.result_list.iterator* a)
    {
        return cui((std.result_list.const_iterator*)a);
    }
    public static unsafe std.result_list.iterator* cta(std.result_list.iterator* a)
    {
        cuj((std.result_list.const_iterator*)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ctb(std.result_list.const_iterator* a, std.result_list.const_iterator* _Right)
    {
        return !cuk(a, _Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ctc(std.string_list* a)
    {
        return *(int*)((nint)a + 8) == 0;
    }
    public static unsafe void ctd(std.string_map_pair* a)
    {
        cig((std.@string*)a);
    }
    /// <summary>
    /// Replaces _N0 characters of a at _Off with up to _Count characters of _Right starting at
    /// _Roff, then returns a. _Right may be a itself, so the order of the moves below depends on
    /// where the source lies relative to the replaced span.
    /// </summary>
    public static unsafe std.@string* crx(std.@string* a, uint _Off, uint _N0, std.@string* _Right, uint _Roff, uint _Count)
    {
        // The int at offset 20 is the current length. An offset equal to the length is allowed on
        // both sides and means appending, or taking nothing from _Right.
        if ((uint)(*(int*)((nint)a + 20)) < _Off || chj(_Right) < _Roff)
        {
            dbc((std._String_base*)a);
        }
        // Clamps the removed span to what follows _Off. For "abc" with _Off 1 and _N0 10, only
        // "bc" is removed.
        if ((uint)(*(int*)((nint)a + 20) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)((nint)a + 20)) - _Off;
        }
        uint tailLength, newLength;
        uint rightAvailable = chj(_Right) - _Roff;
        // Clamps the inserted span the same way. The four-argument overload relies on this to turn
        // uint.MaxValue into the rest of _Right.
        if (rightAvailable < _Count)
        {
            _Count = rightAvailable;
        }
        // Rejects a new length, length - _N0 + _Count, that would reach uint.MaxValue. The check
        // runs before any character moves.
        if (uint.MaxValue - _Count <= (uint)(*(int*)((nint)a + 20) - (int)_N0))
        {
            dbd((std._String_base*)a);
        }
        // tailLength counts the characters after the replaced span; they slide by _Count - _N0.
        tailLength = (uint)(*(int*)((nint)a + 20)) - _N0 - _Off;
        newLength = (uint)(*(int*)((nint)a + 20)) + _Count - _N0;
        // Growth happens before dbq is read for the moves, so every pointer below is taken from
        // storage of the final size.
        if ((uint)(*(int*)((nint)a + 20)) < newLength)
        {
            cht(a, newLength, false);
        }
        // With a separate source, the tail is moved first and the replacement is copied into the
        // gap this opens.
        if ((nint)a != (nint)_Right)
        {
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_Count), (sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), tailLength);
            chg((sbyte*)((nint)dbq(a) + (int)_Off), (sbyte*)((nint)chz(_Right) + (int)_Roff), _Count);
        }
        else if (_Count <= _N0)
        {
            // The span does not grow. The first copy writes only inside the removed span, so the
            // tail is still intact when it is pulled left afterwards.
            cia((sbyte*)((nint)dbq(a) + (int)_Off), (sbyte*)((nint)dbq(a) + (int)_Roff), _Count);
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_Count), (sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), tailLength);
        }
        else if (_Roff <= _Off)
        {
            // The span grows and the source starts at or before _Off. The tail lands at _Off +
            // _Count or later, which is past the end of the source, so the source is read at its
            // unshifted offset.
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_Count), (sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), tailLength);
            cia((sbyte*)((nint)dbq(a) + (int)_Off), (sbyte*)((nint)dbq(a) + (int)_Roff), _Count);
        }
        else if ((_Off + _N0) <= _Roff)
        {
            // The source lies wholly in the tail, and the first move shifts it right by _Count -
            // _N0. For "abcXYZ", replacing one character at 0 with "YZ" from offset 4 moves the
            // tail by 1, so "YZ" is then read at 5.
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_Count), (sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), tailLength);
            cia((sbyte*)((nint)dbq(a) + (int)_Off), (sbyte*)((nint)dbq(a) + (int)(_Roff + _Count - _N0)), _Count);
        }
        else
        {
            // The source starts inside the replaced span and runs past it. Its first _N0
            // characters are copied before the tail moves. The remaining _Count - _N0 characters
            // shift with the tail by that same amount, so they are read from _Roff + _Count.
            cia((sbyte*)((nint)dbq(a) + (int)_Off), (sbyte*)((nint)dbq(a) + (int)_Roff), _N0);
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_Count), (sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), tailLength);
            cia((sbyte*)((nint)dbq(a) + (int)_Off + (int)_N0), (sbyte*)((nint)dbq(a) + (int)_Roff + (int)_Count), _Count - _N0);
        }
        chr(a, newLength);
        return a;
    }
    /// <summary>
    /// Forward search for the _Count characters at _Ptr, starting at _Off. Returns the offset of
    /// the first match, or 0xFFFFFFFF when there is none.
    /// </summary>
    public static unsafe uint cry(std.@string* a, sbyte* _Ptr, uint _Off, uint _Count)
    {
        nint position;
        // An empty needle matches at _Off whenever _Off is not past the end, including when _Off
        // equals the length.
        if ((_Count == 0u) && (_Off <= (uint)(*(int*)((nint)a + 20))))
        {
            position = (int)_Off;
        }
        else
        {
            position = -1;
            if (_Off < (uint)(*(int*)((nint)a + 20)))
            {
                uint remaining = (uint)(*(int*)((nint)a + 20)) - _Off;
                if (_Count <= remaining)
                {
                    // Only positions with _Count characters left can start a match. Length 10,
                    // _Off 2 and _Count 3 leave 6 candidate starts, 2 through 7.
                    remaining = remaining - (_Count - 1u);
                    sbyte* start = (sbyte*)((nint)chz(a) + (int)_Off);
                    sbyte* match;
                    // Each candidate from cyo is checked by chh over all _Count characters. On a
                    // mismatch, the window shrinks to what lies after that candidate.
                    while ((match = cyo(start, remaining, _Ptr)) != null)
                    {
                        if (chh(match, _Ptr, _Count) == 0)
                        {
                            position = (nint)match - (nint)chz(a);
                            break;
                        }
                        remaining = (uint)((int)remaining - ((nint)match - (nint)start + 1));
                        start = (sbyte*)((nint)match + 1);
                    }
                }
            }
        }
        return (uint)(int)position;
    }
    /// <summary>
    /// Backward search for the last match starting at or before _Off. An empty needle gives _Off,
    /// or the length when _Off is at or past the end. No match gives 0xFFFFFFFF.
    /// </summary>
    public static unsafe uint crz(std.@string* a, sbyte* _Ptr, uint _Off, uint _Count)
    {
        nint position;
        if (_Count == 0u)
        {
            if (_Off < (uint)(*(int*)((nint)a + 20)))
            {
                position = (int)_Off;
            }
            else
            {
                position = *(int*)((nint)a + 20);
            }
        }
        else
        {
            position = -1;
            if (_Count <= (uint)(*(int*)((nint)a + 20)))
            {
                uint start;
                // The scan starts no later than length - _Count. With length 10, _Count 3 and a
                // large _Off, it begins at 7.
                if (_Off < (uint)(*(int*)((nint)a + 20)) - _Count)
                {
                    start = _Off;
                }
                else
                {
                    start = (uint)(*(int*)((nint)a + 20)) - _Count;
                }
                for (sbyte* candidate = (sbyte*)((nint)chz(a) + (int)start); ; candidate = (sbyte*)((nint)candidate - 1))
                {
                    if (cyn(candidate, _Ptr) && (chh(candidate, _Ptr, _Count) == 0))
                    {
                        position = (nint)candidate - (nint)chz(a);
                        break;
                    }
                    // Stops after testing offset 0 rather than stepping below the start of the
                    // buffer.
                    if ((nint)candidate == (nint)chz(a))
                    {
                        break;
                    }
                }
            }
        }
        return (uint)(int)position;
    }
    public static unsafe std.closing_tag_list_val._Node** cte(std.closing_tag_list_val._Node* _Pnode)
    {
        return (std.closing_tag_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// A node's prev link is at offset 4; cte gives the next link at 0 and cup the value at 8.
    /// </summary>
    public static unsafe std.closing_tag_list_val._Node** ctf(std.closing_tag_list_val._Node* _Pnode)
    {
        return (std.closing_tag_list_val._Node**)((nint)_Pnode + 4);
    }
    /// <summary>
    /// Clears the list, then destroys and frees the header and zeroes its pointer. After this, csd
    /// and cse have no header to read.
    /// </summary>
    public static unsafe void ctj(std.closing_tag_list* a)
    {
        csj(a);
        cuu((std.closing_tag_list_nodeptr_allocator*)((nint)a + 1), cte(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        cuu((std.closing_tag_list_nodeptr_allocator*)((nint)a + 1), ctf(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        ctm((std.closing_tag_list_node_allocator*)a, *(std.closing_tag_list_val._Node**)((nint)a + 4), 1u);
        *(int*)((nint)a + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ctl(std.closing_tag_allocator* a)
    {
        return a;
    }
    public static unsafe void ctm(std.closing_tag_list_node_allocator* a, std.closing_tag_list_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe void ctn(std.closing_tag_list_node_allocator* a, std.closing_tag_list_val._Node* _Ptr)
    {
        cxp(_Ptr);
    }
    public static unsafe std.@string* cto(std.string_map_tree_val._Node* _Pnode)
    {
        return cvj(cuz(_Pnode));
    }
    public static unsafe std.string_map_tree.iterator* ctq(std.string_map_tree* a, std.string_map_tree.iterator* b)
    {
        cvy(b, *(std.string_map_tree_val._Node**)((nint)a + 4));
        return b;
    }
    public static unsafe std.string_map_tree.iterator* cts(std.string_map_tree* a, std.string_map_tree.iterator* b, std.@string* _Keyval)
    {
        cvy(b, cvg(a, _Keyval));
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* ctv(std.string_map_pair_allocator* a)
    {
        return a;
    }
    public static unsafe std.result_list_val._Node** ctw(std.result_list_val._Node* _Pnode)
    {
        return (std.result_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// Same as ctj, applied to the mxpResult list.
    /// </summary>
    public static unsafe void ctz(std.result_list* a)
    {
        cvo(a);
        cvu((std.result_list_nodeptr_allocator*)((nint)a + 1), ctw(*(std.result_list_val._Node**)((nint)a + 4)));
        cvu((std.result_list_nodeptr_allocator*)((nint)a + 1), cvm(*(std.result_list_val._Node**)((nint)a + 4)));
        cvr((std.result_list_node_allocator*)a, *(std.result_list_val._Node**)((nint)a + 4), 1u);
        *(int*)((nint)a + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* cub(std.result_allocator* a)
    {
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* csu(std.closing_tag_list.iterator* a, std.closing_tag_list_val._Node* _Pnode)
    {
        cud((std.closing_tag_list.const_iterator*)a, _Pnode);
        return a;
    }
    public static unsafe std.closing_tag_list.iterator* cuc(std.closing_tag_list.iterator* a)
    {
        cvv((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    /// <summary>
    /// A default iterator holds a null node and compares equal only to another null iterator.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* cud(std.closing_tag_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    public static unsafe closingTag** cue(std.closing_tag_list.const_iterator* a)
    {
        return cup(*(std.closing_tag_list_val._Node**)a);
    }
    /// <summary>
    /// Advancing follows the next link; on the last element it reaches the header.
    /// </summary>
    public static unsafe std.closing_tag_list.const_iterator* cuf(std.closing_tag_list.const_iterator* a)
    {
        *(std.closing_tag_list_val._Node**)a = *cte(*(std.closing_tag_list_val._Node**)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool cug(std.closing_tag_list.const_iterator* a, std.closing_tag_list.const_iterator* _Right)
    {
        // Iterators are equal exactly when they hold the same node pointer.
        return *(int*)a == *(int*)_Right;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* csy(std.result_list.iterator* a, std.result_list_val._Node* _Pnode)
    {
        cuh((std.result_list.const_iterator*)a, _Pnode);
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* cuh(std.result_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    public static unsafe mxpResult** cui(std.result_list.const_iterator* a)
    {
        return cvn(*(std.result_list_val._Node**)a);
    }
    public static unsafe std.result_list.const_iterator* cuj(std.result_list.const_iterator* a)
    {
        *(std.result_list_val._Node**)a = *ctw(*(std.result_list_val._Node**)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool cuk(std.result_list.const_iterator* a, std.result_list.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }
    public static unsafe std.string_map_pair* cul(std.string_map_tree.iterator* a)
    {
        return cwb((std.string_map_tree.const_iterator*)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool cum(std.string_map_tree.const_iterator* a, std.string_map_tree.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }
    public static unsafe std.string_map_tree_val._Node* cun(std.string_map_tree.const_iterator* a)
    {
        return *(std.string_map_tree_val._Node**)a;
    }
    public static unsafe closingTag** cup(std.closing_tag_list_val._Node* _Pnode)
    {
        return (closingTag**)((nint)_Pnode + 8);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ctl(std.closing_tag_allocator* a, std.closing_tag_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe std.closing_tag_list_val._Node* cus(std.closing_tag_list_node_allocator* a, uint _Count)
    {
        return cxr(_Count, 0);
    }
    public static unsafe void cut(std.closing_tag_list_nodeptr_allocator* a, std.closing_tag_list_val._Node** _Ptr, std.closing_tag_list_val._Node** _Val)
    {
        cxs(_Ptr, _Val);
    }
    public static unsafe void cuu(std.closing_tag_list_nodeptr_allocator* a, std.closing_tag_list_val._Node** _Ptr)
    {
        cxt(_Ptr);
    }
    public static unsafe sbyte* cuv(std.string_map_tree_val._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 45);
    }
    /// <summary>
    /// Node layout: left link at 0, parent at 4, right at 8, value at 12 with the key first, a byte
    /// at 44, and the leaf flag at 45.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** cuw(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)_Pnode;
    }
    public static unsafe std.string_map_tree_val._Node** cux(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe std.string_map_tree_val._Node** cuy(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 8);
    }
    public static unsafe std.string_map_pair* cuz(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_pair*)((nint)_Pnode + 12);
    }
    public static unsafe std.string_map_tree.iterator* cva(std.string_map_tree* a, std.string_map_tree.iterator* b)
    {
        cvy(b, *cwk(a));
        return b;
    }
    public static unsafe uint cvb(std.string_map_tree* a)
    {
        return (uint)*(int*)((nint)a + 8);
    }
    /// <summary>
    /// Frees every node, then points root, leftmost and rightmost back at the header and zeroes the
    /// count at offset 8.
    /// </summary>
    public static unsafe void cvc(std.string_map_tree* a)
    {
        cwj(a, *cwo(a));
        *cwo(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *(int*)((nint)a + 8) = 0;
        *cwk(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *cvh(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
    }
    public static unsafe std.string_map_tree.const_iterator* cts(std.string_map_tree* a, std.string_map_tree.const_iterator* b, std.@string* _Keyval)
    {
        cwx(b, cvg(a, _Keyval));
        return b;
    }
    public static unsafe std.string_map_tree.iterator* cvd(std.string_map_tree* a, std.string_map_tree.iterator* b, std.@string* _Keyval)
    {
        cvy(b, cwq(a, _Keyval));
        return b;
    }
    public static unsafe std.string_map_tree.const_iterator* cvd(std.string_map_tree* a, std.string_map_tree.const_iterator* b, std.@string* _Keyval)
    {
        cwx(b, cwq(a, _Keyval));
        return b;
    }
    /// <summary>
    /// Sets up an empty tree: a header from cwr, flagged at offset 45, whose parent, leftmost and
    /// rightmost links all point to itself, with a count of 0.
    /// </summary>
    public static unsafe void cve(std.string_map_tree* a)
    {
        *(std.string_map_tree_val._Node**)((nint)a + 4) = cwr(a);
        *cuv(*(std.string_map_tree_val._Node**)((nint)a + 4)) = 1;
        *cwo(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *cwk(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *cvh(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *(int*)((nint)a + 8) = 0;
    }
    /// <summary>
    /// Returns the first node whose key is not less than _Keyval, with btm called as (node key,
    /// _Keyval). Returns the header at offset 4 when every key is less.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* cvg(std.string_map_tree* a, std.@string* _Keyval)
    {
        std.string_map_tree_val._Node* node = *dbs(a);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)a + 4);
        // The byte at offset 45 flags the header and the empty leaves, so descent stops there.
        while (*cuv(node) == 0)
        {
            if (btm((std.string_less*)a, cto(node), _Keyval))
            {
                node = *cuy(node);
            }
            else
            {
                bound = node;
                node = *cuw(node);
            }
        }
        return bound;
    }
    /// <summary>
    /// The header's right link holds the rightmost node.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** cvh(std.string_map_tree* a)
    {
        return cuy(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    public static unsafe std.@string* cvj(std.string_map_pair* _Val)
    {
        return (std.@string*)_Val;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* ctv(std.string_map_pair_allocator* a, std.string_map_pair_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe void cvk(std.string_map_node_allocator* a, std.string_map_tree_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe void cvl(std.string_map_nodeptr_allocator* a, std.string_map_tree_val._Node** _Ptr)
    {
        cxu(_Ptr);
    }
    public static unsafe std.result_list_val._Node** cvm(std.result_list_val._Node* _Pnode)
    {
        return (std.result_list_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe mxpResult** cvn(std.result_list_val._Node* _Pnode)
    {
        return (mxpResult**)((nint)_Pnode + 8);
    }
    /// <summary>
    /// Same teardown as csj, applied to the mxpResult list.
    /// </summary>
    public static unsafe void cvo(std.result_list* a)
    {
        std.result_list_val._Node* head = *(std.result_list_val._Node**)((nint)a + 4);
        std.result_list_val._Node* node = *ctw(head);
        *ctw(head) = head;
        *cvm(head) = head;
        *(int*)((nint)a + 8) = 0;
        while (node != head)
        {
            std.result_list_val._Node* next = *ctw(node);
            cww((std.result_list_node_allocator*)a, node);
            cvr((std.result_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* cub(std.result_allocator* a, std.result_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe void cvr(std.result_list_node_allocator* a, std.result_list_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe std.result_list_val._Node* cvs(std.result_list_node_allocator* a, uint _Count)
    {
        return cxw(_Count, 0);
    }
    public static unsafe void cvt(std.result_list_nodeptr_allocator* a, std.result_list_val._Node** _Ptr, std.result_list_val._Node** _Val)
    {
        cxx(_Ptr, _Val);
    }
    public static unsafe void cvu(std.result_list_nodeptr_allocator* a, std.result_list_val._Node** _Ptr)
    {
        cxy(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* cud(std.closing_tag_list.const_iterator* a, std.closing_tag_list_val._Node* _Pnode)
    {
        *(std.closing_tag_list_val._Node**)a = _Pnode;
        return a;
    }
    /// <summary>
    /// Stepping back follows the prev link.
    /// </summary>
    public static unsafe std.closing_tag_list.const_iterator* cvv(std.closing_tag_list.const_iterator* a)
    {
        *(std.closing_tag_list_val._Node**)a = *ctf(*(std.closing_tag_list_val._Node**)a);
        return a;
    }
    public static unsafe std.closing_tag_list_val._Node* cvw(std.closing_tag_list.const_iterator* a)
    {
        return *(std.closing_tag_list_val._Node**)a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* cuh(std.result_list.const_iterator* a, std.result_list_val._Node* _Pnode)
    {
        *(std.result_list_val._Node**)a = _Pnode;
        return a;
    }
    public static unsafe std.result_list_val._Node* cvx(std.result_list.const_iterator* a)
    {
        return *(std.result_list_val._Node**)a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* cvy(std.string_map_tree.iterator* a)
    {
        cwx((std.string_map_tree.const_iterator*)a);
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* cvy(std.string_map_tree.iterator* a, std.string_map_tree_val._Node* _Pnode)
    {
        cwx((std.string_map_tree.const_iterator*)a, _Pnode);
        return a;
    }
    public static unsafe std.string_map_tree.iterator* cvz(std.string_map_tree.iterator* a)
    {
        cwy((std.string_map_tree.const_iterator*)a);
        return a;
    }
    public static unsafe std.string_map_tree.iterator* cwa(std.string_map_tree.iterator* a)
    {
        cwz((std.string_map_tree.const_iterator*)a);
        return a;
    }
    public static unsafe std.string_map_pair* cwb(std.string_map_tree.const_iterator* a)
    {
        return cuz(*(std.string_map_tree_val._Node**)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool cwc(std.string_map_tree.const_iterator* a, std.string_map_tree.const_iterator* _Right)
    {
        return !cum(a, _Right);
    }
    public static unsafe uint cwf(std.closing_tag_list* a)
    {
        return cxd((std.closing_tag_allocator*)((nint)a + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list_val* cwg(std.closing_tag_list_val* a, std.closing_tag_allocator* _Al)
    {
        cxz((std.closing_tag_list_node_allocator*)a, _Al);
        return a;
    }
    public static unsafe sbyte* cwh(std.string_map_tree_val._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 44);
    }
    public static unsafe uint cwi(std.string_map_tree* a)
    {
        return cxf((std.string_map_pair_allocator*)((nint)a + 3));
    }
    /// <summary>
    /// Frees the subtree under _Rootnode. Recursion goes only into right children; left children
    /// are followed by the loop. The left link is read before the node is freed.
    /// </summary>
    public static unsafe void cwj(std.string_map_tree* a, std.string_map_tree_val._Node* _Rootnode)
    {
        std.string_map_tree_val._Node* node = _Rootnode;
        while (*cuv(node) == 0)
        {
            cwj(a, *cuy(node));
            node = *cuw(node);
            cwt((std.string_map_node_allocator*)((nint)a + 1), _Rootnode);
            cvk((std.string_map_node_allocator*)((nint)a + 1), _Rootnode, 1u);
            _Rootnode = node;
        }
    }
    /// <summary>
    /// The header's left link holds the leftmost node, which cva uses as the first element.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** cwk(std.string_map_tree* a)
    {
        return cuw(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    /// <summary>
    /// Left rotation about _Wherenode: its right child takes its place. When _Wherenode was the
    /// root, the header's parent link moves to that child.
    /// </summary>
    public static unsafe void cwl(std.string_map_tree* a, std.string_map_tree_val._Node* _Wherenode)
    {
        std.string_map_tree_val._Node* pivot = *cuy(_Wherenode);
        *cuy(_Wherenode) = *cuw(pivot);
        if (*cuv(*cuw(pivot)) == 0)
        {
            *cux(*cuw(pivot)) = _Wherenode;
        }
        *cux(pivot) = *cux(_Wherenode);
        if (_Wherenode != *cwo(a))
        {
            if (_Wherenode != *cuw(*cux(_Wherenode)))
            {
                *cuy(*cux(_Wherenode)) = pivot;
            }
            else
            {
                *cuw(*cux(_Wherenode)) = pivot;
            }
        }
        else
        {
            *cwo(a) = pivot;
        }
        *cuw(pivot) = _Wherenode;
        *cux(_Wherenode) = pivot;
    }
    /// <summary>
    /// Follows right links to the rightmost node of the subtree.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* cwm(std.string_map_tree_val._Node* _Pnode)
    {
        while (*cuv(*cuy(_Pnode)) == 0)
        {
            _Pnode = *cuy(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Follows left links to the leftmost node of the subtree.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* cwn(std.string_map_tree_val._Node* _Pnode)
    {
        while (*cuv(*cuw(_Pnode)) == 0)
        {
            _Pnode = *cuw(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// The header's parent link holds the root.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** cwo(std.string_map_tree* a)
    {
        return cux(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    public static unsafe std.string_map_tree_val._Node** dbs(std.string_map_tree* a)
    {
        return cux(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    /// <summary>
    /// Right rotation, the mirror of cwl.
    /// </summary>
    public static unsafe void cwp(std.string_map_tree* a, std.string_map_tree_val._Node* _Wherenode)
    {
        std.string_map_tree_val._Node* pivot = *cuw(_Wherenode);
        *cuw(_Wherenode) = *cuy(pivot);
        if (*cuv(*cuy(pivot)) == 0)
        {
            *cux(*cuy(pivot)) = _Wherenode;
        }
        *cux(pivot) = *cux(_Wherenode);
        if (_Wherenode != *cwo(a))
        {
            if (_Wherenode != *cuy(*cux(_Wherenode)))
            {
                *cuw(*cux(_Wherenode)) = pivot;
            }
            else
            {
                *cuy(*cux(_Wherenode)) = pivot;
            }
        }
        else
        {
            *cwo(a) = pivot;
        }
        *cuy(pivot) = _Wherenode;
        *cux(_Wherenode) = pivot;
    }
    /// <summary>
    /// Returns the first node whose key is greater than _Keyval, with btm called as (_Keyval, node
    /// key). Returns the header when there is none.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* cwq(std.string_map_tree* a, std.@string* _Keyval)
    {
        std.string_map_tree_val._Node* node = *dbs(a);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)a + 4);
        while (*cuv(node) == 0)
        {
            if (btm((std.string_less*)a, _Keyval, cto(node)))
            {
                bound = node;
                node = *cuw(node);
            }
            else
            {
                node = *cuy(node);
            }
        }
        return bound;
    }
    public static unsafe void cwt(std.string_map_node_allocator* a, std.string_map_tree_val._Node* _Ptr)
    {
        cyb(_Ptr);
    }
    public static unsafe uint cwu(std.result_list* a)
    {
        return cxi((std.result_allocator*)((nint)a + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list_val* cwv(std.result_list_val* a, std.result_allocator* _Al)
    {
        cyc((std.result_list_node_allocator*)a, _Al);
        return a;
    }
    public static unsafe void cww(std.result_list_node_allocator* a, std.result_list_val._Node* _Ptr)
    {
        cyd(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* cwx(std.string_map_tree.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* cwx(std.string_map_tree.const_iterator* a, std.string_map_tree_val._Node* _Pnode)
    {
        *(std.string_map_tree_val._Node**)a = _Pnode;
        return a;
    }
    public static unsafe std.string_map_tree.const_iterator* cwy(std.string_map_tree.const_iterator* a)
    {
        cxk(a);
        return a;
    }
    public static unsafe std.string_map_tree.const_iterator* cwz(std.string_map_tree.const_iterator* a)
    {
        cxj(a);
        return a;
    }
}
