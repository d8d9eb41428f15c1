/*
 * Index values for the image states of buttons, check boxes and radio buttons. The check box and
 * radio sets share one layout: 1 to 3 are on states, 4 to 6 are off states, and 0 is NONE.
 */
namespace DALVITIX.UI
{
    public enum EnumButtonImage
    {
        NONE = 0,
        Normal = 1,
        Hover = 2,
        Press = 3,
        Select = 4,
        Dim = 5,
    }

    public enum EnumCheckBoxImage
    {
        NONE = 0,
        Normal_On = 1,
        Hover_On = 2,
        Press_On = 3,
        Normal_Off = 4,
        Hover_Off = 5,
        Press_Off = 6,
    }

    public enum EnumRadioImage
    {
        NONE = 0,
        Normal_On = 1,
        Hover_On = 2,
        Press_On = 3,
        Normal_Off = 4,
        Hover_Off = 5,
        Press_Off = 6,
    }
}
