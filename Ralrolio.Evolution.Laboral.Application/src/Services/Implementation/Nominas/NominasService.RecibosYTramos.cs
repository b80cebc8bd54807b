/*
 * Handles simulated payroll summaries, extra-pay receipts, severance calculations and the
 * per-period segments (tramos) of a ficha. The simulation converts a DTO into an entity, treats it
 * as a Sueldo, and combines its calculation data, segments, bonuses and debt discounts into one
 * result. For severance, the worker is loaded and the calculation is passed to
 * CalculoNominaService, while indemnity recalculation is left to the CalculoFiniquitos object
 * itself. SaveTramosDeNomina and GetTramos both read the existing segments of a ficha and month
 * through GetTramosEntity. Saving first deletes segments that are no longer sent, then creates or
 * updates each incoming one and links it to a matching payroll document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using AutoMapper;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Domain.Entities.Nominas.Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// Servicio para extraer los datos de una simulación de nómina
        /// </summary>
        /// <param name="dto">Nomina a simular</param>
        /// <returns>Datos de una simulación de nómina</returns>
        public DatosCalculoNominaDto ObtenerResumenNominaSimulada(NominaDto dto)
        {
            // The casts to Sueldo below assume the built entity is a Sueldo, so any other Nomina
            // subtype would fail with an InvalidCastException.
            Domain.Entities.Nominas.Nomina nomina = EntityFromDto(dto);
            DatosCalculoNominaDto result =
                ((Domain.Entities.Nominas.Sueldo)nomina).DatosCalculoNomina.ProjectedAs<DatosCalculoNominaDto>();
            
            // Segments, bonuses and debts are assigned after the main projection, each from its
            // own collection on the Sueldo.
            result.Tramos = ((Domain.Entities.Nominas.Sueldo)nomina).Tramos.ProjectedAsCollection<Domain.Entities.Tramos.Tramo, TramoDto>();
            result.Bonificaciones =
                ((Domain.Entities.Nominas.Sueldo)nomina).Bonificaciones.ProjectedAsCollection<BonificacionNomina, BonificacionNominaDto>();
            // Settlement-receipt bonuses are left null, not empty, when there is no settlement
            // receipt or it has no bonus collection.
            result.BonificacionesL13 = nomina.ReciboFiniquito != null && ((Domain.Entities.Nominas.Sueldo) nomina.ReciboFiniquito).Bonificaciones != null
                                        ? ((Domain.Entities.Nominas.Sueldo) nomina.ReciboFiniquito).Bonificaciones.
                                              ProjectedAsCollection<BonificacionNomina, BonificacionNominaDto>()
                                        : null;
            // The Sueldo's Descuentos collection is exposed to callers as Deudas.
            result.Deudas = ((Domain.Entities.Nominas.Sueldo)nomina).Descuentos.ProjectedAsCollection
                <Domain.Entities.Trabajadores.Deudas.DescuentoDeuda, DescuentoDeudaDto>();
            return result;
        }

        /// <summary>
        /// Obtiene el recibo de paga extra indicado
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public NominaDto ObtenerReciboPagaExtra(BaseDto dto)
        {
            // Loads the receipt by the DTO's Id only and projects it with the service's
            // TypeAdapter.
            ReciboPagaExtra rpe = RepositoryFactory.GetById<ReciboPagaExtra>(dto.Id);
            return rpe.ProjectedAs<NominaDto>(TypeAdapter);
        }

        public ReciboPagaExtra GetReciboPagaExtra(int id)
        {
            // Returns the entity itself, unlike ObtenerReciboPagaExtra, which returns a projected
            // NominaDto.
            return RepositoryFactory.GetById<ReciboPagaExtra>(id); 

        }

        public CalculoFiniquitos ObtenerCalculoFiniquitos(int trabajadorId, DateTime fechaInicio, DateTime fechaFin,
                                                  bool mantenerPorcentajeIRPFCalculado = false,
                                                  bool recalcularPagas = true)
        {
            Domain.Entities.Trabajadores.Trabajador trabajador = RepositoryFactory.GetById<Domain.Entities.Trabajadores.Trabajador>(trabajadorId);
            // An unknown worker id stops the call with InvalidOperationException before any
            // calculation starts.
            if(trabajador == null)
                throw new InvalidOperationException(string.Format("No existe el trabajador {0}", trabajadorId));

            // Both flags pass through unchanged, so by default the calculated IRPF percentage is
            // not kept and the pays are recalculated.
            return CalculoNominaService.CalcularFiniquito(trabajador, fechaInicio, fechaFin, mantenerPorcentajeIRPFCalculado, recalcularPagas);
        }

        public CalculoFiniquitos ReCalcularImporteIndemnizacion(CalculoFiniquitos calculoFiniquito, 
                                                                FechasCalculoParaIndemnizacion? fechaCalculoParaIndemnizacion, 
                                                                int? importeMaximoIndemnizacion, 
                                                                FormasCalculoIndemnizacion? formaCalculoIndeminizacion, 
                                                                DiasPorAnyo? diasXAnyo, 
                                                                int? numDiasXAnyo, 
                                                                decimal? porcentajeXAnyoTrabajado, 
                                                                decimal salarioBrutoAnualConPagasExtra, 
                                                                decimal importeVacacionesNoDisfrutadas,
                                                                int? mesesTrabajados = null)
        {
            // Every nullable option is forwarded as given, and the result is whatever the
            // calculoFiniquito instance returns.
            return calculoFiniquito.ReCalcularImporteIndemnizacion(fechaCalculoParaIndemnizacion, importeMaximoIndemnizacion, formaCalculoIndeminizacion, diasXAnyo, numDiasXAnyo, porcentajeXAnyoTrabajado, salarioBrutoAnualConPagasExtra, importeVacacionesNoDisfrutadas, mesesTrabajados);
        }

        public void SaveTramosDeNomina(IList<TramoDto> tramos, DateTime periodo, int fichaId)
        {
            // The ficha's work centre is read once, because every new segment created below needs
            // it.
            Centro centroTrabajo =
                RepositoryFactory.GetAll<Ficha>(x => x.DatosIdentificacion).Where(
                    x => x.Id == fichaId).FirstOrDefault().DatosIdentificacion.CentroTrabajo;

            // The period is widened to the full month, so any day in April gives the 1st to the
            // 30th as fechaInicio and fechaFin.
            DateTime fechaInicio = new DateTime(periodo.Year, periodo.Month, 1);
            DateTime fechaFin = fechaInicio.AddMonths(1).AddDays(-1);           

            IList<Tramo> tramosEntity = GetTramosEntity(fichaId, periodo);
            IList<int> tramosId = tramosEntity.Select(x => x.Id).ToList();
            IList<int> nuevosTramosId = tramos.Select(x => x.Id).ToList();
            
            // Stored segments whose ids are missing from the incoming list are deleted before
            // anything is saved, and id 0 is skipped.
            foreach (int tramoEliminadoId in tramosId)
            {
                if (tramoEliminadoId != 0 
                    && !nuevosTramosId.Contains(tramoEliminadoId))
                    RepositoryFactory.Delete<Tramo>(tramoEliminadoId); //Elimina tramos incorectos                
            }

            // Each incoming segment must find a payroll document of the kind its liquidation type
            // needs.
            foreach (TramoDto tramoNuevo in tramos)
            {
                Sueldo sueldo = null;
                // For L03 the document is an Atraso that overlaps the month of the segment's own
                // start date, not the requested period.
                if (tramoNuevo.TipoLiquidacion == Domain.Entities.Tramos.TipoLiquidacionEnum.L03)
                {
                    var fechaIniAtraso = tramoNuevo.FechaInicio.StartOfMonth();
                    var fechaFinAtraso = tramoNuevo.FechaInicio.EndOfMonth();
                    sueldo = RepositoryFactory.GetAll<Atraso>().Where(n => n.Ficha.Id == fichaId && n.FechaInicio <= fechaFinAtraso && n.FechaFin >= fechaIniAtraso).FirstOrDefault();
                }
                else if (tramoNuevo.TipoLiquidacion == TipoLiquidacionEnum.L00 || 
                        tramoNuevo.TipoLiquidacion == TipoLiquidacionEnum.L13)
                {
                    // For L00 and L13 the document is a Nomina that overlaps the requested month.
                    var nomina = RepositoryFactory.GetAll<Domain.Entities.Nominas.Nomina>().Where(n => n.Ficha.Id == fichaId && n.FechaInicio <= fechaFin && n.FechaFin >= fechaInicio);
                    sueldo = nomina.FirstOrDefault();
                }
                else if (tramoNuevo.TipoLiquidacion == TipoLiquidacionEnum.Atrasos)
                {
                    // For the Atrasos type the document is a Liquidacion that overlaps the month
                    // of the segment's start date.
                    var fechaIniAtraso = tramoNuevo.FechaInicio.StartOfMonth();
                    var fechaFinAtraso = tramoNuevo.FechaInicio.EndOfMonth();
                    sueldo = RepositoryFactory.GetAll<Liquidacion>().Where(n => n.Ficha.Id == fichaId && n.FechaInicio <= fechaFinAtraso && n.FechaFin >= fechaIniAtraso).FirstOrDefault();
                }

                // Any other liquidation type, or a missing document, ends up here and throws a
                // translated message. Deletions and saves already made earlier in this method are
                // not undone by it.
                if (sueldo == null)
                    throw new Exception(ResourceProviderFactory.TranslateLabel("NoHayNominaCalculadaParaEstePeriodo"));

                Tramo tramo = null;
                if (tramoNuevo.IsNew)
                {

                    // New segments are built by the factory from the DTO's dates, days, hours and
                    // bases, and the remaining fields are copied one by one. The segment is then
                    // linked to the document found above.
                    tramo = TramosFactory.CrearTramo(centroTrabajo, tramoNuevo.FechaInicio, tramoNuevo.FechaFin, tramoNuevo.Dias, tramoNuevo.DiasCotizados, tramoNuevo.Horas, tramoNuevo.BCC, tramoNuevo.BCP, null, null, null, tramoNuevo.TipoLiquidacion, tramoNuevo.TipoTramo, tramoNuevo.FechaInicio, tramoNuevo.FechaFin);
                    tramo.HorasTiempoParcial = tramoNuevo.HorasTiempoParcial;
                    tramo.CoeficienteEREParcial = tramoNuevo.CoeficienteEREParcial;
                    tramo.BaseHorasExtra = tramoNuevo.BaseHorasExtra;
                    tramo.BaseHorasExtraEstructurales = tramoNuevo.BaseHorasExtraEstructurales;
                    tramo.PrestacionINSSEnfermedad = tramoNuevo.PrestacionINSSEnfermedad;
                    tramo.HorasComplementarias = tramoNuevo.HorasComplementarias;
                    tramo.BaseHorasComplementarias = tramoNuevo.BaseHorasComplementarias;
                    tramo.Bonificacion = tramoNuevo.Bonificacion;                                       
                    tramo.WithSueldo(sueldo);                    
                }
                else
                {
                    // An existing segment is taken from the list already loaded and overwritten
                    // with the DTO's values. It stays linked to its own current Sueldo, so the
                    // document looked up above is only checked, not used.
                    tramo = tramosEntity.Where(x => x.Id == tramoNuevo.Id).FirstOrDefault();
                    tramo = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(tramo, tramoNuevo);
                    tramo.WithSueldo(tramo.Sueldo);                    
                }

                // A segment that is null here is skipped, not saved.
                if (tramo != null)
                    RepositoryFactory.SaveOrUpdate(tramo);
            }
        }

        /// <summary>
        /// Metodo de obtencion de tramos por fecha para el periodo
        /// </summary>
        /// <param name="fichaId"></param>
        /// <param name="periodo"></param>
        /// <returns></returns>
        public IList<TramoDto> GetTramos(int fichaId, DateTime periodo)
        {
            // Always returns a list, which is empty when the ficha has no segments for that month.
            List<TramoDto> tramosDto = new List<TramoDto>();
            List<Tramo> tramos = GetTramosEntity(fichaId, periodo);
          
            if (tramos.Count > 0)
                tramosDto.AddRange(tramos.ProjectedAsCollection<Tramo, TramoDto>(TypeAdapter));                        

            return tramosDto;
        }
    }
}
