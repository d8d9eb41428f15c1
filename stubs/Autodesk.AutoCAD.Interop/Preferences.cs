// Stand-in for the drawing CAD program's COM interop (namespaces Autodesk.AutoCAD.Interop,
// Autodesk.AutoCAD.Interop.Common), written from its callers in 017_REXCommon (Civil3DAccess: the civil host's
// application's preferences, whose active profile 017 reads). Interfaces only; the host hands them.
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.Interop
{
    public interface IAcadPreferences
    {
        IAcadPreferencesProfiles Profiles { get; }
    }
}

namespace Autodesk.AutoCAD.Interop.Common
{
    /// <summary>
    /// The user profiles of the program; ActiveProfile is the name of the one in use.
    /// </summary>
    public interface IAcadPreferencesProfiles
    {
        string ActiveProfile { get; }
    }
}
