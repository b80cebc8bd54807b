/*
 * Fills the Gipuzkoa model 216 PDF form with declaration figures, the company's fiscal address, an
 * optional signature image and a place-and-date line, saves it in the given folder and returns its
 * path. The template is copied from an embedded resource to a temporary file, stamped into the
 * output, and the temporary copy is deleted only after the stamper and the reader are closed.
 * Model 190 printing picks a territory-specific printer from the runtime type of the DTO, with the
 * AEAT printer as the fallback.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using System;
using System.IO;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class DeclaracionHelper
    {
        /// <summary>
        /// Expects m to be a Modelo216GuipuzcoaDto. The name is NIF, period code and year joined by
        /// underscores, so NIF X, period P and year Y give "X_P_Y.216Guipuzcoa.pdf" inside
        /// directorio.
        /// </summary>
        public string ImprimirModelo216Guipuzcoa(Modelo216Dto m, string directorio)
        {
            Modelo216GuipuzcoaDto modelo = m as Modelo216GuipuzcoaDto;
            string filename = $"{modelo.NifCif}_{modelo.Periodo.Codigo}_{modelo.Ejercicio}.{"216Guipuzcoa.pdf"}";
            filename = Path.Combine(directorio, filename);

            // The temporary copy is removed at the end by PdfHelper.DeleteFile, after the reader
            // that holds it open is closed.
            var source = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Modelo216Guipuzcoa.pdf");
            // This is a static iTextSharp setting, so it stays on for every PdfReader created
            // later in the process.
            iTextSharp.text.pdf.PdfReader.AllowOpenWithFullPermissions = true;
            var reader = new iTextSharp.text.pdf.PdfReader(source);
            // FileMode.Create overwrites any file with the same name, and disposing the stamper
            // writes and closes the output.
            using (var stamper = new iTextSharp.text.pdf.PdfStamper(reader, new FileStream(filename, FileMode.Create)))
            {
                stamper.Writer.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion17);
                var formdata = stamper.AcroFields;

                formdata.SetField("Ejercicio", modelo.Ejercicio.ToString());
                formdata.SetField("Periodo", modelo.Periodo.Codigo.Safe().ToString());
                formdata.SetField("NifCif", modelo.NifCif.Safe());

                // Surnames come before the name with one space between them, so two empty values
                // still give a single space.
                formdata.SetField("ApellidosNombreRazonSocial", modelo.Apellidos.Safe() + " " + modelo.Nombre.Safe());

                // The company is looked up by NIF and year, and its Empresa and DomicilioFiscal
                // are then used without null checks.
                var empresa = EmpresaLaboralService.GetEmpresaLaboralWithoutCentros(modelo.NifCif, modelo.Ejercicio);
                // The street-type description is a prefix only when a type is set, so a type
                // "Calle" and a street "Mayor" give "Calle Mayor".
                string via = empresa.Empresa.DomicilioFiscal.TipoVia != null ? empresa.Empresa.DomicilioFiscal.TipoVia.Descripcion + " " : string.Empty;
                via += empresa.Empresa.DomicilioFiscal.NombreVia.Safe();
                formdata.SetField("Domicilio", via);
                formdata.SetField("N", empresa.Empresa.DomicilioFiscal.Numero.Safe());
                formdata.SetField("Esc", empresa.Empresa.DomicilioFiscal.Puerta.Safe());
                formdata.SetField("Piso", empresa.Empresa.DomicilioFiscal.Piso.Safe());
                formdata.SetField("Telefono", empresa.Empresa.DomicilioFiscal.Telefono.Safe());
                formdata.SetField("Municipio", empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe());
                formdata.SetField("CP", empresa.Empresa.DomicilioFiscal.CodigoPostal.Safe());
                formdata.SetField("Provincia", empresa.Empresa.DomicilioFiscal.Provincia != null ? empresa.Empresa.DomicilioFiscal.Provincia.Nombre.Safe() : string.Empty);

                //Datos Representante
                if (empresa.Representante_MainCentro != null)
                {
                    formdata.SetField("NifCif2", empresa.Representante_MainCentro.NifCif);
                    formdata.SetField("NifCif2", empresa.Representante_MainCentro.GetApellidosNombre());
                }

                // Boxes 01 and 07 are written with no decimals. The other boxes are rounded and
                // written with two decimals, using the current culture's decimal separator.
                formdata.SetField("01", modelo.C_01.ToString("0").Safe());
                formdata.SetField("02", modelo.C_02.Redondear().ToString("0.00").Safe());
                formdata.SetField("03", modelo.C_03.Redondear().ToString("0.00").Safe());
                formdata.SetField("07", modelo.C_07.ToString("0").Safe());
                formdata.SetField("08", modelo.C_08.Redondear().ToString("0.00").Safe());
                formdata.SetField("09", modelo.C_09.Redondear().ToString("0.00").Safe());
                formdata.SetField("10", modelo.C_10.Redondear().ToString("0.00").Safe());
                formdata.SetField("11", modelo.C_25.Redondear().ToString("0.00").Safe());

                // The month name comes from the current culture, giving the town, " a ", then the
                // day, "de", the month and "de" with a four-digit year.
                string lugarfecha = empresa.Empresa.DomicilioFiscal.PoblacionNombre.Safe() + " a " + DateTime.Now.ToString("dd 'de' MMMM 'de' yyyy");
                formdata.SetField("LugarFecha", lugarfecha);

                //Firma imagen
                var firma = EmpresaLaboralService.GetFirmaEmpresa(modelo.NifCif);
                // Without a stored signature, the image field stays blank.
                if (firma != null)
                {
                    PdfHelper.AddImage(stamper, formdata, "Firma_af_image", firma.Data);
                }

                // With flattening off, the filled fields stay editable in the saved PDF.
                stamper.FormFlattening = false;
            }
            reader.Close();

            PdfHelper.DeleteFile(source);
            return filename;
        }

        /// <summary>
        /// Any DTO that matches none of the regional types goes to the AEAT printer, and so does a
        /// null modelo, since every "is" test fails for null.
        /// </summary>
        public string ImprimirModelo190(Modelo190Dto modelo, string directorio)
        {
            string fichero = string.Empty;
            if (modelo is Modelo190NavarraDto)
            {
                fichero = ImprimirModelo190Navarra(modelo as Modelo190NavarraDto, directorio);
            }
            else if (modelo is Modelo190GuipuzcoaDto)
            {
                fichero = ImprimirModelo190Guipuzcoa(modelo as Modelo190GuipuzcoaDto, directorio);
            }
            else if (modelo is Modelo190VizcayaDto)
            {
                fichero = ImprimirModelo190Vizcaya(modelo as Modelo190VizcayaDto, directorio);
            }
            else if (modelo is Modelo190AlavaDto)
            {
                fichero = ImprimirModelo190Alava(modelo as Modelo190AlavaDto, directorio);
            }
            //Modelo AEAT
            else
            {
                fichero = ImprimirModelo190AEAT(modelo, directorio);
            }
            return fichero;
        }
    }
}
