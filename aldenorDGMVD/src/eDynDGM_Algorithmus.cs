/*
 * Two algorithm choices starting at 1, so default zero matches neither.
 */
namespace aldenor.DGM_VD
{
    public enum eDynDGM_Algorithmus
    {
        Using_DGM = 1,
        Using_Grid2D = 2,
    }
}
