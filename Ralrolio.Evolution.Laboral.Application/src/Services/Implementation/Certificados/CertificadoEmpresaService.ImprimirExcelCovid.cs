/*
 * Builds one collective ERTE COVID Excel request per company contribution account (CCC) from a
 * list of workers. Each worker gets a certificate DTO filled by GetDatosCertificadoEmpresa, plus
 * contribution bases for a window that ends at the suspension date. The certificates are then
 * grouped by the company's CCC. One template, chosen by certificate type and period, is extracted
 * to a temp file. For each group it is opened in a new Excel instance and handed to
 * RellenarCeldasExcelCovid or RellenarCeldasExcelCovidFijosDiscontinuos together with the target
 * path.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Certificados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Certificados;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Certificados
{
    public partial class CertificadoEmpresaService : ICertificadoEmpresaService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        public void ImprimirExcelCovid(List<TrabajadorListadoDto> trabajadores, List<CentroListadoDto> centros, CausasERETemporalEnum causaERE, string numeroERE, AmbitoGeograficoEREEnum ambitoGeografico, TipoMedidaEREEnum tipoMedida, DateTime? fechaInicialSuspension, DateTime? fechaFinalSuspension, IList<EmpresaLaboralListadoDto> empresas, string ruta, DateTime periodo, TipoModeloCertificadoEmpresaEnum? tipoCertificado)
        {
            //aquí obtendríamos la lista de trabajadores
            IList<CertificadoEmpresaDto> datos = new List<CertificadoEmpresaDto>();
            foreach (var trabajador in trabajadores)
            {
                CertificadoEmpresaDto entity = new CertificadoEmpresaDto();
                // Dias and the period are set before GetDatosCertificadoEmpresa, which receives
                // this instance and returns the DTO used from here on.
                entity.Dias = 180;
                entity.PeridoViewModel = periodo;
                entity = GetDatosCertificadoEmpresa(trabajador.IdEmpresa, trabajador.IdCentro, trabajador.Id, trabajador.IdFichaReferida, entity, true, TipoModeloCertificadoEmpresaEnum.SolicituddeERTECovid, null);
                entity.CalculoBases = TipoCalculoBasesCertificadoEmpresaEnum.base6;

                // For the fixed-discontinuous model with an end date, the window is anchored on
                // the last suspension day, which is included. Without an end date, this model
                // falls through to the start-date branch.
                if (tipoCertificado.HasValue && tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.FIJOSDISCONTINUOSERESADECRE && fechaFinalSuspension != null)
                {
                    entity.Trabajador.FechaSuspension = ((DateTime)fechaFinalSuspension).EndOfDay();
                    entity.Trabajador.LineasBaseCotizacion =
                        new System.Collections.ObjectModel.ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(GetBasesCotizadas(trabajador.Id, trabajador.IdFichaReferida, entity, true, ((DateTime)fechaFinalSuspension).AddDays(-180), (DateTime)fechaFinalSuspension));
                }
                else if (fechaInicialSuspension != null)
                {
                    // The suspension date is the end of the day before the start. For a start of
                    // 2020-04-01 this gives 2020-03-31 end of day and a base window from
                    // 2019-10-03 to 2020-03-31. If neither date is given, the lines from
                    // GetDatosCertificadoEmpresa are kept.
                    entity.Trabajador.FechaSuspension = ((DateTime)fechaInicialSuspension).AddDays(-1).EndOfDay();
                    entity.Trabajador.LineasBaseCotizacion =
                        new System.Collections.ObjectModel.ObservableCollection<LineaBaseCotizacionCertificadoEmpresaDto>(GetBasesCotizadas(trabajador.Id, trabajador.IdFichaReferida, entity, true, ((DateTime)fechaInicialSuspension).AddDays(-181), ((DateTime)fechaInicialSuspension).AddDays(-1)));
                }
                datos.Add(entity);
            }
            // Each CCC becomes one output workbook holding all the certificates of that account.
            var dictionary = datos.GroupBy(x => x.Empresa.CCC).ToDictionary(x => x.Key, x => x.ToList());

            //Vamos a crear un excel por cada empresa
            string ruta_original = string.Empty;
            // The template depends only on the certificate type and the period, so one temp copy
            // serves as the source for every company.
            if (tipoCertificado.HasValue && tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.FIJOSDISCONTINUOSERESADECRE)
            {
                ruta_original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla SOLICITUD-COLECTIVA-FIJDIS-19v-2.xlsx");
            }
            else
            {
                // Periods from October 2020 onward use the newer collective ERTE template. Earlier
                // periods use the older ERE template.
                if (periodo >= new DateTime(2020, 10, 1))
                {
                    ruta_original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla_SOLICITUD_COLECTIVA_ERTE-COVID-19 v-27.xlsx");
                }
                else
                    ruta_original = PdfHelper.CreateTempFileFromResource("Ralrolio.Evolution.Laboral.Reports", "Plantilla-ERES- COVID-19-v19 Env.xlsx");

            }
            foreach (var item in dictionary)               
            {
                // The first certificate of the group supplies the company data for the file name
                // and for the header cells.
                var certificadoEmpresa = item.Value.FirstOrDefault();
                if (item.Value != null && item.Value.Count > 0)
                {
                    // By default the name is built from the company name, the CCC and a timestamp.
                    // The two checks below replace it, and the later one wins.
                    string rutaDestino = Path.Combine(ruta, "_" + certificadoEmpresa.Empresa.Nombre.Safe() + "_" + item.Key + "_" + DateTime.Now.ToString("yyyy MM dd HHmmss") + ".xlsx");
                    if (periodo >= new DateTime(2020, 10, 1))
                        rutaDestino = Path.Combine(ruta, (certificadoEmpresa.Empresa.Regimen != null ? certificadoEmpresa.Empresa.Regimen.CodigoSeguridadSocial.Safe() : string.Empty) + certificadoEmpresa.Empresa.CCC.Safe() + ".xlsx");
                    // For example, regime code 0111 and CCC 281234567 give F0111281234567.xlsx.
                    // Without the F prefix, the same values give the name used for periods from
                    // October 2020 onward.
                    if (tipoCertificado.HasValue && tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.FIJOSDISCONTINUOSERESADECRE)
                        rutaDestino = Path.Combine(ruta, "F" + (certificadoEmpresa.Empresa.Regimen != null ? certificadoEmpresa.Empresa.Regimen.CodigoSeguridadSocial.Safe() : string.Empty) + certificadoEmpresa.Empresa.CCC.Safe() + ".xlsx");
                    // Each group gets its own Excel instance and reopens the template. Because
                    // ReadOnly is false, the fill methods can write to the workbook.
                    Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                    Workbook workbook = excelApp.Workbooks.Open(ruta_original, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    Microsoft.Office.Interop.Excel._Worksheet worksheet = workbook.Worksheets["Plantilla"];
                    Range xlRange = worksheet.UsedRange;
                    // The centre comes from the first input worker whose own CCC matches the group
                    // key.
                    var centroId = trabajadores.Where(x => x.CCC == item.Key).FirstOrDefault().IdCentro;
                    if (tipoCertificado.HasValue && tipoCertificado.Value == TipoModeloCertificadoEmpresaEnum.FIJOSDISCONTINUOSERESADECRE)
                    {
                        RellenarCeldasExcelCovidFijosDiscontinuos(causaERE, numeroERE, ambitoGeografico, item, item.Value.FirstOrDefault(), rutaDestino, excelApp, workbook, xlRange, centroId, trabajadores, tipoMedida, periodo, fechaInicialSuspension, fechaFinalSuspension);
                    }
                    else
                    {
                        RellenarCeldasExcelCovid(causaERE, numeroERE, ambitoGeografico, item, item.Value.FirstOrDefault(), rutaDestino, excelApp, workbook, xlRange, centroId, trabajadores, tipoMedida, periodo, fechaInicialSuspension, fechaFinalSuspension);
                    }
                }
            }
        }
       
    }
}
