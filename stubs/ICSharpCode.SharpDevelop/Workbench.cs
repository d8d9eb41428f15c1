// Stand-in for the macro IDE's workbench interfaces (ICSharpCode.SharpDevelop.Gui), written from 001_c's
// dummyWorkbench, the headless workbench that implements them. 001_c calls none of their members: the
// interfaces are the types its signatures name.
using System;

namespace ICSharpCode.SharpDevelop.Gui
{
    public interface IWorkbench
    {
    }

    /// <summary>
    /// A document or view that the workbench shows.
    /// </summary>
    public interface IViewContent
    {
    }

    public interface IWorkbenchWindow
    {
    }

    public interface IWorkbenchLayout
    {
    }

    public interface IStatusBarService
    {
    }

    /// <summary>
    /// Describes a pad (a tool window) of the workbench.
    /// </summary>
    public class PadDescriptor
    {
    }

    public class ViewContentEventArgs : EventArgs
    {
    }

    public delegate void ViewContentEventHandler(object sender, ViewContentEventArgs e);
}
