/*
 * Edits the parameters of two engine tasks, building a spectral library and searching glycopeptide
 * spectra against one, saves them as a sectioned key=value .param text file, and runs
 * pMatchGlyco_Core.exe on that file. The m_bConstruction and m_bSearch flags follow the two task
 * check boxes and decide which controls are enabled, which inputs IsInputFull and IsInputValid
 * check, and which keys SaveParameters writes. A run goes through IsInputFull, IsInputValid, a
 * save dialog and SaveParameters, then starts redirectCMD on a worker thread. That thread passes
 * the file path to the engine on standard input and sends each output line back to the UI thread
 * through the dispatcher. Open_Click reads the same keys back into the controls after
 * SetDefaultParam resets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using pMatchGlyco_1._1;

namespace pMatchGlyco_1._0
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Worker thread of the latest engine run. It is null until the first run, and
        /// RunButton_Click checks IsAlive on it so that only one run goes at a time.
        /// </summary>
        Thread engineThread;

        public MainWindow()
        {
            // Builds the controls declared in the XAML; every handler below reads those controls,
            // so this must run first.
            InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Initialize the main window.
        /// </summary>
        private void Window_loaded(object sender, RoutedEventArgs e)
        {
            // Construction Task
            // ConstructLibraryCheckBox is checked! - Default!
            this.ConstructLibraryCheckBox.IsChecked = true;
            // The flag is also set directly because assigning IsChecked raises Checked only when
            // the value changes. If the box is already checked, no handler runs to set the flag.
            this.m_bConstruction = true;
            // pBuild - Default!
            this.SpecListFormatComboBox.SelectedIndex = 0;
            // Da - Default!
            this.ProductTolUnitComboBox.SelectedIndex = 0;
            // 0.5 - Default!
            this.ThetaTextBox.Text = "0.5";
            // MGF - Default!
            this.FormatComboBox.SelectedIndex = 0;
            // File Name - Default!
            this.LibNameTextBox.Text = "Output.pmlib";
            // LibNameTextBox_TextChanged copies the name only while m_bSearch is true, and
            // m_bSearch is set only further down, so the search-side name is set here as well.
            this.LibNameTextBox2.Text = "Output.pmlib";

            // Search Task
            // IdentifyGlycopeptideCheckBox is checked! - Default!
            this.IdentifyGlycopeptideCheckBox.IsChecked = true;
            // Set directly for the same reason as m_bConstruction above.
            this.m_bSearch = true;
            // ppm - Default!
            this.PrecursorTolUnitComboBox.SelectedIndex = 1;
            // Da - Default!
            this.ProductTolUnitComboBox2.SelectedIndex = 0;
            // 3 - Default!
            this.MinPepIonTextBox.Text = "3";
            // MGF - Default!
            this.FormatComboBox2.SelectedIndex = 0;
            // File Name - Default!
            this.FileNameTextBox.Text = "Result.txt";
        }

        
        /// <summary>
        /// Checked construction checkbox.
        /// </summary>
        private void ConstructLibraryCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // The flag must be updated before change_with_do_construction reads it to enable or
            // disable the construction controls.
            this.m_bConstruction = true;
            change_with_do_construction();
        }

        /// <summary>
        /// Unchecked construction checkbox.
        /// </summary>
        private void ConstructLibraryCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turning construction off also takes its inputs out of IsInputFull, IsInputValid and
            // the saved file, because all three test this flag.
            this.m_bConstruction = false;
            change_with_do_construction();
        }

        /// <summary>
        /// Add a new spectra list file for library construction.
        /// </summary>
        private void addSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            string prefixText = "Identification Files";
            string formatText;
            int specListIndex = this.SpecListFormatComboBox.SelectedIndex;
            // Every branch picks "txt", so the dialog filter is "Identification Files|*.txt"
            // whichever identification format is selected.
            switch (specListIndex)
            {
                case 0:
                    formatText = "txt";
                    break;
                case 1:
                    formatText = "txt";
                    break;
                default:
                    formatText = "txt";
                    break;
            }

            AddSpecificFormatFileListToListBox(prefixText, formatText, this.SpecListListBox);
        }

        /// <summary>
        /// Remove spec in the list of SpecListListBox.
        /// </summary>
        private void removeSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            // Removing the SelectedItem also drops it from SelectedItems, so the loop ends once
            // every selected entry is gone; with three entries selected it runs three times.
            // Entries are unique because AddSpecificFormatFileListToListBox skips repeats, so
            // Remove takes out the selected entry itself.
            while (this.SpecListListBox.SelectedItems.Count > 0)
            {
                this.SpecListListBox.Items.Remove(this.SpecListListBox.SelectedItem);
            }
        }

        /// <summary>
        /// Clear the spectra list.
        /// </summary>
        private void clearSpecListButton_Click(object sender, RoutedEventArgs e)
        {
            this.SpecListListBox.Items.Clear();
        }
        
        /// <summary>
        /// Add one or more spectra files.
        /// </summary>
        private void addDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            string prefixText = "MS/MS Spectra";
            // FormatComboBox.Text is the displayed item text, so it becomes the filter extension;
            // a box showing MGF gives "MS/MS Spectra|*.MGF".
            string formatText = FormatComboBox.Text;

            AddSpecificFormatFileListToListBox(prefixText, formatText, this.DataFileListListBox);
        }
        
        /// <summary>
        /// Remove the spectra file.
        /// </summary>
        private void removeDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            while (this.DataFileListListBox.SelectedItems.Count > 0)
            {
                this.DataFileListListBox.Items.Remove(this.DataFileListListBox.SelectedItem);
            }
        }
        
        /// <summary>
        /// Clear the file list.
        /// </summary>
        private void clearDataFileListButton_Click(object sender, RoutedEventArgs e)
        {
            this.DataFileListListBox.Items.Clear();
        }
        
        /// <summary>
        /// Auto complete the output library file name.
        /// </summary>
        private void LibNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // While the search task is on, this keeps the search library name equal to the name of
            // the library being built. With search off, the two names may differ.
            if (m_bSearch)
            {
                this.LibNameTextBox2.Text = this.LibNameTextBox.Text;
            }
        }

        /// <summary>
        /// Select the path of spectral library.
        /// </summary>
        private void LibPathButton_Click(object sender, RoutedEventArgs e)
        {
            // The chosen folder goes to both the construction and the search library path boxes,
            // so the search points at the library being built unless the user changes it.
            System.Windows.Forms.FolderBrowserDialog fdb = new System.Windows.Forms.FolderBrowserDialog();
            fdb.Description = "Select the directory that you want to use as spectral library path: ";

            if (fdb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = fdb.SelectedPath;
                LibPathTextBox.Text = path;
                LibPathTextBox2.Text = path;
            }
        }

        /// <summary>
        /// Checked IdentifyGlycopeptideCheckBox.
        /// </summary>
        private void IdentifyGlycopeptideCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            this.m_bSearch = true;
            change_with_do_search();
        }

        /// <summary>
        /// Unchecked IdentifyGlycopeptideCheckBox.
        /// </summary>
        private void IdentifyGlycopeptideCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            this.m_bSearch = false;
            change_with_do_search();
        }

        /// <summary>
        /// Select the spectral library path for search task.
        /// </summary>
        private void LibPathButton2_Click(object sender, RoutedEventArgs e)
        {
            // Unlike LibPathButton_Click, this sets only the search library path.
            System.Windows.Forms.FolderBrowserDialog fdb = new System.Windows.Forms.FolderBrowserDialog();
            fdb.Description = "Select the spectral library path: ";

            if (fdb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = fdb.SelectedPath;
                LibPathTextBox2.Text = path;
            }
        }

        /// <summary>
        /// Add one or more spectra files.
        /// </summary>
        private void addDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            string prefixText = "MS/MS Spectra";
            string formatText = FormatComboBox2.Text;

            AddSpecificFormatFileListToListBox(prefixText, formatText, this.DataFileListListBox2);
        }

        /// <summary>
        /// Remove the spectra file.
        /// </summary>
        private void removeDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            while (this.DataFileListListBox2.SelectedItems.Count > 0)
            {
                this.DataFileListListBox2.Items.Remove(this.DataFileListListBox2.SelectedItem);
            }
        }

        /// <summary>
        /// Clear the file list.
        /// </summary>
        private void clearDataFileListButton2_Click(object sender, RoutedEventArgs e)
        {
            this.DataFileListListBox2.Items.Clear();
        }

        /// <summary>
        /// Select the path of result file.
        /// </summary>
        private void FilePathButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the folder is chosen here. SaveParameters later joins it with FileNameTextBox
            // using a backslash.
            System.Windows.Forms.FolderBrowserDialog fdb = new System.Windows.Forms.FolderBrowserDialog();
            fdb.Description = "Select the result path: ";

            if (fdb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string path = fdb.SelectedPath;
                FilePathTextBox.Text = path;
            }
        }

        /// <summary>
        /// Add one or more spectra files.
        /// </summary>
        private void AddSpecificFormatFileListToListBox(string prefix, string formatText, ListBox fileListBox)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Multiselect = true;
            // For example, prefix "Identification Files" and format "txt" give the filter
            // "Identification Files|*.txt", a single entry that shows only that extension.
            openFileDialog.Filter = prefix + "|*." + formatText;

            if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog())
            {
                foreach (string name in openFileDialog.FileNames)
                {
                    // IndexOf compares the full path strings exactly, so a file already in the
                    // list is not added a second time.
                    if (fileListBox.Items.IndexOf(name) == -1)
                    {
                        fileListBox.Items.Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// Clear the console output.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            this.ConsoleTextBox.Clear();
            // Resets the status text that updateTb changes while engine output arrives.
            this.StatusBarTextBlock.Text = "Ready";
        }

        /// <summary>
        /// Run pMatchGlyco with parameters.
        /// </summary>
        private void RunButton_Click(object sender, RoutedEventArgs e)
        {
            // A click while an engine run is still going starts no second one.
            if (engineThread != null && engineThread.IsAlive)
                return;

            // Exceptions from the checks, the dialog, SaveParameters or the thread start end up in
            // the message box below. Code running on the engine thread is not covered by this
            // handler.
            try
            {
                // Clears the status left by a previous run before the checks start.
                this.StatusBarTextBlock.Text = "Ready";
                
                // Is Input Full
                string falseMsg = IsInputFull();
                // IsInputFull runs first, so IsInputValid only parses boxes already known to be
                // filled for the active tasks. An empty string means nothing is missing, and only
                // the first problem found is shown.
                if(falseMsg.Length > 0)
                {
                    ShowWarning(falseMsg);
                    return;
                }

                // Is Input Valid
                falseMsg = IsInputValid();
                if(falseMsg.Length > 0)
                {
                    ShowWarning(falseMsg);
                    return;
                }

                // Save File Dialog
                var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                // Filter files by extension 
                saveFileDialog.Filter = "pMatchGlyco parameter|*.param";

                // Show save file dialog box 
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Only a confirmed dialog sets a new parameter file, and the engine starts
                    // only once that file is written; a cancelled dialog or a failed save ends the
                    // run here.
                    this.m_strParamFile = saveFileDialog.FileName;

                    // Save Parameters
                    if (SaveParameters())
                        pMatchGlycoRun();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR RUNNING THE PROGRAM.\n" +
                    ex.Message);
            }
        }

        private void pMatchGlycoRun()
        {
            // Clears the previous run's output before the new thread starts appending to it. This
            // runs on the UI thread, so the box can be used directly.
            this.ConsoleTextBox.Text = "";
            // redirectCMD blocks until the engine's output ends, so it runs on its own thread to
            // keep the window responsive.
            engineThread = new Thread(redirectCMD);
            engineThread.Start();
        }

        // redirect the standard output and standard error output from cmd to textbox,
        // beacuse some application will write logs to standard error output.
        private void redirectCMD()
        {
            // The check looks in the current working directory. If the file is absent, the message
            // box is shown from this worker thread and no process starts.
            if(!File.Exists(System.Environment.CurrentDirectory+"\\pMatchGlyco_Core.exe"))
            {
                System.Windows.Forms.MessageBox.Show("Please make sure \"pMatchGlyco_Core.exe\" under the start up path!", "Error");
                return;
            }

            Process p = new Process();
            // UseShellExecute must be false for the standard streams to be redirected;
            // CreateNoWindow keeps a console window from opening.
            p.StartInfo.FileName = "pMatchGlyco_Core.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            // to update the textbox, invoke a new thread.
            Action<TextBox, String> updateTextBox = new Action<TextBox, String>(updateTb);
            // Standard error is read as it arrives and shown with the output, so a full error
            // pipe cannot stall the engine.
            p.ErrorDataReceived += (sender, e) => { if (e.Data != null) this.ConsoleTextBox.Dispatcher.BeginInvoke(updateTextBox, this.ConsoleTextBox, e.Data + "\r\n"); };
            // The handler is attached before reading begins, so error lines reach the console from
            // the first one.
            p.BeginErrorReadLine();

            // The engine receives the parameter file path as a line on its standard input.
            // m_strParamFile was set on the UI thread before this thread started.
            p.StandardInput.WriteLine(this.m_strParamFile);

            // the standard output, reading it.
            StreamReader sr = p.StandardOutput;       
            // The first line of standard output is read here and is not passed to the console;
            // only the lines after it are shown.
            string strline = sr.ReadLine();      

            // EndOfStream stays false until the engine closes its output, so this loop lasts for
            // the whole run and blocks this thread between lines.
            while (!sr.EndOfStream)
            {
                strline = sr.ReadLine()+ "\r\n";
                // This thread may not touch the TextBox, so BeginInvoke queues updateTb on the UI
                // thread without waiting. Queued calls run in order, so lines keep their order.
                this.ConsoleTextBox.Dispatcher.BeginInvoke(updateTextBox, this.ConsoleTextBox, strline);
            }

            // Once output has ended, waits for the process to exit before Close frees it.
            p.WaitForExit();
            p.Close();
            sr.Close();
        }

        private delegate void SetTextCallback(string text);

        /// <summary>
        /// Runs on the UI thread once for every line of standard output or error, each with "\r\n"
        /// already added. The status follows the first match in the order below: a line containing
        /// both "Constructing" and "Search" sets "Construction", a line with only "Finish" sets
        /// "Finish!", and any other line leaves the status as it is.
        /// </summary>
        void updateTb(TextBox tb, String text)
        {
            tb.Text += text;
            // Keeps the newest line in view.
            tb.ScrollToEnd();
            
            if(text.Contains("Constructing"))
            {
                this.StatusBarTextBlock.Text = "Construction";
            }
            else if(text.Contains("Search"))
            {
                this.StatusBarTextBlock.Text = "Searching";
            }
            else if(text.Contains("Finish"))
            {
                this.StatusBarTextBlock.Text = "Finish!";
            }
        }
        #endregion

        #region MenuItem Event Handlers
        /// <summary>
        /// Path of the parameter file chosen in the Run or Save dialog. SaveParameters writes to
        /// it, and redirectCMD passes it to the engine.
        /// </summary>
        private string m_strParamFile
        {
            get; set;
        }

        /// <summary>
        /// Follows ConstructLibraryCheckBox through its Checked and Unchecked handlers; enabling,
        /// validating and saving the construction part all read it.
        /// </summary>
        private bool m_bConstruction
        {
            get; set;
        }

        /// <summary>
        /// Follows IdentifyGlycopeptideCheckBox in the same way for the search part. It also gates
        /// the library name copy in LibNameTextBox_TextChanged.
        /// </summary>
        private bool m_bSearch
        {
            get; set;
        }

        // Open the parameter file.
        private void Open_Click(object sender, RoutedEventArgs e)
        {
            // This is the WPF dialog, whose ShowDialog returns a nullable bool; loading goes on
            // only when the result is true, meaning the user confirmed.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            ArrayList arrText = new ArrayList();

            openFileDialog.DefaultExt = ".param";
            openFileDialog.Filter = "pMatchGlyco task | *.param|All files (*.*)|*.*";

            if (true == openFileDialog.ShowDialog())
            {
                // Read File
                using (StreamReader sr = new StreamReader(openFileDialog.FileName))
                {
                    String tmpLine;
                    // All lines are read first, and the file is closed before parsing begins.
                    while ((tmpLine = sr.ReadLine()) != null)
                    {
                        arrText.Add(tmpLine);
                    }
                }

                // Convery ArrayList to Dictionary
                Dictionary<string, string> tmpDic = new Dictionary<string, string>();

                foreach (string tmpLine in arrText)
                {
                    // Tabs, spaces and line breaks are trimmed from both ends, so an indented line
                    // is judged by its first visible character.
                    string tmpLine2 = tmpLine.Trim(new char[] { '\r', '\n', '\t', ' ' });
                    // Empty lines are skipped before Substring(0, 1), which needs at least one
                    // character. Lines starting with '#' or '[' and lines without '=' are skipped
                    // too, so section headers such as "[search]" add no key.
                    if (tmpLine2.Equals(string.Empty))
                        continue;

                    // "#"
                    if (tmpLine2.Substring(0, 1) == "#")
                        continue;

                    // "["
                    if (tmpLine2.Substring(0, 1) == "[")
                        continue;

                    // "=" 0,index!=-1
                    if (tmpLine2.IndexOf('=') == -1)
                        continue;

                    // Split breaks at the first '=' only, so a value may hold '='; "a=b=c" gives
                    // value "b=c".
                    string[] tmpLineQue = tmpLine2.Split(new char[] { '=' }, 2);

                    // Name and value are both trimmed, so "theta = 0.5" gives the name "theta" and
                    // the value "0.5".
                    string name = tmpLineQue[0].Trim(new char[] { '\r', '\n', '\t', ' ' });
                    string value = tmpLineQue[1].Trim(new char[] { '\r', '\n', '\t', ' ' });

                    // Dictionary.Add throws on a name already added, so each name may appear only
                    // once in the file. Names are case-sensitive, while the values tested below
                    // are upper-cased first.
                    tmpDic.Add(name, value);
                }

                // Set All Tags is Null
                SetDefaultParam();

                // Construction
                switch (tmpDic["construction"].ToUpper())
                {
                    // The "construction" and "search" keys must be present, and so must every key
                    // read under a "yes", because the indexer throws KeyNotFoundException for a
                    // missing name. Values that match no case keep the defaults set by
                    // SetDefaultParam just above.
                    case "YES":
                        {
                            // SetDefaultParam already checked this box, so no Checked event fires
                            // here and the construction controls stay enabled.
                            ConstructLibraryCheckBox.IsChecked = true;

                            // Format names map to indices 0, 1 and 2 in the same order
                            // SaveParameters writes them. An unknown name leaves index 0.
                            switch (tmpDic["identification_format"].ToUpper())
                            {
                                case "PBUILD":
                                    SpecListFormatComboBox.SelectedIndex = 0;
                                    break;
                                case "TAB-TXT":
                                    SpecListFormatComboBox.SelectedIndex = 1;
                                    break;
                                case "MAXQUANT":
                                    SpecListFormatComboBox.SelectedIndex = 2;
                                    break;
                            }

                            DelModTextBox.Text = tmpDic["modification_remove"];

                            // Convert.ToInt32 needs a whole number here. The count decides which
                            // keys are read: 2 reads identification_filename_1 and
                            // identification_filename_2, and 0 or less adds nothing.
                            int identificationFileNumber = Convert.ToInt32(tmpDic["identification_number"]);
                            if (identificationFileNumber > 0)
                            {
                                ArrayList idenFilenames = new ArrayList();

                                for (int i = 0; i < identificationFileNumber; i++)
                                {
                                    idenFilenames.Add(tmpDic["identification_filename_" + (i + 1)]);
                                }

                                foreach (string tmpString in idenFilenames)
                                {
                                    // SetDefaultParam cleared the list, so these paths replace
                                    // earlier entries instead of adding to them. No duplicate
                                    // check is made here.
                                    SpecListListBox.Items.Add(tmpString);
                                }
                            }

                            // P-build or maxquant
                            int identifyResultFileNumber = Convert.ToInt32(tmpDic["library_dataset_number"]);

                            // Only "mgf" is recognized. Any other value leaves FormatComboBox at
                            // index 0.
                            switch (tmpDic["library_dataset_format"].ToUpper())
                            {
                                case "MGF":
                                    FormatComboBox.SelectedIndex = 0;
                                    break;
                            }

                            DataFileListListBox.Items.Clear();
                            if (identifyResultFileNumber > 0)
                            {
                                ArrayList identifyResultFileNames = new ArrayList();

                                for (int i = 0; i < identifyResultFileNumber; i++)
                                {
                                    // Keys run from library_dataset_pathname_1 to _n, the same
                                    // numbering SaveParameters writes.
                                    identifyResultFileNames.Add(tmpDic["library_dataset_pathname_" + (i + 1)]);
                                }

                                foreach (string tmpString in identifyResultFileNames)
                                {
                                    DataFileListListBox.Items.Add(tmpString);
                                }
                            }

                            // Units match regardless of case: "da" or "DA" selects index 0, and
                            // "ppm" selects 1.
                            switch (tmpDic["library_product_ion_unit"].ToUpper())
                            {
                                case "DA":
                                    ProductTolUnitComboBox.SelectedIndex = 0;
                                    break;
                                case "PPM":
                                    ProductTolUnitComboBox.SelectedIndex = 1;
                                    break;
                            }

                            // Tolerance and theta are copied as text. They are checked only when
                            // the user next runs or saves.
                            ProductTolTextBox.Text = tmpDic["library_product_ion_tolerance"];
                            ThetaTextBox.Text = tmpDic["theta"];

                            string tmpBuildFilename = tmpDic["output_speclib_filename"];
                            // The full library path is split at its last backslash:
                            // "C:\lib\Output.pmlib" gives the path "C:\lib" and the name
                            // "Output.pmlib". The value needs at least one backslash, because
                            // LastIndexOf returns -1 otherwise and Substring(0, -1) throws.
                            int index1 = tmpBuildFilename.LastIndexOf("\\");
                            this.LibPathTextBox.Text = tmpBuildFilename.Substring(0, index1);
                            // Setting LibNameTextBox raises TextChanged, which copies the name to
                            // LibNameTextBox2 when search is on. The search section below sets its
                            // own name afterwards, so the file's search value wins.
                            this.LibNameTextBox.Text = tmpBuildFilename.Substring(index1 + 1, tmpBuildFilename.Length - index1 - 1);

                            break;
                        }
                    case "NO":
                        // Unchecking raises the Unchecked handler, which clears m_bConstruction
                        // and disables the construction controls. The reset values stay in those
                        // controls.
                        ConstructLibraryCheckBox.IsChecked = false;
                        break;
                }

                // Search
                switch (tmpDic["search"].ToUpper())
                {
                    case "YES":
                        {
                            // SetDefaultParam does not touch this box, so it keeps its earlier
                            // state when "search" is neither yes nor no. Either word raises the
                            // matching handler only if the state changes.
                            IdentifyGlycopeptideCheckBox.IsChecked = true;

                            string tmpLibFilename = tmpDic["input_speclib_filename"];
                            int index2 = tmpLibFilename.LastIndexOf("\\");
                            // Split at the last backslash as for the output library above, with
                            // the same need for a backslash.
                            this.LibPathTextBox2.Text = tmpLibFilename.Substring(0, index2);
                            this.LibNameTextBox2.Text = tmpLibFilename.Substring(index2 + 1, tmpLibFilename.Length - index2 - 1);

                            switch (tmpDic["query_dataset_format"].ToUpper())
                            {
                                case "MGF":
                                    FormatComboBox2.SelectedIndex = 0;
                                    break;
                            }

                            // Reads query_dataset_pathname_1 to _n. A count of 0 or less leaves
                            // the list empty.
                            int queryFileNumber = Convert.ToInt32(tmpDic["query_dataset_number"]);
                            if (queryFileNumber > 0)
                            {
                                ArrayList queryFilenames = new ArrayList();

                                for (int i = 0; i < queryFileNumber; i++)
                                {
                                    queryFilenames.Add(tmpDic["query_dataset_pathname_" + (i + 1)]);
                                }

                                foreach (string tmpString in queryFilenames)
                                {
                                    DataFileListListBox2.Items.Add(tmpString);
                                }
                            }

                            // Precursor units use the same mapping as product units: da selects 0
                            // and ppm selects 1.
                            switch (tmpDic["query_precursor_ion_unit"].ToUpper())
                            {
                                case "DA":
                                    PrecursorTolUnitComboBox.SelectedIndex = 0;
                                    break;
                                case "PPM":
                                    PrecursorTolUnitComboBox.SelectedIndex = 1;
                                    break;
                            }

                            PrecursorTolTextBox.Text = tmpDic["query_precursor_ion_tolerance"];

                            switch (tmpDic["query_product_ion_unit"].ToUpper())
                            {
                                case "DA":
                                    ProductTolUnitComboBox2.SelectedIndex = 0;
                                    break;
                                case "PPM":
                                    ProductTolUnitComboBox2.SelectedIndex = 1;
                                    break;
                            }

                            ProductTolTextBox2.Text = tmpDic["query_product_ion_tolerance"];
                            MinPepIonTextBox.Text = tmpDic["minimal_peptide_ions"];

                            string tmpResFilename = tmpDic["output_result_filename"];
                            int index3 = tmpResFilename.LastIndexOf("\\");
                            // The result file is split the same way: "D:\out\Result.txt" gives the
                            // path "D:\out" and the name "Result.txt".
                            FilePathTextBox.Text = tmpResFilename.Substring(0, index3);
                            FileNameTextBox.Text = tmpResFilename.Substring(index3 + 1, tmpResFilename.Length - index3 - 1);

                            break;
                        }
                    case "NO":
                        IdentifyGlycopeptideCheckBox.IsChecked = false;
                        break;
                }
            }
        }

        // Save the parameter file.
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // Is Input Full
            string falseMsg = IsInputFull();
            // Runs the same checks in the same order as RunButton_Click. Unlike Run, it does not
            // start the engine, and a failed save is reported only by the message box in
            // SaveParameters.
            if (falseMsg.Length > 0)
            {
                ShowWarning(falseMsg);
                return;
            }

            // Is Input Valid
            falseMsg = IsInputValid();
            if (falseMsg.Length > 0)
            {
                ShowWarning(falseMsg);
                return;
            }
            // Save File Dialog
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Filter files by extension 
            saveFileDialog.Filter = "pMatchGlyco parameter|*.param";

            // Show save file dialog box 
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A later run replaces this path through its own dialog before writing.
                this.m_strParamFile = saveFileDialog.FileName;

                // Save Parameters
                SaveParameters();
            }
        }

        // Exit the main window.
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.Close();
        }

        // Open about window.
        private void About_Click(object sender, RoutedEventArgs e)
        {
            AboutWindow aboutWindow = new AboutWindow();
            // ShowDialog blocks this handler until the About window closes.
            aboutWindow.ShowDialog();
        }
        #endregion

        #region Functionality

        // Input Warning Dialog
        private void ShowWarning(string warn_msg_)
        {
            // The message goes into the dialog's label. ShowDialog keeps the main window blocked
            // until the warning closes, so the calling check returns only after the user has
            // dismissed it.
            WarningWindow newWarningWindow = new WarningWindow();
            newWarningWindow.warning_msg_label.Content = warn_msg_;

            newWarningWindow.ShowDialog();
        }

        // Detect whether the input is full, return false msg
        private string IsInputFull()
        {
            // Checks only the sections whose flag is set, in the order of the controls, and
            // returns the message for the first empty field. An empty string means every field is
            // present; with both tasks off, nothing is checked. Text is compared with "" only, so
            // a box holding spaces counts as filled.
            string falseMsg = "";

            if (this.m_bConstruction)
            {
                // Identification List
                if (SpecListListBox.Items.IsEmpty)
                {
                    falseMsg = "There is no \"Identification List\" in \"De-Glycopeptide Identifications\" section.";
                    return falseMsg;
                }

                if (ProductTolTextBox.Text == "")
                {
                    falseMsg = "There is no \"Product Threshold\" in \"Library Construction Parameters\" section.";
                    return falseMsg;
                }

                if (ThetaTextBox.Text == "")
                {
                    falseMsg = "There is no \"Theta\" in \"Library Construction Parameters\" section.";
                    return falseMsg;
                }

                if (DataFileListListBox.Items.IsEmpty)
                {
                    falseMsg = "There is no \"Data File List\" in \"De-Glycopeptide Spectra\" section.";
                    return falseMsg;
                }

                if (LibNameTextBox.Text == "")
                {
                    falseMsg = "There is no \"Library Name\" in \"Library File Output\" section.";
                    return falseMsg;
                }

                if (LibPathTextBox.Text == "")
                {
                    falseMsg = "There is no \"Library Path\" in \"Library File Output\" section.";
                    return falseMsg;
                }
            }

            // Search checks run only after every construction check has passed, so at most one
            // message comes back.
            if (this.m_bSearch)
            {
                // Glycopeptide Library Parameter
                if (LibNameTextBox2.Text == "")
                {
                    falseMsg = "There is no \"Library Name\" in \"De-Glycopeptide Library\" section.";
                    return falseMsg;
                }

                if (LibPathTextBox2.Text == "")
                {
                    falseMsg = "There is no \"Library Path\" in \"De-Glycopeptide Library\" section.";
                    return falseMsg;
                }

                if (PrecursorTolTextBox.Text == "")
                {
                    falseMsg = "There is no \"Precursor Tolerance\" in \"GlycoPeptide Spectral Precision\" section.";
                    return falseMsg;
                }

                if (ProductTolTextBox2.Text == "")
                {
                    falseMsg = "There is no \"Product Tolerance\" in \"GlycoPeptide Spectral Precision\" section.";
                    return falseMsg;
                }

                // Glycopeptide Spectra Parameter
                if (this.DataFileListListBox2.Items.IsEmpty)
                {
                    falseMsg = "There is no \"Data File List\" in \"Glycopeptide Spectra\" section.";
                    return falseMsg;
                }

                // Glycopeptide Result Parameter
                if (FileNameTextBox.Text == "")
                {
                    falseMsg = "There is no \"File Name\" in \"Result\" section.";
                    return falseMsg;
                }

                if (FilePathTextBox.Text == "")
                {
                    falseMsg = "There is no \"File Path\" in \"Result\" section.";
                    return falseMsg;
                }

                // Search Parameter
                if (MinPepIonTextBox.Text == "")
                {
                    falseMsg = "There is no \"Minimal Nmber of Peptide Ions\" in \"Search Parameters\" section.";
                    return falseMsg;
                }
            }

            return falseMsg;
        }

        // Input Warning Form - no input or is not valid
        private string IsInputValid()
        {
            // Works like IsInputFull, returning the first problem as a message and "" when every
            // check passes. It relies on IsInputFull having confirmed the boxes are filled.
            string falseMsg = "";

            // Double.TryParse uses the current culture, so the decimal separator it accepts
            // follows the system settings. The tolerance checks reject only negative numbers and
            // text that does not parse, so 0 passes.
            if (this.m_bConstruction)
            {
                // Construction
                // Product Tolerance
                double value;
                // Text that does not parse as a number fails each check as an out-of-range value.
                if (!Double.TryParse(ProductTolTextBox.Text, out value) || value < 0)
                {
                    falseMsg = "The \" Product Tolerance\" in \"Library Construction Parameters\" section should be >=0!";
                    return falseMsg;
                }

                // Theta 
                if (!Double.TryParse(ThetaTextBox.Text, out value) || (value < 0 || value > 1))
                {
                    // Reached when theta lies outside 0 to 1 inclusive: "0.5" and "1" pass, while
                    // "1.2" and "-0.1" come here.
                    falseMsg = "The \"Theta\" in \"Library Construction Parameters\" section should be in [0,1]!";
                    return falseMsg;
                }

                // Library Name ".pmlib"
                int libNameLength1 = LibNameTextBox.Text.Length;
                // The last six characters must be exactly ".pmlib", including case: "Output.pmlib"
                // (length 12) passes through Substring(6, 6), and "Output.PMLIB" fails. The length
                // test comes first so that Substring is never called with a negative start on
                // names shorter than six characters.
                if (libNameLength1 < 6 || LibNameTextBox.Text.Substring(libNameLength1 - 6, 6) != ".pmlib")
                {
                    falseMsg = "The \"Library Name\" in \"Library File Output\" section should end with \".pmlib\"!";
                    return falseMsg;
                }
            }

            if (this.m_bSearch)
            {
                // Search
                // Library Name ".pmlib"
                int libNameLength2 = LibNameTextBox2.Text.Length;
                // The same test for the library that the search reads.
                if (libNameLength2 < 6 || LibNameTextBox2.Text.Substring(libNameLength2 - 6, 6) != ".pmlib")
                {
                    falseMsg = "The \"Library Name\" in \"De-Glycopeptide Library\" section should end with \".pmlib\"!";
                    return falseMsg;
                }

                // Precursor Tolerance
                double value;
                // Accepts 0 and any positive number. The minimal ion count below is also parsed as
                // a double, so "2.5" passes that check and is written to the file as typed.
                if (!Double.TryParse(PrecursorTolTextBox.Text, out value) || value < 0)
                {
                    falseMsg = "The \"Precursor Tolerance\" in \"GlycoPeptide Spectral Precision\" section should be >0!";
                    return falseMsg;
                }

                // Product Tolerance
                if (!Double.TryParse(ProductTolTextBox2.Text, out value) || value < 0)
                {
                    falseMsg = "The \"Product Tolerance\" in \"GlycoPeptide Spectral Precision\" section should be >0!";
                    return falseMsg;
                }

                // Minimal Nmber of Peptide Ions
                if (!Double.TryParse(MinPepIonTextBox.Text, out value) || value < 0)
                {
                    falseMsg = "The \"Minimal Number of Peptide Ions\" in \"Search Parameters\" section should be >0!";
                    return falseMsg;
                }

                // File Name ".txt" 
                int fileNameLength = FileNameTextBox.Text.Length;
                // The result name must end in lower-case ".txt": "Result.txt" passes through
                // Substring(6, 4), and names shorter than four characters fail the length test.
                if (fileNameLength < 4 || FileNameTextBox.Text.Substring(fileNameLength - 4, 4) != ".txt")
                {
                    falseMsg = "The \"File Name\" in \"Result\" section should end with \".txt\"!";
                    return falseMsg;
                }
            }

            // Empty when every check for the active tasks has passed.
            return falseMsg;
        }

        // Save the parameters of pMatchGlyco. Automatic detect the input block.
        public bool SaveParameters()
        {
            // The whole file text is built in memory before anything is written. A failure while
            // building therefore leaves any existing file untouched.
            try
            {
                string sStr = "";

                // Construction
                sStr += "[construction]\r\n";
                // The [construction] section always contains the construction key; its other keys
                // follow only when the task is on.
                sStr += "construction=";
                if (m_bConstruction)
                {
                    sStr += "yes\r\n";
                }
                else
                {
                    sStr += "no\r\n";
                }
                if (m_bConstruction)
                {
                    // Identification List
                    int identificationFileNumber = 0;
                    sStr += "identification_format=";
                    // Index 0, index 1 and any other index map to pbuild, tab-txt and maxquant,
                    // the names Open_Click maps back.
                    if (this.SpecListFormatComboBox.SelectedIndex == 0)
                    {
                        sStr += "pbuild\r\n";
                    }
                    else if (this.SpecListFormatComboBox.SelectedIndex == 1)
                    {
                        sStr += "tab-txt\r\n";
                    }
                    else
                    {
                        sStr += "maxquant\r\n";
                    }
                    string idenResultPaths = "";
                    // Paths are collected separately so the count line can come before them. For
                    // example, two files give identification_number=2 followed by
                    // identification_filename_1 and identification_filename_2, in list order.
                    foreach (string deglycoSpecList in this.SpecListListBox.Items)
                    {
                        ++identificationFileNumber;
                        idenResultPaths += "identification_filename_" + identificationFileNumber.ToString() + "=";
                        idenResultPaths += deglycoSpecList + "\r\n";
                    }
                    sStr += "identification_number=" + identificationFileNumber.ToString() + "\r\n";
                    sStr += idenResultPaths;

                    // Glycoptide Spectra
                    sStr += "library_dataset_format=";
                    if (this.FormatComboBox.SelectedIndex == 0)
                    {
                        sStr += "mgf\r\n";
                    }

                    int specFileNumber1 = 0;
                    string specPaths = "";

                    // Numbered from 1 in list order under library_dataset_pathname_, the keys
                    // Open_Click reads.
                    foreach (string deglycoSpec in this.DataFileListListBox.Items)
                    {
                        ++specFileNumber1;
                        specPaths += "library_dataset_pathname_" + specFileNumber1.ToString() + "=";
                        specPaths += deglycoSpec + "\r\n";
                    }
                    sStr += "library_dataset_number=" + specFileNumber1.ToString() + "\r\n";
                    sStr += specPaths;

                    sStr += "library_product_ion_unit=";
                    // Index 0 is written as da, and any other index as ppm.
                    if (this.ProductTolUnitComboBox.SelectedIndex == 0)
                    {
                        sStr += "da\r\n";
                    }
                    else
                    {
                        sStr += "ppm\r\n";
                    }

                    sStr += "library_product_ion_tolerance=";
                    sStr += this.ProductTolTextBox.Text + "\r\n";

                    sStr += "theta=";
                    sStr += this.ThetaTextBox.Text + "\r\n";

                    sStr += "modification_remove=";
                    // The modification text is written as typed, even when it is empty.
                    sStr += this.DelModTextBox.Text;
                    sStr += "\r\n";

                    string savePath = LibPathTextBox.Text;
                    // A backslash is added only when the path is not empty and does not already
                    // end in one. "C:\lib" and "C:\lib\" both give "C:\lib\Output.pmlib", and an
                    // empty path leaves just the name.
                    if (savePath.Length != 0 && !savePath.EndsWith("\\"))
                    {
                        savePath += "\\";
                    }

                    // Glycopeptide Library
                    sStr += "output_speclib_filename=";
                    sStr += savePath + this.LibNameTextBox.Text + "\r\n";
                }
                // A blank line separates the two sections.
                sStr += "\r\n";

                // Search
                sStr += "[search]\r\n";
                sStr += "search=";
                // With search off, only "search=no" is written. Open_Click then unchecks the box
                // and reads no other search key.
                if (m_bSearch)
                {
                    sStr += "yes\r\n";

                    // Library Path
                    string libPath = LibPathTextBox2.Text;
                    // Joined with a backslash in the same way as the output library path.
                    if (libPath.Length != 0 && !libPath.EndsWith("\\"))
                    {
                        libPath += "\\";
                    }

                    sStr += "input_speclib_filename=";
                    sStr += libPath + this.LibNameTextBox2.Text;
                    sStr += "\r\n";

                    // Glycopeptide Spectra
                    sStr += "query_dataset_format=";
                    if (this.FormatComboBox2.SelectedIndex == 0)
                    {
                        sStr += "mgf\r\n";
                    }

                    int specFileNumber2 = 0;
                    string specPaths2 = "";

                    // Query files are numbered from 1 in list order, like the construction lists.
                    foreach (string glycoSpec in this.DataFileListListBox2.Items)
                    {
                        ++specFileNumber2;
                        specPaths2 += "query_dataset_pathname_" + specFileNumber2.ToString() + "=";
                        specPaths2 += glycoSpec + "\r\n";
                    }
                    sStr += "query_dataset_number=" + specFileNumber2.ToString();
                    sStr += "\r\n";
                    sStr += specPaths2;

                    sStr += "query_precursor_ion_unit=";
                    // Index 0 is written as da, and any other index as ppm; product units below
                    // follow the same rule.
                    if (this.PrecursorTolUnitComboBox.SelectedIndex == 0)
                    {
                        sStr += "da\r\n";
                    }
                    else
                    {
                        sStr += "ppm\r\n";
                    }
                    sStr += "query_precursor_ion_tolerance=";
                    sStr += this.PrecursorTolTextBox.Text + "\r\n";

                    sStr += "query_product_ion_unit=";
                    if (this.ProductTolUnitComboBox2.SelectedIndex == 0)
                    {
                        sStr += "da\r\n";
                    }
                    else
                    {
                        sStr += "ppm\r\n";
                    }
                    sStr += "query_product_ion_tolerance=";
                    sStr += this.ProductTolTextBox2.Text + "\r\n";

                    // Minimal Number of Peptide Ions
                    sStr += "minimal_peptide_ions=";
                    sStr += this.MinPepIonTextBox.Text + "\r\n";

                    // Result Path
                    string savePath = FilePathTextBox.Text;
                    // The result path is joined the same way: "D:\out" and "Result.txt" give
                    // "D:\out\Result.txt".
                    if (savePath.Length != 0 && !savePath.EndsWith("\\"))
                    {
                        savePath += "\\";
                    }

                    sStr += "output_result_filename=";
                    sStr += savePath + this.FileNameTextBox.Text + "\r\n";
                }
                else
                {
                    sStr += "no\r\n";
                }
                // CreateText overwrites an existing file at this path, and the writer is closed
                // even when writing fails. WriteLine adds one more line break after the text
                // already built.
                using (System.IO.StreamWriter sw = System.IO.File.CreateText(this.m_strParamFile))
                    sw.WriteLine(sStr);
                // True tells RunButton_Click that the file is written and the engine may start.
                return true;
            }
            catch (System.IO.IOException ex)
            {
                // Only IOException is caught and turned into a false return; other exception types
                // reach the caller.
                MessageBox.Show("An IOException has been thrown!\n" + ex.Message);
                return false;
            }
        }
        #endregion

        #region Auxilia
        // Convert string to C# format string.
        private static string ConvertToLiteral(string input)
        {
            // Has CSharpCodeProvider print the string as a C# primitive expression, which yields
            // it quoted and escaped: C:\data becomes "C:\\data".
            string literal = string.Empty;
            using (var writer = new StringWriter())
            {
                var provider = new Microsoft.CSharp.CSharpCodeProvider();
                provider.GenerateCodeFromExpression(new System.CodeDom.CodePrimitiveExpression(input), writer, null);
                literal = writer.ToString();
            }
            return literal;
        }
        #endregion

        private void change_with_do_construction()
        {
            // Enables or disables each construction control from the flag. The check box itself is
            // not in the list, so the task can always be turned back on.
            this.SpecListFormatComboBox.IsEnabled = this.m_bConstruction;
            this.SpecListListBox.IsEnabled = this.m_bConstruction;
            this.addSpecListButton.IsEnabled = this.m_bConstruction;
            this.removeSpecListButton.IsEnabled = this.m_bConstruction;
            this.clearSpecListButton.IsEnabled = this.m_bConstruction;
            this.ProductTolTextBox.IsEnabled = this.m_bConstruction;
            this.ProductTolUnitComboBox.IsEnabled = this.m_bConstruction;
            this.ThetaTextBox.IsEnabled = this.m_bConstruction;
            this.DelModTextBox.IsEnabled = this.m_bConstruction;
            this.FormatComboBox.IsEnabled = this.m_bConstruction;
            this.DataFileListListBox.IsEnabled = this.m_bConstruction;
            this.addDataFileListButton.IsEnabled = this.m_bConstruction;
            this.removeDataFileListButton.IsEnabled = this.m_bConstruction;
            this.clearDataFileListButton.IsEnabled = this.m_bConstruction;
            this.LibNameTextBox.IsEnabled = this.m_bConstruction;
            this.LibPathTextBox.IsEnabled = this.m_bConstruction;
            this.LibPathButton.IsEnabled = this.m_bConstruction;
        }

        private void change_with_do_search()
        {
            // The same for the search controls. The search check box is not in the list.
            this.LibNameTextBox2.IsEnabled = this.m_bSearch;
            this.LibPathTextBox2.IsEnabled = this.m_bSearch;
            this.LibPathButton2.IsEnabled = this.m_bSearch;
            this.PrecursorTolTextBox.IsEnabled = this.m_bSearch;
            this.PrecursorTolUnitComboBox.IsEnabled = this.m_bSearch;
            this.ProductTolTextBox2.IsEnabled = this.m_bSearch;
            this.ProductTolUnitComboBox2.IsEnabled = this.m_bSearch;
            this.FormatComboBox2.IsEnabled = this.m_bSearch;
            this.DataFileListListBox2.IsEnabled = this.m_bSearch;
            this.addDataFileListButton2.IsEnabled = this.m_bSearch;
            this.removeDataFileListButton2.IsEnabled = this.m_bSearch;
            this.clearDataFileListButton2.IsEnabled = this.m_bSearch;
            this.FileNameTextBox.IsEnabled = this.m_bSearch;
            this.FilePathTextBox.IsEnabled = this.m_bSearch;
            this.FilePathButton.IsEnabled = this.m_bSearch;
            this.MinPepIonTextBox.IsEnabled = this.m_bSearch;
        }

        private void DefaultLibParamButton_Click(object sender, RoutedEventArgs e)
        {
            // If the box was unchecked, checking it runs the Checked handler, which sets
            // m_bConstruction and re-enables the controls reset below. The product tolerance is
            // left empty, so IsInputFull asks for it before the next run.
            this.ConstructLibraryCheckBox.IsChecked = true;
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

        private void DefaultQueryParamButton_Click(object sender, RoutedEventArgs e)
        {
            // Resets only the search fields; MinPepIonTextBox and the search check box keep their
            // current values.
            LibNameTextBox2.Text = "Output.pmlib";
            LibPathTextBox2.Text = "";
            PrecursorTolTextBox.Text = "";
            PrecursorTolUnitComboBox.SelectedIndex = 1;
            ProductTolTextBox2.Text = "";
            ProductTolUnitComboBox2.SelectedIndex = 0;
            FormatComboBox2.SelectedIndex = 0;
            DataFileListListBox2.Items.Clear();
            FileNameTextBox.Text = "Result.txt";
            FilePathTextBox.Text = "";
        }

        private void SetDefaultParam()
        {
            // Resets both tasks before Open_Click loads a file, so keys missing from the file and
            // values that match no case keep these values. Construction is checked here, while the
            // search check box is left for Open_Click to set.
            this.ConstructLibraryCheckBox.IsChecked = true;
            this.SpecListFormatComboBox.SelectedIndex = 0;
            this.SpecListListBox.Items.Clear();
            this.ProductTolTextBox.Text = "";
            this.ProductTolUnitComboBox.SelectedIndex = 0;
            this.ThetaTextBox.Text = "0.5";
            this.DelModTextBox.Text = "";
            this.FormatComboBox.SelectedIndex = 0;
            this.DataFileListListBox.Items.Clear();
            this.LibNameTextBox.Text = "Output.pmlib";
            this.LibPathTextBox.Text = "";
            this.LibNameTextBox2.Text = "Output.pmlib";
            this.LibPathTextBox2.Text = "";
            this.PrecursorTolTextBox.Text = "";
            this.PrecursorTolUnitComboBox.SelectedIndex = 1;
            this.ProductTolTextBox2.Text = "";
            this.ProductTolUnitComboBox2.SelectedIndex = 0;
            this.FormatComboBox2.SelectedIndex = 0;
            this.DataFileListListBox2.Items.Clear();
            this.FileNameTextBox.Text = "Result.txt";
            this.FilePathTextBox.Text = "";
            this.MinPepIonTextBox.Text = "3";
        }
    }
}
