/*
 * Reads a received RLC XML file into a FicheroRLC and builds a report from it. For an upload, it
 * also exports that report to a PDF in the temp folder and sends it to AsesorDesk.
 * UpDocumentoLaboralRLCAsesorDesk drives the full path: LeerFichero parses the file, the company
 * is looked up by CCC, CreateReport fills the report's data source and parameters, and GetLineas
 * turns the body lines into report rows. The public CreateReport(path) overload does the same
 * parsing and report building without any upload. Services and the report are resolved from the
 * ContainerBootstrapper container at each call.
 */
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC;
using Ralrolio.Evolution.Reports;
using DevExpress.Xpf.Grid;
using Unity;
using Unity.Resolution;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    class LecturaFicheroRLCHelper
    {
        public LecturaFicheroRLCHelper()
        {
        }

        /// <summary>
        /// Returns an empty string when no company matches the CCC. It also returns empty when the
        /// call is not manual and the company has no AsesorDesk parametrization or has automatic
        /// upload switched off. Otherwise it returns whatever AsesorDeskHelper.UpDocumentoLaboral
        /// returns.
        /// </summary>
        public string UpDocumentoLaboralRLCAsesorDesk(string path, bool isManual = false)
        {
            var result = string.Empty;
            var fichero = LeerFichero(path);

            // The CCC key is the province followed by the number, joined as strings. The same key
            // goes into the note and the file name below.
            var empresaLaboralDto = ContainerBootstrapper.Resolve<ILecturaFicheroRLCService>().ObtenerEmpresaPorCcc(fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero);
            if (empresaLaboralDto != null && ((empresaLaboralDto.ParametrizacionAsesorDesk != null && empresaLaboralDto.ParametrizacionAsesorDesk.UpSegurosSocialesAutomatico) || isManual))
            {
                var ccc = fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero;
                // The period is the first day of the PeriodoDesde month. Anho and Mes must parse
                // as integers, or Convert.ToInt32 throws.
                var periodo = new DateTime(Convert.ToInt32(fichero.RLC.Liquidacion.PeriodoDesde.Anho), Convert.ToInt32(fichero.RLC.Liquidacion.PeriodoDesde.Mes), 1);

                var segurosSocialesReport = CreateReport(fichero);

                var note = "Seguros sociales del periodo " + periodo.Month + "/" + periodo.Year + " de la empresa " + empresaLaboralDto.CodigoEmpresa + " con NIF/CIF " + empresaLaboralDto.NifCif + " y CCC " + ccc;

                var tmpFilePath = System.IO.Path.GetTempPath();
                // Month and year are written without padding. Because the name is built only from
                // period, NIF/CIF, company code and CCC, the same company and period always give
                // the same temp path.
                var fileName = periodo.Year + "_" + periodo.Month + "_" + empresaLaboralDto.NifCif + "_" + empresaLaboralDto.CodigoEmpresa + "_" + ccc + "_" + "SegurosSociales" + ".pdf";
                var fullPath = System.IO.Path.Combine(tmpFilePath, fileName);

                segurosSocialesReport.ExportPDF(fullPath);
                var asesorDeskHelper = new AsesorDeskHelper(ContainerBootstrapper.Resolve<IAsesorDeskService>());
                // ignoreErrors is the inverse of isManual: true for automatic uploads and false
                // for manual ones.
                result = asesorDeskHelper.UpDocumentoLaboral(empresaLaboralDto.NifCif, note, periodo, fullPath, TipoDocumentoAsesorDeskEnum.SegurosSociales, ignoreErrors: !isManual);
            }

            return result;
        }

        /// <summary>
        /// Returns null only if the factory returns null. Otherwise the new FicheroRLC is filled by
        /// InterpretarXml from the file at path.
        /// </summary>
        public FicheroRLC LeerFichero(string path)
        {
            var result = FicheroRLCFactory.CreateFicheroRLC();
            if (result != null)
            {
                result.InterpretarXml(path);
            }

            return result;
        }

        public ReportBase CreateReport(string path, string cultureCode = "")
        {
            var fichero = LeerFichero(path);
            return CreateReport(fichero, cultureCode);
        }

        private ReportBase CreateReport(FicheroRLC fichero, string cultureCode = "")
        {
            // The report is the named registration LecturaFicherosRLCReport, with cultureCode
            // passed to its constructor parameter of the same name.
            var report = ContainerBootstrapper.Container.Resolve<ReportBase>("LecturaFicherosRLCReport", new ParameterOverride("cultureCode", cultureCode));

            var ccc = fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero;

            report.DataSource = GetLineas(fichero.RLC);
            report.Parameters["RazonSocial"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.RazonSocial;
            // The regime is placed in front of the province+number key.
            report.Parameters["CCC"].Value = fichero.RLC.Liquidacion.Ccc.Regimen + ccc;
            report.Parameters["PeriodoLiquidacion"].Value = fichero.RLC.Liquidacion.PeriodoDesde.Safe();
            report.Parameters["CalificadorLiquidacion"].Value = fichero.RLC.Liquidacion.Tipo + " " + fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.DescripcionTipoLiquidacion;
            report.Parameters["ModalidadPago"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.ModalidadPago;
            report.Parameters["CodigoEmpresario"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.Empresario.NumeroIpf;
            report.Parameters["NumeroLiquidacion"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.NumeroLiquidacion;
            report.Parameters["NumeroTrabajadores"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.NumeroTrabajadores;
            report.Parameters["EntidadATEP"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.EntidadAtEp;
            report.Parameters["Referencia"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.CodificacionesInformaticas.ReferenciaCI;
            report.Parameters["Huella"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.CodificacionesInformaticas.HuellaCI;
            report.Parameters["NumeroAutorizacion"].Value = fichero.RLC.Autorizado;
            report.Parameters["Fecha"].Value = string.Format("{0}-{1}-{2}", fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Dia, fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Mes, fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Anho);
            // HoraRecaudacion is cut into two-character pieces with SubstringSafe, so "093015"
            // becomes "09:30:15".
            report.Parameters["Hora"].Value = string.Format("{0}:{1}:{2}", fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(0, 2), fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(2, 2), fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(4, 2));
            // The last body line holds the total amount, which is why GetLineas leaves it out of
            // the rows.
            report.Parameters["LiquidoTotales"].Value = fichero.RLC.Liquidacion.DatosCuerpoRLC.ToList().LastOrDefault().ImporteLRLC.ToDecimalSiltra();
            // Every parameter is filled above, so the viewer neither shows them nor asks for them.
            report.ShowParameters = false;
            report.RequestParameters = false;
            return report;
        }

        /// <summary>
        /// Maps every body line except the last to a row. Each row has an Id, an accent-free
        /// description, and base and amount converted by ToDecimalSiltra.
        /// </summary>
        private IList<InfoLineaDCLDto> GetLineas(ReciboLiquidacionCotizaciones RLC)
        {
            var result = new List<InfoLineaDCLDto>();
            if (RLC.Liquidacion.DatosCuerpoRLC.Count() > 0)
            {
                var i = 0;
                // l is the index of the last line, and i only advances when a row is added, so i
                // equals l exactly at the last item. With four body lines, the rows get Ids 0, 1
                // and 2 and the fourth line is skipped.
                var l = RLC.Liquidacion.DatosCuerpoRLC.Count() - 1;
                foreach (var item in RLC.Liquidacion.DatosCuerpoRLC)
                {
                    if (l != i)
                    {
                        var registro = new InfoLineaDCLDto
                        {
                            Id = i++,
                            Descripcion = item.DescripcionLRLC.RemoveAccents(),
                            Base = item.BaseLRLC.ToDecimalSiltra(),
                            Importe = item.ImporteLRLC.ToDecimalSiltra()
                        };

                        result.Add(registro);
                    }
                }
            }

            return result;
        }
    }
}
