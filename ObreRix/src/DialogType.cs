namespace OBMENO_Explorer_WPF
{
    /// <summary>
    /// Art des Dialogs: Datei speichern, Datei laden oder Ordner wählen
    /// </summary>
    public enum DialogType
    {
        Save,
        Load,
        Browse
    }
}
