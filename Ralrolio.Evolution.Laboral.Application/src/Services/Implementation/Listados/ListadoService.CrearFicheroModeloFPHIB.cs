/*
 * Builds one filled PDF form per employer social security account number from the tramos of a
 * company that overlap a date range, and returns the paths of the generated files. The tramos are
 * loaded once, grouped by that account number, and each group is written into a copy of an
 * embedded FPHIB.pdf template. The template is copied to a temporary file for each group; the
 * stamper writes the output when it is disposed, and only then are the reader closed and the
 * temporary copy deleted. Totals come from summing BCP over the group and applying a fixed rate
 * plus an optional surcharge rate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using iTextSharp.text.pdf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        public string CrearFicheroModeloFPHIB(EmpresaLaboralListadoDto empresa, DateTime fechaDesde, DateTime fechaHasta, decimal? tipoRecargo, bool incluirAtrasos, string rutaDirectoryFPHIB)
        {
            var ficherosGenerados = string.Empty;
            var nombreFichero = string.Empty;
            IList<Tramo> list = null;
            // Both queries keep every tramo that overlaps the range: it starts on or before
            // fechaHasta and ends on or after fechaDesde. When incluirAtrasos is false, tramos
            // whose TipoLiquidacion is L03 are also dropped.
            if (incluirAtrasos)
            {
                list = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Empresa.Id == empresa.IdEmpresaOriginal && x.FechaInicio <= fechaHasta && x.FechaFin >= fechaDesde).ToList();
            }
            else
            {
                list = RepositoryFactory.GetAll<Tramo>().Where(x => x.Trabajador.Empresa.Id == empresa.IdEmpresaOriginal && x.FechaInicio <= fechaHasta && x.FechaFin >= fechaDesde && x.TipoLiquidacion != TipoLiquidacionEnum.L03).ToList();
            }

            if (list != null)
            {
                var tramosList = list.ToList();
                // One output file is produced per distinct key, so two accounts in the same
                // company give two PDFs.
                var tramoGrouped = tramosList.GroupBy(x => x.Sueldo.NumeroAfiliacionSeguridadSocialEmpresa);
                var tramosGroupedByTipoRecargo = tramoGrouped.ToList();

                foreach (var listado in tramosGroupedByTipoRecargo)
                {
                    // Months are not zero-padded here, unlike the MesDesde and MesHasta fields
                    // below.
                    nombreFichero = $"{fechaDesde.Year}_{fechaDesde.Month}_{fechaHasta.Year}_{fechaHasta.Month}_{empresa.NifCif}_{empresa.CodigoEmpresa}_{listado.Key}_FPHIB.pdf";
                    var filePdf = Path.Combine(rutaDirectoryFPHIB, nombreFichero);
                    var resourceLocation = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "FPHIB.pdf");

                    var reader = new PdfReader(resourceLocation);

                    // The output file is created with FileMode.Create, so an existing file with
                    // the same name is overwritten.
                    using (var stamper = new PdfStamper(reader, new FileStream(filePdf, FileMode.Create)))
                    {
                        stamper.Writer.SetPdfVersion(PdfWriter.PdfVersion17);
                        var form = stamper.AcroFields;
                        var listadoTramos = listado.ToList();
                        // A group from GroupBy always has at least one element, so FirstOrDefault
                        // never yields null here.
                        var empresaLaboral = listadoTramos.FirstOrDefault().Trabajador.Empresa;
                        var centro = empresaLaboral.MainCentro;

                        form.SetField("Empresa", empresaLaboral.Empresa.RazonSocial.Safe());
                        // If the activity code list exists but is empty, the field is left
                        // blank.
                        form.SetField("CNAE", centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.CodigosCnae != null ? centro.ConfiguracionSeguridadSocial.CodigosCnae.FirstOrDefault()?.Codigo.Safe() ?? string.Empty : string.Empty);
                        form.SetField("EntidadATEP", centro.ConfiguracionSeguridadSocial != null && centro.ConfiguracionSeguridadSocial.MutuaAccidente != null ? centro.ConfiguracionSeguridadSocial.MutuaAccidente.Nombre : string.Empty);
                        form.SetField("Domicilio", empresaLaboral.Empresa.DomicilioFiscal == null ? string.Empty : empresaLaboral.Empresa.DomicilioFiscal.ToString());
                        form.SetField("LocalidadCPostal", empresaLaboral.Empresa.DomicilioFiscal == null || empresaLaboral.Empresa.DomicilioFiscal.Poblacion == null ? string.Empty : $"{empresaLaboral.Empresa.DomicilioFiscal.Poblacion.Nombre.Safe()} CP:{empresaLaboral.Empresa.DomicilioFiscal.CodigoPostal.Safe()}");
                        form.SetField("NIF", empresaLaboral.Empresa.NifCif);
                        form.SetField("CCC", listado.Key.Safe());
                        // Distinct is applied because one worker can have several tramos in the
                        // same group.
                        form.SetField("NºTrabajadores", listadoTramos.Select(x => x.Trabajador.Id).Distinct().Count().ToString("0").Safe());
                        decimal baseAtep = listadoTramos.Sum(x => x.BCP).Safe();
                        form.SetField("BaseATEP", baseAtep.ToString("0.00").Safe());
                        // This constructor gives 1 with scale 2, that is 0.01, so the field shows
                        // 0.01.
                        var tipo = new decimal(1,0,0,false,2);
                        form.SetField("Tipo", tipo.ToString("0.00").Safe());
                        // With baseAtep 1000.00 this is 1000.00 × 0.01 / 100 = 0.1 before
                        // Redondear.
                        decimal cuota = (baseAtep * (tipo) / 100).Redondear();
                        form.SetField("CUOTA", cuota.ToString("0.00").Safe());
                        // The month is padded to two digits, so month 3 becomes 03, followed by
                        // the two year digits taken from index 2.
                        form.SetField("MesDesde", $"{fechaDesde.Month.ToString().PadLeft(2, '0')}/{fechaDesde.Year.ToString().SubstringSafe(2, 2)}");
                        form.SetField("MesHasta", $"{fechaHasta.Month.ToString().PadLeft(2, '0')}/{fechaHasta.Year.ToString().SubstringSafe(2, 2)}");
                        decimal recargo = new decimal(0);
                        // When no surcharge rate is given, recargo stays 0, the TipoRecargo and
                        // Recargo fields are not set, and Total equals cuota.
                        if (tipoRecargo != null)
                        {
                            // For example, baseAtep 1000.00 with tipoRecargo 20 gives 200 before
                            // Redondear, and the rate is shown as 20; a rate of 5 would be shown
                            // as 05.
                            recargo = (baseAtep * tipoRecargo.Value / 100).Redondear();
                            form.SetField("TipoRecargo", tipoRecargo.Safe().ToString("00").Safe());
                            form.SetField("Recargo", recargo.ToString("0.00").Safe());
                        }

                        form.SetField("Total", (cuota + recargo).ToString("0.00").Safe());
                        form.SetField("FechaFirma", DateTime.Now.ToShortDateString());
                        if (empresaLaboral.Empresa.Firma != null)
                        {
                            PdfHelper.AddImage(stamper, form, "Firma_af_image", empresaLaboral.Empresa.Firma.Data);
                        }
                        // Setting this to false leaves the form fields editable in the output PDF.
                        stamper.FormFlattening = false;
                    }

                    reader.Close();
                    PdfHelper.DeleteFile(resourceLocation);

                    // The result lists one path per line; if no tramos match, the loop does not
                    // run and an empty string is returned.
                    ficherosGenerados += filePdf + Environment.NewLine;
                }
            }

            return ficherosGenerados;
        }
    }
}
