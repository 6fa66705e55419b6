namespace aldenor.GEO
{
    /// <summary>
    /// Raster mit mehreren Horizonten (Schichten) über demselben Grundriss wie aldenorGridNet
    /// (Count_RX/Count_HY = Zellen). Der Horizont-Index k wählt die Schicht der Werte; die
    /// Lage der Knoten im Grundriss hängt nicht von ihm ab.
    /// </summary>
    public class aldenorGridNet3D : aldenorGridNet
    {
        #region Konstruktoren

        /// <summary>Leeres Raster.</summary>
        public aldenorGridNet3D()
        {
        }

        #endregion Konstruktoren

        #region Koordinaten

        /// <summary>Koordinaten des Knotens (iRX, jHY) im Horizont k; Z = Point_BottomLeft.Z.</summary>
        public void PunktKoordinaten(Point3D clPkt, int iRX, int jHY, int k)
        {
            PunktKoordinaten(clPkt, iRX, jHY);
        }

        /// <summary>Mittelpunkt der Zelle (iRX, jHY) im Horizont k; Z = Point_BottomLeft.Z.</summary>
        public void MidPoint(Point3D clPkt, int iRX, int jHY, int k)
        {
            MidPoint(clPkt, iRX, jHY);
        }

        #endregion Koordinaten
    }
}
