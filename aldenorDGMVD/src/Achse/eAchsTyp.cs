namespace aldenor.Achse
{
    /// <summary>
    /// Teilung einer Diagrammachse.
    /// </summary>
    public enum eAchsTyp
    {
        /// <summary>Lineare Teilung.</summary>
        Linear = 0
    }
}
