/*
 * Loads, updates, saves and simulates Nomina entities on top of the generic BaseService for Nomina
 * and NominaDto. Updates go through EntityFromDto, which reloads the stored entity by Id and
 * copies DTO values onto it and onto its matching salary concepts before SaveOrUpdate persists it.
 * Each single-worker entry point resolves the Trabajador entity through RepositoryFactory and
 * hands it to a CrearNomina overload that takes that entity. Batch simulation is delegated to
 * CalcularNominas. The constructor keeps the calculation, process-lock and preference services for
 * use by the rest of this partial class.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
    using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
    using Ralrolio.Evolution.Laboral.Application.Services.Delegates.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
    using Ralrolio.Evolution.Laboral.Domain.Calculos;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
    using Ralrolio.Core.Application.Dto;

    [HandleServiceExceptions]
    public partial class NominasService : BaseService<Nomina, NominaDto>, INominasService, IDbContextScoped
    {
        #region Constructors and Destructor

        /// <summary>
        /// Passes the repository, adapter, authorization and duplicate-check dependencies to the
        /// base class and keeps the other three services in private properties.
        /// </summary>
        public NominasService(ICalculoNominasService calculoNominasService, IBloqueoDeProcesosService bloqueoDeProcesosService, IPreferenciaService preferenciaService,
            IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            CalculoNominaService = calculoNominasService;
            BloqueoDeProcesosService = bloqueoDeProcesosService;
            PreferenciaService = preferenciaService;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Starts from the persisted entity rather than a new one, so fields the DTO does not carry
        /// keep their stored values.
        /// </summary>
        public override Nomina EntityFromDto(NominaDto dto)
        {
            var nomina = RepositoryFactory.GetById<Nomina>(dto.Id);
            nomina = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(nomina, dto, false);

            var nominaDto = nomina.ProjectedAs<NominaDto>(TypeAdapter);
            // Each DTO concept is matched by Id, first against the nomina's own
            // ConceptosSalariales and then against the settlement receipt's concepts.
            foreach (var csDto in dto.ConceptosSalariales)
            {
                var cs = nomina.ConceptosSalariales.Where(csc => csc.Id == csDto.Id).FirstOrDefault();
                if (cs != null)
                    cs = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(cs, csDto, false);
                else
                {
                    // The fallback is skipped when there is no ReciboFiniquito or it has no
                    // concept list, so a DTO concept with an unknown Id is passed over without an
                    // error.
                    if (nomina.ReciboFiniquito != null && nomina.ReciboFiniquito.Conceptos != null)
                    {
                        var conceptoTotal = nomina.ReciboFiniquito.Conceptos.Where(fd => fd.Id == csDto.Id).FirstOrDefault();
                        // Only a settlement concept that is a ConceptoSalarialNomina receives the
                        // DTO values; any other concept type found with that Id is left alone.
                        var conceptoSalarialNomina = conceptoTotal as ConceptoSalarialNomina;
                        if (conceptoSalarialNomina != null)
                            conceptoSalarialNomina = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(conceptoSalarialNomina, csDto, false);
                    }
                }
            }

            return nomina;
        }

        /// <summary>
        /// Saves the entity built by EntityFromDto and returns a fresh projection, so the caller
        /// gets the stored state rather than its own DTO.
        /// </summary>
        public override NominaDto SaveOrUpdate(NominaDto dtoObject)
        {
            var nomina = EntityFromDto(dtoObject);

            RepositoryFactory.SaveOrUpdate(nomina);

            return nomina.ProjectedAs<NominaDto>(TypeAdapter);
        }

        /// <summary>
        /// Reports every Nomina as valid.
        /// </summary>
        protected override bool Validate(Nomina entity)
        {
            return true;
        }

        /// <summary>
        /// Calls CrearNomina with guardar false, so the result is built but not saved. Unlike
        /// SimularNominas, it throws by default.
        /// </summary>
        public NominaDto SimularNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = true)
        {

            var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId);

            return CrearNomina(trabajador, fechaInicio, fechaFin, shouldThrowException: shouldThrowException, guardar: false);
        }

        /// <summary>
        /// Uses only the DTO's Id and reloads the worker, so other values on the DTO have no
        /// effect.
        /// </summary>
        public NominaDto CrearNomina(TrabajadorDto trabajador, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true,
            bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false)
        {
            return CrearNomina(trabajador.Id, fechaInicio, fechaFin, calculoFiniquito, guardar, shouldThrowException, calcularPagas, mantenerPorcentajeIRPFCalculado);
        }

        public NominaDto CrearNomina(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, CalculoFiniquitos calculoFiniquito = null, bool guardar = true, bool shouldThrowException = true,
            bool calcularPagas = true, bool mantenerPorcentajeIRPFCalculado = false)
        {
            var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorId);

            return CrearNomina(trabajador, fechaInicio, fechaFin, calculoFiniquito, guardar, shouldThrowException, calcularPagas, mantenerPorcentajeIRPFCalculado);
        }

        public IEnumerable<CalculoNominaDto> SimularNominas(IEnumerable<BaseDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = false,
            decimal? importeExentoEjercicioSimuladoIrpfRD349 = null, CalculoFiniquitos calculoFiniquito = null, bool simulacionIRPF = false,
            IList<Nomina> nominasSimuladas = null)
        {
            // Forwards the worker list, date range and simulation options together with the fixed
            // flags true, false, false and a trailing false.
            return CalcularNominas(trabajadores, fechaInicio, fechaFin, true, false, false, shouldThrowException, importeExentoEjercicioSimuladoIrpfRD349, calculoFiniquito, simulacionIRPF, nominasSimuladas, false);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds a NominasServiceDelegates.NominaCalculada delegate.
        /// </summary>
        private NominasServiceDelegates.NominaCalculada NominasCalculadas;
        /// <summary>
        /// Set only in the constructor, as are the two properties below.
        /// </summary>
        private ICalculoNominasService CalculoNominaService { get; set; }

        private IBloqueoDeProcesosService BloqueoDeProcesosService { get; set; }

        private IPreferenciaService PreferenciaService { get; set; }

        #endregion

    }
}
