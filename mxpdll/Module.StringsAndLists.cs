internal partial class Module
{
    /// <summary>
    /// Stores sizes at the offsets StateCoordinateToPixels reads: screen at 680/684, window at 688/692, font at
    /// 696/700, width before height. Until this runs, StateCoordinateToPixels scales by whatever those fields hold.
    /// </summary>
    public static unsafe void StateSetScreenProps(cMXPState* state, int screenWidth, int screenHeight, int windowWidth, int windowHeight, int fontWidth, int fontHeight)
    {
        *(int*)((nint)state + 680) = screenWidth;
        *(int*)((nint)state + 684) = screenHeight;
        *(int*)((nint)state + 688) = windowWidth;
        *(int*)((nint)state + 692) = windowHeight;
        *(int*)((nint)state + 696) = fontWidth;
        *(int*)((nint)state + 700) = fontHeight;
    }
    /// <summary>
    /// Converts a coordinate string to pixels on the axis chosen by isX. A trailing '%' scales
    /// by the window size when inWindow is set, otherwise by the screen size. A trailing 'c'
    /// multiplies by the font size on that axis. Any other ending returns the number unchanged.
    /// </summary>
    public static unsafe int StateCoordinateToPixels(cMXPState* state, std.@string* coord, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isX, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool inWindow)
    {
        // atoi reads the leading number and stops at the first non-digit, so "50%" gives 50 and
        // "3c" gives 3. Text with no leading number gives 0.
        int value = atoi(StringCStr(coord));
        int total, fontSize;
        int length = (int)StringLength(coord);
        // The last character alone picks the unit. Because it is one character, at most one of the
        // 'c' and '%' branches below can run.
        sbyte unit = *StringAtConst(coord, (uint)(length - 1));
        // Character units multiply by the font cell size read from the state. For example, "3c" on
        // the x axis with a font width of 8 gives 3 * 8 = 24 pixels.
        if (unit == 'c')
        {
            if (isX)
            {
                fontSize = *(int*)((nint)state + 696);
            }
            else
            {
                fontSize = *(int*)((nint)state + 700);
            }
            value = value * fontSize;
        }
        // Percent units choose a reference size (the window when inWindow is set, otherwise the
        // screen) and then scale by it.
        if (unit == '%')
        {
            if (inWindow)
            {
                int windowSize;
                if (isX)
                {
                    windowSize = *(int*)((nint)state + 688);
                }
                else
                {
                    windowSize = *(int*)((nint)state + 692);
                }
                total = windowSize;
            }
            else
            {
                int screenSize;
                if (isX)
                {
                    screenSize = *(int*)((nint)state + 680);
                }
                else
                {
                    screenSize = *(int*)((nint)state + 684);
                }
                total = screenSize;
            }
            // Multiplying before dividing keeps the fraction until the end, and integer division
            // truncates. For example, "33%" of a 1000-pixel window gives 33000 / 100 = 330, and
            // "50%" of 801 gives 400.
            value = (value * total) / 100;
        }
        // With any other last character, value still holds the plain atoi result. This is how bare
        // pixel numbers pass through unchanged.
        return value;
    }
    public static unsafe std.@string* StringReplace(std.@string* text, uint _Off, uint _N0, std.@string* _Right)
    {
        // Passes _Roff 0 and _Count uint.MaxValue. The full overload clamps _Count to the size of
        // _Right, so the whole of _Right replaces the _N0 characters at _Off.
        return StringReplace(text, _Off, _N0, _Right, 0u, uint.MaxValue);
    }
    public static unsafe sbyte* StringAtConst(std.@string* text, uint _Off)
    {
        // Adds _Off to the read-only data pointer and returns the address of that character, not a
        // copy of it. StateCoordinateToPixels uses this to read a string's last character.
        return (sbyte*)((nint)StringConstPtr(text) + (int)_Off);
    }
    /// <summary>
    /// The needle length comes from CharTraitsLength(_Ptr).
    /// </summary>
    public static unsafe uint StringFind(std.@string* text, sbyte* _Ptr, uint _Off)
    {
        // The 4-argument overload does the search. A needle with length 0 therefore matches at
        // _Off whenever _Off is within the string.
        return StringFind(text, _Ptr, _Off, CharTraitsLength(_Ptr));
    }
    public static unsafe std.@string* StringSubstr(std.@string* text, std.@string* result, uint _Off, uint _Count)
    {
        // result is built in place from _Count characters of text starting at _Off. It is returned
        // so that the caller can use the substring directly.
        StringConstruct(result, text, _Off, _Count);
        return result;
    }
    public static unsafe void ClosingTagListDestruct(std.closing_tag_list* list)
    {
        // Tidy clears every element and also frees the header node. Once it runs, the list has no
        // header left.
        ClosingTagListTidy(list);
    }
    /// <summary>
    /// The first element is the header's next node, and ClosingTagListEnd returns the header itself as the end.
    /// For an empty list the two are the same.
    /// </summary>
    public static unsafe std.closing_tag_list.iterator* ClosingTagListBegin(std.closing_tag_list* list, std.closing_tag_list.iterator* result)
    {
        // The list keeps a pointer to its header node at offset 4. The header's next link, at node
        // offset 0, holds the first element.
        ClosingTagListIteratorConstruct(result, *ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)((nint)list + 4)));
        return result;
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListEnd(std.closing_tag_list* list, std.closing_tag_list.iterator* result)
    {
        // The header itself is the end position, so a loop that starts at Begin and steps with
        // next links stops when it gets back to the header.
        ClosingTagListIteratorConstruct(result, *(std.closing_tag_list_val._Node**)((nint)list + 4));
        return result;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListEmpty(std.closing_tag_list* list)
    {
        // The element count lives at offset 8. ClosingTagListClear resets it to 0.
        return *(int*)((nint)list + 8) == 0;
    }
    public static unsafe void ClosingTagListClear(std.closing_tag_list* list)
    {
        // Reads the header pointer stored at offset 4 of the list.
        std.closing_tag_list_val._Node* head = *(std.closing_tag_list_val._Node**)((nint)list + 4);
        // The first real node is saved before the header is relinked, because the relinking
        // overwrites the only path to the old nodes.
        std.closing_tag_list_val._Node* node = *ClosingTagListNodeNext(head);
        *ClosingTagListNodeNext(head) = head;
        *ClosingTagListNodePrev(head) = head;
        *(int*)((nint)list + 8) = 0;
        // The nodes still form a ring that ends at the header, so the walk stops when it reaches
        // the header again. With an empty list, node is the header and the loop does not run.
        while (node != head)
        {
            // The successor is read before the node is freed, because the node's links cannot be
            // read after deallocation.
            std.closing_tag_list_val._Node* next = *ClosingTagListNodeNext(node);
            // The node's value is destroyed first, then its memory is released with a count of 1.
            // The list pointer itself is used as the node allocator.
            ClosingTagListNodeAllocDestroy((std.closing_tag_list_node_allocator*)list, node);
            ClosingTagListNodeAllocDeallocate((std.closing_tag_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }
    public static unsafe void StringMapTreeDestruct(std.string_map_tree* tree)
    {
        // Tidy releases all nodes and the header through the tree's own teardown.
        StringMapTreeTidy(tree);
    }
    public static unsafe void ResultListDestruct(std.result_list* list)
    {
        // Same teardown as ClosingTagListDestruct, for the mxpResult list.
        ResultListTidy(list);
    }
    public static unsafe std.result_list.iterator* ResultListBegin(std.result_list* list, std.result_list.iterator* result)
    {
        // Like ClosingTagListBegin, this starts at the header's next link. It equals End when the
        // list is empty.
        ResultListIteratorConstruct(result, *ResultListNodeNext(*(std.result_list_val._Node**)((nint)list + 4)));
        return result;
    }
    public static unsafe std.result_list.iterator* ResultListEnd(std.result_list* list, std.result_list.iterator* result)
    {
        // The header stored at offset 4 is the end position of the result list.
        ResultListIteratorConstruct(result, *(std.result_list_val._Node**)((nint)list + 4));
        return result;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorConstruct(std.closing_tag_list.iterator* iterator)
    {
        // The mutable iterator shares the const iterator's layout, a single node pointer at offset
        // 0. Default construction leaves that pointer at 0.
        ClosingTagListConstIteratorConstruct((std.closing_tag_list.const_iterator*)iterator);
        return iterator;
    }
    public static unsafe closingTag** ClosingTagListIteratorValue(std.closing_tag_list.iterator* iterator)
    {
        // Returns the address of the closingTag pointer slot held at node offset 8. Callers can
        // read or replace the stored pointer through it.
        return ClosingTagListConstIteratorValue((std.closing_tag_list.const_iterator*)iterator);
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorIncrement(std.closing_tag_list.iterator* iterator)
    {
        // Moves to the node named by the current node's next link. Stepping from the last element
        // reaches the header, which is End.
        ClosingTagListConstIteratorIncrement((std.closing_tag_list.const_iterator*)iterator);
        return iterator;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListConstIteratorNotEquals(std.closing_tag_list.const_iterator* iterator, std.closing_tag_list.const_iterator* _Right)
    {
        // Two iterators are unequal exactly when they hold different node pointers.
        return !ClosingTagListConstIteratorEquals(iterator, _Right);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* ResultListIteratorConstruct(std.result_list.iterator* iterator)
    {
        // Same layout sharing as the closing-tag iterator: one node pointer at offset 0, set to 0
        // here.
        ResultListConstIteratorConstruct((std.result_list.const_iterator*)iterator);
        return iterator;
    }
    public static unsafe mxpResult** ResultListIteratorValue(std.result_list.iterator* iterator)
    {
        // Returns the slot holding the mxpResult pointer at node offset 8.
        return ResultListConstIteratorValue((std.result_list.const_iterator*)iterator);
    }
    public static unsafe std.result_list.iterator* ResultListIteratorIncrement(std.result_list.iterator* iterator)
    {
        // Follows the next link. Stepping past the last element reaches the header.
        ResultListConstIteratorIncrement((std.result_list.const_iterator*)iterator);
        return iterator;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ResultListConstIteratorNotEquals(std.result_list.const_iterator* iterator, std.result_list.const_iterator* _Right)
    {
        // Negates ResultListConstIteratorEquals, which compares the stored node pointers.
        return !ResultListConstIteratorEquals(iterator, _Right);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringListEmpty(std.string_list* list)
    {
        // Reads the count at offset 8, the same place the other lists keep it.
        return *(int*)((nint)list + 8) == 0;
    }
    public static unsafe void StringMapPairDestruct(std.string_map_pair* pair)
    {
        // The pair begins with its key string (StringMapPairKey casts the pair straight to a
        // string), so the pair pointer is passed to StringDestruct as that string.
        StringDestruct((std.@string*)pair);
    }
    public static unsafe std.@string* StringReplace(std.@string* text, uint _Off, uint _N0, std.@string* _Right, uint _Roff, uint _Count)
    {
        // The size of text is the int at offset 20. An offset equal to the size is accepted, which
        // lets a replacement append at the end.
        if ((uint)(*(int*)((nint)text + 20)) < _Off || StringSize(_Right) < _Roff)
        {
            StringThrowOutOfRange((std._String_base*)text);
        }
        // Caps _N0 at the characters available after _Off. For example, size 10, _Off 7 and _N0 5
        // remove 3 characters.
        if ((uint)(*(int*)((nint)text + 20) - (int)_Off) < _N0)
        {
            _N0 = (uint)(*(int*)((nint)text + 20)) - _Off;
        }
        uint tailLength, newLength;
        // Caps _Count in the same way against the characters of _Right that follow _Roff.
        uint rightAvailable = StringSize(_Right) - _Roff;
        if (rightAvailable < _Count)
        {
            _Count = rightAvailable;
        }
        // Calls StringThrowLengthError when the new size, size - _N0 + _Count, would reach
        // uint.MaxValue. The check is made before any characters move.
        if (uint.MaxValue - _Count <= (uint)(*(int*)((nint)text + 20) - (int)_N0))
        {
            StringThrowLengthError((std._String_base*)text);
        }
        // tailLength counts the characters after the replaced span, and newLength is the final
        // size. For example, size 10, _Off 2, _N0 3 and _Count 5 give a tail of 5 and a new length
        // of 12.
        tailLength = (uint)(*(int*)((nint)text + 20)) - _N0 - _Off;
        newLength = (uint)(*(int*)((nint)text + 20)) + _Count - _N0;
        // Growth happens before StringPtr is read for the moves, so every pointer below is taken from
        // storage of the final size.
        if ((uint)(*(int*)((nint)text + 20)) < newLength)
        {
            // Storage only grows here; a shrinking replacement keeps its buffer.
            StringGrow(text, newLength, false);
        }
        // When the source is a different string, the tail is shifted first to open or close the
        // gap at _Off. _Right is then copied into the gap, and the shift cannot disturb it because
        // it lives in separate storage.
        if ((nint)text != (nint)_Right)
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), tailLength);
            CharTraitsCopy((sbyte*)((nint)StringPtr(text) + (int)_Off), (sbyte*)((nint)StringConstPtr(_Right) + (int)_Roff), _Count);
        }
        else if (_Count <= _N0)
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off), (sbyte*)((nint)StringPtr(text) + (int)_Roff), _Count);
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), tailLength);
        }
        else if (_Roff <= _Off)
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off), (sbyte*)((nint)StringPtr(text) + (int)_Roff), _Count);
        }
        else if ((_Off + _N0) <= _Roff)
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off), (sbyte*)((nint)StringPtr(text) + (int)(_Roff + _Count - _N0)), _Count);
        }
        else
        {
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off), (sbyte*)((nint)StringPtr(text) + (int)_Roff), _N0);
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_Count), (sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), tailLength);
            CharTraitsMove((sbyte*)((nint)StringPtr(text) + (int)_Off + (int)_N0), (sbyte*)((nint)StringPtr(text) + (int)_Roff + (int)_Count), _Count - _N0);
        }
        // Records newLength as the string's size once all moves are done.
        StringSetLength(text, newLength);
        return text;
    }
    public static unsafe uint StringFind(std.@string* text, sbyte* _Ptr, uint _Off, uint _Count)
    {
        nint position;
        // An empty needle matches at _Off itself, including _Off equal to the size, which points
        // just past the last character.
        if ((_Count == 0u) && (_Off <= (uint)(*(int*)((nint)text + 20))))
        {
            position = (int)_Off;
        }
        else
        {
            // -1 is the not-found result. It is returned as uint.MaxValue after the casts at the
            // end.
            position = -1;
            if (_Off < (uint)(*(int*)((nint)text + 20)))
            {
                uint remaining = (uint)(*(int*)((nint)text + 20)) - _Off;
                // If the needle is longer than the characters from _Off onward, no match is
                // possible and the result stays -1.
                if (_Count <= remaining)
                {
                    // remaining becomes the number of possible start positions. For example, size
                    // 10, _Off 2 and _Count 3 leave 8 characters and 6 starts (2 to 7).
                    remaining = remaining - (_Count - 1u);
                    sbyte* start = (sbyte*)((nint)StringConstPtr(text) + (int)_Off);
                    sbyte* match;
                    // Each candidate from CharTraitsFind is checked by CharTraitsCompare over all _Count characters. On a
                    // mismatch, the window shrinks to what lies after that candidate.
                    while ((match = CharTraitsFind(start, remaining, _Ptr)) != null)
                    {
                        // CharTraitsFind only finds the needle's first character, so the full
                        // comparison decides the match.
                        if (CharTraitsCompare(match, _Ptr, _Count) == 0)
                        {
                            // The position is measured from the start of the string, not from
                            // _Off.
                            position = (nint)match - (nint)StringConstPtr(text);
                            break;
                        }
                        // Drops the positions up to and including the rejected candidate. For
                        // example, with remaining 6 and a candidate 2 past start, 3 positions are
                        // dropped and the search continues from the next character.
                        remaining = (uint)((int)remaining - ((nint)match - (nint)start + 1));
                        start = (sbyte*)((nint)match + 1);
                    }
                }
            }
        }
        // The int cast keeps -1, which becomes uint.MaxValue as the unsigned result.
        return (uint)(int)position;
    }
    public static unsafe uint StringRfind(std.@string* text, sbyte* _Ptr, uint _Off, uint _Count)
    {
        nint position;
        // An empty needle matches at _Off, clamped down to the string size when _Off lies beyond
        // it.
        if (_Count == 0u)
        {
            if (_Off < (uint)(*(int*)((nint)text + 20)))
            {
                position = (int)_Off;
            }
            else
            {
                position = *(int*)((nint)text + 20);
            }
        }
        else
        {
            position = -1;
            // A needle longer than the string cannot match, so the result stays -1.
            if (_Count <= (uint)(*(int*)((nint)text + 20)))
            {
                uint start;
                // The last start at which the needle still fits is size - _Count. For example,
                // size 10, _Count 3 and _Off 100 start the search at 7.
                if (_Off < (uint)(*(int*)((nint)text + 20)) - _Count)
                {
                    start = _Off;
                }
                else
                {
                    start = (uint)(*(int*)((nint)text + 20)) - _Count;
                }
                // Walks start positions backward, one character at a time, toward the beginning of
                // the string.
                for (sbyte* candidate = (sbyte*)((nint)StringConstPtr(text) + (int)start); ; candidate = (sbyte*)((nint)candidate - 1))
                {
                    // The single-character CharTraitsEq test screens candidates before the full
                    // comparison over _Count characters.
                    if (CharTraitsEq(candidate, _Ptr) && (CharTraitsCompare(candidate, _Ptr, _Count) == 0))
                    {
                        position = (nint)candidate - (nint)StringConstPtr(text);
                        break;
                    }
                    // Stops after testing position 0, so the pointer never steps before the
                    // buffer.
                    if ((nint)candidate == (nint)StringConstPtr(text))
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
        // A node's next link is at offset 0, so the node pointer itself is the address of that
        // link.
        return (std.closing_tag_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// A node's prev link is at offset 4; ClosingTagListNodeNext gives the next link at 0 and ClosingTagListNodeValue the value at 8.
    /// </summary>
    public static unsafe std.closing_tag_list_val._Node** ClosingTagListNodePrev(std.closing_tag_list_val._Node* _Pnode)
    {
        // Both lists use this node layout: next at 0, prev at 4 and value at 8.
        return (std.closing_tag_list_val._Node**)((nint)_Pnode + 4);
    }
    /// <summary>
    /// Clears the list, then destroys and frees the header and zeroes its pointer. After this, ClosingTagListBegin
    /// and ClosingTagListEnd have no header to read.
    /// </summary>
    public static unsafe void ClosingTagListTidy(std.closing_tag_list* list)
    {
        // Clearing first leaves only the header, so just the header remains to be released.
        ClosingTagListClear(list);
        // Destroys the header's next and prev link slots before its memory is released. The
        // node-pointer allocator is taken at list + 1.
        ClosingTagListNodePtrAllocDestroy((std.closing_tag_list_nodeptr_allocator*)((nint)list + 1), ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)((nint)list + 4)));
        ClosingTagListNodePtrAllocDestroy((std.closing_tag_list_nodeptr_allocator*)((nint)list + 1), ClosingTagListNodePrev(*(std.closing_tag_list_val._Node**)((nint)list + 4)));
        // The header is freed with delete through the node allocator, and the stored pointer is
        // then zeroed.
        ClosingTagListNodeAllocDeallocate((std.closing_tag_list_node_allocator*)list, *(std.closing_tag_list_val._Node**)((nint)list + 4), 1u);
        *(int*)((nint)list + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ClosingTagAllocatorConstruct(std.closing_tag_allocator* allocator)
    {
        // The allocator holds no state, so constructing it only returns the same pointer.
        return allocator;
    }
    public static unsafe void ClosingTagListNodeAllocDeallocate(std.closing_tag_list_node_allocator* allocator, std.closing_tag_list_val._Node* _Ptr, uint count)
    {
        // count is not read; the single node passed in is released with delete.
        delete(_Ptr);
    }
    public static unsafe void ClosingTagListNodeAllocDestroy(std.closing_tag_list_node_allocator* allocator, std.closing_tag_list_val._Node* _Ptr)
    {
        // Destroys the node's contents through DestroyClosingTagListNode; its memory stays
        // allocated until ClosingTagListNodeAllocDeallocate.
        DestroyClosingTagListNode(_Ptr);
    }
    public static unsafe std.@string* StringMapNodeKey(std.string_map_tree_val._Node* _Pnode)
    {
        // The pair sits at node offset 12, and its key is at the pair's start.
        return StringMapPairKey(StringMapNodeValue(_Pnode));
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeEnd(std.string_map_tree* tree, std.string_map_tree.iterator* result)
    {
        // The tree's header node, stored at offset 4, is its end position.
        StringMapTreeIteratorConstruct(result, *(std.string_map_tree_val._Node**)((nint)tree + 4));
        return result;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeLowerBound(std.string_map_tree* tree, std.string_map_tree.iterator* result, std.@string* _Keyval)
    {
        // The lookup is done by StringMapLowerBoundNode, and the node it returns is wrapped in a
        // mutable iterator.
        StringMapTreeIteratorConstruct(result, StringMapLowerBoundNode(tree, _Keyval));
        return result;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* StringMapPairAllocatorConstruct(std.string_map_pair_allocator* allocator)
    {
        // Stateless allocator, so construction just returns the pointer.
        return allocator;
    }
    public static unsafe std.result_list_val._Node** ResultListNodeNext(std.result_list_val._Node* _Pnode)
    {
        // The result-list next link is at node offset 0, matching the closing-tag list.
        return (std.result_list_val._Node**)_Pnode;
    }
    /// <summary>
    /// Same as ClosingTagListTidy, applied to the mxpResult list.
    /// </summary>
    public static unsafe void ResultListTidy(std.result_list* list)
    {
        // Clearing first leaves only the header to destroy and free.
        ResultListClear(list);
        ResultListNodePtrAllocDestroy((std.result_list_nodeptr_allocator*)((nint)list + 1), ResultListNodeNext(*(std.result_list_val._Node**)((nint)list + 4)));
        ResultListNodePtrAllocDestroy((std.result_list_nodeptr_allocator*)((nint)list + 1), ResultListNodePrev(*(std.result_list_val._Node**)((nint)list + 4)));
        ResultListNodeAllocDeallocate((std.result_list_node_allocator*)list, *(std.result_list_val._Node**)((nint)list + 4), 1u);
        *(int*)((nint)list + 4) = 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* ResultAllocatorConstruct(std.result_allocator* allocator)
    {
        // Stateless allocator, so construction returns the pointer unchanged.
        return allocator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorConstruct(std.closing_tag_list.iterator* iterator, std.closing_tag_list_val._Node* _Pnode)
    {
        // Stores _Pnode as the iterator's position. Begin and End build their iterators this way.
        ClosingTagListConstIteratorConstruct((std.closing_tag_list.const_iterator*)iterator, _Pnode);
        return iterator;
    }
    public static unsafe std.closing_tag_list.iterator* ClosingTagListIteratorDecrement(std.closing_tag_list.iterator* iterator)
    {
        // Follows the prev link. In the ring, stepping back from the header (End) reaches the last
        // element.
        ClosingTagListConstIteratorDecrement((std.closing_tag_list.const_iterator*)iterator);
        return iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorConstruct(std.closing_tag_list.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        // A node pointer of 0 marks an iterator that points at no node.
        return iterator;
    }
    public static unsafe closingTag** ClosingTagListConstIteratorValue(std.closing_tag_list.const_iterator* iterator)
    {
        // Dereferencing reads the value slot at offset 8 of the current node.
        return ClosingTagListNodeValue(*(std.closing_tag_list_val._Node**)iterator);
    }
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorIncrement(std.closing_tag_list.const_iterator* iterator)
    {
        *(std.closing_tag_list_val._Node**)iterator = *ClosingTagListNodeNext(*(std.closing_tag_list_val._Node**)iterator);
        // Overwrites the stored node pointer with the current node's next link.
        return iterator;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ClosingTagListConstIteratorEquals(std.closing_tag_list.const_iterator* iterator, std.closing_tag_list.const_iterator* _Right)
    {
        // Compares the node addresses stored at offset 0 as 32-bit values, the same width as the
        // 4-byte links.
        return *(int*)iterator == *(int*)_Right;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.iterator* ResultListIteratorConstruct(std.result_list.iterator* iterator, std.result_list_val._Node* _Pnode)
    {
        // Stores _Pnode through the const iterator's constructor, since the two share one layout.
        ResultListConstIteratorConstruct((std.result_list.const_iterator*)iterator, _Pnode);
        return iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorConstruct(std.result_list.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        // A node pointer of 0 marks an iterator that points at no node.
        return iterator;
    }
    public static unsafe mxpResult** ResultListConstIteratorValue(std.result_list.const_iterator* iterator)
    {
        // Reads the mxpResult pointer slot at offset 8 of the current node.
        return ResultListNodeValue(*(std.result_list_val._Node**)iterator);
    }
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorIncrement(std.result_list.const_iterator* iterator)
    {
        *(std.result_list_val._Node**)iterator = *ResultListNodeNext(*(std.result_list_val._Node**)iterator);
        // Replaces the current node pointer with its next link.
        return iterator;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ResultListConstIteratorEquals(std.result_list.const_iterator* iterator, std.result_list.const_iterator* _Right)
    {
        // Compares the stored node addresses as 32-bit values.
        return *(int*)iterator == *(int*)_Right;
    }
    public static unsafe std.string_map_pair* StringMapTreeIteratorValue(std.string_map_tree.iterator* iterator)
    {
        // Returns the pair held at node offset 12 of the current node.
        return StringMapTreeConstIteratorValue((std.string_map_tree.const_iterator*)iterator);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringMapTreeConstIteratorEquals(std.string_map_tree.const_iterator* iterator, std.string_map_tree.const_iterator* _Right)
    {
        // Tree iterators are equal when they hold the same node pointer.
        return *(int*)iterator == *(int*)_Right;
    }
    public static unsafe std.string_map_tree_val._Node* StringMapTreeConstIteratorNode(std.string_map_tree.const_iterator* iterator)
    {
        // Gives the raw node the iterator points at, with no check for the header.
        return *(std.string_map_tree_val._Node**)iterator;
    }
    public static unsafe closingTag** ClosingTagListNodeValue(std.closing_tag_list_val._Node* _Pnode)
    {
        // The stored closingTag pointer sits at offset 8, after the two links.
        return (closingTag**)((nint)_Pnode + 8);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_allocator* ClosingTagAllocatorConstruct(std.closing_tag_allocator* allocator, std.closing_tag_allocator* other)
    {
        // Copy construction of the stateless allocator has nothing to copy.
        return allocator;
    }
    public static unsafe std.closing_tag_list_val._Node* ClosingTagListNodeAllocAllocate(std.closing_tag_list_node_allocator* allocator, uint _Count)
    {
        // Node memory comes from AllocateClosingTagListNodes for _Count nodes.
        return AllocateClosingTagListNodes(_Count, 0);
    }
    public static unsafe void ClosingTagListNodePtrAllocConstruct(std.closing_tag_list_nodeptr_allocator* allocator, std.closing_tag_list_val._Node** _Ptr, std.closing_tag_list_val._Node** _Val)
    {
        // Sets a link slot at _Ptr from _Val through ConstructClosingTagListNodePtr.
        ConstructClosingTagListNodePtr(_Ptr, _Val);
    }
    public static unsafe void ClosingTagListNodePtrAllocDestroy(std.closing_tag_list_nodeptr_allocator* allocator, std.closing_tag_list_val._Node** _Ptr)
    {
        // Paired with the construct call above. ClosingTagListTidy uses it on the header's two
        // links.
        DestroyClosingTagListNodePtr(_Ptr);
    }
    public static unsafe sbyte* StringMapNodeIsNil(std.string_map_tree_val._Node* _Pnode)
    {
        // A nonzero byte at offset 45 marks the header, which also serves as the nil leaf. Every
        // tree walk below stops when it reaches it.
        return (sbyte*)((nint)_Pnode + 45);
    }
    public static unsafe std.string_map_tree_val._Node** StringMapNodeLeft(std.string_map_tree_val._Node* _Pnode)
    {
        // The left link is at node offset 0.
        return (std.string_map_tree_val._Node**)_Pnode;
    }
    public static unsafe std.string_map_tree_val._Node** StringMapNodeParent(std.string_map_tree_val._Node* _Pnode)
    {
        // The parent link is at node offset 4. In the header it holds the root.
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe std.string_map_tree_val._Node** StringMapNodeRight(std.string_map_tree_val._Node* _Pnode)
    {
        // The right link is at node offset 8. In the header it holds the rightmost node.
        return (std.string_map_tree_val._Node**)((nint)_Pnode + 8);
    }
    public static unsafe std.string_map_pair* StringMapNodeValue(std.string_map_tree_val._Node* _Pnode)
    {
        // The key/value pair begins at node offset 12.
        return (std.string_map_pair*)((nint)_Pnode + 12);
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeBegin(std.string_map_tree* tree, std.string_map_tree.iterator* result)
    {
        // In an empty tree the leftmost link points to the header, so Begin equals End.
        StringMapTreeIteratorConstruct(result, *StringMapTreeLeftmost(tree));
        return result;
    }
    public static unsafe uint StringMapTreeSize(std.string_map_tree* tree)
    {
        // The element count is kept at tree offset 8.
        return (uint)*(int*)((nint)tree + 8);
    }
    public static unsafe void StringMapTreeClear(std.string_map_tree* tree)
    {
        // Frees every real node starting from the root. The header's links and the count are then
        // reset to the same empty state StringMapTreeInit sets up.
        StringMapTreeErase(tree, *StringMapTreeRoot(tree));
        *StringMapTreeRoot(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        *(int*)((nint)tree + 8) = 0;
        *StringMapTreeLeftmost(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        *StringMapTreeRightmost(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeLowerBound(std.string_map_tree* tree, std.string_map_tree.const_iterator* result, std.@string* _Keyval)
    {
        // Same search as the mutable overload, wrapped in a const iterator.
        StringMapTreeConstIteratorConstruct(result, StringMapLowerBoundNode(tree, _Keyval));
        return result;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeUpperBound(std.string_map_tree* tree, std.string_map_tree.iterator* result, std.@string* _Keyval)
    {
        // The search itself is done by StringMapUpperBoundNode.
        StringMapTreeIteratorConstruct(result, StringMapUpperBoundNode(tree, _Keyval));
        return result;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeUpperBound(std.string_map_tree* tree, std.string_map_tree.const_iterator* result, std.@string* _Keyval)
    {
        // Same search, wrapped in a const iterator.
        StringMapTreeConstIteratorConstruct(result, StringMapUpperBoundNode(tree, _Keyval));
        return result;
    }
    /// <summary>
    /// Sets up an empty tree: a header from StringMapTreeNewHead, flagged at offset 45, whose parent, leftmost and
    /// rightmost links all point to itself, with a count of 0.
    /// </summary>
    public static unsafe void StringMapTreeInit(std.string_map_tree* tree)
    {
        *(std.string_map_tree_val._Node**)((nint)tree + 4) = StringMapTreeNewHead(tree);
        *StringMapNodeIsNil(*(std.string_map_tree_val._Node**)((nint)tree + 4)) = 1;
        *StringMapTreeRoot(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        *StringMapTreeLeftmost(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        *StringMapTreeRightmost(tree) = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        *(int*)((nint)tree + 8) = 0;
    }
    /// <summary>
    /// Returns the first node whose key is not less than _Keyval, with StringLess called as (node key,
    /// _Keyval). Returns the header at offset 4 when every key is less.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapLowerBoundNode(std.string_map_tree* tree, std.@string* _Keyval)
    {
        // The header's parent link holds the root. In an empty tree that is the header itself, so
        // the loop does not run and the header is returned.
        std.string_map_tree_val._Node* node = *StringMapTreeRootNode(tree);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        while (*StringMapNodeIsNil(node) == 0)
        {
            // A node whose key is less than _Keyval cannot be the answer, so the search moves
            // right. Otherwise the node is recorded and the search looks left for a smaller one.
            // For example, with keys a, c and e, the search for b ends at c.
            if (StringLess((std.string_less*)tree, StringMapNodeKey(node), _Keyval))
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
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRightmost(std.string_map_tree* tree)
    {
        // The header's right link tracks the rightmost node, the last element in order.
        return StringMapNodeRight(*(std.string_map_tree_val._Node**)((nint)tree + 4));
    }
    public static unsafe std.@string* StringMapPairKey(std.string_map_pair* _Val)
    {
        // The key is the first member of the pair, so the pair address is also the key's address.
        return (std.@string*)_Val;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_pair_allocator* StringMapPairAllocatorConstruct(std.string_map_pair_allocator* allocator, std.string_map_pair_allocator* other)
    {
        // Copying the stateless allocator just returns the target.
        return allocator;
    }
    public static unsafe void StringMapNodeAllocDeallocate(std.string_map_node_allocator* allocator, std.string_map_tree_val._Node* _Ptr, uint count)
    {
        // count is not read; one node is released with delete.
        delete(_Ptr);
    }
    public static unsafe void StringMapNodePtrAllocDestroy(std.string_map_nodeptr_allocator* allocator, std.string_map_tree_val._Node** _Ptr)
    {
        // Destroys a node link slot through DestroyStringMapNodePtr.
        DestroyStringMapNodePtr(_Ptr);
    }
    public static unsafe std.result_list_val._Node** ResultListNodePrev(std.result_list_val._Node* _Pnode)
    {
        // The prev link is at offset 4, as in the closing-tag list.
        return (std.result_list_val._Node**)((nint)_Pnode + 4);
    }
    public static unsafe mxpResult** ResultListNodeValue(std.result_list_val._Node* _Pnode)
    {
        // The mxpResult pointer is stored at node offset 8.
        return (mxpResult**)((nint)_Pnode + 8);
    }
    /// <summary>
    /// Same teardown as ClosingTagListClear, applied to the mxpResult list.
    /// </summary>
    public static unsafe void ResultListClear(std.result_list* list)
    {
        // The header comes from offset 4, and its next link gives the first node to free.
        std.result_list_val._Node* head = *(std.result_list_val._Node**)((nint)list + 4);
        std.result_list_val._Node* node = *ResultListNodeNext(head);
        *ResultListNodeNext(head) = head;
        *ResultListNodePrev(head) = head;
        *(int*)((nint)list + 8) = 0;
        // The walk ends when it reaches the header, after every other node has been destroyed and
        // freed.
        while (node != head)
        {
            // The successor is read before the node is released.
            std.result_list_val._Node* next = *ResultListNodeNext(node);
            ResultListNodeAllocDestroy((std.result_list_node_allocator*)list, node);
            ResultListNodeAllocDeallocate((std.result_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_allocator* ResultAllocatorConstruct(std.result_allocator* allocator, std.result_allocator* other)
    {
        // Nothing to copy for a stateless allocator.
        return allocator;
    }
    public static unsafe void ResultListNodeAllocDeallocate(std.result_list_node_allocator* allocator, std.result_list_val._Node* _Ptr, uint count)
    {
        // count is not read; the node is released with delete.
        delete(_Ptr);
    }
    public static unsafe std.result_list_val._Node* ResultListNodeAllocAllocate(std.result_list_node_allocator* allocator, uint _Count)
    {
        // Node memory comes from AllocateResultListNodes for _Count nodes.
        return AllocateResultListNodes(_Count, 0);
    }
    public static unsafe void ResultListNodePtrAllocConstruct(std.result_list_nodeptr_allocator* allocator, std.result_list_val._Node** _Ptr, std.result_list_val._Node** _Val)
    {
        // Sets a link slot from _Val through ConstructResultListNodePtr.
        ConstructResultListNodePtr(_Ptr, _Val);
    }
    public static unsafe void ResultListNodePtrAllocDestroy(std.result_list_nodeptr_allocator* allocator, std.result_list_val._Node** _Ptr)
    {
        // Used by ResultListTidy on the header's two links before the header is freed.
        DestroyResultListNodePtr(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorConstruct(std.closing_tag_list.const_iterator* iterator, std.closing_tag_list_val._Node* _Pnode)
    {
        *(std.closing_tag_list_val._Node**)iterator = _Pnode;
        // The node pointer is stored at offset 0, where Equals and Increment read it.
        return iterator;
    }
    public static unsafe std.closing_tag_list.const_iterator* ClosingTagListConstIteratorDecrement(std.closing_tag_list.const_iterator* iterator)
    {
        *(std.closing_tag_list_val._Node**)iterator = *ClosingTagListNodePrev(*(std.closing_tag_list_val._Node**)iterator);
        // Replaces the current node pointer with its prev link.
        return iterator;
    }
    public static unsafe std.closing_tag_list_val._Node* ClosingTagListConstIteratorNode(std.closing_tag_list.const_iterator* iterator)
    {
        // Returns the node the iterator currently points at.
        return *(std.closing_tag_list_val._Node**)iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list.const_iterator* ResultListConstIteratorConstruct(std.result_list.const_iterator* iterator, std.result_list_val._Node* _Pnode)
    {
        *(std.result_list_val._Node**)iterator = _Pnode;
        // Stores _Pnode as the iterator's position.
        return iterator;
    }
    public static unsafe std.result_list_val._Node* ResultListConstIteratorNode(std.result_list.const_iterator* iterator)
    {
        // Returns the node the iterator currently points at.
        return *(std.result_list_val._Node**)iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorConstruct(std.string_map_tree.iterator* iterator)
    {
        // Shares the const iterator's layout and starts with a node pointer of 0.
        StringMapTreeConstIteratorConstruct((std.string_map_tree.const_iterator*)iterator);
        return iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorConstruct(std.string_map_tree.iterator* iterator, std.string_map_tree_val._Node* _Pnode)
    {
        // Stores _Pnode as the iterator's position. Begin, End and the bound lookups use this.
        StringMapTreeConstIteratorConstruct((std.string_map_tree.const_iterator*)iterator, _Pnode);
        return iterator;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorIncrement(std.string_map_tree.iterator* iterator)
    {
        // In-order stepping is done by StringMapStepForward on the shared layout.
        StringMapTreeConstIteratorIncrement((std.string_map_tree.const_iterator*)iterator);
        return iterator;
    }
    public static unsafe std.string_map_tree.iterator* StringMapTreeIteratorDecrement(std.string_map_tree.iterator* iterator)
    {
        // Backward stepping is done by StringMapStepBackward.
        StringMapTreeConstIteratorDecrement((std.string_map_tree.const_iterator*)iterator);
        return iterator;
    }
    public static unsafe std.string_map_pair* StringMapTreeConstIteratorValue(std.string_map_tree.const_iterator* iterator)
    {
        // Returns the pair at offset 12 of the current node.
        return StringMapNodeValue(*(std.string_map_tree_val._Node**)iterator);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool StringMapTreeConstIteratorNotEquals(std.string_map_tree.const_iterator* iterator, std.string_map_tree.const_iterator* _Right)
    {
        // Unequal when the stored node pointers differ.
        return !StringMapTreeConstIteratorEquals(iterator, _Right);
    }
    public static unsafe uint ClosingTagListMaxSize(std.closing_tag_list* list)
    {
        // The limit comes from the allocator taken at list + 2.
        return ClosingTagAllocatorMaxSize((std.closing_tag_allocator*)((nint)list + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.closing_tag_list_val* ClosingTagListValConstruct(std.closing_tag_list_val* list, std.closing_tag_allocator* _Al)
    {
        // Sets up the node allocator at the start of the list from _Al.
        ClosingTagListNodeAllocInit((std.closing_tag_list_node_allocator*)list, _Al);
        return list;
    }
    public static unsafe sbyte* StringMapNodeColor(std.string_map_tree_val._Node* _Pnode)
    {
        // The color byte sits at offset 44, just before the nil flag at 45.
        return (sbyte*)((nint)_Pnode + 44);
    }
    public static unsafe uint StringMapTreeMaxSize(std.string_map_tree* tree)
    {
        // The limit comes from the pair allocator taken at tree + 3.
        return StringMapPairAllocatorMaxSize((std.string_map_pair_allocator*)((nint)tree + 3));
    }
    public static unsafe void StringMapTreeErase(std.string_map_tree* tree, std.string_map_tree_val._Node* _Rootnode)
    {
        // The right subtree is erased recursively and the left spine is followed in a loop. Each
        // node is freed only after its right side is gone and its left child has been saved.
        std.string_map_tree_val._Node* node = _Rootnode;
        while (*StringMapNodeIsNil(node) == 0)
        {
            StringMapTreeErase(tree, *StringMapNodeRight(node));
            node = *StringMapNodeLeft(node);
            // _Rootnode is the node being freed. node already holds its left child, which becomes
            // the next node to free.
            StringMapNodeAllocDestroy((std.string_map_node_allocator*)((nint)tree + 1), _Rootnode);
            StringMapNodeAllocDeallocate((std.string_map_node_allocator*)((nint)tree + 1), _Rootnode, 1u);
            _Rootnode = node;
        }
    }
    /// <summary>
    /// The header's left link holds the leftmost node, which StringMapTreeBegin uses as the first element.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node** StringMapTreeLeftmost(std.string_map_tree* tree)
    {
        // The header's left link is the leftmost node. StringMapTreeClear and StringMapTreeInit
        // reset it to the header.
        return StringMapNodeLeft(*(std.string_map_tree_val._Node**)((nint)tree + 4));
    }
    public static unsafe void StringMapTreeRotateLeft(std.string_map_tree* tree, std.string_map_tree_val._Node* _Wherenode)
    {
        // The right child rises to take _Wherenode's place, and _Wherenode becomes its left child.
        std.string_map_tree_val._Node* pivot = *StringMapNodeRight(_Wherenode);
        *StringMapNodeRight(_Wherenode) = *StringMapNodeLeft(pivot);
        // The pivot's former left subtree moves under _Wherenode. Its parent link is set only when
        // that subtree is a real node, so the header's links stay untouched.
        if (*StringMapNodeIsNil(*StringMapNodeLeft(pivot)) == 0)
        {
            *StringMapNodeParent(*StringMapNodeLeft(pivot)) = _Wherenode;
        }
        *StringMapNodeParent(pivot) = *StringMapNodeParent(_Wherenode);
        // The parent, or the tree's root slot when _Wherenode is the root, is relinked to the
        // pivot. The parent's side is found by comparing its left link.
        if (_Wherenode != *StringMapTreeRoot(tree))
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
            *StringMapTreeRoot(tree) = pivot;
        }
        *StringMapNodeLeft(pivot) = _Wherenode;
        *StringMapNodeParent(_Wherenode) = pivot;
    }
    public static unsafe std.string_map_tree_val._Node* StringMapSubtreeMax(std.string_map_tree_val._Node* _Pnode)
    {
        // Follows right links until the next one is the nil header, giving the largest key in the
        // subtree.
        while (*StringMapNodeIsNil(*StringMapNodeRight(_Pnode)) == 0)
        {
            _Pnode = *StringMapNodeRight(_Pnode);
        }
        return _Pnode;
    }
    public static unsafe std.string_map_tree_val._Node* StringMapSubtreeMin(std.string_map_tree_val._Node* _Pnode)
    {
        // Follows left links until the next one is the nil header, giving the smallest key in the
        // subtree.
        while (*StringMapNodeIsNil(*StringMapNodeLeft(_Pnode)) == 0)
        {
            _Pnode = *StringMapNodeLeft(_Pnode);
        }
        return _Pnode;
    }
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRoot(std.string_map_tree* tree)
    {
        // The root is stored in the header's parent link. Rotations write through this slot when
        // the root changes.
        return StringMapNodeParent(*(std.string_map_tree_val._Node**)((nint)tree + 4));
    }
    public static unsafe std.string_map_tree_val._Node** StringMapTreeRootNode(std.string_map_tree* tree)
    {
        // Reads the same header parent slot as StringMapTreeRoot.
        return StringMapNodeParent(*(std.string_map_tree_val._Node**)((nint)tree + 4));
    }
    /// <summary>
    /// Right rotation, the mirror of StringMapTreeRotateLeft.
    /// </summary>
    public static unsafe void StringMapTreeRotateRight(std.string_map_tree* tree, std.string_map_tree_val._Node* _Wherenode)
    {
        // The left child rises, and _Wherenode becomes its right child.
        std.string_map_tree_val._Node* pivot = *StringMapNodeLeft(_Wherenode);
        *StringMapNodeLeft(_Wherenode) = *StringMapNodeRight(pivot);
        // The pivot's former right subtree moves under _Wherenode. A nil subtree keeps its parent
        // link unchanged.
        if (*StringMapNodeIsNil(*StringMapNodeRight(pivot)) == 0)
        {
            *StringMapNodeParent(*StringMapNodeRight(pivot)) = _Wherenode;
        }
        *StringMapNodeParent(pivot) = *StringMapNodeParent(_Wherenode);
        if (_Wherenode != *StringMapTreeRoot(tree))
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
            *StringMapTreeRoot(tree) = pivot;
        }
        *StringMapNodeRight(pivot) = _Wherenode;
        *StringMapNodeParent(_Wherenode) = pivot;
    }
    /// <summary>
    /// Returns the first node whose key is greater than _Keyval, with StringLess called as (_Keyval, node
    /// key). Returns the header when there is none.
    /// </summary>
    public static unsafe std.string_map_tree_val._Node* StringMapUpperBoundNode(std.string_map_tree* tree, std.@string* _Keyval)
    {
        // Starts at the root with the header as the fallback result for an empty tree or no
        // greater key.
        std.string_map_tree_val._Node* node = *StringMapTreeRootNode(tree);
        std.string_map_tree_val._Node* bound = *(std.string_map_tree_val._Node**)((nint)tree + 4);
        while (*StringMapNodeIsNil(node) == 0)
        {
            // A key greater than _Keyval is recorded and the search goes left for a smaller one;
            // otherwise it goes right. For example, with keys a, c and e, searching c skips c and
            // returns e.
            if (StringLess((std.string_less*)tree, _Keyval, StringMapNodeKey(node)))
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
    public static unsafe void StringMapNodeAllocDestroy(std.string_map_node_allocator* allocator, std.string_map_tree_val._Node* _Ptr)
    {
        // Destroys the node's stored pair through DestroyStringMapNode; its memory is freed
        // separately.
        DestroyStringMapNode(_Ptr);
    }
    public static unsafe uint ResultListMaxSize(std.result_list* list)
    {
        // The limit comes from the allocator taken at list + 2.
        return ResultAllocatorMaxSize((std.result_allocator*)((nint)list + 2));
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.result_list_val* ResultListValConstruct(std.result_list_val* list, std.result_allocator* _Al)
    {
        // Sets up the node allocator at the start of the list from _Al.
        ResultListNodeAllocInit((std.result_list_node_allocator*)list, _Al);
        return list;
    }
    public static unsafe void ResultListNodeAllocDestroy(std.result_list_node_allocator* allocator, std.result_list_val._Node* _Ptr)
    {
        // Destroys the node's contents through DestroyResultListNode; its memory is freed
        // separately.
        DestroyResultListNode(_Ptr);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorConstruct(std.string_map_tree.const_iterator* iterator)
    {
        *(int*)iterator = 0;
        // A node pointer of 0 marks an iterator that points at no node.
        return iterator;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorConstruct(std.string_map_tree.const_iterator* iterator, std.string_map_tree_val._Node* _Pnode)
    {
        *(std.string_map_tree_val._Node**)iterator = _Pnode;
        // The node pointer at offset 0 is what Equals, Node and Value read.
        return iterator;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorIncrement(std.string_map_tree.const_iterator* iterator)
    {
        // StringMapStepForward updates the node pointer in place, and the same iterator is
        // returned.
        StringMapStepForward(iterator);
        return iterator;
    }
    public static unsafe std.string_map_tree.const_iterator* StringMapTreeConstIteratorDecrement(std.string_map_tree.const_iterator* iterator)
    {
        // StringMapStepBackward updates the node pointer in place.
        StringMapStepBackward(iterator);
        return iterator;
    }
}
