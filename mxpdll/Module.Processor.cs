internal partial class Module {
    // Functions
    public static unsafe std.et._Node** TreeRightmost(std.ep* map) {
        // The head's right link caches the rightmost (largest) node. For an empty map this is the
        // head itself.
        std.et._Node** result = NodeRight(*(std.et._Node**)((nint)map + 4));
        return result;
    }

    public static unsafe std.et._Node** MapRoot(std.ep* map) {
        std.et._Node** result = NodeParent(*(std.et._Node**)((nint)map + 4));
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.eo* AllocatorConstruct(std.eo* allocator) {
        return allocator;
    }

    public static unsafe std.eq* IteratorValue(std.ep.iterator* iterator) {
        std.eq* result = ConstIteratorValue((std.ep.const_iterator*)iterator);
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorEquals(std.ep.const_iterator* iterator, std.ep.const_iterator* _Right) {
        // Iterators are equal only when they point at the same node, so iterators from different
        // maps never compare equal.
        byte equal = (byte)(*(std.et._Node**)iterator == *(std.et._Node**)_Right ? 1 : 0);
        return equal != 0;
    }

    public static unsafe std.et._Node* ConstIteratorNode(std.ep.const_iterator* iterator) {
        std.et._Node* node = *(std.et._Node**)iterator;
        return node;
    }

    public static unsafe sbyte* NodeIsNil(std.et._Node* _Pnode) {
        nint address = (nint)_Pnode + 45;
        return (sbyte*)address;
    }

    public static unsafe std.et._Node** NodeLeft(std.et._Node* _Pnode) {
        std.et._Node* address = _Pnode;
        return (std.et._Node**)address;
    }

    public static unsafe std.et._Node** NodeParent(std.et._Node* _Pnode) {
        nint address = (nint)_Pnode + 4;
        return (std.et._Node**)address;
    }

    public static unsafe std.et._Node** NodeRight(std.et._Node* _Pnode) {
        nint address = (nint)_Pnode + 8;
        return (std.et._Node**)address;
    }

    public static unsafe std.eq* NodeValue(std.et._Node* _Pnode) {
        nint address = (nint)_Pnode + 12;
        return (std.eq*)address;
    }

    public static unsafe std.ep.iterator* MapBegin(std.ep* map, std.ep.iterator* result) {
        IteratorConstruct(result, *cjs(map));
        std.ep.iterator* begin = result;
        return begin;
    }

    /// <summary>
    /// The element count is kept at offset 8 and not recomputed. MapInit sets it to zero.
    /// </summary>
    public static unsafe uint MapSize(std.ep* map) {
        int size = *(int*)((nint)map + 8);
        return (uint)size;
    }

    public static unsafe std.ep.const_iterator* MapLowerBound(std.ep* map, std.ep.const_iterator* result, std.d* _Keyval) {
        ConstIteratorConstruct(result, LowerBoundNode(map, _Keyval));
        std.ep.const_iterator* bound = result;
        return bound;
    }

    public static unsafe std.ep.iterator* MapUpperBound(std.ep* map, std.ep.iterator* result, std.d* _Keyval) {
        IteratorConstruct(result, UpperBoundNode(map, _Keyval));
        std.ep.iterator* bound = result;
        return bound;
    }

    public static unsafe std.ep.const_iterator* MapUpperBound(std.ep* map, std.ep.const_iterator* result, std.d* _Keyval) {
        ConstIteratorConstruct(result, UpperBoundNode(map, _Keyval));
        std.ep.const_iterator* bound = result;
        return bound;
    }

    /// <summary>
    /// An empty map is a single head node that is flagged nil and linked to itself. Its parent slot
    /// (the root), the slot set through cjs and its right slot (the rightmost) all point back at
    /// the head, and the size at offset 8 is zero. Lookups and iterator steps treat the head as end
    /// and stop at any node flagged nil.
    /// </summary>
    public static unsafe void MapInit(std.ep* map) {
        *(std.et._Node**)((nint)map + 4) = clf(map);
        *NodeIsNil(*(std.et._Node**)((nint)map + 4)) = 1;
        *MapRoot(map) = *(std.et._Node**)((nint)map + 4);
        *cjs(map) = *(std.et._Node**)((nint)map + 4);
        *TreeRightmost(map) = *(std.et._Node**)((nint)map + 4);
        *(int*)((nint)map + 8) = 0;
    }

    /// <summary>
    /// Gives the first node whose key is not less than _Keyval, or the head (end) when every key is
    /// smaller. With keys 2, 5 and 8, key 5 gives the node 5, key 6 gives 8, and key 9 gives end.
    /// btm is called as (node key, search key), so a node is skipped only when it is strictly
    /// smaller.
    /// </summary>
    public static unsafe std.et._Node* LowerBoundNode(std.ep* map, std.d* _Keyval) {
        std.et._Node* node = *MapRootNode(map);
        std.et._Node* candidate = *(std.et._Node**)((nint)map + 4);
        while (*NodeIsNil(node) == 0) {
            if (btm((std.br*)map, cjl(node), _Keyval)) {
                node = *NodeRight(node);
            } else {
                candidate = node;
                node = *NodeLeft(node);
            }
        }
        std.et._Node* result = candidate;
        return result;
    }

    /// <summary>
    /// The key sits at the start of the pair, so the pair address is also the key address.
    /// </summary>
    public static unsafe std.d* PairKey(std.eq* _Val) {
        std.eq* pair = _Val;
        return (std.d*)pair;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.eo* AllocatorConstruct(std.eo* allocator, std.eo* other) {
        return allocator;
    }

    public static unsafe void NodeAllocDeallocate(std.ew* allocator, std.et._Node* _Ptr, uint count) {
        delete((void*)_Ptr);
    }

    public static unsafe void NodeAllocDestroy(std.ew* allocator, std.et._Node* _Ptr) {
        DestroyNode(_Ptr);
    }

    public static unsafe void NodePtrAllocDestroy(std.ex* allocator, std.et._Node** _Ptr) {
        DestroyNodePtr(_Ptr);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ep.iterator* IteratorConstruct(std.ep.iterator* iterator) {
        ConstIteratorConstruct((std.ep.const_iterator*)iterator);
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ep.iterator* IteratorConstruct(std.ep.iterator* iterator, std.et._Node* _Pnode) {
        ConstIteratorConstruct((std.ep.const_iterator*)iterator, _Pnode);
        return iterator;
    }

    public static unsafe std.ep.iterator* IteratorIncrement(std.ep.iterator* iterator) {
        ConstIteratorIncrement((std.ep.const_iterator*)iterator);
        std.ep.iterator* result = iterator;
        return result;
    }

    public static unsafe std.ep.iterator* IteratorDecrement(std.ep.iterator* iterator) {
        ConstIteratorDecrement((std.ep.const_iterator*)iterator);
        std.ep.iterator* result = iterator;
        return result;
    }

    public static unsafe std.eq* ConstIteratorValue(std.ep.const_iterator* iterator) {
        std.eq* result = NodeValue(*(std.et._Node**)iterator);
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ConstIteratorNotEquals(std.ep.const_iterator* iterator, std.ep.const_iterator* _Right) {
        byte different = (byte)(!ConstIteratorEquals(iterator, _Right) ? 1 : 0);
        return different != 0;
    }

    public static unsafe sbyte* NodeColor(std.et._Node* _Pnode) {
        nint address = (nint)_Pnode + 44;
        return (sbyte*)address;
    }

    public static unsafe uint MapMaxSize(std.ep* map) {
        uint maxSize = AllocatorMaxSize((std.eo*)((nint)map + 3));
        return maxSize;
    }

    /// <summary>
    /// Lifts the right child into _Wherenode's place and makes _Wherenode its left child, keeping
    /// in-order sequence. The parent of _Wherenode is read before the last line overwrites it, so
    /// these steps cannot be reordered. A nil inner child is not reparented, because that write
    /// would land in the shared sentinel.
    /// </summary>
    public static unsafe void RotateLeft(std.ep* map, std.et._Node* _Wherenode) {
        std.et._Node* pivot = *NodeRight(_Wherenode);
        *NodeRight(_Wherenode) = *NodeLeft(pivot);
        if (*NodeIsNil(*NodeLeft(pivot)) == 0) {
            *NodeParent(*NodeLeft(pivot)) = _Wherenode;
        }
        *NodeParent(pivot) = *NodeParent(_Wherenode);
        // The root is stored as the head's parent, so a rotation at the root has to update the
        // head as well as the node links.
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

    public static unsafe std.et._Node* SubtreeMax(std.et._Node* _Pnode) {
        while (*NodeIsNil(*NodeRight(_Pnode)) == 0) {
            _Pnode = *NodeRight(_Pnode);
        }
        std.et._Node* result = _Pnode;
        return result;
    }

    public static unsafe std.et._Node* SubtreeMin(std.et._Node* _Pnode) {
        while (*NodeIsNil(*NodeLeft(_Pnode)) == 0) {
            _Pnode = *NodeLeft(_Pnode);
        }
        std.et._Node* result = _Pnode;
        return result;
    }

    /// <summary>
    /// Same slot as MapRoot: the head's parent is the root, or the head itself when the map is
    /// empty.
    /// </summary>
    public static unsafe std.et._Node** MapRootNode(std.ep* map) {
        std.et._Node** result = NodeParent(*(std.et._Node**)((nint)map + 4));
        return result;
    }

    /// <summary>
    /// Mirror of RotateLeft: the left child rises and _Wherenode becomes its right child, with the
    /// same ordering and nil-child rules.
    /// </summary>
    public static unsafe void RotateRight(std.ep* map, std.et._Node* _Wherenode) {
        std.et._Node* pivot = *NodeLeft(_Wherenode);
        *NodeLeft(_Wherenode) = *NodeRight(pivot);
        if (*NodeIsNil(*NodeRight(pivot)) == 0) {
            *NodeParent(*NodeRight(pivot)) = _Wherenode;
        }
        *NodeParent(pivot) = *NodeParent(_Wherenode);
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
    /// With keys 2, 5 and 8, key 5 gives 8 and key 8 gives end. The argument order of btm is
    /// reversed from LowerBoundNode, and this is what turns "not less" into "greater".
    /// </summary>
    public static unsafe std.et._Node* UpperBoundNode(std.ep* map, std.d* _Keyval) {
        std.et._Node* node = *MapRootNode(map);
        std.et._Node* candidate = *(std.et._Node**)((nint)map + 4);
        while (*NodeIsNil(node) == 0) {
            if (btm((std.br*)map, _Keyval, cjl(node))) {
                candidate = node;
                node = *NodeLeft(node);
            } else {
                node = *NodeRight(node);
            }
        }
        std.et._Node* result = candidate;
        return result;
    }

    /// <summary>
    /// A default iterator holds a null node and is not end of any map. It must be assigned before
    /// it is dereferenced or stepped.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ep.const_iterator* ConstIteratorConstruct(std.ep.const_iterator* iterator) {
        *(std.et._Node**)iterator = null;
        return iterator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ep.const_iterator* ConstIteratorConstruct(std.ep.const_iterator* iterator, std.et._Node* _Pnode) {
        *(std.et._Node**)iterator = _Pnode;
        return iterator;
    }

    public static unsafe std.ep.const_iterator* ConstIteratorIncrement(std.ep.const_iterator* iterator) {
        StepForward(iterator);
        std.ep.const_iterator* result = iterator;
        return result;
    }

    public static unsafe std.ep.const_iterator* ConstIteratorDecrement(std.ep.const_iterator* iterator) {
        StepBackward(iterator);
        std.ep.const_iterator* result = iterator;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.et* TreeValConstruct(std.et* tree, std.br* _Parg, std.eo* _Al) {
        TreeNodConstruct((std.ez*)tree, *_Parg);
        NodeAllocInit((std.ew*)((nint)tree + 1), _Al);
        return tree;
    }

    /// <summary>
    /// The fallback of 1 applies only to a zero count, which this constant never is, so the result
    /// is always 134217727.
    /// </summary>
    public static unsafe uint AllocatorMaxSize(std.eo* allocator) {
        uint count = 134217727u;
        uint result;
        if (0u < count) {
            result = count;
        } else {
            result = 1u;
        }
        return result;
    }

    public static unsafe std.et._Node* NodeAllocAllocate(std.ew* allocator, uint _Count) {
        std.et._Node* result = AllocateNodes(_Count, null);
        return result;
    }

    public static unsafe void NodePtrAllocConstruct(std.ex* allocator, std.et._Node** _Ptr, std.et._Node** _Val) {
        ConstructNodePtr(_Ptr, _Val);
    }

    /// <summary>
    /// Stepping back from end (the nil head) lands on the head's right link, which is the last
    /// element, so decrementing end yields the largest key. With a left subtree, the previous node
    /// is that subtree's maximum. Otherwise it climbs while the current node is a left child.
    /// </summary>
    public static unsafe void StepBackward(std.ep.const_iterator* iterator) {
        if (*NodeIsNil(*(std.et._Node**)iterator) != 0) {
            *(std.et._Node**)iterator = *NodeRight(*(std.et._Node**)iterator);
        } else if (*NodeIsNil(*NodeLeft(*(std.et._Node**)iterator)) == 0) {
            *(std.et._Node**)iterator = SubtreeMax(*NodeLeft(*(std.et._Node**)iterator));
        } else {
            std.et._Node* parent;
            while (true) {
                parent = *NodeParent(*(std.et._Node**)iterator);
                if (*NodeIsNil(parent) != 0 || *(std.et._Node**)iterator != *NodeLeft(parent)) {
                    break;
                }

                *(std.et._Node**)iterator = parent;
            }
            // The climb only moves onto a real parent. If it reaches the head, no earlier element
            // exists and the iterator stays on the last node it visited instead of moving to end.
            if (*NodeIsNil(parent) == 0) {
                *(std.et._Node**)iterator = parent;
            }
        }
    }

    /// <summary>
    /// Incrementing end leaves it at end. With a right subtree, the next node is that subtree's
    /// minimum. Otherwise it climbs while the current node is a right child, and the parent it
    /// stops at is the successor.
    /// </summary>
    public static unsafe void StepForward(std.ep.const_iterator* iterator) {
        if (*NodeIsNil(*(std.et._Node**)iterator) != 0) {
        } else if (*NodeIsNil(*NodeRight(*(std.et._Node**)iterator)) == 0) {
            *(std.et._Node**)iterator = SubtreeMin(*NodeRight(*(std.et._Node**)iterator));
        } else {
            std.et._Node* parent;
            while (true) {
                parent = *NodeParent(*(std.et._Node**)iterator);
                if (*NodeIsNil(parent) != 0 || *(std.et._Node**)iterator != *NodeRight(parent)) {
                    break;
                }

                *(std.et._Node**)iterator = parent;
            }
            *(std.et._Node**)iterator = parent;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ez* TreeNodConstruct(std.ez* tree, std.br _Parg) {
        return tree;
    }

    public static unsafe void DestroyNode(std.et._Node* _Ptr) {
        DeleteNode(_Ptr, 0u);
    }

    public static unsafe void DestroyNodePtr(std.et._Node** _Ptr) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ex* NodePtrAllocInit(std.ex* allocator, std.eo* other) {
        return allocator;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ew* NodeAllocInit(std.ew* allocator, std.eo* other) {
        return allocator;
    }

    /// <summary>
    /// Node size is 48 bytes: left link at 0, parent at 4, right at 8, the key/value pair from 12,
    /// colour at 44 and the nil flag at 45. Two nodes need 96 bytes.
    /// </summary>
    public static unsafe std.et._Node* AllocateNodes(uint _Count, std.et._Node* hint) {
        void* memory = @new(_Count * 48u);
        return (std.et._Node*)memory;
    }

    /// <summary>
    /// Placement-constructs a single 4-byte link slot at _Ptr and copies the pointer stored in _Val
    /// into it.
    /// </summary>
    public static unsafe void ConstructNodePtr(std.et._Node** _Ptr, std.et._Node** _Val) {
        std.et._Node** slot = (std.et._Node**)@new(4u, (void*)_Ptr);
        std.et._Node** constructed;
        if (slot != null) {
            *slot = *_Val;
            constructed = slot;
        } else {
            constructed = null;
        }
    }

    /// <summary>
    /// Bit 0 of flags decides whether the memory is freed after the value is destroyed. DestroyNode
    /// passes 0, so the node's memory stays and must be freed separately through
    /// NodeAllocDeallocate.
    /// </summary>
    public static unsafe void* DeleteNode(std.et._Node* node, uint flags) {
        NodeDestruct(node);
        if ((flags & 1u) != 0u) {
            delete((void*)node);
        }
        std.et._Node* result = node;
        return (void*)result;
    }

    public static unsafe void NodeDestruct(std.et._Node* node) {
        cjk((std.eq*)((nint)node + 12));
    }

    public static unsafe std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* tag, std.ep.iterator* iterator) {
        std.bidirectional_iterator_tag* result = tag;
        return result;
    }

    public static unsafe std.bidirectional_iterator_tag* IteratorCategory(std.bidirectional_iterator_tag* tag, std.ep.const_iterator* iterator) {
        std.bidirectional_iterator_tag* result = tag;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe chunk* ChunkConstruct(chunk* piece) {
        boe((std.d*)((nint)piece + 4));
        return piece;
    }

    /// <summary>
    /// The parser's chunk list is at offset 44. True means at least one chunk is queued.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ParserHasChunks(cMXPParser* parser) {
        int hasChunks;
        if (!ChunkListEmpty((std.ff*)((nint)parser + 44))) {
            hasChunks = 1;
        } else {
            hasChunks = 0;
        }

        return hasChunks != 0;
    }

    /// <summary>
    /// A chunk holds an int at offset 0 and a string at offset 4, and a copy takes both.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe chunk* ChunkConstruct(chunk* piece, chunk* source) {
        *(int*)piece = *(int*)source;
        boe((std.d*)((nint)piece + 4), (std.d*)((nint)source + 4));
        return piece;
    }

    public static unsafe void ChunkListDestruct(std.ff* list) {
        ChunkListTidy(list);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ChunkListEmpty(std.ff* list) {
        // Empty means the element count at offset 8 is zero. The head node is not inspected.
        byte empty = (byte)(*(int*)((nint)list + 8) == 0 ? 1 : 0);
        return empty != 0;
    }

    /// <summary>
    /// All nodes are unhooked first: the head is linked to itself and the count is set to zero.
    /// Then the saved chain is walked, so the list is already valid and empty while nodes are
    /// freed. The next pointer is read before each node is destroyed and freed. On an empty list
    /// the first node is the head, so the loop does not run.
    /// </summary>
    public static unsafe void ChunkListClear(std.ff* list) {
        std.fh._Node* node = *ListNodeNext(*(std.fh._Node**)((nint)list + 4));
        *ListNodeNext(*(std.fh._Node**)((nint)list + 4)) = *(std.fh._Node**)((nint)list + 4);
        *ListNodePrev(*(std.fh._Node**)((nint)list + 4)) = *(std.fh._Node**)((nint)list + 4);
        *(int*)((nint)list + 8) = 0;
        while (node != *(std.fh._Node**)((nint)list + 4)) {
            std.fh._Node* next = *ListNodeNext(node);
            ListNodeAllocDestroy((std.fj*)list, node);
            ListNodeAllocDeallocate((std.fj*)list, node, 1u);
            node = next;
        }
    }

    public static unsafe std.fh._Node** ListNodeNext(std.fh._Node* _Pnode) {
        std.fh._Node* address = _Pnode;
        return (std.fh._Node**)address;
    }

    public static unsafe std.fh._Node** ListNodePrev(std.fh._Node* _Pnode) {
        nint address = (nint)_Pnode + 4;
        return (std.fh._Node**)address;
    }

    /// <summary>
    /// begin is the head's next node, and end is the head itself, so an empty list gives begin
    /// equal to end.
    /// </summary>
    public static unsafe std.ff.iterator* ChunkListBegin(std.ff* list, std.ff.iterator* result) {
        ChunkListIteratorConstruct(result, *ListNodeNext(*(std.fh._Node**)((nint)list + 4)));
        std.ff.iterator* begin = result;
        return begin;
    }

    public static unsafe std.ff.iterator* ChunkListEnd(std.ff* list, std.ff.iterator* result) {
        ChunkListIteratorConstruct(result, *(std.fh._Node**)((nint)list + 4));
        std.ff.iterator* end = result;
        return end;
    }

    /// <summary>
    /// After clearing, the head node itself is freed and the head pointer at offset 4 is zeroed.
    /// The list holds no sentinel afterwards, so begin, end and clear must not be used on it again
    /// until it is initialised anew.
    /// </summary>
    public static unsafe void ChunkListTidy(std.ff* list) {
        ChunkListClear(list);
        ListNodePtrAllocDestroy((std.fl*)((nint)list + 1), ListNodeNext(*(std.fh._Node**)((nint)list + 4)));
        ListNodePtrAllocDestroy((std.fl*)((nint)list + 1), ListNodePrev(*(std.fh._Node**)((nint)list + 4)));
        ListNodeAllocDeallocate((std.fj*)list, *(std.fh._Node**)((nint)list + 4), 1u);
        *(int*)((nint)list + 4) = 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fe* ChunkAllocInit(std.fe* allocator) {
        return allocator;
    }

    public static unsafe void ListNodeAllocDeallocate(std.fj* allocator, std.fh._Node* _Ptr, uint count) {
        delete((void*)_Ptr);
    }

    public static unsafe void ListNodeAllocDestroy(std.fj* allocator, std.fh._Node* _Ptr) {
        DestroyListNode(_Ptr);
    }

    public static unsafe chunk* ChunkListIteratorValue(std.ff.iterator* iterator) {
        chunk* result = ChunkListConstIteratorValue((std.ff.const_iterator*)iterator);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fe* ChunkAllocInit(std.fe* allocator, std.fe* other) {
        return allocator;
    }

    public static unsafe std.fh._Node* ListNodeAllocAllocate(std.fj* allocator, uint _Count) {
        std.fh._Node* result = AllocateListNodes(_Count, null);
        return result;
    }

    public static unsafe void ListNodePtrAllocConstruct(std.fl* allocator, std.fh._Node** _Ptr, std.fh._Node** _Val) {
        ConstructListNodePtr(_Ptr, _Val);
    }

    public static unsafe void ListNodePtrAllocDestroy(std.fl* allocator, std.fh._Node** _Ptr) {
        DestroyListNodePtr(_Ptr);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ff.iterator* ChunkListIteratorConstruct(std.ff.iterator* iterator, std.fh._Node* _Pnode) {
        ChunkListConstIteratorConstruct((std.ff.const_iterator*)iterator, _Pnode);
        return iterator;
    }

    public static unsafe chunk* ChunkListConstIteratorValue(std.ff.const_iterator* iterator) {
        chunk* result = ListNodeValue(*(std.fh._Node**)iterator);
        return result;
    }

    public static unsafe std.fh._Node* ChunkListConstIteratorNode(std.ff.const_iterator* iterator) {
        std.fh._Node* node = *(std.fh._Node**)iterator;
        return node;
    }

    public static unsafe chunk* ListNodeValue(std.fh._Node* _Pnode) {
        nint address = (nint)_Pnode + 8;
        return (chunk*)address;
    }

    public static unsafe uint ChunkListMaxSize(std.ff* list) {
        uint maxSize = ChunkAllocMaxSize((std.fe*)((nint)list + 2));
        return maxSize;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fh* ListValConstruct(std.fh* list, std.fe* _Al) {
        ListNodeAllocInit((std.fj*)list, _Al);
        return list;
    }

    public static unsafe std.ff.iterator* ChunkListIteratorIncrement(std.ff.iterator* iterator) {
        ChunkListConstIteratorIncrement((std.ff.const_iterator*)iterator);
        std.ff.iterator* result = iterator;
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.ff.const_iterator* ChunkListConstIteratorConstruct(std.ff.const_iterator* iterator, std.fh._Node* _Pnode) {
        *(std.fh._Node**)iterator = _Pnode;
        return iterator;
    }

    /// <summary>
    /// The chunk is copy-constructed from _Myvalarg into the node at offset 8, after the two links
    /// are set.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fh._Node* ListNodeConstruct(std.fh._Node* node, std.fh._Node* _Nextarg, std.fh._Node* _Prevarg, chunk* _Myvalarg) {
        *(std.fh._Node**)node = _Nextarg;
        *(std.fh._Node**)((nint)node + 4) = _Prevarg;
        ChunkConstruct((chunk*)((nint)node + 8), _Myvalarg);
        return node;
    }

    /// <summary>
    /// Same rule as AllocatorMaxSize: always 134217727.
    /// </summary>
    public static unsafe uint ChunkAllocMaxSize(std.fe* allocator) {
        uint count = 134217727u;
        uint result;
        if (0u < count) {
            result = count;
        } else {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// Following next from the last element reaches the head, which is end. Incrementing end moves
    /// to the first element.
    /// </summary>
    public static unsafe std.ff.const_iterator* ChunkListConstIteratorIncrement(std.ff.const_iterator* iterator) {
        *(std.fh._Node**)iterator = *ListNodeNext(*(std.fh._Node**)iterator);
        std.ff.const_iterator* result = iterator;
        return result;
    }

    public static unsafe void DestroyListNode(std.fh._Node* _Ptr) {
        DeleteListNode(_Ptr, 0u);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fl* ListNodePtrAllocInit(std.fl* allocator, std.fe* other) {
        return allocator;
    }

    /// <summary>
    /// List nodes are 40 bytes: next at 0, prev at 4 and the chunk from 8, which leaves 32 bytes
    /// for the chunk. Three nodes need 120 bytes.
    /// </summary>
    public static unsafe std.fh._Node* AllocateListNodes(uint _Count, std.fh._Node* hint) {
        void* memory = @new(_Count * 40u);
        return (std.fh._Node*)memory;
    }

    public static unsafe void ConstructListNodePtr(std.fh._Node** _Ptr, std.fh._Node** _Val) {
        std.fh._Node** slot = (std.fh._Node**)@new(4u, (void*)_Ptr);
        std.fh._Node** constructed;
        if (slot != null) {
            *slot = *_Val;
            constructed = slot;
        } else {
            constructed = null;
        }
    }

    public static unsafe void DestroyListNodePtr(std.fh._Node** _Ptr) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe std.fj* ListNodeAllocInit(std.fj* allocator, std.fe* other) {

        return allocator;
    }

    /// <summary>
    /// Same flag rule as DeleteNode. DestroyListNode passes 0, so ChunkListClear frees each node
    /// itself afterwards.
    /// </summary>
    public static unsafe void* DeleteListNode(std.fh._Node* node, uint flags) {
        ListNodeDestruct(node);
        if ((flags & 1u) != 0u) {
            delete((void*)node);
        }
        std.fh._Node* result = node;
        return (void*)result;
    }

    public static unsafe void ListNodeDestruct(std.fh._Node* node) {
        bno((chunk*)((nint)node + 8));
    }

    /// <summary>
    /// A count of uint.MaxValue reaches dbd on the string base before anything else. The buffer is
    /// filled with _Count copies of _Ch and the length is set only when cht returns true.
    /// </summary>
    public static unsafe std.d* StringAssign(std.d* text, uint _Count, sbyte _Ch) {
        if (_Count == uint.MaxValue) {
            dbd((std._String_base*)text);
        }
        if (cht(text, _Count, false)) {
            chs(dbq(text), _Count, _Ch);
            chr(text, _Count);
        }

        std.d* result = text;
        return result;
    }

    /// <summary>
    /// The processor holds the result handler at offset 0, the state at 4, the parser at 8, the
    /// entity manager at 12 and the element manager at 16. Each slot is deleted only when non-null
    /// and is zeroed afterwards, so a second call deletes nothing. The result handler goes last,
    /// because the state keeps a pointer to it at its own offset 0 and the handler must outlive
    /// every other member.
    /// </summary>
    public static unsafe void ProcessorDestruct(cMXPProcessor* processor) {
        cResultHandler* results;
        cEntityManager* entities;
        cElementManager* elements;
        cMXPState* state;
        cMXPParser* parser = *(cMXPParser**)((nint)processor + 8);
        void* deletedResults;
        void* deletedEntities;
        void* deletedElements;
        void* deletedState;
        void* deletedParser;
        if (parser != null) {
            deletedParser = bmt(parser, 1u);
        } else {
            deletedParser = null;
        }

        *(int*)((nint)processor + 8) = 0;
        state = *(cMXPState**)((nint)processor + 4);
        if (state != null) {
            deletedState = DeleteState(state, 1u);
        } else {
            deletedState = null;
        }

        *(int*)((nint)processor + 4) = 0;
        elements = *(cElementManager**)((nint)processor + 16);
        if (elements != null) {
            deletedElements = DeleteElementManager(elements, 1u);
        } else {
            deletedElements = null;
        }

        *(int*)((nint)processor + 16) = 0;
        entities = *(cEntityManager**)((nint)processor + 12);
        if (entities != null) {
            deletedEntities = bms(entities, 1u);
        } else {
            deletedEntities = null;
        }

        *(int*)((nint)processor + 12) = 0;
        results = *(cResultHandler**)processor;
        if (results != null) {
            deletedResults = DeleteResultHandler(results, 1u);
        } else {
            deletedResults = null;
        }

        *(int*)processor = 0;
    }

    /// <summary>
    /// Destructs the state. The memory is freed only when bit 0 of flags is set, and
    /// ProcessorDestruct always passes 1.
    /// </summary>
    public static unsafe void* DeleteState(cMXPState* state, uint flags) {
        cph(state);
        if ((flags & 1u) != 0u) {
            delete((void*)state);
        }

        cMXPState* result = state;
        return (void*)result;
    }

    public static unsafe void* DeleteElementManager(cElementManager* elements, uint flags) {
        bmr(elements);
        if ((flags & 1u) != 0u) {
            delete((void*)elements);
        }

        cElementManager* result = elements;
        return (void*)result;
    }

    public static unsafe void* DeleteResultHandler(cResultHandler* results, uint flags) {
        cyq(results);
        if ((flags & 1u) != 0u) {
            delete((void*)results);
        }

        cResultHandler* result = results;
        return (void*)result;
    }

    ////////// cMXPProcessor
    public static unsafe mxpResult* ProcessorNextResult(cMXPProcessor* processor) {
        mxpResult* result = cys(*(cResultHandler**)processor);
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static unsafe bool ProcessorHasResults(cMXPProcessor* processor) {
        bool hasResults = cyt(*(cResultHandler**)processor);
        return hasResults;
    }

    /// <summary>
    /// Resets only the state's modes. Queued results and parser chunks are kept.
    /// </summary>
    public static unsafe void ProcessorReset(cMXPProcessor* processor) {
        StateReset(*(cMXPState**)((nint)processor + 4));
    }

    public static unsafe void ProcessorSetColor(cMXPProcessor* processor, RGB color) {
        cpl(*(cMXPState**)((nint)processor + 4), color);
    }

    public static unsafe void ProcessorSetScreenProps(cMXPProcessor* processor, int sx, int sy, int wx, int wy, int fx, int fy) {
        crv(*(cMXPState**)((nint)processor + 4), sx, sy, wx, wy, fx, fy);
    }

    public static unsafe void ProcessorSetSupportFlag0(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag0(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag1(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag1(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag3(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag3(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag2(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag2(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag4(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag4(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag5(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag5(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ProcessorSetSupportFlag6(cMXPProcessor* processor, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        StateSetSupportFlag6(*(cMXPState**)((nint)processor + 4), supports);
    }

    public static unsafe void ReleaseContainer(std.fm* container) {
        csm((std.gi*)container);
    }

    public static unsafe void* DeleteContainerObject(std.fo* container, uint flags) {
        csq(container);
        if ((flags & 1u) != 0u) {
            delete((void*)container);
        }

        std.fo* result = container;
        return (void*)result;
    }

    ////////// cMXPState
    public static unsafe void StateSetSupportFlag0(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 672) = supports;
    }

    /// <summary>
    /// Support flags occupy consecutive bytes: flag N is stored at offset 672 + N, for 672 to 678.
    /// </summary>
    public static unsafe void StateSetSupportFlag1(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 673) = supports;
    }

    public static unsafe void StateSetSupportFlag2(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 674) = supports;
    }

    public static unsafe void StateSetSupportFlag3(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 675) = supports;
    }

    public static unsafe void StateSetSupportFlag4(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 676) = supports;
    }

    public static unsafe void StateSetSupportFlag5(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 677) = supports;
    }

    public static unsafe void StateSetSupportFlag6(cMXPState* state, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool supports) {
        *(bool*)((nint)state + 678) = supports;
    }

    /// <summary>
    /// Clears the current mode at 36, the saved mode at 40 and the byte at 272. The support flags
    /// at 672 to 678 are left as they are.
    /// </summary>
    public static unsafe void StateReset(cMXPState* state) {
        *(int*)((nint)state + 36) = 0;
        *(int*)((nint)state + 40) = 0;
        *(sbyte*)((nint)state + 272) = 0;
    }

    public static unsafe int StateGetMode(cMXPState* state) {
        int mode = *(int*)((nint)state + 36);
        return mode;
    }

    /// <summary>
    /// Setting a mode clears the bytes at 44 and 45. If the byte at 272 is set, it also clears that
    /// byte and the saved mode at 40, so no earlier saved mode can be restored later.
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

    /// <summary>
    /// A mode is restored only while the byte at 44 is set. The mode at 36 then goes back to the
    /// value saved at 40, and the byte is cleared, so the restore happens once per set.
    /// </summary>
    public static unsafe void StateRestoreTempMode(cMXPState* state) {
        if (*(byte*)((nint)state + 44) != 0) {
            *(sbyte*)((nint)state + 44) = 0;
            *(int*)((nint)state + 36) = *(int*)((nint)state + 40);
        }
    }

    /// <summary>
    /// Every State sender follows the same order: cqb first, then the built result is passed to czv
    /// on the state's result handler, then a temporary mode is restored. Restoring last means the
    /// result is produced under the mode that was active when it was requested.
    /// </summary>
    public static unsafe void StateSetVariable(cMXPState* state, std.d* name, std.d* value, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool erase) {
        cqb(state);
        czv(*(cResultHandler**)state, cyz(*(cResultHandler**)state, name, value, erase));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// Unlike the other senders, this one builds no result. It only sets the byte at 150, between
    /// the same cqb call and mode restore.
    /// </summary>
    public static unsafe void StateSetPendingFlag(cMXPState* state) {
        cqb(state);
        *(sbyte*)((nint)state + 150) = 1;
        StateRestoreTempMode(state);
    }

    public static unsafe void StateSendNamedResult(cMXPState* state, std.d* name) {
        cqb(state);
        czv(*(cResultHandler**)state, czd(*(cResultHandler**)state, name));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateSendResult(cMXPState* state) {
        cqb(state);
        czv(*(cResultHandler**)state, czf(*(cResultHandler**)state));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// Sound and music share czg. Sound passes true with its priority and false for the continue
    /// flag. StatePlayMusic passes false, a priority of 0 and the caller's contifrereq.
    /// </summary>
    public static unsafe void StatePlaySound(cMXPState* state, std.d* fname, int vol, int count, int priority, std.d* type, std.d* url) {
        cqb(state);
        czv(*(cResultHandler**)state, czg(*(cResultHandler**)state, true, fname, vol, count, priority, false, type, url));
        StateRestoreTempMode(state);
    }

    public static unsafe void StatePlayMusic(cMXPState* state, std.d* fname, int vol, int count, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool contifrereq, std.d* type, std.d* url) {
        cqb(state);
        czv(*(cResultHandler**)state, czg(*(cResultHandler**)state, false, fname, vol, count, 0, contifrereq, type, url));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateGauge(cMXPState* state, std.d* entity, std.d* maxentity, std.d* caption, RGB color) {
        cqb(state);
        czv(*(cResultHandler**)state, czr(*(cResultHandler**)state, entity, maxentity, caption, color));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateStatus(cMXPState* state, std.d* entity, std.d* maxentity, std.d* caption) {
        cqb(state);
        czv(*(cResultHandler**)state, czs(*(cResultHandler**)state, entity, maxentity, caption));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateRelocate(cMXPState* state, std.d* hostname, int port) {
        cqb(state);
        czv(*(cResultHandler**)state, czn(*(cResultHandler**)state, hostname, port));
        StateRestoreTempMode(state);
    }

    /// <summary>
    /// On and off differ only in the flag given to czo.
    /// </summary>
    public static unsafe void StateSendSwitchOn(cMXPState* state) {
        cqb(state);
        czv(*(cResultHandler**)state, czo(*(cResultHandler**)state, true));
        StateRestoreTempMode(state);
    }

    public static unsafe void StateSendSwitchOff(cMXPState* state) {
        cqb(state);
        czv(*(cResultHandler**)state, czo(*(cResultHandler**)state, false));
        StateRestoreTempMode(state);
    }

    ////////// closingTag
    public static unsafe void* DeleteClosingTag(closingTag* tag, uint flags) {
        ClosingTagDestruct(tag);
        if ((flags & 1u) != 0u) {
            delete((void*)tag);
        }

        closingTag* result = tag;
        return (void*)result;
    }

    public static unsafe void ClosingTagDestruct(closingTag* tag) {
        cig((std.d*)tag);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe closingTag* ClosingTagConstruct(closingTag* tag) {
        boe((std.d*)tag);
        return tag;
    }
}
