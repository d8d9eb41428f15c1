/*
 * Implements the workbench interface with little real behaviour so code that expects a workbench
 * can run without the full user interface. Initialize must be called first. It creates the
 * synchronizing object, a WPF main window and the list of view contents, which ShowView,
 * CloseAllViews and ViewContentCollection use. Active-content queries return null or false, and
 * many other members throw NotImplementedException.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows;

#nullable disable
namespace c;

public class dummyWorkbench : IWorkbench
{
    /// <summary>
    /// These are null until Initialize runs, so calling CloseAllViews or ShowView earlier throws a
    /// NullReferenceException.
    /// </summary>
    public Window _mainWindow;
    public ISynchronizeInvoke _synchronizingObject;
    public ICollection<IViewContent> _viewContents;
    public IWorkbenchLayout _workbenchLayout;

    public virtual event EventHandler ActiveContentChanged;

    [SpecialName]
    protected virtual void raise_ActiveContentChanged(object value0, EventArgs value1)
    {
        // The handler is copied to a local before the null check, so an unsubscribe on another
        // thread between the check and the call cannot leave a null delegate to invoke.
        EventHandler activeContentChanged = this.ActiveContentChanged;
        if (activeContentChanged == null)
            return;
        activeContentChanged(value0, value1);
    }

    public virtual object ActiveContent => (object) null;

    public virtual event EventHandler ActiveViewContentChanged;

    [SpecialName]
    protected virtual void raise_ActiveViewContentChanged(object value0, EventArgs value1)
    {
        EventHandler viewContentChanged = this.ActiveViewContentChanged;
        if (viewContentChanged == null)
            return;
        viewContentChanged(value0, value1);
    }

    public virtual IViewContent ActiveViewContent => (IViewContent) null;

    public virtual event EventHandler ActiveWorkbenchWindowChanged;

    [SpecialName]
    protected virtual void raise_ActiveWorkbenchWindowChanged(object value0, EventArgs value1)
    {
        EventHandler windowChanged = this.ActiveWorkbenchWindowChanged;
        if (windowChanged == null)
            return;
        windowChanged(value0, value1);
    }

    public virtual IWorkbenchWindow ActiveWorkbenchWindow => throw new NotImplementedException();

    public virtual bool CloseAllSolutionViews() => throw new NotImplementedException();

    /// <summary>
    /// This only empties the list. ViewClosed is not raised and the views are not disposed.
    /// </summary>
    public virtual void CloseAllViews() => this._viewContents.Clear();

    public virtual IList<IWorkbenchWindow> WorkbenchWindowCollection => throw new NotImplementedException();

    public virtual bool FullScreen
    {
        get => throw new NotImplementedException();
        set => throw new NotImplementedException();
    }

    public virtual PadDescriptor GetPad(Type type) => throw new NotImplementedException();

    public virtual void Initialize()
    {
        this._synchronizingObject = (ISynchronizeInvoke) new dummySynchronizeInvoke();
        // A WPF Window can only be created on an STA thread, so Initialize must be called from
        // one.
        this._mainWindow = new Window();
        this._viewContents = (ICollection<IViewContent>) new List<IViewContent>();
    }

    public virtual bool IsActiveWindow => false;

    public virtual System.Windows.Forms.IWin32Window MainWin32Window => throw new NotImplementedException();

    public virtual Window MainWindow => this._mainWindow;

    public virtual IList<PadDescriptor> PadContentCollection => throw new NotImplementedException();

    public virtual ICollection<IViewContent> PrimaryViewContents => throw new NotImplementedException();

    public virtual void ShowPad(PadDescriptor content) => throw new NotImplementedException();

    public virtual void ShowView(IViewContent content) => throw new NotImplementedException();

    /// <summary>
    /// Content is recorded only when it is non-null and switchToOpenedView is false. Other calls do
    /// nothing. The list accepts duplicates, so showing the same view twice stores it twice.
    /// </summary>
    public virtual void ShowView(IViewContent content, bool switchToOpenedView)
    {
        if (content == null || switchToOpenedView)
            return;
        this._viewContents.Add(content);
    }

    public virtual IStatusBarService StatusBar => (IStatusBarService) null;

    public virtual ISynchronizeInvoke SynchronizingObject => this._synchronizingObject;

    public virtual string Title
    {
        get => throw new NotImplementedException();
        set => throw new NotImplementedException();
    }

    public virtual void UnloadPad(PadDescriptor content) => throw new NotImplementedException();

    public virtual event ViewContentEventHandler ViewClosed;

    [SpecialName]
    protected virtual void raise_ViewClosed(object value0, ViewContentEventArgs value1)
    {
        ViewContentEventHandler viewClosed = this.ViewClosed;
        if (viewClosed == null)
            return;
        viewClosed(value0, value1);
    }

    /// <summary>
    /// This returns the live list, so callers that add or remove items change the workbench's own
    /// state.
    /// </summary>
    public virtual ICollection<IViewContent> ViewContentCollection => this._viewContents;

    public virtual event ViewContentEventHandler ViewOpened;

    [SpecialName]
    protected virtual void raise_ViewOpened(object value0, ViewContentEventArgs value1)
    {
        ViewContentEventHandler viewOpened = this.ViewOpened;
        if (viewOpened == null)
            return;
        viewOpened(value0, value1);
    }

    /// <summary>
    /// This stays null until a caller assigns a layout, because Initialize does not set it.
    /// </summary>
    public virtual IWorkbenchLayout WorkbenchLayout
    {
        get => this._workbenchLayout;
        set => this._workbenchLayout = value;
    }

    public virtual Properties CreateMemento() => throw new NotImplementedException();

    /// <summary>
    /// Any saved state is ignored, and CreateMemento throws.
    /// </summary>
    public virtual void SetMemento(Properties memento)
    {
    }
}
