namespace aldenor.GEO
{
    /// <summary>Schnittspur eines Profils (Polylinie); wird hier nur an das Raster durchgereicht.</summary>
    public class CL_aldenorProfilePoly : PolyLine3D
    {
    }
}
