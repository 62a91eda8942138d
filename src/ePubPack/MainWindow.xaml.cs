/*
 * Main window that packs a folder holding an unpacked ePub into an .epub zip. The user picks the
 * folder's mimetype file and an output path through DialogHelper. Those choices are kept in
 * InputDir, InputMimetypeFile and OutputFile, and the last-used folders go into user settings,
 * which are saved when the window closes. Click_Pack checks for a root mimetype file and
 * META-INF/container.xml; CreateEpub then writes mimetype first, uncompressed, followed by the
 * remaining files recursively. Every setter and option toggle raises change notices for all bound
 * properties so the markup refreshes.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace ePubPack
{
    public partial class MainWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        public MainWindow()
        {
            InitializeComponent();
            // The window is its own binding source for the input and output names,
            // AreSettingsValid and BackgroundBrush.
            this.DataContext = this;
        }

        private string _OutputFile = string.Empty;
        private DirectoryInfo _InputDir;
        private FileInfo _InputMimetypeFile;
        private Microsoft.VisualBasic.ApplicationServices.ApplicationBase _Assembly = new Microsoft.VisualBasic.ApplicationServices.ApplicationBase();

       private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Persists the last-used folders and the two option toggles changed during the
            // session.
            Properties.Settings.Default.Save();
        }

        public System.Windows.Media.Brush BackgroundBrush
        {
            get
            {
                // Chooses one of two brushes from the application resources according to the
                // OptionUseBackground setting; the as cast yields null if the resource is not a
                // Brush.
                if (Properties.Settings.Default.OptionUseBackground)
                    return App.Current.Resources["CardboardBackground"] as System.Windows.Media.Brush;
                else
                    return App.Current.Resources["SectionBackground"] as System.Windows.Media.Brush;
            }
        }

        #region Menu Actions

        private void Click_SetInput(object sender, RoutedEventArgs e)
        {
            string lastFolder = string.Empty;
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.LastInputDir))
            {
                lastFolder = Properties.Settings.Default.LastInputDir;
            }

            string dialogResult = DialogHelper.OpenMimetypeFileDialog(lastFolder);

            if (string.IsNullOrWhiteSpace(dialogResult))
                return;

            FileInfo dialogResultFile = new FileInfo(dialogResult);

            // The dialog filter can be bypassed by typing a name, so the file must exist and be
            // named exactly mimetype, case-sensitively, before it is accepted.
            if (!dialogResultFile.Exists)
                return;

            if (dialogResultFile.Name != "mimetype")
                return;

            InputMimetypeFile = dialogResultFile;
            // The input folder is always the mimetype file's parent, since that file sits at the
            // ePub root.
            InputDir = dialogResultFile.Directory;

            Properties.Settings.Default.LastInputDir = InputDir.FullName;
        }

        private void Click_SetOutput(object sender, RoutedEventArgs e)
        {
            string lastFolder = string.Empty;
            if (!string.IsNullOrWhiteSpace(Properties.Settings.Default.LastOutputDir))
            {
                lastFolder = Properties.Settings.Default.LastOutputDir;
            }

            string dialogResult = DialogHelper.SaveEpubFileDialog(lastFolder);

            if (string.IsNullOrWhiteSpace(dialogResult))
                return;

            // Any path not ending in .epub, in any letter case, is ignored; the dialog's
            // AddExtension normally appends it.
            if (!dialogResult.EndsWith(".epub", StringComparison.InvariantCultureIgnoreCase))
                return;

            OutputFile = dialogResult;
            FileInfo outputFileInfo = new FileInfo(dialogResult);
            Properties.Settings.Default.LastOutputDir = outputFileInfo.DirectoryName;
        }

        private void Click_Pack(object sender, RoutedEventArgs e)
        {
            FileInfo mimetype = null;
            FileInfo container = null;

            // Only the top level of InputDir is searched for mimetype, and only a direct META-INF
            // subfolder is searched for container.xml; all names are matched case-sensitively.
            var rootFiles = InputDir.EnumerateFiles();
            var rootDirs = InputDir.EnumerateDirectories();

            //Check the ROOT
            foreach (FileInfo file in rootFiles)
            {
                if (file.Name == "mimetype")
                {
                    mimetype = file;
                    break;
                }
            }

            //Check the META-INF
            foreach (DirectoryInfo dir in rootDirs)
            {
                if (dir.Name == "META-INF")
                {
                    var metaInfFiles = dir.EnumerateFiles();
                    foreach (FileInfo file in metaInfFiles)
                    {
                        if (file.Name == "container.xml")
                        {
                            container = file;
                            break; //EXIT
                        }
                    }

                    if (container != null)
                        break;//EXIT
                }
            }

            //Test for issues
            if (mimetype == null || container == null)
            {
                System.Windows.MessageBox.Show(
                    "The ePub file can not be created because the selected Input folder does not contain a valid ePub structure.",
                    "Invalid Input Folder",
                    System.Windows.MessageBoxButton.OK);
                return;
            }

            // Any failure while reading or writing is shown in ExceptionViewerDialog instead of
            // reaching the global handler.
            try
            {
                CreateEpub(InputDir, mimetype, OutputFile);
                if (Properties.Settings.Default.OptionShowFeedback)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("ePub file was successfully created.");
                    sb.AppendLine(string.Empty);
                    sb.AppendLine("Reminder: ePubPack does not validate your files. If your source files contain errors, the ePub will be invalid.");

                    System.Windows.MessageBox.Show(this, sb.ToString(), "ePub File Created");
                }
            }
            catch (Exception ex)
            {
                ExceptionViewerDialog.Show(ex, "Attempt to create ePub file failed.", null, "ePub File Creation Failed.");
            }
        }

        /// <summary>
        /// The ePub format requires mimetype to be the first entry and stored uncompressed, so it
        /// is added with Store before anything else. The root is then walked with an empty prefix,
        /// so entries get paths such as META-INF/container.xml.
        /// </summary>
        private static void CreateEpub(DirectoryInfo srcDir, FileInfo mimetypeFile, string outputEpub)
        {
            using (ZipStorer zip = ZipStorer.Create(outputEpub, string.Empty))
            {
                zip.EncodeUTF8 = true; //Unsure if I need this.
                WriteFile(zip, mimetypeFile, "mimetype", ZipStorer.Compression.Store);
                WriteDirectoryContents(zip, srcDir, string.Empty);
            }
        }

        /// <summary>
        /// Adds each file in srcDir under zipPath plus the file name, then recurses into each
        /// subfolder with the folder name and a slash appended. For example, a.png in OEBPS/images
        /// becomes the entry OEBPS/images/a.png.
        /// </summary>
        private static void WriteDirectoryContents(ZipStorer zip, DirectoryInfo srcDir, string zipPath)
        {
            var files = srcDir.EnumerateFiles();
            foreach (FileInfo file in files)
            {
                // Skips any file named mimetype, in any case and at every depth, because the root
                // one is written first. Also skips any .epub file, so an output saved inside the
                // input folder is not packed into itself.
                if ((string.Compare(file.Name, "mimetype", true) == 0) || (file.Name.EndsWith(".epub", StringComparison.InvariantCultureIgnoreCase)))
                    continue;

                WriteFile(zip, file, zipPath + file.Name, GetMethodFromExt(file));
            }

            var dirs = srcDir.EnumerateDirectories();
            foreach (var dir in dirs)
            {
                WriteDirectoryContents(zip, dir, zipPath + dir.Name + "/");
            }
        }

        /// <summary>
        /// Extensions of already compressed image formats, which are stored without deflate; the
        /// list match is case-sensitive, so .JPG is deflated.
        /// </summary>
        private static List<string> NoCompressExt = new List<string>() { ".jpg", ".png", ".gif" };

        static ZipStorer.Compression GetMethodFromExt(FileInfo file)
        {
            if (NoCompressExt.Contains(file.Extension))
                return ZipStorer.Compression.Store;
            else
                return ZipStorer.Compression.Deflate;
        }

        /// <summary>
        /// Reads the whole file into memory and adds it as one entry stamped with the current time.
        /// </summary>
        private static void WriteFile(ZipStorer zip, FileInfo file, string targetName, ZipStorer.Compression method)
        {
            using (System.IO.MemoryStream outStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file.FullName)))
            {
                outStream.Position = 0;
                zip.AddStream(method, targetName, outStream, DateTime.Now, string.Empty);
            }
        }

        #endregion

        #region Button Handlers

        private void Click_Exit(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Click_UseBackground(object sender, RoutedEventArgs e)
        {
            // Flipping the option and then raising all notices makes BackgroundBrush re-evaluate
            // immediately.
            Properties.Settings.Default.OptionUseBackground = !Properties.Settings.Default.OptionUseBackground;
            NotifyPropertyChanged_All();
        }

        private void Click_ShowFeedback(object sender, RoutedEventArgs e)
        {
            // Only Click_Pack reads this setting, to decide whether to show the success message.
            Properties.Settings.Default.OptionShowFeedback = !Properties.Settings.Default.OptionShowFeedback;
            NotifyPropertyChanged_All();
        }

        private void Click_About(object sender, RoutedEventArgs e)
        {
            AboutBox about = new AboutBox();
            about.Owner = this;
            about.ShowDialog();
        }

        #endregion

        #region Properties & Binding

        public FileInfo InputMimetypeFile
        {
            get { return _InputMimetypeFile; }
            private set
            {
                _InputMimetypeFile = value;
                NotifyPropertyChanged_All();
            }
        }

        /// <summary>
        /// Returns empty when nothing is chosen, so bindings never receive null.
        /// </summary>
        public string InputMimetypeFileName
        {
            get
            {
                if (InputMimetypeFile == null)
                    return string.Empty;
                return InputMimetypeFile.FullName;
            }
        }

        public DirectoryInfo InputDir
        {
            get { return _InputDir; }
            private set
            {
                _InputDir = value;
                NotifyPropertyChanged_All();
            }
        }

        public string InputDirName
        {
            get
            {
                if (InputDir == null)
                    return string.Empty;
                return InputDir.FullName;
            }
        }

        public string OutputFile
        {
            get { return _OutputFile; }
            private set
            {
                _OutputFile = value;
                NotifyPropertyChanged_All();
            }
        }

        /// <summary>
        /// True only when the input folder still exists on disk and an output path is set; the
        /// mimetype and container files are checked later, by Click_Pack.
        /// </summary>
        public bool AreSettingsValid
        {
            get
            {
                if ((InputDir == null) || !(InputDir.Exists))
                    return false;

                if (string.IsNullOrWhiteSpace(OutputFile))
                    return false;

                return true;
            }
        }

        #endregion

        #region ApplicationInfo

        public ApplicationBase Assembly
        {
            get { return _Assembly; }
        }

        /// <summary>
        /// Joins the name and version with one space; both come from the assembly attributes
        /// through ApplicationBase.Info.
        /// </summary>
        public string ApplicationTitle
        {
            get { return ApplicationName + " " + ApplicationVersion; }
        }

        public string ApplicationName
        {
            get { return Assembly.Info.ProductName; }
        }

        public string ApplicationVersion
        {
            get { return Assembly.Info.Version.ToString(); }
        }

        #endregion


        #region INotifyPropertyChanged Members

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Raises a change notice for every bound computed property. Each setter and toggle calls
        /// this rather than naming only what changed, which keeps AreSettingsValid and the name
        /// strings in step.
        /// </summary>
        public void NotifyPropertyChanged_All()
        {
            NotifyPropertyChanged("InputMimetypeFileName");
            NotifyPropertyChanged("InputDirName");
            NotifyPropertyChanged("OutputFile");
            NotifyPropertyChanged("AreSettingsValid");
            NotifyPropertyChanged("BackgroundBrush");
        }

        #endregion
    }
}
