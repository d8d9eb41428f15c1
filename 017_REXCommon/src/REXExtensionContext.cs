/*
 * Holds the control settings an extension runs with: the REXControl struct, its flag struct and
 * enums, with the constructor filling in the defaults. Control is a struct field, so each
 * assignment changes it in place.
 */
namespace REX.Common
{
    using System;

    public class REXExtensionContext
    {
        public REXControl Control;
        public REXExtensionContext()
        {
            Control.Flags = new REXControlFlags( );
            Control.ShowErrorsDialog = true;
            Control.UserInterface = true;
            Control.RunContext = "";
            Control.VerifySelection = false;
            Control.NoUI = false;
            Control.LanguagesSupport = true;
            Control.StandardRunContext = REXStandardRunContext.None;
            Control.ForceHideManager = false;
            Control.InteractiveCommand = false;
            // The UserInterface assignment above set Flags.UserInterface to true through its
            // setter. This line clears the flag again, so it stays false until UserInterface is
            // set after construction; moving this line earlier would leave the flag true.
            Control.Flags.UserInterface = false;
            Control.RegionalSettingsSupport = false;
            Control.StandardOwner = REXStandardOwner.Parent;
            Control.Owner = "";
            Control.LevelType = REXLevelType.Standard;
        }
        public struct REXControl
        {
            public bool ShowErrorsDialog;
            private bool UserInterfaceVal;
            /// <summary>
            /// Every set, whatever the value, also sets Flags.UserInterface to true, so the flag
            /// records that a set happened, not which value was stored.
            /// </summary>
            public bool UserInterface
            {
                get { return this.UserInterfaceVal; }
                set
                {
                    this.UserInterfaceVal = value;
                    Flags.UserInterface = true;
                }
            }
            //
            public string RunContext;
            public REXStandardRunContext StandardRunContext;
            public bool VerifySelection;
            public bool APIContext;
            public bool NoUI;
            public bool LanguagesSupport;
            public bool ForceHideManager;
            public bool InteractiveCommand;
            public bool RegionalSettingsSupport;
            public REXLevelType LevelType;

            /// <summary>
            /// Standardowy w³aœciciel. Dane interfejsu w³aœciciela zostan¹ uzyskane automatycznie. Pusty dla automatycznego okreœlania
            /// </summary>
            public REXStandardOwner StandardOwner;
            public string Owner;
            public REXControlFlags Flags;
        }
        public struct REXControlFlags
        {
            public bool UserInterface;
        }
        public enum REXLevelType
        {
            /// <summary>
            /// Extension is an alias of Standard, so both are 0, and RSA is 1.
            /// </summary>
            Standard, Extension = Standard,
            RSA
        }
        /// <summary>
        /// SaveHeader writes this enum as an int and LoadHeader casts it back, so inserting a
        /// member shifts the numbers of later members in stored data.
        /// </summary>
        public enum REXStandardRunContext
        {
            None,
            Other,
            RCad,
            Robot,
            Revit,
            ESOP, 
            CBS,
            OperationClear,
            OperationUpdate,
            OperationEditTemplate
        }

        public enum REXStandardOwner
        {
            /// <summary>
            /// The values are fixed explicitly and None is an alias of Parent (0), so reordering
            /// the members changes no stored numbers.
            /// </summary>
            Parent = 0, None = Parent,
            Other = 6,
            RSA = 4,
            ASD = 3,
            Revit = 1
        }
    }


}
