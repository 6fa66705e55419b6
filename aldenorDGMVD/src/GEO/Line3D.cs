namespace aldenor.GEO
{
    /// <summary>
    /// Strecke im Raum von Pkt0 nach Pkt1. bUndef markiert eine Strecke ohne gültige Lage
    /// (sie wird nicht gezeichnet).
    /// </summary>
    public class Line3D
    {
        #region Variablen

        /// <summary>Anfangspunkt.</summary>
        public Point3D Pkt0 = new Point3D();

        /// <summary>Endpunkt.</summary>
        public Point3D Pkt1 = new Point3D();

        /// <summary>TRUE, wenn die Strecke undefiniert ist.</summary>
        public bool bUndef = false;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Strecke aus Kopien der beiden Punkte.</summary>
        public Line3D(Point3D clPkt0, Point3D clPkt1)
        {
            Pkt0.Set(clPkt0);
            Pkt1.Set(clPkt1);
        }

        #endregion Konstruktoren
    }
}
