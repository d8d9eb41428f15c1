using System.Collections.Generic;

namespace REX.API
{
  public interface IDraw
  {

    /// <summary>
    ///   It is function with which will overloaded in application
    /// </summary>
    /// <param name="Element"> Structural element.</param>
    /// <param name="MappingData"> reinforcement mapping data.</param>
    REXElementData GetElementData(object Element, ref object MappingData);

    /// <summary>
    ///   It is function with which will overloaded in application
    /// </summary>
    /// <param name="Element"> Structural element.</param>
    /// <param name="MappingData"> reinforcement mapping data.</param>
    /// <param name="Name"> The name of the element.</param>
    /// <param name="Mark"> The mark of the element.</param>
    /// <param name="ReinforcementVolume"> The volume of reinforcement.</param>
    /// <param name="Levels"> The list of levels hosting the element.</param>
    /// <param name="Material"> Element material.</param>
    REXElementData GetExtendedElementData(object Element, ref object MappingData,
      out string Name, out string Mark, out double ReinforcementVolume,
      out bool ReinforcementExist, out bool REXDataExist,
      out List<object> Levels, out object Material);

    /// <summary>
    ///   It compared two structural elements with reinforcement.
    /// </summary>
    /// <param name="ElementData"> Structural element with reinforcement.</param>
    /// <param name="CmpElementData"> Second structural element with reinforcement for compare.</param>
    /// <returns>
    ///   The method returns zero if it reinforcing elements are identical. Other value is non-zero.
    /// </returns>
    int CompareReinforcement(REXElementData ElementData, REXElementData CmpElementData);

    /// <summary>
    /// For printing reinforcement of selected elements.
    /// </summary>
    /// <param name="Element">list of selected elements</param>
    /// <param name="Progress">If this parameter is false, then ProgressBar must be added into the code.</param>
    /// <param name="MappingSettings"></param>
    /// <param name="ObjectID"></param>
    /// <returns>It returns the list of error message</returns>
    List<string> Draw(List<object> Element, bool Progress, object MappingSettings, ref string ObjectID);

    /// <summary>
    /// It transfer the selected structural elements from host application to REX. 
    /// </summary>
    /// <param name="Element">list of selected elements</param>
    /// <param name="MappingSettings"></param>
    /// <param name="TransferGeometry"></param>
    /// <param name="TransferReinforcement"></param>
    /// <param name="FreezeReinforcement"></param>
    /// <param name="Progress">If this parameter is false, then ProgressBar must be added into the code.</param>
    /// <param name="RobotRcElement">Represent IRCStdElementAccess in Robot.</param>
    /// <returns>It returns the list of error message</returns>
    List<string> Revit2Robot(List<object> Element, object MappingSettings, bool TransferGeometry, bool TransferReinforcement,
        bool FreezeReinforcement, bool Progress, object RobotRcElement);

    /// <summary>
    /// It transfer the selected structural elements from REX to host application. 
    /// </summary>
    /// <param name="Element">list of selected elements</param>
    /// <param name="MappingSettings"></param>
    /// <param name="Progress">If this parameter is false, then ProgressBar must be added into the code.</param>
    /// <param name="RobotRcElement">Represent IRCStdElementAccess in Robot.</param>
    /// <returns>It returns the list of error message</returns>
    List<string> Robot2Revit(List<object> Element, object MappingSettings, bool Progress, object RobotRcElement);

    /// <summary>
    /// For transfer point coordinates to REX.
    /// </summary>
    /// <param name="BoxModel"></param>
    /// <returns></returns>
    bool SetBoxModel(object BoxModel);
  }
}
