/*
 * WPF-Dialog zum Laden, Speichern oder Ordnerwählen, ohne XAML im Code aufgebaut.
 * Ordnerpfad mit "Nach oben", Liste der Unterordner und der Dateien (nach Filter), Dateiname,
 * Filter, Version (aus der Liste in VDVersion: "Beschreibung|Muster|Beschreibung|Muster..."),
 * OK und Abbrechen. Nach OK liefert FileComplete den ganzen Pfad (bei Browse den Ordner), mit
 * DefaultExt, wenn AddExtension gesetzt ist und der Name keine Endung hat; FilterIndex ist
 * 1-basiert wie beim Windows-Dateidialog, VDVersion die gewählte Beschreibung.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace OBMENO_Explorer_WPF
{
    /// <summary>
    /// The constructor builds the whole layout, but the configuration properties are read only in
    /// the Loaded handler. Callers therefore set FileName, LoadSave, Filter, VDVersion and the rest
    /// before showing the window, and read FileComplete, FilterIndex and VDVersion after ShowDialog
    /// returns true.
    /// </summary>
    public class Transfer : Window
    {
        #region Membervariablen

        /// <summary>
        /// Folder whose content the list shows. It stays empty until Loaded calls OrdnerAnzeigen,
        /// and the filter handler relies on that emptiness to skip listing during setup. OK builds
        /// its result from this field, not from the folder text box.
        /// </summary>
        private string m_csAktOrdner = string.Empty;
        private string m_csFileComplete = string.Empty;
        /// <summary>
        /// File patterns kept parallel to the items of m_clCbFilter: the description at combo index
        /// i has its pattern at index i here.
        /// </summary>
        private List<string> m_vcsFilterMuster = new List<string>();

        private TextBox m_clEdtOrdner = new TextBox();
        private ListBox m_clLstEintraege = new ListBox();
        private TextBox m_clEdtDateiname = new TextBox();
        private ComboBox m_clCbFilter = new ComboBox();
        private ComboBox m_clCbVersion = new ComboBox();

        #endregion Membervariablen

        #region Konstruktor

        public Transfer()
        {
            Width = 560;
            Height = 440;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Grid clGrid = new Grid();
            clGrid.Margin = new Thickness(8);
            // Six rows: folder line, entry list, file name, filter, version and buttons. Only row
            // 1, the list, is star-sized, so it takes all extra height. Column 0 holds the labels
            // and column 1 stretches.
            for (int i = 0; i < 6; i++)
                clGrid.RowDefinitions.Add(new RowDefinition { Height = (i == 1) ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
            clGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            clGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            clGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            Button clButOben = new Button { Content = "Nach oben", Margin = new Thickness(4, 2, 0, 2), Padding = new Thickness(6, 0, 6, 0) };
            clButOben.Click += BUT_Oben_Click;
            m_clEdtOrdner.KeyDown += EDT_Ordner_KeyDown;
            Hinzufuegen(clGrid, new Label { Content = "Ordner:" }, 0, 0);
            Hinzufuegen(clGrid, m_clEdtOrdner, 0, 1);
            Hinzufuegen(clGrid, clButOben, 0, 2);

            m_clLstEintraege.MouseDoubleClick += LST_Eintraege_DoubleClick;
            m_clLstEintraege.SelectionChanged += LST_Eintraege_SelectionChanged;
            Hinzufuegen(clGrid, m_clLstEintraege, 1, 0);
            Grid.SetColumnSpan(m_clLstEintraege, 3);

            Hinzufuegen(clGrid, new Label { Content = "Dateiname:" }, 2, 0);
            Hinzufuegen(clGrid, m_clEdtDateiname, 2, 1);
            Grid.SetColumnSpan(m_clEdtDateiname, 2);

            m_clCbFilter.SelectionChanged += CB_Filter_SelectionChanged;
            Hinzufuegen(clGrid, new Label { Content = "Dateityp:" }, 3, 0);
            Hinzufuegen(clGrid, m_clCbFilter, 3, 1);
            Grid.SetColumnSpan(m_clCbFilter, 2);

            Hinzufuegen(clGrid, new Label { Content = "Version:" }, 4, 0);
            Hinzufuegen(clGrid, m_clCbVersion, 4, 1);
            Grid.SetColumnSpan(m_clCbVersion, 2);

            StackPanel clButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button clButOk = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            Button clButCancel = new Button { Content = "Abbrechen", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            clButOk.Click += BUT_Ok_Click;
            clButtons.Children.Add(clButOk);
            clButtons.Children.Add(clButCancel);
            Hinzufuegen(clGrid, clButtons, 5, 0);
            Grid.SetColumnSpan(clButtons, 3);

            Content = clGrid;
            // Setup runs on Loaded, so property values assigned after construction but before
            // showing are used.
            Loaded += Transfer_Loaded;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>Windows-Explorer-Modus des Aufrufers (nur gespeichert)</summary>
        public bool PC { get; set; }
        /// <summary>Vorgabe des Dateinamens</summary>
        public string FileName { get; set; }
        public DialogType LoadSave { get; set; }
        /// <summary>false: nur Ordner anzeigen</summary>
        public bool ShowFiles { get; set; }
        public string InitialDirectory { get; set; }
        public bool AddExtension { get; set; }
        /// <summary>Vor dem Öffnen die Versionsliste, nach OK die gewählte Version</summary>
        public string VDVersion { get; set; }
        public string Filter { get; set; }
        public string DefaultExt { get; set; }

        /// <summary>Ganzer Pfad der gewählten Datei bzw. der gewählte Ordner</summary>
        public string FileComplete
        {
            get { return m_csFileComplete; }
        }

        /// <summary>Gewählter Filter, 1-basiert</summary>
        public int FilterIndex
        {
            // Zero when no filter is selected (SelectedIndex -1); otherwise the position plus one,
            // so the second filter gives 2.
            get { return m_clCbFilter.SelectedIndex + 1; }
        }

        #endregion Properties

        #region Ereignismethoden

        private void Transfer_Loaded(object sender, RoutedEventArgs e)
        {
            // In Browse mode the file name box is disabled, because OK then returns the folder
            // only.
            m_clEdtDateiname.Text = FileName ?? string.Empty;
            bool bBrowse = (LoadSave == DialogType.Browse);
            m_clEdtDateiname.IsEnabled = !bBrowse;

            // Filter: Beschreibung und Muster wechseln sich ab
            string[] vcsTeile = (Filter ?? string.Empty).Split('|');
            // Entries are read as description|pattern pairs, and a trailing description without a
            // pattern is dropped: "Text|*.txt|Alle" yields one filter. Selecting index 0 below
            // fires CB_Filter_SelectionChanged, which does nothing yet because m_csAktOrdner is
            // still empty.
            for (int i = 0; i + 1 < vcsTeile.Length; i += 2)
            {
                m_clCbFilter.Items.Add(vcsTeile[i]);
                m_vcsFilterMuster.Add(vcsTeile[i + 1]);
            }
            if (m_clCbFilter.Items.Count > 0) m_clCbFilter.SelectedIndex = 0;

            // Versionen: nur die Beschreibungen
            string[] vcsVersionen = (VDVersion ?? string.Empty).Split('|');
            // Only the even positions (descriptions) are taken, and empty descriptions are left
            // out: "V1|a|V2|b" gives V1 and V2.
            for (int i = 0; i < vcsVersionen.Length; i += 2)
                if (vcsVersionen[i].Length > 0) m_clCbVersion.Items.Add(vcsVersionen[i]);
            if (m_clCbVersion.Items.Count > 0) m_clCbVersion.SelectedIndex = 0;

            string csOrdner = InitialDirectory;
            // A rooted FileName takes precedence over InitialDirectory as the start folder. A
            // missing or nonexistent folder falls back to the process's current directory.
            if (!string.IsNullOrEmpty(FileName) && System.IO.Path.IsPathRooted(FileName))
                csOrdner = System.IO.Path.GetDirectoryName(FileName);
            if (string.IsNullOrEmpty(csOrdner) || !Directory.Exists(csOrdner))
                csOrdner = Directory.GetCurrentDirectory();
            OrdnerAnzeigen(csOrdner);
        }

        private void BUT_Oben_Click(object sender, RoutedEventArgs e)
        {
            // GetParent returns null at a drive root, so the button then does nothing.
            DirectoryInfo clParent = Directory.GetParent(m_csAktOrdner);
            if (clParent != null) OrdnerAnzeigen(clParent.FullName);
        }

        private void EDT_Ordner_KeyDown(object sender, KeyEventArgs e)
        {
            // A typed path takes effect only on Enter and only if the folder exists. Until then
            // the text box can differ from m_csAktOrdner, which is what OK uses.
            if (e.Key == Key.Enter && Directory.Exists(m_clEdtOrdner.Text)) OrdnerAnzeigen(m_clEdtOrdner.Text);
        }

        private void CB_Filter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-lists the current folder with the new pattern; skipped while the dialog is still
            // loading.
            if (m_csAktOrdner.Length > 0) OrdnerAnzeigen(m_csAktOrdner);
        }

        private void LST_Eintraege_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when OrdnerAnzeigen clears the list, and the null check covers
            // that. Folder entries and Browse mode leave the file name untouched.
            string csEintrag = m_clLstEintraege.SelectedItem as string;
            if (csEintrag != null && !IstOrdnerEintrag(csEintrag) && LoadSave != DialogType.Browse)
                m_clEdtDateiname.Text = csEintrag;
        }

        private void LST_Eintraege_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            string csEintrag = m_clLstEintraege.SelectedItem as string;
            if (csEintrag == null) return;
            if (IstOrdnerEintrag(csEintrag))
                OrdnerAnzeigen(System.IO.Path.Combine(m_csAktOrdner, csEintrag.Substring(1, csEintrag.Length - 2)));
            else
                BUT_Ok_Click(sender, e);
        }

        private void BUT_Ok_Click(object sender, RoutedEventArgs e)
        {
            if (LoadSave == DialogType.Browse)
            {
                // Browse returns the folder currently shown and ignores the file name box.
                m_csFileComplete = m_csAktOrdner;
            }
            else
            {
                string csName = m_clEdtDateiname.Text.Trim();
                // An empty or blank name leaves the dialog open without any message.
                if (csName.Length == 0) return;
                // DefaultExt is appended with exactly one dot, and only if the name has no
                // extension. For example, "plan" with ".dgm" or "dgm" becomes "plan.dgm", while
                // "plan.txt" stays unchanged.
                if (AddExtension && !string.IsNullOrEmpty(DefaultExt) && !System.IO.Path.HasExtension(csName))
                    csName += "." + DefaultExt.TrimStart('.');
                string csDatei = System.IO.Path.Combine(m_csAktOrdner, csName);
                // Only Load requires the file to exist; Save accepts any name, including an
                // existing file.
                if (LoadSave == DialogType.Load && !File.Exists(csDatei))
                {
                    MessageBox.Show(this, "Die Datei existiert nicht:\r\n" + csDatei, Title);
                    return;
                }
                m_csFileComplete = csDatei;
                FileName = csDatei;
            }
            // From here on VDVersion holds the one chosen description, no longer the list given
            // before opening.
            if (m_clCbVersion.SelectedItem != null) VDVersion = (string)m_clCbVersion.SelectedItem;
            // Setting DialogResult closes a window shown with ShowDialog and makes ShowDialog
            // return true.
            DialogResult = true;
        }

        #endregion Ereignismethoden

        #region Hilfsmethoden

        private static void Hinzufuegen(Grid clGrid, UIElement clElement, int nZeile, int nSpalte)
        {
            Grid.SetRow(clElement, nZeile);
            Grid.SetColumn(clElement, nSpalte);
            clGrid.Children.Add(clElement);
        }

        private static bool IstOrdnerEintrag(string csEintrag)
        {
            // Folder entries are recognized only by the surrounding brackets that OrdnerAnzeigen
            // adds.
            return csEintrag.StartsWith("[") && csEintrag.EndsWith("]");
        }

        /// <summary>
        /// Zeigt die Unterordner ("[Name]") und, wenn ShowFiles, die Dateien des Filters an
        /// </summary>
        private void OrdnerAnzeigen(string csOrdner)
        {
            // The current folder is updated before listing, so it changes even if reading the
            // folder then fails.
            m_csAktOrdner = csOrdner;
            m_clEdtOrdner.Text = csOrdner;
            m_clLstEintraege.Items.Clear();
            // Access or I/O errors end the listing silently, leaving whatever entries were already
            // added.
            try
            {
                foreach (string csDir in Directory.GetDirectories(csOrdner))
                    m_clLstEintraege.Items.Add("[" + System.IO.Path.GetFileName(csDir) + "]");
                // Folders come first, in the order Directory.GetDirectories returns them. With
                // ShowFiles false the list stops here.
                if (!ShowFiles) return;

                // Without a selected filter every file matches. Each ';'-separated pattern is
                // searched separately, and the SortedSet merges duplicates case-insensitively and
                // sorts the names, so "*.png;*.PNG" lists each file once.
                string csMuster = (m_clCbFilter.SelectedIndex >= 0) ? m_vcsFilterMuster[m_clCbFilter.SelectedIndex] : "*.*";
                SortedSet<string> vcsDateien = new SortedSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string csEinzel in csMuster.Split(';'))
                    if (csEinzel.Trim().Length > 0)
                        foreach (string csDatei in Directory.GetFiles(csOrdner, csEinzel.Trim()))
                            vcsDateien.Add(System.IO.Path.GetFileName(csDatei));
                foreach (string csDatei in vcsDateien) m_clLstEintraege.Items.Add(csDatei);
            }
            catch (UnauthorizedAccessException) { }
            catch (IOException) { }
        }

        #endregion Hilfsmethoden
    }
}
