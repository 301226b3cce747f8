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
        int value = atoi(StringCStr(coord));
        int total, fontSize;
        sbyte unit;
        int length = (int)StringLength(coord);
        unit = *StringAtConst(coord, (uint)(length - 1));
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
    public static unsafe std.@string* StringReplace(std.@string* a, uint _Off, uint _N0, std.@string* _Right)
    {
        return StringReplace(a, _Off, _N0, _Right, 0u, uint.MaxValue);
    }
    public static unsafe sbyte* StringAtConst(std.@string* a, uint _Off)
    {
        nint address;
        address = (nint)StringConstPtr(a) + (int)_Off;
        return (sbyte*)address;
    }
    /// <summary>
    /// The needle length comes from CharTraitsLength(_Ptr).
    /// </summary>
    public static unsafe uint StringFind(std.@string* a, sbyte* _Ptr, uint _Off)
    {
        return StringFind(a, _Ptr, _Off, CharTraitsLength(_Ptr));
    }
    public static unsafe std.@string* StringSubstr(std.@string* a, std.@string* b, uint _Off, uint _Count)
    {
        StringConstruct(b, a, _Off, _Count);
        return b;
    }
    public static unsafe void ClosingTagListDestruct(std.closing_tag_list* a)
    {
        ClosingTagListTidy(a);
    }
    /// <summary>
    /// The first element is the header's next node, and ClosingTagListEnd returns the header itself
    /// as the end. For an empty list the two are the same.
    /// </summary>
    public static unsafe std.closing_tag_list.iterator* ClosingTagListBegin(std.closing_tag_list* a, std.closing_tag_list.iterator* b)
    {
        ClosingTagListIteratorConstruct(b, *ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        return b;
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListEnd(std.closing_tag_list* a, std.closing_tag_list.iterator* b)
    {
        ClosingTagListIteratorConstruct(b, *(std.closing_tag_list_val._Node**)((nint)a + 4));
        return b;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListEmpty(std.closing_tag_list* a)
    {
        // The element count is kept at offset 8.
        return *(int*)((nint)a + 8) == 0;
    }
    /// <summary>
    /// Empties the list. The header at offset 4 is relinked to itself and the count is zeroed
    /// before any node is freed. Each node's next link is read before that node is released.
    /// </summary>
    public static unsafe void ClosingTagListClear(std.closing_tag_list* a)
    {
        std.closing_tag_list_val._Node* head = *(std.closing_tag_list_val._Node**)((nint)a + 4);
        std.closing_tag_list_val._Node* node = *ClosingTagListNodeNext(head);
        *ClosingTagListNodeNext(head) = head;
        *ClosingTagListNodePrev(head) = head;
        *(int*)((nint)a + 8) = 0;
        while (node != head)
        {
            std.closing_tag_list_val._Node* next = *ClosingTagListNodeNext(node);
            ClosingTagListNodeAllocDestroy((std.closing_tag_list_node_allocator*)a, node);
            ClosingTagListNodeAllocDeallocate((std.closing_tag_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }
    public static unsafe void StringMapTreeDestruct(std.string_map_tree* a)
    {
        StringMapTreeTidy(a);
    }
    public static unsafe void ResultListDestruct(std.result_list* a)
    {
        ResultListTidy(a);
    }
    public static unsafe std.result_list.iterator* ResultListBegin(std.result_list* a, std.result_list.iterator* b)
    {
        ResultListIteratorConstruct(b, *ResultListNodeNext(*(std.result_list_val._Node**)((nint)a + 4)));
        return b;
    }
    public static unsafe std.result_list.iterator* ResultListEnd(std.result_list* a, std.result_list.iterator* b)
    {
        ResultListIteratorConstruct(b, *(std.result_list_val._Node**)((nint)a + 4));
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorConstruct(std.closing_tag_list.iterator* a)
    {
        ClosingTagListConstIteratorConstruct((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    public static unsafe closingTag** ClosingTagListIteratorValue(std.closing_tag_list.iterator* a)
    {
        return ClosingTagListConstIteratorValue((std.closing_tag_list.const_iterator*)a);
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorIncrement(std.closing_tag_list.iterator* a)
    {
        ClosingTagListConstIteratorIncrement((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListConstIteratorNotEquals(std.closing_tag_list.const_iterator* a, std.closing_tag_list.const_iterator* _Right)
    {
        return !ClosingTagListConstIteratorEquals(a, _Right);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* ResultListIteratorConstruct(std.result_list.iterator* a)
    {
        ResultListConstIteratorConstruct((std.result_list.const_iterator*)a);
        return a;
    }
    public static unsafe mxpResult** ResultListIteratorValue(std.result_list.iterator* a)
    {
        return ResultListConstIteratorValue((std.result_list.const_iterator*)a);
    }
    public static unsafe std.result_list.iterator* ResultListIteratorIncrement(std.result_list.iterator* a)
    {
        ResultListConstIteratorIncrement((std.result_list.const_iterator*)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ResultListConstIteratorNotEquals(std.result_list.const_iterator* a, std.result_list.const_iterator* _Right)
    {
        return !ResultListConstIteratorEquals(a, _Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringListEmpty(std.string_list* a)
    {
        return *(int*)((nint)a + 8) == 0;
    }
    public static unsafe void StringMapPairDestruct(std.string_map_pair* a)
    {
        StringDestruct((std.@string*)a);
    }
    /// <summary>
    /// Replaces _N0 characters of a at _Off with up to _Count characters of _Right starting at
    /// _Roff, then returns a. _Right may be a itself, so the order of the moves below depends on
    /// where the source lies relative to the replaced span.
    /// </summary>
    public static unsafe std.@string* StringReplace(std.@string* a, uint _Off, uint _N0, std.@string* _Right, uint _Roff, uint _Count)
    {
        // The int at offset 20 is the current length. An offset equal to the length is allowed on
        // both sides and means appending, or taking nothing from _Right.
        if ((uint)(*(int*)((nint)a + 20)) < _Off || StringSize(_Right) < _Roff)
        {
            StringThrowOutOfRange((std._String_base*)a);
        }
        // Clamps the removed span to what follows _Off. For "abc" with _Off 1 and _N0 10, only
        // "bc" is removed.
        if ((uint)(*(int*)((nint)a + 20) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)((nint)a + 20)) - _Off;
        }
        uint tailLength, newLength;
        uint rightAvailable = StringSize(_Right) - _Roff;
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
            StringThrowLengthError((std._String_base*)a);
        }
        // tailLength counts the characters after the replaced span; they slide by _Count - _N0.
        tailLength = (uint)(*(int*)((nint)a + 20)) - _N0 - _Off;
        newLength = (uint)(*(int*)((nint)a + 20)) + _Count - _N0;
        // Growth happens before StringPtr is read for the moves, so every pointer below is taken
        // from storage of the final size.
        if ((uint)(*(int*)((nint)a + 20)) < newLength)
        {
            StringGrow(a, newLength, false);
        }
        // With a separate source, the tail is moved first and the replacement is copied into the
        // gap this opens.
        if ((nint)a != (nint)_Right)
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), tailLength);
            CharTraitsCopy((sbyte*)((nint)StringPtr(a) + (int)_Off), (sbyte*)((nint)StringConstPtr(_Right) + (int)_Roff), _Count);
        }
        else if (_Count <= _N0)
        {
            // The span does not grow. The first copy writes only inside the removed span, so the
            // tail is still intact when it is pulled left afterwards.
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off), (sbyte*)((nint)StringPtr(a) + (int)_Roff), _Count);
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), tailLength);
        }
        else if (_Roff <= _Off)
        {
            // The span grows and the source starts at or before _Off. The tail lands at _Off +
            // _Count or later, which is past the end of the source, so the source is read at its
            // unshifted offset.
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off), (sbyte*)((nint)StringPtr(a) + (int)_Roff), _Count);
        }
        else if ((_Off + _N0) <= _Roff)
        {
            // The source lies wholly in the tail, and the first move shifts it right by _Count -
            // _N0. For "abcXYZ", replacing one character at 0 with "YZ" from offset 4 moves the
            // tail by 1, so "YZ" is then read at 5.
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off), (sbyte*)((nint)StringPtr(a) + (int)(_Roff + _Count - _N0)), _Count);
        }
        else
        {
            // The source starts inside the replaced span and runs past it. Its first _N0
            // characters are copied before the tail moves. The remaining _Count - _N0 characters
            // shift with the tail by that same amount, so they are read from _Roff + _Count.
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off), (sbyte*)((nint)StringPtr(a) + (int)_Roff), _N0);
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(a) + (int)_Off + (int)_N0), (sbyte*)((nint)StringPtr(a) + (int)_Roff + (int)_Count), _Count - _N0);
        }
        StringSetLength(a, newLength);
        return a;
    }
    /// <summary>
    /// Forward search for the _Count characters at _Ptr, starting at _Off. Returns the offset of
    /// the first match, or 0xFFFFFFFF when there is none.
    /// </summary>
    public static unsafe uint StringFind(std.@string* a, sbyte* _Ptr, uint _Off, uint _Count)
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
                    sbyte* start = (sbyte*)((nint)StringConstPtr(a) + (int)_Off);
                    sbyte* match;
                    // Each candidate from CharTraitsFind is checked by CharTraitsCompare over all
                    // _Count characters. On a mismatch, the window shrinks to what lies after that
                    // candidate.
                    while ((match = CharTraitsFind(start, remaining, _Ptr)) != null)
                    {
                        if (CharTraitsCompare(match, _Ptr, _Count) == 0)
                        {
                            position = (nint)match - (nint)StringConstPtr(a);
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
    public static unsafe uint StringRfind(std.@string* a, sbyte* _Ptr, uint _Off, uint _Count)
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
                for (sbyte* candidate = (sbyte*)((nint)StringConstPtr(a) + (int)start); ; candidate = (sbyte*)((nint)candidate - 1))
                {
                    if (CharTraitsEq(candidate, _Ptr) && (CharTraitsCompare(candidate, _Ptr, _Count) == 0))
                    {
                        position = (nint)candidate - (nint)StringConstPtr(a);
                        break;
                    }
                    // Stops after testing offset 0 rather than stepping below the start of the
                    // buffer.
                    if ((nint)candidate == (nint)StringConstPtr(a))
                    {
                        break;
                    }
                }
            }
        }
        return (uint)(int)position;
    }
    public static unsafe std.closing_tag_list_val._Node** ClosingTagListNodeNext(std.closing_tag_list_val._Node* _Pnode)
    {
        return (std.closing_tag_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// A node's prev link is at offset 4; ClosingTagListNodeNext gives the next link at 0 and
    /// ClosingTagListNodeValue the value at 8.
    /// </summary>
    public static unsafe std.closing_tag_list_val._Node** ClosingTagListNodePrev(std.closing_tag_list_val._Node* _Pnode)
    {
        return (std.closing_tag_list_val._Node**)((nint)_Pnode + 4);
    }
    /// <summary>
    /// Clears the list, then destroys and frees the header and zeroes its pointer. After this,
    /// ClosingTagListBegin and ClosingTagListEnd have no header to read.
    /// </summary>
    public static unsafe void ClosingTagListTidy(std.closing_tag_list* a)
    {
        ClosingTagListClear(a);
        ClosingTagListNodePtrAllocDestroy((std.closing_tag_list_nodeptr_allocator*)((nint)a + 1), ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        ClosingTagListNodePtrAllocDestroy((std.closing_tag_list_nodeptr_allocator*)((nint)a + 1), ClosingTagListNodePrev(*(std.closing_tag_list_val._Node**)((nint)a + 4)));
        ClosingTagListNodeAllocDeallocate((std.closing_tag_list_node_allocator*)a, *(std.closing_tag_list_val._Node**)((nint)a + 4), 1u);
        *(int*)((nint)a + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ClosingTagAllocatorConstruct(std.closing_tag_allocator* a)
    {
        return a;
    }
    public static unsafe void ClosingTagListNodeAllocDeallocate(std.closing_tag_list_node_allocator* a, std.closing_tag_list_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe void ClosingTagListNodeAllocDestroy(std.closing_tag_list_node_allocator* a, std.closing_tag_list_val._Node* _Ptr)
    {
        DestroyClosingTagListNode(_Ptr);
    }
    public static unsafe std.@string* StringMapNodeKey(std.string_map_tree_val._Node* _Pnode)
    {
        return StringMapPairKey(StringMapNodeValue(_Pnode));
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeEnd(std.string_map_tree* a, std.string_map_tree.iterator* b)
    {
        StringMapTreeIteratorConstruct(b, *(std.string_map_tree_val._Node**)((nint)a + 4));
        return b;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeLowerBound(std.string_map_tree* a, std.string_map_tree.iterator* b, std.@string* _Keyval)
    {
        StringMapTreeIteratorConstruct(b, StringMapLowerBoundNode(a, _Keyval));
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* StringMapPairAllocatorConstruct(std.string_map_pair_allocator* a)
    {
        return a;
    }
    public static unsafe std.result_list_val._Node** ResultListNodeNext(std.result_list_val._Node* _Pnode)
    {
        return (std.result_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// Same as ClosingTagListTidy, applied to the mxpResult list.
    /// </summary>
    public static unsafe void ResultListTidy(std.result_list* a)
    {
        ResultListClear(a);
        ResultListNodePtrAllocDestroy((std.result_list_nodeptr_allocator*)((nint)a + 1), ResultListNodeNext(*(std.result_list_val._Node**)((nint)a + 4)));
        ResultListNodePtrAllocDestroy((std.result_list_nodeptr_allocator*)((nint)a + 1), ResultListNodePrev(*(std.result_list_val._Node**)((nint)a + 4)));
        ResultListNodeAllocDeallocate((std.result_list_node_allocator*)a, *(std.result_list_val._Node**)((nint)a + 4), 1u);
        *(int*)((nint)a + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* ResultAllocatorConstruct(std.result_allocator* a)
    {
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorConstruct(std.closing_tag_list.iterator* a, std.closing_tag_list_val._Node* _Pnode)
    {
        ClosingTagListConstIteratorConstruct((std.closing_tag_list.const_iterator*)a, _Pnode);
        return a;
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorDecrement(std.closing_tag_list.iterator* a)
    {
        ClosingTagListConstIteratorDecrement((std.closing_tag_list.const_iterator*)a);
        return a;
    }
    /// <summary>
    /// A default iterator holds a null node and compares equal only to another null iterator.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorConstruct(std.closing_tag_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    public static unsafe closingTag** ClosingTagListConstIteratorValue(std.closing_tag_list.const_iterator* a)
    {
        return ClosingTagListNodeValue(*(std.closing_tag_list_val._Node**)a);
    }
    /// <summary>
    /// Advancing follows the next link; on the last element it reaches the header.
    /// </summary>
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorIncrement(std.closing_tag_list.const_iterator* a)
    {
        *(std.closing_tag_list_val._Node**)a = *ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListConstIteratorEquals(std.closing_tag_list.const_iterator* a, std.closing_tag_list.const_iterator* _Right)
    {
        // Iterators are equal exactly when they hold the same node pointer.
        return *(int*)a == *(int*)_Right;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* ResultListIteratorConstruct(std.result_list.iterator* a, std.result_list_val._Node* _Pnode)
    {
        ResultListConstIteratorConstruct((std.result_list.const_iterator*)a, _Pnode);
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorConstruct(std.result_list.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    public static unsafe mxpResult** ResultListConstIteratorValue(std.result_list.const_iterator* a)
    {
        return ResultListNodeValue(*(std.result_list_val._Node**)a);
    }
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorIncrement(std.result_list.const_iterator* a)
    {
        *(std.result_list_val._Node**)a = *ResultListNodeNext(*(std.result_list_val._Node**)a);
        return a;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ResultListConstIteratorEquals(std.result_list.const_iterator* a, std.result_list.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }
    public static unsafe std.string_map_pair* StringMapTreeIteratorValue(std.string_map_tree.iterator* a)
    {
        return StringMapTreeConstIteratorValue((std.string_map_tree.const_iterator*)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringMapTreeConstIteratorEquals(std.string_map_tree.const_iterator* a, std.string_map_tree.const_iterator* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }
    public static unsafe std.string_map_tree_val._Node* StringMapTreeConstIteratorNode(std.string_map_tree.const_iterator* a)
    {
        return *(std.string_map_tree_val._Node**)a;
    }
    public static unsafe closingTag** ClosingTagListNodeValue(std.closing_tag_list_val._Node* _Pnode)
    {
        return (closingTag**)((nint)_Pnode + 8);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ClosingTagAllocatorConstruct(std.closing_tag_allocator* a, std.closing_tag_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe std.closing_tag_list_val._Node* ClosingTagListNodeAllocAllocate(std.closing_tag_list_node_allocator* a, uint _Count)
    {
        return AllocateClosingTagListNodes(_Count, 0);
    }
    public static unsafe void ClosingTagListNodePtrAllocConstruct(std.closing_tag_list_nodeptr_allocator* a, std.closing_tag_list_val._Node** _Ptr, std.closing_tag_list_val._Node** _Val)
    {
        ConstructClosingTagListNodePtr(_Ptr, _Val);
    }
    public static unsafe void ClosingTagListNodePtrAllocDestroy(std.closing_tag_list_nodeptr_allocator* a, std.closing_tag_list_val._Node** _Ptr)
    {
        DestroyClosingTagListNodePtr(_Ptr);
    }
    public static unsafe sbyte* StringMapNodeIsNil(std.string_map_tree_val._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 45);
    }
    /// <summary>
    /// Node layout: left link at 0, parent at 4, right at 8, value at 12 with the key first, a byte
    /// at 44, and the leaf flag at 45.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** StringMapNodeLeft(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)_Pnode;
    }
    public static unsafe std.string_map_tree_val._Node** StringMapNodeParent(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe std.string_map_tree_val._Node** StringMapNodeRight(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 8);
    }
    public static unsafe std.string_map_pair* StringMapNodeValue(std.string_map_tree_val._Node* _Pnode)
    {
        return (std.string_map_pair*)((nint)_Pnode + 12);
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeBegin(std.string_map_tree* a, std.string_map_tree.iterator* b)
    {
        StringMapTreeIteratorConstruct(b, *StringMapTreeLeftmost(a));
        return b;
    }
    public static unsafe uint StringMapTreeSize(std.string_map_tree* a)
    {
        return (uint)*(int*)((nint)a + 8);
    }
    /// <summary>
    /// Frees every node, then points root, leftmost and rightmost back at the header and zeroes the
    /// count at offset 8.
    /// </summary>
    public static unsafe void StringMapTreeClear(std.string_map_tree* a)
    {
        StringMapTreeErase(a, *StringMapTreeRoot(a));
        *StringMapTreeRoot(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *(int*)((nint)a + 8) = 0;
        *StringMapTreeLeftmost(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *StringMapTreeRightmost(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeLowerBound(std.string_map_tree* a, std.string_map_tree.const_iterator* b, std.@string* _Keyval)
    {
        StringMapTreeConstIteratorConstruct(b, StringMapLowerBoundNode(a, _Keyval));
        return b;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeUpperBound(std.string_map_tree* a, std.string_map_tree.iterator* b, std.@string* _Keyval)
    {
        StringMapTreeIteratorConstruct(b, StringMapUpperBoundNode(a, _Keyval));
        return b;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeUpperBound(std.string_map_tree* a, std.string_map_tree.const_iterator* b, std.@string* _Keyval)
    {
        StringMapTreeConstIteratorConstruct(b, StringMapUpperBoundNode(a, _Keyval));
        return b;
    }
    /// <summary>
    /// Sets up an empty tree: a header from StringMapTreeNewHead, flagged at offset 45, whose
    /// parent, leftmost and rightmost links all point to itself, with a count of 0.
    /// </summary>
    public static unsafe void StringMapTreeInit(std.string_map_tree* a)
    {
        *(std.string_map_tree_val._Node**)((nint)a + 4) = StringMapTreeNewHead(a);
        *StringMapNodeIsNil(*(std.string_map_tree_val._Node**)((nint)a + 4)) = 1;
        *StringMapTreeRoot(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *StringMapTreeLeftmost(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *StringMapTreeRightmost(a) = *(std.string_map_tree_val._Node**)((nint)a + 4);
        *(int*)((nint)a + 8) = 0;
    }
    /// <summary>
    /// Returns the first node whose key is not less than _Keyval, with StringLess called as (node
    /// key, _Keyval). Returns the header at offset 4 when every key is less.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapLowerBoundNode(std.string_map_tree* a, std.@string* _Keyval)
    {
        std.string_map_tree_val._Node* node = *StringMapTreeRootNode(a);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)a + 4);
        // The byte at offset 45 flags the header and the empty leaves, so descent stops there.
        while (*StringMapNodeIsNil(node) == 0)
        {
            if (StringLess((std.string_less*)a, StringMapNodeKey(node), _Keyval))
            {
                node = *StringMapNodeRight(node);
            }
            else
            {
                bound = node;
                node = *StringMapNodeLeft(node);
            }
        }
        return bound;
    }
    /// <summary>
    /// The header's right link holds the rightmost node.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRightmost(std.string_map_tree* a)
    {
        return StringMapNodeRight(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    public static unsafe std.@string* StringMapPairKey(std.string_map_pair* _Val)
    {
        return (std.@string*)_Val;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* StringMapPairAllocatorConstruct(std.string_map_pair_allocator* a, std.string_map_pair_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe void StringMapNodeAllocDeallocate(std.string_map_node_allocator* a, std.string_map_tree_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe void StringMapNodePtrAllocDestroy(std.string_map_nodeptr_allocator* a, std.string_map_tree_val._Node** _Ptr)
    {
        DestroyStringMapNodePtr(_Ptr);
    }
    public static unsafe std.result_list_val._Node** ResultListNodePrev(std.result_list_val._Node* _Pnode)
    {
        return (std.result_list_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe mxpResult** ResultListNodeValue(std.result_list_val._Node* _Pnode)
    {
        return (mxpResult**)((nint)_Pnode + 8);
    }
    /// <summary>
    /// Same teardown as ClosingTagListClear, applied to the mxpResult list.
    /// </summary>
    public static unsafe void ResultListClear(std.result_list* a)
    {
        std.result_list_val._Node* head = *(std.result_list_val._Node**)((nint)a + 4);
        std.result_list_val._Node* node = *ResultListNodeNext(head);
        *ResultListNodeNext(head) = head;
        *ResultListNodePrev(head) = head;
        *(int*)((nint)a + 8) = 0;
        while (node != head)
        {
            std.result_list_val._Node* next = *ResultListNodeNext(node);
            ResultListNodeAllocDestroy((std.result_list_node_allocator*)a, node);
            ResultListNodeAllocDeallocate((std.result_list_node_allocator*)a, node, 1u);
            node = next;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* ResultAllocatorConstruct(std.result_allocator* a, std.result_allocator* __unnamed000)
    {
        return a;
    }
    public static unsafe void ResultListNodeAllocDeallocate(std.result_list_node_allocator* a, std.result_list_val._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    public static unsafe std.result_list_val._Node* ResultListNodeAllocAllocate(std.result_list_node_allocator* a, uint _Count)
    {
        return AllocateResultListNodes(_Count, 0);
    }
    public static unsafe void ResultListNodePtrAllocConstruct(std.result_list_nodeptr_allocator* a, std.result_list_val._Node** _Ptr, std.result_list_val._Node** _Val)
    {
        ConstructResultListNodePtr(_Ptr, _Val);
    }
    public static unsafe void ResultListNodePtrAllocDestroy(std.result_list_nodeptr_allocator* a, std.result_list_val._Node** _Ptr)
    {
        DestroyResultListNodePtr(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorConstruct(std.closing_tag_list.const_iterator* a, std.closing_tag_list_val._Node* _Pnode)
    {
        *(std.closing_tag_list_val._Node**)a = _Pnode;
        return a;
    }
    /// <summary>
    /// Stepping back follows the prev link.
    /// </summary>
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorDecrement(std.closing_tag_list.const_iterator* a)
    {
        *(std.closing_tag_list_val._Node**)a = *ClosingTagListNodePrev(*(std.closing_tag_list_val._Node**)a);
        return a;
    }
    public static unsafe std.closing_tag_list_val._Node* ClosingTagListConstIteratorNode(std.closing_tag_list.const_iterator* a)
    {
        return *(std.closing_tag_list_val._Node**)a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorConstruct(std.result_list.const_iterator* a, std.result_list_val._Node* _Pnode)
    {
        *(std.result_list_val._Node**)a = _Pnode;
        return a;
    }
    public static unsafe std.result_list_val._Node* ResultListConstIteratorNode(std.result_list.const_iterator* a)
    {
        return *(std.result_list_val._Node**)a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorConstruct(std.string_map_tree.iterator* a)
    {
        StringMapTreeConstIteratorConstruct((std.string_map_tree.const_iterator*)a);
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorConstruct(std.string_map_tree.iterator* a, std.string_map_tree_val._Node* _Pnode)
    {
        StringMapTreeConstIteratorConstruct((std.string_map_tree.const_iterator*)a, _Pnode);
        return a;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorIncrement(std.string_map_tree.iterator* a)
    {
        StringMapTreeConstIteratorIncrement((std.string_map_tree.const_iterator*)a);
        return a;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorDecrement(std.string_map_tree.iterator* a)
    {
        StringMapTreeConstIteratorDecrement((std.string_map_tree.const_iterator*)a);
        return a;
    }
    public static unsafe std.string_map_pair* StringMapTreeConstIteratorValue(std.string_map_tree.const_iterator* a)
    {
        return StringMapNodeValue(*(std.string_map_tree_val._Node**)a);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringMapTreeConstIteratorNotEquals(std.string_map_tree.const_iterator* a, std.string_map_tree.const_iterator* _Right)
    {
        return !StringMapTreeConstIteratorEquals(a, _Right);
    }
    public static unsafe uint ClosingTagListMaxSize(std.closing_tag_list* a)
    {
        return ClosingTagAllocatorMaxSize((std.closing_tag_allocator*)((nint)a + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list_val* ClosingTagListValConstruct(std.closing_tag_list_val* a, std.closing_tag_allocator* _Al)
    {
        ClosingTagListNodeAllocInit((std.closing_tag_list_node_allocator*)a, _Al);
        return a;
    }
    public static unsafe sbyte* StringMapNodeColor(std.string_map_tree_val._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 44);
    }
    public static unsafe uint StringMapTreeMaxSize(std.string_map_tree* a)
    {
        return StringMapPairAllocatorMaxSize((std.string_map_pair_allocator*)((nint)a + 3));
    }
    /// <summary>
    /// Frees the subtree under _Rootnode. Recursion goes only into right children; left children
    /// are followed by the loop. The left link is read before the node is freed.
    /// </summary>
    public static unsafe void StringMapTreeErase(std.string_map_tree* a, std.string_map_tree_val._Node* _Rootnode)
    {
        std.string_map_tree_val._Node* node = _Rootnode;
        while (*StringMapNodeIsNil(node) == 0)
        {
            StringMapTreeErase(a, *StringMapNodeRight(node));
            node = *StringMapNodeLeft(node);
            StringMapNodeAllocDestroy((std.string_map_node_allocator*)((nint)a + 1), _Rootnode);
            StringMapNodeAllocDeallocate((std.string_map_node_allocator*)((nint)a + 1), _Rootnode, 1u);
            _Rootnode = node;
        }
    }
    /// <summary>
    /// The header's left link holds the leftmost node, which StringMapTreeBegin uses as the first
    /// element.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** StringMapTreeLeftmost(std.string_map_tree* a)
    {
        return StringMapNodeLeft(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    /// <summary>
    /// Left rotation about _Wherenode: its right child takes its place. When _Wherenode was the
    /// root, the header's parent link moves to that child.
    /// </summary>
    public static unsafe void StringMapTreeRotateLeft(std.string_map_tree* a, std.string_map_tree_val._Node* _Wherenode)
    {
        std.string_map_tree_val._Node* pivot = *StringMapNodeRight(_Wherenode);
        *StringMapNodeRight(_Wherenode) = *StringMapNodeLeft(pivot);
        if (*StringMapNodeIsNil(*StringMapNodeLeft(pivot)) == 0)
        {
            *StringMapNodeParent(*StringMapNodeLeft(pivot)) = _Wherenode;
        }
        *StringMapNodeParent(pivot) = *StringMapNodeParent(_Wherenode);
        if (_Wherenode != *StringMapTreeRoot(a))
        {
            if (_Wherenode != *StringMapNodeLeft(*StringMapNodeParent(_Wherenode)))
            {
                *StringMapNodeRight(*StringMapNodeParent(_Wherenode)) = pivot;
            }
            else
            {
                *StringMapNodeLeft(*StringMapNodeParent(_Wherenode)) = pivot;
            }
        }
        else
        {
            *StringMapTreeRoot(a) = pivot;
        }
        *StringMapNodeLeft(pivot) = _Wherenode;
        *StringMapNodeParent(_Wherenode) = pivot;
    }
    /// <summary>
    /// Follows right links to the rightmost node of the subtree.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapSubtreeMax(std.string_map_tree_val._Node* _Pnode)
    {
        while (*StringMapNodeIsNil(*StringMapNodeRight(_Pnode)) == 0)
        {
            _Pnode = *StringMapNodeRight(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// Follows left links to the leftmost node of the subtree.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapSubtreeMin(std.string_map_tree_val._Node* _Pnode)
    {
        while (*StringMapNodeIsNil(*StringMapNodeLeft(_Pnode)) == 0)
        {
            _Pnode = *StringMapNodeLeft(_Pnode);
        }
        return _Pnode;
    }
    /// <summary>
    /// The header's parent link holds the root.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRoot(std.string_map_tree* a)
    {
        return StringMapNodeParent(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRootNode(std.string_map_tree* a)
    {
        return StringMapNodeParent(*(std.string_map_tree_val._Node**)((nint)a + 4));
    }
    /// <summary>
    /// Right rotation, the mirror of StringMapTreeRotateLeft.
    /// </summary>
    public static unsafe void StringMapTreeRotateRight(std.string_map_tree* a, std.string_map_tree_val._Node* _Wherenode)
    {
        std.string_map_tree_val._Node* pivot = *StringMapNodeLeft(_Wherenode);
        *StringMapNodeLeft(_Wherenode) = *StringMapNodeRight(pivot);
        if (*StringMapNodeIsNil(*StringMapNodeRight(pivot)) == 0)
        {
            *StringMapNodeParent(*StringMapNodeRight(pivot)) = _Wherenode;
        }
        *StringMapNodeParent(pivot) = *StringMapNodeParent(_Wherenode);
        if (_Wherenode != *StringMapTreeRoot(a))
        {
            if (_Wherenode != *StringMapNodeRight(*StringMapNodeParent(_Wherenode)))
            {
                *StringMapNodeLeft(*StringMapNodeParent(_Wherenode)) = pivot;
            }
            else
            {
                *StringMapNodeRight(*StringMapNodeParent(_Wherenode)) = pivot;
            }
        }
        else
        {
            *StringMapTreeRoot(a) = pivot;
        }
        *StringMapNodeRight(pivot) = _Wherenode;
        *StringMapNodeParent(_Wherenode) = pivot;
    }
    /// <summary>
    /// Returns the first node whose key is greater than _Keyval, with StringLess called as
    /// (_Keyval, node key). Returns the header when there is none.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapUpperBoundNode(std.string_map_tree* a, std.@string* _Keyval)
    {
        std.string_map_tree_val._Node* node = *StringMapTreeRootNode(a);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)a + 4);
        while (*StringMapNodeIsNil(node) == 0)
        {
            if (StringLess((std.string_less*)a, _Keyval, StringMapNodeKey(node)))
            {
                bound = node;
                node = *StringMapNodeLeft(node);
            }
            else
            {
                node = *StringMapNodeRight(node);
            }
        }
        return bound;
    }
    public static unsafe void StringMapNodeAllocDestroy(std.string_map_node_allocator* a, std.string_map_tree_val._Node* _Ptr)
    {
        DestroyStringMapNode(_Ptr);
    }
    public static unsafe uint ResultListMaxSize(std.result_list* a)
    {
        return ResultAllocatorMaxSize((std.result_allocator*)((nint)a + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list_val* ResultListValConstruct(std.result_list_val* a, std.result_allocator* _Al)
    {
        ResultListNodeAllocInit((std.result_list_node_allocator*)a, _Al);
        return a;
    }
    public static unsafe void ResultListNodeAllocDestroy(std.result_list_node_allocator* a, std.result_list_val._Node* _Ptr)
    {
        DestroyResultListNode(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorConstruct(std.string_map_tree.const_iterator* a)
    {
        *(int*)a = 0;
        return a;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorConstruct(std.string_map_tree.const_iterator* a, std.string_map_tree_val._Node* _Pnode)
    {
        *(std.string_map_tree_val._Node**)a = _Pnode;
        return a;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorIncrement(std.string_map_tree.const_iterator* a)
    {
        StringMapStepForward(a);
        return a;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorDecrement(std.string_map_tree.const_iterator* a)
    {
        StringMapStepBackward(a);
        return a;
    }
}
