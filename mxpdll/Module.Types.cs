// The native MXP library's types that the decompiled Module*.cs code names. The code only uses
// them as pointer targets (fields are reached by raw byte offsets), so each is an opaque empty
// struct; std holds the C++ standard library's template instantiations under their decompiled names.
internal struct _s__ThrowInfo { }
internal struct cElementManager { }
internal struct cEntityManager { }
internal struct chunk { }
internal struct closingTag { }
internal struct cMXPParser { }
internal struct cMXPProcessor { }
internal struct cMXPState { }
internal struct cResultHandler { }
internal struct flagStruct { }
internal struct formatStruct { }
internal struct gaugeStruct { }
internal struct HINSTANCE__ { }
internal struct imageStruct { }
internal struct internalWindowStruct { }
internal struct linkStruct { }
internal struct moveStruct { }
internal struct mxpResult { }
internal struct relocateStruct { }
internal struct RGB { }
internal struct sElement { }
internal struct sElementPart { }
internal struct sendStruct { }
internal struct sInternalElement { }
internal struct soundStruct { }
internal struct sParam { }
internal struct statStruct { }
internal struct varStruct { }
internal struct windowStruct { }

namespace std
{
    internal struct exception { }
    internal struct _DebugHeapString { }
    internal struct _DebugHeapTag_t { }
    internal struct _Lockit { }
    internal struct _String_base { }
    internal struct _Timevec { }
    internal struct al
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct ap
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct aq
    {
        internal struct const_iterator { }
    }
    internal struct az
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct bidirectional_iterator_tag { }
    internal struct bk
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct bl { }
    internal struct bn
    {
        internal struct _Node { }
    }
    internal struct bp
    {
        internal struct _Node { }
    }
    internal struct br { }
    internal struct bs { }
    internal struct bv { }
    internal struct ca { }
    internal struct ce { }
    internal struct cf { }
    internal struct cj
    {
        internal struct _Node { }
    }
    internal struct cl { }
    internal struct cn { }
    internal struct cy { }
    internal struct d
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct e { }
    internal struct eo { }
    internal struct ep
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct eq { }
    internal struct et
    {
        internal struct _Node { }
    }
    internal struct ew { }
    internal struct ex { }
    internal struct ez { }
    internal struct f { }
    internal struct fe { }
    internal struct ff
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct fh
    {
        internal struct _Node { }
    }
    internal struct fj { }
    internal struct fl { }
    internal struct fm { }
    internal struct fn
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct fo
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct g { }
    internal struct gf { }
    internal struct gg
    {
        internal struct _Node { }
    }
    internal struct gh { }
    internal struct gi
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct gj { }
    internal struct gm { }
    internal struct go { }
    internal struct gp
    {
        internal struct _Node { }
    }
    internal struct gr
    {
        internal struct _Node { }
    }
    internal struct gu { }
    internal struct gw { }
    internal struct gx { }
    internal struct gz { }
    internal struct ha { }
    internal struct hc { }
    internal struct hd { }
    internal struct hl { }
    internal struct hm { }
    internal struct i { }
    internal struct j
    {
        internal struct const_iterator { }
        internal struct iterator { }
    }
    internal struct locale { }
}
