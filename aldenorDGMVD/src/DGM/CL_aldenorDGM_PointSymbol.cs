namespace aldenor.DGM
{
    /// <summary>
    /// DGM: Punktsymbol der Symboltabelle: Kennzeichen, Symbolname, Layer, Lage der Texte und Ausdehnung
    /// </summary>
    public class CL_aldenorDGM_PointSymbol
    {
        #region Konstruktor
        /// <summary>
        /// leeres Symbol: ohne Texte, ohne Ausdehnung, Layer ohne Zusatz
        /// </summary>
        public CL_aldenorDGM_PointSymbol()
        {
            Kennzeichen = string.Empty;
            InternalSymbolName = string.Empty;
            Layer = string.Empty;
            PositionPointNo = 0;
            PositionAttribute = 0;
        }
        #endregion Konstruktor

        #region Eigenschaften
        /// <summary>
        /// Kennzeichen (Code) des Symbols in der Koordinatendatei
        /// </summary>
        public string Kennzeichen { get; set; }

        /// <summary>
        /// Name des Symbols bzw. der Symboldatei (*.vdf)
        /// </summary>
        public string InternalSymbolName { get; set; }

        /// <summary>
        /// Layer-Zusatz für Symbol, Punktnummer, Höhe und Polylinie
        /// </summary>
        public string Layer { get; set; }

        /// <summary>
        /// Lage der Punktnummer: -1 = Attribut 0, -2 = Attribut 1, 0 = keine, &gt; 0 = Text an eDGM_PntSymAttrPosition
        /// </summary>
        public int PositionPointNo { get; set; }

        /// <summary>
        /// Lage der Höhe: -1 = Attribut 0, -2 = Attribut 1, 0 = keine, &gt; 0 = Text an eDGM_PntSymAttrPosition
        /// </summary>
        public int PositionAttribute { get; set; }

        /// <summary>Ausdehnung des Symbols nach rechts (bei Maßstab 1)</summary>
        public double Xplus { get; set; }

        /// <summary>Ausdehnung des Symbols nach oben (bei Maßstab 1)</summary>
        public double Yplus { get; set; }

        /// <summary>Ausdehnung des Symbols nach links (bei Maßstab 1)</summary>
        public double Xminus { get; set; }

        /// <summary>Ausdehnung des Symbols nach unten (bei Maßstab 1)</summary>
        public double Yminus { get; set; }
        #endregion Eigenschaften
    }
}
