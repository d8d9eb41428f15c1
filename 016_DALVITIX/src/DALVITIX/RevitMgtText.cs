/*
 * Message texts of the export and import. Texts with {0} are format strings: OverWriteFile takes
 * the file path, GridLineIsCurved and GridLineNotRegular take the grid's element id. The others
 * are used as they are or have a key or a suffix appended by the caller.
 */
namespace DALVITIX
{
    internal static class RevitMgtText
    {
        /// <summary>Help file beside the assembly.</summary>
        internal const string CHMFileName = "DALVITIX.chm";

        internal const string OpenHelpFileError = "The help file could not be opened.";

        /// <summary>Caption of the overwrite question.</summary>
        internal const string ExistingFile = "File already exists";

        internal const string OverWriteFile = "The file {0} already exists.\nDo you want to replace it?";

        internal const string GridLineIsCurved = "Grid {0} is curved and is not exported.";

        internal const string GridLineNotRegular = "Grid {0} is neither horizontal nor vertical.";

        /// <summary>Followed by the member key.</summary>
        internal const string StartAddNewElement = "Creating the element of member ";

        /// <summary>Followed by " material:" or " section:".</summary>
        internal const string StartModifyElement = "Updating the elements of each mapped";

        /// <summary>Followed by ": " and the member key.</summary>
        internal const string WrongTypeSection = "The section of this member cannot be placed";

        /// <summary>Appended to an error message.</summary>
        internal const string CheckLogFile = " See the log file for details.";
    }
}
