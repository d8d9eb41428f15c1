/*
 * The base of the link's dialogs. StandardButton names the dialog's main button (its OK): it becomes
 * the form's accept button, so Enter presses it, and an M button shows its Select picture while it is
 * the form's default button.
 */
using System.Windows.Forms;

namespace DALVITIX.UI.Forms
{
    public class MForm : Form
    {
        private Button standardButton;

        /// <summary>
        /// The dialog's main button; null leaves the form without an accept button.
        /// </summary>
        public Button StandardButton
        {
            get { return standardButton; }
            set
            {
                standardButton = value;
                AcceptButton = value;
            }
        }
    }
}
