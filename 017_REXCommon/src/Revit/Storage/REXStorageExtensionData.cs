/*
 * Schema record holding one extension's serialized buffer and host link on an element. The schema
 * id is derived per instance from the extension GUID, so each extension gets its own record.
 * Constructors load or remove at once, and Dispose saves only when a caller cleared ReadOnly and
 * the object was not built for removal.
 */
using System;

using Autodesk.Revit;
using REX.Common;
using REX.Common.Revit;

namespace REX.Common.Revit.Storage
{
  /// <summary>
  /// No fixed schema id here, because the constructors compute schemaID from the extension GUID.
  /// </summary>
  [REXSchema("", "REXStorageExtensionData")]
  public class REXStorageExtensionData : REXSchemaClass, IDisposable
  {

    #region Members

    REXExtension extension = null;

    string extensionGuid = null;

    bool remove = false;

    #endregion

    #region Properties

    public bool ReadOnly { get; set; }

    #endregion

    #region Constructors

    public REXStorageExtensionData()
      : base()
    {
      Buffer = "";
      HostId = -1;
      OrginalId = -1;
      // -1 marks "no host", matching the -1 that REXStorage.GetHostId treats as absent.
      HostElementId = new Autodesk.Revit.DB.ElementId((Autodesk.Revit.DB.BuiltInCategory)(-1));
    }

    public REXStorageExtensionData(REXExtension extension)
      : this()
    {
      ReadOnly = true;

      this.extension = extension;
      if (extension == null)
        return;

      // With an extension, the record is keyed by the application's unique id, the same id
      // GetExtensionId returns for extension-bound storage.
      extensionGuid = extension.ThisApplication.GetUniqueId().ToString();

      schemaID = REXGuid.SetDataToGuid(new Guid(extensionGuid),
        (long)REXGuid.ReservedGuidEntry.REXStorageExtensionData_Application, 0,
        0, (long)REXGuid.ReservedGuidData.RESGuidVendor);
    }

    public REXStorageExtensionData(Autodesk.Revit.DB.Element element,
      REXExtension extension, bool remove = false)
      : this(extension)
    {
      this.remove = remove;
      if (remove)
        Remove(element);
      else
        Load(element);
    }

    public REXStorageExtensionData(Autodesk.Revit.DB.Element element,
      string extensionGuid, bool remove = false)
      : this()
    {
      ReadOnly = true;

      this.extensionGuid = extensionGuid;
      // An empty GUID leaves the object at its defaults without loading; a non-empty string that
      // is not a GUID makes new Guid throw FormatException.
      if (string.IsNullOrEmpty(extensionGuid))
        return;

      schemaID = REXGuid.SetDataToGuid(new Guid(extensionGuid),
        (long)REXGuid.ReservedGuidEntry.REXStorageExtensionData_Application, 0,
        0, (long)REXGuid.ReservedGuidData.RESGuidVendor);

      if (remove)
        Remove(element);
      else
        Load(element);
    }

    #endregion

    #region Schema Properties

    [REXSchemaProperty]
    public string Buffer { get; set; }

    [REXSchemaProperty]
    public int HostId { get; set; }

    [REXSchemaProperty]
    public Autodesk.Revit.DB.ElementId HostElementId { get; set; }

    [REXSchemaProperty]
    public int OrginalId { get; set; }

    #endregion

    #region IDispose

    /// <summary>
    /// Writes only when a caller made the object writable and it is not in remove mode.
    /// </summary>
    public void Dispose()
    {
      if (!ReadOnly && !remove)
        Save();
    }

    #endregion
  };

}
