namespace aldenor.Achse
{
    /// <summary>
    /// Achsen eines Diagramms (X und Y). Hält keinen Zustand, daher dürfen Kopien (Clone eines
    /// Parametersatzes) dasselbe Objekt teilen, ohne voneinander abzuhängen.
    /// </summary>
    public class aldenorDiagramm
    {
        #region Konstruktoren

        /// <summary>Diagramm mit den Achstypen für X und Y (keine Datei liest sie wieder).</summary>
        public aldenorDiagramm(eAchsTyp eAchsTyp_X, eAchsTyp eAchsTyp_Y)
        {
        }

        #endregion Konstruktoren
    }
}
