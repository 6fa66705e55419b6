namespace aldenor.DGM_VD
{
    /// <summary>DGM_VD: welches DGM soll verwendet werden beim Öffnen des einer GeoDialogDgm</summary>
    public enum eSelectDGM
    {
        OnlyFromDrawing = 1,
        OnlyFromDrawingWithSaveAs = 2,
        FromDrawingOrDg1 = 3,
        FromDrawingOrDg1OrDg3 = 4,
        OnlyDg1 = 5,
        OnlyDg3 = 6
    }
}
