/*
 * Provides small helpers that read and write native objects through fixed byte offsets on 32-bit
 * pointers. They cover vector capacity growth, element-buffer allocation, hashed-list node
 * insertion and cleanup, copying and releasing ATL string references, FAT file calls bound to a
 * device, and field access on FAT format, cell and mode records. The device-bound file wrappers
 * compare the requested device with the one cached at offset 152 and call dbj before the FAT call
 * whenever they differ. Vectors keep their start, end and end-of-storage pointers in three
 * consecutive 4-byte words.
 */
using System;
using System.Runtime.InteropServices;


internal partial class Module1 {
	/// <summary>
	/// Returns the address of slot _Pos in an array of 4-byte pointers whose start is stored at
	/// offset 0 of c; for example, _Pos 3 gives start + 12. No bounds check is made against the end
	/// word.
	/// </summary>
	internal static unsafe CXMLSymbolGroup** cxp(std.io* c, uint _Pos) {
		return (CXMLSymbolGroup**)((int)(_Pos * 4u) + *(int*)((nint)c));
	}

	internal static unsafe void cxr(std.io* c) {
		cxs(c);
	}

	internal static unsafe void cxt(std.io* c, CXMLSymbolGroup** _First, CXMLSymbolGroup** _Last) {
	}

	/// <summary>
	/// Computes a new capacity for a 4-byte-element vector: the current capacity p is
	/// (end-of-storage at +8 minus start at +0) / 4, grown by half. If p + p/2 would pass
	/// 1073741823, the largest count whose byte size fits in 32 bits, the request is returned
	/// unchanged. Otherwise the larger of p + p/2 and _Newsize is returned; for example, capacity
	/// 10 with request 11 gives 15, and with request 20 gives 20.
	/// </summary>
	internal static unsafe uint cxy(std.io* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Allocates room for _Count pointers. Counts over 1073741823 would overflow the 4-byte
	/// multiply, so bno is called first. Byte sizes of 4096 or more go to bpr, smaller non-zero
	/// sizes go to new, and zero yields null. For example, 1024 slots (4096 bytes) take the bpr
	/// path and 3 slots (12 bytes) take new.
	/// </summary>
	internal static unsafe CXMLSymbolGroup** cxz(std.ip* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (CXMLSymbolGroup**)@_Ptr;
	}

	internal static unsafe void cyh(CXMLIntLibrary* c) {
	}

	internal static unsafe void cyj(CXMLIntLibrary* c, uint Index) {
		*(int*)((nint)c + 16) = (int)Index;
	}

	internal static unsafe void cyk(CXMLIntLibrary* c, uint Index) {
		*(int*)((nint)c + 20) = (int)Index;
	}

	internal static unsafe void cys(CXMLIntLibraryList* c) {
	}

	internal static unsafe void cyt(CXMLIntLibraryList* c) {
	}

	internal static unsafe void cyw(std.iu* c) {
		cyx(c);
	}

	internal static unsafe void cyy(std.iu* c, CXMLIntLibrary** _First, CXMLIntLibrary** _Last) {
	}

	/// <summary>
	/// Same growth rule as cxy, applied to this vector's start and end-of-storage words.
	/// </summary>
	internal static unsafe uint czd(std.iu* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Same allocation rule as cxz, for CXMLIntLibrary pointer slots.
	/// </summary>
	internal static unsafe CXMLIntLibrary** cze(std.iv* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (CXMLIntLibrary**)@_Ptr;
	}

	internal static unsafe void czn(CXMLLibrary* c) {
	}

	internal static unsafe void czo(CXMLLibrary* c) {
	}

	/// <summary>
	/// Scales f_read's return value by size; with size 1, as dmn uses, the result is that value
	/// unchanged.
	/// </summary>
	internal static unsafe int czw(CFATBase* c, void* buf, int size, int size_t, F_FILE* filehandle) {
		return f_read(buf, size, size_t, filehandle) * size;
	}

	/// <summary>
	/// Scales f_write's return value by size, as czw does for reads.
	/// </summary>
	internal static unsafe int czx(CFATBase* c, void* buf, int size, int size_t, F_FILE* filehandle) {
		return f_write(buf, size, size_t, filehandle) * size;
	}

	/// <summary>
	/// Narrows f_seek's result to a byte, so only its low 8 bits reach the caller.
	/// </summary>
	internal static unsafe byte czy(CFATBase* c, F_FILE* filehandle, int offset, byte whence) {
		return (byte)f_seek(filehandle, offset, whence);
	}

	internal static unsafe uint dac(CFATBase* c, F_FILE* file) {
		return (uint)f_tell(file);
	}

	/// <summary>
	/// Closes the file through the handler returned by dbf, passing the device index stored at
	/// offset 4 so dbo switches to that device first when needed.
	/// </summary>
	internal static unsafe void dae(CFATBase* c, F_FILE* file) {
		dbo(dbf(), *(int*)((nint)c + 4), file);
	}

	internal static unsafe void delete(void* A_0, void* A_1, d.__clr_placement_new_t A_2) {
	}

	internal static unsafe void dai(std._Ref_count_base* c) {
	}

	/// <summary>
	/// Releases the buffer held at offset 4 through bot.
	/// </summary>
	internal static unsafe void dak(CDeviceBin* c) {
		bot((std.bn*)((nint)c + 4));
	}

	/// <summary>
	/// Move-assigns A_0 into c: the leading int is copied, then dbx takes over A_0's buffer at
	/// offset 4 and leaves A_0's buffer empty.
	/// </summary>
	internal static unsafe CDeviceBin* dar(CDeviceBin* c, CDeviceBin* A_0) {
		*(int*)c = *(int*)A_0;
		dbx((std.bn*)((nint)c + 4), (std.bn*)((nint)A_0 + 4));
		return c;
	}

	internal static int das() {
		return (int)(GetFileSystemSize());
	}

	internal static int dat() {
		return 528;
	}

	internal static int dau() {
		return 8192;
	}

	internal static int dav() {
		return 8;
	}

	/// <summary>
	/// Switches device only if it differs from the cached index at offset 152, then closes the
	/// volume before SaveFileSystem writes the image into destBuffer.
	/// </summary>
	internal static unsafe void daw(CFileHandling* c, byte* destBuffer, int bufSize, int DeviceIndex) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		f_closevolume();
		SaveFileSystem(destBuffer, (uint)bufSize);
	}

	/// <summary>
	/// Append: when end (offset 4) differs from end-of-storage (offset 8) there is spare room and
	/// daz writes in place; otherwise dcx is given the current end position.
	/// </summary>
	internal static unsafe ATL.bi* day(std.jh* c, ATL.bi* p) {
		uint s = (uint)(*(int*)((nint)c + 4));
		if ((int)s != *(int*)((nint)c + 8)) {
			return daz(c, p);
		}
		int t = (int)s;
		return dcx(c, t, p);
	}

	/// <summary>
	/// ATL keeps a 16-byte CStringData header just before the characters, so bpc receives p's
	/// header and the new slot stores the result + 16 as the character pointer. The end word then
	/// advances by one 4-byte slot, and the old end is returned as the new element.
	/// </summary>
	internal static unsafe ATL.bi* daz(std.jh* c, ATL.bi* p) {
		int s;
		ATL.CStringData* t;
		ATL.bi* r = (ATL.bi*)(*(int*)((nint)c + 4));
		t = bpc(*(int*)((nint)p) - 16);
		*(int*)r = (int)((nint)t + 16);
		s = *(int*)((nint)c + 4);
		int u = s;
		*(int*)((nint)c + 4) = s + 4;
		return (ATL.bi*)u;
	}

	/// <summary>
	/// The device switch runs only when DeviceIndex differs from the index cached at offset 152.
	/// Repeated calls on the same device therefore skip dbj, and the FAT call that follows acts on
	/// the selected device.
	/// </summary>
	internal static unsafe byte dbk(CFileHandling* c, int DeviceIndex, sbyte* filename, F_FIND* find) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		return f_findfirst(filename, find);
	}

	internal static unsafe byte dbl(CFileHandling* c, int DeviceIndex, F_FIND* find) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		return f_findnext(find);
	}

	internal static unsafe F_FILE* dbm(CFileHandling* c, int DeviceIndex, sbyte* filename, sbyte* mode) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		return f_open(filename, mode);
	}

	internal static unsafe byte dbn(CFileHandling* c, int DeviceIndex, sbyte* filename) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		return (byte)f_delete(filename);
	}

	internal static unsafe void dbo(CFileHandling* c, int DeviceIndex, F_FILE* file) {
		if (DeviceIndex != *(int*)((nint)c + 152)) {
			dbj(c, DeviceIndex);
		}
		f_close(file);
	}

	internal static unsafe void dbp(std.ji* c) {
		dby(c);
	}

	internal static unsafe void dbq(std.jj* c) {
		dca(c);
	}

	internal static unsafe void dbr(std.jk* c) {
		dcb(c);
	}

	internal static unsafe void dbs(std.jl* c) {
		dcd(c);
	}

	/// <summary>
	/// Clears the string vector: each element's header (pointer − 16) goes to bmr from start to
	/// end, and then end is reset to start. Capacity is left unchanged.
	/// </summary>
	internal static unsafe void dbt(std.jh* c) {
		ATL.bi* p;
		ATL.bi* s = (ATL.bi*)(*(int*)((nint)c + 4));
		p = (ATL.bi*)(*(int*)((nint)c));
		if ((nint)p != (nint)s) {
			do {
				bmr(*(int*)((nint)p) - 16);
				p = (ATL.bi*)((nint)p + 4);
			} while ((nint)p != (nint)s);
		}
		*(int*)((nint)c + 4) = *(int*)((nint)c);
	}

	internal static unsafe void dbu(std.jh* c) {
		dce(c);
	}

	internal static unsafe void dbw(std.jn* c) {
		dcg(c);
	}

	/// <summary>
	/// Move-assigns a three-word vector. The self check matters because without it bot would free
	/// the storage before the same words were copied back. c's own storage is freed first, then
	/// start, end and end-of-storage are taken from _Right, and _Right is zeroed so it no longer
	/// owns them.
	/// </summary>
	internal static unsafe std.bn* dbx(std.bn* c, std.bn* _Right) {
		if ((nint)c != (nint)_Right) {
			bot(c);
			*(int*)((nint)c) = *(int*)((nint)_Right);
			*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)c + 8) = *(int*)((nint)_Right + 8);
			*(int*)((nint)_Right) = 0;
			*(int*)((nint)_Right + 4) = 0;
			*(int*)((nint)_Right + 8) = 0;
		}
		return c;
	}

	/// <summary>
	/// ddd handles the list from the head node first, and only then is the 24-byte head node itself
	/// freed.
	/// </summary>
	internal static unsafe void dcd(std.jl* c) {
		ddd((std.jv*)c, *(int*)((nint)c));
		delete((void*)(*(int*)((nint)c)), 24u);
	}

	/// <summary>
	/// Releases the strings in [_First, _Last) through their 16-byte-earlier headers; the vector's
	/// end word is not changed here.
	/// </summary>
	internal static unsafe void dcf(std.jh* c, ATL.bi* _First, ATL.bi* _Last) {
		ATL.bi* p = _First;
		if ((nint)_First != (nint)_Last) {
			do {
				bmr(*(int*)((nint)p) - 16);
				p = (ATL.bi*)((nint)p + 4);
			} while ((nint)p != (nint)_Last);
		}
	}

	internal static unsafe void dch(std.jn* c, ushort* _First, ushort* _Last) {
	}

	/// <summary>
	/// The iterator stores only the node pointer; _Plist is not kept.
	/// </summary>
	internal static unsafe std.ka* dco(std.ka* c, std.jy* _Pnode, std.jz* _Plist) {
		*(int*)((nint)c) = (int)((nint)_Pnode);
		return c;
	}

	internal static unsafe std.kb* dcp(std.kb* c, std.jw* _Pnode, std.jx* _Plist) {
		*(int*)((nint)c) = (int)((nint)_Pnode);
		return c;
	}

	internal static unsafe std.ja* dcq(std.js* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (std.ja*)@_Ptr;
	}

	/// <summary>
	/// Creates an empty circular list: one 28-byte node from dcu becomes the sentinel, its next
	/// (offset 0) and prev (offset 4) point at itself, and it is stored as the head at offset 0 of
	/// c.
	/// </summary>
	internal static unsafe void dcr(std.jj* c) {
		std.jw* p = dcu((std.jt*)c, 1u);
		*(int*)((nint)p) = (int)((nint)p);
		*(int*)((nint)p + 4) = (int)((nint)p);
		*(int*)((nint)c) = (int)((nint)p);
	}

	internal static unsafe std.jb* dcs(std.ju* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (std.jb*)@_Ptr;
	}

	/// <summary>
	/// Same sentinel setup as dcr, using a 24-byte node from dcv.
	/// </summary>
	internal static unsafe void dct(std.jl* c) {
		std.jy* p = dcv((std.jv*)c, 1u);
		*(int*)((nint)p) = (int)((nint)p);
		*(int*)((nint)p + 4) = (int)((nint)p);
		*(int*)((nint)c) = (int)((nint)p);
	}

	/// <summary>
	/// The limit 153391689 is the largest count for which count × 28 still fits in 32 bits. Above
	/// it bno is called, and the size tiers follow cxz.
	/// </summary>
	internal static unsafe std.jw* dcu(std.jt* c, uint _Count) {
		if (_Count > 153391689u) {
			bno();
		}
		uint p = _Count * 28u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (std.jw*)@_Ptr;
	}

	/// <summary>
	/// The limit 178956970 is the largest count for which count × 24 fits in 32 bits; the size
	/// tiers follow cxz.
	/// </summary>
	internal static unsafe std.jy* dcv(std.jv* c, uint _Count) {
		if (_Count > 178956970u) {
			bno();
		}
		uint p = _Count * 24u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (std.jy*)@_Ptr;
	}

	internal static unsafe void ddg(std.ke* c) {
	}

	internal static unsafe void ddh(std.kf* c) {
	}

	internal static unsafe void ddi(std.kg* c) {
		ddy((std.kh*)c);
	}

	/// <summary>
	/// Reports whether one more element would exceed the maximum load factor stored as a float at
	/// offset 0. It compares against (size at +8 plus 1) / bucket count at +28. For example, a
	/// factor of 1.0 with 8 elements and 8 buckets gives 9/8 = 1.125, so the result is true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ddk(std.jg* c) {
		float p = *(float*)((nint)c);
		int s;
		if (p < (double)(float)(double)(uint)(*(int*)((nint)c + 8) + 1) / (double)(float)(double)(uint)(*(int*)((nint)c + 28))) {
			s = 1;
		} else {
			s = 0;
		}
		return (byte)s != 0;
	}

	/// <summary>
	/// Links _Newnode before _Insert_before (next at 0, prev at 4) and increments the size at +8.
	/// It then updates the bucket at index hash &amp; mask (+24) in the 8-byte [first, last] array
	/// at +12; for example, mask 7 and hash 13 select bucket 5 at byte 40. An empty bucket (first
	/// equals the list sentinel at +4) gets the node as both first and last. Inserting before the
	/// bucket's first makes the node first, and following the bucket's last makes it last.
	/// </summary>
	internal static unsafe std.jw* ddm(std.jg* c, uint _Hashval, std.jw* _Insert_before, std.jw* _Newnode) {
		std.ja* p, s;
		std.jw* t = (std.jw*)(*(int*)((nint)_Insert_before + 4));
		*(int*)((nint)c + 8) = *(int*)((nint)c + 8) + 1;
		*(int*)((nint)_Newnode) = (int)((nint)_Insert_before);
		*(int*)((nint)_Newnode + 4) = (int)((nint)t);
		*(int*)((nint)t) = (int)((nint)_Newnode);
		*(int*)((nint)_Insert_before + 4) = (int)((nint)_Newnode);
		uint r;
		std.ja* u = (std.ja*)(*(int*)((nint)c + 12));
		p = (std.ja*)((nint)(*(int*)((nint)c + 24) & (int)_Hashval) * 8 + (nint)u);
		s = p;
		r = (uint)(*(int*)((nint)s));
		if ((int)r == *(int*)((nint)c + 4)) {
			*(int*)((nint)s) = (int)((nint)_Newnode);
			*(int*)((nint)p + 4) = (int)((nint)_Newnode);
		} else if (!((nint)(nuint)r != (nint)_Insert_before)) {
			*(int*)((nint)s) = (int)((nint)_Newnode);
		} else if (!((nint)(nuint)(uint)(*(int*)((nint)p + 4)) != (nint)t)) {
			*(int*)((nint)p + 4) = (int)((nint)_Newnode);
		}
		return _Newnode;
	}

	/// <summary>
	/// Same load-factor test as ddk for this table type.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ddn(std.jf* c) {
		float p = *(float*)((nint)c);
		int s;
		if (p < (double)(float)(double)(uint)(*(int*)((nint)c + 8) + 1) / (double)(float)(double)(uint)(*(int*)((nint)c + 28))) {
			s = 1;
		} else {
			s = 0;
		}
		return (byte)s != 0;
	}

	/// <summary>
	/// Same list-and-bucket insertion as ddm, for this node type.
	/// </summary>
	internal static unsafe std.jy* ddp(std.jf* c, uint _Hashval, std.jy* _Insert_before, std.jy* _Newnode) {
		std.jb* p, s;
		std.jy* t = (std.jy*)(*(int*)((nint)_Insert_before + 4));
		*(int*)((nint)c + 8) = *(int*)((nint)c + 8) + 1;
		*(int*)((nint)_Newnode) = (int)((nint)_Insert_before);
		*(int*)((nint)_Newnode + 4) = (int)((nint)t);
		*(int*)((nint)t) = (int)((nint)_Newnode);
		*(int*)((nint)_Insert_before + 4) = (int)((nint)_Newnode);
		uint r;
		std.jb* u = (std.jb*)(*(int*)((nint)c + 12));
		p = (std.jb*)((nint)(*(int*)((nint)c + 24) & (int)_Hashval) * 8 + (nint)u);
		s = p;
		r = (uint)(*(int*)((nint)s));
		if ((int)r == *(int*)((nint)c + 4)) {
			*(int*)((nint)s) = (int)((nint)_Newnode);
			*(int*)((nint)p + 4) = (int)((nint)_Newnode);
		} else if (!((nint)(nuint)r != (nint)_Insert_before)) {
			*(int*)((nint)s) = (int)((nint)_Newnode);
		} else if (!((nint)(nuint)(uint)(*(int*)((nint)p + 4)) != (nint)t)) {
			*(int*)((nint)p + 4) = (int)((nint)_Newnode);
		}
		return _Newnode;
	}

	/// <summary>
	/// Same growth rule as cxy for this string vector.
	/// </summary>
	internal static unsafe uint dds(std.jh* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Same allocation rule as cxz, with slots holding string pointers.
	/// </summary>
	internal static unsafe ATL.bi* ddt(std.jm* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (ATL.bi*)@_Ptr;
	}

	/// <summary>
	/// Growth rule for 2-byte elements: capacity is the byte span / 2, and the overflow limit rises
	/// to 2147483647.
	/// </summary>
	internal static unsafe uint ddw(std.jn* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 1);
		uint s;
		uint t = p >> 1;
		if (p > 2147483647u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Counts over 2147483647 would overflow the 2-byte multiply; the size tiers follow cxz.
	/// </summary>
	internal static unsafe ushort* ddx(std.jr* c, uint _Count) {
		if (_Count > 2147483647u) {
			bno();
		}
		uint p = _Count * 2u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (ushort*)@_Ptr;
	}

	/// <summary>
	/// Frees the 24-byte node held at offset 4, if there is one.
	/// </summary>
	internal static unsafe void ddy(std.kh* c) {
		uint p = (uint)(*(int*)((nint)c + 4));
		if (p != 0u) {
			delete((void*)p, 24u);
		}
	}

	/// <summary>
	/// Frees the 28-byte node held at offset 4, if there is one.
	/// </summary>
	internal static unsafe void ddz(std.kj* c) {
		uint p = (uint)(*(int*)((nint)c + 4));
		if (p != 0u) {
			delete((void*)p, 28u);
		}
	}

	/// <summary>
	/// Calls deh only when the pointer held at offset 0 is non-zero.
	/// </summary>
	internal static unsafe void dee(std.jf._Clear_guard* c) {
		uint p = (uint)(*(int*)((nint)c));
		if (p != 0u) {
			deh(p);
		}
	}

	/// <summary>
	/// Calls deg only when the pointer held at offset 0 is non-zero.
	/// </summary>
	internal static unsafe void def(std.jg._Clear_guard* c) {
		uint p = (uint)(*(int*)((nint)c));
		if (p != 0u) {
			deg(p);
		}
	}

	/// <summary>
	/// The stored CDeviceBin value starts 12 bytes into the node, so its buffer sits at node + 16.
	/// That buffer is released through bot before the 28-byte node itself is freed.
	/// </summary>
	internal static unsafe void dev(std.jt* _Al, std.jw* _Ptr) {
		CDeviceBin* p;
		std.km* q = (std.km*)((nint)_Ptr + 8);
		p = (CDeviceBin*)((nint)q + 4);
		bot((std.bn*)((nint)p + 4));
		delete((void*)_Ptr, 28u);
	}

	/// <summary>
	/// Releases every string from start to end through its header; the end word is not reset.
	/// </summary>
	internal static unsafe void dey(std.kq* c) {
		ATL.bi* p;
		ATL.bi* q = (ATL.bi*)(*(int*)((nint)c + 4));
		p = (ATL.bi*)(*(int*)((nint)c));
		if ((nint)p != (nint)q) {
			do {
				bmr(*(int*)((nint)p) - 16);
				p = (ATL.bi*)((nint)p + 4);
			} while ((nint)p != (nint)q);
		}
	}

	/// <summary>
	/// Growth rule for 1-byte elements: capacity is the raw byte span, and the limit is 2147483647.
	/// </summary>
	internal static unsafe uint dfa(std.bn* c, uint _Newsize) {
		uint p = (uint)(*(int*)((nint)c + 8) - *(int*)((nint)c));
		uint s;
		uint t = p >> 1;
		if (p > 2147483647u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Writes a copy of p's string reference into the slot at end, then advances end by 4. The
	/// caller must already have spare capacity, because none is checked here.
	/// </summary>
	internal static unsafe void dfc(std.kq* c, ATL.bi* p) {
		ATL.CStringData* s;
		ATL.bi* t = (ATL.bi*)(*(int*)((nint)c + 4));
		s = bpc(*(int*)((nint)p) - 16);
		*(int*)t = (int)((nint)s + 16);
		*(int*)((nint)c + 4) = *(int*)((nint)c + 4) + 4;
	}

	internal static unsafe void dfd(std.kq* c, ATL.bi* p) {
		ATL.CStringData* s;
		ATL.bi* t = (ATL.bi*)(*(int*)((nint)c + 4));
		s = bpc(*(int*)((nint)p) - 16);
		*(int*)t = (int)((nint)s + 16);
		*(int*)((nint)c + 4) = *(int*)((nint)c + 4) + 4;
	}

	/// <summary>
	/// dft through dgc each forward to dfs with a fixed code as the third argument; dfv passes the
	/// default eUnit in place of a caller's unit.
	/// </summary>
	internal static unsafe double dft(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16463, Units);
	}

	internal static unsafe double dfu(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16445, Units);
	}

	internal static unsafe double dfv(CRPBinParsing* c, eParameterType Param) {
		return dfs(c, Param, 16444, default(eUnit));
	}

	internal static unsafe double dfw(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16450, Units);
	}

	internal static unsafe double dfx(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16454, Units);
	}

	internal static unsafe double dfy(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16459, Units);
	}

	internal static unsafe double dfz(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16462, Units);
	}

	internal static unsafe double dga(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16441, Units);
	}

	internal static unsafe double dgb(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16461, Units);
	}

	internal static unsafe double dgc(CRPBinParsing* c, eParameterType Param, eUnit Units) {
		return dfs(c, Param, 16440, Units);
	}

	/// <summary>
	/// dgz and dha return sub-objects embedded at fixed offsets 200 and 296 inside the instance.
	/// </summary>
	internal static unsafe CFATIntFormat* dgz(CFATInstance* c) {
		return (CFATIntFormat*)((nint)c + 200);
	}

	internal static unsafe CFATIntText* dha(CFATInstance* c) {
		return (CFATIntText*)((nint)c + 296);
	}

	internal static unsafe void dhc(CFATInstance* c, ATL.bi* TempName) {
		dkn((CFATIntInstanceTempName*)((nint)c + 124), TempName);
	}

	internal static unsafe void dhd(CFATInstance* c, ATL.bt* TempName) {
		dko((CFATIntInstanceTempName*)((nint)c + 124), TempName);
	}

	/// <summary>
	/// Scans indices 0–26 of Filepath for '/' (47). After each slash, p skips past it and t marks
	/// the segment start. From the second slash onward, each scanned character is copied to
	/// FileName[p − t]. For example, "/A/NAME.TXT" puts "NAME.TXT" at FileName[0]. Bytes past the
	/// terminator are copied too, since the loop does not stop at it, and no terminator is written.
	/// </summary>
	internal static unsafe void dhq(CFATInstanceBase* c, sbyte* Filepath, sbyte* FileName) {
		int p;
		int s = 0;
		int t = 0;
		p = 0;
		do {
			if (*(sbyte*)((nint)(p + (nint)Filepath)) == 47) {
				s = s + 1;
				p = p + 1;
				t = p;
			}
			if (s > 1) {
				*(sbyte*)((nint)(p - t + (nint)FileName)) = *(sbyte*)((nint)(p + (nint)Filepath));
			}
			p = p + 1;
		} while (p < 27);
	}

	/// <summary>
	/// Increments an 8-character name as a counter, starting from the last character (index 7) and
	/// carrying leftward. A '9' becomes 'a' and stops, 'Z' or 'z' become '0' and carry, and any
	/// other character is incremented and stops. For example, "AAAAAAAz" becomes "AAAAAAB0". If all
	/// eight positions carry, the loop ends with every character rewritten.
	/// </summary>
	internal static unsafe void dhr(CFATInstanceBase* c, sbyte* Filename) {
		sbyte* p;
		sbyte s = 7;
		while (s >= 0) {
			p = (sbyte*)((nint)Filename + (nint)s);
			bool t;
			sbyte u = *p;
			switch (u) {
			case 57:
				*p = 97;
				t = false;
				break;
			case 90:
			case 122:
				*p = 48;
				t = true;
				break;
			default:
				*p = (sbyte)(u + 1);
				t = false;
				break;
			}
			s = (sbyte)(s - 1);
			if (!t) {
				break;
			}
		}
	}

	internal static unsafe void dhu(std.kr* c) {
		dhv(c);
	}

	internal static unsafe void dhw(std.kr* c, CFATBinaryData** _First,
	CFATBinaryData** _Last) {
	}

	/// <summary>
	/// Same growth rule as cxy for this pointer vector.
	/// </summary>
	internal static unsafe uint dib(std.kr* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Same allocation rule as cxz, for CFATBinaryData pointer slots.
	/// </summary>
	internal static unsafe CFATBinaryData** dic(std.ks* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (CFATBinaryData**)@_Ptr;
	}

	internal static unsafe void dii(CFATIntCell* c, byte Mode) {
		*(byte*)((nint)c + 17) = Mode;
	}

	internal static unsafe void dij(CFATIntCell* c, double intMultiplier) {
		*(double*)((nint)c + 8) = intMultiplier;
	}

	internal static unsafe void dik(CFATIntCell* c, byte intModeInstanceNumber) {
		*(byte*)((nint)c + 16) = intModeInstanceNumber;
	}

	internal static unsafe double dil(CFATIntCell* c) {
		return *(double*)((nint)c + 8);
	}

	internal static unsafe byte dim(CFATIntCell* c) {
		return *(byte*)((nint)c + 16);
	}

	internal static unsafe void dis(CFATIntCellList* c, byte Mode) {
		*(byte*)((nint)c + 22) = Mode;
	}

	/// <summary>
	/// Counts the elements of the pointer vector embedded at offset 8, whose start is at +8 and end
	/// at +12.
	/// </summary>
	internal static unsafe uint div(CFATIntCellList* c) {
		return (uint)((*(int*)((nint)c + 8 + 4) - *(int*)((nint)c + 8)) >> 2);
	}

	internal static unsafe void dix(CFATIntCellList* c, byte Mode) {
		*(byte*)((nint)c + 22) = Mode;
	}

	internal static unsafe void diz(std.kx* c) {
		dja(c);
	}

	internal static unsafe void djb(std.kx* c, CFATIntCell**
	_First, CFATIntCell** _Last) {
	}

	/// <summary>
	/// Same growth rule as cxy for the cell pointer vector.
	/// </summary>
	internal static unsafe uint djg(std.kx* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Same allocation rule as cxz, for CFATIntCell pointer slots.
	/// </summary>
	internal static unsafe CFATIntCell** djh(std.ky* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (CFATIntCell**)@_Ptr;
	}

	/// <summary>
	/// Chooses menu id 117 when BarcodeHR is true and 116 otherwise. It then walks the 8-byte
	/// entries returned by dgd until that id is found, counting the steps, and stores the count at
	/// offset 9. For example, a match in the third entry stores 2. The walk has no end bound, so
	/// the id must be present.
	/// </summary>
	internal static unsafe void djo(CFATIntFormat* c, [MarshalAs(UnmanagedType.U1)] bool BarcodeHR) {
		_SMenuItemHeader* p;
		ushort s = default(ushort);
		byte t = 0;
		p = dgd(dgo(), 100);
		int u = BarcodeHR ? 1 : 0;
		if (u != 0) {
			if (u == 1) {
				s = 117;
			}
		} else {
			s = 116;
		}
		if (*(ushort*)((nint)p) != s) {
			do {
				p = (_SMenuItemHeader*)((nint)p + 8);
				t = (byte)(t + 1u);
			} while (*(ushort*)((nint)p) != s);
		}
		*(byte*)((nint)c + 9) = t;
	}

	internal static unsafe CFATIntModeType* djr(CFATIntFormat* c) {
		return (CFATIntModeType*)((nint)c + 16);
	}

	internal static unsafe CFATIntCellList* djs(CFATIntFormat* c) {
		return (CFATIntCellList*)((nint)c + 48);
	}

	internal static unsafe CFATIntSubCellList* djt(CFATIntFormat* c) {
		return (CFATIntSubCellList*)((nint)c + 72);
	}

	/// <summary>
	/// Measures the UTF-16 text at offset 8 up to its zero terminator; for example, "AB" gives 2.
	/// It then passes the pointer and length to brt to fill InstanceTempName.
	/// </summary>
	internal static unsafe void dkn(CFATIntInstanceTempName* c, ATL.bi* InstanceTempName) {
		char* p = (char*)((nint)c + 8);
		char* s;
		int t;
		if (p == null) {
			t = 0;
		} else {
			s = p;
			if (*(short*)((nint)p) != 0) {
				do {
					s = (char*)((nint)s + 2);
				} while (*(short*)((nint)s) != 0);
			}
			t = (int)((nint)s - (nint)p >> 1);
		}
		brt((ATL.bs*)InstanceTempName, p, t);
	}

	/// <summary>
	/// Same as dkn but for 8-bit text at offset 50, with the length counted in bytes, passed to
	/// brv.
	/// </summary>
	internal static unsafe void dko(CFATIntInstanceTempName* c, ATL.bt* InstanceTempFileName) {
		sbyte* p = (sbyte*)((nint)c + 50);
		sbyte* s;
		int t;
		if (p == null) {
			t = 0;
		} else {
			s = p;
			if (*(sbyte*)((nint)p) != 0) {
				do {
					s = (sbyte*)((nint)s + 1);
				} while (*(sbyte*)((nint)s) != 0);
			}
			t = (int)((nint)s - (nint)p);
		}
		brv((ATL.bu*)InstanceTempFileName, p, t);
	}

	internal static unsafe void dku(CFATIntModeType* c, byte Units) {
		*(byte*)((nint)c + 29) = Units;
	}

	/// <summary>
	/// A negative length sets the flag at offset 9 and stores 0, so dlc later reports −1. A
	/// non-negative value is stored without clearing that flag, so once the flag is set dlc keeps
	/// returning −1.
	/// </summary>
	internal static unsafe void dkw(CFATIntModeType* c, double ModeLength) {
		if (ModeLength < 0) {
			*(sbyte*)((nint)c + 9) = 1;
			*(double*)((nint)c + 16) = 0;
		} else {
			*(double*)((nint)c + 16) = ModeLength;
		}
	}

	/// <summary>
	/// Only the low byte of NumberOfSections is kept in the 16-bit field; for example, 300 is
	/// stored as 44 and read back by dld as 44.
	/// </summary>
	internal static unsafe void dkx(CFATIntModeType* c, uint NumberOfSections) {
		*(short*)((nint)c + 24) = (byte)NumberOfSections;
	}

	/// <summary>
	/// Stores the inverse of Seperator: true writes 0 and false writes 1 at offset 26.
	/// </summary>
	internal static unsafe void dky(CFATIntModeType* c, [MarshalAs(UnmanagedType.U1)] bool Seperator) {
		int p = Seperator ? 1 : 0;
		if (p != 0) {
			if (p == 1) {
				*(sbyte*)((nint)c + 26) = 0;
			}
		} else {
			*(sbyte*)((nint)c + 26) = 1;
		}
	}

	/// <summary>
	/// Stores PrintEmptyModules directly as 1 or 0 at offset 27.
	/// </summary>
	internal static unsafe void dkz(CFATIntModeType* c, [MarshalAs(UnmanagedType.U1)] bool PrintEmptyModules) {
		int p = PrintEmptyModules ? 1 : 0;
		if (p != 0) {
			if (p == 1) {
				*(sbyte*)((nint)c + 27) = 1;
			}
		} else {
			*(sbyte*)((nint)c + 27) = 0;
		}
	}

	internal static unsafe double dlc(CFATIntModeType* c) {
		if (*(byte*)((nint)c + 9) == 1) {
			return -1;
		}
		return *(double*)((nint)c + 16);
	}

	internal static unsafe uint dld(CFATIntModeType* c) {
		return *(ushort*)((nint)c + 24);
	}

	internal static unsafe byte dlh(CFATIntModeType* c) {
		return *(byte*)((nint)c + 8);
	}

	internal static unsafe CFATIntSubSectionList* dln(CFATIntSection* c) {
		return (CFATIntSubSectionList*)((nint)c + 8);
	}

	/// <summary>
	/// Counts the elements of the section pointer vector at offset 8, whose start is at +8 and end
	/// at +12.
	/// </summary>
	internal static unsafe uint dlv(CFATIntSectionList* c) {
		return (uint)((*(int*)((nint)c + 8 + 4) - *(int*)((nint)c + 8)) >> 2);
	}

	internal static unsafe void dly(CFATIntSectionList* c, eModeType Type) {
		*(int*)((nint)c + 24) = (int)Type;
	}

	internal static unsafe void dlz(CFATIntSectionList* c, byte NumberOfSections) {
		*(byte*)((nint)c + 28) = NumberOfSections;
	}

	internal static unsafe void dmb(std.la* c) {
		dmc(c);
	}

	internal static unsafe void dmd(std.la* c, CFATIntSection**
	_First, CFATIntSection** _Last) {
	}

	/// <summary>
	/// Same growth rule as cxy for the section pointer vector.
	/// </summary>
	internal static unsafe uint dmi(std.la* c, uint _Newsize) {
		uint p = (uint)((*(int*)((nint)c + 8) - *(int*)((nint)c)) >> 2);
		uint s;
		uint t = p >> 1;
		if (p > 1073741823u - t) {
			return _Newsize;
		}
		s = t + p;
		uint r;
		if (s >= _Newsize) {
			r = s;
		} else {
			r = _Newsize;
		}
		return r;
	}

	/// <summary>
	/// Same allocation rule as cxz, for CFATIntSection pointer slots.
	/// </summary>
	internal static unsafe CFATIntSection** dmj(std.lb* c, uint _Count) {
		if (_Count > 1073741823u) {
			bno();
		}
		uint p = _Count * 4u;
		void* @_Ptr;
		if (p >= 4096u) {
			@_Ptr = bpr(p);
		} else if (p != 0u) {
			@_Ptr = @new(p);
		} else {
			@_Ptr = null;
		}
		return (CFATIntSection**)@_Ptr;
	}

	/// <summary>
	/// Reads five single bytes from File into offsets 8 through 12 in order, summing the per-read
	/// counts from czw in 16 bits. The result is 5 when every read returns 1.
	/// </summary>
	internal static unsafe int dmn(CFATIntSubCell* c, F_FILE* File) {
		ushort p = (ushort)czw((CFATBase*)c, (void*)((nint)c + 8), 1, 1, File);
		p = (ushort)((uint)(ushort)czw((CFATBase*)c, (void*)((nint)c + 9), 1, 1, File) + (uint)p);
		p = (ushort)((uint)(ushort)czw((CFATBase*)c, (void*)((nint)c + 10), 1, 1, File) + (uint)p);
		p = (ushort)((uint)(ushort)czw((CFATBase*)c, (void*)((nint)c + 11), 1, 1, File) + (uint)p);
		return (ushort)((ushort)czw((CFATBase*)c, (void*)((nint)c + 12), 1, 1, File) + p);
	}
}
