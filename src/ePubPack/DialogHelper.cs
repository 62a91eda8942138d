/*
 * Wraps the standard Win32 open and save dialogs to pick an ePub mimetype file, a target .epub
 * file or a folder. Each method returns the chosen path, or null when the user cancels, and the
 * parameterless overloads pass an empty start path. A start path is used only when it names an
 * existing directory, so a stale saved folder falls back to the dialog's own default location.
 */
using System;
using System.IO;

namespace ePubPack
{
    public class DialogHelper
    {
        #region Methods

        public static string OpenMimetypeFileDialog()
        {
            return OpenMimetypeFileDialog(string.Empty);
        }
        public static string OpenMimetypeFileDialog(string initialPath)
        {
            string fileName = null;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            if (!string.IsNullOrWhiteSpace(initialPath))
            {
                if (Directory.Exists(initialPath))
                {
                    dlg.InitialDirectory = initialPath;
                }
            }

            // The filter matches only files literally named mimetype, which have no extension.
            dlg.Filter = "ePub mimetype files (mimetype)|mimetype";
            dlg.ValidateNames = true;

            var result = dlg.ShowDialog();

            // ShowDialog returns a nullable bool, and only an explicit true counts as a choice, so
            // cancelling or closing the dialog leaves fileName null.
            if ((result == true) && (result.HasValue))
                fileName = dlg.FileName;

            return fileName;
        }

        public static string SaveEpubFileDialog()
        {
            return SaveEpubFileDialog(string.Empty);
        }

        public static string SaveEpubFileDialog(string initialPath)
        {
            string fileName = null;

            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            if (!string.IsNullOrWhiteSpace(initialPath))
            {
                if (Directory.Exists(initialPath))
                {
                    dlg.InitialDirectory = initialPath;
                }
            }

            dlg.DefaultExt = ".epub";
            dlg.Filter = "ePub files (*.epub)|*.epub";
            // AddExtension together with DefaultExt appends .epub when the user types a bare name,
            // and OverwritePrompt asks before an existing file is replaced.
            dlg.AddExtension = true;
            dlg.OverwritePrompt = true;
            dlg.ValidateNames = true;

            var result = dlg.ShowDialog();

            if ((result == true) && (result.HasValue))
                fileName = dlg.FileName;

            return fileName;
        }



        public static string ChooseFolderDialog()
        {
            return ChooseFolderDialog(string.Empty);
        }

        /// <summary>
        /// Picks a folder with a file dialog. CheckFileExists is turned off and a placeholder file
        /// name is filled in, so the user can navigate into a folder and accept. The folder is then
        /// taken from the directory part of the returned path.
        /// </summary>
        public static string ChooseFolderDialog(string initialPath)
        {
            string result = null;

            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            if (!string.IsNullOrWhiteSpace(initialPath))
            {
                if (Directory.Exists(initialPath))
                {
                    dlg.InitialDirectory = initialPath;
                }
            }

            dlg.Title = "Please choose a folder";
            dlg.CheckFileExists = false;
            dlg.FileName = "[Select a Folder…]";
            dlg.Filter = "Folders|no.files";

            var dlgResult = dlg.ShowDialog();
            DirectoryInfo directoryPath;

            if ((dlgResult == true) && (dlgResult.HasValue))
            {
                directoryPath = new DirectoryInfo(Path.GetDirectoryName(dlg.FileName));

                result = directoryPath.FullName;

                // Makes sure the result ends with a separator unless it already ends with either
                // kind, for example C:\Books becomes C:\Books\.
                if (!result.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    if (!result.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                        result = result + Path.DirectorySeparatorChar;
            }

            return result;
        }

        #endregion
    }
}
