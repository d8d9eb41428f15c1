using System.IO;

#nullable disable
namespace c;

// What a language's macro method generator does (the four generators implement it): writes a macro method and
// tells the language's single-line comment symbol.
public interface MacroMethodGenerator
{
    // Writes a method without arguments named name, one level deeper than indent, whose body is code.
    void generate(StreamWriter writer, string name, string indent, string code);

    string getCommentSymbol();
}
