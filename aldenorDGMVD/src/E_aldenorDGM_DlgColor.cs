/*
 * Three display choices numbered 1 to 3, none at zero.
 */
namespace aldenor.DGM_VD
{
    public enum E_aldenorDGM_DlgColor
    {
        onlyContour = 1,
        onlyColorScale = 2,
        /// <summary>
        /// 3 equals onlyContour | onlyColorScale (1 | 2).
        /// </summary>
        ShowBoth = 3
    }
}
