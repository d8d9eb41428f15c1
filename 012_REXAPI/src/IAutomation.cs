using System;
using System.Collections.Generic;

namespace REX.API
{
  public interface IAutomation
  {
    #region NEW API - selection (elements and material data)

    /// <summary>
    /// Read element data with REX data. If the REX Data are not written,
    /// then this function generates the default REX data from reinforcement (geometry).
    /// </summary>
    REXElementData GetElementData(Object Element);

    #endregion NEW API - selection (elements and material data)

    /// <summary>
    ///   It compared REX data for two elements.
    /// </summary>
    /// <param name="ElementData"> Structural element.</param>
    /// <param name="CmpElementData"> Second structural element for compare.</param>
    /// <returns>
    ///   The method returns zero if the element data is identical. Other value is non-zero.
    /// </returns>
    int Compare(REXElementData ElementData, REXElementData CmpElementData);

    /// <summary>
    ///   It compared two elements.
    /// </summary>
    /// <param name="Element"> Structural element.</param>
    /// <param name="CmpElementData"> Second structural element for compare.</param>
    /// <returns>
    ///   The method returns zero if it reinforcing elements are identical. Other value is non-zero.
    /// </returns>
    int Compare(Object Element, Object CmpElementData);

    /// <summary>
	  /// Creates a reinforcement from the reinforcing template
    /// </summary>
    /// <param name="Element"> Structural element.</param>
    /// <param name="Template"> Default name of the template.</param>
    /// <returns> 
    /// The method returns empty list if the function was sucessful. If not empty then the return character 
    /// string contains description of the error. 
    /// </returns>
    List<string> Execute(Object Element, string Template);

    /// <summary>
	  /// Creates a reinforcement from the reinforcing template
    /// </summary>
    /// <param name="Element"> Structural elements.</param>
    /// <param name="Template"> Default name of the template.</param>
    /// <param name="Progress"> Progressbar for work without dialogue.</param>
    /// <returns> 
    /// The method returns empty list if the function was sucessful. If not empty then the return character 
    /// string contains description of the error. 
    /// </returns>
    List<string> Execute(List<Object> Element, string Template, bool Progress);

    /// <summary>
    /// Checks whether the set of tempates exists for the given element
    /// </summary>
    /// <param name="ElementData"></param>
    /// <param name="Template"></param>
    /// <returns></returns>
    bool IsValidTemplate(REXElementData ElementData, string Template);

    /// <summary>
    /// Checks whether the set of tempates exists for the given element
    /// </summary>
    /// <param name="Element"></param>
    /// <param name="Template"></param>
    /// <returns></returns>
    bool IsValidTemplate(Object Element, string Template);
  }
}
