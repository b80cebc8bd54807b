/*
 * Produces the output files for labour contracts. It writes a contract PDF chosen by contract
 * type, a one-page complementary-hours PDF filled from an embedded form template, and an XML batch
 * whose file name and writer follow the communication type of the first list entry. Both PDF paths
 * are built from the company, centre and worker codes, the file number and the contract code. The
 * hours PDF is stamped into a temporary clone, then its first page is copied into the final file
 * and the clone is deleted. The XML helpers build an identification node and an hours node per
 * record and serialize them in ISO-8859-1.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Helpers;
using System;
using Ralrolio.Core.Infraestructure.Utils;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System.Xml.Serialization;
using iTextSharp.text.pdf;
using iTextSharp.text;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public string GenerarContratoTrabajoPdf(ContratoTrabajoDto datos, string ruta, string codigoEmpresa, string codigoCentro, string codigoTrabajador, int numeroFicha, TipoComunicacionContratoEnum tipoComunicacion, string copiaBasica = "")
        {
            // Codes are trimmed, so they must not be null; e.g. ruta "C:\out", empresa " 01 ",
            // centro "2", trabajador "15", ficha 3, contrato "C1", no copy suffix gives
            // "C:\out\01.2_15.3_C1.pdf".
            string fichero = string.Format("{0}\\{1}.{2}_{3}.{4}_{5}{6}{7}", ruta, codigoEmpresa.Trim(), codigoCentro.Trim(), codigoTrabajador.Trim(), numeroFicha, datos.CodigoContrato, copiaBasica, ".pdf");
            // A contract type matching no case writes nothing here, but the composed path is still
            // returned.
            switch (datos.TipoContrato)
            {
                case TipoContratoEnum.Indefinido:
                    ContratoIndefinidoPdf(datos, fichero, tipoComunicacion);
                    break;
                case TipoContratoEnum.TipoContratoEnum_Temporal:
                    ContratoTemporalPdf(datos, fichero, tipoComunicacion);
                    break;
                case TipoContratoEnum.TipoContratoEnum_Formacion:
                    ContratoFormacionPdf(datos, fichero, tipoComunicacion);
                    break;
                case TipoContratoEnum.TipoContratoEnum_Practicas:
                    ContratoPracticasPdf(datos, fichero, tipoComunicacion);
                    break;
            }
            return fichero;
        }


        public string GenerarHorasComplementariasPDF(ContratoTrabajoDto datos, string rutaContratos, string codigoEmpresa, string codigoCentro, string codigoTrabajador, int numeroFicha,
            TipoComunicacionContratoEnum tipoComunicacionContratoEnum)
        {
            // Same naming scheme as the contract PDF, with "HorasComplementarias" in the
            // copy-suffix slot.
            var fichero = string.Format("{0}\\{1}.{2}_{3}.{4}_{5}{6}{7}", rutaContratos, codigoEmpresa.Trim(), codigoCentro.Trim(), codigoTrabajador.Trim(), numeroFicha, datos.CodigoContrato, "HorasComplementarias",
                                         ".pdf");

            // The template is extracted from the reports resource assembly into a temp file so
            // PdfReader can open it by path.
            var resourcePlantillaPdfTemp = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "HorasComplementarias.pdf");
            string clonefilepath = PdfHelper.GetTempFilePath("HorasComplementarias" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

            // Static iTextSharp switch that lets readers open owner-password-protected PDFs; it
            // stays set for every PdfReader in the process.
            PdfReader.AllowOpenWithFullPermissions = true;

            PdfReader reader = new PdfReader(resourcePlantillaPdfTemp);

            // Disposing the stamper writes the filled form and closes the FileStream on the clone
            // path.
            using (PdfStamper st = new PdfStamper(reader, new FileStream(clonefilepath, FileMode.Create)))
            {
                st.Writer.SetPdfVersion(PdfWriter.PdfVersion17);

                AcroFields af = st.AcroFields;

                // Hours and minutes are joined unpadded, so 5 hours 5 minutes shows as "5:5".
                af.SetField("horas", datos.ClausulasContrato.HorasComplementarias.ToString("n0") + ":" + datos.ClausulasContrato.MinutosHorasComplementarias.ToString("n0"));
                // P2 multiplies by 100 again, so with a fractional numeric type a stored 25
                // becomes 0.25 and shows as 25.00 % in the current culture.
                af.SetField("porcentaje", (datos.ClausulasContrato.PorcentajeHorasComplementarias / 100).ToString("P2"));
                af.SetField("Texto3", datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("dd/MM/yyyy") : string.Empty);
                af.SetField("serviciopublicoempleo", datos.OficinaEmpleo.Safe());
                af.SetField("fecharegistro", datos.FechaRegistro.HasValue ? datos.FechaRegistro.Value.ToString("dd/MM/yyyy") : string.Empty);
                af.SetField("numeroregistro", datos.NumeroRegistroContrato.Safe());
                // Notice days and voluntary hours are fixed values rather than taken from the
                // contract data.
                af.SetField("diaspreaviso", "3"); 
                af.SetField("numerohorasvoluntarias", "");  
                af.SetField("poblacion", datos.PoblacionResidencia != null ? datos.PoblacionResidencia.ToString() : string.Empty);
                // The signing date fields use today's date, not the contract start date.
                af.SetField("dia", DateTime.Now.Day.ToString());
                af.SetField("mes", DateTime.Now.MonthName());
                af.SetField("anyo", DateTime.Now.Year.ToString());

                // Fields are left unflattened, so the output form stays editable.
                st.FormFlattening = false;
            }

            PdfImportedPage page = null;
            PdfReader reader2 = new PdfReader(clonefilepath);

            using (var fs = new FileStream(fichero, FileMode.Create))
            {
                using (var document = new Document())
                {
                    using (PdfCopy writer = new PdfCopy(document, fs))
                    {
                        document.Open();
                        // Only page 1 of the clone is copied, so any further template pages are
                        // dropped.
                        page = writer.GetImportedPage(reader2, 1);
                        writer.AddPage(page);
                        writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        // Releases the imported reader's cached data from the copy writer once its
                        // page is added.
                        writer.FreeReader(reader2);
                        document.Close();
                    }
                }
            }

            // Both readers are closed before the clone is deleted, since reader2 still has that
            // file open.
            reader2.Close();

            reader.Close();
            PdfHelper.DeleteFile(clonefilepath);

            return fichero;
        }


        public string  GenerarContratoTrabajoXml(IList<ContratoTrabajoDto> datosList,string rutaContratos)
        {

            string cabeceraFichero=string.Empty;
            if (datosList != null && datosList.Count > 0)
            {
                // Only the first record's type is checked; both start types share the "Contrato"
                // prefix.
                if (datosList[0].TipoComunicacion ==TipoComunicacionContratoEnum.InicioBase || datosList[0].TipoComunicacion ==  TipoComunicacionContratoEnum.InicioBonificado) cabeceraFichero = "Contrato";
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion) cabeceraFichero = "Transformacion";
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Llamamiento) cabeceraFichero = "LLamamiento";
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica) cabeceraFichero = "CopiaBasica";
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias) cabeceraFichero = "HorasComplementarias";

            }
            // With one record the prefix gets "_" plus its DNI; with several it gets an "s". For
            // example, one start contract yields "Contrato_<dni><timestamp>.xml".
            if (datosList != null)
                if (datosList.Count == 1) cabeceraFichero = cabeceraFichero + "_" + datosList[0].DniNif;
            // A null list throws here. An empty list passes, leaving only the timestamp as the
            // name, but then fails at datosList[0] below.
            if (datosList.Count > 1) cabeceraFichero += "s";

            cabeceraFichero = cabeceraFichero + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".xml";



            var fichero = Path.Combine(rutaContratos, cabeceraFichero);

            // Dispatches on the same first-record type, so at most one writer runs. A type
            // matching none still returns a path with no file written.
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.InicioBase || datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.InicioBonificado) ContratoXML(datosList, fichero);
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion) TransformacionXML(datosList, fichero);
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Llamamiento) LlamamientoXML(datosList, fichero);
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica) CopiaBasicaXML(datosList, fichero);
            if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias) HorasComplementariasXML(datosList, fichero);

            return fichero;
        }


        /// <summary>
        /// Emits one HORAS_TIPO node per record, in list order, under a single HORAS root.
        /// </summary>
        private void HorasComplementariasXML(IList<ContratoTrabajoDto> datosList, string ficheroSalida)
        {
            var ser = new XmlSerializer(typeof(HORAS));
            // Opened with append false, so an existing file at the path is overwritten.
            TextWriter tw = new StreamWriter(ficheroSalida, false, Encoding.GetEncoding("ISO-8859-1"));

            var datosXml = new HORAS();
            IList<HORASTIPOTYPE> horasTipo = new List<HORASTIPOTYPE>();

            foreach (var data in datosList)
            {
                HORASTIPOTYPE horastipotype = NodoHorasComplementariasXML(data);
                horasTipo.Add(horastipotype);
            }
            datosXml.HORAS_TIPO = horasTipo.ToArray();
            var nm = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer adding xsi/xsd
            // declarations to the root.
            nm.Add("","");
            ser.Serialize(tw, datosXml,nm);
            tw.Close();
        }

        private HORASTIPOTYPE NodoHorasComplementariasXML(ContratoTrabajoDto datos)
        {
            var horastipo = new HORASTIPOTYPE
            {
                DATOS_IDENTIFICACION = GetDatosIdentificacion(datos),
                DATOS_HORAS = GetDatosHorasComplementarias(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
            return horastipo;
        }

        private DATOS_HORASTYPE GetDatosHorasComplementarias(ContratoTrabajoDto datos)
        {
            return new DATOS_HORASTYPE
            {
                HORAS_TOTAL = datos.ClausulasContrato.HorasComplementarias.ToString("n0").PadLeft(4, '0')
                + datos.ClausulasContrato.MinutosHorasComplementarias.ToString("n0").PadLeft(2, '0'),
                PORCENTAJE_HORAS = datos.ClausulasContrato.PorcentajeHorasComplementarias.ToString("0.00").Replace(",", "").Replace(".", "").PadLeft(4, '0')
            };
        }

        #region XML

        private DATOS_IDENTIFICACIONTYPE GetDatosIdentificacion(ContratoTrabajoDto datos)
        {
            var dIdentificacion = new Domain.XML.Contratos.DATOS_IDENTIFICACIONTYPE();

            // The previous file's registration number takes priority over the current contract's
            // number.
            dIdentificacion.CLAVE_CONTRATO = !string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe();

            // The company CIF is attached only when no contract key was found.
            if (string.IsNullOrEmpty(dIdentificacion.CLAVE_CONTRATO) && !string.IsNullOrEmpty(datos.CifNif))
            {
                dIdentificacion.CIF_NIF_EMPRESA = new CIFNIFTYPE();
                dIdentificacion.CIF_NIF_EMPRESA.CIF_NIF = datos.CifNif;
            }
            if (string.IsNullOrEmpty(dIdentificacion.CLAVE_CONTRATO) && dIdentificacion.CIF_NIF_EMPRESA != null)
            {
                dIdentificacion.CLAVE_CONTRATO = datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe();
                // The person identifier is the document type text followed by the DNI left-padded
                // with zeros to nine characters.
                dIdentificacion.IDENTIFICADORPFISICA = string.Format("{0}{1}", datos.TipoDocumento.ToString(), datos.DniNif.PadLeft(9, '0'));
            }
            // With no key at all, CLAVE_CONTRATO is set to null instead of an empty string, and
            // the contract start date is supplied instead.
            if (string.IsNullOrEmpty(dIdentificacion.CLAVE_CONTRATO))
            {
                dIdentificacion.CLAVE_CONTRATO = null;
                dIdentificacion.FECHA_INICIO_CTO = datos.FechaInicioContrato.ValorSiltra();
            }

            return dIdentificacion;
        }
        #endregion
    }
}
