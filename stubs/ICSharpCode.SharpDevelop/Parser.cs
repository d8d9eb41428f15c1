// Stand-in for the macro IDE's parser service and code model (ICSharpCode.SharpDevelop.Dom and the text types
// of its editor), written from its caller in 001_c (MacroDocument.findClass, findMethod): reading a source file,
// the parser of a file, and a project's content of classes and their methods. The stand-in has no language
// parser: GetParser answers none for every file, so a project's content keeps the classes put into it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.SharpDevelop.Dom;

namespace ICSharpCode.AvalonEdit.Document
{
    /// <summary>
    /// The text of a file, as the parser reads it.
    /// </summary>
    public interface ITextBuffer
    {
        string Text { get; }
    }
}

namespace ICSharpCode.SharpDevelop.Editor
{
    public class StringTextBuffer : ITextBuffer
    {
        public StringTextBuffer(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}

namespace ICSharpCode.AvalonEdit.Utils
{
    public static class FileReader
    {
        /// <summary>
        /// The file's text, in the encoding its byte order mark names, else in the given one.
        /// </summary>
        public static string ReadFileContent(string fileName, Encoding defaultEncoding)
        {
            using (var reader = new StreamReader(fileName, defaultEncoding, true))
                return reader.ReadToEnd();
        }
    }
}

namespace ICSharpCode.SharpDevelop.Dom
{
    public interface IMethod
    {
        /// <summary>
        /// The method's name after its class's full name: Namespace.Class.Method.
        /// </summary>
        string DotNetName { get; }
    }

    public interface IClass
    {
        string DotNetName { get; }
        ICollection<IMethod> Methods { get; }
    }

    public interface IProjectContent
    {
        ICollection<IClass> Classes { get; }
    }

    public class DefaultProjectContent : IProjectContent
    {
        public ICollection<IClass> Classes { get; } = new List<IClass>();
    }
}

namespace ICSharpCode.SharpDevelop
{
    public interface IParser
    {
        void Parse(IProjectContent projectContent, string fileName, ITextBuffer fileContent);
    }

    public static class ParserService
    {
        public static Encoding DefaultFileEncoding => Encoding.UTF8;

        /// <summary>
        /// The parser of a file's language: none in the stand-in.
        /// </summary>
        public static IParser GetParser(string fileName) => null;

        /// <summary>
        /// Parses a file into a project's content with its language's parser.
        /// </summary>
        public static void ParseFile(IProjectContent projectContent, string fileName, ITextBuffer fileContent)
        {
            IParser parser = GetParser(fileName);
            if (parser == null)
                throw new NotSupportedException("The macro IDE's stand-in has no parser for " + fileName + ".");
            parser.Parse(projectContent, fileName, fileContent);
        }
    }
}

namespace ICSharpCode.Core
{
    /// <summary>
    /// Stored settings, such as a workbench's memento.
    /// </summary>
    public class Properties
    {
    }
}
