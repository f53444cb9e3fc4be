/*
 * Small helpers over native memory layouts: each takes a raw pointer to an ATL, STL, COM, Win32 or
 * application structure and reads or writes fields at fixed byte offsets, with 32-bit pointers
 * stored as int. ATL-style strings hold a pointer to their characters, and the CStringData header
 * sits 16 bytes before it (length at +4, capacity at +8, reference count at +12). The Get...Buffer
 * methods check that header and call the Prepare...Write growth routines before handing out a
 * writable pointer. Vector and tree allocators send requests of 4096 bytes or more through
 * AllocateAligned. COM wrappers report failures through _com_issue_error with HRESULTs, and the
 * CRT-style copies return errno values.
 */
using System;
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Writes the HRESULT into the first int of the exception object and returns the same pointer
    /// so the call can be used in an expression.
    /// </summary>
    internal static unsafe ATL.CAtlException* InitAtlException(ATL.CAtlException* c, int hr)
    {
        *(int*)c = hr;
        return c;
    }

    /// <summary>
    /// The first int of the CComBSTR is read as the BSTR pointer and handed to SysFreeString; the
    /// field itself is left unchanged.
    /// </summary>
    internal static unsafe void FreeComBstr(ATL.CComBSTR* c)
    {
        SysFreeString((char*)(*(int*)c));
    }

    /// <summary>
    /// Closes the Win32 handle stored in the first int only when it is nonzero, then zeroes the
    /// field so a second call does nothing.
    /// </summary>
    internal static unsafe void CloseOwnedHandle(ATL.CHandle* c)
    {
        uint handle = (uint)(*(int*)c);
        if (handle != 0)
        {
            CloseHandle((void*)handle);
            *(int*)c = 0;
        }
    }

    /// <summary>
    /// Registers bmk with _atexit_m so it runs when the module shuts down.
    /// </summary>
    internal static unsafe void RegisterModuleCleanup()
    {
        _atexit_m((delegate*<void>)&bmk);
    }

    /// <summary>
    /// The heap handle lives at offset 4 of the CWin32Heap; flags 0 request plain, uninitialized
    /// memory.
    /// </summary>
    internal static unsafe void* HeapAllocate(ATL.CWin32Heap* c, uint nBytes)
    {
        return HeapAlloc((void*)(*(int*)((nint)c + 4)), 0u, nBytes);
    }

    /// <summary>
    /// A null block is skipped rather than passed to HeapFree.
    /// </summary>
    internal static unsafe void HeapRelease(ATL.CWin32Heap* c, void* p)
    {
        if (p != null)
        {
            HeapFree((void*)(*(int*)((nint)c + 4)), 0u, p);
        }
    }

    /// <summary>
    /// Returns HeapSize for the block from the same heap handle at offset 4; the block must have
    /// come from that heap.
    /// </summary>
    internal static unsafe uint HeapBlockSize(ATL.CWin32Heap* c, void* p)
    {
        return HeapSize((void*)(*(int*)((nint)c + 4)), 0u, p);
    }

    /// <summary>
    /// Builds the shared empty-string header: manager and length are zero, and the two wide chars
    /// after the 16-byte header are zero, forming an empty terminated string. The reference count
    /// at offset 12 is 2, and GetWideBuffer and PrepareWideWrite treat any count above one as
    /// shared.
    /// </summary>
    internal static unsafe ATL.CNilStringData* InitNilStringData(ATL.CNilStringData* c)
    {
        *(int*)c = 0;
        *(int*)((nint)c + 12) = 2;
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
        *(short*)((nint)c + 16) = 0;
        *(short*)((nint)c + 18) = 0;
        return c;
    }

    /// <summary>
    /// The manager object is reinterpreted as its IAtlStringMgr interface with no offset
    /// adjustment.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager(ATL.CAtlStringMgr* c)
    {
        return (ATL.IAtlStringMgr*)c;
    }

    internal static void Noop()
    {
        // This method intentionally left blank
    }

    internal static unsafe void DestroyStringManager(ATL.CAtlStringMgr* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// Fills the five command bytes in order; the values are written as given and the same pointer
    /// is returned.
    /// </summary>
    internal static unsafe R6K_RebootPrinterCmd* InitRebootPrinterCmd(R6K_RebootPrinterCmd* c)
    {
        *(sbyte*)c = 27;
        *(sbyte*)((nint)c + 1) = 90;
        *(sbyte*)((nint)c + 2) = 3;
        *(sbyte*)((nint)c + 3) = unchecked((sbyte)255);
        *(sbyte*)((nint)c + 4) = unchecked((sbyte)136);
        return c;
    }

    /// <summary>
    /// Same close-and-zero pattern as CloseOwnedHandle, applied to the handle held by the mutex
    /// wrapper.
    /// </summary>
    internal static unsafe void CloseMutexHandle(ATL.CMutex* c)
    {
        uint handle = (uint)(*(int*)c);
        if (handle != 0)
        {
            CloseHandle((void*)handle);
            *(int*)c = 0;
        }
    }

    internal static uint GetUsbDeviceCount()
    {
        return GetNumberOfUsbDevices_New();
    }

    internal static unsafe void GetUsbDeviceName(uint deviceIndex, ATL.bi* str)
    {
        GetNameOfUsbRhinoDevice(deviceIndex, str);
    }

    /// <summary>
    /// Calls bok on the helper only when egy, applied to the same object viewed as a CUsb, returns
    /// 0.
    /// </summary>
    internal static unsafe void ResetCommOnFirstCheck(CCommHelper* c)
    {
        if (egy((CUsb*)c) == 0)
        {
            bok(c);
        }
    }

    /// <summary>
    /// Same as ResetCommOnFirstCheck, but the test uses egz.
    /// </summary>
    internal static unsafe void ResetCommOnSecondCheck(CCommHelper* c)
    {
        if (egz((CUsb*)c) == 0)
        {
            bok(c);
        }
    }

    internal static unsafe void ReleaseByteString(std.bn* c)
    {
        bot(c);
    }

    /// <summary>
    /// The stored pointer addresses the characters; subtracting 16 reaches the CStringData header
    /// that bmr receives.
    /// </summary>
    internal static unsafe void ReleaseWideString(ATL.bi* c)
    {
        bmr((ATL.CStringData*)(*(int*)c - 16));
    }

    internal static unsafe void ReleaseStringData(ATL.bt* c)
    {
        bmr((ATL.CStringData*)(*(int*)c - 16));
    }

    /// <summary>
    /// Gets a string manager from bmt and hands it to boy along with the string, then returns c for
    /// chaining.
    /// </summary>
    internal static unsafe ATL.bt* InitEmptyString(ATL.bt* c)
    {
        ATL.IAtlStringMgr* @string = bmt();
        boy((ATL.bu*)c, @string);
        return c;
    }

    /// <summary>
    /// Returns the raw character pointer stored in the string's first int, without checking sharing
    /// or capacity.
    /// </summary>
    internal static unsafe sbyte* GetAnsiBuffer(ATL.bu* c)
    {
        return (sbyte*)(*(int*)c);
    }

    /// <summary>
    /// Negative lengths go to bme with E_INVALIDARG. The OR of (1 - refs) and (capacity - nLength)
    /// is negative when the buffer is shared (refs &gt; 1) or too small. Example: refs 1, capacity
    /// 10, nLength 20 gives 0 | -10, which is negative, so PrepareWideWrite runs.
    /// </summary>
    internal static unsafe char* GetWideBuffer(ATL.bs* c, int nLength)
    {
        if (nLength < 0)
        {
            bme(-2147024809);
        }

        ATL.CStringData* value = (ATL.CStringData*)(*(int*)c - 16);
        // A single sign test covers both conditions, because OR-ing two ints yields a negative
        // result when either one is negative.
        if ((1 - *(int*)((nint)value + 12) | *(int*)((nint)value + 8) - nLength) < 0)
        {
            PrepareWideWrite(c, nLength);
        }

        // Re-reads the pointer after PrepareWideWrite, since preparing the write may have replaced
        // the buffer.
        return (char*)(*(int*)c);
    }

    internal static unsafe void ReleaseWideStringBase(ATL.bs* c)
    {
        bmr((ATL.CStringData*)(*(int*)c - 16));
    }

    internal static unsafe void ReleaseAnsiString(ATL.bu* c)
    {
        bmr((ATL.CStringData*)(*(int*)c - 16));
    }

    internal static unsafe std.bo* AsByteVector(std.bn* c)
    {
        return (std.bo*)c;
    }

    internal static unsafe void InitByteRange(std.bn* c, byte* _First, byte* _Last)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// nLength is first raised to the current length so existing characters are kept. A shared
    /// buffer goes to bpf. An owned buffer that is too small grows by half its capacity, or by 1
    /// MiB once capacity exceeds 0x40000000, and never by less than the request. Example: capacity
    /// 100, need 120 gives 150; capacity 10, need 100 gives 15, which is raised to 100, and bpe
    /// receives 100.
    /// </summary>
    internal static unsafe void PrepareWideWrite(ATL.bs* c, int nLength)
    {
        int num = 0;
        ATL.CStringData* ptr = (ATL.CStringData*)(*(int*)c - 16);
        int num2 = *(int*)((nint)ptr + 4);
        int num3 = ((num2 > nLength) ? num2 : nLength);
        nLength = num3;
        bool flag = *(int*)((nint)ptr + 12) > 1;
        if (flag)
        {
            bpf(c, nLength);
        }
        else
        {
            num2 = *(int*)((nint)ptr + 8);
            if (num2 < nLength)
            {
                num = num2;
                // Above 1 GiB, adding half would risk int overflow, so growth is a fixed 1048576
                // instead.
                if (num > 0x40000000)
                {
                    num += 1048576;
                }
                else
                {
                    num = num / 2 + num;
                }
                int num4 = ((num >= nLength) ? num : nLength);
                num = num4;
                bpe(c, num);
            }
        }
    }

    /// <summary>
    /// Passes E_OUTOFMEMORY to bme.
    /// </summary>
    internal static void ThrowOutOfMemory()
    {
        bme(-2147024882);
    }

    /// <summary>
    /// Hands the stored pointer to bot only when it is nonzero.
    /// </summary>
    internal static unsafe void ReleaseContainerProxy(std.ca* c)
    {
        uint _Ptr = (uint)(*(int*)c);
        if (_Ptr != 0)
        {
            bot((void*)_Ptr);
        }
    }

    /// <summary>
    /// Fills the three vector pointers: offset 0 is the first element, offset 4 the last used
    /// element (equal to first, so the vector is empty), and offset 8 the end of capacity. Capacity
    /// 0 leaves all three null. Requests of 4096 bytes or more use AllocateAligned.
    /// </summary>
    internal static unsafe void AllocateByteBuffer(std.bn* c, uint _Newcapacity)
    {
        void* ptr;
        int* ptr2 = (int*)((nint)c + 4);
        int* ptr3 = (int*)((nint)c + 8);
        if (_Newcapacity >= 4096u)
        {
            ptr = AllocateAligned(_Newcapacity);
        }
        else if (_Newcapacity != 0)
        {
            ptr = (void*)@new(_Newcapacity);
        }
        else
        {
            ptr = null;
        }
        *(int*)c = (int)ptr;
        *ptr2 = (int)ptr;
        *ptr3 = (int)((nint)ptr + (int)_Newcapacity);
    }

    /// <summary>
    /// ANSI twin of GetWideBuffer. Negative lengths go to bme with E_INVALIDARG, and a shared or
    /// too-small buffer is prepared by PrepareAnsiWrite before the pointer is returned.
    /// </summary>
    internal static unsafe sbyte* GetAnsiBufferOfLength(ATL.bu* c, int nLength)
    {
        if (nLength < 0)
        {
            bme(-2147024809);
        }

        ATL.CStringData* value = (ATL.CStringData*)(*(int*)c - 16);
        if ((1 - *(int*)((nint)value + 12) | *(int*)((nint)value + 8) - nLength) < 0)
        {
            PrepareAnsiWrite(c, nLength);
        }

        return (sbyte*)(*(int*)c);
    }

    /// <summary>
    /// Same growth rule as PrepareWideWrite, in characters of the ANSI string: shared buffers go to
    /// bpp, and owned buffers grow 1.5x (or +1 MiB above 1 GiB), never below the request, via bpo.
    /// </summary>
    internal static unsafe void PrepareAnsiWrite(ATL.bu* c, int nLength)
    {
        int num = 0;
        ATL.CStringData* ptr = (ATL.CStringData*)(*(int*)c - 16);
        int num2 = *(int*)((nint)ptr + 4);
        int num3 = ((num2 > nLength) ? num2 : nLength);
        nLength = num3;
        bool flag = *(int*)((nint)ptr + 12) > 1;
        if (flag)
        {
            bpp(c, nLength);
        }
        else
        {
            num2 = *(int*)((nint)ptr + 8);
            if (num2 < nLength)
            {
                num = num2;
                if (num > 0x40000000)
                {
                    num += 1048576;
                }
                else
                {
                    num = num / 2 + num;
                }
                int num4 = ((num >= nLength) ? num : nLength);
                num = num4;
                bpo(c, num);
            }
        }
    }

    internal static void ThrowOutOfMemoryAnsi()
    {
        bme(-2147024882);
    }

    /// <summary>
    /// Over-allocates by 35 bytes: 31 for rounding up to a 32-byte boundary plus 4 to store the raw
    /// pointer just below the returned address. Example: raw 0x1004 plus 35 is 0x1027, which masks
    /// to 0x1020, and 0x1004 is written at 0x101C. The gap is always between 4 and 35 bytes.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint _Bytes)
    {
        uint num = _Bytes + 35;
        // An unsigned wrap (sum not larger than _Bytes) means the request is too large, and bno is
        // called.
        if (num <= _Bytes)
        {
            bno();
        }

        uint num2 = (uint)@new(num);
        if (num2 != 0)
        {
            void* ptr = (void*)((num2 + 35) & 0xFFFFFFE0u);
            *(int*)((nint)ptr - 4) = (int)num2;
            return ptr;
        }

        // Reached only when @new returns null.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    /// <summary>
    /// memmove_s-style copy that checks in order. A zero source size returns 0 before any pointer
    /// check. A null destination or source returns 22 (EINVAL). A destination smaller than the
    /// source returns 34 (ERANGE). The error cases also set errno, call the invalid-parameter
    /// handler and copy nothing.
    /// </summary>
    internal static unsafe int SafeMemoryMove(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        bool flag = _Destination == null;
        if (flag)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag2 = _Source == null;
        if (flag2)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag3 = _DestinationSize < _SourceSize;
        if (flag3)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// String resources are stored in blocks of 16 under RT_STRING (type 6), so the block name is
    /// id / 16 + 1. Example: id 35 is found in block 3. A missing block returns null; otherwise bpu
    /// receives the block and the id.
    /// </summary>
    internal static unsafe ATL.ATLSTRINGRESOURCEIMAGE* FindStringResource(HINSTANCE__* hInstance, uint id)
    {
        HRSRC__* resource_handle = FindResourceW(hInstance, unchecked((ushort)(id / 16 + 1)), 6);
        if (resource_handle == null)
        {
            return null;
        }

        return bpu(hInstance, resource_handle, id);
    }

    internal static unsafe void DisposeFileHandle(CFileHandle* c)
    {
        CloseFileHandle(c);
    }

    /// <summary>
    /// Calls dbo only when the second int is nonzero, passing dbf() and both stored ints.
    /// </summary>
    internal static unsafe void CloseFileHandle(CFileHandle* c)
    {
        if (*(int*)((nint)c + 4) != 0)
        {
            dbo(dbf(), *(int*)c, *(int*)((nint)c + 4));
        }
    }

    internal static unsafe void DestroyTreeA(std.ea* c)
    {
        brj((std.ee*)c);
    }

    internal static unsafe void DestroyTreeB(std.eb* c)
    {
        brg((std.ed*)c);
    }

    /// <summary>
    /// The string inside FAT_FILE_INFO starts at offset 4, and its header is 16 bytes before its
    /// character pointer.
    /// </summary>
    internal static unsafe void ReleaseFatFileInfo(FAT_FILE_INFO* c)
    {
        ATL.bt* value = (ATL.bt*)((nint)c + 4);
        bmr((ATL.CStringData*)(*(int*)value - 16));
    }

    /// <summary>
    /// Copies field by field: the int at 0, the string at 4 through brq (not a raw pointer copy),
    /// the ints at 8 and 12 and the byte at 16.
    /// </summary>
    internal static unsafe FAT_FILE_INFO* CopyFatFileInfo(FAT_FILE_INFO* c, FAT_FILE_INFO* source)
    {
        *(int*)c = *(int*)source;
        brq((ATL.bu*)((nint)c + 4), (ATL.bu*)((nint)source + 4));
        *(int*)((nint)c + 8) = *(int*)((nint)source + 8);
        *(int*)((nint)c + 12) = *(int*)((nint)source + 12);
        *(byte*)((nint)c + 16) = *(byte*)((nint)source + 16);
        return c;
    }

    internal static unsafe void DestroyTreeC(std.ec* c)
    {
        brf(c);
    }

    internal static unsafe void DestroyTreeD(std.ed* c)
    {
        brg(c);
    }

    internal static unsafe void DestroyTreeE(std.ee* c)
    {
        brj(c);
    }

    /// <summary>
    /// Wide counterpart of InitEmptyString: the manager from bmt is passed to bow.
    /// </summary>
    internal static unsafe ATL.bi* InitEmptyWideString(ATL.bi* c)
    {
        ATL.IAtlStringMgr* @string = bmt();
        bow((ATL.bs*)c, @string);
        return c;
    }

    internal static unsafe char* GetWideString(ATL.bs* c)
    {
        return (char*)(*(int*)c);
    }

    internal static unsafe void ReleaseIterator(std.bv* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// Allocates one 12-byte node as the head sentinel and points its first two link fields back at
    /// itself, so an empty tree's head refers only to itself.
    /// </summary>
    internal static unsafe void InitTreeHead(std.ec* c)
    {
        std.eh* value = AllocateTreeNodes((std.eg*)c, 1u);
        *(int*)value = (int)value;
        *(int*)((nint)value + 4) = (int)value;
        *(int*)c = (int)value;
    }

    internal static unsafe void ReleaseStringBox(std.bw._Bxty* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// A non-null pv whose upper 16 bits are zero is an integer resource ID, in the MAKEINTRESOURCE
    /// style. In that case bpw looks up the instance and brw loads the string. The method returns
    /// true even when no instance is found. A real string pointer returns false and leaves c
    /// untouched.
    /// </summary>
    internal static unsafe bool LoadStringFromResourceId(ATL.bt* c, void* pv)
    {
        bool result = false;
        if (pv != null && ((nint)pv & -65536) == 0)
        {
            uint wID = (ushort)(nint)pv;
            HINSTANCE__* hInstance = bpw(wID, 0);
            if (hInstance != null)
            {
                brw(c, hInstance, wID);
            }

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Each node is 12 bytes. 0x15555555 is the largest count whose size, 0xFFFFFFFC, still fits in
    /// 32 bits, and larger counts call bno. Sizes of 4096 bytes or more are aligned, and a zero
    /// count yields null.
    /// </summary>
    internal static unsafe std.eh* AllocateTreeNodes(std.eg* c, uint _Count)
    {
        if (_Count > 0x15555555)
        {
            bno();
        }

        uint num = _Count * 12;
        void* ptr;
        if (num >= 4096u)
        {
            ptr = AllocateAligned(num);
        }
        else if (num != 0)
        {
            ptr = (void*)@new(num);
        }
        else
        {
            ptr = null;
        }

        return (std.eh*)ptr;
    }

    /// <summary>
    /// Reports a fixed maximum of int.MaxValue, independent of c.
    /// </summary>
    internal static unsafe uint GetMaxSize(std.bk* c)
    {
        return 2147483647u;
    }

    /// <summary>
    /// The node pointer is held at offset 4 and is deleted as a 12-byte block only when it is
    /// non-null.
    /// </summary>
    internal static unsafe void FreeTreeNode(std.el* c)
    {
        uint _Ptr = (uint)(*(int*)((nint)c + 4));
        if (_Ptr != 0)
        {
            delete((void*)_Ptr, 12u);
        }
    }

    /// <summary>
    /// Releases the node's string at offset 8 through its CStringData header before the 12-byte
    /// node is deleted, so the string does not outlive its node.
    /// </summary>
    internal static unsafe void DestroyTreeNode(std.eg* _Al, std.eh* _Ptr)
    {
        ATL.bt* value = (ATL.bt*)((nint)_Ptr + 8);
        bmr((ATL.CStringData*)(*(int*)value - 16));
        delete((void*)_Ptr, 12u);
    }

    /// <summary>
    /// Deletes the 8-byte wrapper only when _Dealloc is set; otherwise nothing is done.
    /// </summary>
    internal static unsafe void DeleteFunctionImplA(std.em* c, bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*)c, 8u);
        }
    }

    /// <summary>
    /// The stored callable starts 4 bytes into the wrapper.
    /// </summary>
    internal static unsafe void* GetFunctionTargetA(std.em* c)
    {
        return (void*)((nint)c + 4);
    }

    internal static unsafe void DeleteFunctionImplB(std.en* c, bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*)c, 8u);
        }
    }

    internal static unsafe void* GetFunctionTargetB(std.en* c)
    {
        return (void*)((nint)c + 4);
    }

    /// <summary>
    /// Same as DeleteFunctionImplA, but the wrapper is 16 bytes.
    /// </summary>
    internal static unsafe void DeleteFunctionImplC(std.eo* c, bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete((void*)c, 16u);
        }
    }

    internal static unsafe void* GetFunctionTargetC(std.eo* c)
    {
        return (void*)((nint)c + 4);
    }

    /// <summary>
    /// Dereferences both argument pointers and calls bqo with the stored object at offset 4; bqo's
    /// result is returned.
    /// </summary>
    internal static unsafe bool InvokeFunctionC(std.eo* c, uint* valuePtr, sbyte** textPtr)
    {
        return bqo((g.__l2.dw*)((nint)c + 4), *valuePtr, *textPtr);
    }

    /// <summary>
    /// Adds every byte to a seed of 195 modulo 256, then returns the two's complement of the total.
    /// Adding the result to the seeded sum therefore gives 0 mod 256. Example: data {1, 2} sums to
    /// 198, and 256 - 198 gives 58. Empty data returns 256 - 195 = 61.
    /// </summary>
    internal static unsafe byte ComputeChecksum(byte* data, uint dataLen)
    {
        uint num = 0;
        byte result = 0;
        byte* ptr = data;
        result = 195;
        num = 0;
        if (num < dataLen)
        {
            do
            {
                result = unchecked((byte)(ptr[num] + result));
                num++;
            }
            while (num < dataLen);
        }

        return unchecked((byte)(~result + 1));
    }

    internal static unsafe void DestroyByteVector(std.dz* c)
    {
        bts(c);
    }

    internal static unsafe std.bx* AsVectorBase(std.dz* c)
    {
        return (std.bx*)c;
    }

    internal static unsafe void InitCharRange(std.dz* c, sbyte* _First, sbyte* _Last)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// Capacity is end-of-storage minus begin, in bytes for this char vector. The new size is 1.5x
    /// the capacity but at least _Newsize. If the 1.5x value would pass int.MaxValue, _Newsize is
    /// returned as is. Example: capacity 10, request 11 gives 15.
    /// </summary>
    internal static unsafe uint CalculateGrowth(std.dz* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c);
        uint num2 = num >> 1;
        bool flag = num > 2147483647u - num2;
        uint result;
        if (flag)
        {
            result = _Newsize;
        }
        else
        {
            uint num3 = num2 + num;
            uint val = ((num3 < _Newsize) ? _Newsize : num3);
            result = val;
        }

        return result;
    }

    internal static unsafe void delete(void* pointer, void* place, e.__clr_placement_new_t tag)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// With a null buffer and zero count the call only measures the formatted length. Any negative
    /// (error) result is turned into -1.
    /// </summary>
    internal static unsafe int GetFormattedLength(char* pszFormat, sbyte* args)
    {
        ulong num = (ulong)(*(long*)__local_stdio_printf_options() | 6L);
        int num2 = __stdio_common_vswprintf(num, 0, 0u, pszFormat, 0, args);
        int result;
        if (num2 >= 0)
        {
            result = num2;
        }
        else
        {
            result = -1;
        }

        return result;
    }

    /// <summary>
    /// An nSrcLength of -1 means a null-terminated source. Its length is counted plus 1, so the
    /// terminator is copied too, and a null source counts as length 1.
    /// </summary>
    internal static unsafe void CopyWideChars(char* pszDest, int nDestLength, char* pszSrc, int nSrcLength)
    {
        bool flag = nSrcLength == -1;
        if (flag)
        {
            bool flag2 = pszSrc != null;
            int num;
            if (flag2)
            {
                char* ptr = pszSrc;
                while (*ptr != '\0')
                {
                    ptr += 1;
                }

                num = (int)(ptr - pszSrc);
            }
            else
            {
                num = 0;
            }

            nSrcLength = num + 1;
        }

        // wmemcpy_s returns errno values. 0 and 80 (STRUNCATE) return normally. 12 (ENOMEM) maps
        // to E_OUTOFMEMORY, 22/34 (EINVAL/ERANGE) to E_INVALIDARG, and anything else to E_FAIL.
        // The later bme calls in each case run only if the earlier one returns.
        int num2 = wmemcpy_s(pszDest, unchecked((uint)nDestLength), pszSrc, unchecked((uint)nSrcLength));
        switch (num2)
        {
            case 0:
            case 80:
                return;
            case 12:
                bme(-2147024882);
                bme(-2147024809);
                bme(-2147467259);
                return;
            case 22:
            case 34:
                bme(-2147024809);
                bme(-2147467259);
                return;
            default:
                bme(-2147467259);
                return;
        }
    }

    /// <summary>
    /// The error code is stored at offset 12 of the exception object.
    /// </summary>
    internal static unsafe uint GetSystemErrorCode(exception_with_error_code* c)
    {
        return (uint)(*(int*)((nint)c + 12));
    }

    /// <summary>
    /// The backup is made as the guard is constructed; DisposeFsGuard decides whether to restore
    /// it.
    /// </summary>
    internal static unsafe FsGuard* InitFsGuard(FsGuard* c)
    {
        MakeBackup();
        return c;
    }

    /// <summary>
    /// RestoreBackup runs only when enr() returns a positive count; otherwise the backup is left as
    /// is.
    /// </summary>
    internal static unsafe void DisposeFsGuard(FsGuard* c)
    {
        bool flag = enr() > 0;
        if (flag)
        {
            RestoreBackup();
        }
    }

    internal static unsafe void FreeMarshalledString(msclr.interop.details.fo* c)
    {
        enm((void*)(*(int*)c));
    }

    /// <summary>
    /// Wide version of LoadStringFromResourceId. It returns true for any integer resource ID,
    /// loading through bur only when bpw finds an instance.
    /// </summary>
    internal static unsafe bool LoadWideStringFromResourceId(ATL.bi* c, void* pv)
    {
        bool result = false;
        if (pv != null && ((nint)pv & -65536) == 0)
        {
            uint wID = (ushort)(nint)pv;
            HINSTANCE__* hInstance = bpw(wID, 0);
            if (hInstance != null)
            {
                bur(c, hInstance, wID);
            }

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Measures pszSrc up to its terminator, with null counting as length 0, and passes the pointer
    /// and length to brt.
    /// </summary>
    internal static unsafe ATL.bi* AssignWideString(ATL.bi* c, char* pszSrc)
    {
        int num;
        if (pszSrc == null)
        {
            num = 0;
        }
        else
        {
            char* ptr = pszSrc;
            while (*ptr != '\0')
            {
                ptr += 1;
            }

            num = (int)(ptr - pszSrc);
        }

        brt((ATL.bs*)c, pszSrc, num);
        return c;
    }

    /// <summary>
    /// Stores the new size at offset 60 and allocates the new buffer with enq. The new pointer is
    /// written to offset 56 before the old one is freed with enm, so the object never holds a freed
    /// pointer.
    /// </summary>
    internal static unsafe void ResizeSapiBuffer(CSapiInterface* c, uint size)
    {
        *(int*)((nint)c + 60) = (int)size;
        byte* ptr;
        byte* ptr2 = (byte*)enq(size);
        ptr = (byte*)(*(int*)((nint)c + 56));
        *(int*)((nint)c + 56) = (int)ptr2;
        if (ptr != null)
        {
            enm((void*)ptr);
        }
    }

    /// <summary>
    /// The handle list goes into the first int; the GetLastError result is discarded, so callers
    /// must compare the handle to INVALID_HANDLE_VALUE.
    /// </summary>
    internal static unsafe CSapiDevInfo* InitSapiDevInfo(CSapiDevInfo* c, _GUID* guid, char* enumerator, uint flags)
    {
        *(int*)c = (int)SetupDiGetClassDevsW(guid, enumerator, 0, flags);
        GetLastError();
        return c;
    }

    /// <summary>
    /// uint.MaxValue is INVALID_HANDLE_VALUE, the failure value from SetupDiGetClassDevsW, and is
    /// not destroyed. The field is not reset afterwards.
    /// </summary>
    internal static unsafe void DisposeSapiDevInfo(CSapiDevInfo* c)
    {
        uint num = (uint)(*(int*)c);
        if (num != uint.MaxValue)
        {
            SetupDiDestroyDeviceInfoList((void*)num);
        }
    }

    /// <summary>
    /// Returns SetupDiEnumDeviceInfo's BOOL; zero signals failure, for example past the last
    /// device. The GetLastError value is discarded.
    /// </summary>
    internal static unsafe int EnumSapiDevice(CSapiDevInfo* c, uint index, _SP_DEVINFO_DATA* deviceData)
    {
        int num = SetupDiEnumDeviceInfo((void*)(*(int*)c), index, deviceData);
        GetLastError();
        return num;
    }

    internal static unsafe void FreeCharBuffer(std.fq* c)
    {
        uint _C = (uint)(*(int*)c);
        if (_C != 0)
        {
            enm((void*)_C);
        }
    }

    internal static unsafe void FreeStringBuffer(std.fp* c)
    {
        uint str = (uint)(*(int*)c);
        if (str != 0)
        {
            enm((void*)str);
        }
    }

    /// <summary>
    /// Same checks and errno results as SafeMemoryMove.
    /// </summary>
    internal static unsafe int SafeMemoryMoveBstr(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        bool flag = _Destination == null;
        if (flag)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag2 = _Source == null;
        if (flag2)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag3 = _DestinationSize < _SourceSize;
        if (flag3)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// Allocates the 12-byte data block: BSTR at offset 0, a secondary pointer at 4 set to null,
    /// and a reference count at 8 set to 1. A null s gives a null BSTR without error, but a failed
    /// copy of a non-null s raises E_OUTOFMEMORY. The finally block frees the data block only if an
    /// exception leaves the try before flag is set.
    /// </summary>
    internal static unsafe _bstr_t* InitBstrFromWide(_bstr_t* c, char* s)
    {
        _bstr_t.Data_t* value = (_bstr_t.Data_t*)@new(12u);
        bool flag = false;
        _bstr_t.Data_t* wstr;
        try
        {
            if (value != null)
            {
                *(int*)((nint)value + 4) = 0;
                *(int*)((nint)value + 8) = 1;
                char* val = SysAllocString(s);
                *(int*)value = (int)val;
                if (val == null && s != null)
                {
                    _com_issue_error(-2147024882);
                }

                wstr = value;
                flag = true;
            }
            else
            {
                wstr = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                delete((void*)value, 12u);
            }
        }

        *(int*)c = (int)wstr;
        // A failed 12-byte allocation is stored as null and then reported as E_OUTOFMEMORY.
        if (wstr == null)
        {
            _com_issue_error(-2147024882);
        }

        return c;
    }

    /// <summary>
    /// Hands the data pointer to bvl and clears the field so the wrapper no longer refers to it.
    /// </summary>
    internal static unsafe void ReleaseBstr(_bstr_t* c)
    {
        uint _Ptr = (uint)(*(int*)c);
        if (_Ptr != 0)
        {
            bvl(_Ptr);
            *(int*)c = 0;
        }
    }

    /// <summary>
    /// With fCopy, the BSTR is duplicated by byte length, so embedded nulls and odd byte counts
    /// survive. Otherwise the caller's BSTR pointer is stored as given. If the copy fails,
    /// E_OUTOFMEMORY is raised; should that call return, the original pointer is kept.
    /// </summary>
    internal static unsafe _bstr_t.Data_t* InitBstrData(_bstr_t.Data_t* c, char* bstr, bool fCopy)
    {
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 1;
        if (fCopy && bstr != null)
        {
            uint num = SysStringByteLen(bstr);
            char* val = SysAllocStringByteLen((sbyte*)bstr, num);
            *(int*)c = (int)val;
            if (val == null)
            {
                _com_issue_error(-2147024882);
                *(int*)c = (int)bstr;
            }
        }
        else
        {
            *(int*)c = (int)bstr;
        }

        return c;
    }

    /// <summary>
    /// Frees the BSTR at offset 0 with SysFreeString and the pointer at offset 4 with enm, zeroing
    /// each, so a repeated call frees nothing.
    /// </summary>
    internal static unsafe void FreeBstrData(_bstr_t.Data_t* c)
    {
        uint str = (uint)(*(int*)c);
        if (str != 0)
        {
            SysFreeString((char*)str);
            *(int*)c = 0;
        }

        uint _Ptr = (uint)(*(int*)((nint)c + 4));
        if (_Ptr != 0)
        {
            enm((void*)_Ptr);
            *(int*)((nint)c + 4) = 0;
        }
    }

    /// <summary>
    /// With fCopy, VariantCopy duplicates the value and a negative HRESULT is raised. Otherwise the
    /// 16-byte VARIANT is passed to bve with c, and the source type is set to VT_EMPTY (0) so
    /// clearing varSrc later releases nothing c now holds.
    /// </summary>
    internal static unsafe _variant_t* InitVariantFromVariant(_variant_t* c, tagVARIANT* varSrc, bool fCopy)
    {
        if (fCopy)
        {
            VariantInit((tagVARIANT*)c);
            int num = VariantCopy((tagVARIANT*)c, varSrc);
            if (num < 0)
            {
                _com_issue_error(num);
                bve((void*)c, 16u, (void*)varSrc, 16u);
                *(short*)varSrc = 0;
            }
        }
        else
        {
            bve((void*)c, 16u, (void*)varSrc, 16u);
            *(short*)varSrc = 0;
        }

        return c;
    }

    /// <summary>
    /// VT_I2 (2) stores the value directly. VT_BOOL (11) stores VARIANT_TRUE (-1) for any nonzero
    /// input and 0 for zero. Any other type is cleared first, then becomes VT_I2. Example: a
    /// VT_BOOL holding 5 becomes -1.
    /// </summary>
    internal static unsafe _variant_t* AssignVariantShort(_variant_t* c, short sSrc)
    {
        ushort vt = *(ushort*)c;
        int num;
        if (vt == 2)
        {
            *(short*)((nint)c + 8) = sSrc;
        }
        else if (vt == 11)
        {
            int value = -1;
            bool flag = sSrc == 0;
            if (flag)
            {
                value = ~value;
            }

            short value2 = (short)value;
            *(short*)((nint)c + 8) = value2;
        }
        else
        {
            num = VariantClear((tagVARIANT*)c);
            bool flag2 = num < 0;
            if (flag2)
            {
                _com_issue_error(num);
            }

            *(short*)c = 2;
            *(short*)((nint)c + 8) = sSrc;
        }

        return c;
    }

    /// <summary>
    /// The VariantClear HRESULT is discarded.
    /// </summary>
    internal static unsafe void ClearVariant(_variant_t* c)
    {
        VariantClear((tagVARIANT*)c);
    }

    /// <summary>
    /// Returns the stored interface pointer, or raises E_POINTER when it is null.
    /// </summary>
    internal static unsafe MSXML2.IXMLDOMParseError* GetParseErrorInterface(fk* c)
    {
        uint @this = (uint)(*(int*)c);
        if (@this != 0)
        {
            return (MSXML2.IXMLDOMParseError*)@this;
        }

        _com_issue_error(-2147467261);
        return null;
    }

    internal static unsafe MSXML2.IXMLDOMDocument* GetDocumentInterface(fm* c)
    {
        uint @this = (uint)(*(int*)c);
        if (@this != 0)
        {
            return (MSXML2.IXMLDOMDocument*)@this;
        }

        _com_issue_error(-2147467261);
        return null;
    }

    internal static unsafe eUnit GetDefaultUnit(CXMLGlobals* c)
    {
        return (eUnit)(*(int*)((nint)c + 4));
    }

    internal static unsafe void SetDefaultUnit(CXMLGlobals* c, eUnit Unit)
    {
        *(int*)((nint)c + 4) = (int)Unit;
    }

    internal static unsafe int SafeMemoryMoveXml(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == 0)
        {
            return 0;
        }

        bool flag = _Destination == null;
        if (flag)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag2 = _Source == null;
        if (flag2)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        bool flag3 = _DestinationSize < _SourceSize;
        if (flag3)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        memmove(_Destination, _Source, _SourceSize);
        return 0;
    }

    /// <summary>
    /// True for letters, digits, '+', '/' and the '=' padding character (61). isalnum receives only
    /// the low byte of c.
    /// </summary>
    internal static bool IsBase64Char(char c)
    {
        int result;
        if (isalnum((byte)c) == 0 && !(c == '+') && !(c == '/'))
        {
            result = ((unchecked((int)c) == 61) ? 1 : 0);
        }
        else
        {
            result = 1;
        }
        return unchecked((byte)result) != 0;
    }

    /// <summary>
    /// CXMLHelperBitmap fields: data pointer at offset 4, byte count at 8, width at 12, colour map
    /// used at 20, and the colour map string at 24.
    /// </summary>
    internal static unsafe byte* GetBitmapData(CXMLHelperBitmap* c)
    {
        return (byte*)(*(int*)((nint)c + 4));
    }

    internal static unsafe uint GetBitmapByteCount(CXMLHelperBitmap* c)
    {
        return (uint)(*(int*)((nint)c + 8));
    }

    internal static unsafe uint GetBitmapWidth(CXMLHelperBitmap* c)
    {
        return (uint)(*(int*)((nint)c + 12));
    }

    internal static unsafe ATL.bi* GetBitmapColorMap(CXMLHelperBitmap* c)
    {
        return (ATL.bi*)((nint)c + 24);
    }

    internal static unsafe uint GetBitmapColorMapUsed(CXMLHelperBitmap* c)
    {
        return (uint)(*(int*)((nint)c + 20));
    }

    /// <summary>
    /// Copies a shared string, via bpf with the current length, before returning its pointer; the
    /// capacity is not checked.
    /// </summary>
    internal static unsafe char* GetWritableWideBuffer(ATL.bs* c)
    {
        ATL.CStringData* value = (ATL.CStringData*)(*(int*)c - 16);
        bool flag = *(int*)((nint)value + 12) > 1;
        if (flag)
        {
            bpf(c, *(int*)((nint)value + 4));
        }

        return (char*)(*(int*)c);
    }

    /// <summary>
    /// Adds two ints with an overflow check. If tRight exceeds int.MaxValue - tLeft, bme receives
    /// the arithmetic-overflow HRESULT and 0 is returned should bme return. Example: 2147483600 +
    /// 100 fails, since 47 &lt; 100. The check covers positive overflow only.
    /// </summary>
    internal static int AddChecked(int tLeft, int tRight)
    {
        int result = default;
        bool flag = 2147483647 - tLeft >= tRight;
        if (flag)
        {
            result = tLeft + tRight;
        }
        else
        {
            bme(-2147024362);
        }

        return result;
    }

    internal static unsafe void InitXmlInstance(CXMLInstance* c)
    {
        brb((ATL.bs*)((nint)c + 12));
    }

    /// <summary>
    /// The barcode data string at offset 16 is initialised by brb and the type at offset 12 starts
    /// at 0.
    /// </summary>
    internal static unsafe void InitBarcode(CXMLIntBarcode* c)
    {
        brb((ATL.bs*)((nint)c + 16));
        *(int*)((nint)c + 12) = 0;
    }

    internal static unsafe void SetBarcodeType(CXMLIntBarcode* c, eBarcodeType Type)
    {
        *(int*)((nint)c + 12) = (int)Type;
    }

    internal static unsafe eBarcodeType GetBarcodeType(CXMLIntBarcode* c)
    {
        return (eBarcodeType)(*(int*)((nint)c + 12));
    }

    internal static unsafe ATL.bi* GetBarcodeData(CXMLIntBarcode* c)
    {
        return (ATL.bi*)((nint)c + 16);
    }

    internal static unsafe void ProcessCommonModeFat(CXMLIntCommonModeType* c, CFATInstance* pFATInstance)
    {
        // This method intentionally left blank
    }

    internal static unsafe void ProcessCommonModeFatAlt(CXMLIntCommonModeType* c, CFATInstance* pFATInstance)
    {
        // This method intentionally left blank
    }

    internal static unsafe void ResetCommonMode(CXMLIntCommonModeType* c)
    {
        // This method intentionally left blank
    }

    internal static unsafe void ClearCommonMode(CXMLIntCommonModeType* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// Initialises the string at offset 12, then copies each default from dgo() into its own field
    /// through the dge to dgn accessors. The unit at offset 36 comes from dgn, and GetDesignUnit
    /// reads it back.
    /// </summary>
    internal static unsafe void InitCommonSettings(CXMLIntCommonSettings* c)
    {
        brb((ATL.bs*)((nint)c + 12));
        *(int*)((nint)c + 16) = (int)dge(dgo());
        *(int*)((nint)c + 20) = (int)dgf(dgo());
        *(bool*)((nint)c + 24) = dgg(dgo());
        *(bool*)((nint)c + 25) = dgh(dgo());
        *(bool*)((nint)c + 26) = dgi(dgo());
        *(int*)((nint)c + 28) = (int)dgj(dgo());
        *(bool*)((nint)c + 32) = dgk(dgo());
        *(int*)((nint)c + 36) = (int)dgn(dgo());
    }

    internal static unsafe eUnit GetDesignUnit(CXMLIntCommonSettings* c)
    {
        return (eUnit)(*(int*)((nint)c + 36));
    }

    internal static unsafe void InitContent(CXMLIntContent* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// The allowed flag goes to the CXMLIntData member at offset 12 through ccw, not to a field of
    /// the content object itself.
    /// </summary>
    internal static unsafe void SetContentAllowed(CXMLIntContent* c, bool Allowed)
    {
        ccw((CXMLIntData*)((nint)c + 12), Allowed);
    }

    internal static unsafe void ClearContent(CXMLIntContent* c)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// Stamp indexes are stored as given at offsets 100 (base) and 104 (apply), without range
    /// checks.
    /// </summary>
    internal static unsafe void SetPosStampBase(CXMLIntContent* c, uint Index)
    {
        *(int*)((nint)c + 100) = (int)Index;
    }

    internal static unsafe void SetPosStampApply(CXMLIntContent* c, uint Index)
    {
        *(int*)((nint)c + 104) = (int)Index;
    }

    internal static unsafe void InitContentList(CXMLIntContentList* c)
    {
        // This method intentionally left blank
    }

    internal static unsafe void SetContentListAllowed(CXMLIntContentList* c, bool Allowed)
    {
        *(bool*)((nint)c + 24) = Allowed;
    }

    internal static unsafe void ClearContentList(CXMLIntContentList* c)
    {
        // This method intentionally left blank
    }

    internal static unsafe void DestroyContentVector(std.gc* c)
    {
        cce(c);
    }

    internal static unsafe void InitContentRange(std.gc* c, CXMLIntContent** _First, CXMLIntContent** _Last)
    {
        // This method intentionally left blank
    }

    /// <summary>
    /// The pointer vector's byte span is divided by 4 to get an element count before the 1.5x
    /// growth rule is applied. The cap is 0x3FFFFFFF elements. Example: capacity 8, request 9 gives
    /// 12.
    /// </summary>
    internal static unsafe uint CalculateContentGrowth(std.gc* c, uint _Newsize)
    {
        uint num = (uint)(*(int*)((nint)c + 8) - *(int*)c >> 2);
        uint num2 = num >> 1;
        bool flag = num > 1073741823u - num2;
        uint result;
        if (flag)
        {
            result = _Newsize;
        }
        else
        {
            uint num3 = num2 + num;
            uint val = ((num3 < _Newsize) ? _Newsize : num3);
            result = val;
        }

        return result;
    }

    /// <summary>
    /// Counts above 0x3FFFFFFF would overflow the 4-byte-per-pointer size and call bno. Sizes of
    /// 4096 bytes or more are aligned, and zero yields null.
    /// </summary>
    internal static unsafe CXMLIntContent** AllocateContentPointers(std.gd* c, uint _Count)
    {
        if (_Count > 1073741823)
        {
            bno();
        }

        uint num = _Count * 4;
        void* ptr;
        if (num >= 4096u)
        {
            ptr = AllocateAligned(num);
        }
        else if (num != 0)
        {
            ptr = (void*)@new(num);
        }
        else
        {
            ptr = null;
        }

        return (CXMLIntContent**)ptr;
    }
}
