namespace aldenor.VDRAW
{
  /// <summary>
  /// XData-Kennzeichnung eines Elements: Applikationsname, DGM-Name und Kennung.
  /// Die Erzeugungsfunktionen von CL_aldenorVDRAW schreiben sie wie Add_XData_Standard.
  /// </summary>
  public class CL_aldenorXData
  {
    #region Felder
    private string m_csAppName;
    private string m_csBaseName;
    private int m_nKennung;
    #endregion

    #region Konstruktor
    /// <summary>
    /// Neue Kennzeichnung.
    /// </summary>
    public CL_aldenorXData(string csAppName, string csBaseName, int nKennung)
    {
      m_csAppName = csAppName;
      m_csBaseName = csBaseName;
      m_nKennung = nKennung;
    }
    #endregion

    #region Eigenschaften
    /// <summary>Applikationsname (Name der XData-Eintraege)</summary>
    internal string AppName
    {
      get { return m_csAppName; }
    }

    /// <summary>DGM-Name (Wert des ersten Eintrags)</summary>
    internal string BaseName
    {
      get { return m_csBaseName; }
    }

    /// <summary>Kennung (Wert des zweiten Eintrags)</summary>
    internal int Kennung
    {
      get { return m_nKennung; }
    }
    #endregion
  }
}
