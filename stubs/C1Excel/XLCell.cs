// Ersatz fuer C1.C1Excel (Lesen ueber ExcelDataReader): eine Zelle.
using System;

namespace C1.C1Excel
{
  /// <summary>
  /// Eine Zelle: Zahlen als double, Texte als string, leere Zellen als null.
  /// </summary>
  public class XLCell
  {
    #region Felder
    private readonly object m_clValue;
    #endregion

    #region Konstruktor
    internal XLCell(object clValue)
    {
      // ExcelDataReader liefert Zahlen meist als double; andere Zahltypen werden angeglichen.
      if (clValue is DBNull)
        clValue = null;
      else if (clValue is int || clValue is long || clValue is float || clValue is decimal || clValue is short)
        clValue = Convert.ToDouble(clValue, System.Globalization.CultureInfo.InvariantCulture);
      m_clValue = clValue;
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Der Inhalt der Zelle.
    /// </summary>
    public object Value
    {
      get { return m_clValue; }
    }
    #endregion
  }
}
