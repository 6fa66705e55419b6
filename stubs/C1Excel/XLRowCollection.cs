// Ersatz fuer C1.C1Excel (Lesen ueber ExcelDataReader): die Zeilen eines Blatts.
namespace C1.C1Excel
{
  /// <summary>
  /// Die Zeilen eines Blatts; gebraucht wird nur ihre Anzahl.
  /// </summary>
  public class XLRowCollection
  {
    #region Felder
    private readonly int m_nCount;
    #endregion

    #region Konstruktor
    internal XLRowCollection(int nCount)
    {
      m_nCount = nCount;
    }
    #endregion

    #region Eigenschaften
    /// <summary>
    /// Anzahl der Zeilen.
    /// </summary>
    public int Count
    {
      get { return m_nCount; }
    }
    #endregion
  }
}
