/*
 * Unsafe accessors and helpers that reach font, symbol, character and template structures through
 * fixed byte offsets from a base pointer. Pointer lists store a begin pointer and, four bytes
 * later, an end pointer as 32-bit ints, so every count helper subtracts the two and shifts right
 * by 2. Grow helpers turn a requested slot count into a new one by adding half the current span,
 * and the matching allocate helpers convert that count into bytes and pick bpr or @new by size.
 * dps lays out a symbol by passing a running offset through its menu name, its groups and both
 * font tables in turn. dmr, dms and dmt write the style indices that dmo later reads back.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads the five one-byte fields at offsets 8 through 12 of c, passing each field's address
    /// with File to czx, and sums the results. With a null File no call is made and each field
    /// counts as 1, so the result is 5. Offsets 10, 11 and 12 are the bytes that dmr, dms and dmt
    /// fill in.
    /// </summary>
    internal static unsafe int dmo(CFATIntSubCell* c, F_FILE* File)
    {
        int value;
        if (File != null)
        {
            value = (ushort)czx((CFATBase*)c, (void*)((nint)c + 8), 1u, 1u, File);
        }
        else
        {
            value = 1;
        }
        // Each czx result is cut to 16 bits before it is added, and the running sum is cut again
        // after each addition, so the total stays within 0..65535.
        ushort num = (ushort)value;
        int value2;
        int value3;
        int value4;
        int value5;
        if (File != null)
        {
            value2 = (ushort)czx((CFATBase*)c, (void*)((nint)c + 9), 1u, 1u, File);
        }
        else
        {
            value2 = 1;
        }
        num = (ushort)(num + value2);
        if (File != null)
        {
            value3 = (ushort)czx((CFATBase*)c, (void*)((nint)c + 10), 1u, 1u, File);
        }
        else
        {
            value3 = 1;
        }
        num = (ushort)(num + value3);
        if (File != null)
        {
            value4 = (ushort)czx((CFATBase*)c, (void*)((nint)c + 11), 1u, 1u, File);
        }
        else
        {
            value4 = 1;
        }
        num = (ushort)(num + value4);
        if (File != null)
        {
            value5 = (ushort)czx((CFATBase*)c, (void*)((nint)c + 12), 1u, 1u, File);
        }
        else
        {
            value5 = 1;
        }
        return (ushort)(num + value5);
    }

    /// <summary>
    /// Finds where a code sits in the table that dgd returns for dgo() and 101, and stores that
    /// position as a byte at offset 10 of c. The code is 124 when FontStyleBold is true and 123
    /// when it is false. Entries are 8 bytes apart, and only the first ushort of each is compared.
    /// </summary>
    internal static unsafe void dmr(CFATIntSubCell* c, [MarshalAs(UnmanagedType.U1)] bool FontStyleBold)
    {
        _SMenuItemHeader* ptr = dgd(dgo(), 101);
        byte b = 0;
        byte b2 = 0;
        ushort num;
        int num2 = (FontStyleBold ? 1 : 0);
        if (num2 != 0)
        {
            if (num2 == 1)
            {
                b = 124;
            }
        }
        else
        {
            b = 123;
        }
        num = b;
        // When the first entry matches, the loop is skipped and 0 is stored. Otherwise the pointer
        // steps 8 bytes per entry, so a match in the third entry stores 2. The walk has no upper
        // bound, so the code must be present in the table.
        if (*(ushort*)ptr != num)
        {
            do
            {
                ptr = (_SMenuItemHeader*)((nint)ptr + 8);
                b2++;
            }
            while (*(ushort*)ptr != num);
        }
        *(byte*)((nint)c + 10) = b2;
    }

    /// <summary>
    /// Same search as dmr, on the table for 109, with 162 for italic and 161 otherwise; the
    /// position goes to offset 11.
    /// </summary>
    internal static unsafe void dms(CFATIntSubCell* c, [MarshalAs(UnmanagedType.U1)] bool FontStyleItalic)
    {
        _SMenuItemHeader* ptr = dgd(dgo(), 109);
        byte b = 0;
        byte b2 = 0;
        ushort num;
        int num2 = (FontStyleItalic ? 1 : 0);
        if (num2 != 0)
        {
            if (num2 == 1)
            {
                b = 162;
            }
        }
        else
        {
            b = 161;
        }
        num = b;
        if (*(ushort*)ptr != num)
        {
            do
            {
                ptr = (_SMenuItemHeader*)((nint)ptr + 8);
                b2++;
            }
            while (*(ushort*)ptr != num);
        }
        *(byte*)((nint)c + 11) = b2;
    }

    /// <summary>
    /// Same search again, on the table for 271, with 227 for underline and 226 otherwise; the
    /// position goes to offset 12, the last field dmo sums.
    /// </summary>
    internal static unsafe void dmt(CFATIntSubCell* c, [MarshalAs(UnmanagedType.U1)] bool FontStyleUnderline)
    {
        _SMenuItemHeader* ptr = dgd(dgo(), 271);
        byte b = 0;
        byte b2 = 0;
        ushort num;
        int num2 = (FontStyleUnderline ? 1 : 0);
        if (num2 != 0)
        {
            if (num2 == 1)
            {
                b = 227;
            }
        }
        else
        {
            b = 226;
        }
        num = b;
        if (*(ushort*)ptr != num)
        {
            do
            {
                ptr = (_SMenuItemHeader*)((nint)ptr + 8);
                b2++;
            }
            while (*(ushort*)ptr != num);
        }
        *(byte*)((nint)c + 12) = b2;
    }

    /// <summary>
    /// Entry count of the pointer list at offset 8: the end pointer at 12 minus the begin pointer
    /// at 8, divided by 4 because each slot holds a 32-bit pointer. For example, begin 0x1000 and
    /// end 0x1010 give 4.
    /// </summary>
    internal static unsafe uint dng(CFATIntSubCellList* c)
    {
        return (uint)(*(int*)((nint)c + 8 + 4) - *(int*)((nint)c + 8) >> 2);
    }

    /// <summary>
    /// Forwards to dnk with the same pointer; the other one-line wrappers of this shape further
    /// down forward the same way.
    /// </summary>
    internal static unsafe void dnj(std.ld* c)
    {
        dnk(c);
    }

    internal static unsafe void dnl(std.ld* c, CFATIntSubCell** _First, CFATIntSubCell** _Last)
    {
    }

    /// <summary>
    /// Picks the new slot count when the list behind c must hold _Newsize entries. The current span
    /// is the pointer at offset 8 minus the pointer at offset 0, in 4-byte slots, and the proposal
    /// is that span plus half of it. For example, a span of 10 with _Newsize 11 gives 15, but
    /// _Newsize 20 wins over 15. An empty span proposes 0, so _Newsize is returned.
    /// </summary>
    internal static unsafe uint dnq(std.ld* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        // 1073741823 is the largest count whose byte size, count times 4, still fits in a uint. If
        // adding half would go past it, the requested size is returned instead of the enlarged
        // span.
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    internal static unsafe CFATIntSubCell** dnr(std.le* c, uint _Count)
    {
        // Counts above this limit make _Count * 4 overflow 32 bits; bno is called for them before
        // the byte size is computed.
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATIntSubCell**)result;
    }

    /// <summary>
    /// Refills pCharsDescription from the pointer list at offset 8 of c. It first sets the list's
    /// end pointer equal to its begin pointer, which empties its visible range. It then calls doe
    /// once per entry, in index order, with the address of that entry's slot, computed as begin
    /// plus index times 4.
    /// </summary>
    internal static unsafe void dnx(CFATIntSubSection* c, std.gm* pCharsDescription)
    {
        *(int*)((nint)pCharsDescription + 4) = *(int*)pCharsDescription;
        uint num = 0u;
        CFATIntSubSection* ptr = (CFATIntSubSection*)((nint)c + 8);
        std.gz* ptr2 = (std.gz*)ptr;
        // The loop re-reads the end pointer at offset 12 on every pass, so the bound follows any
        // change doe makes. With an empty source list, doe is never called.
        if (0u < (uint)(*(int*)((nint)ptr2 + 4) - *(int*)ptr2 >> 2))
        {
            ptr2 = (std.gz*)ptr;
            std.gz* left = (std.gz*)((nint)ptr2 + 4);
            do
            {
                doe(pCharsDescription, (int)(num * 4) + *(int*)ptr);
                num++;
            }
            while (num < (uint)(*(int*)left - *(int*)ptr2 >> 2));
        }
    }

    /// <summary>
    /// Entry count of the list at offset 8, computed as in dng.
    /// </summary>
    internal static unsafe uint doc(CFATIntSubSection* c)
    {
        return (uint)(*(int*)((nint)c + 8 + 4) - *(int*)((nint)c + 8) >> 2);
    }

    /// <summary>
    /// Same growth rule as dnq, applied to the std.gm list that dnx fills.
    /// </summary>
    internal static unsafe uint doi(std.gm* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same size limit and allocation choice as dnr, typed for SCharDescription pointers.
    /// </summary>
    internal static unsafe SCharDescription** doj(std.gt* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (SCharDescription**)result;
    }

    /// <summary>
    /// Section count from the list at offset 8, computed as in dng.
    /// </summary>
    internal static unsafe uint dor(CFATIntSubSectionList* c)
    {
        return (uint)(*(int*)((nint)c + 8 + 4) - *(int*)((nint)c + 8) >> 2);
    }

    internal static unsafe void dou(std.lg* c)
    {
        dov(c);
    }

    internal static unsafe void dow(std.lg* c, CFATIntSubSection** _First, CFATIntSubSection** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dpb(std.lg* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATIntSubSection** dpc(std.lh* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATIntSubSection**)result;
    }

    internal static unsafe CFATIntSectionList* dpi(CFATIntText* c)
    {
        return (CFATIntSectionList*)((nint)c + 8);
    }

    /// <summary>
    /// The symbol table sits at offset 68 of a symbol and its group list 12 bytes further in, at
    /// 80.
    /// </summary>
    internal static unsafe CFATSymbolGroupList* dpo(CFATSymbol* c)
    {
        return dwx((CFATSymbolTable*)((nint)c + 68));
    }

    internal static unsafe CFATSymbolStylableFontTable* dpp(CFATSymbol* c)
    {
        return (CFATSymbolStylableFontTable*)((nint)c + 184);
    }

    /// <summary>
    /// Hands the first font size of each font table to every group's line list. The stylable table
    /// at offset 184 and the unstylable table at offset 104 each supply entry 0 when non-empty and
    /// null otherwise. dva is then called once per group, in index order, with both values.
    /// </summary>
    internal static unsafe void dpq(CFATSymbol* c)
    {
        CFATSymbolFontSize* value = (CFATSymbolFontSize*)0;
        CFATSymbolFontSize* value2 = (CFATSymbolFontSize*)0;
        // The group count is taken modulo 65536 before the loop, so the loop bound is that 16-bit
        // value.
        ushort num = (ushort)dtt(dwx((CFATSymbolTable*)((nint)c + 68)));
        if (dsc(dwr((CFATSymbolStylableFontTable*)((nint)c + 184))) > 0)
        {
            value = dsd(dwr((CFATSymbolStylableFontTable*)((nint)c + 184)), 0);
        }
        if (dsc(dxd((CFATSymbolUnStylableFontTable*)((nint)c + 104))) > 0)
        {
            value2 = dsd(dxd((CFATSymbolUnStylableFontTable*)((nint)c + 104)), 0);
        }
        int num2 = 0;
        int num3 = num;
        if (0 < num3)
        {
            do
            {
                dva(dwc(dtl(dtv(dwx((CFATSymbolTable*)((nint)c + 68)), (uint)num2))), value, value2);
            }
            while (++num2 < num3);
        }
    }

    internal static unsafe ushort dpr(CFATSymbol* c)
    {
        return *(ushort*)((nint)c + 12);
    }

    /// <summary>
    /// Recomputes a symbol's header as a chain of running offsets. Every offset and count field is
    /// cleared first, except that the field at 36 keeps its high byte. The base at 14 becomes 36,
    /// and the low byte at 18 takes the value dwl returns for the menu name at 52. Each later
    /// section then starts where the previous one ended: groups first, then the unstylable font
    /// table, then the stylable one.
    /// </summary>
    internal static unsafe void dps(CFATSymbol* c)
    {
        *(int*)((nint)c + 26) = 0;
        *(int*)((nint)c + 46) = 0;
        *(short*)((nint)c + 36) = (short)(*(ushort*)((nint)c + 36) & 0xFF00);
        *(int*)((nint)c + 42) = 0;
        *(int*)((nint)c + 38) = 0;
        *(int*)((nint)c + 32) = 0;
        *(int*)((nint)c + 20) = 0;
        *(short*)((nint)c + 18) = 0;
        *(short*)((nint)c + 24) = 0;
        *(short*)((nint)c + 30) = 0;
        *(int*)((nint)c + 14) = 36;
        uint num = (*(ushort*)((nint)c + 18) & 0xFF00u) | dwl((CFATSymbolMenuName*)((nint)c + 52));
        *(ushort*)((nint)c + 18) = (ushort)num;
        // The group area starts two bytes per unit of that low byte past the base. For example, a
        // value of 5 gives 36 + 10 = 46, which is stored at offset 20 and passed to dtw.
        uint num2 = (uint)((num & 0xFF) * 2) + (uint)(*(int*)((nint)c + 14));
        *(int*)((nint)c + 20) = (int)num2;
        CFATSymbolGroupList* param = dwx((CFATSymbolTable*)((nint)c + 68));
        int num3 = dtt(param);
        *(short*)((nint)c + 24) = (short)((((*(ushort*)((nint)c + 24) ^ num3) & 0xFF) ^ (uint)(*(ushort*)((nint)c + 24)))&0xFFFF);
        // dtw receives the group start, and its result becomes the start of the next section.
        uint num4 = dtw(param, num2);
        CFATSymbolUnStylableFontTable* param2 = (CFATSymbolUnStylableFontTable*)((nint)c + 104);
        // An empty unstylable table leaves offsets 26 and 30 at zero and num4 unchanged, so the
        // stylable table then starts where the groups end.
        if (dsc(dxd(param2)) != 0)
        {
            *(int*)((nint)c + 26) = (int)num4;
            int num5 = dsc(dxd(param2));
            *(short*)((nint)c + 30) = (short)((((*(ushort*)((nint)c + 30) ^ num5) & 0xFF) ^ (uint)(*(ushort*)((nint)c + 30)))&0xFFFF);
            num4 = dsf(dxd(param2), num4);
        }
        CFATSymbolStylableFontTable* param3 = (CFATSymbolStylableFontTable*)((nint)c + 184);
        if (dsc(dwr(param3)) != 0)
        {
            *(int*)((nint)c + 32) = (int)num4;
            int num6 = dsc(dwr(param3));
            *(short*)((nint)c + 36) = (short)((((*(ushort*)((nint)c + 36) ^ num6) & 0xFF) ^ (uint)(*(ushort*)((nint)c + 36)))&0xFFFF);
            // The stylable table comes last, so the value dsf returns here is not kept.
            dsf(dwr(param3), num4);
        }
    }

    /// <summary>
    /// dqg through dqj forward to the character data block at offset 28, so they share its fields
    /// with dqu, dqv, dqw and dqx.
    /// </summary>
    internal static unsafe void dqg(CFATSymbolCharacter* c, byte** pData, ushort** pSize)
    {
        dqu((CFATSymbolCharacterData*)((nint)c + 28), pData, pSize);
    }

    internal static unsafe void dqh(CFATSymbolCharacter* c, byte** pBitsPerColumn, byte** pNrOfColumn, byte** pNrOfRows)
    {
        dqv((CFATSymbolCharacterData*)((nint)c + 28), pBitsPerColumn, pNrOfColumn, pNrOfRows);
    }

    internal static unsafe void dqi(CFATSymbolCharacter* c, byte* pData, ushort Size)
    {
        dqw((CFATSymbolCharacterData*)((nint)c + 28), pData, Size);
    }

    internal static unsafe void dqj(CFATSymbolCharacter* c, byte BitsPerColumn, byte NrOfColumn, byte NrOfRows)
    {
        dqx((CFATSymbolCharacterData*)((nint)c + 28), BitsPerColumn, NrOfColumn, NrOfRows);
    }

    /// <summary>
    /// The direction is stored as a byte at 52; dqn and dqo read it to choose which set of fields
    /// applies.
    /// </summary>
    internal static unsafe void dqm(CFATSymbolCharacter* c, [MarshalAs(UnmanagedType.U1)] bool Direction)
    {
        *(bool*)((nint)c + 52) = Direction;
    }

    /// <summary>
    /// For direction 0, the offsets come from the bytes at 17 and 18; for direction 1, from the low
    /// byte of the ushort at 26 and the byte at 25. Any other byte value writes nothing, so callers
    /// see whatever Xoffset and Yoffset held before.
    /// </summary>
    internal static unsafe void dqn(CFATSymbolCharacter* c, byte* Xoffset, byte* Yoffset)
    {
        switch (*(byte*)((nint)c + 52))
        {
            case 0:
                *Xoffset = *(byte*)((nint)c + 17);
                *Yoffset = *(byte*)((nint)c + 18);
                break;
            case 1:
                *Xoffset = (byte)((*(ushort*)((nint)c + 26)) & 0xFF);
                *Yoffset = *(byte*)((nint)c + 25);
                break;
        }
    }

    /// <summary>
    /// Returns the ushort at 20 when the direction byte is nonzero and the one at 12 otherwise,
    /// with the top bit cleared; a stored 0x8005 yields 5.
    /// </summary>
    internal static unsafe uint dqo(CFATSymbolCharacter* c)
    {
        if (*(byte*)((nint)c + 52) != 0)
        {
            return (uint)((ushort)(*(ushort*)((nint)c + 20)) & 0x7FFF);
        }
        return (uint)((ushort)(*(ushort*)((nint)c + 12)) & 0x7FFF);
    }

    /// <summary>
    /// pData receives the data pointer stored at offset 20, but pSize receives the address of the
    /// size field at 14, so a write through *pSize changes the object itself.
    /// </summary>
    internal static unsafe void dqu(CFATSymbolCharacterData* c, byte** pData, ushort** pSize)
    {
        *pData = *(byte**)((nint)c + 20);
        *pSize = (ushort*)((nint)c + 14);
    }

    /// <summary>
    /// Hands out the addresses of the three fields, not copies, so writes through them update the
    /// object the same way dqx does. The rows field sits at 16, after the two size bytes at 14 and
    /// 15.
    /// </summary>
    internal static unsafe void dqv(CFATSymbolCharacterData* c, byte** pBitsPerColumn, byte** pNrOfColumn, byte** pNrOfRows)
    {
        *pBitsPerColumn = (byte*)((nint)c + 12);
        *pNrOfColumn = (byte*)((nint)c + 13);
        *pNrOfRows = (byte*)((nint)c + 16);
    }

    internal static unsafe void dqx(CFATSymbolCharacterData* c, byte BitsPerColumn, byte NrOfColumn, byte NrOfRows)
    {
        *(byte*)((nint)c + 12) = BitsPerColumn;
        *(byte*)((nint)c + 13) = NrOfColumn;
        *(byte*)((nint)c + 16) = NrOfRows;
    }

    internal static unsafe ushort dqy(CFATSymbolCharacterData* c)
    {
        return *(ushort*)((nint)c + 14);
    }

    /// <summary>
    /// drf clears and drg sets the one-byte flag at offset 24 that drl reads; drl treats any
    /// nonzero byte as true.
    /// </summary>
    internal static unsafe void drf(CFATSymbolFontSize* c)
    {
        *(byte*)((nint)c + 24) = 0;
    }

    internal static unsafe void drg(CFATSymbolFontSize* c)
    {
        *(byte*)((nint)c + 24) = 1;
    }

    /// <summary>
    /// Entry count of the list at offset 12 of a font size, cut to 16 bits.
    /// </summary>
    internal static unsafe ushort drj(CFATSymbolFontSize* c)
    {
        return (ushort)((*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12)) >> 2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool drl(CFATSymbolFontSize* c)
    {
        return *(byte*)((nint)c + 24) != 0;
    }

    internal static unsafe void drn(std.lk* c)
    {
        dro(c);
    }

    internal static unsafe void drp(std.lk* c, CFATSymbolCharacter** _First, CFATSymbolCharacter** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dru(std.lk* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATSymbolCharacter** drv(std.ll* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATSymbolCharacter**)result;
    }

    /// <summary>
    /// Entry count of a font size list as an int; dpq and dps treat zero as an empty table and skip
    /// it.
    /// </summary>
    internal static unsafe int dsc(CFATSymbolFontSizeList* c)
    {
        return (*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12)) >> 2;
    }

    internal static unsafe void dsh(std.ln* c)
    {
        dsk(c);
    }

    internal static unsafe void dsj(std.lo* c)
    {
        dsm(c);
    }

    internal static unsafe void dsl(std.ln* c, _SFontHdr** _First, _SFontHdr** _Last)
    {
    }

    internal static unsafe void dsn(std.lo* c, CFATSymbolFontSize** _First, CFATSymbolFontSize** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dsu(std.ln* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe _SFontHdr** dsv(std.lp* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (_SFontHdr**)result;
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dsy(std.lo* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATSymbolFontSize** dsz(std.lq* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATSymbolFontSize**)result;
    }

    /// <summary>
    /// The group helpers work on the line list at offset 64 of a group: the line table at 44 plus
    /// the 20 bytes that dwc adds.
    /// </summary>
    internal static unsafe ushort dth(CFATSymbolGroup* c)
    {
        return duw(dwc((CFATSymbolLineTable*)((nint)c + 44)));
    }

    internal static unsafe uint dti(CFATSymbolGroup* c, uint Index)
    {
        return dux(dwc((CFATSymbolLineTable*)((nint)c + 44)), (ushort)Index);
    }

    internal static unsafe void dtj(CFATSymbolGroup* c, ushort CharacterCode, ushort Extension)
    {
        duy(dwc((CFATSymbolLineTable*)((nint)c + 44)), CharacterCode, Extension);
    }

    internal static unsafe CFATSymbolLineTable* dtl(CFATSymbolGroup* c)
    {
        return (CFATSymbolLineTable*)((nint)c + 44);
    }

    /// <summary>
    /// Group count as an int; dps keeps only its low byte, and dpq cuts it to 16 bits.
    /// </summary>
    internal static unsafe int dtt(CFATSymbolGroupList* c)
    {
        return (*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12)) >> 2;
    }

    internal static unsafe void dty(std.lt* c)
    {
        dtz(c);
    }

    internal static unsafe void dua(std.lt* c, CFATSymbolGroup** _First, CFATSymbolGroup** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint duf(std.lt* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATSymbolGroup** dug(std.lu* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATSymbolGroup**)result;
    }

    internal static unsafe int duk(CFATSymbolLine* c, F_FILE* File, uint Ptr, ushort Size)
    {
        return 0;
    }

    /// <summary>
    /// Moves Ptr past one line: one byte plus three bytes per unit of the count byte at offset 12.
    /// For example, a count of 4 with Ptr 100 gives 113.
    /// </summary>
    internal static unsafe uint duo(CFATSymbolLine* c, uint Ptr)
    {
        return Ptr + *(byte*)((nint)c + 12) * 3u + 1u;
    }

    /// <summary>
    /// Count of the first list in a line list, whose pointers are at 12 and 16, cut to 16 bits.
    /// </summary>
    internal static unsafe ushort duw(CFATSymbolLineList* c)
    {
        return (ushort)((*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12)) >> 2);
    }

    /// <summary>
    /// Counts the second list, whose begin and end pointers are at 24 and 28, and cuts the count to
    /// a byte, so 256 entries read as 0.
    /// </summary>
    internal static unsafe byte duz(CFATSymbolLineList* c)
    {
        return (byte)(*(int*)((nint)c + 24 + 4) - *(int*)((nint)c + 24) >> 2);
    }

    internal static unsafe void dve(std.lw* c)
    {
        dvh(c);
    }

    internal static unsafe void dvg(std.lx* c)
    {
        dvj(c);
    }

    internal static unsafe void dvi(std.lw* c, CFATSymbolLine** _First, CFATSymbolLine** _Last)
    {
    }

    internal static unsafe void dvk(std.lx* c, uint* _First, uint* _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dvr(std.lw* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATSymbolLine** dvs(std.ly* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATSymbolLine**)result;
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dvv(std.lx* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr, here for plain uint slots.
    /// </summary>
    internal static unsafe uint* dvw(std.lz* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (uint*)result;
    }

    internal static unsafe CFATSymbolLineList* dwc(CFATSymbolLineTable* c)
    {
        return (CFATSymbolLineList*)((nint)c + 20);
    }

    /// <summary>
    /// Lays out a line table that starts at Ptr. It clears the fields at 12 and 14 and puts duz's
    /// count in the high byte of the field at 12, leaving the low byte zero. It then records Ptr +
    /// 6 at 14 and returns what dvb computes from that start. For example, a count of 3 with Ptr
    /// 100 stores 0x0300 and 106.
    /// </summary>
    internal static unsafe uint dwd(CFATSymbolLineTable* c, uint Ptr)
    {
        *(int*)((nint)c + 14) = 0;
        *(short*)((nint)c + 12) = 0;
        CFATSymbolLineTable* ptr = (CFATSymbolLineTable*)((nint)c + 20);
        CFATSymbolLineList* listptr = (CFATSymbolLineList*)ptr;
        uint num = duz((CFATSymbolLineList*)ptr);
        *(short*)((nint)c + 12) = (short)((num << 8) | ((*(ushort*)((nint)c + 12)) & 0xFFu));
        uint num2 = Ptr + 6;
        *(int*)((nint)c + 14) = (int)num2;
        return dvb(listptr, num2);
    }

    /// <summary>
    /// The stylable and unstylable font tables both keep their size list 12 bytes in, so dwr and
    /// dxd return the same list type, and dsc, dsd and dsf work on either.
    /// </summary>
    internal static unsafe CFATSymbolFontSizeList* dwr(CFATSymbolStylableFontTable* c)
    {
        return (CFATSymbolFontSizeList*)((nint)c + 12);
    }

    internal static unsafe CFATSymbolGroupList* dwx(CFATSymbolTable* c)
    {
        return (CFATSymbolGroupList*)((nint)c + 12);
    }

    internal static unsafe CFATSymbolFontSizeList* dxd(CFATSymbolUnStylableFontTable* c)
    {
        return (CFATSymbolFontSizeList*)((nint)c + 12);
    }

    internal static unsafe void dxn(std.mc* c)
    {
        dxp(c);
    }

    internal static unsafe void dxq(std.mc* c, byte** _First, byte** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dxw(std.mc* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe byte** dxx(std.md* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (byte**)result;
    }

    /// <summary>
    /// A template cell holds three lists, 24 bytes apart, at offsets 16, 40 and 64. Each list's
    /// begin and end pointers sit 12 and 16 bytes into it, which is where the count helpers below
    /// read them.
    /// </summary>
    internal static unsafe CFATTemplateFixedGraphList* dyl(CFATTemplateCell* c)
    {
        return (CFATTemplateFixedGraphList*)((nint)c + 16);
    }

    internal static unsafe CFATTemplateFloatGraphList* dym(CFATTemplateCell* c)
    {
        return (CFATTemplateFloatGraphList*)((nint)c + 40);
    }

    internal static unsafe CFATTemplateTailGraphList* dyn(CFATTemplateCell* c)
    {
        return (CFATTemplateTailGraphList*)((nint)c + 64);
    }

    /// <summary>
    /// Cell count, cut to 16 bits.
    /// </summary>
    internal static unsafe ushort dyu(CFATTemplateCellList* c)
    {
        return (ushort)(*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12) >> 2);
    }

    internal static unsafe void dyx(std.me* c)
    {
        dyy(c);
    }

    internal static unsafe void dyz(std.me* c, CFATTemplateCell** _First, CFATTemplateCell** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint dze(std.me* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATTemplateCell** dzf(std.mf* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATTemplateCell**)result;
    }

    /// <summary>
    /// Pixel data sits at offset 20 in a fixed graph, 32 in a float graph, and 24 in both leaders
    /// and trailers.
    /// </summary>
    internal static unsafe CFATTemplatePixelData* dzl(CFATTemplateFixedGraph* c)
    {
        return (CFATTemplatePixelData*)((nint)c + 20);
    }

    /// <summary>
    /// Fixed graph count, cut to 16 bits like the other template counts.
    /// </summary>
    internal static unsafe ushort dzs(CFATTemplateFixedGraphList* c)
    {
        return (ushort)(*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12) >> 2);
    }

    internal static unsafe void dzv(std.mh* c)
    {
        dzw(c);
    }

    internal static unsafe void dzx(std.mh* c, CFATTemplateFixedGraph** _First, CFATTemplateFixedGraph** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint eac(std.mh* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATTemplateFixedGraph** ead(std.mi* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATTemplateFixedGraph**)result;
    }

    internal static unsafe CFATTemplatePixelData* eaj(CFATTemplateFloatGraph* c)
    {
        return (CFATTemplatePixelData*)((nint)c + 32);
    }

    /// <summary>
    /// Float graph count, cut to 16 bits.
    /// </summary>
    internal static unsafe ushort eaq(CFATTemplateFloatGraphList* c)
    {
        return (ushort)(*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12) >> 2);
    }

    internal static unsafe void eat(std.mk* c)
    {
        eau(c);
    }

    internal static unsafe void eav(std.mk* c, CFATTemplateFloatGraph** _First, CFATTemplateFloatGraph** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint eba(std.mk* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATTemplateFloatGraph** ebb(std.ml* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATTemplateFloatGraph**)result;
    }

    internal static unsafe CFATTemplatePixelData* ebh(CFATTemplateModeLeader* c)
    {
        return (CFATTemplatePixelData*)((nint)c + 24);
    }

    /// <summary>
    /// Leader count, cut to 16 bits.
    /// </summary>
    internal static unsafe ushort ebo(CFATTemplateModeLeaderList* c)
    {
        return (ushort)(*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12) >> 2);
    }

    internal static unsafe void ebr(std.mn* c)
    {
        ebs(c);
    }

    internal static unsafe void ebt(std.mn* c, CFATTemplateModeLeader** _First, CFATTemplateModeLeader** _Last)
    {
    }

    /// <summary>
    /// Same growth rule as dnq.
    /// </summary>
    internal static unsafe uint eby(std.mn* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        if (num > 1073741823 - num2)
        {
            return _Newsize;
        }
        uint num3 = num2 + num;
        if (num3 >= _Newsize)
        {
            return num3;
        }
        return _Newsize;
    }

    /// <summary>
    /// Same allocation rule as dnr.
    /// </summary>
    internal static unsafe CFATTemplateModeLeader** ebz(std.mo* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }
        uint num = _Count * 4;
        void* result;
        if (num >= 4096)
        {
            result = bpr(num);
        }
        else if (num != 0)
        {
            result = @new(num);
        }
        else
        {
            result = null;
        }
        return (CFATTemplateModeLeader**)result;
    }

    internal static unsafe CFATTemplatePixelData* ecf(CFATTemplateModeTrailer* c)
    {
        return (CFATTemplatePixelData*)((nint)c + 24);
    }

    /// <summary>
    /// Trailer count, read from the pointers at 12 and 16 and cut to 16 bits.
    /// </summary>
    internal static unsafe ushort ecm(CFATTemplateModeTrailerList* c)
    {
        return (ushort)(*(int*)((nint)c + 12 + 4) - *(int*)((nint)c + 12) >> 2);
    }

    internal static unsafe void ecp(std.mq* c)
    {
        ecq(c);
    }
}
