/*
 * The data of the toolbox's SelectItem event: the item that has just become the selected one.
 */
using System;

namespace REX.Controls.Forms.CREXToolbox
{
    /// <summary>
    /// Names the item a toolbox has just selected.
    /// </summary>
    public class ItemSelectionEventArgs : EventArgs
    {
        public ItemSelectionEventArgs(Toolbox.Item item)
        {
            Item = item;
        }

        /// <summary>
        /// The selected item.
        /// </summary>
        public Toolbox.Item Item { get; private set; }
    }
}
