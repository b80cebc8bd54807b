/*
 * Produces labour-contract communication files from ContratoTrabajoDto data: a filled
 * supplementary-hours PDF built from an embedded form template, and XML batch files built from
 * lists of DTOs. GenerarContratoTrabajoXml reads the TipoComunicacion of the first item to choose
 * both the file name and the writer method, so a list is treated as a single kind of
 * communication. Each writer turns the DTOs into typed nodes, places them in the root object's
 * array and serializes that root in ISO-8859-1 with an empty namespace mapping. The
 * supplementary-hours node is assembled from an identification block, an hours block and a
 * free-use block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using iTextSharp.text.pdf;
using iTextSharp.text.xml;
using System.Drawing.Imaging;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using iTextSharp.text;
using CIFNIFTYPE = Ralrolio.Evolution.Laboral.Domain.XML.Contratos.CIFNIFTYPE;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        /// <summary>
        /// Contract service received through the constructor and held for the life of the helper.
        /// </summary>
        private IContratoTrabajoService ContratoTrabajoService;

        public ContratoTrabajoHelper(IContratoTrabajoService contratoTrabajoService)
        {
            ContratoTrabajoService = contratoTrabajoService;
        }

        /// <summary>
        /// Builds one HORAS_TIPO entry for a worker. It combines the contract identification, the
        /// supplementary hours and percentage, and the company's free-use block into a single node.
        /// </summary>
        private HORASTIPOTYPE NodoHorasComplementariasXML(ContratoTrabajoDto datos)
        {
            HORASTIPOTYPE contratoXML = new HORASTIPOTYPE
            {
                DATOS_IDENTIFICACION = GetDatosIdentificacion(datos),
                DATOS_HORAS = GetDatosHorasComplementarias(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contratoXML;
        }

        private DATOS_HORASTYPE GetDatosHorasComplementarias(ContratoTrabajoDto datos)
        {
            DATOS_HORASTYPE datosHorasComplementarias = new DATOS_HORASTYPE();

            // Hours and minutes are each rounded to whole numbers with "n0" and zero-padded to
            // fixed widths of four and two digits. For example, 12 hours and 30 minutes become
            // "0012" + "30" = "001230".
            datosHorasComplementarias.HORAS_TOTAL = datos.ClausulasContrato.HorasComplementarias.ToString("n0").PadLeft(4, '0') + datos.ClausulasContrato.MinutosHorasComplementarias.ToString("n0").PadLeft(2, '0');
            // The percentage is rounded, written with two decimals, its decimal mark removed and
            // then left-padded to four digits, so 30 becomes "3000" and 5 becomes "0500".
            datosHorasComplementarias.PORCENTAJE_HORAS = datos.ClausulasContrato.PorcentajeHorasComplementarias.Redondear().ToString("0.00").Replace(",","").Replace(".","").PadLeft(4, '0');

            return datosHorasComplementarias;
        }

        /// <summary>
        /// Resolves how the contract is identified. A previous-record registration number takes
        /// priority over the current one. When neither gives a key, the company CIF/NIF, the
        /// person's document or the contract start date are used instead.
        /// </summary>
        private DATOS_IDENTIFICACIONTYPE GetDatosIdentificacion(ContratoTrabajoDto datos)
        {
            DATOS_IDENTIFICACIONTYPE datosIdentificacion = new DATOS_IDENTIFICACIONTYPE();

            datosIdentificacion.CLAVE_CONTRATO = !string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe();

            // The company CIF/NIF node is created only when no contract key was found and the DTO
            // carries a CifNif.
            if (string.IsNullOrEmpty(datosIdentificacion.CLAVE_CONTRATO) && !string.IsNullOrEmpty(datos.CifNif))
            {
                datosIdentificacion.CIF_NIF_EMPRESA = new CIFNIFTYPE();
                datosIdentificacion.CIF_NIF_EMPRESA.CIF_NIF = datos.CifNif;
            }

            // This block runs only if the CIF/NIF node was just created. It retries the current
            // registration number and adds the person's identifier: the TipoDocumento name
            // followed by DniNif left-padded to nine characters, so "1234567X" becomes
            // "01234567X".
            if (string.IsNullOrEmpty(datosIdentificacion.CLAVE_CONTRATO) && datosIdentificacion.CIF_NIF_EMPRESA != null)
            {
                datosIdentificacion.CLAVE_CONTRATO = datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe();
                datosIdentificacion.IDENTIFICADORPFISICA = string.Format("{0}{1}", datos.TipoDocumento.ToString(), datos.DniNif.PadLeft(9, '0'));
            }

            // An empty key is normalised to null and the start date, formatted by ValorSiltra, is
            // supplied as the identifying value instead.
            if (string.IsNullOrEmpty(datosIdentificacion.CLAVE_CONTRATO))
            {
                datosIdentificacion.CLAVE_CONTRATO = null;
                datosIdentificacion.FECHA_INICIO_CTO = datos.FechaInicioContrato.ValorSiltra();
            }

            return datosIdentificacion;
        }

        /// <summary>
        /// Fills the supplementary-hours PDF template into a temporary file, then copies its first
        /// page to the final contract path and deletes the temporary file. The final name joins the
        /// trimmed company, centre and worker codes with the record number and contract code. For
        /// example, "01", "0002", "000123", 1 and 502 give
        /// "01.0002_000123.1_502HorasComplementarias.pdf" inside rutaContratos.
        /// </summary>
        public String GenerarHorasComplementariasPDF(ContratoTrabajoDto datos, String rutaContratos, String codigoEmpresa, String codigoCentro, String codigoTrabajador, Int32 numeroFicha, TipoComunicacionContratoEnum tipoComunicacionContratoEnum, String cultureCode = null)
        {
            // Obtengo la ruta donde se guardará el PDF
            String rutaPdf = String.Format(@"{0}\{1}.{2}_{3}.{4}_{5}{6}{7}", rutaContratos, codigoEmpresa.Trim(), codigoCentro.Trim(), codigoTrabajador.Trim(), numeroFicha, datos.CodigoContrato, "HorasComplementarias", ".pdf");

            // The blank template is extracted from the reports assembly resources into a temporary
            // file so PdfReader can open it by path.
            String pdfResource = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "HorasComplementarias.pdf");
            // The temporary output name carries a timestamp down to the second, using a 12-hour
            // clock through "hh".
            String fileOut = PdfHelper.GetTempFilePath("HorasComplementarias" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // This static iTextSharp switch lets PdfReader open documents that restrict editing.
            // It applies process-wide, not just to this reader.
            PdfReader.AllowOpenWithFullPermissions = true;
            PdfReader readerTemp = new PdfReader(pdfResource);

            PdfImportedPage page;

            // Disposing the stamper writes the filled form and closes the FileStream. This must
            // happen before the same file is reopened for copying below.
            using (PdfStamper stamp = new PdfStamper(readerTemp, new FileStream(fileOut, FileMode.Create)))
            {
                stamp.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                AcroFields fields = stamp.AcroFields;
                // Unlike the padded XML value, the form shows unpadded "hours:minutes", so 12 and
                // 5 appear as "12:5".
                fields.SetField("horas", datos.ClausulasContrato.HorasComplementarias.ToString("n0") + ":" + datos.ClausulasContrato.MinutosHorasComplementarias.ToString("n0"));
                // The stored percentage is divided by 100 because "P2" multiplies by 100. For
                // example, 30 becomes 0.30 and is rendered as 30.00 with the current culture's
                // percent format.
                fields.SetField("porcentaje", (datos.ClausulasContrato.PorcentajeHorasComplementarias/100).ToString("P2"));
                fields.SetField("Texto3", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);

                // SERVICIO PUBLICO EMPLEO
                fields.SetField("serviciopublicoempleo", datos.OficinaEmpleo.Safe());

                // FECHA DE REGISTRO
                fields.SetField("fecharegistro", datos.FechaRegistro.HasValue ? datos.FechaRegistro.Value.ToString("dd/MM/yyyy") : string.Empty);

                // NUMERO DE REGISTRO
                fields.SetField("numeroregistro", datos.NumeroRegistroContrato.Safe());

                // DIAS DE PREAVISO CESE
                fields.SetField("diaspreaviso", "3");

                // The voluntary-hours field is always left blank.
                fields.SetField("numerohorasvoluntarias", "");

                // POBLACIÓN
                fields.SetField("poblacion", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.ToString() : string.Empty);

                // The signing day, month name and year are taken from the current date, not from
                // any contract date.
                fields.SetField("dia", DateTime.Now.Day.ToString());
                fields.SetField("mes", DateTimeExtensions.MonthName(DateTime.Now));
                fields.SetField("anyo", DateTime.Now.Year.ToString());

                // Leaving flattening off keeps the stamped fields as editable form fields.
                stamp.FormFlattening = false;
            }

            page = null;
            // The stamped temporary file is reopened and only page 1 is copied into a fresh
            // document at rutaPdf. Any further template pages are not carried over.
            PdfReader reader = new PdfReader(fileOut);
            using (FileStream stream = new FileStream(rutaPdf, FileMode.Create))
            {
                using (Document doc = new Document())
                {
                    using (PdfCopy pdfCopy = new PdfCopy(doc, stream))
                    {
                        doc.Open();
                        page = pdfCopy.GetImportedPage(reader, 1);
                        pdfCopy.AddPage(page);
                        pdfCopy.SetPdfVersion(PdfWriter.PdfVersion17);
                        // FreeReader writes out the imported page's resources and releases the
                        // reader from the copy, so the reader can be closed afterwards.
                        pdfCopy.FreeReader(reader);
                        doc.Close();
                    }
                }
            }
            // Both readers are closed before the temporary file is deleted, so the deletion is not
            // blocked by an open reader.
            reader.Close();

            readerTemp.Close();
            PdfHelper.DeleteFile(fileOut);

            return rutaPdf;
        }

        /// <summary>
        /// Builds the XML file name and writes the matching batch file under rutaContratos. The
        /// name and the writer are both chosen from the first list item alone, and the full path is
        /// returned.
        /// </summary>
        public String GenerarContratoTrabajoXml(IList<ContratoTrabajoDto> datosList, String rutaContratos)
        {
            // Montamos el nombre del fichero
            String ficheroEntrada = string.Empty;

            if (datosList != null && datosList.Count > 0)
            {
                // Contract model 140 and communication model 141 share the "Contrato" prefix and
                // the same writer.
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.ContratoModelo140 || datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.ComunicacionModelo141)
                {
                    ficheroEntrada = "Contrato";
                }
                
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion)
                {
                    ficheroEntrada = "Transformacion";
                }

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    ficheroEntrada = "CopiaBasica";
                }

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias)
                {
                    ficheroEntrada = "HorasComplementarias";
                }
            }

            // A single-item file names the worker's DniNif, giving for example
            // "Transformacion_12345678Z" followed by the timestamp.
            if (datosList != null && datosList.Count == 1)
            {
                ficheroEntrada += "_" + datosList[0].DniNif;
            }

            // Multi-item files add a plural "s", as in "Contratos" or "Transformacions", and carry
            // no DniNif.
            if (datosList.Count > 1)
            {
                ficheroEntrada += "s";
            }

            // The ddMMyyyyhhmmss stamp uses a 12-hour clock, so morning and afternoon times with
            // the same digits produce the same text.
            ficheroEntrada += DateTime.Now.ToString("ddMMyyyyhhmmss") + ".xml";

            String ficheroSalida = Path.Combine(rutaContratos, ficheroEntrada);

            // Dispatch repeats the naming test. If the first item matches none of the four kinds,
            // no file is written but the path is still returned.
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.ContratoModelo140 || datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.ComunicacionModelo141)
            {
                ContratoXML(datosList, ficheroSalida);
            }

            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion)
            {
                TransformacionXML(datosList, ficheroSalida);
            }

            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
            {
                CopiaBasicaXML(datosList, ficheroSalida);
            }

            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias)
            {
                HorasComplementariasXML(datosList, ficheroSalida);
            }

            return ficheroSalida;
        }

        /// <summary>
        /// Writes a HORAS root holding one HORAS_TIPO node per DTO, in list order, built by
        /// NodoHorasComplementariasXML.
        /// </summary>
        private void HorasComplementariasXML(IList<ContratoTrabajoDto> datosList, String ficheroSalida)
        {
            XmlSerializer xs = new XmlSerializer(typeof(HORAS));

            TextWriter w = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1")); //Encoder used to avoid utf-8 characters (added because eu accents are double-coded in utf-8)

            HORAS contratos = new HORAS();

            // Añadimos el contrato
            IList<HORASTIPOTYPE> contratosList = new List<HORASTIPOTYPE>();

            foreach (ContratoTrabajoDto datos in datosList)
            {
                HORASTIPOTYPE contratoTrabajo = NodoHorasComplementariasXML(datos);
                contratosList.Add(contratoTrabajo);
            }

            contratos.HORAS_TIPO = contratosList.ToArray();
            
            // Eliminamos los nombre de espacio xmlns:xsi y el xmlns:xsd
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            // Serializing with the empty namespace map writes the root element without the xsi and
            // xsd declarations.
            xs.Serialize(w, contratos, ns);

            // Closing the writer flushes the buffered ISO-8859-1 text to disk. Until then the file
            // may be incomplete.
            w.Close();
        }

        /// <summary>
        /// Writes a TRANSFORMACIONES root. Each DTO is routed by its CodigoContrato to the builder
        /// and array for that contract code.
        /// </summary>
        private void TransformacionXML(IList<ContratoTrabajoDto> datosList, String ficheroSalida)
        {
            XmlSerializer xs = new XmlSerializer(typeof(TRANSFORMACIONES));

            TextWriter w = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1")); //Encoder used to avoid utf-8 characters (added because eu accents are double-coded in utf-8)

            TRANSFORMACIONES transformaciones = new TRANSFORMACIONES();
            
            // los ordeno por tipo transformacion
            IList<TRANSFORMACION_109TYPE> transformaciones109list = new List<TRANSFORMACION_109TYPE>();
            IList<TRANSFORMACION_139TYPE> transformaciones139list = new List<TRANSFORMACION_139TYPE>();
            IList<TRANSFORMACION_189TYPE> transformaciones189list = new List<TRANSFORMACION_189TYPE>();
            IList<TRANSFORMACION_209TYPE> transformaciones209list = new List<TRANSFORMACION_209TYPE>();
            IList<TRANSFORMACION_239TYPE> transformaciones239list = new List<TRANSFORMACION_239TYPE>();
            IList<TRANSFORMACION_289TYPE> transformaciones289list = new List<TRANSFORMACION_289TYPE>();
            IList<TRANSFORMACION_309TYPE> transformaciones309list = new List<TRANSFORMACION_309TYPE>();
            IList<TRANSFORMACION_339TYPE> transformaciones339list = new List<TRANSFORMACION_339TYPE>();
            IList<TRANSFORMACION_389TYPE> transformaciones389list = new List<TRANSFORMACION_389TYPE>();

            foreach (ContratoTrabajoDto datos in datosList)
            {
                // Only the nine listed codes produce a node. A DTO with any other contract code is
                // skipped without error.
                switch (datos.CodigoContrato)
                {
                    case 109:
                        TRANSFORMACION_109TYPE transformacion109Xml = Transformacion109Xml(datos);
                        transformaciones109list.Add(transformacion109Xml);
                        break;
                    case 139:
                        TRANSFORMACION_139TYPE transformacion139Xml = Transformacion139Xml(datos);
                        transformaciones139list.Add(transformacion139Xml);
                        break;
                    case 189:
                        TRANSFORMACION_189TYPE transformacion189Xml = Transformacion189Xml(datos);
                        transformaciones189list.Add(transformacion189Xml);
                        break;
                    case 209:
                        TRANSFORMACION_209TYPE transformacion209Xml = Transformacion209Xml(datos);
                        transformaciones209list.Add(transformacion209Xml);
                        break;
                    case 239:
                        TRANSFORMACION_239TYPE transformacion239Xml = Transformacion239Xml(datos);
                        transformaciones239list.Add(transformacion239Xml);
                        break;
                    case 289:
                        TRANSFORMACION_289TYPE transformacion289Xml = Transformacion289Xml(datos);
                        transformaciones289list.Add(transformacion289Xml);
                        break;
                    case 309:
                        TRANSFORMACION_309TYPE transformacion309Xml = Transformacion309Xml(datos);
                        transformaciones309list.Add(transformacion309Xml);
                        break;
                    case 339:
                        TRANSFORMACION_339TYPE transformacion339Xml = Transformacion339Xml(datos);
                        transformaciones339list.Add(transformacion339Xml);
                        break;
                    case 389:
                        TRANSFORMACION_389TYPE transformacion389Xml = Transformacion389Xml(datos);
                        transformaciones389list.Add(transformacion389Xml);
                        break;
                }
            }

            // Every array is assigned even when empty. Output is grouped by contract code in the
            // order of the root's properties, keeping list order within each group, rather than
            // following the input order.
            transformaciones.TRANSFORMACION_109 = transformaciones109list.ToArray();
            transformaciones.TRANSFORMACION_139 = transformaciones139list.ToArray();
            transformaciones.TRANSFORMACION_189 = transformaciones189list.ToArray();
            transformaciones.TRANSFORMACION_209 = transformaciones209list.ToArray();
            transformaciones.TRANSFORMACION_239 = transformaciones239list.ToArray();
            transformaciones.TRANSFORMACION_289 = transformaciones289list.ToArray();
            transformaciones.TRANSFORMACION_309 = transformaciones309list.ToArray();
            transformaciones.TRANSFORMACION_339 = transformaciones339list.ToArray();
            transformaciones.TRANSFORMACION_389 = transformaciones389list.ToArray();

            // Eliminamos los nombre de espacio xmlns:xsi y el xmlns:xsd
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            
            xs.Serialize(w, transformaciones, ns);

            w.Close();
        }

        /// <summary>
        /// Writes a LLAMAMIENTOS root for call-up communications. The per-worker LlamamientoXML
        /// overload builds each node.
        /// </summary>
        public void LlamamientoXML(IList<ContratoTrabajoDto> datosList, String ficheroSalida)
        {
            XmlSerializer xs = new XmlSerializer(typeof(LLAMAMIENTOS));

            TextWriter w = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1")); //Encoder used to avoid utf-8 characters (added because eu accents are double-coded in utf-8)

            LLAMAMIENTOS llamamientos = new LLAMAMIENTOS();

            // Añadimos el llamamiento
            IList<LLAMAMIENTOTIPOTYPE> contratosList = new List<LLAMAMIENTOTIPOTYPE>();

            foreach (ContratoTrabajoDto datos in datosList)
            {
                // Only contracts flagged as fixed-discontinuous with an explicit true get a node.
                // Other DTOs are left out, and if none qualify the root is still written with an
                // empty array.
                if (datos.ClausulasContrato.EsContratoFijoDiscontinuo == true)
                {
                    LLAMAMIENTOTIPOTYPE llamamientoXML = LlamamientoXML(datos);

                    contratosList.Add(llamamientoXML);
                }
            }

            llamamientos.LLAMAMIENTO_TIPO = contratosList.ToArray();

            // Eliminamos los nombre de espacio xmlns:xsi y el xmlns:xsd
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            
            xs.Serialize(w, llamamientos, ns);

            w.Close();
        }

        /// <summary>
        /// Writes a COPIASBASICAS root with one COPIABASICA_TIPO node per DTO, in list order, each
        /// built by the per-worker CopiaBasicaXML overload.
        /// </summary>
        private void CopiaBasicaXML(IList<ContratoTrabajoDto> datosList, String ficheroSalida)
        {
            XmlSerializer xs = new XmlSerializer(typeof(COPIASBASICAS));

            TextWriter w = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1")); //Encoder used to avoid utf-8 characters (added because eu accents are double-coded in utf-8)

            COPIASBASICAS copiasbasicas = new COPIASBASICAS();

            // Añadimos la copia basica
            IList<COPIABASICA_TIPOTYPE> contratosList = new List<COPIABASICA_TIPOTYPE>();

            foreach (ContratoTrabajoDto datos in datosList)
            {
                COPIABASICA_TIPOTYPE copiaBasicaXml = CopiaBasicaXML(datos);
                contratosList.Add(copiaBasicaXml);
            }

            copiasbasicas.COPIABASICA_TIPO = contratosList.ToArray();

            // Eliminamos los nombre de espacio xmlns:xsi y el xmlns:xsd
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            
            xs.Serialize(w, copiasbasicas, ns);

            w.Close();
        }
    }
}
