using System;
using System.Windows.Forms;
using System.IO;

using System.Windows;
using System.Windows.Interop;
using OBMENO_Explorer_WPF;

namespace ObreRix
{
    /// <summary>
    /// The Explorer object displays dialog boxes that you can use to set options and open or save files.
    /// </summary>
    public class Explorer
    {

        // Constructor information http://msdn.microsoft.com/en-us/library/kcz0d9b7.aspx
        /// <summary>
        /// Initializes a new instance of the Explorer object.
        /// </summary>
        public Explorer()
        {
        }

        /// <summary>
        /// Gets or Sets whether the Windows default Save or Open dialog box is used. True is Windows Explorer, False is WPF
        /// </summary>
        public bool WindowsExplorer { get; set; }

        //the list of VD Dxf Versions, cultureInfo dependent
        public string VDVersionListe { get; set; }
        /// <summary>
        /// Gets or Sets whether Windows Save dialog box is used. True is Save, False is Open
        /// </summary>
        public bool Save { get; set; }

        /// <summary>
        /// Gets or Sets whether Folder browser is used instead of an Save or Open dialog box. True is Folder instead of dialog box
        /// </summary>
        public bool Browse { get; set; }

        /// <summary>
        /// Gets or Sets the title of the dialog box.
        /// </summary>
        public string Title { get; set; }

        // Filter option parsing information http://msdn.microsoft.com/en-us/library/3xcawte5(v=vs.80).aspx
        /// <summary>
        /// Gets or Sets the current file name filter string, which determines the choices that appear in the "Save as file type" or "Files of type" box in the dialog box.
        /// </summary>
        public string Filter { get; set; }

        /// <summary>
        /// Gets or Sets a string containing the full path of the file selected in a File Save or File Open dialog box
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or Sets a string containing the path of the selected file in a File Save or File Open dialog box
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// -1 marks that no filter index has been chosen yet; ShowDialog checks for it before
        /// passing the index on.
        /// </summary>
        internal int m_FilterIndex = -1;
        /// <summary>
        /// Gets or Sets the index of the filter currently selected in the file dialog box.
        /// </summary>
        public int FilterIndex
        {
            get
            {
                return m_FilterIndex;
            }
            set
            {
                m_FilterIndex = value;
            }
        }

        /// <summary>
        /// Gets or Sets the default extension (e.g., "vdml")
        /// </summary>
        public string DefaultExt { get; set; }

        /// <summary>
        /// Gets or Sets whether an extension is added to the file name if the user doesn't supply one
        /// </summary>
        public bool AddExtension { get; set; }

        /// <summary>
        /// Gets or Sets the initial directory displayed by the file dialog box
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// Gets or Sets the dxf version format
        /// </summary>
        public string VDVersion { get; set; }

        /// <summary>
        /// Gets or Sets the handle of the window that owns the dialog box
        /// </summary>
        public IntPtr ThisHandle { get; set; }

        /// <summary>
        /// Shows a common dialog box
        /// </summary>
        /// <returns>DialogResult.OK if positive action or DialogResult.Cancel if negative action</returns>
        public DialogResult ShowDialog()
        {
            DialogResult dr = DialogResult.Cancel;//negative return value
            // Set to a Save or Open dialog when the Windows file dialog is shown; both dialogs are
            // disposed on every way out.
            FileDialog ofd = null;
            FolderBrowserDialog fdb = new FolderBrowserDialog();
            try
            {
                // The default is written back to the property, so it stays set for later calls.
                if (string.IsNullOrEmpty(InitialDirectory))
                {
                    InitialDirectory = "C:\\";
                }
                if (WindowsExplorer)
                {
                    if (Browse)
                    {
                        fdb.Description = Title;
                        fdb.SelectedPath = InitialDirectory;
                        fdb.ShowNewFolderButton = true;
                        if (fdb.ShowDialog() == DialogResult.OK)
                        {
                            dr = DialogResult.OK;
                            FilePath = fdb.SelectedPath;
                        }
                        else
                        { return DialogResult.Cancel; }
                    }
                    else
                    {
                        if (Save)
                        {
                            ofd = new SaveFileDialog();
                        }
                        else
                        {
                            ofd = new OpenFileDialog();
                        }

                        ofd.Title = Title;
                        ofd.Filter = VDVersionListe;
                        ofd.InitialDirectory = InitialDirectory;
                        ofd.FileName = FileName;
                        // This replaces the list assigned above, so the dialog shows the Filter
                        // entries.
                        ofd.Filter = Filter;
                        // -1 means no index was set, so the dialog keeps its own default selection.
                        if (m_FilterIndex != -1)
                        {
                            ofd.FilterIndex = m_FilterIndex;
                        }
                        ofd.AddExtension = this.AddExtension;
                        ofd.InitialDirectory = InitialDirectory;

                    

                        if (ofd.ShowDialog() == DialogResult.OK)
                        {//positive return value
                            dr = DialogResult.OK;
                            FileName = ofd.FileName;

                            // For a root such as "C:\" GetDirectoryName returns null.
                            FilePath = System.IO.Path.GetDirectoryName(FileName);

                            m_FilterIndex = ofd.FilterIndex;
                            if (VDVersionListe != null)
                            {
                                string[] parts = VDVersionListe.Split('|');

                                // FilterIndex is 1-based and each filter entry takes two '|' parts, a
                                // description and a pattern, so entry n's description is part (n-1)*2;
                                // index 3 reads parts[4]. The index chosen against Filter is applied
                                // to VDVersionListe, so the two lists are read as having matching
                                // entries.
                                if (parts[(ofd.FilterIndex - 1) * 2].StartsWith("DXF"))
                                {
                                    // VDVersion changes only when that description starts with "DXF";
                                    // otherwise it keeps its earlier value.
                                    VDVersion = parts[(ofd.FilterIndex - 1) * 2];
                                }
                            }


                        }
                        else
                        { return DialogResult.Cancel; }
                    }

                }
                else
                {
                    Transfer transferDialog = new Transfer();
                    WindowInteropHelper helper = new WindowInteropHelper(transferDialog);
                    // The host window handle becomes the owner, so the WPF dialog stays over that
                    // window.
                    helper.Owner = ThisHandle;
                    // This branch runs only when WindowsExplorer is false, so PC is always false here.
                    transferDialog.PC = WindowsExplorer;
                    transferDialog.FileName = FileName;
                    transferDialog.Topmost = true;
                    if (string.IsNullOrEmpty(transferDialog.FileName))
                    {
                        // With no name given, the custom dialog starts with this default file name.
                        transferDialog.FileName = "VectorDraw.dxf";
                    }

                    transferDialog.LoadSave = Save ? DialogType.Save : DialogType.Load;
                    if (Browse)
                    {
                        // Browse overrides Save and Load.
                        transferDialog.LoadSave = DialogType.Browse;
                    
                    }
                    transferDialog.ShowFiles = !Browse;
                    transferDialog.InitialDirectory = InitialDirectory;
                    // The custom dialog always adds an extension, whatever AddExtension is set to.
                    transferDialog.AddExtension = true;
                    // The custom dialog gets the version list through its VDVersion property, and its
                    // VDVersion is read back as the chosen version.
                    transferDialog.VDVersion = VDVersionListe;
                    transferDialog.Title = Title;
                    transferDialog.Filter = Filter;
                    transferDialog.DefaultExt = DefaultExt;
                
                
                    // ShowDialog returns null or false when the dialog is closed without confirming.
                    // Both lead to Cancel, and no property is updated.
                    if (transferDialog.ShowDialog() == true)
                    { dr = DialogResult.OK; }
                    else { return dr; }
                    FileName = transferDialog.FileComplete;
                    VDVersion = transferDialog.VDVersion;
                    m_FilterIndex = transferDialog.FilterIndex;
                    FilePath = System.IO.Path.GetDirectoryName(FileName);
                    if (Browse)
                    {
                        // When browsing for a folder, the whole result is the folder, so it replaces
                        // the parent directory set above.
                        FilePath = transferDialog.FileComplete;
                    }
                }

                return dr;
            }
            finally
            {
                if (ofd != null) ofd.Dispose();
                fdb.Dispose();
            }
        }
    }
}
