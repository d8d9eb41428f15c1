// Stand-in for the civil host's COM interop (namespace Autodesk.AECC.Interop.UiLand), written from its callers
// in 017_REXCommon (Civil3DAccess, Civil3D/Units/REXUnitsControl): the application (its locale, preferences and
// active document) and a document's settings. Interfaces only; the host hands them.
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AECC.Interop.UiLand
{
    /// <summary>
    /// The application: its locale (a Windows locale id), its preferences (those of the drawing CAD program it
    /// runs in) and its active document (null when none is open).
    /// </summary>
    public interface AeccApplication
    {
        int LocaleId { get; }
        IAcadPreferences Preferences { get; }
        AeccDocument ActiveDocument { get; }
    }

    public interface AeccDocument
    {
        AeccSettingsRoot Settings { get; }
    }
}
