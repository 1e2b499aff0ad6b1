/*
 * Collects the settings for two engine stages, building a spectral library and searching
 * glycopeptide spectra against it, and writes them as key=value lines to a .param file. The engine
 * then runs as a separate process on a worker thread, and its output is streamed into the console
 * box. Two flags, m_bConstruction and m_bSearch, mirror the two stage check boxes. They decide
 * which controls are enabled, which checks run and which keys are written. A run always goes
 * IsInputFull, then IsInputValid, then SaveParameters, then pMatchGlycoRun, and Open_Click reads
 * the same file layout back into the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Windows.Threading;
using System.Collections;
using System.Windows.Forms;

namespace pMatchGlyco_1._1
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Holds the worker thread for the current engine run. RunButton_Click tests IsAlive on it
        /// so that only one run goes at a time, and pMatchGlycoRun replaces it with a new thread
        /// for each run.
        /// </summary>
        private System.Threading.Thread engineThread;
        public MainWindow()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sets the start-up values. The two flags are assigned directly as well as through the
        /// check boxes, because a Checked event fires only when IsChecked changes, so the flags
        /// hold true whether or not the handlers run here.
        /// </summary>
        private void Window_loaded(object sender, RoutedEventArgs e)
        {
            //Construction pMatchGlyco Lib
             ConstructLibraryCheckBox.IsChecked=true;
             m_bConstruction = true;
            //Identifications
              SpecListFormatComboBox.SelectedIndex = 0;
            //Library Construction Parameters
              ProductTolUnitComboBox.SelectedIndex = 0;
              // These defaults already pass IsInputValid: theta 0.5 and the relative intensity 0.4
              // below both lie in [0,1], and the library and result names end in ".pmlib" and
              // ".txt".
              ThetaTextBox.Text = "0.5";
            //Library Query Parameters
              FormatComboBox.SelectedIndex = 0;
            //Library File Output
              LibNameTextBox.Text = "Output.pmlib";
            //Library Query Parameters2
              LibNameTextBox2.Text = "Output.pmlib";
            //De-gly peptide query setting
              IdentifyGlycopeptideCheckBox.IsChecked = true;
              m_bSearch = true;
            //Y Ion Add
              RelativeIntensityTextBox.Text = "0.4";
            //SearchParameters
              PrecursorTolUnitComboBox.SelectedIndex = 1;
              ProductTolUnitComboBox2.SelectedIndex = 0;

              MinPepIonTextBox.Text = "3";
            //gly peptide query setting
              FormatComboBox2.SelectedIndex = 0;
            //Result set
              FileNameTextBox.Text = "Result.txt";
        }
        /// <summary>
        /// Keeps m_bConstruction in step with the box and enables the construction controls. The
        /// flag then decides whether IsInputFull and IsInputValid check those fields and whether
        /// SaveParameters writes their keys.
        /// </summary>
        private void ConstructLibraryCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            m_bConstruction = true;
            change_with_do_construction();
        }

        /// <summary>
        /// Unticking disables the construction controls but keeps their contents, and
        /// SaveParameters then writes only "construction=no" for that section.
        /// </summary>
        private void ConstructLibraryCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            m_bConstruction = false;
            change_with_do_construction();
        }

        private void addSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            const string prefix = "Identification Files";
            string formatText;
            int formatIdx = SpecListFormatComboBox.SelectedIndex;
            if (formatIdx == 0) { formatText = "txt"; }
            else { formatText = "txt"; }
            AddSpecificFormatFileListToListBox(prefix, formatText, SpecListListBox);
        }
        private void removeSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is the first selected entry, and each removal shrinks SelectedItems, so
            // the loop ends once every selected entry is gone. Removing by value is enough here
            // because AddSpecificFormatFileListToListBox never adds the same path twice.
            while (SpecListListBox.SelectedItems.Count > 0)
            {
                SpecListListBox.Items.Remove(SpecListListBox.SelectedItem);
            }
        }
        private void clearSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            // Empties the identification list. IsInputFull then rejects a run while construction
            // is enabled until a file is added again.
            SpecListListBox.Items.Clear();
        }
        private void addDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            const string prefix = "MS/MS Spectra";
            // The filter extension is the combo box's displayed text, so the dialog lists only
            // files of the format picked there.
            string formatText = FormatComboBox.Text;
            AddSpecificFormatFileListToListBox(prefix, formatText, DataFileListListBox);
        }

        private void removeDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected spectra in the same way as the identification list above.
            while (DataFileListListBox.SelectedItems.Count > 0)
            {
                DataFileListListBox.Items.Remove(DataFileListListBox.SelectedItem);
            }
        }
        private void clearDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            DataFileListListBox.Items.Clear();
        }
        /// <summary>
        /// While search is enabled, every edit to the construction library name is copied into the
        /// search library name, so both stages point at the same file until the user changes the
        /// second box.
        /// </summary>
        private void LibNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_bSearch)
            {
                LibNameTextBox2.Text = LibNameTextBox.Text;
            }
        }
        /// <summary>
        /// The chosen folder goes into both the construction and the search library path, so the
        /// two stages share it. Cancelling the dialog leaves both boxes unchanged.
        /// </summary>
        private void LibPathButton_Click(object sender, RoutedEventArgs e)
        {

            FolderBrowserDialog LibPathFolder = new FolderBrowserDialog();
            LibPathFolder.Description = "Select the directory that you want to use as spectral library path: ";
            if (LibPathFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = LibPathFolder.SelectedPath;
                LibPathTextBox.Text = path;
                LibPathTextBox2.Text = path;
            }
        }

        /// <summary>
        /// Ticking search also ticks every Y-ion and motif box through change_with_do_search, which
        /// replaces whatever choice the user had made there before.
        /// </summary>
        private void IdentifyGlycopeptideCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            m_bSearch = true;
            change_with_do_search();
        }

        /// <summary>
        /// Unticking search disables the search controls and unticks all six Y-ion boxes and all
        /// four motif boxes.
        /// </summary>
        private void IdentifyGlycopeptideCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            m_bSearch = false;
            change_with_do_search();
        }
        /// <summary>
        /// Sets only the search library path, while LibPathButton_Click sets both paths.
        /// </summary>
        private void LibPathButton2_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog LibPathFolder = new FolderBrowserDialog();
            LibPathFolder.Description = "Select the spectral library path: ";
            if (LibPathFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = LibPathFolder.SelectedPath;
                LibPathTextBox2.Text = path;
            }
        }
        private void addDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            const string prefix = "MS/MS Spectra";
            string formatText = FormatComboBox2.Text;
            AddSpecificFormatFileListToListBox(prefix, formatText, DataFileListListBox2);
        }
        private void removeDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            // Removes the selected query spectra one at a time until none is selected, the same as
            // the other lists.
            while (DataFileListListBox2.SelectedItems.Count > 0)
            {
                DataFileListListBox2.Items.Remove(DataFileListListBox2.SelectedItem);
            }
        }
        private void clearDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            DataFileListListBox2.Items.Clear();
        }

        /// <summary>
        /// Picks the folder for the result file. SaveParameters later joins it with FileNameTextBox
        /// into output_result_filename.
        /// </summary>
        private void FilePathButton_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog FilePathFolder = new FolderBrowserDialog();
            FilePathFolder.Description = "Select the result path: ";
            if (FilePathFolder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = FilePathFolder.SelectedPath;
                FilePathTextBox.Text = path;
            }
        }

        /// <summary>
        /// Opens a multi-select file dialog that shows a single extension and appends the picked
        /// files to the given list box. Example: the prefix "MS/MS Spectra" with formatText "mgf"
        /// gives the filter "MS/MS Spectra|*.mgf". Picking a.mgf in two separate dialogs leaves
        /// only one entry, and cancelling adds nothing.
        /// </summary>
        private void AddSpecificFormatFileListToListBox(string prefix, string formatText, System.Windows.Controls.ListBox fileListBox)
        {
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Multiselect = true;
            openFileDlg.Filter = prefix + "|*." + formatText;
            if (System.Windows.Forms.DialogResult.OK == openFileDlg.ShowDialog())
            {
                foreach (string filename in openFileDlg.FileNames)
                {
                    // IndexOf returns -1 only when no existing item equals this path string, so a
                    // path that is already listed is skipped.
                    if (fileListBox.Items.IndexOf(filename) == -1)
                    {
                        fileListBox.Items.Add(filename);
                    }
                }
            }
        }
        /// <summary>
        /// Path of the parameter file chosen in a save dialog. SaveParameters writes to it, and
        /// redirectCMD sends it to the engine from the worker thread.
        /// </summary>
        private string m_strParamFile { get; set; }
        /// <summary>
        /// Mirrors ConstructLibraryCheckBox. IsInputFull, IsInputValid, SaveParameters and
        /// change_with_do_construction read it.
        /// </summary>
        private bool m_bConstruction { get; set; }
        /// <summary>
        /// Mirrors IdentifyGlycopeptideCheckBox. Besides the checks and the save, it decides
        /// whether LibNameTextBox_TextChanged copies the library name into the search section.
        /// </summary>
        private bool m_bSearch { get; set; }

        /// <summary>
        /// Clears the console and resets the status text. updateTb changes the status again once
        /// engine output arrives.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            ConsoleTextBox.Clear();
            StatusBarTextBlock.Text = "Ready";
        }
        private void RunButton_Click(object sender, RoutedEventArgs e)
        {
            // A click while an engine run is still going starts no second one.
            if (engineThread != null && engineThread.IsAlive) return;
            // The completeness check runs first, so an empty field gets its own "There is no"
            // message before IsInputValid tries to parse it. Each check returns "" when all is
            // well and otherwise the first problem it finds.
            try
            {
                StatusBarTextBlock.Text = "Ready";
                string warn_msg = IsInputFull();
                if (warn_msg.Length > 0) { ShowWarning(warn_msg); return; }
                warn_msg = IsInputValid();
                if (warn_msg.Length > 0) { ShowWarning(warn_msg); return; }

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "pMatchGlyco parameter|*.param";
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    m_strParamFile = sfd.FileName;
                    // The engine runs only on a saved parameter file; a cancelled dialog or a
                    // failed save ends the run here.
                    if (SaveParameters()) pMatchGlycoRun();
                }
            }
            catch (Exception ex)
            {
                // Catches exceptions raised on the UI thread during the checks, the dialog or the
                // save. Exceptions inside redirectCMD belong to the worker thread and do not reach
                // this handler.
                System.Windows.MessageBox.Show("ERROR RUNNING THE PROGRAM.\n" + ex.Message);
            }


        }
        /// <summary>
        /// Empties the console before the new run's output arrives. It then starts redirectCMD on a
        /// new thread, because that method blocks on the engine's output until the engine ends, and
        /// running it on the UI thread would freeze the window.
        /// </summary>
        private void pMatchGlycoRun()
        {
            ConsoleTextBox.Text = "";
            engineThread = new Thread(new ThreadStart(redirectCMD));
            engineThread.Start();
        }
        /// <summary>
        /// Runs on the worker thread. It starts the engine with its three standard streams
        /// redirected and sends the parameter file path on standard input. Each output line is then
        /// passed to the console through the dispatcher, because the TextBox belongs to the UI
        /// thread and may only be changed there. The method returns after the engine has exited.
        /// </summary>
        private void redirectCMD()
        {
            // The executable is looked for in the current working directory. If it is not there, a
            // message box is shown and no process is started.
            if (!System.IO.File.Exists(System.Environment.CurrentDirectory + "\\pMatchGlyco_Core.exe"))
            {
                System.Windows.Forms.MessageBox.Show("Please make sure \"pMatchGlyco_Core.exe\" under the start up path!", "Error");
                return;
            }
            Process process = new Process();
            process.StartInfo.FileName = "pMatchGlyco_Core.exe";
            // Redirecting the standard streams requires UseShellExecute to be false.
            // CreateNoWindow keeps a separate console window from appearing.
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            // BeginInvoke queues updateTb on the UI thread and returns at once, so the worker
            // keeps reading while lines are shown in the order they were queued.
            Action<System.Windows.Controls.TextBox, string> updateTextBox = updateTb;
            // Standard error is read as it arrives and shown with the output, so a full error
            // pipe cannot stall the engine.
            process.ErrorDataReceived += (sender, e) => { if (e.Data != null) ConsoleTextBox.Dispatcher.BeginInvoke(updateTextBox, ConsoleTextBox, e.Data + "\r\n"); };
            // Starts asynchronous reading of standard error. The handler above is attached before
            // this call, so no error line is missed.
            process.BeginErrorReadLine();

            // RunButton_Click starts this only after the parameter file is saved.
            process.StandardInput.WriteLine(m_strParamFile);// echo print in output

            StreamReader sr = process.StandardOutput;

            // The first line the engine prints is read and dropped, so it never reaches the
            // console. The loop below shows every later line.
            string line = sr.ReadLine();

            while (!sr.EndOfStream)
            {
                // ReadLine strips the line break, so it is added back before the line is queued;
                // otherwise the lines would run together in the console.
                line = sr.ReadLine() + "\r\n";
                ConsoleTextBox.Dispatcher.BeginInvoke(updateTextBox, ConsoleTextBox, line);
            }

            // Standard output has ended by this point. WaitForExit then waits for the process
            // itself to finish before its resources and the reader are released.
            process.WaitForExit();
            process.Close();
            sr.Close();
        }
        /// <summary>
        /// Runs on the UI thread through BeginInvoke. It appends the text and scrolls to it, then
        /// sets the status from keywords in that line.
        /// </summary>
        private void updateTb(System.Windows.Controls.TextBox tb, string text)
        {
            tb.Text += text;
            tb.ScrollToEnd();
            // The keyword tests are case-sensitive and the first match wins. "Search Finish" sets
            // "Searching", "finished" matches none of them, and a line with no keyword leaves the
            // status as it was.
            if (text.Contains("Constructing")) StatusBarTextBlock.Text = "Construction";
            else if (text.Contains("Search")) StatusBarTextBlock.Text = "Searching";
            else if (text.Contains("Finish")) StatusBarTextBlock.Text = "Finish!";

        }

        /// <summary>
        /// Loads a .param file into the form. Every line is read, only key=value lines are kept,
        /// all fields are reset with SetDefaultParam, and each control is then set from its key.
        /// Every key the chosen sections use must be present: a missing key makes the dictionary
        /// lookup throw KeyNotFoundException, a repeated key makes Add throw ArgumentException, and
        /// this handler catches neither.
        /// </summary>
        private void Open_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            System.Collections.ArrayList linearray = new System.Collections.ArrayList();
            openFileDialog1.DefaultExt = ".param";
            openFileDialog1.Filter = "pMatchGlyco task | *.param|All files (*.*)|*.*";

            // The WPF dialog returns a nullable bool, and only true, from OK, goes on to load the
            // file.
            if ((bool)openFileDialog1.ShowDialog())
            {
                using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        linearray.Add(line);
                    }
                }
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (string ele in linearray)
                {
                    // Trimming first lets indented lines and lines with trailing tabs parse. A
                    // blank line becomes empty and is skipped before Substring(0, 1) runs, so that
                    // call never sees an empty string.
                    string line = ele.Trim(new Char[] { '\r', '\n', '\t', ' ' });
                    // Lines starting with '#' are comments, and lines starting with '[' are
                    // section headers such as "[search]". Headers are dropped, so the keys of both
                    // sections share one dictionary.
                    if (!line.Equals(string.Empty) && line.Substring(0, 1) != "#" && line.Substring(0, 1) != "[" && line.IndexOf('=') != -1)
                    {
                        // Only the first '=' splits, so a value that itself contains '=' is kept
                        // whole.
                        string[] pair = line.Split(new char[] { '=' }, 2);
                        // Example: " theta = 0.5 " gives the key "theta" and the value "0.5". Keys
                        // keep their case, so a line written as "Theta=0.5" would not be found by
                        // dic["theta"].
                        string key = pair[0].Trim(new Char[] { '\r', '\n', '\t', ' ' });
                        string value = pair[1].Trim(new Char[] { '\r', '\n', '\t', ' ' });
                        dic.Add(key, value);
                    }
                }
                // Resetting first means that controls a section does not set keep their defaults,
                // and the list boxes start empty, so loaded file names do not pile on top of old
                // ones. It also ticks both stage boxes before the file's yes/no values are
                // applied.
                SetDefaultParam();
                // The value is upper-cased before it is compared, so "yes", "Yes" and "YES" all
                // match. Any other value leaves the box ticked as SetDefaultParam left it.
                switch (dic["construction"].ToUpper())
                {
                    case "YES":
                        ConstructLibraryCheckBox.IsChecked = true;
                        // An unrecognised format name leaves the index at 0, as SetDefaultParam
                        // set it.
                        switch (dic["identification_format"].ToUpper())
                        {
                            case ("PBUILD"):
                                SpecListFormatComboBox.SelectedIndex = 0;
                                break;
                            case ("TAB-TXT"):
                                SpecListFormatComboBox.SelectedIndex = 1;
                                break;
                            case ("MAXQUANT"):
                                SpecListFormatComboBox.SelectedIndex = 2;
                                break;
                        }
                        DelModTextBox.Text = dic["modification_remove"];
                        // Convert.ToInt32 throws FormatException when the value is not a whole
                        // number. The file keys are numbered from 1: identification_number=2 reads
                        // identification_filename_1 and identification_filename_2, the same
                        // numbering SaveParameters writes. A count of 0 or less adds nothing.
                        int identification_filenumber = Convert.ToInt32(dic["identification_number"]);
                        if (identification_filenumber > 0)
                        {
                            System.Collections.ArrayList identificationFilenameArray = new System.Collections.ArrayList();
                            for (int i = 0; i < identification_filenumber; i++)
                            {
                                identificationFilenameArray.Add(dic["identification_filename_" + (i + 1)]);
                            }
                            foreach (string file in identificationFilenameArray)
                            {
                                SpecListListBox.Items.Add(file);
                            }
                        }
                        // The dataset paths follow the same scheme, library_dataset_pathname_1 up
                        // to the count.
                        int library_datasetnumber = Convert.ToInt32(dic["library_dataset_number"]);
                        switch (dic["library_dataset_format"].ToUpper())
                        {
                            case ("MGF"):
                                FormatComboBox.SelectedIndex = 0;
                                break;
                            default:
                                break;
                        }
                        DataFileListListBox.Items.Clear();
                        if (library_datasetnumber > 0)
                        {
                            System.Collections.ArrayList libDataSetPathNameArray = new System.Collections.ArrayList();
                            for (int i = 0; i < library_datasetnumber; i++)
                            {
                                libDataSetPathNameArray.Add(dic["library_dataset_pathname_" + (i + 1)]);
                            }
                            foreach (string file in libDataSetPathNameArray)
                            {
                                DataFileListListBox.Items.Add(file);
                            }
                        }
                        // "da" selects index 0 and "ppm" index 1. Any other value keeps index 0
                        // from SetDefaultParam.
                        switch (dic["library_product_ion_unit"].ToUpper())
                        {
                            case ("DA"):
                                ProductTolUnitComboBox.SelectedIndex = 0;
                                break;
                            case ("PPM"):
                                ProductTolUnitComboBox.SelectedIndex = 1;
                                break;
                            default:
                                break;
                        }
                        ProductTolTextBox.Text = dic["library_product_ion_tolerance"];
                        ThetaTextBox.Text = dic["theta"];

                        // Every Y-ion box is unticked first, so only the ions the file lists end
                        // up ticked.
                        Y0CheckBox.IsChecked = false;
                        Y1CheckBox.IsChecked = false;
                        Y2CheckBox.IsChecked = false;
                        Y3CheckBox.IsChecked = false;
                        Y4CheckBox.IsChecked = false;
                        Y5CheckBox.IsChecked = false;
                        // The list is split on commas and each item is trimmed, so "Y0, Y2" ticks
                        // Y0 and Y2. Unlike the yes/no values, these names are matched
                        // case-sensitively, so "y0" ticks nothing.
                        string added_Y_ions = dic["added_Y_ions"];
                        string[] addlist = added_Y_ions.Split(',');
                        foreach (string para in addlist)
                        {
                            string tmppara = para.Trim();
                            if (string.Equals(tmppara, "Y0"))
                            {
                                Y0CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "Y1"))
                            {
                                Y1CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "Y2"))
                            {
                                Y2CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "Y3"))
                            {
                                Y3CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "Y4"))
                            {
                                Y4CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "Y5"))
                            {
                                Y5CheckBox.IsChecked = true;
                            }
                        }
                        RelativeIntensityTextBox.Text = dic["Y_ion_relative_intensity"];

                        // The motif boxes are unticked first in the same way.
                        NXC_CheckBox.IsChecked = false;
                        NXS_CheckBox.IsChecked = false;
                        NXT_CheckBox.IsChecked = false;
                        NXV_CheckBox.IsChecked = false;
                        // Motifs are parsed the same way; "NXS,NXT" ticks those two boxes and
                        // leaves the other two unticked.
                        string N_glycan_motifs = dic["N_glycan_motifs"];
                        string[] nlist = N_glycan_motifs.Split(',');
                        foreach (string para in nlist)
                        {
                            string tmppara = para.Trim();
                            if (string.Equals(tmppara, "NXC"))
                            {
                                NXC_CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "NXS"))
                            {
                                NXS_CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "NXT"))
                            {
                                NXT_CheckBox.IsChecked = true;
                            }
                            if (string.Equals(tmppara, "NXV"))
                            {
                                NXV_CheckBox.IsChecked = true;
                            }
                        }

                        DatabasePathTextBox.Text = dic["protein_database"];
                        string library_path_file = dic["output_speclib_filename"];
                        // Splits the stored path at its last backslash into folder and name.
                        // Example: "C:\lib\Output.pmlib" gives index 6, the folder "C:\lib" and
                        // the name "Output.pmlib", which reverses how SaveParameters joins them.
                        // The value must contain a backslash: with none, LastIndexOf gives -1 and
                        // Substring(0, -1) throws ArgumentOutOfRangeException.
                        int lib_name_index = library_path_file.LastIndexOf("\\");
                        LibPathTextBox.Text = library_path_file.Substring(0, lib_name_index);
                        // While search is enabled, this assignment also copies the name into
                        // LibNameTextBox2 through LibNameTextBox_TextChanged. The search section
                        // below sets that box again from input_speclib_filename when search is
                        // "yes".
                        LibNameTextBox.Text = library_path_file.Substring(lib_name_index + 1, library_path_file.Length - lib_name_index - 1);
                        break;
                    case "NO":
                        // Unticking runs ConstructLibraryCheckBox_Unchecked, which clears
                        // m_bConstruction and disables the construction controls.
                        ConstructLibraryCheckBox.IsChecked = false;
                        break;
                    default:
                        break;
                }
                switch (dic["search"].ToUpper())
                {
                    case ("YES"):
                        IdentifyGlycopeptideCheckBox.IsChecked = true;
                        string library_path_file = dic["input_speclib_filename"];
                        // Same folder and name split as for the output library, with the same need
                        // for at least one backslash in the value.
                        int lib_name_index = library_path_file.LastIndexOf("\\");
                        LibPathTextBox2.Text = library_path_file.Substring(0, lib_name_index);
                        LibNameTextBox2.Text = library_path_file.Substring(lib_name_index + 1, library_path_file.Length - lib_name_index - 1);
                        switch (dic["query_dataset_format"].ToUpper())
                        {
                            case ("MGF"):
                                FormatComboBox2.SelectedIndex = 0;
                                break;
                            default:
                                break;
                        }
                        // Same numbering as the other lists: query_dataset_pathname_1 up to
                        // query_dataset_number. The list box was emptied by SetDefaultParam.
                        int query_datasetnumber = Convert.ToInt32(dic["query_dataset_number"]);
                        if (query_datasetnumber > 0)
                        {
                            System.Collections.ArrayList queryDataSetPathNameArray = new System.Collections.ArrayList();
                            for (int i = 0; i < query_datasetnumber; i++)
                            {
                                queryDataSetPathNameArray.Add(dic["query_dataset_pathname_" + (i + 1)]);
                            }
                            foreach (string file in queryDataSetPathNameArray)
                            {
                                DataFileListListBox2.Items.Add(file);
                            }
                        }
                        // "da" selects index 0 and "ppm" index 1. Any other value keeps index 1
                        // from SetDefaultParam.
                        switch (dic["query_precursor_ion_unit"].ToUpper())
                        {
                            case ("DA"):
                                PrecursorTolUnitComboBox.SelectedIndex = 0;
                                break;
                            case ("PPM"):
                                PrecursorTolUnitComboBox.SelectedIndex = 1;
                                break;
                            default:
                                break;
                        }
                        PrecursorTolTextBox.Text = dic["query_precursor_ion_tolerance"];
                        switch (dic["query_product_ion_unit"].ToUpper())
                        {
                            case ("DA"):
                                ProductTolUnitComboBox2.SelectedIndex = 0;
                                break;
                            case ("PPM"):
                                ProductTolUnitComboBox2.SelectedIndex = 1;
                                break;
                            default:
                                break;
                        }
                        ProductTolTextBox2.Text = dic["query_product_ion_tolerance"];
                        MinPepIonTextBox.Text = dic["minimal_peptide_ions"];
                        string result_path_file = dic["output_result_filename"];
                        // Example: "D:\out\Result.txt" fills the folder box with "D:\out" and the
                        // name box with "Result.txt".
                        int result_name_index = result_path_file.LastIndexOf("\\");
                        FilePathTextBox.Text = result_path_file.Substring(0, result_name_index);
                        FileNameTextBox.Text = result_path_file.Substring(result_name_index + 1, result_path_file.Length - result_name_index - 1);

                        break;
                    case ("NO"):
                        // Unticking runs IdentifyGlycopeptideCheckBox_Unchecked, which also
                        // unticks every Y-ion and motif box, including those just set from the
                        // construction section.
                        IdentifyGlycopeptideCheckBox.IsChecked = false;
                        break;
                    default:
                        break;
                }
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Runs the same two checks as RunButton_Click and then writes the file without
            // starting the engine. SaveParameters reports its own write errors, so its result is
            // not needed here.
            string warn_msg = IsInputFull();
            if (warn_msg.Length > 0) { ShowWarning(warn_msg); return; }
            warn_msg = IsInputValid();
            if (warn_msg.Length > 0) { ShowWarning(warn_msg); return; }
            
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "pMatchGlyco parameter|*.param";

            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            { 
                m_strParamFile = sfd.FileName;
                SaveParameters();
            }
        }
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            // Closes the application's main window.
            System.Windows.Application.Current.MainWindow.Close();
        }
        private void About_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow( );
            aboutWindow.ShowDialog( );
        }

        /// <summary>
        /// Puts the message in a modal WarningWindow. ShowDialog blocks until the user closes it,
        /// so the caller's return happens only after that.
        /// </summary>
        private void ShowWarning(string warn_msg_)
        {
            WarningWindow warnWindow = new WarningWindow( );
            warnWindow.warning_msg_label.Content = warn_msg_;
            warnWindow.ShowDialog( );
        }

        /// <summary>
        /// Returns the first missing-input message in the order shown, with the construction fields
        /// checked first when that stage is enabled and the search fields after them. It returns ""
        /// when nothing required is empty. Only exact emptiness is tested, so a field holding
        /// spaces counts as filled and is left for IsInputValid to reject.
        /// </summary>
        private string IsInputFull( )
        {
            string warn_msg_ = "";

            if (m_bConstruction)
            {
                if (SpecListListBox.Items.IsEmpty)
                {
                    warn_msg_ = "There is no \"Identification List\" in \"De-Glycopeptide Identifications\" section.";
                    return warn_msg_;
                }
                if (ProductTolTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Product Threshold\" in \"Library Construction Parameters\" section.";
                    return warn_msg_;
                }
                if (ThetaTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Theta\" in \"Library Construction Parameters\" section.";
                    return warn_msg_;
                }
                
                if (DataFileListListBox.Items.IsEmpty)
                {
                    warn_msg_ = "There is no \"Data File List\" in \"De-Glycopeptide Spectra\" section.";
                    return warn_msg_;
                }
                if (LibNameTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Library Name\" in \"Library File Output\" section.";
                    return warn_msg_;
                }
                if (LibPathTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Library Path\" in \"Library File Output\" section.";
                    return warn_msg_;
                }
                if (DatabasePathTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Database Path\" in \"Library File Output\" section.";
                    return warn_msg_;
                }
            }

            if ( m_bSearch)
            {
                if (LibNameTextBox2.Text == ""){
                    warn_msg_ = "There is no \"Library Name\" in \"De-Glycopeptide Library\" section.";
                    return warn_msg_;
                }
                if (LibPathTextBox2.Text == ""){
                    warn_msg_ = "There is no \"Library Path\" in \"De-Glycopeptide Library\" section.";
                    return warn_msg_;
                }
                if (RelativeIntensityTextBox.Text==""){
                    warn_msg_ = "There is no \"Relative Intensity\" in \" Y Ions Added Into Library\" section.";
                    return warn_msg_;
                }
                if (PrecursorTolTextBox.Text == ""){
                    warn_msg_ = "There is no \"Precursor Tolerance\" in \"GlycoPeptide Spectral Precision\" section.";
                    return warn_msg_;
                }
                if (ProductTolTextBox2.Text == ""){
                    warn_msg_ = "There is no \"Product Tolerance\" in \"GlycoPeptide Spectral Precision\" section.";
                    return warn_msg_;
                }
                
                if (DataFileListListBox2.Items.IsEmpty)
                {
                    warn_msg_ = "There is no \"Data File List\" in \"Glycopeptide Spectra\" section.";
                    return warn_msg_;
                }


                if (FileNameTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"File Name\" in \"Result\" section.";
                    return warn_msg_;
                }
                if (FilePathTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"File Path\" in \"Result\" section.";
                    return warn_msg_;
                }
                if (MinPepIonTextBox.Text == "")
                {
                    warn_msg_ = "There is no \"Minimal Nmber of Peptide Ions\" in \"Search Parameters\" section.";
                    return warn_msg_;
                }
                // At least one motif must be ticked. With all four unticked, this message is
                // returned even when every other field is filled.
                if (NXS_CheckBox.IsChecked==false && NXT_CheckBox.IsChecked==false && NXC_CheckBox.IsChecked==false && NXV_CheckBox.IsChecked==false)
                {
                    warn_msg_ = "At least ONE of the N-linked Glycan motifs should be specified in \"N-linked Glycan Motifs\" in \"Search Parameters\" section.";
                    return warn_msg_;
                }
            }
            return warn_msg_;
        }
        /// <summary>
        /// Checks the form and range of the values once IsInputFull has passed, and returns the
        /// first problem or "". double.TryParse uses the current culture's number format.
        /// </summary>
        private string IsInputValid( )
        {
            string warn_msg_ = "";
            double value;
            int strlen;

            if (m_bConstruction){
                // Text that does not parse as a number fails each range check.
                if (!double.TryParse(ProductTolTextBox.Text, out value) || value < 0)
                {
                    warn_msg_ = "The \" Product Tolerance\" in \"Library Construction Parameters\" section should be >=0!";
                    return warn_msg_;
                }


                // Theta must parse and lie in [0,1]. "0", "1" and "0.5" pass, while "1.2" and
                // "abc" fail.
                if (!double.TryParse(ThetaTextBox.Text, out value) || value < 0 || value > 1)
                {
                    warn_msg_ = "The \"Theta\" in \"Library Construction Parameters\" section should be in [0,1]!";
                    return warn_msg_;
                }

                // The length is tested first, so Substring never gets a negative start. "a.pmlib"
                // has 7 characters, so Substring(1, 6) gives ".pmlib" and it passes. The
                // comparison is case-sensitive, so ".PMLIB" fails.
                strlen=LibNameTextBox.Text.Length;
                if (strlen < 6 || LibNameTextBox.Text.Substring(strlen-6,6)!=".pmlib"){
                    warn_msg_ = "The \"Library Name\" in \"Library File Output\" section should end with \".pmlib\"!";
                    return warn_msg_;
                }

                // The same suffix rule applies with ".fasta", which is also six characters long.
                strlen = DatabasePathTextBox.Text.Length;
                if (strlen < 6 || DatabasePathTextBox.Text.Substring(strlen - 6, 6) != ".fasta")
                {
                    warn_msg_ = "The \"Database Path\" in \"Library File Output\" section should end with \".fasta\"!";
                    return warn_msg_;
                }
            }

            if (m_bSearch)
            {
                strlen=LibNameTextBox2.Text.Length;
                if (strlen < 6 || LibNameTextBox2.Text.Substring(strlen-6,6)!=".pmlib"){
                    warn_msg_ = "The \"Library Name\" in \"De-Glycopeptide Library\" section should end with \".pmlib\"!";
                    return warn_msg_;
                }
                // The relative intensity must parse and lie in [0,1], the same range as theta.
                if (!double.TryParse(RelativeIntensityTextBox.Text, out value) || value < 0 || value > 1)
                {
                    warn_msg_ = "The \"Relative Intensity\" in \" Y Ions Added Into Library\" section should be in the interval of [0,1]!";
                    return warn_msg_;
                }
                // Negative values and text that does not parse are rejected.
                if (!double.TryParse(PrecursorTolTextBox.Text, out value) || value <0){
                    warn_msg_ = "The \"Precursor Tolerance\" in \"GlycoPeptide Spectral Precision\" section should be >0!";
                    return warn_msg_;
                }
                if (!double.TryParse(ProductTolTextBox2.Text, out value) || value < 0)
                {
                    warn_msg_ = "The \"Product Tolerance\" in \"GlycoPeptide Spectral Precision\" section should be >0!";
                    return warn_msg_;
                }


                // The value is parsed as a double, so "2.5" passes; negative values fail.
                if (!double.TryParse(MinPepIonTextBox.Text, out value) || value < 0)
                {
                    warn_msg_ = "The \"Minimal Number of Peptide Ions\" in \"Search Parameters\" section should be >0!";
                    return warn_msg_;
                }

                strlen = FileNameTextBox.Text.Length;
                // The result name must end in the four characters ".txt": "r.txt" passes and
                // "Result.csv" fails.
                if (strlen < 4 || FileNameTextBox.Text.Substring(strlen - 4, 4) != ".txt")
                {
                    warn_msg_ = "The \"File Name\" in \"Result\" section should end with \".txt\"!";
                    return warn_msg_;
                }
            }

            return warn_msg_;
        }

        /// <summary>
        /// Writes the parameter file at m_strParamFile in the key=value layout that Open_Click
        /// parses and the core engine reads. The construction keys are written only when
        /// construction is enabled. Returns whether the file was written.
        /// </summary>
        public bool SaveParameters( )
        {
            try
            {
                // The whole text is built first, and the file is created and written in one call at
                // the end; the writer is closed even when writing fails.
                string output = "";

                //output message in construction section
                //......construction
                output += "[construction]\r\n";
                // The "[construction]" header line is written for readability only; Open_Click
                // skips it and reads just the key=value lines.
                output += "construction=";
                if (m_bConstruction) { output += "yes\r\n"; }
                else { output += "no\r\n"; }

                //if do construction, this project is needed
                if (m_bConstruction)
                {
                    // i counts the files while their lines are gathered. The count line must come
                    // before the names but is known only after the loop, so the names go into a
                    // separate string first. Example: two files give "identification_number=2"
                    // followed by "identification_filename_1=..." and
                    // "identification_filename_2=...".
                    int i = 0;
                    
                    //...identification_format
                    output += "identification_format=";
                    // Index 0 is written as "pbuild", 1 as "tab-txt" and any other index as
                    // "maxquant"; Open_Click maps these names back to the same indices.
                    if (SpecListFormatComboBox.SelectedIndex == 0) { output += "pbuild\r\n"; }                    
                    else if (SpecListFormatComboBox.SelectedIndex == 1) { output += "tab-txt\r\n"; }
                    else { output += "maxquant\r\n"; }

                    //...identification_number and identification_filenameX
                    string identificationFilenameSet = "";
                    foreach (string item in SpecListListBox.Items)
                    {
                        ++i;
                        identificationFilenameSet += "identification_filename_" + i + "=" + item + "\r\n";
                    }
                    output += "identification_number=" + i + "\r\n";
                    output += identificationFilenameSet;

                    //...library_dataset_format
                    output+="library_dataset_format=";
                    if (FormatComboBox.SelectedIndex == 0) { output += "mgf\r\n"; }

                    //...library_dataset_number and library_dataset_pathnameX
                    i = 0;
                    string libDataSetPathNameSet = "";
                    foreach (string item in DataFileListListBox.Items)
                    {
                        ++i;
                        libDataSetPathNameSet += "library_dataset_pathname_" + i + "=" + item + "\r\n";
                    }
                    output += "library_dataset_number=" + i + "\r\n";
                    output += libDataSetPathNameSet;

                    //...Product_Tolarance
                    output += "library_product_ion_unit=";
                    // Index 0 is written as "da" and any other index as "ppm".
                    if (ProductTolUnitComboBox.SelectedIndex == 0) { output += "da\r\n"; } else { output += "ppm\r\n";}

                    output += "library_product_ion_tolerance=";
                    output += ProductTolTextBox.Text + "\r\n";

                    //...theta
                    output += "theta=" + ThetaTextBox.Text + "\r\n";
                    //...del_mod
                    output += "modification_remove=";
                    // The text is written as typed and may be empty.
                    output += DelModTextBox.Text;
                    output += "\r\n";
                
                    //...additional Y ions
                    output += "added_Y_ions=";
                    // Each ticked Y ion is written in the fixed order Y0 to Y5, each followed by a
                    // comma.
                    if (Y0CheckBox.IsChecked == true)
                    {
                        output += "Y0,";
                    }
                    if (Y1CheckBox.IsChecked == true)
                    {
                        output += "Y1,";
                    }
                    if (Y2CheckBox.IsChecked == true)
                    {
                        output += "Y2,";
                    }
                    if (Y3CheckBox.IsChecked == true)
                    {
                        output += "Y3,";
                    }
                    if (Y4CheckBox.IsChecked == true)
                    {
                        output += "Y4,";
                    }
                    if (Y5CheckBox.IsChecked == true)
                    {
                        output += "Y5,";
                    }
                    // This drops the trailing comma after the last Y ion, turning
                    // "added_Y_ions=Y0,Y2," into "added_Y_ions=Y0,Y2". If no box is ticked, the
                    // list is written empty as "added_Y_ions=".
                    output=output.TrimEnd(',');
                    output += "\r\n";

                    output += "Y_ion_relative_intensity=";
                    output += RelativeIntensityTextBox.Text;
                    output += "\r\n";

                    output += "N_glycan_motifs=";
                    if (NXC_CheckBox.IsChecked == true)
                    {
                        output += "NXC,";
                    }
                    if (NXS_CheckBox.IsChecked == true)
                    {
                        output += "NXS,";
                    }
                    if (NXT_CheckBox.IsChecked == true)
                    {
                        output += "NXT,";
                    }
                    if (NXV_CheckBox.IsChecked == true)
                    {
                        output += "NXV,";
                    }
                    // This strips the trailing comma from the motif list the same way; with no
                    // motif ticked it is written as "N_glycan_motifs=".
                    output = output.TrimEnd(',');
                    output += "\r\n";

                    //...library_filename
                    output += "protein_database=";
                    output += DatabasePathTextBox.Text;
                    output += "\r\n";

                    // The folder and the name are joined by exactly one backslash: "C:\lib" and
                    // "C:\lib\" both give "C:\lib\Output.pmlib" for the name "Output.pmlib". An
                    // empty folder leaves the name alone.
                    string path=LibPathTextBox.Text;
                    if (path.Length != 0 && !path.EndsWith("\\")) { path += "\\"; }

                    output += "output_speclib_filename=";
                    output += path + LibNameTextBox.Text + "\r\n";
                }

                // A blank line separates the two sections; Open_Click skips it.
                output += "\r\n";

                //output message in query section
                //......query
                output += "[search]\r\n";
                output += "search=";
                // When search is disabled, only "search=no" is written for this section.
                if (m_bSearch)
                {
                    output += "yes\r\n";
                    //if do query, this project is needed

                    //...library_filename
                    string path = LibPathTextBox2.Text;
                    // The library folder gets the same single trailing backslash as above before
                    // the name is appended.
                    if (path.Length != 0 && !path.EndsWith("\\")) { path += "\\"; }
                    output += "input_speclib_filename=";
                    output += path + LibNameTextBox2.Text;
                    output += "\r\n";

                    //...query_dataset_format
                    output += "query_dataset_format=";
                    if (FormatComboBox2.SelectedIndex == 0) { output += "mgf\r\n"; }

                    //...query_dataset_number and query_dataset_pathnameX
                    int i = 0;
                    string queryDataSetPathNameSet = "";
                    foreach (string item in DataFileListListBox2.Items)
                    {
                        ++i;
                        queryDataSetPathNameSet += "query_dataset_pathname_" + i.ToString() + "=";
                        queryDataSetPathNameSet += item + "\r\n";
                    }
                    // The count comes before the paths for the same reason as in the construction
                    // section.
                    output += "query_dataset_number=" + i;
                    output += "\r\n";
                    output += queryDataSetPathNameSet;

                    //...Precursor_Tolarance
                    output += "query_precursor_ion_unit=";
                    // Index 0 is written as "da" and any other index as "ppm", the same for the
                    // product unit below.
                    if (PrecursorTolUnitComboBox.SelectedIndex == 0) { output += "da\r\n"; }
                    else { output += "ppm\r\n";}
                    output += "query_precursor_ion_tolerance=";
                    output += PrecursorTolTextBox.Text + "\r\n";

                    //...Product_Tolarance
                    output += "query_product_ion_unit=";
                    if (ProductTolUnitComboBox2.SelectedIndex == 0) { output += "da\r\n"; }
                    else { output += "ppm\r\n"; }
                    output += "query_product_ion_tolerance=";
                    output += ProductTolTextBox2.Text + "\r\n";

                    //....Minimal Nmber of Peptide Ions
                    output += "minimal_peptide_ions=";
                    output += MinPepIonTextBox.Text + "\r\n";



                    //...result_filename
                    string path2 = FilePathTextBox.Text;
                    // The result folder and name are joined by one backslash in the same way.
                    if (path2.Length != 0 && !path2.EndsWith("\\")) { path2 += "\\"; }
                    output += "output_result_filename=";
                    output += path2 + FileNameTextBox.Text + "\r\n";
                }
                else
                {
                    output += "no\r\n";
                }
                // File.CreateText overwrites any existing file. WriteLine adds one more line break
                // after the final "\r\n", which Open_Click skips as a blank line.
                using (StreamWriter sw = File.CreateText(m_strParamFile)) sw.WriteLine(output);
                return true;
            }
            catch (IOException e)
            {
                // Only IOException is caught here, and it is reported with false so that
                // RunButton_Click does not start the engine. Other exceptions, such as
                // UnauthorizedAccessException, pass to the caller.
                System.Windows.MessageBox.Show("An IOException has been thrown!\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Enables or disables each construction control to match m_bConstruction and leaves their
        /// contents as they are.
        /// </summary>
        private void change_with_do_construction( )
        {
            SpecListFormatComboBox.IsEnabled = m_bConstruction;
            SpecListListBox.IsEnabled = m_bConstruction;
            addSpecListButton.IsEnabled = m_bConstruction;
            removeSpecListButton.IsEnabled = m_bConstruction;
            clearSpecListButton.IsEnabled = m_bConstruction;

            ProductTolTextBox.IsEnabled = m_bConstruction;
            ProductTolUnitComboBox.IsEnabled = m_bConstruction;
            ThetaTextBox.IsEnabled = m_bConstruction;
            DelModTextBox.IsEnabled = m_bConstruction;

            FormatComboBox.IsEnabled = m_bConstruction;
            DataFileListListBox.IsEnabled = m_bConstruction;
            addDataFileListButton.IsEnabled = m_bConstruction;
            removeDataFileListButton.IsEnabled = m_bConstruction;
            clearDataFileListButton.IsEnabled = m_bConstruction;

            LibNameTextBox.IsEnabled = m_bConstruction;
            LibPathTextBox.IsEnabled = m_bConstruction;
            LibPathButton.IsEnabled = m_bConstruction;
            DatabasePathTextBox.IsEnabled = m_bConstruction;
            DatabasePathButton.IsEnabled = m_bConstruction;
        }
        /// <summary>
        /// Besides enabling or disabling each search control, this sets every Y-ion and motif box
        /// to the flag. Turning search on ticks all six Y ions and all four motifs, and turning it
        /// off unticks them all.
        /// </summary>
        private void change_with_do_search( )
        {
            LibNameTextBox2.IsEnabled = m_bSearch;
            LibPathTextBox2.IsEnabled = m_bSearch;
            LibPathButton2.IsEnabled = m_bSearch;

            Y0CheckBox.IsChecked = m_bSearch;
            Y0CheckBox.IsEnabled = m_bSearch;
            Y1CheckBox.IsChecked = m_bSearch;
            Y1CheckBox.IsEnabled = m_bSearch;
            Y2CheckBox.IsChecked = m_bSearch;
            Y2CheckBox.IsEnabled = m_bSearch;
            Y3CheckBox.IsChecked = m_bSearch;
            Y3CheckBox.IsEnabled = m_bSearch;
            Y4CheckBox.IsChecked = m_bSearch;
            Y4CheckBox.IsEnabled = m_bSearch;
            Y5CheckBox.IsChecked = m_bSearch;
            Y5CheckBox.IsEnabled = m_bSearch;
            RelativeIntensityTextBox.IsEnabled = m_bSearch;
            PrecursorTolTextBox.IsEnabled = m_bSearch;
            PrecursorTolUnitComboBox.IsEnabled = m_bSearch;
            ProductTolTextBox2.IsEnabled = m_bSearch;
            ProductTolUnitComboBox2.IsEnabled = m_bSearch;

            FormatComboBox2.IsEnabled = m_bSearch;
            DataFileListListBox2.IsEnabled = m_bSearch;
            addDataFileListButton2.IsEnabled = m_bSearch;
            removeDataFileListButton2.IsEnabled = m_bSearch;
            clearDataFileListButton2.IsEnabled = m_bSearch;

            FileNameTextBox.IsEnabled = m_bSearch;
            FilePathTextBox.IsEnabled = m_bSearch;
            FilePathButton.IsEnabled = m_bSearch;
            MinPepIonTextBox.IsEnabled = m_bSearch;

            NXS_CheckBox.IsChecked = m_bSearch;
            NXS_CheckBox.IsEnabled = m_bSearch;
            NXT_CheckBox.IsChecked = m_bSearch;
            NXT_CheckBox.IsEnabled = m_bSearch;
            NXC_CheckBox.IsChecked = m_bSearch;
            NXC_CheckBox.IsEnabled = m_bSearch;
            NXV_CheckBox.IsChecked = m_bSearch;
            NXV_CheckBox.IsEnabled = m_bSearch;
        }

        private delegate void SetTextCallback(string text);
        /// <summary>
        /// Resets the construction fields to their start-up values. Ticking the stage box fires its
        /// Checked handler only if the box was unticked before.
        /// </summary>
        private void DefaultLibParamButton_Click(object sender, RoutedEventArgs e)
        {
            ConstructLibraryCheckBox.IsChecked = true;
            SpecListFormatComboBox.SelectedIndex = 0;
            SpecListListBox.Items.Clear();
            ProductTolTextBox.Text = "";
            ProductTolUnitComboBox.SelectedIndex = 0;
            ThetaTextBox.Text = "0.5";
            DelModTextBox.Text = "";
            FormatComboBox.SelectedIndex = 0;
            DataFileListListBox.Items.Clear();
            LibNameTextBox.Text = "Output.pmlib";
            LibPathTextBox.Text = "";
        }

        /// <summary>
        /// Resets the search fields to their start-up values. Ticking the box runs
        /// change_with_do_search only if it was unticked, and that run ticks all Y-ion and motif
        /// boxes.
        /// </summary>
        private void DefaultQueryParamButton_Click(object sender, RoutedEventArgs e)
        {
            IdentifyGlycopeptideCheckBox.IsChecked = true;
            LibNameTextBox2.Text = "Output.pmlib";
            LibPathTextBox2.Text = "";
            RelativeIntensityTextBox.Text = "0.4";
            PrecursorTolTextBox.Text = "";
            PrecursorTolUnitComboBox.SelectedIndex = 1;
            ProductTolTextBox2.Text = "";
            ProductTolUnitComboBox2.SelectedIndex = 0;
            FormatComboBox2.SelectedIndex = 0;
            DataFileListListBox2.Items.Clear();
            FileNameTextBox.Text = "Result.txt";
            FilePathTextBox.Text = "";
        }
        
        /// <summary>
        /// Performs both section resets and also sets MinPepIonTextBox to "3"; Open_Click calls it
        /// before loading a file. For each stage box that was unticked, the tick runs that stage's
        /// Checked handler. For search, that handler also ticks every Y-ion and motif box.
        /// </summary>
        private void SetDefaultParam() {
            ConstructLibraryCheckBox.IsChecked = true;
            SpecListFormatComboBox.SelectedIndex = 0;
            SpecListListBox.Items.Clear();
            ProductTolTextBox.Text = "";
            ProductTolUnitComboBox.SelectedIndex = 0;
            ThetaTextBox.Text = "0.5";
            DelModTextBox.Text = "";
            FormatComboBox.SelectedIndex = 0;
            DataFileListListBox.Items.Clear();
            LibNameTextBox.Text = "Output.pmlib";
            LibPathTextBox.Text = "";

            IdentifyGlycopeptideCheckBox.IsChecked = true;
            LibNameTextBox2.Text = "Output.pmlib";
            LibPathTextBox2.Text = "";
            RelativeIntensityTextBox.Text = "0.4";
            PrecursorTolTextBox.Text = "";
            PrecursorTolUnitComboBox.SelectedIndex = 1;
            ProductTolTextBox2.Text = "";
            ProductTolUnitComboBox2.SelectedIndex = 0;
            FormatComboBox2.SelectedIndex = 0;
            DataFileListListBox2.Items.Clear();
            FileNameTextBox.Text = "Result.txt";
            FilePathTextBox.Text = "";
            MinPepIonTextBox.Text = "3";
        }
            
        private void Y0CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y0CheckBox.IsChecked = true;
        }

        private void Y0CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y0CheckBox.IsChecked = false;
        }

        private void Y1CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y1CheckBox.IsChecked = true;
        }

        private void Y1CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y1CheckBox.IsChecked = false;
        }

        private void Y2CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y2CheckBox.IsChecked = true;
        }

        private void Y2CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y2CheckBox.IsChecked = false;
        }

        private void Y3CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y3CheckBox.IsChecked = true;
        }

        private void Y3CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y3CheckBox.IsChecked = false;
        }

        private void Y4CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y4CheckBox.IsChecked = true;
        }

        private void Y4CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y4CheckBox.IsChecked = false;
        }

        private void Y5CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            Y5CheckBox.IsChecked = true;
        }

        private void Y5CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            Y5CheckBox.IsChecked = false;
        }

        private void NXS_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            NXS_CheckBox.IsChecked = true;
        }

        private void NXS_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            NXS_CheckBox.IsChecked = false;
        }

        private void NXT_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            NXT_CheckBox.IsChecked = true;
        }

        private void NXT_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            NXT_CheckBox.IsChecked = false;
        }

        private void NXC_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            NXC_CheckBox.IsChecked = true;
        }

        private void NXC_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            NXC_CheckBox.IsChecked = false;
        }

        private void NXV_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            NXV_CheckBox.IsChecked = true;
        }

        private void NXV_CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            NXV_CheckBox.IsChecked = false;
        }
        /// <summary>
        /// Picks a single .fasta file for the protein database. FileNames[0] is the one file
        /// chosen, and cancelling leaves the box unchanged. IsInputValid still checks the ".fasta"
        /// ending, because the box can also be typed into.
        /// </summary>
        private void DatabasePathButton_Click(object sender, RoutedEventArgs e)
        {
            const string prefix = "Protein Database";
            string formatText ="fasta";
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.Multiselect = false;
            openFileDlg.Filter = prefix + "|*." + formatText;
            if (System.Windows.Forms.DialogResult.OK == openFileDlg.ShowDialog())
            {
                DatabasePathTextBox.Text = openFileDlg.FileNames[0];
            }
        }

    }
}
