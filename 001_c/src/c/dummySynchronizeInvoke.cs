/*
 * Never runs the delegates it receives. InvokeRequired is always false, and the Invoke methods
 * return null without calling anything.
 */
using System;
using System.ComponentModel;

#nullable disable
namespace c;

public class dummySynchronizeInvoke : ISynchronizeInvoke
{
    public virtual IAsyncResult BeginInvoke(Delegate method, object[] args) => (IAsyncResult) null;

    public virtual object EndInvoke(IAsyncResult result) => (object) null;

    public virtual object Invoke(Delegate method, object[] args) => (object) null;

    public virtual bool InvokeRequired => false;
}
