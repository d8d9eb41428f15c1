/*
 * Declares a steel connection component set up through setters for context, application,
 * selection, connection data and content converter. Execute returns an untyped result, and the
 * selection-based create and read calls return booleans. LoadDB and ClearDB take an EContentType
 * naming the kind of content database they act on.
 */
using System;

namespace REX.API.Steel
{

  public interface ISteelConnection
  {
    void SetContext(ESteelConnectionContext context);
    object GetConnectionData();
    void SetConnectionData(object data);
    void SetApplication(object app);
    void SetSelection(object[] selection, bool elements);
    object Execute();
    bool CreateConnectionOnSelection();
    bool ReadConnectionFromSelection();
    object[] GetConnectionElements();
    void Reset();
    void RemoveConnection();

    void SetContentConverter(IContentConverter converter);
    void LoadDB(EContentType type, String path);
    void ClearDB(EContentType type);
  }
}
