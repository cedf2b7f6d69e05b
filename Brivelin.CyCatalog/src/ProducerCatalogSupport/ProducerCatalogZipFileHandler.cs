using System;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

namespace ProducerCatalogSupport
{
    /// <summary>
    /// Unpacks a zip archive into a target folder. It is only usable once both the archive path and
    /// the target folder are non-empty, which IsInit reports.
    /// </summary>
    internal class ProducerCatalogZipFileHandler
    {
        private bool initialized;
        private string fullZipFileName;
        private string targetDir;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProducerCatalogZipFileHandler()
        {
            fullZipFileName = string.Empty;
            targetDir = string.Empty;
            initialized = false;
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="theFullZipFileName">Name mit Pfad der Zip Datei.</param>
        /// <param name="theTargetDir">Pfad zum Zielverzeichnis.</param>
        public ProducerCatalogZipFileHandler(string theFullZipFileName, string theTargetDir)
        {
            fullZipFileName = theFullZipFileName;
            targetDir = theTargetDir;
            // A null argument throws here on Length; empty strings leave the handler
            // uninitialized, so UnzipZipFile returns false.
            if (theFullZipFileName.Length > 0 && theTargetDir.Length > 0)
            {
                initialized = true;
            }
            else
            {
                initialized = false;
            }
        }
        /// <summary>
        /// Gibt/setzt den Namen mit Pfad der Zip Datei.
        /// </summary>
        public string FullZipFileName
        {
            get { return fullZipFileName; }
            set
            {
                fullZipFileName = value;
                CheckInit();
            }
        }
        /// <summary>
        /// Gibt/setzt den Ziel Pfad.
        /// </summary>
        public string TargetDir
        {
            get { return targetDir; }
            set
            {
                targetDir = value;
                CheckInit();
            }
        }
        /// <summary>
        /// Gibt Auskunft, ob der Handler initialisiert ist.
        /// </summary>
        public bool IsInit
        {
            get { return initialized; }
        }
        /// <summary>
        /// Entpackt ein Zip Datei.
        /// Initialisierung mit gültigen Werten vorausgesetzt.
        /// </summary>
        /// <returns>Ergebnis des Entpackvorgangs.</returns>
        public bool UnzipZipFile()
        {
            // Returns false without logging when the handler is uninitialized, the archive is
            // missing, or extraction throws; only the exception case is logged.
            if (initialized == true)
            {
                // überprüfe, ob die zip Datei existiert.
                if (ZipFileExists(fullZipFileName) == true)
                {
                    // überprüfe, ob das Zielverzeichnis existiert
                    if (DirectoryExists(targetDir) == false)
                    {
                        // erstelle das Zielverzeichnis
                        CreateTargetDirectory(targetDir);
                    }

                    try
                    {
                        ZipEntry currentEntry;
                        String directoryName;
                        String fileName;
                        Int32 size;
                        Byte[] data;
                        using (ZipInputStream inputStream = new ZipInputStream(File.OpenRead(fullZipFileName)))
                        {
                            while ((currentEntry = inputStream.GetNextEntry()) != null)   // für jede Datei in der zip Datei
                            {
                                // trenne Datei- und Verzeichnisname
                                directoryName = Path.GetDirectoryName(currentEntry.Name);
                                fileName = Path.GetFileName(currentEntry.Name);
                                // The entry name is resolved against the target folder before
                                // anything is written, so that an entry whose name climbs out of
                                // the folder can be caught by the check below.
                                string entryPath = Path.Combine(targetDir, currentEntry.Name.Replace("/", "\\\\"));
                                if (!IsInsideTargetDir(entryPath))
                                {
                                    // Einträge außerhalb des Zielverzeichnisses werden übersprungen
                                    continue;
                                }
                                // Entries with a folder part get that folder created first, so
                                // that File.Create below finds its parent directory.
                                if (directoryName.Length > 0)
                                {
                                    string entryDirectory = Path.Combine(targetDir, directoryName);
                                    // The entry's folder is checked separately, so no directory is
                                    // created outside the target even when the file path itself
                                    // passed.
                                    if (!IsInsideTargetDir(entryDirectory))
                                    {
                                        continue;
                                    }
                                    // erstelle Unterordner
                                    Directory.CreateDirectory(entryDirectory);
                                }

                                // Directory entries have an empty file name and only create
                                // folders; nothing is written for them.
                                if (fileName != String.Empty)
                                {
                                    using (FileStream streamWriter = File.Create(entryPath))
                                    {
                                        // extrahiere die Datei
                                        size = 2048;
                                        data = new byte[2048];
                                        // Copies the entry in 2048-byte chunks until Read returns
                                        // 0, which marks the end of the current entry rather than
                                        // the end of the archive.
                                        while (true)
                                        {
                                            size = inputStream.Read(data, 0, data.Length);
                                            if (size > 0)
                                            {
                                                streamWriter.Write(data, 0, size);
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // True means every entry was read; entries skipped by the folder check
                        // still count as success.
                        return true;
                    }
                    catch (System.Exception ex)
                    {
                        Brivelin.CyUtil.Logging.Log(this, "ProducerCatalogZipFileHandler.UnzipZipFile", ex.ToString(), Brivelin.CyUtil.LoggingType.Error);
                        ex = null;
                        return false;
                    }
                }
                else
                {
                    // zip Datei nicht gefunden
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #region Hilfsfunktionen
        /// <summary>
        /// Prüft, ob ein Pfad innerhalb des Zielverzeichnisses liegt.
        /// </summary>
        /// <param name="path">Der zu prüfende Pfad.</param>
        /// <returns>Ergebnis der Prüfung.</returns>
        private bool IsInsideTargetDir(string path)
        {
            // Both paths get a trailing separator before the prefix test, so "C:\out" does not
            // match "C:\outside\x". Case is ignored to suit the Windows file system.
            string separator = Path.DirectorySeparatorChar.ToString();
            string basePath = Path.GetFullPath(targetDir);
            if (!basePath.EndsWith(separator))
            {
                basePath += separator;
            }
            string fullPath = Path.GetFullPath(path);
            if (!fullPath.EndsWith(separator))
            {
                fullPath += separator;
            }
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Prüft die Parameter der Klasse auf Notwendigkeit der Reinitialsierung.
        /// </summary>
        private void CheckInit()
        {
            // Only ever switches to initialized; clearing a path afterwards does not reset the
            // flag, so a later unzip runs with the empty value.
            if (fullZipFileName.Length > 0 && targetDir.Length > 0)
            {
                initialized = true;
            }
        }
        /// <summary>
        /// Prüft, ob die zip Datei existiert
        /// </summary>
        /// <param name="strZipFile">Name und Pfad der Zip Datei.</param>
        /// <returns>Ergebnis der Prüfung.</returns>
        private bool ZipFileExists(string strZipFile)
        {
            // An empty path is reported as missing without touching the file system.
            if (strZipFile.Length > 0)
            {
                FileInfo fileInfo = new FileInfo(strZipFile);
                bool bolResult;
                if (fileInfo.Exists)
                {
                    // exists
                    bolResult = true;
                }
                else
                {
                    // not exists
                    bolResult = false;
                }
                return bolResult;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Prüft, ob ein Ordner existiert.
        /// </summary>
        /// <param name="strDirectory">Name und Pfad des zu prüfenden DIrektory.</param>
        /// <returns>Ergebnis der Prüfung.</returns>
        private bool DirectoryExists(string strDirectory)
        {
            if (strDirectory.Length > 0)
            {
                DirectoryInfo dir = new DirectoryInfo(strDirectory);
                bool bolResult;
                if (dir.Exists)
                {
                    // exists
                    bolResult = true;
                }
                else
                {
                    // not exists
                    bolResult = false;
                }
                return bolResult;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Erstellt ein Verzeichnis.
        /// </summary>
        /// <param name="strDirectory">Der zu erstellende Verzeichniname mit Pfad.</param>
        /// <returns>Ergebnis der Operation.</returns>
        private bool CreateTargetDirectory(string strDirectory)
        {
            // Returns false only for an empty path; a failure in Create throws to the caller.
            if (strDirectory.Length > 0)
            {
                DirectoryInfo dir = new DirectoryInfo(strDirectory);
                // create directories
                dir.Create();
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion  // Hilfsfunktionen
    }
}
