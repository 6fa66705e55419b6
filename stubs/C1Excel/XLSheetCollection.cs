// Ersatz fuer C1.C1Excel (Lesen ueber ExcelDataReader): die Blaetter einer Arbeitsmappe.
using System.Collections.Generic;

namespace C1.C1Excel
{
  /// <summary>
  /// Die Blaetter einer Arbeitsmappe, ueber den Index erreichbar.
  /// </summary>
  public class XLSheetCollection
  {
    #region Felder
    private readonly List<XLSheet> m_vclSheets = new List<XLSheet>();
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Das Blatt mit dem Index nIndex (0-basiert).
    /// </summary>
    public XLSheet this[int nIndex]
    {
      get { return m_vclSheets[nIndex]; }
    }
    #endregion

    #region Methoden
    internal void Add(XLSheet clSheet)
    {
      m_vclSheets.Add(clSheet);
    }
    #endregion
  }
}
