namespace aldenor.Achse
{
    /// <summary>
    /// Achsen eines Diagramms (X und Y). Unveränderlich: die Achstypen werden nur im
    /// Konstruktor gesetzt, daher dürfen Kopien (Clone eines Parametersatzes) dasselbe Objekt
    /// teilen, ohne voneinander abzuhängen.
    /// </summary>
    public class aldenorDiagramm
    {
        #region Variablen

        private readonly eAchsTyp m_eAchsTyp_X;
        private readonly eAchsTyp m_eAchsTyp_Y;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>Diagramm mit den Achstypen für X und Y.</summary>
        public aldenorDiagramm(eAchsTyp eAchsTyp_X, eAchsTyp eAchsTyp_Y)
        {
            m_eAchsTyp_X = eAchsTyp_X;
            m_eAchsTyp_Y = eAchsTyp_Y;
        }

        #endregion Konstruktoren

        #region Eigenschaften

        /// <summary>Achstyp der X-Achse.</summary>
        public eAchsTyp AchsTyp_X
        {
            get { return m_eAchsTyp_X; }
        }

        /// <summary>Achstyp der Y-Achse.</summary>
        public eAchsTyp AchsTyp_Y
        {
            get { return m_eAchsTyp_Y; }
        }

        #endregion Eigenschaften
    }
}
