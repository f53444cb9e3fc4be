/*
 * Declares the fixed-address static state and the extern entry points through which Module1 calls
 * native code. That native code covers Win32 kernel, heap, resource, registry, printer, SetupAPI
 * and configuration-manager calls, COM and OLE automation, and CRT string, stdio, timing and
 * exception-support routines. It also covers a set of f_-prefixed file and volume routines and
 * ram-drive pointer routines. No member has a managed body, and arguments pass as raw pointers.
 * The caller therefore owns every buffer, handle and string it passes, and must release it with
 * the matching call declared here, such as HeapFree after HeapAlloc or SysFreeString after
 * SysAllocString.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps this static at one address for its whole lifetime, so native
    /// code that stored its address keeps reading the same slot. The type is a pointer to
    /// parameterless unmanaged function pointers, and it sits beside __onexitbegin_app_domain and
    /// __exit_list_size_app_domain.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Untyped native pointer held at a fixed address; like every static here it starts at its
    /// default, null, until code assigns it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* nativeHandle;
    /// <summary>
    /// Plain int kept beside nativeHandle at a fixed address; it starts at zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int nativeHandleState;
    /// <summary>
    /// Unsigned count, so it can never be negative; in an unchecked context adding past 4294967295
    /// wraps back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Same pointer-to-function-pointer type as __onexitend_app_domain; both start null.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// Static b.Progress held at a fixed address so that native code sees the same storage for the
    /// whole lifetime of the class.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress progressA;
    /// <summary>
    /// Int stored next to progressA at a fixed address; it starts at zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int progressAGuard;
    [FixedAddressValueType]
    internal static b.Progress progressB;
    /// <summary>
    /// Int stored next to progressB at a fixed address; it starts at zero.
    /// </summary>
    [FixedAddressValueType]
    internal static int progressBGuard;
    [FixedAddressValueType]
    internal static b.Progress progressC;
    /// <summary>
    /// Unlike the int companions of progressA and progressB, this companion of progressC is a bool,
    /// which starts false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool progressCInitialized;
    [FixedAddressValueType]
    internal static b.Progress progressD;

    /// <summary>
    /// Reverses EncodePointer, so the result is only meaningful for a value that EncodePointer
    /// produced in this same process. The reliability contract promises no state corruption and
    /// success, which lets the call run inside constrained execution regions.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Scrambles a pointer with a per-process secret, so a stored value has to pass through
    /// DecodePointer before it can be called or dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Declared with MethodImplOptions.Unmanaged and PreserveSig rather than DllImport, so the
    /// runtime calls a native body directly with no marshalling, and every argument must already be
    /// in native form. Writes formatted output into p0, whose size p1 counts the terminator. The
    /// call returns the number of characters written, or a negative value on error.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int vsprintf_s(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

    /// <summary>
    /// Returns the length that formatting p0 with the argument list p1 would produce, not counting
    /// the terminator. The buffer passed to vsprintf_s therefore needs one more element: formatting
    /// "%d" with 42 returns 2, so the buffer needs 3.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _vscprintf(sbyte* p0, sbyte* p1);

    /// <summary>
    /// p1 is the spin count and p2 the flags; a zero return means the critical section was not
    /// initialised and must not be entered.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    /// <summary>
    /// Takes and returns a CAtlComModule pointer, the same type that TermComModule and
    /// DestructComModule take.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CAtlComModule* ConstructComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void TermComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestructComModule(ATL.CAtlComModule* p0);

    /// <summary>
    /// Reports an invalid CRT parameter and does not return to the caller. Cdecl matches the
    /// calling convention of the C runtime.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Sets the VARIANT to empty without freeing anything it held, so calling it on a filled
    /// VARIANT leaks that content; VariantClear is the call that releases content.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void VariantInit(tagVARIANT* p0);

    /// <summary>
    /// Returns the process's default heap, which HeapAlloc, HeapReAlloc, HeapSize and HeapFree
    /// accept but HeapDestroy must never be given.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetProcessHeap();

    /// <summary>
    /// Releases a block from malloc; a null pointer is accepted and does nothing.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);

    /// <summary>
    /// Returns null on success and gives back the same handle on failure, so success is tested by
    /// comparing the result with null.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LocalFree(void* p0);

    /// <summary>
    /// Raises the C++ exception object p0 using the throw description p1; control does not come
    /// back to the next statement.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Destroys a private heap and frees every block in it at once; a zero result means failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapDestroy(void* p0);

    /// <summary>
    /// Frees a BSTR from SysAllocString or SysAllocStringByteLen; null is allowed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SysFreeString(char* p0);

    /// <summary>
    /// Takes heap, flags and byte count, and returns null on failure unless the flags ask for
    /// exceptions. The count is a uint, so a single request cannot exceed 4294967295 bytes.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapAlloc(void* p0, uint p1, uint p2);

    /// <summary>
    /// Closes handles such as those from CreateFileW, CreateEventW and CreateMutexW; a zero result
    /// means failure, and GetLastError gives the reason.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    /// <summary>
    /// On failure this returns null and leaves the original block p2 allocated and unchanged, so
    /// the old pointer must be kept until the result has been checked.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, uint p3);

    /// <summary>
    /// Returns the address of the calling thread's errno, which CRT calls such as strcpy_s and
    /// fseek set on failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();

    /// <summary>
    /// Returns the byte length stored with the BSTR, excluding the terminator: for "abc" it returns
    /// 6, and for null it returns 0.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SysStringByteLen(char* p0);

    /// <summary>
    /// Allocates a BSTR of p1 bytes and copies them from p0, or leaves them uninitialised when p0
    /// is null; the result is freed with SysFreeString.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// Converts p3 bytes from code page p0 into p4. A p3 of -1 converts up to and including the
    /// terminator, and a p5 of 0 returns the needed size instead: "abc" with -1 and 0 returns 4.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Clears p0 first and then copies p1 into it, duplicating strings and adding references, so p0
    /// must already be initialised.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    /// <summary>
    /// Sized overload of the native delete; C# overload resolution picks between this two-argument
    /// form and the one-argument form by argument count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);

    /// <summary>
    /// Unlike _invalid_parameter_noinfo_noreturn, this variant may return, after which the caller
    /// carries on and must handle the error itself.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Returns the size of block p2 in bytes; on failure the native result is all bits set, which
    /// reads here as 4294967295.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint HeapSize(void* p0, uint p1, void* p2);

    /// <summary>
    /// Copies exception data from p0 into p1; the copy is later released with
    /// __std_exception_destroy.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// A nonzero p1 makes the calling thread the initial owner. If a mutex named p2 already exists,
    /// its handle is returned and GetLastError reports that it already existed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateMutexW(_SECURITY_ATTRIBUTES* p0, int p1, char* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// The @ prefix lets the native allocator keep the C# keyword new as its name; the byte count
    /// is a uint.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    /// <summary>
    /// Raises the HRESULT p0 as a COM error; control does not come back to the next statement.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _com_issue_error(int p0);

    /// <summary>
    /// Frees a block from HeapAlloc or HeapReAlloc on the same heap p0; a zero result means
    /// failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    /// <summary>
    /// Two-argument overload of DeleteArray; the one-argument overload is declared further down and
    /// is chosen by argument count.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// Converts UTF-16 text to code page p0. p6 and p7 are the default-character pointer and the
    /// used-default flag, and both must be null for UTF-8. As with MultiByteToWideChar, a p5 of 0
    /// returns the needed size.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// First step of resource access. The handle it returns goes to LoadResource and
    /// SizeofResource, and LockResource then gives the data pointer. A null result means the
    /// resource was not found.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* p0, char* p1, char* p2);

    /// <summary>
    /// The handle returned here is not freed by the caller; LockResource turns it into a readable
    /// pointer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);

    /// <summary>
    /// Like FindResourceW, but p3 selects the language of the resource.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceExW(HINSTANCE__* p0, char* p1, char* p2, ushort p3);

    /// <summary>
    /// Takes an untyped pointer to a native exception record, as do __CxxRegisterExceptionObject,
    /// __CxxUnregisterExceptionObject and __CxxExceptionFilter.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Returns a read-only pointer to the loaded resource data, which SizeofResource sizes; the
    /// data must not be written.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LockResource(void* p0);

    /// <summary>
    /// Takes a CAtlBaseModule pointer and an int and returns a module instance handle.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleInstanceAt(ATL.CAtlBaseModule* p0, int p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Copies p2 bytes correctly even when the source and destination overlap, and returns p0.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// Returns the resource size in bytes, or 0 on failure, so a 0 can mean either an empty
    /// resource or an error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_mkdir(sbyte* p0);

    /// <summary>
    /// Scans at most p1 bytes: for "abcdef" with p1 4 it returns 4, and a buffer with no terminator
    /// returns p1 rather than reading past the limit.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint strnlen(sbyte* p0, uint p1);

    /// <summary>
    /// p1 is the whole size of p0 including the terminator. The call returns 0 on success and
    /// nonzero when the combined string does not fit or an argument is invalid.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcat_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Reads through an F_FILE pointer, the type f_open returns and f_write, f_seek, f_tell, f_eof
    /// and f_close also take.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_read(void* p0, int p1, int p2, F_FILE* p3);

    /// <summary>
    /// Same size rule as strcat_s: p1 is the full capacity of p0 including the terminator, and a
    /// nonzero return means nothing usable was copied.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_write(void* p0, int p1, int p2, F_FILE* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte f_getfreespace(F_SPACE* p0);

    /// <summary>
    /// Takes a path rather than an F_FILE pointer, so it needs no open file.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint f_filelength(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_seek(F_FILE* p0, int p1, int p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    /// <summary>
    /// Returns the address of the CRT option flags that are passed as the first argument to
    /// __stdio_common_vswprintf and its _s form.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong* __local_stdio_printf_options();

    /// <summary>
    /// Returns null when the p0 bytes cannot be supplied; the block is freed with free, not
    /// HeapFree or delete.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(uint p0);

    /// <summary>
    /// Raw tick count, meaningful only as a difference divided by _Query_perf_frequency: 30000000
    /// ticks at a frequency of 10000000 is 3 seconds.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long _Query_perf_counter();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void MakeBackup();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);

    /// <summary>
    /// Writes at most p2 wide characters into p1 using format p3, locale p4 and argument list p5,
    /// and returns the character count, with a negative result on failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __stdio_common_vswprintf(ulong p0, char* p1, uint p2, char* p3, __crt_locale_pointers* p4, sbyte* p5);

    /// <summary>
    /// Only the thread that owns the mutex can release it; a zero return means this thread did not
    /// own it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReleaseMutex(void* p0);

    /// <summary>
    /// p1 is a timeout in milliseconds, with 0xFFFFFFFF meaning no limit. The result is 0 when the
    /// object is signalled, 0x80 when a mutex was abandoned, 0x102 on timeout and 0xFFFFFFFF on
    /// failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int QueryNativeStatus();

    /// <summary>
    /// Ticks per second of the counter read by _Query_perf_counter; it is fixed at boot, so it can
    /// be read once and reused.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern long _Query_perf_frequency();

    /// <summary>
    /// Safe-string form of __stdio_common_vswprintf, which treats output that will not fit in p2
    /// characters as an error rather than silently truncating it.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __stdio_common_vswprintf_s(ulong p0, char* p1, uint p2, char* p3, __crt_locale_pointers* p4, sbyte* p5);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void RestoreBackup();

    /// <summary>
    /// Both sizes count wide characters, not bytes; a nonzero return means p3 exceeded p1 or a
    /// pointer was invalid.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wmemcpy_s(char* p0, uint p1, char* p2, uint p3);

    /// <summary>
    /// One-argument overload of DeleteArray, beside the two-argument form declared above.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);

    /// <summary>
    /// Usually called twice. The first call, with a null p2 and a p3 of 0, fails but writes the
    /// needed size to p4. Before the second call the cbSize field of p2 must hold the size of the
    /// fixed structure, not the buffer length.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetupDiGetDeviceInterfaceDetailW(void* p0, _SP_DEVICE_INTERFACE_DATA* p1, _SP_DEVICE_INTERFACE_DETAIL_DATA_W* p2, uint p3, uint* p4, _SP_DEVINFO_DATA* p5);

    /// <summary>
    /// Returns a device information set that must be released with SetupDiDestroyDeviceInfoList; on
    /// failure it returns INVALID_HANDLE_VALUE, not null.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* SetupDiGetClassDevsW(_GUID* p0, char* p1, HWND__* p2, uint p3);

    /// <summary>
    /// Callers step p1 from 0 upward until the call fails with ERROR_NO_MORE_ITEMS, and cbSize in
    /// p2 must be set before the first call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetupDiEnumDeviceInfo(void* p0, uint p1, _SP_DEVINFO_DATA* p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetupDiGetDeviceInstanceIdW(void* p0, _SP_DEVINFO_DATA* p1, char* p2, uint p3, uint* p4);

    /// <summary>
    /// p2 counts wide characters and must leave room for the terminator; the result is 0 on
    /// success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CM_Get_Device_IDW(uint p0, char* p1, uint p2, uint p3);

    /// <summary>
    /// The size written to p0 excludes the terminator, so a reported 20 means CM_Get_Device_IDW
    /// needs a 21-character buffer.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CM_Get_Device_ID_Size(uint* p0, uint p1, uint p2);

    /// <summary>
    /// Enumerated by index p3 from 0 in the same way as SetupDiEnumDeviceInfo, and ends with
    /// ERROR_NO_MORE_ITEMS.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetupDiEnumDeviceInterfaces(void* p0, _SP_DEVINFO_DATA* p1, _GUID* p2, uint p3, _SP_DEVICE_INTERFACE_DATA* p4);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetupDiDestroyDeviceInfoList(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OleRun(IUnknown* p0);

    /// <summary>
    /// Returns a pointer into p0 at the first match of p1, or null when there is no match.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsstr(char* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocString(char* p0);

    /// <summary>
    /// Like _com_issue_error, but it also passes an interface pointer and an interface id with the
    /// HRESULT.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _com_issue_errorex(int p0, IUnknown* p1, _GUID* p2);

    /// <summary>
    /// Needs COM to be initialised on the calling thread, through CoInitialize. On success p4
    /// receives an interface pointer that the caller must release.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

    /// <summary>
    /// Must be called once for each successful CoInitialize on the same thread, counting the
    /// S_FALSE result as a success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void CoUninitialize();

    /// <summary>
    /// p0 must be null. The call returns S_FALSE, which is 1, when COM is already initialised on
    /// the thread; that result still needs a matching CoUninitialize.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CoInitialize(void* p0);

    /// <summary>
    /// Converts p1 into p0 as VARTYPE p3 using flags p2; the two pointers may name the same
    /// VARIANT.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);

    /// <summary>
    /// Frees what the VARIANT holds and marks it empty; it returns a failure HRESULT if the type
    /// tag is invalid.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantClear(tagVARIANT* p0);

    /// <summary>
    /// The char is marshalled as an unsigned 16-bit value to match wchar_t. The call returns the
    /// last occurrence, or null, and searching for the terminator finds the end of the string.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsrchr(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    /// <summary>
    /// A null p0 returns the handle of the process's executable. The handle carries no reference
    /// count, so it must not be freed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcschr(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    /// <summary>
    /// p0 must be EOF or fit in an unsigned char, so a negative sbyte value has to be widened
    /// through byte before it is passed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int p0);

    /// <summary>
    /// Returns the number of characters copied, excluding the terminator. When p1 is too small the
    /// result equals p2 and the path is cut short, so a result equal to p2 signals truncation.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    /// <summary>
    /// Returns null on failure; a stream that opens has to be closed with fclose.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* _wfopen(char* p0, char* p1);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint wcsnlen(char* p0, uint p1);

    /// <summary>
    /// Returns 0.0 when no number can be parsed, so a zero result cannot by itself tell "0" apart
    /// from invalid text; the same holds for _wtoi.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe double _wtof(char* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wtoi(char* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_tell(F_FILE* p0);

    /// <summary>
    /// f_findfirst starts a search that fills an F_FIND structure, and f_findnext continues through
    /// the same pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte f_findfirst(sbyte* p0, F_FIND* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_eof(F_FILE* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte f_findnext(F_FIND* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint ConvertNativeValue(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe F_FILE* f_open(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Takes a byte buffer and a uint length; SaveFileSystem has the same shape.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte InitFileSystem(byte* p0, uint p1);

    /// <summary>
    /// Returns the number of whole items read, not bytes. With p1 4 and p2 10 but only 9 bytes
    /// left, it returns 2, and feof or ferror then tells end of file apart from an error.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ForceFileSystemFormat();

    /// <summary>
    /// Becomes nonzero only after a read has already tried to go past the end, so it cannot predict
    /// the next read.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int feof(_iobuf* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* SetRamDriveBackupPointer(byte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_close(F_FILE* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void f_closevolume();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte SaveFileSystem(byte* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetFileSystemSize();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_rmdir(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* GetRamDriveBackupPointer();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte* SetRamDrivePointer(byte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern byte f_initvolume();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int f_delete(sbyte* p0);

    /// <summary>
    /// Moves to the start and clears both the end-of-file and the error indicators.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void rewind(_iobuf* p0);

    /// <summary>
    /// When p1 holds p2 or more characters, no terminator is written. When p1 is shorter, the rest
    /// of p0 is filled with nulls.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsncpy(char* p0, char* p1, uint p2);

    /// <summary>
    /// The offset is an int, which limits it to about 2 GB from p2, where 0 means the start, 1 the
    /// current position and 2 the end. A result of 0 means success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fseek(_iobuf* p0, int p1, int p2);

    /// <summary>
    /// Returns -1 on failure, which is why the result is signed.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ftell(_iobuf* p0);

    /// <summary>
    /// On success, p1 receives a printer handle that GetPrinterDataExW can query; a zero result
    /// means failure.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OpenPrinterW(char* p0, void** p1, _PRINTER_DEFAULTSW* p2);

    /// <summary>
    /// Writes the parent device node of p1 into p0, returning 0 on success.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CM_Get_Parent(uint* p0, uint p1, uint p2);

    /// <summary>
    /// p2 is built by calling VerSetConditionMask once for each field named in p1. A zero return
    /// with the error ERROR_OLD_WIN_VERSION means the running system does not match.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VerifyVersionInfoW(_OSVERSIONINFOEXW* p0, uint p1, ulong p2);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ulong VerSetConditionMask(ulong p0, uint p1, byte p2);

    /// <summary>
    /// A nonzero p3 blocks until the overlapped operation in p1 finishes; p2 then receives the
    /// number of bytes transferred.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetOverlappedResult(void* p0, _OVERLAPPED* p1, uint* p2, int p3);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ResetEvent(void* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetEvent(void* p0);

    /// <summary>
    /// A nonzero p1 makes a manual-reset event, which stays signalled until ResetEvent; a nonzero
    /// p2 starts it signalled.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

    /// <summary>
    /// The result is the error code itself, not a value to read through GetLastError. Callers step
    /// p1 from 0 until it returns 259, and p3 must be reset to the buffer size before each call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumKeyExW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, char* p5, uint* p6, _FILETIME* p7);

    /// <summary>
    /// Failure returns INVALID_HANDLE_VALUE, which is all bits set, rather than null, so comparing
    /// with null misses errors.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Returns 0 on success and an error code otherwise; the key written to p4 must be closed with
    /// RegCloseKey.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

    /// <summary>
    /// Compares without regard to case and returns 0 for equal strings; a negative or positive
    /// result gives the order.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsicmp(char* p0, char* p1);

    /// <summary>
    /// With an overlapped handle, a zero return plus ERROR_IO_PENDING means the write is still
    /// running, and GetOverlappedResult collects the outcome.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Returns an error code directly. When p5 is too small, p6 receives the needed byte count for
    /// a second call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetPrinterDataExW(void* p0, char* p1, char* p2, uint* p3, byte* p4, uint p5, uint* p6);

    /// <summary>
    /// p5 is in bytes on input and output, and string data may come back without a terminator, so
    /// the reported length has to bound any read.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    /// <summary>
    /// Has the same overlapped behaviour as WriteFile, and p3 should be null when p4 is used.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Usually called twice: first with a p4 of 0 to learn the needed size in p5, then with a
    /// buffer of that size. p6 receives the number of entries.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EnumPrintersW(uint p0, char* p1, uint p2, byte* p3, uint p4, uint* p5, uint* p6);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception_context();

    /// <summary>
    /// Runs the current terminate handler, which by default aborts; the call never returns.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Runs the registered exit handlers and flushes streams, but leaves the process running.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// The time is in milliseconds; 0 gives up the rest of the current time slice.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// Ends the process at once, without running exit handlers.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    /// <summary>
    /// Sets up the value that stack-buffer checks compare against; it has to run before code that
    /// relies on that check runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
}
