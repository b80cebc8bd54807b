/*
 * Builds the yearly IRPF accumulation listing for one worker, producing one report item per file
 * (ficha) that holds accumulated rows for the chosen year. The method loads the worker's
 * accumulated rows once, fetches the number of each file they reference, and then groups the rows
 * by file. Each group goes through a fixed pipeline: build the DTO from the column flags, fill
 * accumulated types and IRPF, apply the period to the lines and then to the totals, drop empty
 * lines, label the period, and keep the item only if it still has data.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class AcumuladoIRPFService : BaseService<AcumuladoIRPF, AcumuladoIRPFDto>, IAcumuladoIRPFService
    {
        #region Public Methods

        /// <summary>
        /// The many boolean flags are passed unchanged to CreateListadoAcumuladosIRPFTrabajadorNew.
        /// Only ConRetencionIRPFIRPF is also given to GetIRPF, and SelectedPeriodo is also used by
        /// the period steps and the label. The result lists only files with data, so it can be
        /// empty.
        /// </summary>
        public IList<ListadosAcumuladosIRPFTrabajadorDto> GetDatosAcumuladoIRPFNew(string nombreEmpresa, string nombreCentro, string nombreTRabajador, int IdTrabajador,
            int idCentro, int ejercicio,
            bool ConRetencionIRPFIRPF, bool ConRetencionIRPFRetribucionesOrdinarias, bool ConRetencionIRPFPagasExtra, bool ConRetencionIRPFOtrasRetribuciones, bool ConRetencionIRPFILT, bool ConRetencionIRPFIndemnizacion, bool ConRetencionIRPFAtrasosActual, bool ConRetencionIRPFAtrasosAnterior_1, bool ConRetencionIRPFAtrasosAnterior_2, bool ConRetencionIRPFAtrasosAnterior_3, bool ConRetencionIRPFAtrasosAnterior_4,
            bool SinRetencionIRPFYOtrosDietasGastosViajes, bool SinRetencionIRPFYOtrosIndemnizacionDespido, bool SinRetencionIRPFYOtrosAportacionEmpresaRD4392007, bool SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil, bool SinRetencionIRPFYOtrosEducacionCentrosAutorizados, bool SinRetencionIRPFYOtrosOtrasRetribucionesImporte, bool SinRetencionIRPFYOtrosEnEspecie, bool SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones, bool SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc, bool SinRetencionIRPFYOtrosDerechosPasivosMutualidad, bool SinRetencionIRPFYOtrosDescuentosPrestamos, bool SinRetencionIRPFYOtrosDescuentosEmbargos,
            bool CesionDerechosDeImagenDinerarias, bool CesionDerechosDeImagenEnEspecie, bool PremiosDinerarias, bool PremiosEnEspecie,
            bool AtrasoEjericioActualDineraria, bool AtrasoEjericioActualEnEspecie, bool AtrasoEjericioAnteriorDineraria, bool AtrasoEjericioAnteriorEnEspecie, bool AtrasoEjericioAnteriorAlAnteriorDineraria, bool AtrasoEjericioAnteriorAlAnteriorEnEspecie,
            bool IncluirPagasExtras,
            TipoPeriodoDto SelectedPeriodo)
        {
            // Rows are materialised here with ToList, so every later filter and grouping runs in
            // memory on this single list. Only rows with a non-null IdOriginal are taken.
            var acumuladosIRPF = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(a => a.IdTrabajador == IdTrabajador && a.Anyo == ejercicio && a.IdOriginal != null).ToList();

            //tic #4278642
          
            var idsFichas = acumuladosIRPF.Select(x=>x.IdFicha).Distinct().ToList();
           

             
            // One query loads just Id and Numero for all the referenced files, instead of one
            // query per file inside the loop.
            var fichasPorEmpresa = RepositoryFactory.GetAll<Ficha>().Where(f => idsFichas.Contains(f.Id))
                .Select(f => new { f.Id, f.Numero }).ToList();

            if (acumuladosIRPF == null)
                acumuladosIRPF = new List<AcumuladoIRPF>();

            // Collects one DTO per file, in the order in which the file ids first appear among the
            // accumulated rows.
            var result = new List< ListadosAcumuladosIRPFTrabajadorDto>();

            // Each distinct IdFicha gives a separate listing. For example, rows for files 7, 7 and
            // 9 yield at most two items: file 7 with two rows and file 9 with one row.
            foreach (var idFicha in idsFichas)
            {
                // Only this file's rows are used from here on, so the amounts from different files
                // are never mixed into the same item.
                var acumuladosFicha = acumuladosIRPF.Where(a => a.IdFicha == idFicha).ToList();


                // The file's Numero is read from the lookup built before the loop.
                var numFichaTrabajador = fichasPorEmpresa.FirstOrDefault(f => f.Id == idFicha);

                // The subset of rows, the file number and every flag are passed in the same order
                // as the method's parameters, so the positional order must match the callee's
                // signature.
                var itemDto = CreateListadoAcumuladosIRPFTrabajadorNew
                (
                    ejercicio,
                    nombreEmpresa,
                    nombreCentro,
                    nombreTRabajador,
                    acumuladosFicha,
                     numFichaTrabajador.Numero,
                    ConRetencionIRPFIRPF,
                    ConRetencionIRPFRetribucionesOrdinarias,
                    ConRetencionIRPFPagasExtra,
                    ConRetencionIRPFOtrasRetribuciones,
                    ConRetencionIRPFILT,
                    ConRetencionIRPFIndemnizacion,
                    ConRetencionIRPFAtrasosActual,
                    ConRetencionIRPFAtrasosAnterior_1,
                    ConRetencionIRPFAtrasosAnterior_2,
                    ConRetencionIRPFAtrasosAnterior_3,
                    ConRetencionIRPFAtrasosAnterior_4,
                    SinRetencionIRPFYOtrosDietasGastosViajes,
                    SinRetencionIRPFYOtrosIndemnizacionDespido,
                    SinRetencionIRPFYOtrosAportacionEmpresaRD4392007,
                    SinRetencionIRPFYOtrosPrimerCicloEducacionInfantil,
                    SinRetencionIRPFYOtrosEducacionCentrosAutorizados,
                    SinRetencionIRPFYOtrosOtrasRetribucionesImporte,
                    SinRetencionIRPFYOtrosEnEspecie,
                    SinRetencionIRPFYOtrosAportacionEmpresaPlanesPensiones,
                    SinRetencionIRPFYOtrosAportaconEmpresaMutuaPreSoc,
                    SinRetencionIRPFYOtrosDerechosPasivosMutualidad,
                    SinRetencionIRPFYOtrosDescuentosPrestamos,
                    SinRetencionIRPFYOtrosDescuentosEmbargos,
                    CesionDerechosDeImagenDinerarias,
                    CesionDerechosDeImagenEnEspecie,
                    PremiosDinerarias,
                    PremiosEnEspecie,
                    AtrasoEjericioActualDineraria,
                    AtrasoEjericioActualEnEspecie,
                    AtrasoEjericioAnteriorDineraria,
                    AtrasoEjericioAnteriorEnEspecie,
                    AtrasoEjericioAnteriorAlAnteriorDineraria,
                    AtrasoEjericioAnteriorAlAnteriorEnEspecie,
                    IncluirPagasExtras,
                    SelectedPeriodo
                );

                //TIC #4679813 Petición de cambio para las dimensionalidades                
                GetTiposAcumulados(itemDto, acumuladosFicha);
                // This runs after GetTiposAcumulados on the same item and rows, and its flag
                // decides whether the IRPF column is filled.
                GetIRPF(itemDto, acumuladosFicha, ConRetencionIRPFIRPF);
                
                // The period is applied to the lines first. The next step recomputes the totals
                // directly from the raw rows of the file, so they keep more than two decimals.
                itemDto.AplicarPeriodo(SelectedPeriodo);

                //Cáculo de los totales para tener los datos la información en más de 2 decimales, sino hubiera no sale en el informe debido a que hay datos que no se calculan a la hora de montar los resultados por contrato.
                itemDto.AplicarPeriodoTotales(itemDto, SelectedPeriodo, acumuladosFicha);

                //Petición de cambio para la vista de. TIC #4725166. Se piden a través de la petición de cambio TIC #4528121. Petición de cambio 05/06/2023.
                itemDto.LimmpiarLineasVacias();

                // The label is the year, a space and the period description. With no period
                // selected it is the year followed by a trailing space.
                itemDto.Periodo = ejercicio.ToString() + " " + (SelectedPeriodo != null ? SelectedPeriodo.Descripcion : string.Empty);

                //Si no tiene datos lo elimnino, para que no me salga un listado con 50 hojas y datos en un solo listado.
                if (itemDto.HayDatos())
                    result.Add(itemDto);
            }
            // If the worker has no rows for that year, the loop never runs and an empty list is
            // returned.
            return result;
        }
        #endregion
    }
}
