using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Application.Helpers
{
    /// <summary>
    /// Static file helpers for PDF templates, forms and merging; all temporary files go into the
    /// user's temp folder.
    /// </summary>
    public static class PdfHelper
    {
        /// <summary>
        /// Devuelve la ruta del fichero temporal creado
        /// </summary>
        public static string CreateTempFileFromResource(string nombreEnsamblado, string nombreFichero)
        {
            // An empty string is returned when no loaded assembly or no resource matches.
            var result = string.Empty;

            // Only assemblies already loaded are searched, matched by module name prefix; the
            // first match wins.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().Where(x => x.ManifestModule.Name.StartsWith(nombreEnsamblado)).FirstOrDefault();
            if (assembly != null)
            {
                var resources = assembly.GetManifestResourceNames();
                // Matched by suffix, so another resource ending in the same text can be picked;
                // the first match wins.
                var nombreRecurso = resources.Where(x => x.EndsWith(nombreFichero)).FirstOrDefault();
                if (!string.IsNullOrEmpty(nombreRecurso))
                {
                    // The full resource name, namespace included, becomes the file name;
                    // GetTempPath ends with a separator.
                    result = folderTemp + nombreRecurso;

                    if (!Directory.Exists(folderTemp))
                    {
                        Directory.CreateDirectory(folderTemp);
                    }

                    // Check if the aux file exists.
                    DeleteFile(result);

                    // The StreamReader only supplies its base stream; bytes are read raw, so the
                    // encoding has no effect.
                    var srMuestra = new StreamReader(assembly.GetManifestResourceStream(nombreRecurso), System.Text.Encoding.Default);
                    var bridgeStreamRead = new BinaryReader(srMuestra.BaseStream);
                    var longitud = (int)bridgeStreamRead.BaseStream.Length;
                    var model = bridgeStreamRead.ReadBytes(longitud);
                    bridgeStreamRead.Close();
                    srMuestra.Close();

                    // Append is false, so an existing file is overwritten with the exact resource
                    // bytes.
                    var swMuestra = new StreamWriter(result, false, System.Text.Encoding.Default);
                    var bridgeStreamWrite = new BinaryWriter(swMuestra.BaseStream);
                    bridgeStreamWrite.Write(model);
                    bridgeStreamWrite.Close();
                }
            }

            return result;
        }

        private static string folderTemp = Path.GetTempPath();

        public static string GetTempFilePath(string fileName)
        {
            return folderTemp + fileName;
        }

        public static void DeleteFile(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }

        public static void SetField(AcroFields formPage, string nameField, string newNameField, string value)
        {
            // The rename must come first because the value is set under the new name.
            formPage.RenameField(nameField, newNameField);  // El renombrar de los campos del PDF es para mantener 
            // el formato del nombre en el publicador PDF, pero el que se setea es el nuevo.
            formPage.SetField(newNameField, value);
        }

        public static void UnirPdfs(string pathPdfUnido,
                                    System.Collections.Generic.IList<string> paths,
                                    bool borrarLosIndividuales = true,
                                    bool abrirTrasUnir = true,
                                    bool encrypt = false,
                                    string passwordEncrypt = null)
        {
            System.Collections.Generic.List<byte[]> sourceFiles = new System.Collections.Generic.List<byte[]>();
            byte[] buffer;

            // Paths that do not exist are skipped, and the sources are deleted only after the
            // merged file is written.
            foreach (string path in paths) 
            {
                if (File.Exists(path))
                {
                    buffer = File.ReadAllBytes(path);
                    sourceFiles.Add(buffer);
                }
            }
            byte[] pdf = MergeFiles(sourceFiles, encrypt, passwordEncrypt);

            File.WriteAllBytes(pathPdfUnido, pdf);

            if (borrarLosIndividuales)
                foreach (string path in paths)
                    if (path != pathPdfUnido)
                        DeleteFile(path);

            // The merged file opens in the program associated with its extension.
            if (abrirTrasUnir)
                Process.Start(pathPdfUnido);
        }

        static private byte[] MergeFiles(System.Collections.Generic.List<byte[]> sourceFiles, bool encrypt, string passwordEncrypt)
        {
            Document document = new Document();
            using (MemoryStream stream = new MemoryStream())
            {
                // Encryption must be set before document.Open. The same password serves as user
                // and owner password, and only copying and printing are allowed.
                PdfCopy copy = new PdfCopy(document, stream);
                if (encrypt)
                    copy.SetEncryption(
                       System.Text.Encoding.ASCII.GetBytes(passwordEncrypt),
                       System.Text.Encoding.ASCII.GetBytes(passwordEncrypt),
                       PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_PRINTING,
                       PdfWriter.ENCRYPTION_AES_128
                 );

                document.Open();
                int totalCount = 0;
                for (int index = 0; index < sourceFiles.Count; index++)
                {
                    PdfReader reader = new PdfReader(sourceFiles[index]);
                    int pageCount = reader.NumberOfPages;
                    for (int page = 1; page <= pageCount; page++)
                    {
                        totalCount++;
                        PdfImportedPage pagina = copy.GetImportedPage(reader, page);
                        PdfCopy.PageStamp stamp = copy.CreatePageStamp(pagina);

                        // Centered 30 pt from the top and bottom, rotated 1 degree on landscape
                        // pages. For A4 (595x842) the x is 297.5 and the y values are 812 and 30.
                        ColumnText.ShowTextAligned(stamp.GetOverContent(),
                                                   Element.ALIGN_CENTER, new Phrase(string.Empty),
                                                   pagina.Width / 2, pagina.Height - 30f,
                                                   pagina.Width < pagina.Height ? 0f : 1f);

                        ColumnText.ShowTextAligned(stamp.GetOverContent(),
                                                   Element.ALIGN_CENTER, new Phrase(string.Empty),
                                                   pagina.Width / 2, 30f,
                                                   pagina.Width < pagina.Height ? 0f : 1f);

                        // Applies the stamp; it must come before AddPage.
                        stamp.AlterContents();
                        copy.AddPage(pagina);
                    }

                    copy.SetPdfVersion(PdfWriter.PdfVersion17); // used when combining above PDF version 1.5 and retaining bookmarks
                    copy.FreeReader(reader);
                    reader.Close();
                }

                // Closing writes the trailer, so it must come before ToArray.
                document.Close();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// With null data nothing happens. The field is removed only when it has positions, so it
        /// does not cover the image.
        /// </summary>
        public static void AddImage(PdfStamper stamper, AcroFields form, string fieldName, byte[] dataImage)
        {
            //First check if we have any data to the image, if not, we can skip the process.
            if (dataImage == null) return;

            //Get the positions of the field: page, left, bottom, right and top of each
            float[] positions = form.GetFieldPositions(fieldName);
            //If we have positions...
            if (positions != null && positions.Length > 0)
            {
                //Loop over the positions (although most liekly this will be only 1)
                for (int i = 0; i + 4 < positions.Length; i += 5)
                {
                    //Get the rect for the location
                    Rectangle r = new Rectangle(positions[i + 1], positions[i + 2], positions[i + 3], positions[i + 4]);

                    //Load the image data
                    Image im = Image.GetInstance(dataImage);

                    //Resize image to rectangle size
                    im.ScaleToFit(r.Width, r.Height);

                    im.Border = Rectangle.BOTTOM_BORDER;
                    // Right-aligned and bottom-aligned in the field. For a 100x50 field at left
                    // 200 and an image scaled to 40x50, x is 260.
                    im.SetAbsolutePosition(r.Left + (r.Width - im.ScaledWidth), r.Top - r.Height);

                    //Now add the image to the top layer
                    PdfContentByte pdfContentByteOverContent = stamper.GetOverContent((int)positions[i]);

                    //Add the image
                    pdfContentByteOverContent.AddImage(im);
                }
                //The image is ready, we can remove the field we had to force the position.
                form.RemoveField(fieldName);
            }
        }

        /// <summary>
        /// Recupera un fichero a partir de una cadena
        /// </summary>
        /// <param name="base64String">Cadena que representa el contenido del fichero</param>
        /// <param name="filePath">Ruta de creación</param>
        public static string CreateFileFromBase64String(string base64String, string filePath)
        {
            // OpenOrCreate does not truncate, so any old file is deleted first. Invalid base64
            // throws after that deletion.
            DeleteFile(filePath);

            byte[] bytes = Convert.FromBase64String(base64String);
            FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();

            return filePath;
        }

        /// <summary>
        /// Writes the PDF a reply carries in two base64 parts (the second may be empty) to
        /// <paramref name="filePath"/>: both parts become one PDF. Returns the path, or null when
        /// the reply carries no PDF.
        /// </summary>
        public static string CreateFileFromPdfBase64(string pdf1, string pdf2, string filePath)
        {
            if (string.IsNullOrEmpty(pdf1) || string.IsNullOrEmpty(pdf2))
            {
                string pdf = string.IsNullOrEmpty(pdf1) ? pdf2 : pdf1;
                return string.IsNullOrEmpty(pdf) ? null : CreateFileFromBase64String(pdf, filePath);
            }
            var partes = new System.Collections.Generic.List<string>
            {
                CreateFileFromBase64String(pdf1, GetTempFilePath(Guid.NewGuid() + ".pdf")),
                CreateFileFromBase64String(pdf2, GetTempFilePath(Guid.NewGuid() + ".pdf"))
            };
            UnirPdfs(filePath, partes, true, false);
            return filePath;
        }
    }
}
