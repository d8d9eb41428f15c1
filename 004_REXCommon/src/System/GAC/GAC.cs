/*
 * Declares managed forms of the native assembly-cache COM interfaces, their flag enums and the
 * structures they fill, so that assemblies in the global assembly cache can be listed, named and
 * compared. An IAssemblyEnum yields IAssemblyName objects, whose GetDisplayName, IsEqual and
 * GetProperty take the enums declared here. Because the interfaces are IUnknown-based, the order
 * of their methods fixes the vtable slots and must not change.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace System.GAC
{
  /// <summary>
  /// Members are bits and can be combined; ASM_CACHE_GAC | ASM_CACHE_ZAP is 0x3.
  /// </summary>
  [Flags]
  public enum ASM_CACHE_FLAGS
  {
    ASM_CACHE_ZAP = 0x1,
    ASM_CACHE_GAC = 0x2,
    ASM_CACHE_DOWNLOAD = 0x4,
  }

  [Flags]
  public enum ASM_CMP_FLAGS
  {
    NAME = 0x1,
    MAJOR_VERSION = 0x2,
    MINOR_VERSION = 0x4,
    BUILD_NUMBER = 0x8,
    REVISION_NUMBER = 0x10,
    PUBLIC_KEY_TOKEN = 0x20,
    CULTURE = 0x40,
    CUSTOM = 0x80,
    /// <summary>
    /// ALL combines the eight single-bit flags into 0xFF; DEFAULT is a separate bit outside that
    /// range.
    /// </summary>
    ALL = (NAME | MAJOR_VERSION | MINOR_VERSION | REVISION_NUMBER | BUILD_NUMBER | PUBLIC_KEY_TOKEN | CULTURE | CUSTOM),
    DEFAULT = 0x100,
  }

  [Flags]
  public enum ASM_DISPLAY_FLAGS
  {
    VERSION = 0x1,
    CULTURE = 0x2,
    PUBLIC_KEY_TOKEN = 0x4,
    PUBLIC_KEY = 0x8,
    CUSTOM = 0x10,
    PROCESSORARCHITECTURE = 0x20,
    LANGUAGEID = 0x40,
    /// <summary>
    /// ALL is 0x67: it leaves out PUBLIC_KEY (0x8) and CUSTOM (0x10).
    /// </summary>
    ALL = VERSION | CULTURE | PUBLIC_KEY_TOKEN | PROCESSORARCHITECTURE | LANGUAGEID
  }

  /// <summary>
  /// With no explicit values each member is its position, from 0 for ASM_NAME_PUBLIC_KEY to 20 for
  /// ASM_NAME_MAX_PARAMS; these numbers go straight to the native SetProperty and GetProperty, so
  /// members must not be reordered or inserted.
  /// </summary>
  public enum ASM_NAME
  {
    ASM_NAME_PUBLIC_KEY,
    ASM_NAME_PUBLIC_KEY_TOKEN,
    ASM_NAME_HASH_VALUE,
    ASM_NAME_NAME,
    ASM_NAME_MAJOR_VERSION,
    ASM_NAME_MINOR_VERSION,
    ASM_NAME_BUILD_NUMBER,
    ASM_NAME_REVISION_NUMBER,
    ASM_NAME_CULTURE,
    ASM_NAME_PROCESSOR_ID_ARRAY,
    ASM_NAME_OSINFO_ARRAY,
    ASM_NAME_HASH_ALGID,
    ASM_NAME_ALIAS,
    ASM_NAME_CODEBASE_URL,
    ASM_NAME_CODEBASE_LASTMOD,
    ASM_NAME_NULL_PUBLIC_KEY,
    ASM_NAME_NULL_PUBLIC_KEY_TOKEN,
    ASM_NAME_CUSTOM,
    ASM_NAME_NULL_CUSTOM,
    ASM_NAME_MVID,
    ASM_NAME_MAX_PARAMS
  }

  /// <summary>
  /// Without PreserveSig, a failing HRESULT from these methods is turned into an exception by the
  /// interop layer.
  /// </summary>
  [ComImport, Guid("9E3AAEB4-D1CD-11D2-BAB9-00C04F8ECEAE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAssemblyCacheItem
  {
    void CreateStream(uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszStreamName, uint dwFormat, uint dwFormatFlags, out System.Runtime.InteropServices.ComTypes.IStream ppIStream, ref Int64 puliMaxSize);
    void Commit(uint dwFlags, out Int64 pulDisposition);
    void AbortItem();
  }

  [ComImport, Guid("21b8916c-f28e-11d2-a473-00c04f8ef448"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAssemblyEnum
  {
    /// <summary>
    /// PreserveSig keeps the native HRESULT as the int return value, so callers must check it
    /// rather than catch exceptions.
    /// </summary>
    [PreserveSig()]
    int GetNextAssembly(IntPtr pvReserved, out IAssemblyName ppName, uint dwFlags);

    [PreserveSig()]
    int Reset();

    [PreserveSig()]
    int Clone(out IAssemblyEnum ppEnum);
  }

  public enum CREATE_ASM_NAME_OBJ_FLAGS
  {
    CANOF_PARSE_DISPLAY_NAME = 0x1,
    CANOF_SET_DEFAULT_VALUES = 0x2
  }

  [ComImport, Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAssemblyName
  {
    [PreserveSig()]
    int SetProperty(ASM_NAME PropertyId, IntPtr pvProperty, uint cbProperty);

    [PreserveSig()]
    int GetProperty(ASM_NAME PropertyId, IntPtr pvProperty, ref uint pcbProperty);

    [PreserveSig()]
    int Finalize();

    /// <summary>
    /// The caller passes a StringBuilder and its capacity in pccDisplayName; the count goes by
    /// reference so the native side can report the length it used or needs.
    /// </summary>
    [PreserveSig()]
    int GetDisplayName([Out(), MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder szDisplayName, ref uint pccDisplayName, ASM_DISPLAY_FLAGS dwDisplayFlags);

    [PreserveSig()]
    int BindToObject(ref Guid refIID, [MarshalAs(UnmanagedType.IUnknown)] object pUnkSink, [MarshalAs(UnmanagedType.IUnknown)] object pUnkContext, [MarshalAs(UnmanagedType.LPWStr)] string szCodeBase, Int64 llFlags, IntPtr pvReserved, uint cbReserved, out IntPtr ppv);

    /// <summary>
    /// Same buffer-and-length pattern as GetDisplayName, with the length first.
    /// </summary>
    [PreserveSig()]
    int GetName(ref uint lpcwBuffer, [Out(), MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwzName);

    [PreserveSig()]
    int GetVersion(out UInt32 pdwVersionHi, out UInt32 pdwVersionLow);

    [PreserveSig()]
    int IsEqual(IAssemblyName pName, ASM_CMP_FLAGS dwCmpFlags);

    [PreserveSig()]
    int Clone(out IAssemblyName pName);
  }

  /// <summary>
  /// Sequential layout with Unicode strings keeps the native field order, and the path string is
  /// marshalled as a wide-character pointer; cbAssemblyInfo carries the structure's size.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
  public struct ASSEMBLY_INFO
  {
    public uint cbAssemblyInfo;
    public uint dwAssemblyFlags;
    public UInt64 uliAssemblySizeInKB;
    public string pszCurrentAssemblyPathBuf;
    public uint cchBuf;
  }

  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
  public struct FUSION_INSTALL_REFERENCE
  {
    public uint cbSize;
    public uint dwFlags;
    public Guid guidScheme;
    public string szIdentifier;
    public string szNonCannonicalData;
  }

  public enum IASSEMBLYCACHE_INSTALL_FLAG
  {
    IASSEMBLYCACHE_INSTALL_FLAG_REFRESH = 0x01,
    IASSEMBLYCACHE_INSTALL_FLAG_FORCE_REFRESH = 0x02
  }

  /// <summary>
  /// Only the first member has a value, so the rest count up from 1 to 6.
  /// </summary>
  public enum IASSEMBLYCACHE_UNINSTALL_DISPOSITION
  {
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_UNINSTALLED = 1,
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_STILL_IN_USE,
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_ALREADY_UNINSTALLED,
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_DELETE_PENDING,
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_HAS_INSTALL_REFERENCES,
    IASSEMBLYCACHE_UNINSTALL_DISPOSITION_REFERENCE_NOT_FOUND
  }

  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("582dac66-e678-449f-aba6-6faaec8a9394")]
  public interface IInstallReferenceItem
  {
    [PreserveSig()]
    int GetReference([Out(), MarshalAs(UnmanagedType.LPArray)] out FUSION_INSTALL_REFERENCE[] ppRefData, uint dwFlags, IntPtr pvReserved);
  }

  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("56b1a988-7c0c-4aa2-8639-c3eb5a90226f")]
  public interface IInstallReferenceEnum
  {
    [PreserveSig()]
    int GetNextInstallReferenceItem(out IInstallReferenceItem ppRefItem, uint dwFlags, IntPtr pvReserved);
  }

  public enum QUERYASMINFO_FLAG
  {
    QUERYASMINFO_FLAG_VALIDATE = 0x1,
    QUERYASMINFO_FLAG_GETSIZE = 0x2
  }
}
