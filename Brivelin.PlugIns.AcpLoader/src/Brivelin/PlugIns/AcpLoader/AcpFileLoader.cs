using System;
using System.Windows.Forms;
using AcpDialogs;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyUtil;
using Brivelin.CyUtil.IO;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.AcpLoader
{
    /// <summary>
    /// Loader of project files of the older format: reads the file, lets the user pick buildings
    /// and stories, builds them into a document and post-processes them.
    /// </summary>
    public class AcpFileLoader : IFileLoader
    {
        public string[] Extensions
        {
            get { return new[] { ".acp" }; }
        }

        public string Description
        {
            get { return ResourceHelper.GetString("strFileDescription"); }
        }

        /// <summary>
        /// A new document built from the file, or null where the file was refused or the import
        /// cancelled.
        /// </summary>
        public object Load(string fileName)
        {
            Document document = new Document();
            document.Insert(new BEnvironment(document), document.DocumentGroup, Document.UndoMode.WithoutUndo);
            return Import(document, fileName) ? document : null;
        }

        /// <summary>
        /// Imports the chosen buildings and stories of the file into the document. False where the
        /// file is not a project file (nothing is built) or the user cancelled.
        /// </summary>
        public bool Import(Document document, string fileName)
        {
            using (ProjectImporter importer = new ProjectImporter())
            {
                if (!importer.Read(fileName))
                {
                    MessageBox.Show(Application.MDIWindow, ResourceHelper.GetString("msgNoProjectFile"), Description,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                using (ImportData data = new ImportData(fileName))
                {
                    importer.Context = data;
                    data.Initialize(importer);
                    using (AcpImportDialog dialog = new AcpImportDialog())
                    {
                        if (dialog.ShowDialog(Application.MDIWindow, data) != DialogResult.OK)
                            return false;
                    }

                    try
                    {
                        importer.LoadTextures();
                        importer.ImportBuildings(document);
                        for (int i = 0; i < data.ProjectInfo.Children.Count; i++)
                        {
                            if (!data.ProjectInfo.IsChildChosen(i))
                                continue;
                            importer.ImportRoofs(document, i);
                            importer.ImportDormers(document, i);
                            importer.ImportWallOpenings(document, i);
                            importer.ImportOpeningRecords(document, i, AcpChunkFile.Code1310720);
                            importer.ImportOpeningRecords(document, i, AcpChunkFile.Code3014656);
                            importer.ImportStairs(document, i);
                            importer.ImportCeilings(document, i);
                            importer.ImportHoles(document, i);
                            importer.ImportSupports(document, i);
                            importer.ImportChimneys(document, i);
                            importer.ImportBearers(document, i);
                            importer.ImportGuides(document, i);
                            importer.ImportTexts(document, i);
                            importer.ImportObjects(document, i);
                        }
                        importer.ImportRoomLabels(document);

                        data.ShowReplaceTexturesDialog();
                        data.ShowReplaceObjectsDialog();
                        data.DoPostProcessing(document, null);
                    }
                    catch (ProgressAbortException)
                    {
                        return false;
                    }
                    data.ShowWarningsDialog();
                }
            }
            return true;
        }
    }
}
