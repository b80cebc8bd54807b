/*
 * Reads a received RLC file into a FicheroRLC and turns it into a report, or into a PDF uploaded
 * through AsesorDeskService. LeerFichero parses the file through the factory. CreateReport fills a
 * report resolved from the container with header fields and body lines.
 * UpDocumentoLaboralRLCAsesorDesk finds the company by the file's CCC, exports that report to a
 * temporary PDF and uploads it.
 */
using System;
using System.IO;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Siltra;
using Ralrolio.Evolution.Reports;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Unity;
using Ralrolio.Evolution.Application.Helper;
using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Comun;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.DCL;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RLC;
using Ralrolio.Evolution.Laboral.Domain.Siltra.XMLEntities.Recibidos.RNT;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Siltra.LecturaFicheros
{
    public class LecturaFicheroRLCService : LecturaFicheroSiltraService, ILecturaFicheroRLCService
    {
        public IAsesorDeskService AsesorDeskService { get; set; }

        public LecturaFicheroRLCService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAsesorDeskService asesorDeskService) : base(repositoryFactory, typeAdapter)
        {
            AsesorDeskService = asesorDeskService;
        }

        #region LEE FICHERO

        /// <summary>
        /// InterpretarXml fills the instance the factory creates from the file at path. If the
        /// factory gives null, nothing is parsed and null is returned.
        /// </summary>
        public FicheroRLC LeerFichero(string path)
        {
            var ficheroRLC = FicheroRLCFactory.CreateFicheroRLC();
            if (ficheroRLC != null)
            {
                ficheroRLC.InterpretarXml(path);
            }
            return ficheroRLC;
        }

        #endregion

        /// <summary>
        /// The company of the file's contribution account, as a listing DTO.
        /// </summary>
        EmpresaLaboralListadoDto ILecturaFicheroRLCService.ObtenerEmpresaPorCcc(string cccProvinciaNumero)
        {
            return ObtenerEmpresaPorCcc(cccProvinciaNumero).ProjectedAs<EmpresaLaboralListadoDto>();
        }

        #region DOCUMENTOS LABORALES

        /// <summary>
        /// Uploads only when a company matches the file's CCC and either its AsesorDesk settings
        /// have UpSegurosSocialesAutomatico set or the call is manual. With no matching company,
        /// nothing is uploaded even on a manual call. Returns false when skipped; otherwise returns
        /// the result of UpDocumentoLaboral, which receives !isManual as its last argument.
        /// </summary>
        public bool UpDocumentoLaboralRLCAsesorDesk(string path, bool isManual = false)
        {
            bool result = false;

            var fichero = LeerFichero(path);

            //obtengo la EmpresaLaboral para mirar si tiene parametrizacionAsesorDesk y si la opción de subir automáticamente documentos está activa.
            // Si la subida es manual no comprobamos la parametrización de la empresa
            var empresaLaboral = ObtenerEmpresaPorCcc(fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero);
            if (empresaLaboral != null && (empresaLaboral.Empresa.ParametrizacionAsesorDesk != null && empresaLaboral.Empresa.ParametrizacionAsesorDesk.UpSegurosSocialesAutomatico || isManual))
            {
                var ccc = fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero;
                // The first day of the month in which PeriodoDesde starts. Its month and year feed
                // both the description and the file name.
                var fechaRLC = new DateTime(Convert.ToInt32(fichero.RLC.Liquidacion.PeriodoDesde.Anho), Convert.ToInt32(fichero.RLC.Liquidacion.PeriodoDesde.Mes), 1);

                ReportBase report = CreateReport(fichero);

                //La descripción del archivo a subir
                var descripcion = "Seguros sociales del periodo " + fechaRLC.Month + "/" + fechaRLC.Year + " de la empresa " + empresaLaboral.Empresa.Codigo + " con NIF/CIF " + empresaLaboral.Empresa.NifCif + " y CCC " + ccc;
                //Estándar del nombre:   AAAA_MM_DNI_Código de empresa_ccc_*
                var descripcicionNombreFichero = fechaRLC.Year + "_" + fechaRLC.Month + "_" + empresaLaboral.Empresa.NifCif + "_" + empresaLaboral.Empresa.Codigo + "_" + ccc + "_SegurosSociales.pdf";
                // The PDF is written to the temp folder under this name, and this same path is
                // handed to the upload.
                string fileName = Path.Combine(Path.GetTempPath(), descripcicionNombreFichero);

                report.ExportPDF(fileName);

                result = AsesorDeskService.UpDocumentoLaboral(empresaLaboral.Empresa.NifCif, descripcion, fechaRLC, fileName, TipoDocumentoAsesorDeskEnum.SegurosSociales, null, null, null, !isManual);
            }
            return result;
        }

        #endregion

        #region REPORTS

        public ReportBase CreateReport(string path)
        {
            var fichero = LeerFichero(path);
            var report = CreateReport(fichero);
            return report;
        }

        private ReportBase CreateReport(FicheroRLC fichero)
        {
            // The report instance is resolved from the Unity container under the name
            // LecturaFicherosRLCReport.
            ReportBase report = UnityContainerExtensions.Resolve<ReportBase>(ContainerBootstrapper.Container, "LecturaFicherosRLCReport");

            var ccc = fichero.RLC.Liquidacion.Ccc.Provincia + fichero.RLC.Liquidacion.Ccc.Numero;


            // Holds every body line except the last one, which carries the total shown as
            // LiquidoTotales.
            report.DataSource = GetLineas(fichero.RLC);//Datos del cuerpo de la RLC

            report.Parameters["RazonSocial"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.RazonSocial;
            // The Regimen value is placed in front of the provincia and numero CCC.
            report.Parameters["CCC"].Value = fichero.RLC.Liquidacion.Ccc.Regimen + ccc;
            report.Parameters["PeriodoLiquidacion"].Value = fichero.RLC.Liquidacion.PeriodoDesde.Safe();
            report.Parameters["CalificadorLiquidacion"].Value = fichero.RLC.Liquidacion.Tipo + " " + fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.DescripcionTipoLiquidacion;
            report.Parameters["ModalidadPago"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.ModalidadPago;
            report.Parameters["CodigoEmpresario"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.Empresario.NumeroIpf;
            report.Parameters["NumeroLiquidacion"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.NumeroLiquidacion;
            report.Parameters["NumeroTrabajadores"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.NumeroTrabajadores;
            report.Parameters["EntidadATEP"].Value = fichero.RLC.Liquidacion.DatosCabeceraRLC.DatosLiquidacion.EntidadAtEp;
            report.Parameters["Referencia"].Value = (fichero.RLC.Liquidacion.DatosCabeceraRLC.CodificacionesInformaticas.ReferenciaCI);
            report.Parameters["Huella"].Value = (fichero.RLC.Liquidacion.DatosCabeceraRLC.CodificacionesInformaticas.HuellaCI);
            report.Parameters["NumeroAutorizacion"].Value = fichero.RLC.Autorizado;
            report.Parameters["Fecha"].Value = string.Format("{0}-{1}-{2}", fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Dia,
                fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Mes,
                fichero.RLC.Liquidacion.FechaHoraRecaudacion.FechaRecaudacion.Anho);
            // HoraRecaudacion is cut into two-character groups, so "093015" becomes "09:30:15".
            report.Parameters["Hora"].Value = string.Format("{0}:{1}:{2}",
                fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(0, 2),
                fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(2, 2),
                fichero.RLC.Liquidacion.FechaHoraRecaudacion.HoraRecaudacion.SubstringSafe(4, 2)
                );
            //El líquido total es el importe de la última línea del cuerpo de la RLC
            report.Parameters["LiquidoTotales"].Value = fichero.RLC.Liquidacion.DatosCuerpoRLC.ToList().LastOrDefault().ImporteLRLC.ToDecimalSiltra();
            
            report.ShowParameters = false;
            report.RequestParameters = false;
            
            return report;
        }

        /// <summary>
        /// Copies every body line except the last into InfoLineaDCLDto rows, numbering their ids
        /// from 0 and converting base and amount with ToDecimalSiltra. With four lines, ids 0, 1
        /// and 2 are produced and the fourth line is left out. An empty body gives an empty list.
        /// </summary>
        private IList<InfoLineaDCLDto> GetLineas(ReciboLiquidacionCotizaciones RLC)
        {
            List<InfoLineaDCLDto> lineasRLC = new List<InfoLineaDCLDto>();

            if (RLC.Liquidacion.DatosCuerpoRLC.Count() > 0)
            {
                var contadorId = 0;
                var contadorFinal = RLC.Liquidacion.DatosCuerpoRLC.Count() - 1; 
                
                foreach (var item in RLC.Liquidacion.DatosCuerpoRLC)
                {
                    // contadorId advances only when a line is added, so it equals contadorFinal
                    // exactly at the last item.
                    if (contadorFinal != contadorId)
                    {
                        InfoLineaDCLDto linea = new InfoLineaDCLDto()
                        {
                            Id = contadorId++,
                            Descripcion = item.DescripcionLRLC,
                            Base = item.BaseLRLC.ToDecimalSiltra(),
                            Importe = item.ImporteLRLC.ToDecimalSiltra()
                        };
                        lineasRLC.Add(linea);

                    }
                    else continue;
                }
            }

            return lineasRLC;
        }

        #endregion

        #region PRIVADOS

        /// <summary>
        /// Returns null for any Dto, so ObtenerFicheros on this service adds no DTO for any file it
        /// scans.
        /// </summary>
        protected override Dto LeerDatosDeFichero<Dto>(string fichero, ref System.Xml.XmlReader reader)
        {
            return default(Dto);
        }

        #endregion
    }
}
