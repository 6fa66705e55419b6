namespace aldenor.GEO
{
    /// <summary>Schnittspur eines Profils; wird hier nur an das Raster durchgereicht.</summary>
    public class CL_aldenorProfilePoly
    {
    }
}
