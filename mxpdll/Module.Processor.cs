internal partial class Module {
    // Functions
    public static unsafe std.string_tree_val._Node** TreeRightmost(std.string_tree* map) {
        // The head node's right link holds the rightmost (largest) node. StepBackward follows this
        // same link when it steps back from the head, which is how decrementing end reaches the
        // last element.
        return NodeRight(*(std.string_tree_val._Node**)((nint)map + 4));
    }

    /// <summary>
    /// The map itself stores only the head pointer at offset 4. The root is kept in the head's
    /// parent link, so this returns that link's slot.
    /// </summary>
    public static unsafe std.string_tree_val._Node** MapRoot(std.string_tree* map) {
        return NodeParent(*(std.string_tree_val._Node**)((nint)map + 4));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_pair_allocator* AllocatorConstruct(std.string_tree_pair_allocator* allocator) {
        // Constructing the pair allocator writes nothing and hands back the same pointer.
        return allocator;
    }

    public static unsafe std.string_tree_pair* IteratorValue(std.string_tree.iterator* iterator) {
        // A mutable iterator has the same layout as a const one: a single node pointer at offset
        // 0. The cast lets both share one implementation.
        return ConstIteratorValue((std.string_tree.const_iterator*)iterator);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorEquals(std.string_tree.const_iterator* iterator, std.string_tree.const_iterator* _Right) {
        // Only the held node pointers are compared, never keys. Two iterators are equal exactly
        // when they sit on the same node, so two end iterators from one map compare equal.
        return *(std.string_tree_val._Node**)iterator == *(std.string_tree_val._Node**)_Right;
    }

    public static unsafe std.string_tree_val._Node* ConstIteratorNode(std.string_tree.const_iterator* iterator) {
        return *(std.string_tree_val._Node**)iterator;
    }

    public static unsafe sbyte* NodeIsNil(std.string_tree_val._Node* _Pnode) {
        // Node layout is the left link at 0, the parent at 4, the right at 8, the key-value pair
        // from 12, the color byte at 44 and this nil flag at 45. MapInit sets it on the head, and
        // every tree walk here stops at a node whose flag is nonzero.
        return (sbyte*)((nint)_Pnode + 45);
    }

    public static unsafe std.string_tree_val._Node** NodeLeft(std.string_tree_val._Node* _Pnode) {
        return (std.string_tree_val._Node**)_Pnode;
    }

    public static unsafe std.string_tree_val._Node** NodeParent(std.string_tree_val._Node* _Pnode) {
        return (std.string_tree_val._Node**)((nint)_Pnode + 4);
    }

    public static unsafe std.string_tree_val._Node** NodeRight(std.string_tree_val._Node* _Pnode) {
        return (std.string_tree_val._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// The pair starts with its key string, which is why PairKey can cast the pair pointer
    /// directly.
    /// </summary>
    public static unsafe std.string_tree_pair* NodeValue(std.string_tree_val._Node* _Pnode) {
        return (std.string_tree_pair*)((nint)_Pnode + 12);
    }

    public static unsafe std.string_tree.iterator* MapBegin(std.string_tree* map, std.string_tree.iterator* result) {
        // Begin is the node in the slot reached through TreeLeftmost. For an empty map, MapInit
        // points that slot at the head, so begin equals end.
        IteratorConstruct(result, *TreeLeftmost(map));
        return result;
    }

    /// <summary>
    /// Reads the element count at offset 8 as unsigned; MapInit sets it to zero.
    /// </summary>
    public static unsafe uint MapSize(std.string_tree* map) {
        return (uint)*(int*)((nint)map + 8);
    }

    public static unsafe std.string_tree.const_iterator* MapLowerBound(std.string_tree* map, std.string_tree.const_iterator* result, std.@string* _Keyval) {
        // Wraps whatever LowerBoundNode gives, which is the head when no key qualifies, so callers
        // must test the result against end before reading it.
        ConstIteratorConstruct(result, LowerBoundNode(map, _Keyval));
        return result;
    }

    /// <summary>
    /// Both overloads run the same UpperBoundNode search and differ only in the iterator type they
    /// fill.
    /// </summary>
    public static unsafe std.string_tree.iterator* MapUpperBound(std.string_tree* map, std.string_tree.iterator* result, std.@string* _Keyval) {
        IteratorConstruct(result, UpperBoundNode(map, _Keyval));
        return result;
    }

    public static unsafe std.string_tree.const_iterator* MapUpperBound(std.string_tree* map, std.string_tree.const_iterator* result, std.@string* _Keyval) {
        ConstIteratorConstruct(result, UpperBoundNode(map, _Keyval));
        return result;
    }

    /// <summary>
    /// An empty map is a single head node that is flagged nil and linked to itself. Its parent slot
    /// (the root), the slot set through TreeLeftmost and its right slot (the rightmost) all point back at
    /// the head, and the size at offset 8 is zero. Lookups and iterator steps treat the head as end
    /// and stop at any node flagged nil.
    /// </summary>
    public static unsafe void MapInit(std.string_tree* map) {
        *(std.string_tree_val._Node**)((nint)map + 4) = MapNewHead(map);
        *NodeIsNil(*(std.string_tree_val._Node**)((nint)map + 4)) = 1;
        *MapRoot(map) = *(std.string_tree_val._Node**)((nint)map + 4);
        *TreeLeftmost(map) = *(std.string_tree_val._Node**)((nint)map + 4);
        *TreeRightmost(map) = *(std.string_tree_val._Node**)((nint)map + 4);
        *(int*)((nint)map + 8) = 0;
    }

    /// <summary>
    /// Gives the first node whose key is not less than _Keyval, or the head (end) when every key is
    /// smaller. With keys 2, 5 and 8, key 5 gives the node 5, key 6 gives 8, and key 9 gives end.
    /// StringLess is called as (node key, search key), so a node is skipped only when it is strictly
    /// smaller.
    /// </summary>
    public static unsafe std.string_tree_val._Node* LowerBoundNode(std.string_tree* map, std.@string* _Keyval) {
        // The search starts at the root held in the head's parent link. In an empty map that root
        // is the head itself, so its nil flag ends the loop at once and end is returned.
        std.string_tree_val._Node* node = *MapRootNode(map);
        // The head is the fallback result, meaning end. It stays the result until some node with a
        // key not less than _Keyval is met.
        std.string_tree_val._Node* candidate = *(std.string_tree_val._Node**)((nint)map + 4);
        while (*NodeIsNil(node) == 0) {
            // The map pointer is cast to the comparator, so the ordering object sits at offset 0
            // of the map. Trace with root 5, children 2 and 8, and key 6: 5 is less than 6, so go
            // right to 8; 8 is not less, so 8 becomes the candidate. The walk then goes left to a
            // nil node and returns 8.
            if (StringLess((std.string_less*)map, NodeKey(node), _Keyval)) {
                node = *NodeRight(node);
            } else {
                // After each qualifying node the walk goes left, looking for a smaller key that
                // still qualifies, so the last candidate kept is the smallest such key.
                candidate = node;
                node = *NodeLeft(node);
            }
        }
        return candidate;
    }

    public static unsafe std.@string* PairKey(std.string_tree_pair* _Val) {
        return (std.@string*)_Val;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_pair_allocator* AllocatorConstruct(std.string_tree_pair_allocator* allocator, std.string_tree_pair_allocator* other) {
        return allocator;
    }

    public static unsafe void NodeAllocDeallocate(std.string_tree_node_allocator* allocator, std.string_tree_val._Node* _Ptr, uint count) {
        // Frees the node memory only. The pair inside must already have been destroyed through
        // NodeAllocDestroy, since its destructor cannot run once the memory is gone.
        delete(_Ptr);
    }

    public static unsafe void NodeAllocDestroy(std.string_tree_node_allocator* allocator, std.string_tree_val._Node* _Ptr) {
        DestroyNode(_Ptr);
    }

    public static unsafe void NodePtrAllocDestroy(std.string_tree_nodeptr_allocator* allocator, std.string_tree_val._Node** _Ptr) {
        DestroyNodePtr(_Ptr);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree.iterator* IteratorConstruct(std.string_tree.iterator* iterator) {
        // A default iterator holds a null node pointer, which is neither a node nor end. It must
        // be given a node before it is read, compared meaningfully or stepped, because stepping
        // reads through the pointer.
        ConstIteratorConstruct((std.string_tree.const_iterator*)iterator);
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree.iterator* IteratorConstruct(std.string_tree.iterator* iterator, std.string_tree_val._Node* _Pnode) {
        ConstIteratorConstruct((std.string_tree.const_iterator*)iterator, _Pnode);
        return iterator;
    }

    public static unsafe std.string_tree.iterator* IteratorIncrement(std.string_tree.iterator* iterator) {
        // Stepping is done in place by the const form, and the same iterator is returned so calls
        // can be chained.
        ConstIteratorIncrement((std.string_tree.const_iterator*)iterator);
        return iterator;
    }

    public static unsafe std.string_tree.iterator* IteratorDecrement(std.string_tree.iterator* iterator) {
        ConstIteratorDecrement((std.string_tree.const_iterator*)iterator);
        return iterator;
    }

    public static unsafe std.string_tree_pair* ConstIteratorValue(std.string_tree.const_iterator* iterator) {
        // The pair at offset 12 of the held node is returned as is. The iterator must not be on a
        // nil node such as the head, whose pair MapInit never fills.
        return NodeValue(*(std.string_tree_val._Node**)iterator);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorNotEquals(std.string_tree.const_iterator* iterator, std.string_tree.const_iterator* _Right) {
        return !ConstIteratorEquals(iterator, _Right);
    }

    public static unsafe sbyte* NodeColor(std.string_tree_val._Node* _Pnode) {
        // Color byte at offset 44, just before the nil flag at 45.
        return (sbyte*)((nint)_Pnode + 44);
    }

    public static unsafe uint MapMaxSize(std.string_tree* map) {
        // The allocator view is taken at offset 3 of the map. AllocatorMaxSize returns 134217727
        // whatever pointer it is given.
        return AllocatorMaxSize((std.string_tree_pair_allocator*)((nint)map + 3));
    }

    public static unsafe void RotateLeft(std.string_tree* map, std.string_tree_val._Node* _Wherenode) {
        // Left rotation around X: X's right child P rises into X's place, and X becomes P's left
        // child. P's old left subtree B is reattached as X's right child, so the in-order sequence
        // of keys is unchanged.
        std.string_tree_val._Node* pivot = *NodeRight(_Wherenode);
        *NodeRight(_Wherenode) = *NodeLeft(pivot);
        // Only a real B gets its parent link pointed at X. A nil B is not written.
        if (*NodeIsNil(*NodeLeft(pivot)) == 0) {
            *NodeParent(*NodeLeft(pivot)) = _Wherenode;
        }
        *NodeParent(pivot) = *NodeParent(_Wherenode);
        // X's parent is still intact here; it is overwritten with P only on the last line. That
        // lets P be linked into X's old slot: as root through the head, or as whichever child X
        // was of its parent.
        if (_Wherenode == *MapRoot(map)) {
            *MapRoot(map) = pivot;
        } else if (_Wherenode == *NodeLeft(*NodeParent(_Wherenode))) {
            *NodeLeft(*NodeParent(_Wherenode)) = pivot;
        } else {
            *NodeRight(*NodeParent(_Wherenode)) = pivot;
        }
        *NodeLeft(pivot) = _Wherenode;
        *NodeParent(_Wherenode) = pivot;
    }

    /// <summary>
    /// Returns the largest node of the subtree by following right links until the next right child
    /// is flagged nil. The start node is returned when it has no right child.
    /// </summary>
    public static unsafe std.string_tree_val._Node* SubtreeMax(std.string_tree_val._Node* _Pnode) {
        while (*NodeIsNil(*NodeRight(_Pnode)) == 0) {
            _Pnode = *NodeRight(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Returns the smallest node of the subtree by following left links until the next left child
    /// is flagged nil.
    /// </summary>
    public static unsafe std.string_tree_val._Node* SubtreeMin(std.string_tree_val._Node* _Pnode) {
        while (*NodeIsNil(*NodeLeft(_Pnode)) == 0) {
            _Pnode = *NodeLeft(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Gives the same slot as MapRoot, the head's parent link. Both bound searches start from the
    /// node stored there.
    /// </summary>
    public static unsafe std.string_tree_val._Node** MapRootNode(std.string_tree* map) {
        return NodeParent(*(std.string_tree_val._Node**)((nint)map + 4));
    }

    public static unsafe void RotateRight(std.string_tree* map, std.string_tree_val._Node* _Wherenode) {
        // Mirror of RotateLeft: X's left child P rises into X's place, and X becomes P's right
        // child. P's old right subtree moves over to X's left.
        std.string_tree_val._Node* pivot = *NodeLeft(_Wherenode);
        *NodeLeft(_Wherenode) = *NodeRight(pivot);
        if (*NodeIsNil(*NodeRight(pivot)) == 0) {
            *NodeParent(*NodeRight(pivot)) = _Wherenode;
        }
        *NodeParent(pivot) = *NodeParent(_Wherenode);
        // The side test is mirrored too: X is checked as a right child first, and P takes
        // whichever slot X held.
        if (_Wherenode == *MapRoot(map)) {
            *MapRoot(map) = pivot;
        } else if (_Wherenode == *NodeRight(*NodeParent(_Wherenode))) {
            *NodeRight(*NodeParent(_Wherenode)) = pivot;
        } else {
            *NodeLeft(*NodeParent(_Wherenode)) = pivot;
        }
        *NodeRight(pivot) = _Wherenode;
        *NodeParent(_Wherenode) = pivot;
    }

    /// <summary>
    /// Gives the first node whose key is strictly greater than _Keyval, or the head when none is.
    /// With keys 2, 5 and 8, key 5 gives 8 and key 8 gives end. The argument order of StringLess is
    /// reversed from LowerBoundNode, and this is what turns "not less" into "greater".
    /// </summary>
    public static unsafe std.string_tree_val._Node* UpperBoundNode(std.string_tree* map, std.@string* _Keyval) {
        // Same walk as LowerBoundNode: it starts at the root, and the head stands as the end
        // result until a candidate is found.
        std.string_tree_val._Node* node = *MapRootNode(map);
        std.string_tree_val._Node* candidate = *(std.string_tree_val._Node**)((nint)map + 4);
        while (*NodeIsNil(node) == 0) {
            // Trace with 5 at the root, children 2 and 8, and key 5. Since 5 is not less than 5,
            // the walk goes right to 8. Then 5 is less than 8, so 8 becomes the candidate and the
            // walk goes left to nil, giving 8. A node with an equal key always sends the walk
            // right.
            if (StringLess((std.string_less*)map, _Keyval, NodeKey(node))) {
                candidate = node;
                node = *NodeLeft(node);
            } else {
                node = *NodeRight(node);
            }
        }
        return candidate;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree.const_iterator* ConstIteratorConstruct(std.string_tree.const_iterator* iterator) {
        *(std.string_tree_val._Node**)iterator = null;
        // A default const iterator holds a null node pointer.
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree.const_iterator* ConstIteratorConstruct(std.string_tree.const_iterator* iterator, std.string_tree_val._Node* _Pnode) {
        *(std.string_tree_val._Node**)iterator = _Pnode;
        return iterator;
    }

    public static unsafe std.string_tree.const_iterator* ConstIteratorIncrement(std.string_tree.const_iterator* iterator) {
        // StepForward moves the iterator in place, and the same pointer is returned.
        StepForward(iterator);
        return iterator;
    }

    public static unsafe std.string_tree.const_iterator* ConstIteratorDecrement(std.string_tree.const_iterator* iterator) {
        StepBackward(iterator);
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_val* TreeValConstruct(std.string_tree_val* tree, std.string_less* _Parg, std.string_tree_pair_allocator* _Al) {
        // Constructs the base part at offset 0 with a copy of the comparator, then the node
        // allocator view at offset 1 from _Al. Both constructors hand back their pointer without
        // writing anything.
        TreeNodConstruct((std.string_tree_nod*)tree, *_Parg);
        NodeAllocInit((std.string_tree_node_allocator*)((nint)tree + 1), _Al);
        return tree;
    }

    /// <summary>
    /// 134217727 is 4294967295 / 32, the largest number of 32-byte pairs a 32-bit size can hold.
    /// </summary>
    public static unsafe uint AllocatorMaxSize(std.string_tree_pair_allocator* allocator) {
        return 134217727u;
    }

    public static unsafe std.string_tree_val._Node* NodeAllocAllocate(std.string_tree_node_allocator* allocator, uint _Count) {
        // Each node takes 48 bytes, as AllocateNodes computes.
        return AllocateNodes(_Count, null);
    }

    public static unsafe void NodePtrAllocConstruct(std.string_tree_nodeptr_allocator* allocator, std.string_tree_val._Node** _Ptr, std.string_tree_val._Node** _Val) {
        ConstructNodePtr(_Ptr, _Val);
    }

    public static unsafe void StepBackward(std.string_tree.const_iterator* iterator) {
        // Stepping back from a nil node goes to the node in its right link. For the head that is
        // the rightmost node, so decrementing end gives the last element. A left subtree, if
        // present, gives its largest node instead.
        if (*NodeIsNil(*(std.string_tree_val._Node**)iterator) != 0) {
            *(std.string_tree_val._Node**)iterator = *NodeRight(*(std.string_tree_val._Node**)iterator);
        } else if (*NodeIsNil(*NodeLeft(*(std.string_tree_val._Node**)iterator)) == 0) {
            *(std.string_tree_val._Node**)iterator = SubtreeMax(*NodeLeft(*(std.string_tree_val._Node**)iterator));
        } else {
            // With no left subtree, the walk climbs while the current node is its parent's left
            // child. The first parent reached from a right child is the in-order predecessor.
            std.string_tree_val._Node* parent;
            while (true) {
                parent = *NodeParent(*(std.string_tree_val._Node**)iterator);
                // The climb also stops at a nil parent. That happens when the walk started at the
                // smallest node and has climbed past the top of the tree.
                if (*NodeIsNil(parent) != 0 || *(std.string_tree_val._Node**)iterator != *NodeLeft(parent)) {
                    break;
                }

                *(std.string_tree_val._Node**)iterator = parent;
            }
            // When the climb ended at a nil parent there is no predecessor. The iterator then
            // stays on the last real node it climbed to rather than moving onto the nil node.
            if (*NodeIsNil(parent) == 0) {
                *(std.string_tree_val._Node**)iterator = parent;
            }
        }
    }

    public static unsafe void StepForward(std.string_tree.const_iterator* iterator) {
        // Stepping forward from a nil node does nothing, so incrementing end leaves it at end.
        // Otherwise a right subtree gives its smallest node. Trace with 5 at the root and children
        // 2 and 8: from 2 the climb stops at once, since 2 is 5's left child, giving 5. From 5,
        // the right subtree gives 8.
        if (*NodeIsNil(*(std.string_tree_val._Node**)iterator) != 0) {
        } else if (*NodeIsNil(*NodeRight(*(std.string_tree_val._Node**)iterator)) == 0) {
            *(std.string_tree_val._Node**)iterator = SubtreeMin(*NodeRight(*(std.string_tree_val._Node**)iterator));
        } else {
            // From 8 the climb moves to 5, because 8 is 5's right child, and then stops at 5's nil
            // parent. Unlike StepBackward, the iterator is then set to that nil node, which is how
            // the last element steps off the end.
            std.string_tree_val._Node* parent;
            while (true) {
                parent = *NodeParent(*(std.string_tree_val._Node**)iterator);
                if (*NodeIsNil(parent) != 0 || *(std.string_tree_val._Node**)iterator != *NodeRight(parent)) {
                    break;
                }

                *(std.string_tree_val._Node**)iterator = parent;
            }
            *(std.string_tree_val._Node**)iterator = parent;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_nod* TreeNodConstruct(std.string_tree_nod* tree, std.string_less _Parg) {
        return tree;
    }

    public static unsafe void DestroyNode(std.string_tree_val._Node* _Ptr) {
        // Passes flags 0, so DeleteNode runs the pair destructor but keeps the memory.
        // NodeAllocDeallocate frees that memory as a separate step.
        DeleteNode(_Ptr, 0u);
    }

    public static unsafe void DestroyNodePtr(std.string_tree_val._Node** _Ptr) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_nodeptr_allocator* NodePtrAllocInit(std.string_tree_nodeptr_allocator* allocator, std.string_tree_pair_allocator* other) {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.string_tree_node_allocator* NodeAllocInit(std.string_tree_node_allocator* allocator, std.string_tree_pair_allocator* other) {
        return allocator;
    }

    public static unsafe std.string_tree_val._Node* AllocateNodes(uint _Count, std.string_tree_val._Node* hint) {
        // Each node is 48 bytes: three links (12 bytes), the 32-byte pair ending at 44, then the
        // color and nil bytes at 44 and 45.
        return (std.string_tree_val._Node*)@new(_Count * 48u);
    }

    public static unsafe void ConstructNodePtr(std.string_tree_val._Node** _Ptr, std.string_tree_val._Node** _Val) {
        // The slot comes from the two-argument @new given _Ptr. The node pointer in *_Val is
        // copied in only when that slot is not null.
        std.string_tree_val._Node** slot = (std.string_tree_val._Node**)@new(4u, _Ptr);
        if (slot != null) {
            *slot = *_Val;
        }
    }

    /// <summary>
    /// The delete helpers here share one pattern: destruct the object, free its memory only when
    /// bit 0 of flags is set, and return the original pointer either way. The Destroy wrappers pass
    /// 0 so that the memory can be freed separately.
    /// </summary>
    public static unsafe void* DeleteNode(std.string_tree_val._Node* node, uint flags) {
        NodeDestruct(node);
        if ((flags & 1u) != 0u) {
            delete(node);
        }
        return node;
    }

    public static unsafe void NodeDestruct(std.string_tree_val._Node* node) {
        // Only the pair at offset 12 is destructed; the three links are plain pointers and need no
        // cleanup.
        PairDestruct((std.string_tree_pair*)((nint)node + 12));
    }

    public static unsafe std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* tag, std.string_tree.iterator* iterator) {
        // Tag dispatch: the tag comes back unchanged, and the iterator argument only selects the
        // overload. Both overloads mark the tree iterators as bidirectional.
        return tag;
    }

    public static unsafe std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* tag, std.string_tree.const_iterator* iterator) {
        return tag;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe chunk* ChunkConstruct(chunk* piece) {
        // The default form constructs only the string at offset 4; the int at offset 0 is not
        // written.
        StringConstruct((std.@string*)((nint)piece + 4));
        return piece;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ParserHasChunks(cMXPParser* parser) {
        // The parser keeps its chunk list at offset 44. The parser has chunks whenever that list's
        // size field is nonzero.
        return !ChunkListEmpty((std.chunk_list*)((nint)parser + 44));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe chunk* ChunkConstruct(chunk* piece, chunk* source) {
        *(int*)piece = *(int*)source;
        // The copy takes the int at offset 0 directly, then copy-constructs the string at offset 4
        // from the source's string.
        StringConstruct((std.@string*)((nint)piece + 4), (std.@string*)((nint)source + 4));
        return piece;
    }

    public static unsafe void ChunkListDestruct(std.chunk_list* list) {
        ChunkListTidy(list);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ChunkListEmpty(std.chunk_list* list) {
        // List layout mirrors the map's: the head node pointer is at offset 4 and the element
        // count at offset 8.
        return *(int*)((nint)list + 8) == 0;
    }

    public static unsafe void ChunkListClear(std.chunk_list* list) {
        // Saves the first real node, then points the head at itself both ways and zeroes the
        // count. The list therefore already reads as empty before any node is freed.
        std.chunk_list_val._Node* node = *ListNodeNext(*(std.chunk_list_val._Node**)((nint)list + 4));
        *ListNodeNext(*(std.chunk_list_val._Node**)((nint)list + 4)) = *(std.chunk_list_val._Node**)((nint)list + 4);
        *ListNodePrev(*(std.chunk_list_val._Node**)((nint)list + 4)) = *(std.chunk_list_val._Node**)((nint)list + 4);
        *(int*)((nint)list + 8) = 0;
        // The saved chain is circular through the head, so arriving back at the head ends the
        // walk. Each node's next link is read before that node is destroyed and freed, because it
        // cannot be read afterwards.
        while (node != *(std.chunk_list_val._Node**)((nint)list + 4)) {
            std.chunk_list_val._Node* next = *ListNodeNext(node);
            // Destroy runs the chunk destructor without freeing; Deallocate then frees the 40-byte
            // node.
            ListNodeAllocDestroy((std.chunk_list_node_allocator*)list, node);
            ListNodeAllocDeallocate((std.chunk_list_node_allocator*)list, node, 1u);
            node = next;
        }
    }

    public static unsafe std.chunk_list_val._Node** ListNodeNext(std.chunk_list_val._Node* _Pnode) {
        // List node layout is the next link at 0, the previous link at 4 and the chunk value from
        // 8.
        return (std.chunk_list_val._Node**)_Pnode;
    }

    public static unsafe std.chunk_list_val._Node** ListNodePrev(std.chunk_list_val._Node* _Pnode) {
        return (std.chunk_list_val._Node**)((nint)_Pnode + 4);
    }

    public static unsafe std.chunk_list.iterator* ChunkListBegin(std.chunk_list* list, std.chunk_list.iterator* result) {
        // Begin is the node after the head. In an empty list, the head's next link points back at
        // the head, so begin equals end.
        ChunkListIteratorConstruct(result, *ListNodeNext(*(std.chunk_list_val._Node**)((nint)list + 4)));
        return result;
    }

    public static unsafe std.chunk_list.iterator* ChunkListEnd(std.chunk_list* list, std.chunk_list.iterator* result) {
        ChunkListIteratorConstruct(result, *(std.chunk_list_val._Node**)((nint)list + 4));
        return result;
    }

    public static unsafe void ChunkListTidy(std.chunk_list* list) {
        // Clears every element node, runs the destroy calls on the head's two link slots, frees
        // the head and zeroes the head pointer. After this the list has no head and must not be
        // used again unless a new head is installed.
        ChunkListClear(list);
        ListNodePtrAllocDestroy((std.chunk_list_nodeptr_allocator*)((nint)list + 1), ListNodeNext(*(std.chunk_list_val._Node**)((nint)list + 4)));
        ListNodePtrAllocDestroy((std.chunk_list_nodeptr_allocator*)((nint)list + 1), ListNodePrev(*(std.chunk_list_val._Node**)((nint)list + 4)));
        ListNodeAllocDeallocate((std.chunk_list_node_allocator*)list, *(std.chunk_list_val._Node**)((nint)list + 4), 1u);
        *(int*)((nint)list + 4) = 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_allocator* ChunkAllocInit(std.chunk_allocator* allocator) {
        return allocator;
    }

    public static unsafe void ListNodeAllocDeallocate(std.chunk_list_node_allocator* allocator, std.chunk_list_val._Node* _Ptr, uint count) {
        // Frees memory only, the same split between destroy and deallocate as the tree's node
        // allocator.
        delete(_Ptr);
    }

    public static unsafe void ListNodeAllocDestroy(std.chunk_list_node_allocator* allocator, std.chunk_list_val._Node* _Ptr) {
        DestroyListNode(_Ptr);
    }

    public static unsafe chunk* ChunkListIteratorValue(std.chunk_list.iterator* iterator) {
        return ChunkListConstIteratorValue((std.chunk_list.const_iterator*)iterator);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_allocator* ChunkAllocInit(std.chunk_allocator* allocator, std.chunk_allocator* other) {
        return allocator;
    }

    public static unsafe std.chunk_list_val._Node* ListNodeAllocAllocate(std.chunk_list_node_allocator* allocator, uint _Count) {
        return AllocateListNodes(_Count, null);
    }

    public static unsafe void ListNodePtrAllocConstruct(std.chunk_list_nodeptr_allocator* allocator, std.chunk_list_val._Node** _Ptr, std.chunk_list_val._Node** _Val) {
        ConstructListNodePtr(_Ptr, _Val);
    }

    public static unsafe void ListNodePtrAllocDestroy(std.chunk_list_nodeptr_allocator* allocator, std.chunk_list_val._Node** _Ptr) {
        DestroyListNodePtr(_Ptr);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list.iterator* ChunkListIteratorConstruct(std.chunk_list.iterator* iterator, std.chunk_list_val._Node* _Pnode) {
        ChunkListConstIteratorConstruct((std.chunk_list.const_iterator*)iterator, _Pnode);
        return iterator;
    }

    public static unsafe chunk* ChunkListConstIteratorValue(std.chunk_list.const_iterator* iterator) {
        // The chunk sits at offset 8 of the held node, so the iterator must be on a real element,
        // not the head.
        return ListNodeValue(*(std.chunk_list_val._Node**)iterator);
    }

    public static unsafe std.chunk_list_val._Node* ChunkListConstIteratorNode(std.chunk_list.const_iterator* iterator) {
        return *(std.chunk_list_val._Node**)iterator;
    }

    public static unsafe chunk* ListNodeValue(std.chunk_list_val._Node* _Pnode) {
        return (chunk*)((nint)_Pnode + 8);
    }

    public static unsafe uint ChunkListMaxSize(std.chunk_list* list) {
        // Returns 134217727 from ChunkAllocMaxSize. This is the same bound as for map pairs,
        // because a chunk is also 32 bytes: a 40-byte node minus its two links.
        return ChunkAllocMaxSize((std.chunk_allocator*)((nint)list + 2));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list_val* ListValConstruct(std.chunk_list_val* list, std.chunk_allocator* _Al) {
        ListNodeAllocInit((std.chunk_list_node_allocator*)list, _Al);
        return list;
    }

    public static unsafe std.chunk_list.iterator* ChunkListIteratorIncrement(std.chunk_list.iterator* iterator) {
        ChunkListConstIteratorIncrement((std.chunk_list.const_iterator*)iterator);
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list.const_iterator* ChunkListConstIteratorConstruct(std.chunk_list.const_iterator* iterator, std.chunk_list_val._Node* _Pnode) {
        *(std.chunk_list_val._Node**)iterator = _Pnode;
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list_val._Node* ListNodeConstruct(std.chunk_list_val._Node* node, std.chunk_list_val._Node* _Nextarg, std.chunk_list_val._Node* _Prevarg, chunk* _Myvalarg) {
        *(std.chunk_list_val._Node**)node = _Nextarg;
        *(std.chunk_list_val._Node**)((nint)node + 4) = _Prevarg;
        // The two links are written first, then the chunk is copy-constructed from _Myvalarg at
        // offset 8. The node writes only its own fields and does not update its neighbors.
        ChunkConstruct((chunk*)((nint)node + 8), _Myvalarg);
        return node;
    }

    public static unsafe uint ChunkAllocMaxSize(std.chunk_allocator* allocator) {
        // Same value as AllocatorMaxSize: 4294967295 / 32 rounded down, for 32-byte chunks.
        return 134217727u;
    }

    public static unsafe std.chunk_list.const_iterator* ChunkListConstIteratorIncrement(std.chunk_list.const_iterator* iterator) {
        *(std.chunk_list_val._Node**)iterator = *ListNodeNext(*(std.chunk_list_val._Node**)iterator);
        // Follows the next link. From the last element this reaches the head, the node that
        // ChunkListEnd returns.
        return iterator;
    }

    public static unsafe void DestroyListNode(std.chunk_list_val._Node* _Ptr) {
        // Flags 0: the chunk is destructed, but the node memory stays for ListNodeAllocDeallocate
        // to free.
        DeleteListNode(_Ptr, 0u);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list_nodeptr_allocator* ListNodePtrAllocInit(std.chunk_list_nodeptr_allocator* allocator, std.chunk_allocator* other) {
        return allocator;
    }

    public static unsafe std.chunk_list_val._Node* AllocateListNodes(uint _Count, std.chunk_list_val._Node* hint) {
        // Each list node is 40 bytes: the next and previous links plus the 32-byte chunk.
        return (std.chunk_list_val._Node*)@new(_Count * 40u);
    }

    public static unsafe void ConstructListNodePtr(std.chunk_list_val._Node** _Ptr, std.chunk_list_val._Node** _Val) {
        // As with tree link slots, the node pointer in *_Val is copied only when the slot returned
        // by @new is not null.
        std.chunk_list_val._Node** slot = (std.chunk_list_val._Node**)@new(4u, _Ptr);
        if (slot != null) {
            *slot = *_Val;
        }
    }

    public static unsafe void DestroyListNodePtr(std.chunk_list_val._Node** _Ptr) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.chunk_list_node_allocator* ListNodeAllocInit(std.chunk_list_node_allocator* allocator, std.chunk_allocator* other) {

        return allocator;
    }

    public static unsafe void* DeleteListNode(std.chunk_list_val._Node* node, uint flags) {
        ListNodeDestruct(node);
        if ((flags & 1u) != 0u) {
            delete(node);
        }
        return node;
    }

    public static unsafe void ListNodeDestruct(std.chunk_list_val._Node* node) {
        // Only the chunk at offset 8 is destructed; the two links need no cleanup.
        ChunkDestruct((chunk*)((nint)node + 8));
    }

    /// <summary>
    /// A count of uint.MaxValue reaches StringThrowLengthError on the string base before anything else. The buffer is
    /// filled with _Count copies of _Ch and the length is set only when StringGrow returns true.
    /// </summary>
    public static unsafe std.@string* StringAssign(std.@string* text, uint _Count, sbyte _Ch) {
        if (_Count == uint.MaxValue) {
            StringThrowLengthError((std._String_base*)text);
        }
        // StringPtr is read only after StringGrow has run, so the fill goes into the buffer as it
        // stands after any growth.
        if (StringGrow(text, _Count, false)) {
            CharTraitsAssign(StringPtr(text), _Count, _Ch);
            StringSetLength(text, _Count);
        }

        return text;
    }

    public static unsafe void ProcessorDestruct(cMXPProcessor* processor) {
        // Members are torn down in this order: parser (offset 8), state (4), element manager (16),
        // entity manager (12), and result handler (0). Each is deleted with flags 1, so its memory
        // is freed as well.
        cMXPParser* parser = *(cMXPParser**)((nint)processor + 8);
        if (parser != null) {
            DeleteParser(parser, 1u);
        }

        *(int*)((nint)processor + 8) = 0;
        // Each slot is zeroed right after its delete. A second call therefore finds only nulls and
        // deletes nothing.
        cMXPState* state = *(cMXPState**)((nint)processor + 4);
        if (state != null) {
            DeleteState(state, 1u);
        }

        *(int*)((nint)processor + 4) = 0;
        cElementManager* elements = *(cElementManager**)((nint)processor + 16);
        if (elements != null) {
            DeleteElementManager(elements, 1u);
        }

        *(int*)((nint)processor + 16) = 0;
        cEntityManager* entities = *(cEntityManager**)((nint)processor + 12);
        if (entities != null) {
            DeleteEntityManager(entities, 1u);
        }

        *(int*)((nint)processor + 12) = 0;
        // The result handler at offset 0 is the last member to go.
        cResultHandler* results = *(cResultHandler**)processor;
        if (results != null) {
            DeleteResultHandler(results, 1u);
        }

        *(int*)processor = 0;
    }

    public static unsafe void* DeleteState(cMXPState* state, uint flags) {
        StateDestruct(state);
        if ((flags & 1u) != 0u) {
            delete(state);
        }

        return state;
    }

    public static unsafe void* DeleteElementManager(cElementManager* elements, uint flags) {
        ElementManagerDestruct(elements);
        if ((flags & 1u) != 0u) {
            delete(elements);
        }

        return elements;
    }

    public static unsafe void* DeleteResultHandler(cResultHandler* results, uint flags) {
        ResultHandlerDestruct(results);
        if ((flags & 1u) != 0u) {
            delete(results);
        }

        return results;
    }

    ////////// cMXPProcessor
    public static unsafe mxpResult* ProcessorNextResult(cMXPProcessor* processor) {
        // Result queries go straight to the handler at offset 0 of the processor.
        return ResultHandlerNextResult(*(cResultHandler**)processor);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ProcessorHasResults(cMXPProcessor* processor) {
        return ResultHandlerHaveResults(*(cResultHandler**)processor);
    }

    public static unsafe void ProcessorReset(cMXPProcessor* processor) {
        // Reset reaches only the state, clearing its mode, its saved mode and the byte at 272. The
        // parser and the result handler are not touched.
        StateReset(*(cMXPState**)((nint)processor + 4));
    }

    public static unsafe void ProcessorSetColor(cMXPProcessor* processor, RGB color) {
        StateSetColor(*(cMXPState**)((nint)processor + 4), color);
    }

    public static unsafe void ProcessorSetScreenProps(cMXPProcessor* processor, int screenWidth, int screenHeight, int windowWidth, int windowHeight, int fontWidth, int fontHeight) {
        // The six sizes are handed to the state unchanged and in the same order.
        StateSetScreenProps(*(cMXPState**)((nint)processor + 4), screenWidth, screenHeight, windowWidth, windowHeight, fontWidth, fontHeight);
    }

    public static unsafe void ProcessorSupportsLink(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        // Each Supports call forwards to the state held at offset 4, which keeps every flag in its
        // own byte.
        StateSupportsLink(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsGauge(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsGauge(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsSound(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsSound(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsStatus(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsStatus(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsFrame(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsFrame(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsImage(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsImage(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSupportsRelocate(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSupportsRelocate(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void StringMapDestruct(std.string_map* container) {
        // The tree sits at offset 0 of the map, so the same pointer is destructed as a tree.
        StringMapTreeDestruct((std.string_map_tree*)container);
    }

    public static unsafe void* DeleteResultList(std.result_list* container, uint flags) {
        // Same pattern as DeleteNode: destruct, free only when bit 0 of flags is set, and return
        // the pointer.
        ResultListDestruct(container);
        if ((flags & 1u) != 0u) {
            delete(container);
        }

        return container;
    }

    ////////// cMXPState
    public static unsafe void StateSupportsLink(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 672) = supports;
    }

    /// <summary>
    /// Support flags occupy consecutive bytes from 672 to 678: link, gauge, status, sound, frame,
    /// image and relocate.
    /// </summary>
    public static unsafe void StateSupportsGauge(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 673) = supports;
    }

    public static unsafe void StateSupportsStatus(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 674) = supports;
    }

    public static unsafe void StateSupportsSound(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 675) = supports;
    }

    public static unsafe void StateSupportsFrame(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 676) = supports;
    }

    public static unsafe void StateSupportsImage(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 677) = supports;
    }

    public static unsafe void StateSupportsRelocate(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 678) = supports;
    }

    /// <summary>
    /// Reset zeroes the mode at 36, the saved mode at 40 and the byte at 272. It leaves alone the
    /// byte at 44 that StateRestoreTempMode checks, and the byte at 45.
    /// </summary>
    public static unsafe void StateReset(cMXPState* state) {
        *(int*)((nint)state + 36) = 0;
        *(int*)((nint)state + 40) = 0;
        *(sbyte*)((nint)state + 272) = 0;
    }

    public static unsafe int StateGetMode(cMXPState* state) {
        return *(int*)((nint)state + 36);
    }

    /// <summary>
    /// Setting a mode clears the bytes at 44 and 45, so a later StateRestoreTempMode restores
    /// nothing. The saved mode at 40 is zeroed only when the byte at 272 was set, and that byte is
    /// then cleared too. Example: with 272 set and 40 holding 3, setting mode 1 leaves 36 = 1 and
    /// 40 = 0.
    /// </summary>
    public static unsafe void StateSetMode(cMXPState* state, int mode) {
        *(int*)((nint)state + 36) = mode;
        *(sbyte*)((nint)state + 44) = 0;
        *(sbyte*)((nint)state + 45) = 0;
        if (*(byte*)((nint)state + 272) != 0) {
            *(sbyte*)((nint)state + 272) = 0;
            *(int*)((nint)state + 40) = 0;
        }
    }

    public static unsafe void StateRestoreTempMode(cMXPState* state) {
        // Restores only when the byte at 44 is set: it copies the saved mode at 40 into 36 and
        // clears 44, so a second call does nothing. Example: with 44 set, 40 = 2 and 36 = 5, the
        // result is 36 = 2.
        if (*(byte*)((nint)state + 44) != 0) {
            *(sbyte*)((nint)state + 44) = 0;
            *(int*)((nint)state + 36) = *(int*)((nint)state + 40);
        }
    }

    /// <summary>
    /// Every State sender follows the same order: StateFlushText first, then the built result is passed to ResultHandlerAddToList
    /// on the state's result handler, then a temporary mode is restored. Restoring last means the
    /// result is produced under the mode that was active when it was requested.
    /// </summary>
    public static unsafe void StateSetVariable(cMXPState* state, std.@string* name, std.@string* value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool erase) {
        StateFlushText(state);
        // The state's first field is its result handler. The same handler both creates the
        // variable result and queues it.
        ResultHandlerAddToList(*(cResultHandler**)state, CreateVariableResult(*(cResultHandler**)state, name, value, erase));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// Unlike the other senders, this one builds no result. It only sets the byte at 150, between
    /// the same StateFlushText call and mode restore.
    /// </summary>
    public static unsafe void StateSetPendingFlag(cMXPState* state) {
        StateFlushText(state);
        *(sbyte*)((nint)state + 150) = 1;
        StateRestoreTempMode(state);
    }

    public static unsafe void StateExpire(cMXPState* state, std.@string* name) {
        StateFlushText(state);
        // Builds an expire result for name on the state's handler and queues it on that same
        // handler.
        ResultHandlerAddToList(*(cResultHandler**)state, CreateExpireResult(*(cResultHandler**)state, name));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateHorizontalLine(cMXPState* state) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateHorizontalLineResult(*(cResultHandler**)state));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// Sound and music share CreateSoundResult. Sound passes true with its priority and false for the continue
    /// flag. StatePlayMusic passes false, a priority of 0 and the caller's continuemusic.
    /// </summary>
    public static unsafe void StatePlaySound(cMXPState* state, std.@string* fname, int vol, int count, int priority, std.@string* type, std.@string* url) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateSoundResult(*(cResultHandler**)state, true, fname, vol, count, priority, false, type, url));
        StateRestoreTempMode(state);
    }

    public static unsafe void StatePlayMusic(cMXPState* state, std.@string* fname, int vol, int count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool continuemusic, std.@string* type, std.@string* url) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateSoundResult(*(cResultHandler**)state, false, fname, vol, count, 0, continuemusic, type, url));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateGauge(cMXPState* state, std.@string* entity, std.@string* maxentity, std.@string* caption, RGB color) {
        StateFlushText(state);
        // The gauge carries a color. StateStatus below builds a result from the same three strings
        // without one.
        ResultHandlerAddToList(*(cResultHandler**)state, CreateGaugeResult(*(cResultHandler**)state, entity, maxentity, caption, color));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateStatus(cMXPState* state, std.@string* entity, std.@string* maxentity, std.@string* caption) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateStatBarResult(*(cResultHandler**)state, entity, maxentity, caption));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateRelocate(cMXPState* state, std.@string* hostname, int port) {
        StateFlushText(state);
        // The host name and port go into the result as given; no check is made on them here.
        ResultHandlerAddToList(*(cResultHandler**)state, CreateRelocateResult(*(cResultHandler**)state, hostname, port));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// The user name and password requests differ only in the flag given to CreateSendCredResult.
    /// </summary>
    public static unsafe void StateRequestUsername(cMXPState* state) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateSendCredResult(*(cResultHandler**)state, true));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateRequestPassword(cMXPState* state) {
        StateFlushText(state);
        ResultHandlerAddToList(*(cResultHandler**)state, CreateSendCredResult(*(cResultHandler**)state, false));
        StateRestoreTempMode(state);
    }

    ////////// closingTag
    public static unsafe void* DeleteClosingTag(closingTag* tag, uint flags) {
        // A closingTag begins with a string at offset 0, and destructing it destroys only that
        // string.
        ClosingTagDestruct(tag);
        if ((flags & 1u) != 0u) {
            delete(tag);
        }

        return tag;
    }

    public static unsafe void ClosingTagDestruct(closingTag* tag) {
        StringDestruct((std.@string*)tag);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe closingTag* ClosingTagConstruct(closingTag* tag) {
        // Construction likewise builds only the string at offset 0.
        StringConstruct((std.@string*)tag);
        return tag;
    }
}
