namespace aldenor.GEO
{
    /// <summary>
    /// Wert eines Rasterknotens: Value ist nur gültig, wenn Defined gesetzt ist.
    /// Ein struct, damit Rasterfelder ohne Einzelobjekte angelegt werden (Standard: 0, undefiniert).
    /// </summary>
    public struct aldenorGridNet_DataItem
    {
        /// <summary>Wert (Höhe) des Knotens.</summary>
        public double Value;

        /// <summary>TRUE, wenn der Knoten einen Wert hat.</summary>
        public bool Defined;
    }
}
