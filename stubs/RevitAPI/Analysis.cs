// Stand-in for the CAD host's API (Autodesk.Revit.DB.Analysis): the namespace of the host's analysis results.
// The extension framework only imports the namespace and the stand-in keeps no analysis results, so the namespace
// holds no public type; this internal one makes it exist in the assembly.
namespace Autodesk.Revit.DB.Analysis
{
    internal static class AnalysisNamespace
    {
    }
}
