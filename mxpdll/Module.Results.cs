unsafe partial class Module {
  /// <summary>
  /// Builds a 12-byte list node: next at 0, prev at 4, value at 8. This matches the _Count * 12
  /// size used by cxr.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_val._Node* cxa(std.closing_tag_list_val._Node* a, std.closing_tag_list_val._Node* _Nextarg, std.closing_tag_list_val._Node* _Prevarg, closingTag** _Myvalarg) {
    *(int*)a = (int)_Nextarg;
    *(int*)((uint)a + 4) = (int)_Prevarg;
    *(int*)((uint)a + 8) = *(int*)_Myvalarg;
    return a;
  }

  /// <summary>
  /// Same 12-byte node layout as cxa, sized to match cxw.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_val._Node* cxc(std.result_list_val._Node* a, std.result_list_val._Node* _Nextarg, std.result_list_val._Node* _Prevarg, mxpResult** _Myvalarg) {
    *(int*)a = (int)_Nextarg;
    *(int*)((uint)a + 4) = (int)_Prevarg;
    *(int*)((uint)a + 8) = *(int*)_Myvalarg;
    return a;
  }

  /// <summary>
  /// 1073741823 is 4294967295 / 4, the largest number of 4-byte elements a 32-bit size can hold.
  /// </summary>
  public static uint cxd(std.closing_tag_allocator* a) {
    return 1073741823;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_tree_val* cxe(std.string_map_tree_val* a, std.string_less* _Parg, std.string_map_pair_allocator* _Al) {
    cxm((std.string_map_tree_nod*)a, *_Parg);
    cye((std.string_map_node_allocator*)((uint)a + 1), _Al);
    return a;
  }

  /// <summary>
  /// 134217727 is 4294967295 / 32, the largest number of 32-byte elements.
  /// </summary>
  public static uint cxf(std.string_map_pair_allocator* a) {
    return 134217727;
  }

  public static std.string_map_tree_val._Node* cxg(std.string_map_node_allocator* a, uint _Count) {
    return cyf(_Count, null);
  }

  public static void cxh(std.string_map_nodeptr_allocator* a, std.string_map_tree_val._Node** _Ptr, std.string_map_tree_val._Node** _Val) {
    cyg(_Ptr, _Val);
  }

  /// <summary>
  /// Same 4-byte-element limit as cxd.
  /// </summary>
  public static uint cxi(std.result_allocator* a) {
    return 1073741823;
  }

  /// <summary>
  /// Steps the iterator one node on through the tree links. The else branch climbs through cux
  /// while the node is its parent's cuw child, then moves to that parent unless its cuv flag is
  /// set.
  /// </summary>
  public static void cxj(std.string_map_tree.const_iterator* a) {
    if (*cuv(*(int*)a) != 0) {
      *(int*)a = *(int*)cuy(*(int*)a);
    }
    else if (*cuv(*(int*)cuw(*(int*)a)) == 0) {
      *(int*)a = (int)cwm(*(int*)cuw(*(int*)a));
    }
    else {
      while (true) {
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)cux(*(int*)a);
        if (*cuv(node) != 0 || *(int*)a != *(int*)cuw(node)) {
          break;
        }

        *(int*)a = (int)node;
      }

      {
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)cux(*(int*)a);
        if (*cuv(node) == 0) {
          *(int*)a = (int)node;
        }
      }
    }
  }

  /// <summary>
  /// Steps the iterator one node back. When the start node's cuv flag is set it is left as is.
  /// </summary>
  public static void cxk(std.string_map_tree.const_iterator* a) {
    if (*cuv(*(int*)a) != 0) {
    }
    else if (*cuv(*(int*)cuy(*(int*)a)) == 0) {
      *(int*)a = (int)cwn(*(int*)cuy(*(int*)a));
    }
    else {
      while (true) {
        std.string_map_tree_val._Node* node = (std.string_map_tree_val._Node*)*(int*)cux(*(int*)a);
        if (*cuv(node) != 0 || *(int*)a != *(int*)cuy(node)) {
          break;
        }

        *(int*)a = (int)node;
      }

      *(int*)a = *(int*)cux(*(int*)a);
    }
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_tree_nod* cxm(std.string_map_tree_nod* a, std.string_less _Parg) {
    return a;
  }

  public static void cxp(std.closing_tag_list_val._Node* _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_nodeptr_allocator* cxq(std.closing_tag_list_nodeptr_allocator* a, std.closing_tag_allocator* __unnamed000) {
    return a;
  }

  public static std.closing_tag_list_val._Node* cxr(uint _Count, std.closing_tag_list_val._Node* __unnamed001) {
    // _Count * 12 is not checked for overflow; callers keep _Count at or below the limit in cxd.
    return (std.closing_tag_list_val._Node*)@new(_Count * 12);
  }

  /// <summary>
  /// Constructs the pointer in place at _Ptr. The write is skipped if placement new yields null.
  /// </summary>
  public static void cxs(std.closing_tag_list_val._Node** _Ptr, std.closing_tag_list_val._Node** _Val) {
    std.closing_tag_list_val._Node** slot = (std.closing_tag_list_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  public static void cxt(std.closing_tag_list_val._Node** _Ptr) {
  }

  public static void cxu(std.string_map_tree_val._Node** _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_nodeptr_allocator* cxv(std.result_list_nodeptr_allocator* a, std.result_allocator* __unnamed000) {
    return a;
  }

  public static std.result_list_val._Node* cxw(uint _Count, std.result_list_val._Node* __unnamed001) {
    return (std.result_list_val._Node*)@new(_Count * 12);
  }

  public static void cxx(std.result_list_val._Node** _Ptr, std.result_list_val._Node** _Val) {
    std.result_list_val._Node** slot = (std.result_list_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  public static void cxy(std.result_list_val._Node** _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.closing_tag_list_node_allocator* cxz(std.closing_tag_list_node_allocator* a, std.closing_tag_allocator* __unnamed000) {
    return a;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_nodeptr_allocator* cya(std.string_map_nodeptr_allocator* a, std.string_map_pair_allocator* __unnamed000) {
    return a;
  }

  public static void cyb(std.string_map_tree_val._Node* _Ptr) {
    cyh(_Ptr, 0);
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.result_list_node_allocator* cyc(std.result_list_node_allocator* a, std.result_allocator* __unnamed000) {
    return a;
  }

  public static void cyd(std.result_list_val._Node* _Ptr) {
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.string_map_node_allocator* cye(std.string_map_node_allocator* a, std.string_map_pair_allocator* __unnamed000) {
    return a;
  }

  /// <summary>
  /// Nodes here are 48 bytes each; cyi treats offset 12 as the stored value.
  /// </summary>
  public static std.string_map_tree_val._Node* cyf(uint _Count, std.string_map_tree_val._Node* __unnamed001) {
    return (std.string_map_tree_val._Node*)@new(_Count * 48);
  }

  public static void cyg(std.string_map_tree_val._Node** _Ptr, std.string_map_tree_val._Node** _Val) {
    std.string_map_tree_val._Node** slot = (std.string_map_tree_val._Node**)@new(4, _Ptr);
    if (slot != null) {
      *(int*)slot = *(int*)_Val;
    }
  }

  /// <summary>
  /// Same pattern as dab: destroy the member at offset 12, then free only when bit 0 of flags is
  /// set.
  /// </summary>
  public static void* cyh(std.string_map_tree_val._Node* a, uint flags) {
    cyi(a);
    if ((flags & 1) != 0) {
      delete(a);
    }

    return a;
  }

  public static void cyi(std.string_map_tree_val._Node* a) {
    ctd((std.string_map_pair*)((uint)a + 12));
  }

  public static std.bidirectional_iterator_tag* cyj(std.bidirectional_iterator_tag* a, std.string_map_tree.iterator* __unnamed000) {
    return a;
  }

  public static std.bidirectional_iterator_tag* cyl(std.bidirectional_iterator_tag* a, std.string_map_tree.const_iterator* __unnamed000) {
    return a;
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool cyn(sbyte* _Left, sbyte* _Right) {
    return *_Left == *_Right;
  }

  /// <summary>
  /// Searches exactly _Count bytes and returns null when the character is absent or _Count is 0.
  /// </summary>
  public static sbyte* cyo(sbyte* _First, uint _Count, sbyte* _Ch) {
    return (sbyte*)memchr(_First, *_Ch, _Count);
  }

  /// <summary>
  /// Frees the result this handler last returned, then takes the front entry of the queue at offset
  /// 4 and removes it. The returned pointer stays owned by the handler and is valid only until the
  /// next call here or to cyu. Callers should check cyt first, because the front of an empty queue
  /// is read without a check.
  /// </summary>
  public static mxpResult* cys(cResultHandler* a) {
    // Slot 0 holds the result handed out last time, or 0 if there is none.
    if (*(int*)a != 0) {
      cyu(a);
    }

    *(int*)a = *(int*)czy((std.result_list*)((uint)a + 4));
    // Removes the entry only after its value was copied into slot 0, so the result is never lost.
    czz((std.result_list*)((uint)a + 4));
    return (mxpResult*)*(int*)a;
  }

  /// <summary>
  /// True while the queue still holds results, the inverse of czx.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool cyt(cResultHandler* a) {
    return !czx((std.result_list*)((uint)a + 4));
  }

  /// <summary>
  /// Frees the result handed out last and clears slot 0, so a second call frees nothing twice.
  /// </summary>
  public static void cyu(cResultHandler* a) {
    if (*(int*)a != 0) {
      czw(a, (mxpResult*)*(int*)a);
    }

    *(int*)a = 0;
  }

  /// <summary>
  /// Code 0 result with a null payload. Every result is 8 bytes: an int type code at offset 0 and a
  /// payload word at offset 4.
  /// </summary>
  public static mxpResult* cyv(cResultHandler* a) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 0;
    *(int*)((uint)res + 4) = 0;
    return res;
  }

  /// <summary>
  /// Code 1 text result. The payload is a private copy of the text, so the caller's string may
  /// change afterwards.
  /// </summary>
  public static mxpResult* cyw(cResultHandler* a, std.@string* text) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 1;
    buf = null;
    // When bol reports true nothing is copied and the payload stays null, so consumers must accept
    // null strings here and in every string field below.
    if (!bol(text)) {
      // The extra byte holds strcpy's terminating zero; a 5-character string takes 6 bytes.
      buf = (sbyte*)dbh(cjd(text) + 1);
      strcpy(buf, cif(text));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Code 2. The int is boxed in its own 4-byte block because the payload slot is freed as a
  /// pointer.
  /// </summary>
  public static mxpResult* cyx(cResultHandler* a, int tag) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 2;
    int* tagValue = (int*)@new(4);
    *tagValue = tag;
    *(int*)((uint)res + 4) = (int)tagValue;
    return res;
  }

  /// <summary>
  /// Code 3. flagStruct layout: begin as a byte at 0, the copied flag name at 4, null if absent.
  /// </summary>
  public static mxpResult* cyy(cResultHandler* a, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool begin, std.@string* flag) {
    flagStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 3;
    data = (flagStruct*)@new(8);
    *(sbyte*)data = (sbyte)(begin ? 1 : 0);
    *(int*)((uint)data + 4) = 0;
    if (!bol(flag)) {
      int buf = (int)dbh(cjd(flag) + 1);
      *(int*)((uint)data + 4) = buf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(flag));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 4. varStruct layout: name at 0, value at 4, erase byte at 8. Both pointers are zeroed
  /// before the copies, so a skipped copy leaves null for the free path.
  /// </summary>
  public static mxpResult* cyz(cResultHandler* a, std.@string* name, std.@string* value, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool erase) {
    varStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 4;
    data = (varStruct*)@new(12);
    *(int*)data = 0;
    if (!bol(name)) {
      int nameBuf = (int)dbh(cjd(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, cif(name));
    }

    *(int*)((uint)data + 4) = 0;
    if (!bol(value)) {
      int valueBuf = (int)dbh(cjd(value) + 1);
      *(int*)((uint)data + 4) = valueBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(value));
    }

    *(sbyte*)((uint)data + 8) = (sbyte)(erase ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 6. linkStruct layout: name 0, url 4, text 8, hint 12. All four slots are zeroed first
  /// because any of them may be skipped.
  /// </summary>
  public static mxpResult* czb(cResultHandler* a, std.@string* name, std.@string* url, std.@string* text, std.@string* hint) {
    linkStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 6;
    data = (linkStruct*)@new(16);
    *(int*)((uint)data + 4) = 0;
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 12) = 0;
    *(int*)data = 0;
    if (!bol(name)) {
      int nameBuf = (int)dbh(cjd(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, cif(name));
    }

    if (!bol(hint)) {
      int hintBuf = (int)dbh(cjd(hint) + 1);
      *(int*)((uint)data + 12) = hintBuf;
      strcpy((sbyte*)*(int*)((uint)data + 12), cif(hint));
    }

    if (!bol(text)) {
      int textBuf = (int)dbh(cjd(text) + 1);
      *(int*)((uint)data + 8) = textBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), cif(text));
    }

    if (!bol(url)) {
      int urlBuf = (int)dbh(cjd(url) + 1);
      *(int*)((uint)data + 4) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(url));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 7. sendStruct layout: name 0, command 4, text 8, hint 12, prompt byte 16, ismenu byte 17.
  /// 20 bytes in all.
  /// </summary>
  public static mxpResult* czc(cResultHandler* a, std.@string* name, std.@string* command, std.@string* text, std.@string* hint, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool prompt, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool ismenu) {
    sendStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 7;
    data = (sendStruct*)@new(20);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 12) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!bol(name)) {
      int nameBuf = (int)dbh(cjd(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, cif(name));
    }

    if (!bol(command)) {
      int commandBuf = (int)dbh(cjd(command) + 1);
      *(int*)((uint)data + 4) = commandBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(command));
    }

    if (!bol(hint)) {
      int hintBuf = (int)dbh(cjd(hint) + 1);
      *(int*)((uint)data + 12) = hintBuf;
      strcpy((sbyte*)*(int*)((uint)data + 12), cif(hint));
    }

    if (!bol(text)) {
      int textBuf = (int)dbh(cjd(text) + 1);
      *(int*)((uint)data + 8) = textBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), cif(text));
    }

    *(sbyte*)((uint)data + 16) = (sbyte)(prompt ? 1 : 0);
    *(sbyte*)((uint)data + 17) = (sbyte)(ismenu ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  public static mxpResult* czd(cResultHandler* a, std.@string* name) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 8;
    buf = null;
    if (!bol(name)) {
      buf = (sbyte*)dbh(cjd(name) + 1);
      strcpy(buf, cif(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* cze(cResultHandler* a, std.@string* command) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 9;
    buf = null;
    if (!bol(command)) {
      buf = (sbyte*)dbh(cjd(command) + 1);
      strcpy(buf, cif(command));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* czf(cResultHandler* a) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 10;
    *(int*)((uint)res + 4) = 0;
    return res;
  }

  /// <summary>
  /// Code 11. soundStruct layout: isSOUND byte 0, fname 4, url 8, vol 12, count 16, priority 20,
  /// contifrereq byte 24, type 28. Only the three string slots are zeroed first, because the other
  /// fields are always written below.
  /// </summary>
  public static mxpResult* czg(cResultHandler* a, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool isSOUND, std.@string* fname, int vol, int count, int priority, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool contifrereq, std.@string* type, std.@string* url) {
    soundStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 11;
    data = (soundStruct*)@new(32);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 28) = 0;
    *(int*)((uint)data + 4) = 0;
    if (!bol(fname)) {
      int fnameBuf = (int)dbh(cjd(fname) + 1);
      *(int*)((uint)data + 4) = fnameBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(fname));
    }

    if (!bol(type)) {
      int typeBuf = (int)dbh(cjd(type) + 1);
      *(int*)((uint)data + 28) = typeBuf;
      strcpy((sbyte*)*(int*)((uint)data + 28), cif(type));
    }

    if (!bol(url)) {
      int urlBuf = (int)dbh(cjd(url) + 1);
      *(int*)((uint)data + 8) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), cif(url));
    }

    *(sbyte*)data = (sbyte)(isSOUND ? 1 : 0);
    *(int*)((uint)data + 12) = vol;
    *(int*)((uint)data + 16) = count;
    *(int*)((uint)data + 20) = priority;
    *(sbyte*)((uint)data + 24) = (sbyte)(contifrereq ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 12. windowStruct layout: name 0, title 4, left 8, top 12, width 16, height 20, scrolling
  /// byte 24, floating byte 25.
  /// </summary>
  public static mxpResult* czh(cResultHandler* a, std.@string* name, std.@string* title, int left, int top, int width, int height, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool scrolling, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool floating) {
    windowStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 12;
    data = (windowStruct*)@new(28);
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!bol(name)) {
      int nameBuf = (int)dbh(cjd(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, cif(name));
    }

    if (!bol(title)) {
      int titleBuf = (int)dbh(cjd(title) + 1);
      *(int*)((uint)data + 4) = titleBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(title));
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
  /// Code 13. internalWindowStruct layout: name 0, title 4, align 8, scrolling byte 12.
  /// </summary>
  public static mxpResult* czi(cResultHandler* a, std.@string* name, std.@string* title, int align, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool scrolling) {
    internalWindowStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 13;
    data = (internalWindowStruct*)@new(16);
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!bol(name)) {
      int nameBuf = (int)dbh(cjd(name) + 1);
      *(int*)data = nameBuf;
      strcpy((sbyte*)*(int*)data, cif(name));
    }

    if (!bol(title)) {
      int titleBuf = (int)dbh(cjd(title) + 1);
      *(int*)((uint)data + 4) = titleBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(title));
    }

    *(int*)((uint)data + 8) = align;
    *(sbyte*)((uint)data + 12) = (sbyte)(scrolling ? 1 : 0);
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  public static mxpResult* czj(cResultHandler* a, std.@string* name) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 14;
    buf = null;
    if (!bol(name)) {
      buf = (sbyte*)dbh(cjd(name) + 1);
      strcpy(buf, cif(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* czk(cResultHandler* a, std.@string* name) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 15;
    buf = null;
    if (!bol(name)) {
      buf = (sbyte*)dbh(cjd(name) + 1);
      strcpy(buf, cif(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Code 16. moveStruct holds x at 0 and y at 4 and owns no strings, so freeing it is a single
  /// delete.
  /// </summary>
  public static mxpResult* czl(cResultHandler* a, int x, int y) {
    moveStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 16;
    data = (moveStruct*)@new(8);
    *(int*)data = x;
    *(int*)((uint)data + 4) = y;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 17. The bool is stored directly in the payload slot as 0 or 1, and the free path skips
  /// it.
  /// </summary>
  public static mxpResult* czm(cResultHandler* a, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool restofframe) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 17;
    *(int*)((uint)res + 4) = restofframe ? 1 : 0;

    return res;
  }

  /// <summary>
  /// Code 18. relocateStruct holds the copied server at 0 and the port at 4.
  /// </summary>
  public static mxpResult* czn(cResultHandler* a, std.@string* server, int port) {
    relocateStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 18;
    data = (relocateStruct*)@new(8);
    *(int*)data = 0;
    if (!bol(server)) {
      int serverBuf = (int)dbh(cjd(server) + 1);
      *(int*)data = serverBuf;
      strcpy((sbyte*)*(int*)data, cif(server));
    }

    *(int*)((uint)data + 4) = port;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Code 19. The bool is stored inline like code 17.
  /// </summary>
  public static mxpResult* czo(cResultHandler* a, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool username) {
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 19;
    *(int*)((uint)res + 4) = username ? 1 : 0;

    return res;
  }

  /// <summary>
  /// Code 20. imageStruct layout: fname 0, url 4, type 8, then height, width, hspace, vspace and
  /// align at 12 to 28.
  /// </summary>
  public static mxpResult* czp(cResultHandler* a, std.@string* fname, std.@string* url, std.@string* type, int height, int width, int hspace, int vspace, int align) {
    imageStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 20;
    data = (imageStruct*)@new(32);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!bol(fname)) {
      int fnameBuf = (int)dbh(cjd(fname) + 1);
      *(int*)data = fnameBuf;
      strcpy((sbyte*)*(int*)data, cif(fname));
    }

    if (!bol(url)) {
      int urlBuf = (int)dbh(cjd(url) + 1);
      *(int*)((uint)data + 4) = urlBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(url));
    }

    if (!bol(type)) {
      int typeBuf = (int)dbh(cjd(type) + 1);
      *(int*)((uint)data + 8) = typeBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), cif(type));
    }

    *(int*)((uint)data + 12) = height;
    *(int*)((uint)data + 16) = width;
    *(int*)((uint)data + 20) = hspace;
    *(int*)((uint)data + 24) = vspace;
    *(int*)((uint)data + 28) = align;
    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  public static mxpResult* czq(cResultHandler* a, std.@string* name) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 21;
    buf = null;
    if (!bol(name)) {
      buf = (sbyte*)dbh(cjd(name) + 1);
      strcpy(buf, cif(name));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Code 23. statStruct layout: variable 0, maxvariable 4, caption 8.
  /// </summary>
  public static mxpResult* czs(cResultHandler* a, std.@string* variable, std.@string* maxvariable, std.@string* caption) {
    statStruct* data;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = 23;
    data = (statStruct*)@new(12);
    *(int*)((uint)data + 8) = 0;
    *(int*)((uint)data + 4) = 0;
    *(int*)data = 0;
    if (!bol(variable)) {
      int variableBuf = (int)dbh(cjd(variable) + 1);
      *(int*)data = variableBuf;
      strcpy((sbyte*)*(int*)data, cif(variable));
    }

    if (!bol(maxvariable)) {
      int maxBuf = (int)dbh(cjd(maxvariable) + 1);
      *(int*)((uint)data + 4) = maxBuf;
      strcpy((sbyte*)*(int*)((uint)data + 4), cif(maxvariable));
    }

    if (!bol(caption)) {
      int captionBuf = (int)dbh(cjd(caption) + 1);
      *(int*)((uint)data + 8) = captionBuf;
      strcpy((sbyte*)*(int*)((uint)data + 8), cif(caption));
    }

    *(int*)((uint)res + 4) = (int)data;
    return res;
  }

  /// <summary>
  /// Error results use the negative code -1 and warnings use -2, which keeps them apart from all
  /// content codes.
  /// </summary>
  public static mxpResult* czt(cResultHandler* a, std.@string* error) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = -1;
    buf = null;
    if (!bol(error)) {
      buf = (sbyte*)dbh(cjd(error) + 1);
      strcpy(buf, cif(error));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  public static mxpResult* czu(cResultHandler* a, std.@string* warning) {
    sbyte* buf;
    mxpResult* res = (mxpResult*)@new(8);
    *(int*)res = -2;
    buf = null;
    if (!bol(warning)) {
      buf = (sbyte*)dbh(cjd(warning) + 1);
      strcpy(buf, cif(warning));
    }

    *(int*)((uint)res + 4) = (int)buf;
    return res;
  }

  /// <summary>
  /// Frees a result and everything it owns. Each case label is the result's type code plus 2: code
  /// -2 is case 0, code 1 is case 3, code 23 is case 25. A null result is ignored.
  /// </summary>
  public static void czw(cResultHandler* a, mxpResult* res) {
    if (res == null) {
    }
    else {
      // Subtracting -2 shifts the codes, which start at -2, so the labels start at 0.
      switch (*(int*)res - (-2)) {
        // These codes (-2, -1, 1, 8, 9, 14, 15, 21) carry one copied string as their payload, so
        // one buffer is freed.
        case 0:
        case 1:
        case 3:
        case 10:
        case 11:
        case 16:
        case 17:
        case 23:
          dbg((void*)*(int*)((uint)res + 4));
          break;

        // Code 0 has a null payload and nothing to free.
        case 2:
          break;

        // Code 2's payload is the 4-byte int block made by cyx.
        case 4:
          dbg((void*)*(int*)((uint)res + 4));
          break;

        // Code 3: the flag name at offset 4 is freed before the flagStruct that holds it.
        case 5:
          {
            flagStruct* flag = (flagStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)((uint)flag + 4));
            delete(flag);
          }
          break;

        case 6:
          {
            varStruct* variable = (varStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)variable);
            dbg((void*)*(int*)((uint)variable + 4));
            delete(variable);
          }
          break;

        case 7:
          {
            formatStruct* format = (formatStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)((uint)format + 8));
            delete(format);
          }
          break;

        case 8:
          {
            linkStruct* link = (linkStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)link);
            dbg((void*)*(int*)((uint)link + 12));
            dbg((void*)*(int*)((uint)link + 8));
            dbg((void*)*(int*)((uint)link + 4));
            delete(link);
          }
          break;

        case 9:
          {
            sendStruct* send = (sendStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)send);
            dbg((void*)*(int*)((uint)send + 4));
            dbg((void*)*(int*)((uint)send + 12));
            dbg((void*)*(int*)((uint)send + 8));
            delete(send);
          }
          break;

        // Code 10 has a null payload.
        case 12:
          break;

        case 13:
          {
            soundStruct* sound = (soundStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)((uint)sound + 4));
            dbg((void*)*(int*)((uint)sound + 28));
            dbg((void*)*(int*)((uint)sound + 8));
            delete(sound);
          }
          break;

        case 14:
          {
            windowStruct* window = (windowStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)window);
            dbg((void*)*(int*)((uint)window + 4));
            delete(window);
          }
          break;

        case 15:
          {
            internalWindowStruct* internalWindow = (internalWindowStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)internalWindow);
            dbg((void*)*(int*)((uint)internalWindow + 4));
            delete(internalWindow);
          }
          break;

        case 18:
          {
            moveStruct* move = (moveStruct*)*(int*)((uint)res + 4);
            delete(move);
          }
          break;

        // Codes 17 and 19 store a 0/1 value in the payload slot, not a pointer, so freeing it
        // would be wrong.
        case 19:
          break;

        case 20:
          {
            relocateStruct* relocate = (relocateStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)relocate);
            delete(relocate);
          }
          break;

        // Code 19: inline 0/1 value, see above.
        case 21:
          break;

        case 22:
          {
            imageStruct* image = (imageStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)image);
            dbg((void*)*(int*)((uint)image + 4));
            dbg((void*)*(int*)((uint)image + 8));
            delete(image);
          }
          break;

        case 24:
          {
            gaugeStruct* gauge = (gaugeStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)gauge);
            dbg((void*)*(int*)((uint)gauge + 4));
            dbg((void*)*(int*)((uint)gauge + 8));
            delete(gauge);
          }
          break;

        case 25:
          {
            statStruct* stat = (statStruct*)*(int*)((uint)res + 4);
            dbg((void*)*(int*)stat);
            dbg((void*)*(int*)((uint)stat + 4));
            dbg((void*)*(int*)((uint)stat + 8));
            delete(stat);
          }
          break;
      }

      // The 8-byte result itself is always freed last, after its payload, because the payload
      // pointer is read from it.
      delete(res);
    }
  }

  [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool czx(std.result_list* a) {
    return *(int*)((uint)a + 8) == 0;
  }

  /// <summary>
  /// Returns 1 whatever the reason code, so the loader always treats the call as successful.
  /// </summary>
  public static int DllMain(HINSTANCE__* hModule, uint dwReason, void* lpvReserved) {
    System.Console.WriteLine("DllMain is called...");
    return 1;
  }

  /// <summary>
  /// Runs the destructor and frees the memory only when bit 0 of flags is set. The returned pointer
  /// is the same address either way, so it must not be used after a freeing call.
  /// </summary>
  public static void* dab(cMXPProcessor* a, uint flags) {
    coi(a);
    if ((flags & 1) != 0) {
      delete(a);
    }

    return a;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.hd* dac(std.hd* a, std.hd* __unnamed000) {
    return a;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std._DebugHeapString* dad(std._DebugHeapString* a, std._DebugHeapString* _Right) {
    dai((std.debug_heap_basic_string*)a, (std.debug_heap_basic_string*)_Right);
    return a;
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std._Timevec* dae(std._Timevec* a, std._Timevec* _Right) {
    daf(a, _Right);
    return a;
  }

  /// <summary>
  /// Moves the pointer word and zeroes the source, so only the destination still refers to it.
  /// </summary>
  public static std._Timevec* daf(std._Timevec* a, std._Timevec* _Right) {
    *(int*)a = *(int*)_Right;
    *(int*)_Right = 0;
    return a;
  }

  /// <summary>
  /// Copies the pointer word and then passes the copy to dag.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName()]
  public static std.locale* dah(std.locale* a, std.locale* _Right) {
    *(int*)a = *(int*)_Right;
    dag(*(int*)a);
    return a;
  }

  public static void daj(std.debug_heap_basic_string* a) {
    dam(a, true, 0);
  }

  [System.Runtime.CompilerServices.SpecialName()]
  public static std.hl* dak(std.hl* a, std.hl* other) {
    cid((std.bl*)a, (std.bl*)other);
    return a;
  }
}
