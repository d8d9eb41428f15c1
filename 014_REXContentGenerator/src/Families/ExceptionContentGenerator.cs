/*
 * Exception type raised by the content generator, built either from a message or from a type.
 */
namespace REX.ContentGenerator.Families
{
  using System;

  /// <summary>
  /// Throwable exception class of ContentGenerator
  /// </summary>
  public class ExceptionContentGenerator : Exception
  {
    public ExceptionContentGenerator( string msg )
      : base( msg )
    {

    }

    /// <summary>
    /// The message is "Desired type:" followed by t.ToString(). A null t throws
    /// NullReferenceException instead.
    /// </summary>
    public ExceptionContentGenerator( Type t )
      : base( "Desired type:" + t.ToString() )
    {

    }
  }
}
