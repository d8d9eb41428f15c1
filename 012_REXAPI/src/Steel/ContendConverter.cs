/*
 * Defines the contexts and content kinds used to convert steel connection content between a
 * context-specific form and a general form. IContentConverter maps a named item from a named
 * database to a general object, and maps back to a name while returning the database name through
 * an out parameter. AddConversionInfo records a message at an integer level.
 */
using System;

namespace REX.API.Steel
{
  /// <summary>
  /// Specifies the standards.
  /// </summary>
  public enum ESteelConnectionContext
  {
    /// <summary>
    /// Unknown is the last member, so a default-initialized context is the first member, not
    /// Unknown.
    /// </summary>
    Revit,
    ASD,
    Robot,
    Unknown
  };

  public enum EContentType
  {
    MATERIAL,
    SECTION,
    BOLT_CLASS,
    BOLT
  };

  public interface IContentConverter
  {
    object ConvertContextToGeneral(ESteelConnectionContext context, EContentType contentType, string contentContextName, string dbName);
    string ConvertGeneralToContext(ESteelConnectionContext context, EContentType contentType, object generalContent, out string dbName);

    void AddConversionInfo(int level, String msg);
  }
}
