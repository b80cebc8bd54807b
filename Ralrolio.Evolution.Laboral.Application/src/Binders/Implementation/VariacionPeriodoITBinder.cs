/*
 * Turns a VariacionPeriodoITDto into a VariacionPeriodoIT entity. Create builds a new entity and
 * Get loads an existing one by Id. Both then attach an optional accident report and the INSS
 * document list. Child objects go through ActualizarParte and ActualizarDocumentosINSS. Each child
 * is either created fresh when its DTO says IsNew or fetched by Id through the injected repository
 * factory, and the DTO values are then copied onto it with DtoEntityPropertyReplicator. The
 * repository factory is the only state the class holds. IsAssignable reports which DTO types this
 * binder accepts.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Binders.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DatosParte;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Binders.Implementation
{
    public class VariacionPeriodoITBinder : IVariacionBinder, IDbContextScoped
    {
        public const string Name = "VariacionPeriodoItBinder";

        /// <summary>
        /// Injected dependency used for every lookup by Id in this class, covering the variation
        /// itself, its nested documents and the catalog records of the accident report.
        /// </summary>
        private readonly IRepositoryFactory repositoryFactory;

        public VariacionPeriodoITBinder(IRepositoryFactory repositoryFactory)
        {
            this.repositoryFactory = repositoryFactory;
        }

        /// <summary>
        /// Builds a brand-new variation from the DTO. The DTO's own Id is never used here, so the
        /// result is always a new entity.
        /// </summary>
        public VariacionBase Create(VariacionBaseDto dto)
        {
            // The "as" cast yields null both for a null argument and for a DTO of another
            // variation type. Either case throws before any property is read.
            var dtoPeriodo = dto as VariacionPeriodoITDto;
            if (dtoPeriodo == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (Perirodo IT) a una entidad ");
            }
            // The factory receives the core period fields, and the replicator then copies any
            // remaining matching DTO properties onto the result. The returned instance is what the
            // rest of the method works on.
            var entity = TrabajadorFactory.CreateVariacionPeriodoIT(dto.Anyo, dto.Mes, dto.Descripcion, dtoPeriodo.Tipo, dtoPeriodo.FechaBaja, dtoPeriodo.FechaAlta,
                dtoPeriodo.FechaBajaInicial);
            entity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dtoPeriodo);
            // This runs after the property copy, so a missing initial-leave date in the DTO, which
            // the copy may have carried over as null, ends up equal to FechaBaja instead.
            if (!dtoPeriodo.FechaBajaInicial.HasValue)
            {
                entity.FechaBajaInicial = entity.FechaBaja;
            }
            DatosParteAccidente datosParte;
            // The accident report is optional. Without one, no report is attached to the new
            // entity.
            if (dtoPeriodo.ParteAccidente != null)
            {
                datosParte = ActualizarParte(dtoPeriodo.ParteAccidente);

                entity.AnyadirParteAccidente(datosParte);
            }
            FDI documentosIdentificativos;
            // Each INSS document DTO becomes an FDI, new or loaded, and is appended in DTO order.
            // A null list adds nothing.
            if (dtoPeriodo.DocumentosINSS != null)
            {
                foreach (var docIdentDto in dtoPeriodo.DocumentosINSS)
                {
                    documentosIdentificativos = ActualizarDocumentosINSS(docIdentDto);
                    entity.DocumentosINSS.Add(documentosIdentificativos);
                }
            }
            // Set last with the local clock, so it overrides any creation date the replicator may
            // have copied from the DTO.
            entity.FechaCreacion = DateTime.Now;

            return entity;
        }

        /// <summary>
        /// Loads the persisted variation by the DTO's Id and refreshes only its child objects.
        /// Unlike Create, top-level DTO properties are not copied and FechaBajaInicial is not
        /// defaulted.
        /// </summary>
        public VariacionBase Get(VariacionBaseDto dto)
        {
            var dtoPeriodo = dto as VariacionPeriodoITDto;
            if (dtoPeriodo == null)
            {
                throw new InvalidOperationException("No se puede convertir el dto (PeriodoIT) a una entidad ");
            }

            var entity = repositoryFactory.GetById<VariacionPeriodoIT>(dto.Id);

            // A supplied report is attached through AnyadirParteAccidente. A null one leaves
            // whatever report the entity already has untouched.
            if (dtoPeriodo.ParteAccidente != null)
            {
                entity.AnyadirParteAccidente(ActualizarParte(dtoPeriodo.ParteAccidente));
            }
            // The documents are replaced wholesale rather than merged. A null DTO list keeps the
            // stored documents, while an empty list clears them all.
            if (dtoPeriodo.DocumentosINSS != null)
            {
                if (entity.DocumentosINSS != null)
                    entity.DocumentosINSS.Clear();
                FDI documentosIdentificativos;
                foreach (var docIdentDto in dtoPeriodo.DocumentosINSS)
                {
                    documentosIdentificativos = ActualizarDocumentosINSS(docIdentDto);
                    entity.DocumentosINSS.Add(documentosIdentificativos);
                }
            }

            return entity;
        }

        /// <summary>
        /// Resolves one FDI, either new or fetched by Id, copies its scalar values from the DTO,
        /// and then fills its nested sub-objects through the overload below.
        /// </summary>
        private FDI ActualizarDocumentosINSS(FDIDto documentosINSSDto)
        {
            var documentosINSS = documentosINSSDto.IsNew ? new FDI() : repositoryFactory.GetById<FDI>(documentosINSSDto.Id);
            documentosINSS = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(documentosINSS, documentosINSSDto);

            ActualizarDocumentosINSS(documentosINSSDto, documentosINSS);
            return documentosINSS;

        }

        /// <summary>
        /// Every nested sub-object follows the same three-way rule. A null DTO sets the entity
        /// property to null, an IsNew DTO gives a fresh instance, and otherwise the record is
        /// loaded by Id. The DTO values are then copied onto it.
        /// </summary>
        private void ActualizarDocumentosINSS(FDIDto dto, FDI entity)
        {
            entity.IdentificadorEmpresa = dto.IdentificadorEmpresa != null ? dto.IdentificadorEmpresa.IsNew
                ? new EMP()
                : repositoryFactory.GetById<EMP>(dto.IdentificadorEmpresa.Id) : null;
            entity.IdentificadorEmpresa = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.IdentificadorEmpresa, dto.IdentificadorEmpresa);

            entity.DatosTrabajador = dto.DatosTrabajador != null ? dto.DatosTrabajador.IsNew
                ? new DatosTrabajadorFDI()
                : repositoryFactory.GetById<DatosTrabajadorFDI>(dto.DatosTrabajador.Id) : null;
            entity.DatosTrabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador, dto.DatosTrabajador);
            // With no worker data in the DTO, DatosTrabajador has just been set to null, so none
            // of the worker-level sub-objects below can be filled.
            if (dto.DatosTrabajador == null)
                return;

            // Worker, address, locality, temporary-incapacity, economic and other sections are
            // resolved independently. A null section in the DTO clears that section on the entity.
            entity.DatosTrabajador.Trabajador = dto.DatosTrabajador.Trabajador != null ? dto.DatosTrabajador.Trabajador.IsNew
                ? new TRA()
                : repositoryFactory.GetById<TRA>(dto.DatosTrabajador.Trabajador.Id) : null;
            entity.DatosTrabajador.Trabajador = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.Trabajador, dto.DatosTrabajador.Trabajador);

            entity.DatosTrabajador.Domicilio = dto.DatosTrabajador.Domicilio != null ? dto.DatosTrabajador.Domicilio.IsNew
                ? new DOM()
                : repositoryFactory.GetById<DOM>(dto.DatosTrabajador.Domicilio.Id) : null;
            entity.DatosTrabajador.Domicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.Domicilio, dto.DatosTrabajador.Domicilio);

            entity.DatosTrabajador.LocalidadDomicilio = dto.DatosTrabajador.LocalidadDomicilio != null ? dto.DatosTrabajador.LocalidadDomicilio.IsNew
                ? new LDD()
                : repositoryFactory.GetById<LDD>(dto.DatosTrabajador.LocalidadDomicilio.Id) : null;
            entity.DatosTrabajador.LocalidadDomicilio = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.LocalidadDomicilio, dto.DatosTrabajador.LocalidadDomicilio);

            entity.DatosTrabajador.DatosIncapacidadTemporal = dto.DatosTrabajador.DatosIncapacidadTemporal != null ? dto.DatosTrabajador.DatosIncapacidadTemporal.IsNew
                ? new DIT()
                : repositoryFactory.GetById<DIT>(dto.DatosTrabajador.DatosIncapacidadTemporal.Id) : null;
            entity.DatosTrabajador.DatosIncapacidadTemporal = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.DatosIncapacidadTemporal, dto.DatosTrabajador.DatosIncapacidadTemporal);

            entity.DatosTrabajador.DatosEconomicos = dto.DatosTrabajador.DatosEconomicos != null ? dto.DatosTrabajador.DatosEconomicos.IsNew
                ? new DEC()
                : repositoryFactory.GetById<DEC>(dto.DatosTrabajador.DatosEconomicos.Id) : null;
            entity.DatosTrabajador.DatosEconomicos = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.DatosEconomicos, dto.DatosTrabajador.DatosEconomicos);

            entity.DatosTrabajador.OtrosDatosParte = dto.DatosTrabajador.OtrosDatosParte != null ? dto.DatosTrabajador.OtrosDatosParte.IsNew
                ? new ODP()
                : repositoryFactory.GetById<ODP>(dto.DatosTrabajador.OtrosDatosParte.Id) : null;
            entity.DatosTrabajador.OtrosDatosParte = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.OtrosDatosParte, dto.DatosTrabajador.OtrosDatosParte);

            entity.DatosTrabajador.OtrosDatosIT = dto.DatosTrabajador.OtrosDatosIT != null ? dto.DatosTrabajador.OtrosDatosIT.IsNew
                ? new ODI()
                : repositoryFactory.GetById<ODI>(dto.DatosTrabajador.OtrosDatosIT.Id) : null;
            entity.DatosTrabajador.OtrosDatosIT = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.OtrosDatosIT, dto.DatosTrabajador.OtrosDatosIT);
            // The occupation code is re-resolved by Id after the generic copy, so the entity ends
            // up referencing the repository's catalog record. This only happens when both the
            // other IT data and its code are present in the DTO.
            if (dto.DatosTrabajador.OtrosDatosIT != null && dto.DatosTrabajador.OtrosDatosIT.OcupacionCNO != null)
                entity.DatosTrabajador.OtrosDatosIT.OcupacionCNO = repositoryFactory.GetById<CodigoCNO>(dto.DatosTrabajador.OtrosDatosIT.OcupacionCNO.Id);

            entity.DatosTrabajador.DatosMaternidadPaternidad = dto.DatosTrabajador.DatosMaternidadPaternidad != null ? dto.DatosTrabajador.DatosMaternidadPaternidad.IsNew
                ? new DMP()
                : repositoryFactory.GetById<DMP>(dto.DatosTrabajador.DatosMaternidadPaternidad.Id) : null;
            entity.DatosTrabajador.DatosMaternidadPaternidad = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.DatosMaternidadPaternidad, dto.DatosTrabajador.DatosMaternidadPaternidad);

            entity.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = dto.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor != null ? dto.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor.IsNew
               ? new OMP()
               : repositoryFactory.GetById<OMP>(dto.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor.Id) : null;
            entity.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor, dto.DatosTrabajador.OtrosDatosMaternidadPaternidadCuidadoMenor);

            entity.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = dto.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave != null ? dto.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave.IsNew
               ? new DRC()
               : repositoryFactory.GetById<DRC>(dto.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave.Id) : null;
            entity.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave, dto.DatosTrabajador.DatosRiegosCuidadoMenorEnfermedadGrave);

            // The contribution bases list is rebuilt from scratch whenever the DTO supplies one.
            // The existing list is cleared, or created if missing, and then refilled in DTO order.
            // A null DTO list leaves the stored bases as they are.
            if (dto.DatosTrabajador.BasesCotizacionMaternidadPaternidad != null)
            {
                if (entity.DatosTrabajador.BasesCotizacionMaternidadPaternidad != null)
                    entity.DatosTrabajador.BasesCotizacionMaternidadPaternidad.Clear();
                else entity.DatosTrabajador.BasesCotizacionMaternidadPaternidad = new System.Collections.Generic.List<BMP>();

                BMP bmp;
                foreach (var bmpDto in dto.DatosTrabajador.BasesCotizacionMaternidadPaternidad)
                {
                    // Each base is new when flagged IsNew and otherwise loaded by its Id, then
                    // overwritten with the DTO values.
                    bmp = bmpDto != null ? bmpDto.IsNew ? new BMP() : repositoryFactory.GetById<BMP>(bmpDto.Id) : null;
                    bmp = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(bmp, bmpDto);
                    entity.DatosTrabajador.BasesCotizacionMaternidadPaternidad.Add(bmp);
                }
            }
            // The free-text section is resolved last with the same null, IsNew or lookup rule as
            // the other sections.
            entity.DatosTrabajador.Texto = dto.DatosTrabajador.Texto != null ? dto.DatosTrabajador.Texto.IsNew
                ? new TXT()
                : repositoryFactory.GetById<TXT>(dto.DatosTrabajador.Texto.Id) : null;
            entity.DatosTrabajador.Texto = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity.DatosTrabajador.Texto, dto.DatosTrabajador.Texto);
        }

        /// <summary>
        /// Returns the accident report to attach. A new one comes from TrabajadorFactory and an
        /// existing one is fetched by Id, and its catalog references and scalar fields are then set
        /// from the DTO.
        /// </summary>
        private DatosParteAccidente ActualizarParte(DatosParteAccidenteDto parteAccidenteDto)
        {
            DatosParteAccidente parteAccidente;
            if (parteAccidenteDto.IsNew)
            {
                parteAccidente = TrabajadorFactory.CreateDatosParteAccidente();
            }
            else
            {
                parteAccidente = repositoryFactory.GetById<DatosParteAccidente>(parteAccidenteDto.Id);
            }
            ActualizarDatosParte(parteAccidenteDto, parteAccidente);

            return parteAccidente;
        }

        /// <summary>
        /// Each catalog reference is looked up by the Id carried in its DTO. Only the Id is read,
        /// and no other DTO values are copied onto the catalog record. A null reference in the DTO
        /// keeps the entity's current value rather than clearing it.
        /// </summary>
        private void ActualizarDatosParte(DatosParteAccidenteDto parteAccidenteDto, DatosParteAccidente parteAccidente)
        {
            if (parteAccidenteDto.LugarAccidente != null)
            {
                var lugarAccidente = repositoryFactory.GetById<LugarAccidente>(parteAccidenteDto.LugarAccidente.Id);
                parteAccidente.LugarAccidente = lugarAccidente;
            }

            if (parteAccidenteDto.TipoTrabajo != null)
            {
                var tipoTrabajo = repositoryFactory.GetById<TipoTrabajo>(parteAccidenteDto.TipoTrabajo.Id);
                parteAccidente.TipoTrabajo = tipoTrabajo;
            }
            if (parteAccidenteDto.ActividadFisica != null)
            {
                var actividadFisica = repositoryFactory.GetById<ActividadFisica>(parteAccidenteDto.ActividadFisica.Id);
                parteAccidente.ActividadFisica = actividadFisica;
            }
            // Material agent appears in three distinct slots, for the physical activity, the
            // deviation and the injury. Each slot is resolved from its own DTO property against
            // the same AgenteMaterial catalog.
            if (parteAccidenteDto.AgenteMaterialActividadFisica != null)
            {
                var agenteMaterial = repositoryFactory.GetById<AgenteMaterial>(parteAccidenteDto.AgenteMaterialActividadFisica.Id);
                parteAccidente.AgenteMaterialActividadFisica = agenteMaterial;
            }
            if (parteAccidenteDto.Desviacion != null)
            {
                var desviacion = repositoryFactory.GetById<Desviacion>(parteAccidenteDto.Desviacion.Id);
                parteAccidente.Desviacion = desviacion;
            }

            if (parteAccidenteDto.AgenteMaterialDesviacion != null)
            {
                var agenteMaterial = repositoryFactory.GetById<AgenteMaterial>(parteAccidenteDto.AgenteMaterialDesviacion.Id);
                parteAccidente.AgenteMaterialDesviacion = agenteMaterial;
            }
            if (parteAccidenteDto.ComoSeHaLesionado != null)
            {
                var comoSeHaLesionado = repositoryFactory.GetById<ComoSeHaLesionado>(parteAccidenteDto.ComoSeHaLesionado.Id);
                parteAccidente.ComoSeHaLesionado = comoSeHaLesionado;
            }
            if (parteAccidenteDto.AgenteMateriaLesion != null)
            {
                var agenteMaterial = repositoryFactory.GetById<AgenteMaterial>(parteAccidenteDto.AgenteMateriaLesion.Id);
                parteAccidente.AgenteMateriaLesion = agenteMaterial;
            }
            if (parteAccidenteDto.Lesion != null)
            {
                var lesion = repositoryFactory.GetById<Lesion>(parteAccidenteDto.Lesion.Id);
                parteAccidente.Lesion = lesion;
            }
            if (parteAccidenteDto.ParteDelCuerpo != null)
            {
                var parteDelCuerpo = repositoryFactory.GetById<ParteDelCuerpo>(parteAccidenteDto.ParteDelCuerpo.Id);
                parteAccidente.ParteDelCuerpo = parteDelCuerpo;
            }
            // These three values are assigned unconditionally, so a null or empty value in the DTO
            // overwrites what the report held. This differs from the catalog references above.
            parteAccidente.NumeroReferenciaDeltaDelParteDeAccidente = parteAccidenteDto.NumeroReferenciaDeltaDelParteDeAccidente;
            parteAccidente.NumExpedienteAsignadoPorLaMutua = parteAccidenteDto.NumExpedienteAsignadoPorLaMutua;
            parteAccidente.CodigoDiagnostico = parteAccidenteDto.CodigoDiagnostico;
        }

        /// <summary>
        /// True when dtoType is VariacionPeriodoITDto or one of its base types or interfaces, so
        /// typeof(object) also passes. A type derived from VariacionPeriodoITDto returns false
        /// because the check runs in that direction.
        /// </summary>
        public bool IsAssignable(Type dtoType)
        {
            return dtoType.IsAssignableFrom(typeof(VariacionPeriodoITDto));
        }
    }
}
