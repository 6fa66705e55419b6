// Ersatz fuer C1.C1Excel (Lesen ueber ExcelDataReader): ein Tabellenblatt.
using System.Collections.Generic;

namespace C1.C1Excel
{
  /// <summary>
  /// Ein Tabellenblatt: Zeilen und Zellen [Zeile, Spalte], beide 0-basiert.
  /// </summary>
  public class XLSheet
  {
    #region Felder
    private readonly List<object[]> m_vclRows;
    private readonly XLRowCollection m_clRows;
    #endregion

    #region Konstruktor
    internal XLSheet(List<object[]> vclRows)
    {
      m_vclRows = vclRows;
      m_clRows = new XLRowCollection(vclRows.Count);
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Die Zeilen des Blatts (Count = Anzahl der gelesenen Zeilen).
    /// </summary>
    public XLRowCollection Rows
    {
      get { return m_clRows; }
    }

    /// <summary>
    /// Die Zelle in Zeile nRow, Spalte nCol; ausserhalb der Daten eine leere Zelle (Value == null).
    /// </summary>
    public XLCell this[int nRow, int nCol]
    {
      get
      {
        object clValue = null;
        if (nRow >= 0 && nRow < m_vclRows.Count && nCol >= 0 && nCol < m_vclRows[nRow].Length)
          clValue = m_vclRows[nRow][nCol];
        return new XLCell(clValue);
      }
    }
    #endregion
  }
}
