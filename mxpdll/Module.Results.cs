unsafe partial class Module {
  /// <summary>
  /// Builds a 12-byte list node: next at 0, prev at 4, value at 8. This matches the _Count * 12
  /// size used by AllocateClosingTagListNodes.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_val._Node* ClosingTagListNodeConstruct(std.closing_tag_list_val._Node* node, std.closing_tag_list_val._Node* _Nextarg, std.closing_tag_list_val._Node* _Prevarg, closingTag** _Myvalarg) {
    *(int*)node = (int)_Nextarg;
    *(int*)((uint)node + 4) = (int)_Prevarg;
    *(int*)((uint)node + 8) = *(int*)_Myvalarg;
    // The caller supplies the node's storage, for example a block from
    // AllocateClosingTagListNodes, and nothing is allocated here. The value slot receives the
    // closingTag pointer read from *_Myvalarg, so the node refers to that object without copying
    // it, and the same node address is returned.
    return node;
  }

  /// <summary>
  /// Same 12-byte node layout as ClosingTagListNodeConstruct, sized to match AllocateResultListNodes.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_val._Node* ResultListNodeConstruct(std.result_list_val._Node* node, std.result_list_val._Node* _Nextarg, std.result_list_val._Node* _Prevarg, mxpResult** _Myvalarg) {
    *(int*)node = (int)_Nextarg;
    *(int*)((uint)node + 4) = (int)_Prevarg;
    *(int*)((uint)node + 8) = *(int*)_Myvalarg;
    // The node stores the mxpResult pointer itself, so the list and whoever made the result refer
    // to one object. ResultHandlerNextResult reads it back through ResultListFront before the node
    // is popped.
    return node;
  }

  /// <summary>
  /// Returns the fixed count 1073741823, which is 2^30 - 1, as the largest element count, without
  /// reading the allocator.
  /// </summary>
  public static uint ClosingTagAllocatorMaxSize(std.closing_tag_allocator* allocator) {
    return 1073741823;
  }

  /// <summary>
  /// Both helpers called here, StringMapTreeNodConstruct and StringMapNodeAllocInit, only return
  /// their first argument, so building the tree value writes no bytes. The comparator copy is
  /// dropped, and the node allocator is addressed one byte past the start of the tree.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_tree_val* StringMapTreeValConstruct(std.string_map_tree_val* tree, std.string_less* _Parg, std.string_map_pair_allocator* _Al) {
    StringMapTreeNodConstruct((std.string_map_tree_nod*)tree, *_Parg);
    StringMapNodeAllocInit((std.string_map_node_allocator*)((uint)tree + 1), _Al);
    return tree;
  }

  /// <summary>
  /// Returns the fixed count 134217727, which is 2^27 - 1, as the largest pair count, without
  /// reading the allocator.
  /// </summary>
  public static uint StringMapPairAllocatorMaxSize(std.string_map_pair_allocator* allocator) {
    return 134217727;
  }

  /// <summary>
  /// The allocator argument is unread and a null hint is passed on; the size of each node comes
  /// from AllocateStringMapNodes.
  /// </summary>
  public static std.string_map_tree_val._Node* StringMapNodeAllocAllocate(std.string_map_node_allocator* allocator, uint _Count) {
    return AllocateStringMapNodes(_Count, null);
  }

  /// <summary>
  /// Forwards to ConstructStringMapNodePtr, which stores the pointer held in *_Val into the slot at
  /// _Ptr.
  /// </summary>
  public static void StringMapNodePtrAllocConstruct(std.string_map_nodeptr_allocator* allocator, std.string_map_tree_val._Node** _Ptr, std.string_map_tree_val._Node** _Val) {
    ConstructStringMapNodePtr(_Ptr, _Val);
  }

  /// <summary>
  /// Same 4-byte-element limit as ClosingTagAllocatorMaxSize.
  /// </summary>
  public static uint ResultAllocatorMaxSize(std.result_allocator* allocator) {
    return 1073741823;
  }

  /// <summary>
  /// Steps the iterator one node back. From the head (end) it moves to the rightmost node; with a
  /// left subtree it moves to that subtree's maximum. Otherwise it climbs through the parent links
  /// while the node is its parent's left child, then moves to that parent unless it is nil.
  /// </summary>
  public static void StringMapStepBackward(std.string_map_tree.const_iterator* iterator) {
    // The head, which is the end position, is the nil-flagged node, so stepping back from end
    // follows its right link. Trace for keys 1, 2, 3 with 2 at the root: from 2 the left subtree
    // {1} is not nil, so the step goes to that subtree's maximum, which is 1.
    if (*StringMapNodeIsNil(*(int*)iterator) != 0) {
      *(int*)iterator = *(int*)StringMapNodeRight(*(int*)iterator);
    }
    else if (*StringMapNodeIsNil(*(int*)StringMapNodeLeft(*(int*)iterator)) == 0) {
      *(int*)iterator = (int)StringMapSubtreeMax(*(int*)StringMapNodeLeft(*(int*)iterator));
    }
    else {
      // Example from 3, the right child of 2 with no left child: the first parent is 2 and 3 is
      // not its left child, so the loop breaks at once and the block below moves the iterator to
      // 2.
      while (true) {
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)StringMapNodeParent(*(int*)iterator);
        if (*StringMapNodeIsNil(node) != 0 || *(int*)iterator != *(int*)StringMapNodeLeft(node)) {
          break;
        }

        *(int*)iterator = (int)node;
      }

      {
        // After the climb, the parent is taken only when it is a real node. If it is the nil head,
        // the iterator keeps the node where the loop stopped.
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)StringMapNodeParent(*(int*)iterator);
        if (*StringMapNodeIsNil(node) == 0) {
          *(int*)iterator = (int)node;
        }
      }
    }
  }

  /// <summary>
  /// Steps the iterator one node on. On the head (end) it is left as is; with a right subtree it
  /// moves to that subtree's minimum, otherwise it climbs while the node is a right child.
  /// </summary>
  public static void StringMapStepForward(std.string_map_tree.const_iterator* iterator) {
    // The end position has no successor, so this branch leaves the iterator where it is.
    if (*StringMapNodeIsNil(*(int*)iterator) != 0) {
    }
    else if (*StringMapNodeIsNil(*(int*)StringMapNodeRight(*(int*)iterator)) == 0) {
      *(int*)iterator = (int)StringMapSubtreeMin(*(int*)StringMapNodeRight(*(int*)iterator));
    }
    else {
      // Example with keys 1, 2, 3 and 2 at the root: from 1, the right child of parent 2 is 3, not
      // 1, so the loop breaks and the assignment below moves to 2. From 3, the loop climbs to 2
      // because 3 is 2's right child, then stops at the nil head, and the assignment moves the
      // iterator to the head, which is end.
      while (true) {
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)StringMapNodeParent(*(int*)iterator);
        if (*StringMapNodeIsNil(node) != 0 || *(int*)iterator != *(int*)StringMapNodeRight(node)) {
          break;
        }

        *(int*)iterator = (int)node;
      }

      *(int*)iterator = *(int*)StringMapNodeParent(*(int*)iterator);
    }
  }

  /// <summary>
  /// No comparator state is kept: _Parg is taken by value and ignored, and the node is returned as
  /// given.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_tree_nod* StringMapTreeNodConstruct(std.string_map_tree_nod* tree, std.string_less _Parg) {
    return tree;
  }

  /// <summary>
  /// Does nothing, so the closingTag pointer in the node's value slot is not freed by this call.
  /// </summary>
  public static void DestroyClosingTagListNode(std.closing_tag_list_val._Node* _Ptr) {
  }

  /// <summary>
  /// These allocators carry no state, so building one from another only returns the target
  /// unchanged; the other AllocInit methods here do the same.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_nodeptr_allocator* ClosingTagListNodePtrAllocInit(std.closing_tag_list_nodeptr_allocator* allocator, std.closing_tag_allocator* other) {
    return allocator;
  }

  public static std.closing_tag_list_val._Node* AllocateClosingTagListNodes(uint _Count, std.closing_tag_list_val._Node* hint) {
    // _Count * 12 is not checked for overflow; callers keep _Count at or below the limit in ClosingTagAllocatorMaxSize.
    return (std.closing_tag_list_val._Node*)@new(_Count * 12);
  }

  public static void ConstructClosingTagListNodePtr(std.closing_tag_list_val._Node** _Ptr, std.closing_tag_list_val._Node** _Val) {
    // The two-argument @new is given the destination address _Ptr. When it yields a non-null
    // address, the node pointer held in *_Val is written into that 4-byte slot.
    std.closing_tag_list_val._Node** slot = (std.closing_tag_list_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  /// <summary>
  /// Pointer slots hold plain addresses, so there is nothing to release; DestroyStringMapNodePtr
  /// and DestroyResultListNodePtr are empty for the same reason.
  /// </summary>
  public static void DestroyClosingTagListNodePtr(std.closing_tag_list_val._Node** _Ptr) {
  }

  public static void DestroyStringMapNodePtr(std.string_map_tree_val._Node** _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_nodeptr_allocator* ResultListNodePtrAllocInit(std.result_list_nodeptr_allocator* allocator, std.result_allocator* other) {
    return allocator;
  }

  public static std.result_list_val._Node* AllocateResultListNodes(uint _Count, std.result_list_val._Node* hint) {
    return (std.result_list_val._Node*)@new(_Count * 12);
  }

  /// <summary>
  /// Same pattern as ConstructClosingTagListNodePtr, applied to result list node pointers.
  /// </summary>
  public static void ConstructResultListNodePtr(std.result_list_val._Node** _Ptr, std.result_list_val._Node** _Val) {
    std.result_list_val._Node** slot = (std.result_list_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  public static void DestroyResultListNodePtr(std.result_list_val._Node** _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_node_allocator* ClosingTagListNodeAllocInit(std.closing_tag_list_node_allocator* allocator, std.closing_tag_allocator* other) {
    return allocator;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_nodeptr_allocator* StringMapNodePtrAllocInit(std.string_map_nodeptr_allocator* allocator, std.string_map_pair_allocator* other) {
    return allocator;
  }

  /// <summary>
  /// Passing flags 0 makes DeleteStringMapNode run only the pair's destructor; the 48-byte block
  /// itself is not released here.
  /// </summary>
  public static void DestroyStringMapNode(std.string_map_tree_val._Node* _Ptr) {
    DeleteStringMapNode(_Ptr, 0);
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_node_allocator* ResultListNodeAllocInit(std.result_list_node_allocator* allocator, std.result_allocator* other) {
    return allocator;
  }

  /// <summary>
  /// Does nothing, so the mxpResult the node points to outlives the node; results are freed through
  /// ResultHandlerDeleteResult.
  /// </summary>
  public static void DestroyResultListNode(std.result_list_val._Node* _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_node_allocator* StringMapNodeAllocInit(std.string_map_node_allocator* allocator, std.string_map_pair_allocator* other) {
    return allocator;
  }

  /// <summary>
  /// Nodes here are 48 bytes each; StringMapNodeDestruct treats offset 12 as the stored value.
  /// </summary>
  public static std.string_map_tree_val._Node* AllocateStringMapNodes(uint _Count, std.string_map_tree_val._Node* hint) {
    // The hint is ignored; _Count 2 asks @new for 96 bytes.
    return (std.string_map_tree_val._Node*)@new(_Count * 48);
  }

  public static void ConstructStringMapNodePtr(std.string_map_tree_val._Node** _Ptr, std.string_map_tree_val._Node** _Val) {
    // Same store-into-slot pattern as ConstructClosingTagListNodePtr, applied to tree node
    // pointers.
    std.string_map_tree_val._Node** slot = (std.string_map_tree_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  /// <summary>
  /// Same pattern as DeleteProcessor: destroy the member at offset 12, then free only when bit 0 of flags is
  /// set.
  /// </summary>
  public static void* DeleteStringMapNode(std.string_map_tree_val._Node* node, uint flags) {
    StringMapNodeDestruct(node);
    if ((flags & 1) != 0) {
      delete(node);
    }

    // The pointer is returned even after delete, so when bit 0 was set the caller must treat it as
    // freed and not dereference it.
    return node;
  }

  public static void StringMapNodeDestruct(std.string_map_tree_val._Node* node) {
    // This call leaves bytes 0 to 11 of the node untouched and destroys only the pair that starts
    // at byte 12.
    StringMapPairDestruct((std.string_map_pair*)((uint)node + 12));
  }

  /// <summary>
  /// Returns the caller's tag object unchanged. This overload and the const_iterator one both mark
  /// the map iterators as bidirectional, which matches the forward and backward step functions
  /// above.
  /// </summary>
  public static std.bidirectional_iterator_tag* StringMapIteratorCategory(std.bidirectional_iterator_tag* tag, std.string_map_tree.iterator* iterator) {
    return tag;
  }

  public static std.bidirectional_iterator_tag* StringMapIteratorCategory(std.bidirectional_iterator_tag* tag, std.string_map_tree.const_iterator* iterator) {
    return tag;
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool CharTraitsEq(sbyte* _Left, sbyte* _Right) {
    return *_Left == *_Right;
  }

  /// <summary>
  /// memchr scans at most _Count bytes for the byte value of *_Ch and returns the first match, or
  /// null if there is none; with _Count 0 it returns null.
  /// </summary>
  public static sbyte* CharTraitsFind(sbyte* _First, uint _Count, sbyte* _Ch) {
    return (sbyte*)memchr(_First, *_Ch, _Count);
  }

  /// <summary>
  /// Frees the result this handler last returned, then takes the front entry of the queue at offset
  /// 4 and removes it. The returned pointer stays owned by the handler and is valid only until the
  /// next call here or to ResultHandlerDeleteLastResult. Callers should check ResultHandlerHaveResults first, because the front of an empty queue
  /// is read without a check.
  /// </summary>
  public static mxpResult* ResultHandlerNextResult(cResultHandler* handler) {
    // Offset 0 of the handler holds the result it last handed out. A non-zero value means that
    // result has not been freed yet, so it is released before the slot is reused.
    if (*(int*)handler != 0) {
      ResultHandlerDeleteLastResult(handler);
    }

    *(int*)handler = *(int*)ResultListFront((std.result_list*)((uint)handler + 4));
    // The front pointer has already been copied into offset 0, so popping the list node does not
    // lose the result; the handler's slot now holds it.
    ResultListPopFront((std.result_list*)((uint)handler + 4));
    return (mxpResult*)*(int*)handler;
  }

  /// <summary>
  /// True while the queue still holds results, the inverse of ResultListEmpty.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool ResultHandlerHaveResults(cResultHandler* handler) {
    return !ResultListEmpty((std.result_list*)((uint)handler + 4));
  }

  public static void ResultHandlerDeleteLastResult(cResultHandler* handler) {
    // Zeroing offset 0 afterwards makes a repeat call do nothing, and tells
    // ResultHandlerNextResult that there is nothing to free.
    if (*(int*)handler != 0) {
      ResultHandlerDeleteResult(handler, (mxpResult*)*(int*)handler);
    }

    *(int*)handler = 0;
  }

  /// <summary>
  /// Every Create method here builds the same 8-byte header, with a type code at offset 0 and a
  /// payload word at offset 4, and none of them reads the handler argument. Code 0 carries payload
  /// 0, so ResultHandlerDeleteResult frees only the header.
  /// </summary>
  public static mxpResult* CreateNothingResult(cResultHandler* handler) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 0;
    *(int*)((uint)res + 4) = 0;
    return res;
  }

  public static mxpResult* CreateTextResult(cResultHandler* handler, std.@string* text) {
    // Code 1 keeps the text as one NUL-terminated copy: a 3-character string takes a 4-byte buffer
    // from DebugHeapAlloc, and strcpy copies the terminator too.
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 1;
    sbyte* buf = null;
    // When StringEmpty reports true nothing is copied and the payload stays null, so consumers must accept
    // null strings here and in every string field below.
    if (!StringEmpty(text)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(text) + 1);
      strcpy(buf, StringCStr(text));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Code 2 puts the tag in a separate 4-byte block, so the payload word points to the number
  /// instead of holding it.
  /// </summary>
  public static mxpResult* CreateLineTagResult(cResultHandler* handler, int tag) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 2;
    int* tagValue = (int*)@new(4);
    *tagValue = tag;
    *(int*)((uint)res + 4) = (int)tagValue;
    return res;
  }

  /// <summary>
  /// The code 3 payload is 8 bytes: the begin flag as a byte at offset 0 and the flag-name copy at
  /// offset 4, which stays 0 when the name is empty.
  /// </summary>
  public static mxpResult* CreateFlagResult(cResultHandler* handler, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool begin, std.@string* flag) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 3;
    flagStruct* data = (flagStruct*)@new(8);
    *(sbyte*)data = (sbyte)(begin ? 1 : 0);
    *(int*)((uint)data + 4) = 0;
    if (!StringEmpty(flag)) {
      int buf = (int)DebugHeapAlloc(StringLength(flag) + 1);
      *(int*)((uint)data + 4) = buf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(flag));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// The code 4 payload is 12 bytes: the name copy at 0, the value copy at 4 and the erase flag as
  /// a byte at 8. Each string slot is zeroed before its copy, so an empty input leaves 0 there, and
  /// label 6 of ResultHandlerDeleteResult passes that 0 to DebugHeapFree.
  /// </summary>
  public static mxpResult* CreateVariableResult(cResultHandler* handler, std.@string* name, std.@string* value, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool erase) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 4;
    varStruct* data = (varStruct*)@new(12);
    *(int*)data = 0;
    if (!StringEmpty(name)) {
      int nameBuf = (int)DebugHeapAlloc(StringLength(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(name));
    }

    *(int*)((uint)data + 4) = 0;
    if (!StringEmpty(value)) {
      int valueBuf = (int)DebugHeapAlloc(StringLength(value) + 1);
      *(int*)((uint)data + 4) = valueBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(value));
    }

    *(sbyte*)((uint)data + 8) = (sbyte)(erase ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// The code 6 payload is 16 bytes: name at 0, url at 4, text at 8, hint at 12. All four slots are
  /// zeroed before any copy because ResultHandlerDeleteResult frees all four, whichever ones were
  /// filled. The copy order does not matter, since each copy writes only its own slot.
  /// </summary>
  public static mxpResult* CreateLinkResult(cResultHandler* handler, std.@string* name, std.@string* url, std.@string* text, std.@string* hint) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 6;
    linkStruct* data = (linkStruct*)@new(16);
    *(int*)((uint)data + 4) = 0;
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 12) = 0;
    *(int*)data = 0;
    if (!StringEmpty(name)) {
      int nameBuf = (int)DebugHeapAlloc(StringLength(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(name));
    }

    if (!StringEmpty(hint)) {
      int hintBuf = (int)DebugHeapAlloc(StringLength(hint) + 1);
      *(int*)((uint)data + 12) = hintBuf;
      strcpy((sbyte*)*(int*)((uint)data + 12), StringCStr(hint));
    }

    if (!StringEmpty(text)) {
      int textBuf = (int)DebugHeapAlloc(StringLength(text) + 1);
      *(int*)((uint)data + 8) = textBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), StringCStr(text));
    }

    if (!StringEmpty(url)) {
      int urlBuf = (int)DebugHeapAlloc(StringLength(url) + 1);
      *(int*)((uint)data + 4) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(url));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// The code 7 payload is 20 bytes: name at 0, command at 4, text at 8, hint at 12, then the
  /// prompt and ismenu flags as bytes at 16 and 17. Only the four string slots are zeroed first,
  /// because the flag bytes are always written.
  /// </summary>
  public static mxpResult* CreateSendLinkResult(cResultHandler* handler, std.@string* name, std.@string* command, std.@string* text, std.@string* hint, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool prompt, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool ismenu) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 7;
    sendStruct* data = (sendStruct*)@new(20);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 12) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!StringEmpty(name)) {
      int nameBuf = (int)DebugHeapAlloc(StringLength(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(name));
    }

    if (!StringEmpty(command)) {
      int commandBuf = (int)DebugHeapAlloc(StringLength(command) + 1);
      *(int*)((uint)data + 4) = commandBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(command));
    }

    if (!StringEmpty(hint)) {
      int hintBuf = (int)DebugHeapAlloc(StringLength(hint) + 1);
      *(int*)((uint)data + 12) = hintBuf;
      strcpy((sbyte*)*(int*)((uint)data + 12), StringCStr(hint));
    }

    if (!StringEmpty(text)) {
      int textBuf = (int)DebugHeapAlloc(StringLength(text) + 1);
      *(int*)((uint)data + 8) = textBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), StringCStr(text));
    }

    *(sbyte*)((uint)data + 16) = (sbyte)(prompt ? 1 : 0);
    *(sbyte*)((uint)data + 17) = (sbyte)(ismenu ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 8 stores the name copy directly as the payload, or 0 for an empty name. Codes 9, 14, 15,
  /// 21, -1 and -2 below use the same single-string form.
  /// </summary>
  public static mxpResult* CreateExpireResult(cResultHandler* handler, std.@string* name) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 8;
    sbyte* buf = null;
    if (!StringEmpty(name)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(name) + 1);
      strcpy(buf, StringCStr(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* CreateSendThisResult(cResultHandler* handler, std.@string* command) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 9;
    sbyte* buf = null;
    if (!StringEmpty(command)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(command) + 1);
      strcpy(buf, StringCStr(command));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Code 10 has no payload, so its word stays 0 and deletion frees only the header.
  /// </summary>
  public static mxpResult* CreateHorizontalLineResult(cResultHandler* handler) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 10;
    *(int*)((uint)res + 4) = 0;
    return res;
  }

  /// <summary>
  /// Code 11. soundStruct layout: isSOUND byte 0, fname 4, url 8, vol 12, count 16, priority 20,
  /// continuemusic byte 24, type 28. Only the three string slots are zeroed first, because the other
  /// fields are always written below.
  /// </summary>
  public static mxpResult* CreateSoundResult(cResultHandler* handler, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSOUND, std.@string* fname, int vol, int count, int priority, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool continuemusic, std.@string* type, std.@string* url) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 11;
    // The three string slots are filled in the order fname, type, url, and label 13 of
    // ResultHandlerDeleteResult frees the same three.
    soundStruct* data = (soundStruct*)@new(32);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 28) = 0;
    *(int*)((uint)data + 4) = 0;
    if (!StringEmpty(fname)) {
      int fnameBuf = (int)DebugHeapAlloc(StringLength(fname) + 1);
      *(int*)((uint)data + 4) = fnameBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(fname));
    }

    if (!StringEmpty(type)) {
      int typeBuf = (int)DebugHeapAlloc(StringLength(type) + 1);
      *(int*)((uint)data + 28) = typeBuf;
      strcpy((sbyte*)*(int*)((uint)data + 28), StringCStr(type));
    }

    if (!StringEmpty(url)) {
      int urlBuf = (int)DebugHeapAlloc(StringLength(url) + 1);
      *(int*)((uint)data + 8) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), StringCStr(url));
    }

    *(sbyte*)data = (sbyte)(isSOUND ? 1 : 0);
    *(int*)((uint)data + 12) = vol;
    *(int*)((uint)data + 16) = count;
    *(int*)((uint)data + 20) = priority;
    *(sbyte*)((uint)data + 24) = (sbyte)(continuemusic ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// The code 12 payload is 28 bytes: name at 0, title at 4, then left, top, width and height as
  /// ints at 8 through 20, and the scrolling and floating flags as bytes at 24 and 25.
  /// </summary>
  public static mxpResult* CreateWindowResult(cResultHandler* handler, std.@string* name, std.@string* title, int left, int top, int width, int height, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool scrolling, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool floating) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 12;
    windowStruct* data = (windowStruct*)@new(28);
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!StringEmpty(name)) {
      int nameBuf = (int)DebugHeapAlloc(StringLength(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(name));
    }

    if (!StringEmpty(title)) {
      int titleBuf = (int)DebugHeapAlloc(StringLength(title) + 1);
      *(int*)((uint)data + 4) = titleBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(title));
    }

    *(int*)((uint)data + 8) = left;
    *(int*)((uint)data + 12) = top;
    *(int*)((uint)data + 16) = width;
    *(int*)((uint)data + 20) = height;
    *(sbyte*)((uint)data + 24) = (sbyte)(scrolling ? 1 : 0);
    *(sbyte*)((uint)data + 25) = (sbyte)(floating ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// The code 13 payload is 16 bytes: name at 0, title at 4, align at 8 and the scrolling flag as a
  /// byte at 12.
  /// </summary>
  public static mxpResult* CreateInternalWindowResult(cResultHandler* handler, std.@string* name, std.@string* title, int align, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool scrolling) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 13;
    internalWindowStruct* data = (internalWindowStruct*)@new(16);
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!StringEmpty(name)) {
      int nameBuf = (int)DebugHeapAlloc(StringLength(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(name));
    }

    if (!StringEmpty(title)) {
      int titleBuf = (int)DebugHeapAlloc(StringLength(title) + 1);
      *(int*)((uint)data + 4) = titleBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(title));
    }

    *(int*)((uint)data + 8) = align;
    *(sbyte*)((uint)data + 12) = (sbyte)(scrolling ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  public static mxpResult* CreateCloseWindowResult(cResultHandler* handler, std.@string* name) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 14;
    sbyte* buf = null;
    if (!StringEmpty(name)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(name) + 1);
      strcpy(buf, StringCStr(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* CreateActiveWindowResult(cResultHandler* handler, std.@string* name) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 15;
    sbyte* buf = null;
    if (!StringEmpty(name)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(name) + 1);
      strcpy(buf, StringCStr(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// The code 16 payload is 8 bytes, with x at 0 and y at 4 and no strings, so deletion only needs
  /// to delete the block.
  /// </summary>
  public static mxpResult* CreateMoveCursorResult(cResultHandler* handler, int x, int y) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 16;
    moveStruct* data = (moveStruct*)@new(8);
    *(int*)data = x;
    *(int*)((uint)data + 4) = y;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 17 puts its 0 or 1 flag straight into the payload word instead of a pointer, so
  /// ResultHandlerDeleteResult must not free that word.
  /// </summary>
  public static mxpResult* CreateEraseTextResult(cResultHandler* handler, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool restofframe) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 17;
    *(int*)((uint)res + 4) = restofframe ? 1 : 0;

    return res;
  }

  /// <summary>
  /// The code 18 payload is 8 bytes: the server copy at 0, or 0 when the server is empty, and the
  /// port as an int at 4.
  /// </summary>
  public static mxpResult* CreateRelocateResult(cResultHandler* handler, std.@string* server, int port) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 18;
    relocateStruct* data = (relocateStruct*)@new(8);
    *(int*)data = 0;
    if (!StringEmpty(server)) {
      int serverBuf = (int)DebugHeapAlloc(StringLength(server) + 1);
      *(int*)data = serverBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(server));
    }

    *(int*)((uint)data + 4) = port;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 19 also stores its username flag as 0 or 1 directly in the payload word, not as an
  /// address.
  /// </summary>
  public static mxpResult* CreateSendCredResult(cResultHandler* handler, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool username) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 19;
    *(int*)((uint)res + 4) = username ? 1 : 0;

    return res;
  }

  /// <summary>
  /// The code 20 payload is 32 bytes: fname at 0, url at 4, type at 8, then height, width, hspace,
  /// vspace and align as ints at 12 through 28.
  /// </summary>
  public static mxpResult* CreateImageResult(cResultHandler* handler, std.@string* fname, std.@string* url, std.@string* type, int height, int width, int hspace, int vspace, int align) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 20;
    imageStruct* data = (imageStruct*)@new(32);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!StringEmpty(fname)) {
      int fnameBuf = (int)DebugHeapAlloc(StringLength(fname) + 1);
      *(int*)data = fnameBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(fname));
    }

    if (!StringEmpty(url)) {
      int urlBuf = (int)DebugHeapAlloc(StringLength(url) + 1);
      *(int*)((uint)data + 4) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(url));
    }

    if (!StringEmpty(type)) {
      int typeBuf = (int)DebugHeapAlloc(StringLength(type) + 1);
      *(int*)((uint)data + 8) = typeBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), StringCStr(type));
    }

    *(int*)((uint)data + 12) = height;
    *(int*)((uint)data + 16) = width;
    *(int*)((uint)data + 20) = hspace;
    *(int*)((uint)data + 24) = vspace;
    *(int*)((uint)data + 28) = align;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 21 keeps the map name as a single string payload, which label 23 in
  /// ResultHandlerDeleteResult frees.
  /// </summary>
  public static mxpResult* CreateImageMapResult(cResultHandler* handler, std.@string* name) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 21;
    sbyte* buf = null;
    if (!StringEmpty(name)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(name) + 1);
      strcpy(buf, StringCStr(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// The code 23 payload is 12 bytes: variable at 0, maxvariable at 4 and caption at 8. All three
  /// are zeroed first, so any slot left unfilled reaches deletion as 0.
  /// </summary>
  public static mxpResult* CreateStatBarResult(cResultHandler* handler, std.@string* variable, std.@string* maxvariable, std.@string* caption) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 23;
    statStruct* data = (statStruct*)@new(12);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!StringEmpty(variable)) {
      int variableBuf = (int)DebugHeapAlloc(StringLength(variable) + 1);
      *(int*)data = variableBuf;
      strcpy((sbyte*)*(int*)data, StringCStr(variable));
    }

    if (!StringEmpty(maxvariable)) {
      int maxBuf = (int)DebugHeapAlloc(StringLength(maxvariable) + 1);
      *(int*)((uint)data + 4) = maxBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), StringCStr(maxvariable));
    }

    if (!StringEmpty(caption)) {
      int captionBuf = (int)DebugHeapAlloc(StringLength(caption) + 1);
      *(int*)((uint)data + 8) = captionBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), StringCStr(caption));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Errors use code -1 and warnings code -2, the two lowest codes; apart from that they have the
  /// same single-string shape as a text result.
  /// </summary>
  public static mxpResult* CreateErrorResult(cResultHandler* handler, std.@string* error) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = -1;
    sbyte* buf = null;
    if (!StringEmpty(error)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(error) + 1);
      strcpy(buf, StringCStr(error));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* CreateWarningResult(cResultHandler* handler, std.@string* warning) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = -2;
    sbyte* buf = null;
    if (!StringEmpty(warning)) {
      buf = (sbyte*)DebugHeapAlloc(StringLength(warning) + 1);
      strcpy(buf, StringCStr(warning));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static void ResultHandlerDeleteResult(cResultHandler* handler, mxpResult* res) {
    // A null result is ignored. Each label below is the type code plus 2, so label 0 is a warning,
    // 1 an error, 3 text, and so on. A code with no label skips the switch, and only the header is
    // freed.
    if (res != null) {
      // Adding 2 shifts the codes, which start at -2, so the labels start at 0.
      switch (*(int*)res + 2) {
        // These labels stand for codes -2, -1, 1, 8, 9, 14, 15 and 21. The payload of each is one
        // string buffer from DebugHeapAlloc, or 0 when the source string was empty.
        case 0:
        case 1:
        case 3:
        case 10:
        case 11:
        case 16:
        case 17:
        case 23:
          DebugHeapFree((void*)*(int*)((uint)res + 4));
          break;

        // Code 0, the nothing result, has payload 0 and owns nothing beyond the header.
        case 2:
          break;

        // Code 2's payload is the 4-byte int block made by CreateLineTagResult.
        case 4:
          DebugHeapFree((void*)*(int*)((uint)res + 4));
          break;

        // Code 3: the flag name at offset 4 goes back to the debug heap, and the 8-byte block made
        // with @new is released with delete.
        case 5:
          {
            flagStruct* flag = (flagStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)((uint)flag + 4));
            delete(flag);
          }
          break;

        // Code 4: the name at 0 and the value at 4 are freed before the 12-byte block itself.
        case 6:
          {
            varStruct* variable = (varStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)variable);
            DebugHeapFree((void*)*(int*)((uint)variable + 4));
            delete(variable);
          }
          break;

        // Code 5: the payload is a formatStruct; only its pointer at offset 8 is freed before the
        // block is deleted.
        case 7:
          {
            formatStruct* format = (formatStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)((uint)format + 8));
            delete(format);
          }
          break;

        // Code 6: frees the name, hint, text and url slots, the four strings that CreateLinkResult
        // may fill.
        case 8:
          {
            linkStruct* link = (linkStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)link);
            DebugHeapFree((void*)*(int*)((uint)link + 12));
            DebugHeapFree((void*)*(int*)((uint)link + 8));
            DebugHeapFree((void*)*(int*)((uint)link + 4));
            delete(link);
          }
          break;

        // Code 7: frees name, command, hint and text. The two flag bytes own nothing.
        case 9:
          {
            sendStruct* send = (sendStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)send);
            DebugHeapFree((void*)*(int*)((uint)send + 4));
            DebugHeapFree((void*)*(int*)((uint)send + 12));
            DebugHeapFree((void*)*(int*)((uint)send + 8));
            delete(send);
          }
          break;

        // Code 10, the horizontal line, has payload 0.
        case 12:
          break;

        // Code 11: frees fname at 4, type at 28 and url at 8. The int and byte fields need no
        // release.
        case 13:
          {
            soundStruct* sound = (soundStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)((uint)sound + 4));
            DebugHeapFree((void*)*(int*)((uint)sound + 28));
            DebugHeapFree((void*)*(int*)((uint)sound + 8));
            delete(sound);
          }
          break;

        // Code 12: frees name and title. The geometry ints and the flag bytes own nothing.
        case 14:
          {
            windowStruct* window = (windowStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)window);
            DebugHeapFree((void*)*(int*)((uint)window + 4));
            delete(window);
          }
          break;

        // Code 13: frees name and title before the 16-byte block.
        case 15:
          {
            internalWindowStruct* internalWindow = (internalWindowStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)internalWindow);
            DebugHeapFree((void*)*(int*)((uint)internalWindow + 4));
            delete(internalWindow);
          }
          break;

        // Code 16: the cursor block holds only two ints, so deleting it is enough.
        case 18:
          {
            moveStruct* move = (moveStruct*)*(int*)((uint)res + 4);
            delete(move);
          }
          break;

        // Code 17: the payload word is a 0 or 1 flag, not an address, so nothing is freed.
        case 19:
          break;

        // Code 18: frees the server copy. The port needs no release.
        case 20:
          {
            relocateStruct* relocate = (relocateStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)relocate);
            delete(relocate);
          }
          break;

        // Code 19: like code 17, the payload is a plain flag.
        case 21:
          break;

        // Code 20: frees fname, url and type at offsets 0, 4 and 8.
        case 22:
          {
            imageStruct* image = (imageStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)image);
            DebugHeapFree((void*)*(int*)((uint)image + 4));
            DebugHeapFree((void*)*(int*)((uint)image + 8));
            delete(image);
          }
          break;

        // Code 22: the payload is a gaugeStruct, whose three string slots at 0, 4 and 8 are freed
        // before the block.
        case 24:
          {
            gaugeStruct* gauge = (gaugeStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)gauge);
            DebugHeapFree((void*)*(int*)((uint)gauge + 4));
            DebugHeapFree((void*)*(int*)((uint)gauge + 8));
            delete(gauge);
          }
          break;

        // Code 23: frees variable, maxvariable and caption.
        case 25:
          {
            statStruct* stat = (statStruct*)*(int*)((uint)res + 4);
            DebugHeapFree((void*)*(int*)stat);
            DebugHeapFree((void*)*(int*)((uint)stat + 4));
            DebugHeapFree((void*)*(int*)((uint)stat + 8));
            delete(stat);
          }
          break;
      }

      // The 8-byte header is deleted for every non-null result, whatever its code.
      delete(res);
    }
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool ResultListEmpty(std.result_list* list) {
    // The list keeps its element count at offset 8, so a zero there means the list is empty.
    return *(int*)((uint)list + 8) == 0;
  }

  /// <summary>
  /// Returns 1 for every dwReason value, so on Windows loading always goes ahead. The message is
  /// printed on each call, whatever the reason.
  /// </summary>
  public static int DllMain(HINSTANCE__* hModule, uint dwReason, void* lpvReserved) {
    System.Console.WriteLine("DllMain is called...");
    return 1;
  }

  /// <summary>
  /// Runs NativeProcessorDestruct first, then deletes only when bit 0 of flags is set. The pointer
  /// is returned either way, and it no longer points to live memory once deleted.
  /// </summary>
  public static void* DeleteProcessor(cMXPProcessor* processor, uint flags) {
    NativeProcessorDestruct(processor);
    if ((flags & 1) != 0) {
      delete(processor);
    }

    return processor;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.allocator* AllocatorCopyConstruct(std.allocator* target, std.allocator* other) {
    // These allocators hold no state, so the copy leaves target as it is.
    return target;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std._DebugHeapString* DebugHeapStringCopyConstruct(std._DebugHeapString* text, std._DebugHeapString* _Right) {
    // All copying goes to DebugHeapBasicStringCopyConstruct, on the same memory viewed as a
    // debug_heap_basic_string.
    DebugHeapBasicStringCopyConstruct((std.debug_heap_basic_string*)text, (std.debug_heap_basic_string*)_Right);
    return text;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std._Timevec* TimevecCopyConstruct(std._Timevec* timevec, std._Timevec* _Right) {
    // Goes through TimevecAssign, so the new object takes the pointer and _Right is left holding
    // 0.
    TimevecAssign(timevec, _Right);
    return timevec;
  }

  /// <summary>
  /// This assignment moves the pointer instead of copying it: afterwards _Right's word is 0, so
  /// only one object holds the pointer.
  /// </summary>
  public static std._Timevec* TimevecAssign(std._Timevec* timevec, std._Timevec* _Right) {
    *(int*)timevec = *(int*)_Right;
    *(int*)_Right = 0;
    return timevec;
  }

  /// <summary>
  /// Copies the pointer word and then passes the copy to LocaleFacetIncref.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.locale* LocaleCopyConstruct(std.locale* locale, std.locale* _Right) {
    *(int*)locale = *(int*)_Right;
    LocaleFacetIncref(*(int*)locale);
    return locale;
  }

  public static void DebugHeapBasicStringDestruct(std.debug_heap_basic_string* text) {
    // All release work goes to DebugHeapBasicStringTidy, with the true and 0 arguments passed as
    // they stand.
    DebugHeapBasicStringTidy(text, true, 0);
  }

  /// <summary>
  /// Passes target and other, cast to std.bl*, to cid, then returns target.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.hl* dak(std.hl* target, std.hl* other) {
    cid((std.bl*)target, (std.bl*)other);
    return target;
  }
}
