/*
 * Helpers for WinForms tool strips and thread culture. GetControl searches a tool strip and its
 * drop-down menus depth-first by item name. AddToolStripItem uses it to place a new button or menu
 * item after a named command, adding optional separators only where they would not double up or
 * sit at an edge. HideToolStripSeparators hides redundant visible separators. CultureRestore
 * captures the thread's cultures and restores them on Dispose, and REXDirectAccess adjusts a
 * context's control settings.
 */
namespace REX.Common
{
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;


using Autodesk.REX;
using Autodesk.REX.Framework;
using Autodesk.ASD;

public class REXUISupport
{
	/// <summary>
	/// Returns the first item whose Name matches exactly, checking each top-level item and then its
	/// drop-down items depth-first; returns null if none matches.
	/// </summary>
	public static ToolStripItem GetControl(ToolStrip Ctrl, string Name)
	{
		foreach (ToolStripItem Item in Ctrl.Items )
		{
			ToolStripItem Found = GetControl(Item, Name);
			if (Found != null) return Found;
		}
		return null;
	}

	public static ToolStripItem GetControl(ToolStripItem Ctrl, string Name)
	{
		if( Ctrl.Name == Name) return Ctrl;
		ToolStripDropDownItem Dropdown = Ctrl as ToolStripDropDownItem;
		if (Dropdown != null && Dropdown.DropDownItems != null && Dropdown.DropDownItems.Count > 0 )
		{
			foreach (ToolStripItem Item in Dropdown.DropDownItems)
			{
				ToolStripItem Found = GetControl(Item, Name);
				if (Found != null) return Found;
			}
		}
		return null;
	}

	/// <summary>
	/// Walks the visible items once. A visible separator hides the previous visible separator when
	/// no visible non-separator came between them, so in a run of separators only the last one
	/// stays. If the last visible item is a separator, it is hidden at the end. For example, A,
	/// sep, sep, B, sep leaves A, sep, B.
	/// </summary>
	public static void HideToolStripSeparators(ToolStrip Container)
	{
		int nPrevSeparator = -1;
		int nCurrSeparator = -1;

		for (int i = 0; i < Container.Items.Count; i++)
		{
			ToolStripItem Item = Container.Items[i];

			if (Item.Visible)
			{
				if (Item is ToolStripSeparator)
				{
					nCurrSeparator = i;
					if (nPrevSeparator != -1) Container.Items[nPrevSeparator].Visible = false;
					nPrevSeparator = i;
				}
				else
				{
					if (nCurrSeparator == -1 && nPrevSeparator != -1)
					{
						Container.Items[nPrevSeparator].Visible = false;
						nPrevSeparator = -1;
					}

					if (nPrevSeparator != -1)
					{
						nPrevSeparator = -1;
					}

					nCurrSeparator = i;
				}
			}
		}

		if (nCurrSeparator != -1 && nPrevSeparator != -1 && nPrevSeparator >= nCurrSeparator)
		{
			Container.Items[nPrevSeparator].Visible = false;
		}
	}

	public static ToolStripItem AddToolStripItem(ToolStrip Container, string InsertAfterCommandName, string Name, string Description, 
		System.Drawing.Image Image, bool SeparatorLeft, bool SeparatorRight, ToolStripItemDisplayStyle DisplayStyle)
	{
		return(AddToolStripItem(Container, InsertAfterCommandName, Name, Description, Image,
			SeparatorLeft, SeparatorRight, DisplayStyle, null));
	}

	/// <summary>
	/// The item goes right after the named command. If that command's owner is exactly a
	/// ToolStripDropDownMenu, it becomes a ToolStripMenuItem in that menu; otherwise it becomes a
	/// ToolStripButton in Container. If the command name is empty or not found, the item is
	/// appended to Container.
	/// </summary>
	public static ToolStripItem AddToolStripItem(ToolStrip Container, string InsertAfterCommandName, string Name, string Description, 
		System.Drawing.Image Image, bool SeparatorLeft, bool SeparatorRight, ToolStripItemDisplayStyle DisplayStyle, List<string> HideCommands)
	{
		int iIndex = -1;
		ToolStripDropDownMenu Parent = null;
		

		// Find Toolstrip by Command name to found insert position
		if (!string.IsNullOrEmpty(InsertAfterCommandName))
		{
			ToolStripItem Control = GetControl(Container, InsertAfterCommandName);
			if (Control != null)
			{
				// The exact type check means owners derived from ToolStripDropDownMenu are not
				// treated as menus.
				if (Control.Owner.GetType().Equals(typeof(ToolStripDropDownMenu)))
				{
					Parent = (ToolStripDropDownMenu)Control.Owner;
				}
				if( Parent != null)
					iIndex = Parent.Items.IndexOf(Control);
				else
					iIndex = Container.Items.IndexOf(Control);
			}
		}

		// Create control
		ToolStripItem Control2;
		ToolStripItemCollection Controls;
		if (Parent != null)
		{
			Control2 = new ToolStripMenuItem(Description, Image);
			Controls = Parent.Items;
		}
		else
		{
			Control2 = new ToolStripButton(Description, Image);
			Controls = Container.Items;
		}

		// Fill Common Control data
		Control2.Name = Name;
		Control2.DisplayStyle = DisplayStyle;

		// Track: Insert or Add control
		if (iIndex != -1)
		{
			// The item goes one past the anchor. With the anchor at index 2, a left separator
			// lands at 3 and the new item at 4.
			iIndex++;
			if (SeparatorLeft)
			{
				bool bCancel = false;
				if (iIndex > 0 && Controls[iIndex-1].GetType().Equals(typeof(ToolStripSeparator)))
					bCancel = true;
				if (Controls.Count == 0) bCancel = true;

				// With HideCommands given, the left separator is also skipped if everything before
				// the insert point is a separator or a listed command, so it would not lead the
				// strip once those commands are hidden.
				if( iIndex > 0 && HideCommands != null)
				{
					// Check that exists any item left until 0
					bool bFinded = false;
					for (int i = iIndex - 1; i >= 0; i--)
					{
						if (HideCommands.Contains(Controls[i].Name) || 
							Controls[i] is ToolStripSeparator) continue;
						bFinded = true;
						break;
					}
					if( !bFinded ) bCancel = true;
				}

				if (!bCancel)
				{
					Controls.Insert(iIndex, new ToolStripSeparator());
					iIndex++;
				}
			}

			Controls.Insert(iIndex, Control2);
			iIndex++;

			if (SeparatorRight)
			{
				bool bCancel = false;
				if (iIndex < Controls.Count && Controls[iIndex].GetType().Equals(typeof(ToolStripSeparator)))
					bCancel = true;
				// A count of 1 means the new item is the only one, so a right separator would have
				// nothing to separate.
				if (Controls.Count == 1) bCancel = true;

				if( iIndex < Controls.Count && HideCommands != null)
				{
					// Check that exists any item right until the end
					bool bFinded = false;
					for (int i = iIndex; i < Controls.Count; i++)
					{
						if (HideCommands.Contains(Controls[i].Name) || 
							Controls[i] is ToolStripSeparator) continue;
						bFinded = true;
						break;
					}
					if( !bFinded ) bCancel = true;
				}

				if (!bCancel)
				{
					Controls.Insert(iIndex, new ToolStripSeparator());
				}
			}
		}
		else
		{
			// When appending, a left separator is skipped if the collection is empty or already
			// ends in one, while a right separator is always added.
			if (SeparatorLeft)
			{
				bool bCancel = false;
				if(Controls.Count > 0 && Controls[Controls.Count-1].GetType().Equals(typeof(ToolStripSeparator)))
					bCancel = true;
				if (Controls.Count == 0) bCancel = true;

				if (!bCancel)
				{
					Controls.Add(new ToolStripSeparator());
				}
			}
			Controls.Add(Control2);
			if (SeparatorRight)
			{
				Controls.Add(new ToolStripSeparator());
				
			}
		}
		return(Control2);
	}
}

// Helper class for culture operations
public class CultureRestore : IDisposable
{
	// MEMBER VARIALBES
	// ================
	CultureInfo TempUICultureRef = null;
	CultureInfo TempCultureRef = null;
	// MEMBER METHODS
	// ==============
	public CultureRestore()
	{
		// Save Original culture 
		// ---------------------
		TempUICultureRef = Thread.CurrentThread.CurrentUICulture;
		// Capture happens at construction, so create the object, typically in a using block, just
		// before code that changes the thread culture.
		TempCultureRef = Thread.CurrentThread.CurrentCulture;
	}
	//IDisposable
	public void Dispose()
	{
		// Restore Original Culture
		// ------------------------
		Thread.CurrentThread.CurrentUICulture = TempUICultureRef;
		// Dispose writes to the calling thread, so it must run on the thread that created the
		// object to restore that thread's cultures.
		Thread.CurrentThread.CurrentCulture = TempCultureRef;
	}
}

public class REXDirectAccess
{
	/// <summary>
	/// Changes the caller's context in place: the engine version becomes the dedicated version name
	/// and the control's parent is cleared.
	/// </summary>
	public void PresetContext(ref REXContext Context)
	{
		// Always you can and should overwrite engine version
		Context.Control.EngineVersion = REXConst.ENG_DedicatedVersionName;
		// Always you should avoid to use your parent
		Context.Control.Parent = null;
	}
}
}
