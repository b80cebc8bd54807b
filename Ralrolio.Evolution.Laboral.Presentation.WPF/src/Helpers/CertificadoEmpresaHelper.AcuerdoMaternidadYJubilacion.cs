/*
 * Fills the form fields of PDF templates embedded as resources with company, representative and
 * worker data from a CertificadoEmpresaDto, and writes each filled form to the path the caller
 * passes. Every method runs the same sequence: it gets a temporary copy of its template, opens it
 * with PdfReader, and stamps it into a new file at ruta. It then sets the fields by their template
 * names, adds the company signature image when there is one, leaves the form unflattened, disposes
 * the stamper, closes the reader, deletes the temporary template and returns the output path. The
 * methods share no state apart from the static PdfReader.AllowOpenWithFullPermissions flag, which
 * each of them sets. Two of them choose between two templates by the company's Regimen.
 */
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils;
using iTextSharp.text.pdf;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class CertificadoEmpresaHelper
    {
        /// <summary>
        /// Returns the same path it was given once the PDF is written there. Empresa.Regimen,
        /// Representante, Trabajador and Fecha are read without null checks, so the caller must
        /// supply all of them.
        /// </summary>
        public string GenerarAcuerdoEmpresaTrabajadorMaternidadPaternidad(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaFinal = ruta;

            var rutaOrigen = string.Empty;

            // ConvenioEspecial companies get the template whose resource name ends in "_ISM", and
            // every other regime gets the plain one. The same field names are filled below
            // whichever template is chosen.
            if (datos.Empresa.Regimen.Value == RegimenEnum.ConvenioEspecial)
            {
                // The returned path is both what the reader opens and what DeleteFile removes at
                // the end, so it must stay in rutaOrigen until then.
                rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Acuerdo_disfrute_descanso_nac_cuidado_menor_TP_ISM.pdf");
            }
            else
            {
                rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Acuerdo_disfrute_descanso_nac_cuidado_menor_TP.pdf");
            }



            // This is a static, process-wide iTextSharp flag that lets a template carrying
            // owner-password restrictions be stamped. It has to be set before the reader is opened
            // and wrapped by the stamper.
            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(rutaOrigen);
            // FileMode.Create creates the file at ruta or truncates an existing one. The filled
            // PDF is only complete once the stamper is disposed at the end of this block.
            using (var stamper = new PdfStamper(reader, new FileStream(rutaFinal, FileMode.Create)))
            {
                var acroFields = stamper.AcroFields;

                // Field names must match the template's form field names exactly, accents
                // included. iTextSharp's SetField writes nothing and returns false for a name the
                // template lacks, so a typo fails silently.
                acroFields.SetField("Nom_Apel", datos.Representante.NombreCompleto.Safe());
                acroFields.SetField("Dni_nie", datos.Representante.NifCif.Safe());

                acroFields.SetField("En_de", datos.Representante.Cargo.Safe());
                acroFields.SetField("Org_emp", datos.Empresa.Nombre.Safe());
                acroFields.SetField("Cód_cue", datos.Empresa.CCC.Safe());
                acroFields.SetField("Domicilio", datos.Empresa.DomicilioNombre.Safe());
                acroFields.SetField("Número", datos.Empresa.DomicilioNumero.Safe());
                acroFields.SetField("Localidad", datos.Empresa.Localidad.Safe());
                acroFields.SetField("Cód_pos", datos.Empresa.CodigoPostal.Safe());
                acroFields.SetField("Provincia", datos.Empresa.Provincia.Safe());

                acroFields.SetField("Nom_Apel2", datos.Trabajador.NombreCompleto.Safe());
                acroFields.SetField("Seg_soc", datos.Trabajador.NAF.Safe());
                acroFields.SetField("Dni_nie-32", datos.Trabajador.NIF.Safe());

                // A missing percentage leaves the field empty. A present one is printed with its
                // plain ToString and no percent sign.
                acroFields.SetField("Por_tra", datos.Trabajador.PorcentajeJornadaTrabajo.HasValue ? datos.Trabajador.PorcentajeJornadaTrabajo.Value.ToString() : string.Empty);

                // ToString with a format string shows this start date is a non-nullable DateTime,
                // so it is always written, while a missing end date leaves FechaHasta empty.
                // "MMMM" spells the month name in the current thread culture.
                acroFields.SetField("FechaDesde", datos.Trabajador.FechaBajaIncidenciaMaternidadPaternidad.ToString("dd MMMM yyyy"));
                acroFields.SetField("FechaHasta", datos.Trabajador.FechaAltaIncidenciaMaternidadPaternidad.HasValue ? datos.Trabajador.FechaAltaIncidenciaMaternidadPaternidad.Value.ToString("dd MMMM yyyy") : string.Empty);

                acroFields.SetField("Localidd", datos.Empresa.Localidad.Safe());
                // datos.Fecha must have a value. Its day, month name and year go to three separate
                // fields, and "yy" keeps only the last two digits of the year.
                acroFields.SetField("Día1", datos.Fecha.Value.ToString("dd"));
                acroFields.SetField("Mes1", datos.Fecha.Value.ToString("MMMM"));
                acroFields.SetField("Año1", datos.Fecha.Value.ToString("yy"));

                // Without a Firma the Firma_af_image field stays as the template has it.
                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, acroFields, "Firma_af_image", datos.Empresa.Firma.Data);

                // False keeps the filled fields editable in the output, so they can still be
                // corrected in a PDF viewer.
                stamper.FormFlattening = false;
            }
            // The reader is closed only after the stamper that reads the template through it has
            // been disposed, and the temporary template is deleted only after that.
            reader.Close();
            PdfHelper.DeleteFile(rutaOrigen);
            return rutaFinal;
        }



        /// <summary>
        /// Fills CE_Jubilacion.pdf with company and representative data, worker identity and
        /// address, the leaving date, up to six contribution bases (newest first) and up to four
        /// holiday periods (oldest first). It then adds the signing place and date.
        /// </summary>
        public string GenerarJubilacion(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaFinal = ruta;
            var rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Jubilacion.pdf");



            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(rutaOrigen);
            using (var stamper = new PdfStamper(reader, new FileStream(rutaFinal, FileMode.Create)))
            {
                var acroFields = stamper.AcroFields;

                acroFields.SetField("NOM_CER", datos.Representante.NombreCompleto.Safe());
                acroFields.SetField("CAR_DES", datos.Representante.Cargo.Safe());
                acroFields.SetField("DEN_EMP", datos.Empresa.Nombre.Safe());
                acroFields.SetField("ACT", datos.Empresa.DescripcionCNAE.Safe());
                acroFields.SetField("COD_COT", datos.Empresa.CCC.Safe());
                acroFields.SetField("DOM_NUM", datos.Empresa.DomicilioNombre.Safe());
                acroFields.SetField("NUM_TEL", datos.Empresa.DomicilioTelefono.Safe());
                acroFields.SetField("NUM_FAX", datos.Empresa.Fax.Safe());
                acroFields.SetField("COD_POS", datos.Empresa.CodigoPostal.Safe());
                acroFields.SetField("LOC", datos.Empresa.Localidad.Safe());
                acroFields.SetField("PRO", datos.Empresa.Provincia.Safe());

                acroFields.SetField("1. APE_NOM", datos.Trabajador.NombreCompleto.Safe());
                acroFields.SetField("1. DNI_PAS", datos.Trabajador.NIF.Safe());
                // In the "dd/MM/yyyy" format the "/" is the current culture's date separator. A
                // missing birth date leaves the field empty.
                acroFields.SetField("1. FEC_NAC", datos.Trabajador.FechaNacimiento.HasValue ? datos.Trabajador.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                acroFields.SetField("1. LOC", datos.Trabajador.Localidad.Safe());
                acroFields.SetField("1. PRO", datos.Trabajador.Provincia.Safe());
                acroFields.SetField("1. NUM_SOC", datos.Trabajador.NAF.Safe());
                acroFields.SetField("1. DOM_NUM", datos.Trabajador.DomicilioNombre.Safe());
                acroFields.SetField("1. COD_POS", datos.Trabajador.CodigoPostal.Safe());
                acroFields.SetField("1. LOC 1", datos.Trabajador.Localidad.Safe());
                acroFields.SetField("1. PRO_1", datos.Trabajador.Provincia.Safe());
                // A literal "" clears the field; nothing in this method supplies a value for it.
                acroFields.SetField("1. DES_REA", "");


                acroFields.SetField("2. ENS_ACT", "");
                acroFields.SetField("2. ENS_POR", datos.Trabajador.DescripcionCausaSituacionDesempleo.Safe());
                acroFields.SetField("2. FEC_BAJ", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);

                // All sixteen section 3 fields are set empty and no later code writes them, so
                // they always come out blank.
                acroFields.SetField("3. DES", "");
                acroFields.SetField("3. HAS", "");
                acroFields.SetField("3. DES_1", "");
                acroFields.SetField("3. HAS_1", "");
                acroFields.SetField("3. DES_2", "");
                acroFields.SetField("3. HAS_2", "");
                acroFields.SetField("3. DES_3", "");
                acroFields.SetField("3. HAS_3", "");
                acroFields.SetField("3. DES_4", "");
                acroFields.SetField("3. HAS_4", "");
                acroFields.SetField("3. DES_5", "");
                acroFields.SetField("3. HAS_5", "");
                acroFields.SetField("3. DES_6", "");
                acroFields.SetField("3. HAS_6", "");
                acroFields.SetField("3. DES_7", "");
                acroFields.SetField("3. HAS_7", "");

                // A null list skips section 4 entirely, and an empty list writes no row.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    int i = 0;
                    // Sorting newest first puts the most recent period in the top row. Every line
                    // must have a PeriodoBaseCotizacion, because its Value is read below.
                    foreach (var baseCotizacion in from x in datos.Trabajador.LineasBaseCotizacion orderby x.PeriodoBaseCotizacion descending select x)
                    {
                        string campo1 = "";
                        string campo2 = "";
                        string campo3 = "";
                        string campo4 = "";
                        // Row 0 uses the bare names and row i appends "_i", so rows map to "4.
                        // MES_AÑO", "4. MES_AÑO_1" … "4. MES_AÑO_5".
                        if (i == 0)
                        {
                            campo1 = "4. MES_AÑO";
                            campo2 = "4. NUM_DIA";
                            campo3 = "4. GRU_COT";
                            campo4 = "4. BAS_COT";
                        }
                        else
                        {

                            campo1 = "4. MES_AÑO_" + i.ToString();
                            campo2 = "4. NUM_DIA_" + i.ToString();
                            campo3 = "4. GRU_COT_" + i.ToString();
                            campo4 = "4. BAS_COT_" + i.ToString();
                        }
                        // The month has no leading zero: month 3 gives "3/" followed by the
                        // four-digit year.
                        acroFields.SetField(campo1, baseCotizacion.PeriodoBaseCotizacion.Value.Month.ToString() + "/" + baseCotizacion.PeriodoBaseCotizacion.Value.Year.ToString());
                        acroFields.SetField(campo2, baseCotizacion.Dias.HasValue ? baseCotizacion.Dias.Value.ToString() : string.Empty);
                        // The contribution group is taken from the worker, not from the line, so
                        // every row shows the same group.
                        acroFields.SetField(campo3, datos.Trabajador.GrupoCotizacion.HasValue ? datos.Trabajador.GrupoCotizacion.Value.ToString() : string.Empty);
                        acroFields.SetField(campo4, baseCotizacion.BCC.HasValue ? baseCotizacion.BCC.Value.ToString() : string.Empty);

                        i++;
                        // The template has six rows: with ten lines, the six newest are written
                        // and the four oldest are dropped.
                        if (i == 6)//solo hay 6 filas
                            break;
                    }


                }

                // Count is read without a null check, so the list must be non-null; an empty list
                // skips section 5.
                if (datos.Trabajador.TramosVacacionesL13.Count > 0)
                {
                    int i = 0;
                    // Unlike the contribution bases, holiday periods are sorted by start date
                    // ascending and fill "5. DES", then "5. DES_1" to "5. DES_3". With six
                    // periods, the two latest are not printed.
                    foreach (var tramo in from x in datos.Trabajador.TramosVacacionesL13 orderby x.FechaInicio select x)
                    {
                        string campo1 = string.Empty;
                        string campo2 = string.Empty;
                        string campo3 = string.Empty;

                        if (i == 0)
                        {
                            campo1 = "5. DES";
                            campo2 = "5. HAS";
                            campo3 = "5. BAS_COT";
                        }
                        else
                        {
                            campo1 = "5. DES_" + i.ToString();
                            campo2 = "5. HAS_" + i.ToString();
                            campo3 = "5. BAS_COT_" + i.ToString();
                        }

                        acroFields.SetField(campo1, tramo.FechaInicioStr);
                        acroFields.SetField(campo2, tramo.FechaFinStr);
                        // A period without BCC leaves its base field empty while its dates are
                        // still written.
                        acroFields.SetField(campo3, tramo.BCC.HasValue ? tramo.BCC.Value.Safe() : string.Empty);

                        i++;
                        if (i == 4)//solo hay 4 filas
                            break;
                    }


                }

                // Signing place and date. The two-digit year goes into the field named "3.1 año",
                // because that is the template's name for it.
                acroFields.SetField("6. LOC", datos.Empresa.Localidad.Safe());
                acroFields.SetField("6. DIA", datos.Fecha.Value.ToString("dd"));
                acroFields.SetField("6. MES", datos.Fecha.Value.ToString("MMMM"));
                acroFields.SetField("3.1 año", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, acroFields, "Firma_af_image", datos.Empresa.Firma.Data);

                stamper.FormFlattening = false;
            }
            reader.Close();
            PdfHelper.DeleteFile(rutaOrigen);
            return rutaFinal;
        }

        /// <summary>
        /// Fills CE_Jubilacion_Anticipada_Acuerdo_Colectivo.pdf with the company header, the
        /// representative, the worker's identity, birth and leaving dates, and the six most recent
        /// contribution bases. The retirement date and sections 2 and 4 are cleared, not filled.
        /// </summary>
        public string GenerarJubilacionAnticipada(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaFinal = ruta;
            var rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Jubilacion_Anticipada_Acuerdo_Colectivo.pdf");


            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(rutaOrigen);
            using (var stamper = new PdfStamper(reader, new FileStream(rutaFinal, FileMode.Create)))
            {
                var acroFields = stamper.AcroFields;

                // Each conditional turns a null value into an empty field.
                acroFields.SetField("Nom_soc", datos.Empresa.Nombre != null ? datos.Empresa.Nombre : string.Empty);
                acroFields.SetField("Act", "");
                acroFields.SetField("Cod_cot", datos.Empresa.CCC != null ? datos.Empresa.CCC : string.Empty);
                acroFields.SetField("Dom", datos.Empresa.DomicilioNombre.Safe());
                acroFields.SetField("Núm", datos.Empresa.DomicilioNumero != null ? datos.Empresa.DomicilioNumero : string.Empty);
                acroFields.SetField("Blo", datos.Empresa.DomicilioBloque != null ? datos.Empresa.DomicilioBloque : string.Empty);
                acroFields.SetField("Esc", datos.Empresa.DomicilioEscalera != null ? datos.Empresa.DomicilioEscalera : string.Empty);
                acroFields.SetField("Pis", datos.Empresa.DomicilioPiso != null ? datos.Empresa.DomicilioPiso : string.Empty);
                acroFields.SetField("Pue", datos.Empresa.DomicilioPuerta != null ? datos.Empresa.DomicilioPuerta : string.Empty);
                acroFields.SetField("Cod_pos", datos.Empresa.CodigoPostal != null ? datos.Empresa.CodigoPostal : string.Empty);
                acroFields.SetField("Loc", datos.Empresa.Localidad != null ? datos.Empresa.Localidad : string.Empty);
                acroFields.SetField("Pro", datos.Empresa.Provincia);
                acroFields.SetField("Nom_ape", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                acroFields.SetField("Car_des", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                acroFields.SetField("1. Fec_jub", "");
                acroFields.SetField("1. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                acroFields.SetField("1. Dni_pas", datos.Trabajador.NIF.Safe());
                acroFields.SetField("1. Fec_nac", datos.Trabajador.FechaNacimiento.HasValue ? datos.Trabajador.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                acroFields.SetField("1. Fec_baj", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                acroFields.SetField("2. Hij", "");
                #region Base cotización
                // Every contribution row is cleared first, so the loop below writes the newest
                // periods over the cleared rows and the rows it does not reach stay blank.
                acroFields.SetField("3. Año", "");
                acroFields.SetField("3. Mes", "");
                acroFields.SetField("3. Día_cot", "");
                acroFields.SetField("3. Bas_cot", "");
                acroFields.SetField("3.1 Año", "");
                acroFields.SetField("3.1 Mes", "");
                acroFields.SetField("3.1 Día_cot", "");
                acroFields.SetField("3.1 Bas_cot", "");
                acroFields.SetField("3.2 Año", "");
                acroFields.SetField("3.2 Mes", "");
                acroFields.SetField("3.2 Día_cot", "");
                acroFields.SetField("3.2 Bas_cot", "");
                acroFields.SetField("3.3 Año", "");
                acroFields.SetField("3.3 Mes", "");
                acroFields.SetField("3.3 Día_cot", "");
                acroFields.SetField("3.3 Bas_cot", "");
                acroFields.SetField("3.4 Año", "");
                acroFields.SetField("3.4 Mes", "");
                acroFields.SetField("3.4 Día_cot", "");
                acroFields.SetField("3.4 Bas_cot", "");
                acroFields.SetField("3.5 Año", "");
                acroFields.SetField("3.5 Mes", "");
                acroFields.SetField("3.5 Día _cot", "");
                acroFields.SetField("3.5 Bas_cot", "");
                acroFields.SetField("3.6 Año", "");
                acroFields.SetField("3.6 Mes", "");
                acroFields.SetField("3.6 Día_cot", "");
                acroFields.SetField("3.6 Bas_cot", "");
                acroFields.SetField("3.7 Año", "");
                acroFields.SetField("3.7 Mes", "");
                acroFields.SetField("3.7 Día_cot", "");
                acroFields.SetField("3.7 Bas_cot", "");
                // Eight rows, 3 through 3.7, are cleared above, but the loop stops after six, so
                // rows 3.6 and 3.7 are never filled.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    int i = 0;
                    // Newest first: the latest period fills "3. Año" and the next ones fill "3.1
                    // Año" to "3.5 Año". Each line needs a PeriodoBaseCotizacion value.
                    foreach (var baseCotizacion in from x in datos.Trabajador.LineasBaseCotizacion orderby x.PeriodoBaseCotizacion descending select x)
                    {
                        string campo1 = "";
                        string campo2 = "";
                        string campo3 = "";
                        string campo4 = "";
                        if (i == 0)
                        {
                            campo1 = "3. Año";
                            campo2 = "3. Mes";
                            campo3 = "3. Día_cot";
                            campo4 = "3. Bas_cot";
                        }
                        else
                        {

                            // In this template every field puts the index after the section
                            // number ("3.1 Año", "3.1 Día_cot"); row 5's days field has a space
                            // before "_cot", as the template names it.
                            campo1 = "3." + i.ToString() + " Año";
                            campo2 = "3." + i.ToString() + " Mes";
                            campo3 = i == 5 ? "3.5 Día _cot" : "3." + i.ToString() + " Día_cot";
                            campo4 = "3." + i.ToString() + " Bas_cot";
                        }
                        // Year and month go to separate fields as plain numbers, so March is
                        // written as 3, not 03.
                        acroFields.SetField(campo1, baseCotizacion.PeriodoBaseCotizacion.Value.Year.ToString());
                        acroFields.SetField(campo2, baseCotizacion.PeriodoBaseCotizacion.Value.Month.ToString());
                        acroFields.SetField(campo3, baseCotizacion.Dias.HasValue ? baseCotizacion.Dias.Value.ToString() : string.Empty);
                        acroFields.SetField(campo4, baseCotizacion.BCC.HasValue ? baseCotizacion.BCC.Value.ToString() : string.Empty);

                        i++;
                        if (i == 6)
                            break;
                    }


                }

                // Every section 4 field is only cleared; this method writes no value into any of
                // them.
                acroFields.SetField("4. Fec_con", "");
                acroFields.SetField("4. Fec_año", "");
                acroFields.SetField("4. Fec_día", "");
                acroFields.SetField("4. Fec_mes", "");
                acroFields.SetField("4. Día_has", "");
                acroFields.SetField("4. Mes_has", "");
                acroFields.SetField("4. Imp_abo", "");
                acroFields.SetField("4. Pag", "");
                acroFields.SetField("4. PagM", "");
                acroFields.SetField("4.2 Fec_año", "");
                acroFields.SetField("4.2 Fec_día", "");
                acroFields.SetField("4.2 Fec_mes", "");
                acroFields.SetField("4.2 Día_has", "");
                acroFields.SetField("4.2 Mes_has", "");
                acroFields.SetField("4.2 Imp_abo", "");
                acroFields.SetField("4.2 Pag", "");
                acroFields.SetField("4.2 PagM", "");
                acroFields.SetField("4.3 Fec_año", "");
                acroFields.SetField("4.3 Fec_día", "");
                acroFields.SetField("4.3 Fec_mes", "");
                acroFields.SetField("4.3 Día_has", "");
                acroFields.SetField("4.3 Mes_has", "");
                acroFields.SetField("4.3 Imp_abo", "");
                acroFields.SetField("4.3 Pag", "");
                acroFields.SetField("4.3 PagM", "");


                #endregion
                // Signing place and date for the footer. The year is written with two digits.
                acroFields.SetField("Loc1", datos.Empresa.Localidad.Safe());
                acroFields.SetField("Día_fec", datos.Fecha.Value.ToString("dd"));
                acroFields.SetField("Mes", datos.Fecha.Value.ToString("MMMM"));
                acroFields.SetField("Año", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, acroFields, "Firma_af_image", datos.Empresa.Firma.Data);

                stamper.FormFlattening = false;
            }
            reader.Close();
            PdfHelper.DeleteFile(rutaOrigen);
            return rutaFinal;
        }

        /// <summary>
        /// Fills the partial retirement template, switching to the "_ISM" variant for
        /// ConvenioEspecial companies. It then writes company, representative, worker and contract
        /// data and the signing place and date.
        /// </summary>
        public string GenerarJubilacionParcial(CertificadoEmpresaDto datos, string ruta, string cultureCode = null)
        {
            var rutaFinal = ruta;

            // The default template is prepared first, and its path is replaced below when the
            // company's regime calls for the other variant.
            var rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Jubilacion_Parcial.pdf");
            // Empresa and Regimen are checked before Value is read, so a company with no regime
            // gets the default template here instead of an exception.
            if (datos.Empresa != null && datos.Empresa.Regimen != null && datos.Empresa.Regimen.Value == Laboral.Domain.Entities.Maestros.RegimenEnum.ConvenioEspecial)
            {
                rutaOrigen = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "CE_Jubilacion_Parcial_ISM.pdf");
            }


            PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new PdfReader(rutaOrigen);
            using (var stamper = new PdfStamper(reader, new FileStream(rutaFinal, FileMode.Create)))
            {
                var acroFields = stamper.AcroFields;

                acroFields.SetField("1. Nom_soc", datos.Empresa.Nombre.Safe());
                acroFields.SetField("1. Cód_cot", datos.Empresa.CCC.Safe());
                acroFields.SetField("1. Dom", datos.Empresa.DomicilioNombre.Safe());
                acroFields.SetField("1. Núm", datos.Empresa.DomicilioNumero.Safe());
                acroFields.SetField("1. Blo", datos.Empresa.DomicilioBloque.Safe());
                acroFields.SetField("1. Esc", datos.Empresa.DomicilioEscalera.Safe());
                acroFields.SetField("1. Pis", datos.Empresa.DomicilioPiso.Safe());
                acroFields.SetField("1. Pue", datos.Empresa.DomicilioPuerta.Safe());
                acroFields.SetField("1. Cód_pos", datos.Empresa.CodigoPostal.Safe());
                acroFields.SetField("1. Loc", datos.Empresa.Localidad.Safe());
                acroFields.SetField("1. Pro", datos.Empresa.Provincia.Safe());
                acroFields.SetField("1. Tel", datos.Empresa.DomicilioTelefono.Safe());
                acroFields.SetField("1. Core_ele", datos.Empresa.Email.Safe());
                acroFields.SetField("1. Ape_nom1", datos.Representante.NombreCompleto.Safe());
                acroFields.SetField("1. Dni_pas", datos.Representante.NifCif.Safe());
                acroFields.SetField("1. Car_emp", datos.Representante.Cargo.Safe());

                acroFields.SetField("2. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                acroFields.SetField("2. Dni_pas", datos.Trabajador.NIF.Safe());
                acroFields.SetField("2. Núm_soc", datos.Trabajador.NAF.Safe());
                acroFields.SetField("2. Gru_pro", "");
                // A present contract type is written through GetTranslatedValue, and a missing one
                // leaves the field empty.
                acroFields.SetField("2. Tip_Con", datos.Trabajador.TipoContrato.HasValue ? datos.Trabajador.TipoContrato.Value.GetTranslatedValue() : "");
                // "dd/MMMM/yyyy" puts the full month name, in the current culture, between date
                // separators.
                acroFields.SetField("2. Fec_emp", datos.Trabajador.FechaAlta.HasValue ? datos.Trabajador.FechaAlta.Value.ToString("dd/MMMM/yyyy") : "");

                // Section 3 repeats the worker's name, NIF and NAF, here passed straight to
                // SetField without Safe().
                acroFields.SetField("3. Ape_nom", datos.Trabajador.NombreCompleto);
                acroFields.SetField("3. Dni_pas", datos.Trabajador.NIF);
                acroFields.SetField("3. Núm_soc", datos.Trabajador.NAF);

                // An Indefinido contract gives "Indefinido", any other contract type gives
                // "Temporal", and no contract type leaves the field empty.
                string durcon = "";
                if (datos.Trabajador.TipoContrato.HasValue && datos.Trabajador.TipoContrato.Value == TipoContratoEnum.Indefinido)
                {
                    durcon = "Indefinido";
                }
                else if (datos.Trabajador.TipoContrato.HasValue && datos.Trabajador.TipoContrato.Value != TipoContratoEnum.Indefinido)
                {
                    durcon = "Temporal";
                }

                acroFields.SetField("3. Dur_con", durcon);
                // The rest of section 3 is cleared; none of it is filled from datos.
                acroFields.SetField("3. Des", "");
                acroFields.SetField("3. Bas_cot", "");
                acroFields.SetField("3. Ind_pro", "");
                acroFields.SetField("3. Mis_par", "");

                // Signing place and date, with a two-digit year; Fecha must have a value.
                acroFields.SetField("4. loc", datos.Empresa.Localidad.Safe());
                acroFields.SetField("4. Día", datos.Fecha.Value.ToString("dd"));
                acroFields.SetField("4. Mes", datos.Fecha.Value.ToString("MMMM"));
                acroFields.SetField("4. Año", datos.Fecha.Value.ToString("yy"));


                if (datos.Empresa.Firma != null)
                    PdfHelper.AddImage(stamper, acroFields, "Firma_af_image", datos.Empresa.Firma.Data);

                stamper.FormFlattening = false;
            }
            reader.Close();
            PdfHelper.DeleteFile(rutaOrigen);
            return rutaFinal;
        }
    }
}
