using aldenor.GEO;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace aldenor.VDRAW
{
  /// <summary>
  /// Momentaufnahme der Ansicht des aktiven Layouts (Mittelpunkt und Hoehe),
  /// um festzustellen, ob der Anwender die Ansicht veraendert hat.
  /// </summary>
  public class CL_VdView
  {
    #region Felder
    private Point3D m_clViewCenter = new Point3D();
    private double m_dViewSize = 0.0;
    #endregion

    #region Konstruktor
    /// <summary>
    /// Leere Ansicht.
    /// </summary>
    public CL_VdView()
    {
    }
    #endregion

    #region Eigenschaften
    /// <summary>Mittelpunkt der Ansicht</summary>
    public Point3D ViewCenter
    {
      get { return m_clViewCenter; }
    }

    /// <summary>Hoehe der Ansicht in Zeichnungseinheiten</summary>
    public double ViewSize
    {
      get { return m_dViewSize; }
    }
    #endregion

    #region Methoden
    /// <summary>
    /// Uebernimmt Mittelpunkt und Groesse der Ansicht des aktiven Layouts.
    /// </summary>
    public void GetActiveLayOut(vdDocument clVdDocument)
    {
      vdLayout clLayout = (clVdDocument == null) ? null : clVdDocument.ActiveLayOut;
      if (clLayout == null)
        return;
      m_clViewCenter = new Point3D(clLayout.ViewCenter.x, clLayout.ViewCenter.y, clLayout.ViewCenter.z);
      m_dViewSize = clLayout.ViewSize;
    }
    #endregion
  }
}
