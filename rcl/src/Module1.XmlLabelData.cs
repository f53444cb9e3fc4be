/*
 * Reads and writes fields of label XML data objects at fixed byte offsets from the pointer each
 * routine receives, so every offset here must agree with the layout used wherever else these types
 * are accessed. Index setters on content and data objects write the value into the outer object
 * and also into the list or CXMLIntData embedded at offset 12, which keeps two copies of the same
 * number in step. Each mode-settings type has a loader that fills its fields from the
 * CRPBinParsing object returned by dgo, and an apply routine that sends those fields to the object
 * reached from a CFATInstance through dgz and djr. Paired growth and allocation routines serve the
 * vectors of 4-byte pointers: one proposes a larger capacity and the other allocates storage for a
 * given count.
 */
#pragma warning disable 626, 169, 628

internal partial class Module1 {
    internal static unsafe void ccu(CXMLIntData* c) {
    }
    
    /// <summary>
    /// Stores Strict in the byte at offset 72.
    /// </summary>
    internal static unsafe void ccv(CXMLIntData* c,
                                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool Strict) {
        *(bool*)(((uint)(c) + 72)) = Strict;
    }
    
    /// <summary>
    /// Writes Allowed as a single byte at offset 73, between the Strict byte at 72 and the byte at
    /// 74 set by cdb, so neither neighbouring flag is touched.
    /// </summary>
    internal static unsafe void ccw(CXMLIntData* c,
                                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool Allowed) {
        *(bool*)(((uint)(c) + 73)) = Allowed;
    }
    
    /// <summary>
    /// Stores Index and SubIndex as 32-bit ints at offsets 76 and 80. When cji reaches this through
    /// the CXMLIntData embedded 12 bytes into a CXMLIntModuleModeData, they land at bytes 88 and 92
    /// of that outer object. A uint above 2147483647 is stored by its bit pattern and reads back
    /// negative as an int.
    /// </summary>
    internal static unsafe void ccy(CXMLIntData* c,
                                    uint Index,
                                    uint SubIndex) {
        *(int*)(((uint)(c) + 76)) = ((int)(Index));
        *(int*)(((uint)(c) + 80)) = ((int)(SubIndex));
    }
    
    /// <summary>
    /// Stores Index at offset 84. Through cjh, which passes the object embedded at offset 12, this
    /// becomes byte 96 of the CXMLIntModuleModeData.
    /// </summary>
    internal static unsafe void ccz(CXMLIntData* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 84)) = ((int)(Index));
    }
    
    /// <summary>
    /// Sets the byte at offset 74, the third of the adjacent flag bytes that begin at 72.
    /// </summary>
    internal static unsafe void cdb(CXMLIntData* c,
                                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool Created) {
        *(bool*)(((uint)(c) + 74)) = Created;
    }
    
    /// <summary>
    /// Forwards the same pointer to cdo. cdf, cdh, cdj, cdl and cdm below follow the same one-call
    /// pattern for their own types.
    /// </summary>
    internal static unsafe void cdd(std.gh* c) {
        cdo(c);
    }
    
    internal static unsafe void cdf(std.gi* c) {
        cdp(c);
    }
    
    internal static unsafe void cdh(std.gj* c) {
        cdq(c);
    }
    
    internal static unsafe void cdj(std.gk* c) {
        cdr(c);
    }
    
    internal static unsafe void cdl(std.gl* c) {
        cds(c);
    }
    
    internal static unsafe void cdm(std.gm* c) {
        cdt(c);
    }
    
    /// <summary>
    /// Frees only when the pointer held in the first 4 bytes differs from the address 4 bytes into
    /// the object itself. For an object at address A, a stored value of A + 4 means the inline area
    /// is still in use, so nothing is released; any other value goes to cdu.
    /// </summary>
    internal static unsafe void cdn(ATL.gn* c) {
        if ((*(int*)(c) != (((uint)(c)) + 4))) {
            cdu(c);
        }
    }
    
    /// <summary>
    /// Passes the pointer stored in the first 4 bytes to free. When reached through cdn, the inline
    /// area at offset 4 is not passed to free.
    /// </summary>
    internal static unsafe void cdu(ATL.gn* c) {
        free((void*)(*(int*)(c)));
    }
    
    /// <summary>
    /// Takes a _First/_Last range and does nothing with it. Every range-taking method of this shape
    /// in the file has an empty body.
    /// </summary>
    internal static unsafe void cdv(std.gh* c,
                                    void** _First,
                                    void** _Last) {
    }
    
    internal static unsafe void cdx(std.gi* c,
                                    CXMLIntNewline** _First,
                                    CXMLIntNewline** _Last) {
    }
    
    internal static unsafe void cdz(std.gj* c,
                                    CXMLIntSymbol** _First,
                                    CXMLIntSymbol** _Last) {
    }
    
    internal static unsafe void ceb(std.gk* c,
                                    ATL.bi** _First,
                                    ATL.bi** _Last) {
    }
    
    internal static unsafe void ced(std.gl* c,
                                    CXMLIntBarcode** _First,
                                    CXMLIntBarcode** _Last) {
    }
    
    internal static unsafe void cef(std.gm* c,
                                    SCharDescription** _First,
                                    SCharDescription** _Last) {
    }
    
    /// <summary>
    /// Allocates nBytes with malloc and stores the result in the first 4 bytes. cdn later compares
    /// that stored pointer with the object's own address plus 4 to decide whether to free it.
    /// </summary>
    internal static unsafe void ceh(ATL.gn* c,
                                    uint nBytes) {
        char* tgt_p;
        tgt_p = ((char*)(malloc(nBytes)));
        // A null result from malloc is passed to bme with a fixed negative code before the pointer
        // is stored.
        if ((tgt_p == null)) {
            bme(-2147024882);
        }
        *(int*)(c) = ((int)(tgt_p));
    }
    
    /// <summary>
    /// Multiplies in 64 bits so the product cannot wrap, then accepts it only if it fits back into
    /// a uint. For 65536 × 65535 the product 4294901760 is returned. For 65536 × 65536 the product
    /// is 4294967296, one above the limit, so bme is called and res keeps its initial 0.
    /// </summary>
    internal static uint cen(uint tLeft,
                             uint tRight) {
        ulong tRes;
        uint res = 0;
        tRes = ((ulong)(tLeft)) * ((ulong)(tRight));
        if ((tRes <= 4294967295)) {
            res = ((uint)(tRes));
        }else {
            bme(-2147024362);
        }
        return res;
    }
    
    /// <summary>
    /// Proposes a new capacity for a vector of 4-byte slots. It takes the slot count between the
    /// words at offsets 0 and 8, adds half of it, and returns the larger of that and _Newsize. With
    /// 10 slots the grown value is 15, so a request for 12 yields 15 and a request for 20 yields
    /// 20.
    /// </summary>
    internal static unsafe uint ceq(std.gh* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        // Subtracting the two stored addresses and shifting right by 2 turns a byte distance into
        // a slot count; for example, 40 bytes gives 10 slots.
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        // Guards the addition. If growing by half would pass 1073741823 slots, the largest count
        // whose size in bytes (×4) still fits in 32 bits, the plain request is returned instead.
        // For 800000000 slots, the half (400000000) exceeds 1073741823 − 800000000 = 273741823, so
        // _Newsize comes back unchanged.
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    internal static unsafe void** cer(std.go* c,
                                      uint _Count) {
        uint _Size;
        void* _Ptr;
        // Counts above 1073741823 would push _Count * 4 past 32 bits (1073741824 × 4 =
        // 4294967296), so they are sent to bno before the multiplication.
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((void**)(_Ptr));
    }
    
    /// <summary>
    /// Applies the same half-again growth rule as ceq to another vector type.
    /// </summary>
    internal static unsafe uint ceu(std.gi* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Uses the same size-based allocator choice as cer and returns the block typed as
    /// CXMLIntNewline pointers.
    /// </summary>
    internal static unsafe CXMLIntNewline** cev(std.gp* c,
                                                uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntNewline**)(_Ptr));
    }
    
    /// <summary>
    /// Applies the half-again growth rule. With 2 slots the half is 1, giving 3, so a request for 3
    /// returns 3 and a request for 4 returns 4.
    /// </summary>
    internal static unsafe uint cey(std.gj* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates like cer, for CXMLIntSymbol pointers. A _Count of 0 returns null, so callers
    /// cannot rely on getting a non-null block.
    /// </summary>
    internal static unsafe CXMLIntSymbol** cez(std.gq* c,
                                               uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntSymbol**)(_Ptr));
    }
    
    /// <summary>
    /// Applies the growth rule. With 0 or 1 slots the half is 0, so the result is just the larger
    /// of the current count and _Newsize; for example, 1 slot and a request for 2 gives 2.
    /// </summary>
    internal static unsafe uint cfc(std.gk* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    internal static unsafe ATL.bi** cfd(std.gr* c,
                                        uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((ATL.bi**)(_Ptr));
    }
    
    /// <summary>
    /// Applies the same capacity proposal as ceq to the vector type handled by cfh.
    /// </summary>
    internal static unsafe uint cfg(std.gl* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntBarcode pointer storage with the same count limit and size thresholds as
    /// cer.
    /// </summary>
    internal static unsafe CXMLIntBarcode** cfh(std.gs* c,
                                                uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntBarcode**)(_Ptr));
    }
    
    /// <summary>
    /// Sends the double at offset 16 to dkw, on the object reached from pFATInstance through dgz
    /// and then djr. Every mode-settings apply routine in this file starts with this same call.
    /// </summary>
    internal static unsafe void cfo(CXMLIntFixedLengthModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Fills the double at offset 16 from dgc, using the CRPBinParsing returned by dgo,
    /// eParameterType.Default and the unit from bxt(bxr()). Calling this before cfo carries that
    /// default through to dkw.
    /// </summary>
    internal static unsafe void cfp(CXMLIntFixedLengthModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dgc(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void cfy(CXMLIntFixedLengthModeType* c) {
    }
    
    internal static unsafe void cfz(CXMLIntFixedLengthModeType* c) {
    }
    
    /// <summary>
    /// Sends the flag-mode double at offset 16 onward in the same way as cfo.
    /// </summary>
    internal static unsafe void cgg(CXMLIntFlagModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Works like cfp, but the default for offset 16 comes from dga rather than dgc.
    /// </summary>
    internal static unsafe void cgh(CXMLIntFlagModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dga(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void cgq(CXMLIntFlagModeType* c) {
    }
    
    internal static unsafe void cgr(CXMLIntFlagModeType* c) {
    }
    
    internal static unsafe void cgz(CXMLIntGeneralModeType* c) {
    }
    
    internal static unsafe void cha(CXMLIntGeneralModeType* c) {
    }
    
    /// <summary>
    /// Sends the horizontal-wrap double at offset 16 to dkw through dgz and djr.
    /// </summary>
    internal static unsafe void chh(CXMLIntHorizontalWrapModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Loads the offset-16 double from dft in the system unit.
    /// </summary>
    internal static unsafe void chi(CXMLIntHorizontalWrapModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dft(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void chr(CXMLIntHorizontalWrapModeType* c) {
    }
    
    internal static unsafe void chs(CXMLIntHorizontalWrapModeType* c) {
    }
    
    internal static unsafe void cia(CXMLIntModuleModeContent* c) {
    }
    
    internal static unsafe void cib(CXMLIntModuleModeContent* c) {
    }
    
    /// <summary>
    /// Records Index at offset 48, then forwards it to the CXMLIntModuleModeDataList embedded at
    /// offset 12. That list's cjs stores it at its own offset 28, which is byte 40 of this object.
    /// Writing offset 48 directly would leave byte 40 stale.
    /// </summary>
    internal static unsafe void cic(CXMLIntModuleModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 48)) = ((int)(Index));
        cjs(((CXMLIntModuleModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    /// <summary>
    /// Is the counterpart of cic: Index goes to offset 44 here and, through cju at the list's
    /// offset 24, to byte 36 of this object.
    /// </summary>
    internal static unsafe void cid(CXMLIntModuleModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 44)) = ((int)(Index));
        cju(((CXMLIntModuleModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    internal static unsafe void cil(CXMLIntModuleModeContentList* c) {
    }
    
    internal static unsafe void cim(CXMLIntModuleModeContentList* c) {
    }
    
    internal static unsafe void cip(std.hf* c) {
        ciq(c);
    }
    
    internal static unsafe void cir(std.hf* c,
                                    CXMLIntModuleModeContent** _First,
                                    CXMLIntModuleModeContent** _Last) {
    }
    
    /// <summary>
    /// Applies the half-again capacity rule to the vector type handled by cix.
    /// </summary>
    internal static unsafe uint ciw(std.hf* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntModuleModeContent pointer storage, with zero yielding null and 4096 bytes
    /// or more going to bpr.
    /// </summary>
    internal static unsafe CXMLIntModuleModeContent** cix(std.hg* c,
                                                          uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntModuleModeContent**)(_Ptr));
    }
    
    /// <summary>
    /// Sets the double at offset 104 from dfv on the parsing object returned by dgo. Unlike the
    /// settings loaders, no unit is passed.
    /// </summary>
    internal static unsafe void cjf(CXMLIntModuleModeData* c) {
        CRPBinParsing* pBinParsing;
        pBinParsing = dgo();
        (*(double*)(((uint)(c) + 104))) = dfv(pBinParsing, eParameterType.Default);
    }
    
    /// <summary>
    /// Stores Index at offset 120 and passes it to ccz on the CXMLIntData at offset 12, which
    /// writes its offset 84. As a result, byte 96 of this object holds the same value.
    /// </summary>
    internal static unsafe void cjh(CXMLIntModuleModeData* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 120)) = ((int)(Index));
        ccz(((CXMLIntData*)(((uint)(c) + 12))), Index);
    }
    
    /// <summary>
    /// Stores Index and SubIndex at offsets 112 and 116, then hands both to ccy on the embedded
    /// CXMLIntData, which places copies at bytes 88 and 92. Changing one pair without the other
    /// leaves them disagreeing.
    /// </summary>
    internal static unsafe void cji(CXMLIntModuleModeData* c,
                                    uint Index,
                                    uint SubIndex) {
        *(int*)(((uint)(c) + 112)) = ((int)(Index));
        *(int*)(((uint)(c) + 116)) = ((int)(SubIndex));
        ccy(((CXMLIntData*)(((uint)(c) + 12))), Index, SubIndex);
    }
    
    internal static unsafe void cjq(CXMLIntModuleModeDataList* c) {
    }
    
    internal static unsafe void cjr(CXMLIntModuleModeDataList* c) {
    }
    
    /// <summary>
    /// Writes Index at offset 28; cic reaches this through the list embedded 12 bytes into its
    /// content object.
    /// </summary>
    internal static unsafe void cjs(CXMLIntModuleModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 28)) = ((int)(Index));
    }
    
    /// <summary>
    /// Writes Index at offset 24, the slot that cid fills.
    /// </summary>
    internal static unsafe void cju(CXMLIntModuleModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 24)) = ((int)(Index));
    }
    
    internal static unsafe void cjw(std.hk* c) {
        cjx(c);
    }
    
    internal static unsafe void cjy(std.hk* c,
                                    CXMLIntModuleModeData** _First,
                                    CXMLIntModuleModeData** _Last) {
    }
    
    /// <summary>
    /// Grows the capacity by half of the current slot count, falling back to _Newsize when the sum
    /// would pass 1073741823.
    /// </summary>
    internal static unsafe uint ckd(std.hk* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntModuleModeData pointer storage by the same count check and size thresholds
    /// as cer.
    /// </summary>
    internal static unsafe CXMLIntModuleModeData** cke(std.hl* c,
                                                       uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntModuleModeData**)(_Ptr));
    }
    
    /// <summary>
    /// Applies module-mode settings: the double at offset 16 through dkw, then the bytes at 24 and
    /// 25 through dkz and dky, each counted as true when non-zero. Each call resolves its target
    /// again through dgz and djr.
    /// </summary>
    internal static unsafe void ckl(CXMLIntModuleModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
        dkz(djr(dgz(pFATInstance)), ((*(byte*)(((uint)(c) + 24))) != 0));
        dky(djr(dgz(pFATInstance)), ((*(byte*)(((uint)(c) + 25))) != 0));
    }
    
    /// <summary>
    /// Loads the double at offset 16 from dfu in the system unit, and the flag at offset 24 from
    /// dgl on a fresh dgo result. The byte at 25, which ckl forwards to dky, is not set here and
    /// keeps its prior value.
    /// </summary>
    internal static unsafe void ckm(CXMLIntModuleModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfu(pBinParsing, eParameterType.Default, eSystemUnit);
        (*(bool*)(((uint)(c) + 24))) = dgl(dgo());
    }
    
    internal static unsafe void ckv(CXMLIntModuleModeType* c) {
    }
    
    internal static unsafe void ckw(CXMLIntModuleModeType* c) {
    }
    
    internal static unsafe void cle(CXMLIntNewline* c) {
    }
    
    internal static unsafe void clf(CXMLIntNewline* c) {
    }
    
    internal static unsafe void cln(CXMLIntPatchPanelModeContent* c) {
    }
    
    internal static unsafe void clo(CXMLIntPatchPanelModeContent* c) {
    }
    
    /// <summary>
    /// Returns the address of the data list embedded at offset 12, not a copy, so changes made
    /// through the returned pointer alter this object.
    /// </summary>
    internal static unsafe CXMLIntPatchPanelModeDataList* clp(CXMLIntPatchPanelModeContent* c) {
        return ((CXMLIntPatchPanelModeDataList*)(((uint)(c) + 12)));
    }
    
    /// <summary>
    /// Works like cic for patch-panel content: Index is stored at offset 48 and, through cmz at the
    /// list's offset 28, at byte 40.
    /// </summary>
    internal static unsafe void clq(CXMLIntPatchPanelModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 48)) = ((int)(Index));
        cmz(((CXMLIntPatchPanelModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    /// <summary>
    /// Stores Index at offset 44 and, through cmy at the list's offset 24, at byte 36.
    /// </summary>
    internal static unsafe void clr(CXMLIntPatchPanelModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 44)) = ((int)(Index));
        cmy(((CXMLIntPatchPanelModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    internal static unsafe void clz(CXMLIntPatchPanelModeContentList* c) {
    }
    
    /// <summary>
    /// Stores PortCount at offset 24 of the content list. The settings object keeps its own port
    /// count at offset 28 through cnv and cnu, and nothing here links the two.
    /// </summary>
    internal static unsafe void cmc(CXMLIntPatchPanelModeContentList* c,
                                    int PortCount) {
        *(int*)(((uint)(c) + 24)) = PortCount;
    }
    
    internal static unsafe void cmf(std.ho* c) {
        cmg(c);
    }
    
    internal static unsafe void cmh(std.ho* c,
                                    CXMLIntPatchPanelModeContent** _First,
                                    CXMLIntPatchPanelModeContent** _Last) {
    }
    
    /// <summary>
    /// Proposes a grown capacity for the vector type handled by cmn, using the same half-again
    /// rule.
    /// </summary>
    internal static unsafe uint cmm(std.ho* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntPatchPanelModeContent pointer storage; counts above 1073741823 are sent to
    /// bno first.
    /// </summary>
    internal static unsafe CXMLIntPatchPanelModeContent** cmn(std.hp* c,
                                                              uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntPatchPanelModeContent**)(_Ptr));
    }
    
    internal static unsafe void cmv(CXMLIntPatchPanelModeDataList* c) {
    }
    
    internal static unsafe void cmw(CXMLIntPatchPanelModeDataList* c) {
    }
    
    /// <summary>
    /// Returns how many 4-byte entries lie between the addresses stored at offsets 12 and 16. A gap
    /// of 20 bytes gives 5, and equal addresses give 0.
    /// </summary>
    internal static unsafe uint cmx(CXMLIntPatchPanelModeDataList* c) {
        return ((uint)(((*(int*)(((uint)(c) + 16))) - (*(int*)(((uint)(c) + 12)))) >> 2));
    }
    
    /// <summary>
    /// Writes the offset-24 index that clr forwards.
    /// </summary>
    internal static unsafe void cmy(CXMLIntPatchPanelModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 24)) = ((int)(Index));
    }
    
    /// <summary>
    /// Writes the offset-28 index that clq forwards.
    /// </summary>
    internal static unsafe void cmz(CXMLIntPatchPanelModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 28)) = ((int)(Index));
    }
    
    internal static unsafe void cnc(std.ht* c) {
        cnd(c);
    }
    
    internal static unsafe void cne(std.ht* c,
                                    CXMLIntData** _First,
                                    CXMLIntData** _Last) {
    }
    
    /// <summary>
    /// Applies the same growth rule to the vector type handled by cnk.
    /// </summary>
    internal static unsafe uint cnj(std.ht* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntData pointer storage with the same thresholds as cer.
    /// </summary>
    internal static unsafe CXMLIntData** cnk(std.hu* c,
                                             uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntData**)(_Ptr));
    }
    
    /// <summary>
    /// Applies patch-panel settings: the double at offset 16 through dkw and the byte at 24 through
    /// dky. Unlike ckl, there is no dkz call.
    /// </summary>
    internal static unsafe void cnr(CXMLIntPatchPanelModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
        dky(djr(dgz(pFATInstance)), ((*(byte*)(((uint)(c) + 24))) != 0));
    }
    
    /// <summary>
    /// Loads the double at offset 16 from dfw and the flag at offset 24 from dgm. The port count at
    /// offset 28 is left as it was.
    /// </summary>
    internal static unsafe void cns(CXMLIntPatchPanelModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfw(pBinParsing, eParameterType.Default, eSystemUnit);
        (*(bool*)(((uint)(c) + 24))) = dgm(dgo());
    }
    
    /// <summary>
    /// Returns the port count that cnv stores at offset 28.
    /// </summary>
    internal static unsafe int cnu(CXMLIntPatchPanelModeSettings* c) {
        return *(int*)(((uint)(c) + 28));
    }
    
    internal static unsafe void cnv(CXMLIntPatchPanelModeSettings* c,
                                    int PortCount) {
        *(int*)(((uint)(c) + 28)) = PortCount;
    }
    
    internal static unsafe void cod(CXMLIntPatchPanelModeType* c) {
    }
    
    internal static unsafe void coe(CXMLIntPatchPanelModeType* c) {
    }
    
    /// <summary>
    /// Sends the self-lam double at offset 16 to dkw.
    /// </summary>
    internal static unsafe void col(CXMLIntSelfLamModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Loads the self-lam offset-16 double from dfx in the system unit.
    /// </summary>
    internal static unsafe void com(CXMLIntSelfLamModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfx(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void cov(CXMLIntSelfLamModeType* c) {
    }
    
    internal static unsafe void cow(CXMLIntSelfLamModeType* c) {
    }
    
    /// <summary>
    /// Sets a symbol's defaults: value 0 at offset 12, extension 1 at offset 20, and the stylable
    /// byte at 16 set to 1, which cpk reads back as true.
    /// </summary>
    internal static unsafe void cpe(CXMLIntSymbol* c) {
        *(int*)(((uint)(c) + 12)) = 0;
        *(int*)(((uint)(c) + 20)) = 1;
        *(sbyte*)(((uint)(c) + 16)) = 1;
    }
    
    internal static unsafe void cpg(CXMLIntSymbol* c,
                                    int Value) {
        *(int*)(((uint)(c) + 12)) = Value;
    }
    
    internal static unsafe void cph(CXMLIntSymbol* c,
                                    [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool Stylable) {
        *(bool*)(((uint)(c) + 16)) = Stylable;
    }
    
    internal static unsafe void cpi(CXMLIntSymbol* c,
                                    int Extension) {
        *(int*)(((uint)(c) + 20)) = Extension;
    }
    
    internal static unsafe int cpj(CXMLIntSymbol* c) {
        return *(int*)(((uint)(c) + 12));
    }
    
    /// <summary>
    /// Any non-zero byte at offset 16 counts as true, so the 1 written by cpe, or true written by
    /// cph, reads back as true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool cpk(CXMLIntSymbol* c) {
        return ((*(byte*)(((uint)(c) + 16))) != 0);
    }
    
    internal static unsafe int cpl(CXMLIntSymbol* c) {
        return *(int*)(((uint)(c) + 20));
    }
    
    internal static unsafe void cpt(CXMLIntTerminalBlockModeContent* c) {
    }
    
    internal static unsafe void cpu(CXMLIntTerminalBlockModeContent* c) {
    }
    
    /// <summary>
    /// Returns the address of the terminal-block data list embedded at offset 12; edits through it
    /// change this object.
    /// </summary>
    internal static unsafe CXMLIntTerminalBlockModeDataList* cpv(CXMLIntTerminalBlockModeContent* c) {
        return ((CXMLIntTerminalBlockModeDataList*)(((uint)(c) + 12)));
    }
    
    /// <summary>
    /// Stores Index at offset 48 and, through crf at the list's offset 28, at byte 40 of this
    /// object.
    /// </summary>
    internal static unsafe void cpw(CXMLIntTerminalBlockModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 48)) = ((int)(Index));
        crf(((CXMLIntTerminalBlockModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    /// <summary>
    /// Stores Index at offset 44 and, through cre at the list's offset 24, at byte 36.
    /// </summary>
    internal static unsafe void cpx(CXMLIntTerminalBlockModeContent* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 44)) = ((int)(Index));
        cre(((CXMLIntTerminalBlockModeDataList*)(((uint)(c) + 12))), Index);
    }
    
    internal static unsafe void cqf(CXMLIntTerminalBlockModeContentList* c) {
    }
    
    /// <summary>
    /// Stores TerminalCount at offset 24 of the content list. CXMLIntTerminalBlockModeSettings
    /// holds a separate count at its own offset 24, set by crr and read by crq.
    /// </summary>
    internal static unsafe void cqi(CXMLIntTerminalBlockModeContentList* c,
                                    int TerminalCount) {
        *(int*)(((uint)(c) + 24)) = TerminalCount;
    }
    
    internal static unsafe void cql(std.hy* c) {
        cqm(c);
    }
    
    internal static unsafe void cqn(std.hy* c,
                                    CXMLIntTerminalBlockModeContent** _First,
                                    CXMLIntTerminalBlockModeContent** _Last) {
    }
    
    /// <summary>
    /// Applies the half-again capacity rule to the vector type handled by cqt.
    /// </summary>
    internal static unsafe uint cqs(std.hy* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLIntTerminalBlockModeContent pointer storage, returning null for a count of 0.
    /// </summary>
    internal static unsafe CXMLIntTerminalBlockModeContent** cqt(std.hz* c,
                                                                 uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLIntTerminalBlockModeContent**)(_Ptr));
    }
    
    internal static unsafe void crb(CXMLIntTerminalBlockModeDataList* c) {
    }
    
    internal static unsafe void crc(CXMLIntTerminalBlockModeDataList* c) {
    }
    
    /// <summary>
    /// Counts the 4-byte entries between the addresses at offsets 12 and 16; for example, a 12-byte
    /// gap gives 3.
    /// </summary>
    internal static unsafe uint crd(CXMLIntTerminalBlockModeDataList* c) {
        return ((uint)(((*(int*)(((uint)(c) + 16))) - (*(int*)(((uint)(c) + 12)))) >> 2));
    }
    
    internal static unsafe void cre(CXMLIntTerminalBlockModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 24)) = ((int)(Index));
    }
    
    internal static unsafe void crf(CXMLIntTerminalBlockModeDataList* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 28)) = ((int)(Index));
    }
    
    /// <summary>
    /// Applies terminal-block settings: the double at offset 16 through dkw and the byte at 28
    /// through dky. The int at offset 24 is the terminal count and is not sent.
    /// </summary>
    internal static unsafe void crn(CXMLIntTerminalBlockModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
        dky(djr(dgz(pFATInstance)), ((*(byte*)(((uint)(c) + 28))) != 0));
    }
    
    /// <summary>
    /// Loads the double at offset 16 from dfy, the same source that csi and cta use. The byte at 28
    /// that crn forwards is not set here.
    /// </summary>
    internal static unsafe void cro(CXMLIntTerminalBlockModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfy(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    /// <summary>
    /// Returns the terminal count that crr stores at offset 24.
    /// </summary>
    internal static unsafe int crq(CXMLIntTerminalBlockModeSettings* c) {
        return *(int*)(((uint)(c) + 24));
    }
    
    internal static unsafe void crr(CXMLIntTerminalBlockModeSettings* c,
                                    int TerminalCount) {
        *(int*)(((uint)(c) + 24)) = TerminalCount;
    }
    
    internal static unsafe void crz(CXMLIntTerminalBlockModeType* c) {
    }
    
    internal static unsafe void csa(CXMLIntTerminalBlockModeType* c) {
    }
    
    /// <summary>
    /// Sends the vertical-mode double at offset 16 to dkw.
    /// </summary>
    internal static unsafe void csh(CXMLIntVerticalModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Loads the vertical-mode offset-16 double from dfy in the system unit.
    /// </summary>
    internal static unsafe void csi(CXMLIntVerticalModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfy(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void csr(CXMLIntVerticalModeType* c) {
    }
    
    internal static unsafe void css(CXMLIntVerticalModeType* c) {
    }
    
    /// <summary>
    /// Sends the vertical-wrap double at offset 16 to dkw.
    /// </summary>
    internal static unsafe void csz(CXMLIntVerticalWrapModeSettings* c,
                                    CFATInstance* pFATInstance) {
        dkw(djr(dgz(pFATInstance)), *(double*)(((uint)(c) + 16)));
    }
    
    /// <summary>
    /// Loads the vertical-wrap offset-16 double from dfy, as cro and csi do.
    /// </summary>
    internal static unsafe void cta(CXMLIntVerticalWrapModeSettings* c) {
        CRPBinParsing* pBinParsing;
        eUnit eSystemUnit;
        pBinParsing = dgo();
        eSystemUnit = bxt(bxr());
        (*(double*)(((uint)(c) + 16))) = dfy(pBinParsing, eParameterType.Default, eSystemUnit);
    }
    
    internal static unsafe void ctj(CXMLIntVerticalWrapModeType* c) {
    }
    
    internal static unsafe void ctk(CXMLIntVerticalWrapModeType* c) {
    }
    
    internal static unsafe void ctr(CXMLSymbol* c) {
    }
    
    internal static unsafe void cts(CXMLSymbol* c) {
    }
    
    /// <summary>
    /// Calls the two-argument ctu overload with a zero byte as the second argument.
    /// </summary>
    internal static unsafe void ctu(CXMLSymbol* c) {
        ctu(c, ((byte)(0)));
    }
    
    internal static unsafe void cue(CXMLSymbolCharacter* c) {
    }
    
    /// <summary>
    /// Stores the code as a 32-bit int at offset 16. cuk reads it back as a uint, so codes above
    /// 2147483647 survive by bit pattern; for example, 4294967295 is stored as -1 and returned as
    /// 4294967295.
    /// </summary>
    internal static unsafe void cui(CXMLSymbolCharacter* c,
                                    uint CharacterCode) {
        *(int*)(((uint)(c) + 16)) = ((int)(CharacterCode));
    }
    
    /// <summary>
    /// Writes two bytes at offset 12; the ushort parameter limits Index to 0–65535.
    /// </summary>
    internal static unsafe void cuj(CXMLSymbolCharacter* c,
                                    ushort Index) {
        *(ushort*)(((uint)(c) + 12)) = Index;
    }
    
    internal static unsafe uint cuk(CXMLSymbolCharacter* c) {
        return ((uint)((*(int*)(((uint)(c) + 16)))));
    }
    
    internal static unsafe void cuq(CXMLSymbolCharacterList* c) {
    }
    
    /// <summary>
    /// Writes the list's 16-bit Index at offset 12, the same offset that cuj uses on a character.
    /// </summary>
    internal static unsafe void cuu(CXMLSymbolCharacterList* c,
                                    ushort Index) {
        *(ushort*)(((uint)(c) + 12)) = Index;
    }
    
    /// <summary>
    /// Returns the address of slot _Pos in the pointer array whose start is held in the first 4
    /// bytes; for example, _Pos 3 is three pointer-sized steps past the start. No range check is
    /// made, so _Pos must stay below the element count.
    /// </summary>
    internal static unsafe CXMLSymbolCharacter** cux(std.ie* c,
                                                     uint _Pos) {
        return (((CXMLSymbolCharacter**)(*(int*)(c))) + _Pos);
    }
    
    internal static unsafe void cuz(std.ie* c) {
        cva(c);
    }
    
    internal static unsafe void cvb(std.ie* c,
                                    CXMLSymbolCharacter** _First,
                                    CXMLSymbolCharacter** _Last) {
    }
    
    /// <summary>
    /// Proposes a grown capacity for the vector type handled by cvh.
    /// </summary>
    internal static unsafe uint cvg(std.ie* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLSymbolCharacter pointer storage with the same count limit and thresholds as
    /// cer.
    /// </summary>
    internal static unsafe CXMLSymbolCharacter** cvh(std.ig* c,
                                                     uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLSymbolCharacter**)(_Ptr));
    }
    
    internal static unsafe void cvp(CXMLSymbolFontSize* c) {
    }
    
    /// <summary>
    /// Pushes one font-size record into the FAT symbol. It finds the font-size entry for the size
    /// at offset 16 through dsd(dwr(dpp(pFATSymbol))), selects the character entry for the code at
    /// offset 12 with drh, and sets its colour with dqj. It then repeats the same lookup from the
    /// same fields and calls dqi with the alpha at offset 20 and the size at offset 24.
    /// </summary>
    internal static unsafe void cvs(CXMLSymbolFontSize* c,
                                    CFATSymbol* pFATSymbol) {
        CFATSymbolFontSizeList* FontSizes;
        CFATSymbolFontSize* tFontSize;
        uint cr;
        int tSymbolSize;
        int tBlue;
        int tGreen;
        int tRed;
        uint tCharacterCode;
        CFATSymbolFontSize* FontSize;
        ushort tSize;
        int tAlpha;
        tSymbolSize = *(int*)(((uint)(c) + 16));
        FontSizes = dwr(dpp(pFATSymbol));
        tFontSize = dsd(FontSizes, ((eSymbolFontSize )(tSymbolSize)));
        tCharacterCode = ((uint)((*(int*)(((uint)(c) + 12)))));
        cr = tCharacterCode;
        tBlue = *(int*)(((uint)(c) + 36));
        tGreen = *(int*)(((uint)(c) + 32));
        tRed = *(int*)(((uint)(c) + 28));
        // Each colour int is cast to byte, keeping only its low 8 bits: 255 stays 255 and 300
        // becomes 44.
        dqj(drh(tFontSize, cr), ((byte)(tRed)), ((byte)(tGreen)), ((byte)(tBlue)));
        tSymbolSize = *(int*)(((uint)(c) + 16));
        FontSizes = dwr(dpp(pFATSymbol));
        FontSize = dsd(FontSizes, ((eSymbolFontSize )(tSymbolSize)));
        tCharacterCode = ((uint)((*(int*)(((uint)(c) + 12)))));
        cr = tCharacterCode;
        tAlpha = *(int*)(((uint)(c) + 20));
        // The size int is cut to 16 bits, so 70000 becomes 4464; values up to 65535 pass
        // unchanged.
        tSize = ((ushort)((*(int*)(((uint)(c) + 24)))));
        dqi(drh(FontSize, cr), tAlpha, tSize);
    }
    
    /// <summary>
    /// Stores the character code at offset 12, the field cvs reads to select the character entry.
    /// </summary>
    internal static unsafe void cvt(CXMLSymbolFontSize* c,
                                    uint CharacterCode) {
        *(int*)(((uint)(c) + 12)) = ((int)(CharacterCode));
    }
    
    /// <summary>
    /// Stores Size as an int at offset 16; cvv returns it, and cvs uses it to choose the font-size
    /// entry.
    /// </summary>
    internal static unsafe void cvu(CXMLSymbolFontSize* c,
                                    eSymbolFontSize Size) {
        *(int*)(((uint)(c) + 16)) = ((int)(Size));
    }
    
    internal static unsafe eSymbolFontSize cvv(CXMLSymbolFontSize* c) {
        return ((eSymbolFontSize)((*(int*)(((uint)(c) + 16)))));
    }
    
    internal static unsafe void cwc(CXMLSymbolFontSizeList* c) {
    }
    
    internal static unsafe void cwd(CXMLSymbolFontSizeList* c) {
    }
    
    /// <summary>
    /// Stores the list's character code at offset 12.
    /// </summary>
    internal static unsafe void cwg(CXMLSymbolFontSizeList* c,
                                    uint CharacterCode) {
        *(int*)(((uint)(c) + 12)) = ((int)(CharacterCode));
    }
    
    internal static unsafe void cwk(std.ik* c) {
        cwl(c);
    }
    
    internal static unsafe void cwm(std.ik* c,
                                    CXMLSymbolFontSize** _First,
                                    CXMLSymbolFontSize** _Last) {
    }
    
    /// <summary>
    /// Applies the half-again growth rule to the vector type handled by cws.
    /// </summary>
    internal static unsafe uint cwr(std.ik* c,
                                    uint _Newsize) {
        uint _Size;
        uint _Oldcapacity;
        uint _Newcapacity;
        _Size = ((uint)(((*(int*)(((uint)(c) + 8))) - (*(int*)(c))) >> 2));
        _Oldcapacity = ((uint)(_Size >> 1));
        if ((_Oldcapacity > (1073741823 - _Size))) {
            return _Newsize;
        }else {
            _Newcapacity = ((uint)(_Size + _Oldcapacity));
            return (_Newcapacity) >= (_Newsize) ? _Newcapacity : _Newsize;
        }
    }
    
    /// <summary>
    /// Allocates CXMLSymbolFontSize pointer storage, sending counts above 1073741823 to bno.
    /// </summary>
    internal static unsafe CXMLSymbolFontSize** cws(std.il* c,
                                                    uint _Count) {
        uint _Size;
        void* _Ptr;
        if ((_Count > 1073741823)) {
            bno();
        }
        _Size = ((uint)(_Count * 4));
        if ((_Size >= 4096)) {
            _Ptr = bpr(_Size);
        }else if ((_Size != 0)) {
            _Ptr = @new(_Size);
        }else {
            _Ptr = null;
        }
        return ((CXMLSymbolFontSize**)(_Ptr));
    }
    
    internal static unsafe void cwy(CXMLSymbolGroup* c) {
    }
    
    /// <summary>
    /// Writes a 16-bit Index at offset 12. cxd writes a 32-bit Index at offset 16, and the two are
    /// separate fields.
    /// </summary>
    internal static unsafe void cxc(CXMLSymbolGroup* c,
                                    ushort Index) {
        *(ushort*)(((uint)(c) + 12)) = Index;
    }
    
    internal static unsafe void cxd(CXMLSymbolGroup* c,
                                    uint Index) {
        *(int*)(((uint)(c) + 16)) = ((int)(Index));
    }
    
    internal static unsafe void cxk(CXMLSymbolGroupList* c) {
    }
}
