/*
 * Writes a VB.NET Public Sub with no parameters, puts the code one tab deeper on a single line and
 * closes with End Sub. The apostrophe is VB's comment prefix.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Editor;
using ICSharpCode.SharpDevelop.Project;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Security;
namespace c;

public class VBNETMacroMethodGenerator : MacroMethodGenerator
{
    public virtual void generate(StreamWriter writer, string name, string indent, string code)
    {
        // A single tab is added to any given indent, so nesting deepens by exactly one level.
        if (indent.Length < 1)
            indent = "\t";
        else
            indent = $"{indent}\t";
        string str = $"{indent}Public Sub {name}" + "()";
        writer.WriteLine(str);
        writer.WriteLine($"{indent}\t" + code);
        writer.WriteLine($"{indent}End Sub");
    }

    public virtual string getCommentSymbol() => "'";
}
