/*
 * Writes a Python method that takes only self and puts the code on one line indented four spaces
 * below the def. It supplies "#" as the comment prefix.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Editor;
using ICSharpCode.SharpDevelop.Project;
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security;

#nullable disable
namespace c;

public class PythonMacroMethodGenerator : MacroMethodGenerator
{
    public virtual void generate(StreamWriter writer, string name, string indent, string code)
    {
        // Four spaces are added to any given indent, so an empty indent puts the def at four
        // spaces and the body at eight.
        if (indent.Length < 1)
            indent = "    ";
        else
            indent = $"{indent}    ";
        string str = $"{indent}def {name}" + "(self):";
        writer.WriteLine(str);
        // Python rejects an empty body, so blank or whitespace-only code is written as pass.
        if (string.IsNullOrEmpty(code.Trim()))
            writer.WriteLine($"{indent}    pass");
        else
            writer.WriteLine($"{indent}    " + code);
    }

    public virtual string getCommentSymbol() => "#";
}
