using aldenor.GEO;

namespace aldenor.TG
{
    /// <summary>
    /// Kreis im Grundriss: Mittelpunkt cp (Z ohne Bedeutung) und Radius rad.
    /// </summary>
    public class CIRCLE_2D
    {
        #region Variablen

        /// <summary>Radius.</summary>
        public double rad = 0.0;

        /// <summary>Mittelpunkt.</summary>
        public Point3D cp = new Point3D();

        #endregion Variablen
    }
}
