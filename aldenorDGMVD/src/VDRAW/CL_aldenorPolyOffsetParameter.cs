using aldenor.GEO;

namespace aldenor.VDRAW
{
  /// <summary>
  /// Parameter zum Versetzen (Offset) einer 3D-Polylinie.
  /// </summary>
  public class CL_aldenorPolyOffsetParameter
  {
    #region Enums
    /// <summary>
    /// Art des Ausduennens der versetzten Polylinie.
    /// </summary>
    public enum eAusduennen
    {
      /// <summary>nicht ausduennen</summary>
      Keine = 0,
      /// <summary>im Grundriss ausduennen (Winkeltoleranz m_dMaxWkl)</summary>
      Grundriss = 1,
      /// <summary>als Raumkurve ausduennen (Toleranz m_dToleranz)</summary>
      Raumkurve = 2
    }
    #endregion

    #region Felder
    /// <summary>Layer der Ergebnislinien (leer = aktueller Layer)</summary>
    public string m_csLayer = string.Empty;
    /// <summary>Farbindex der Ergebnislinien</summary>
    public int m_nColorIndex = 256;
    /// <summary>Strichstaerke</summary>
    public double m_dPenWidth = 0.0;
    /// <summary>true = links vom Polygon versetzen</summary>
    public bool m_bDoLinksVomPolygon = true;
    /// <summary>Schrittweite</summary>
    public double m_dStep = 1.0;
    /// <summary>horizontaler Abstand</summary>
    public double m_dHorizDist = 1.0;
    /// <summary>vertikaler Abstand</summary>
    public double m_dVertDist = 0.0;
    /// <summary>Art des Ausduennens</summary>
    public eAusduennen m_eAusduennen = eAusduennen.Keine;
    /// <summary>maximaler Winkel beim Ausduennen im Grundriss</summary>
    public double m_dMaxWkl = 0.5;
    /// <summary>Toleranz</summary>
    public double m_dToleranz = 0.00001;
    /// <summary>Polygon (optional)</summary>
    public PolyLine3D m_clPoly = null;
    /// <summary>true = generalisieren</summary>
    public bool m_bGeneralisieren = false;
    /// <summary>Radius der Generalisierung</summary>
    public double m_dGeneralisierungsRadius = 0.01;
    #endregion
  }
}
