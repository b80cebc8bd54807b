/*
 * Fills two PDF form templates, stored as embedded report resources, with company, representative,
 * worker and date data from a CertificadoEmpresaDto, and also builds the representative and
 * company records used for XML output. Each PDF method follows the same sequence: it copies the
 * template to a temporary file, opens it with a PdfReader, stamps it into a new file at the
 * caller's path and sets the form fields, adding the signature image when there is one. It then
 * closes the stamper, closes the reader, deletes the temporary copy and returns the path
 * unchanged. Fields the DTO has no data for are set to empty strings, so they come out blank.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.XML.Certificados;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, IDbContextScoped
    {
        #region jubilacion parcial

        /// <summary>
        /// Writes the early-retirement certificate to ruta and returns ruta as given.
        /// FileMode.Create replaces any existing file at that path. datos.Fecha must have a value,
        /// because the signing date reads Fecha.Value. Empresa, Representante and Trabajador are
        /// dereferenced without checks, so they must not be null either.
        /// </summary>
        public string GenerarJubilacionAnticipada(CertificadoEmpresaDto datos, string ruta)
        {
            string pdfPath = ruta;

            // The template is copied out of the resource assembly to a temporary file so the
            // reader can open it by path. That copy is removed by the DeleteFile call after the
            // reader is closed.
            string tempDataXMLPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", $"CE_Jubilacion_Anticipada_Acuerdo_Colectivo.pdf");
            // This is a static iTextSharp setting, so it stays on for every PdfReader created
            // afterwards in the process, not only this one. It lets the reader open a template
            // whose permissions would otherwise restrict modification.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(tempDataXMLPath);
            // Disposing the stamper at the end of this block is what finishes writing the output
            // PDF to the FileStream.
            using (iTextSharp.text.pdf.PdfStamper pdfStamp = new iTextSharp.text.pdf.PdfStamper(reader, new FileStream(pdfPath, FileMode.Create)))
            {
                iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamp.AcroFields;

                // Each nullable company and representative value is turned into an empty string
                // before being written, so a missing value leaves the field blank. Field names
                // must match the template's field names exactly, including accents.
                pdfFormFields.SetField(@"Nom_soc", datos.Empresa.Nombre != null ? datos.Empresa.Nombre : string.Empty);
                pdfFormFields.SetField(@"Act", "");
                pdfFormFields.SetField(@"Cod_cot", datos.Empresa.CCC != null ? datos.Empresa.CCC : string.Empty);
                pdfFormFields.SetField(@"Dom", datos.Empresa.DomicilioNombre.Safe());
                pdfFormFields.SetField(@"Núm", datos.Empresa.DomicilioNumero != null ? datos.Empresa.DomicilioNumero : string.Empty);
                pdfFormFields.SetField(@"Blo", datos.Empresa.DomicilioBloque != null ? datos.Empresa.DomicilioBloque : string.Empty);
                pdfFormFields.SetField(@"Esc", datos.Empresa.DomicilioEscalera != null ? datos.Empresa.DomicilioEscalera : string.Empty);
                pdfFormFields.SetField(@"Pis", datos.Empresa.DomicilioPiso != null ? datos.Empresa.DomicilioPiso : string.Empty);
                pdfFormFields.SetField(@"Pue", datos.Empresa.DomicilioPuerta != null ? datos.Empresa.DomicilioPuerta : string.Empty);
                pdfFormFields.SetField(@"Cod_pos", datos.Empresa.CodigoPostal != null ? datos.Empresa.CodigoPostal : string.Empty);
                pdfFormFields.SetField(@"Loc", datos.Empresa.Localidad != null ? datos.Empresa.Localidad : string.Empty);
                pdfFormFields.SetField(@"Pro", datos.Empresa.Provincia);
                pdfFormFields.SetField(@"Nom_ape", datos.Representante.NombreCompleto != null ? datos.Representante.NombreCompleto : string.Empty);
                pdfFormFields.SetField(@"Car_des", datos.Representante.Cargo != null ? datos.Representante.Cargo : string.Empty);

                // Fields cleared with a literal empty string have no source in the DTO and stay
                // blank in the generated PDF.
                pdfFormFields.SetField(@"1. Fec_jub", "");
                pdfFormFields.SetField(@"1. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                pdfFormFields.SetField(@"1. Dni_pas", datos.Trabajador.NIF.Safe());
                // Dates use the dd/MM/yyyy pattern, so day 5 of month 3 gives "05/03/…". The "/"
                // in a custom format is the current culture's date separator.
                pdfFormFields.SetField(@"1. Fec_nac", datos.Trabajador.FechaNacimiento.HasValue ? datos.Trabajador.FechaNacimiento.Value.ToString("dd/MM/yyyy") : string.Empty);
                pdfFormFields.SetField(@"1. Fec_baj", datos.Trabajador.FechaBaja.HasValue ? datos.Trabajador.FechaBaja.Value.ToString("dd/MM/yyyy") : string.Empty);
                pdfFormFields.SetField(@"2. Hij", "");
                // Every contribution row is cleared first, so the loop below writes the newest
                // periods over the cleared rows and the rows it does not reach stay blank.
                pdfFormFields.SetField(@"3. Año", "");
                pdfFormFields.SetField(@"3. Mes", "");
                pdfFormFields.SetField(@"3. Día_cot", "");
                pdfFormFields.SetField(@"3. Bas_cot", "");
                pdfFormFields.SetField(@"3.1 Año", "");
                pdfFormFields.SetField(@"3.1 Mes", "");
                pdfFormFields.SetField(@"3.1 Día_cot", "");
                pdfFormFields.SetField(@"3.1 Bas_cot", "");
                pdfFormFields.SetField(@"3.2 Año", "");
                pdfFormFields.SetField(@"3.2 Mes", "");
                pdfFormFields.SetField(@"3.2 Día_cot", "");
                pdfFormFields.SetField(@"3.2 Bas_cot", "");
                pdfFormFields.SetField(@"3.3 Año", "");
                pdfFormFields.SetField(@"3.3 Mes", "");
                pdfFormFields.SetField(@"3.3 Día_cot", "");
                pdfFormFields.SetField(@"3.3 Bas_cot", "");
                pdfFormFields.SetField(@"3.4 Año", "");
                pdfFormFields.SetField(@"3.4 Mes", "");
                pdfFormFields.SetField(@"3.4 Día_cot", "");
                pdfFormFields.SetField(@"3.4 Bas_cot", "");
                pdfFormFields.SetField(@"3.5 Año", "");
                pdfFormFields.SetField(@"3.5 Mes", "");
                pdfFormFields.SetField(@"3.5 Día _cot", "");
                pdfFormFields.SetField(@"3.5 Bas_cot", "");
                pdfFormFields.SetField(@"3.6 Año", "");
                pdfFormFields.SetField(@"3.6 Mes", "");
                pdfFormFields.SetField(@"3.6 Día_cot", "");
                pdfFormFields.SetField(@"3.6 Bas_cot", "");
                pdfFormFields.SetField(@"3.7 Año", "");
                pdfFormFields.SetField(@"3.7 Mes", "");
                pdfFormFields.SetField(@"3.7 Día_cot", "");
                pdfFormFields.SetField(@"3.7 Bas_cot", "");
                // A null list skips the loop. An empty list writes nothing, leaving every row
                // cleared above.
                if (datos.Trabajador.LineasBaseCotizacion != null)
                {
                    int i = 0;
                    // The newest period is written first, into row "3.", and older periods go into
                    // the following rows. Every line the loop reaches must have a
                    // PeriodoBaseCotizacion, since both Year and Month read .Value. Nullable
                    // values compare lowest, so lines without a period sort to the end of this
                    // order.
                    foreach (var item in datos.Trabajador.LineasBaseCotizacion.OrderByDescending(x => x.PeriodoBaseCotizacion))
                    {
                        string año = "";
                        string mes = "";
                        string dia = "";
                        string base_ = "";
                        // The template names the first row without a number and the later rows
                        // after their index. For example, i = 2 gives "3.2 Año", "3.2 Mes", "3.2
                        // Día_cot" and "3.2 Bas_cot"; row 5's days field has a space, "3.5 Día _cot".
                        if (i == 0)
                        {
                            año = "3. Año";
                            mes = "3. Mes";
                            dia = "3. Día_cot";
                            base_ = "3. Bas_cot";
                        }
                        else
                        {
                            año = $"3.{i} Año";
                            mes = $"3.{i} Mes";
                            dia = i == 5 ? "3.5 Día _cot" : $"3.{i} Día_cot";
                            base_ = $"3.{i} Bas_cot";
                        }
                        // Year and month are written as plain integers, so month 3 becomes "3",
                        // not "03". Days and base are left blank when their value is null.
                        pdfFormFields.SetField(año, item.PeriodoBaseCotizacion.Value.Year.ToString());
                        pdfFormFields.SetField(mes, item.PeriodoBaseCotizacion.Value.Month.ToString());
                        pdfFormFields.SetField(dia, item.Dias.HasValue ? item.Dias.Value.ToString() : string.Empty);
                        pdfFormFields.SetField(base_, item.BCC.HasValue ? item.BCC.Value.ToString() : string.Empty);

                        i++;
                        // The loop stops after six lines, so at most rows "3." and "3.1" through
                        // "3.5" are filled. For example, ten lines fill those six rows with the
                        // six newest periods. Rows 3.6 and 3.7 keep the empty values set above.
                        if (i == 6)
                        {
                            break;
                        }
                    }
                }
                // Every field of section 4 is left blank; nothing in the DTO feeds it.
                pdfFormFields.SetField(@"4. Fec_con", "");
                pdfFormFields.SetField(@"4. Fec_año", "");
                pdfFormFields.SetField(@"4. Fec_día", "");
                pdfFormFields.SetField(@"4. Fec_mes", "");
                pdfFormFields.SetField(@"4. Día_has", "");
                pdfFormFields.SetField(@"4. Mes_has", "");
                pdfFormFields.SetField(@"4. Imp_abo", "");
                pdfFormFields.SetField(@"4. Pag", "");
                pdfFormFields.SetField(@"4.2 Fec_año", "");
                pdfFormFields.SetField(@"4.2 Fec_día", "");
                pdfFormFields.SetField(@"4.2 Fec_mes", "");
                pdfFormFields.SetField(@"4.2 Día_has", "");
                pdfFormFields.SetField(@"4.2 Mes_has", "");
                pdfFormFields.SetField(@"4.2 Imp_abo", "");
                pdfFormFields.SetField(@"4.2 Pag", "");
                pdfFormFields.SetField(@"4.3 Fec_año", "");
                pdfFormFields.SetField(@"4.3 Fec_día", "");
                pdfFormFields.SetField(@"4.3 Fec_mes", "");
                pdfFormFields.SetField(@"4.3 Día_has", "");
                pdfFormFields.SetField(@"4.3 Mes_has", "");
                pdfFormFields.SetField(@"4.3 Imp_abo", "");
                pdfFormFields.SetField(@"4.3 Pag", "");

                // Place and date of signing. "dd" gives a two-digit day (7 gives "07"), "MMMM"
                // gives the full month name in the current culture, and "yy" gives the last two
                // digits of the year (2031 gives "31").
                pdfFormFields.SetField(@"Loc1", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField(@"Día_fec", datos.Fecha.Value.ToString("dd"));
                pdfFormFields.SetField(@"Mes", datos.Fecha.Value.ToString("MMMM"));
                pdfFormFields.SetField(@"Año", datos.Fecha.Value.ToString("yy"));

                // The signature image is placed through the Firma_af_image field only when the
                // company has a Firma. Otherwise that field is left as it is in the template.
                if (datos.Empresa.Firma != null) PdfHelper.AddImage(pdfStamp, pdfFormFields, $"Firma_af_image", datos.Empresa.Firma.Data);
                
                // False keeps the form fields in the output PDF as editable fields instead of
                // flattening them into page content.
                pdfStamp.FormFlattening = false;
            }
            // The reader is closed only after the stamper's block has ended, since the stamper
            // still needs the template while it writes the output. After that, the temporary copy
            // is no longer in use and can be deleted.
            reader.Close();
            PdfHelper.DeleteFile(tempDataXMLPath);
            return pdfPath;
        }

        /// <summary>
        /// Writes the partial-retirement certificate to ruta using a different template, following
        /// the same open, stamp, close and delete sequence as the early-retirement method, and
        /// returns ruta. Every DTO value here goes through Safe(). datos.Fecha must have a value
        /// for the signing date.
        /// </summary>
        public string GenerarJubilacionParcial(CertificadoEmpresaDto datos, string ruta)
        {
            string pdfPath = ruta;

            string tempDataXMLPath = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", $"CE_Jubilacion_Parcial.pdf");
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(tempDataXMLPath);
            using (iTextSharp.text.pdf.PdfStamper pdfStamp = new iTextSharp.text.pdf.PdfStamper(reader, new FileStream(pdfPath, FileMode.Create)))
            {
                iTextSharp.text.pdf.AcroFields pdfFormFields = pdfStamp.AcroFields;

                // Field names in this template carry a section prefix such as "1. ", and they must
                // match the template exactly, accents included. Section 1 holds the company, with
                // its province and telephone.
                pdfFormFields.SetField(@"1. Nom_soc", datos.Empresa.Nombre.Safe());
                pdfFormFields.SetField(@"1. Cód_cot", datos.Empresa.CCC.Safe());
                pdfFormFields.SetField(@"1. Dom", datos.Empresa.DomicilioNombre.Safe());
                pdfFormFields.SetField(@"1. Núm", datos.Empresa.DomicilioNumero.Safe());
                pdfFormFields.SetField(@"1. Blo", datos.Empresa.DomicilioBloque.Safe());
                pdfFormFields.SetField(@"1. Esc", datos.Empresa.DomicilioEscalera.Safe());
                pdfFormFields.SetField(@"1. Pis", datos.Empresa.DomicilioPiso.Safe());
                pdfFormFields.SetField(@"1. Pue", datos.Empresa.DomicilioPuerta.Safe());
                pdfFormFields.SetField(@"1. Cód_pos", datos.Empresa.CodigoPostal.Safe());
                pdfFormFields.SetField(@"1. Loc", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField(@"1. Pro", datos.Empresa.Provincia.Safe());
                pdfFormFields.SetField(@"1. Tel", datos.Empresa.DomicilioTelefono.Safe());
                // The remaining section 1 fields, including the "_2" variants, are cleared because
                // the DTO carries nothing for them.
                pdfFormFields.SetField(@"1. Con_col", "");
                pdfFormFields.SetField(@"1. Cód_con", "");
                pdfFormFields.SetField(@"1. Bol_fec", "");
                pdfFormFields.SetField(@"1. Bol", "");
                pdfFormFields.SetField(@"1. Pro2", "");
                pdfFormFields.SetField(@"1. Com_aut", "");
                pdfFormFields.SetField(@"1. Bol_vig", "");
                pdfFormFields.SetField(@"1. Vig_des", "");
                pdfFormFields.SetField(@"1. Vig_has", "");
                pdfFormFields.SetField(@"1. Sit_des", "");
                pdfFormFields.SetField(@"1. Sit_has", "");
                pdfFormFields.SetField(@"1. Acu_emp", "");
                pdfFormFields.SetField(@"1. Acu_vig", "");
                pdfFormFields.SetField(@"1. Vig_des_2", "");
                pdfFormFields.SetField(@"1. Vig_has_2", "");
                pdfFormFields.SetField(@"1. Sit_des_2", "");
                pdfFormFields.SetField(@"1. Sit_has_2", "");

                // Section 2 is the worker, identified by full name, NIF and NAF. The "2. Gru_pro"
                // field stays blank.
                pdfFormFields.SetField(@"2. Ape_nom", datos.Trabajador.NombreCompleto.Safe());
                pdfFormFields.SetField(@"2. Dni_pas", datos.Trabajador.NIF.Safe());
                pdfFormFields.SetField(@"2. Núm_soc", datos.Trabajador.NAF.Safe());
                pdfFormFields.SetField(@"2. Gru_pro", "");

                // Section 3 has no data source in the DTO, so all of its fields are written as
                // empty strings.
                pdfFormFields.SetField(@"3. Ape_nom", "");
                pdfFormFields.SetField(@"3. Dni_pas", "");
                pdfFormFields.SetField(@"3. Núm_soc", "");
                pdfFormFields.SetField(@"3. Dur_con", "");
                pdfFormFields.SetField(@"3. Des", "");
                pdfFormFields.SetField(@"3. Bas_cot", "");
                pdfFormFields.SetField(@"3. Ind_pro", "");
                pdfFormFields.SetField(@"3. Mis_par", "");

                // Signing place and date, using the same "dd", "MMMM" and "yy" formats as the
                // early-retirement certificate.
                pdfFormFields.SetField(@"4. loc", datos.Empresa.Localidad.Safe());
                pdfFormFields.SetField(@"4. Día", datos.Fecha.Value.ToString("dd"));
                pdfFormFields.SetField(@"4. Mes", datos.Fecha.Value.ToString("MMMM"));
                pdfFormFields.SetField(@"4. Año", datos.Fecha.Value.ToString("yy"));

                if (datos.Empresa.Firma != null) PdfHelper.AddImage(pdfStamp, pdfFormFields, $"Firma_af_image", datos.Empresa.Firma.Data);
                
                pdfStamp.FormFlattening = false;
            }
            reader.Close();
            PdfHelper.DeleteFile(tempDataXMLPath);
            return pdfPath;
        }
        #endregion

        #region XML
        /// <summary>
        /// Builds the representative record for XML output. The NIF/CIF goes through
        /// SubstringPadLeftSafe with width 9 and '0'. Names and surnames go through SubstringSafe
        /// with lengths 15, 20 and 20 and then have their accents removed, while Cargo (length 40)
        /// keeps its accents. Apellido2 and Cargo are set to null, not an empty string, when the
        /// shortened value equals string.Empty. Representante must not be null.
        /// </summary>
        private REPRESENTANTE_TYPE GetRepresentante(CertificadoEmpresaDto certificado)
        {
            return new REPRESENTANTE_TYPE()
            {
                CIF_NIF = certificado.Representante.NifCif.SubstringPadLeftSafe(9, '0'),
                Nombre = certificado.Representante.Nombre.SubstringSafe(0, 15).RemoveAccents(),
                Apellido1 = certificado.Representante.Apellido1.SubstringSafe(0, 20).RemoveAccents(),
                Apellido2 = certificado.Representante.Apellido2.SubstringSafe(0, 20) != string.Empty ? certificado.Representante.Apellido2.SubstringSafe(0, 20).RemoveAccents() : null,
                Cargo = certificado.Representante.Cargo.SubstringSafe(0, 40) != string.Empty ? certificado.Representante.Cargo.SubstringSafe(0, 40) : null,
            };
        }

        /// <summary>
        /// Builds the company record for XML output. Only CIF_NIF and CCC are assigned; every other
        /// member keeps its default value.
        /// </summary>
        private EMPRESA_TYPE GetEmpresa(CertificadoEmpresaDto certificado)
        {
            EMPRESA_TYPE empresa = new EMPRESA_TYPE();
            empresa.CIF_NIF = certificado.Empresa.NifCif.SubstringPadLeftSafe(9, '0');
            // The regime's Social Security code is left-padded with zeros to four characters and
            // placed before the company CCC, and SubstringSafe(0, 15) is applied to the combined
            // value. For example, code "111" becomes "0111", and with an 11-character CCC the
            // result is 15 characters long. Regimen and its CodigoSeguridadSocial must not be
            // null, because PadLeft is called on the code directly.
            empresa.CCC = (certificado.Empresa.Regimen.CodigoSeguridadSocial.PadLeft(4, '0') + certificado.Empresa.CCC).SubstringSafe(0, 15);
            return empresa;
        }
        #endregion
    }
}
