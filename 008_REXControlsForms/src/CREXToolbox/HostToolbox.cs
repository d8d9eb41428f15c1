/*
 * The toolbox as an extension's form holds it. REXUI finds it among the form's controls by the
 * name "Toolbox", shows or hides it with the layout, and REXLayout fills it with a tab per layout
 * group and an item per layout; selecting an item switches the form to that layout.
 */
namespace REX.Controls.Forms.CREXToolbox
{
    /// <summary>
    /// The toolbox control placed on an extension's form.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class HostToolbox : Toolbox
    {
    }
}
