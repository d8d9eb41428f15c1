/*
 * Finds a class by loading a project, parsing one source file into its project content and
 * scanning the classes by qualified name. It then finds a method on that class the same way. The
 * injected generator supplies the comment prefix used to turn a line of source into a comment.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Editor;
using ICSharpCode.SharpDevelop.Project;
using System.Runtime.ExceptionServices;
using System.Security;

#nullable disable
namespace c;

public class MacroDocument
{
    private MacroMethodGenerator m_generator;
    private string m_sourceFileName;
    private ICSharpCode.SharpDevelop.Dom.IClass m_startupClass;

    public MacroDocument(MacroMethodGenerator generator) => this.m_generator = generator;

    public static ICSharpCode.SharpDevelop.Dom.IClass findClass(string projectFileName, string projectName, string sourceFileName, string className)
    {
        // The solution is created only to hold this load and is given no change watcher.
        ProjectLoadInformation loadInformation = new ProjectLoadInformation(new ICSharpCode.SharpDevelop.Project.Solution((IProjectChangeWatcher) null), projectFileName, projectName);
        ICSharpCode.SharpDevelop.Dom.DefaultProjectContent defaultProjectContent = ProjectBindingService.GetBindingPerProjectFile(projectFileName).LoadProject(loadInformation).CreateProjectContent();
        // Without a parser for the file's extension, the source is not parsed, so only classes the
        // project content already has can match.
        if (ParserService.GetParser(sourceFileName) != null)
        {
            StringTextBuffer file = new StringTextBuffer(FileReader.ReadFileContent(sourceFileName, ParserService.DefaultFileEncoding));
            if (file != null)
                ParserService.ParseFile((IProjectContent) defaultProjectContent, sourceFileName, file);
        }
        foreach (ICSharpCode.SharpDevelop.Dom.IClass classe in defaultProjectContent.Classes)
        {
            // The comparison is exact and case-sensitive on the full dotted name, and the first
            // match wins. A null return means nothing matched.
            if (classe.DotNetName == className)
                return classe;
        }
        return (ICSharpCode.SharpDevelop.Dom.IClass) null;
    }

    public static IMethod findMethod(ICSharpCode.SharpDevelop.Dom.IClass desClass, string methodName)
    {
        if (desClass != null)
        {
            // Method names are compared in qualified form, for example "Ns.Macros.Run" for class
            // "Ns.Macros". With overloads, the first listed overload is returned.
            string str = $"{desClass.DotNetName}.{methodName}";
            foreach (IMethod method in desClass.Methods)
            {
                if (method.DotNetName == str)
                    return method;
            }
        }
        return (IMethod) null;
    }

    /// <summary>
    /// No space is inserted between the prefix and the line. With the C# generator, "x = 1;"
    /// becomes "//x = 1;", and a null or empty line becomes "//" alone.
    /// </summary>
    protected string surroundCodeWithSingleLineComment(string originalLine) => string.IsNullOrEmpty(originalLine) ? this.m_generator.getCommentSymbol() : this.m_generator.getCommentSymbol() + originalLine;
}
