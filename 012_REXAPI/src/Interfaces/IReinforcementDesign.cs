/*
 * Declares the design import and export calls, all keyed by integer element ids. Each call has a
 * single-id form and a list form, and only the single-id import and export also take
 * DesignSettings.
 */
using System.Collections.Generic;
using REX.API.Reinforcement.Design;

namespace REX.API.Interfaces
{
  public interface IReinforcementDesign
  {
    void IsElementWithRexReinf(int ElementID);
    void ImportFromRSA2RST(int ElementID, object RsaReinfProject);
    void ImportFromRSA2RST(int ElementID, object RsaReinfProject, DesignSettings Settings);
    void ExportFromRST2RSA(int ElementID, object RsaReinfProject, bool Freeze);
    void ExportFromRST2RSA(int ElementID, object RsaReinfProject, bool Freeze, DesignSettings Settings);

    /// <summary>
    /// Most calls here return void, so these getters are the only outcome of those calls that the
    /// interface exposes.
    /// </summary>
    bool GetOperationStatus();
    List<string> GetErrorMessages();
    List<bool> GetOperationsStatus();

    List<bool> IsElementWithRexReinf(List<int> ElementID);
    void ImportFromRSA2RST(List<int> ElementID, object RsaReinfProject);
    void ExportFromRST2RSA(List<int> ElementID, List<object> RsaReinfProject, bool Freeze);
    void ImportFromRSA2RST(List<List<int>> ElementID, List<object> RsaReinfProject);
  }
}
