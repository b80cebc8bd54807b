/*
 * Turns a centre DTO into a `Centro` entity, either building a new one with default masters or
 * loading the stored one, then copying the DTO's values and child collections onto it.
 * `GetCentroFromCentroDto` drives the work and hands each child list to `EntitiesFromDtos`.
 * `FillContrato` and `FillClausula` are the fill callbacks for contracts and their clauses.
 * Contracts and clauses missing from the DTO are deleted through `RepositoryFactory`. A new centre
 * is saved before its convenios are saved and linked to it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Domain = Ralrolio.Evolution.Domain.Entities;
using LaboralDomain = Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Factories;
using Dto = Ralrolio.Evolution.Laboral.Application.Dto;

#endregion

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    /// <summary>
    /// Clase que implementa los servicios de las empresas laborales
    /// </summary>
    public partial class EmpresaLaboralService :
        ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>,
        IEmpresaLaboralService
    {
        #region Private Methods

        /// <summary>
        /// Obtiene un centro a partir de su dto
        /// </summary>
        /// <param name="centroDto">Dto que contiene los datos del centro</param>
        /// <returns>El centro buscado o creado</returns>
        private Centro GetCentroFromCentroDto(CentroDto centroDto)
        {
            // For a new DTO the centre is created with default masters, each fetched as the single
            // match of its specification: general regime, Spain, the `ConceptosPagasGarantias`
            // with code 2, quarterly period, telematic format and the state tax agency. Otherwise
            // the stored centre with the DTO's Id is loaded.
            var centro = centroDto.IsNew ?
                CentroFactory.CreateCentro(
                    CreateCondicionesCalculoEmpresa(),
                    false,
                    RepositoryFactory.GetSingleMatching<Regimen>(EmpresaLaboralSpecification.GetRegimenGeneral()),
                    RepositoryFactory.GetSingleMatching<Pais>(EmpresaLaboralSpecification.GetEspanya()),
                    RepositoryFactory.GetSingleMatching<ConceptosPagasGarantias>(ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2)),
                    RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                    RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                    RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal())) :
                this.InternalGetCentro(centroDto.Id);

            // Scalar values come from the DTO first, and the returned instance is used from here
            // on.
            centro = centro.CopyPropertyValuesFromDto(centroDto);

            FillDomicilios(centro, centroDto);

            FillRepresentantes(centro, centroDto);

            // The contract Ids are copied to a list, so the loop walks a fixed snapshot rather
            // than the live collection while deletions happen.
            var clausulasIds = centro.Contratos.Select(b => b.Id).ToList();

            foreach (var aBorrar in clausulasIds)
            {
                // A stored contract whose Id is absent from the DTO is removed. For example, if
                // the centre holds contracts 5 and 7 and the DTO lists only 7, contract 5 and its
                // clauses are deleted.
                if (!centroDto.Contratos.Select(x => x.Id).Contains(aBorrar))
                {
                    var contrato = centro.Contratos.Where(x => x.Id == aBorrar).FirstOrDefault();

                    // The clauses of the dropped contract are deleted before the contract itself,
                    // so none is left pointing at a removed contract.
                    var listaIds = contrato.ClausulasAsociadas.Select(x=>x.Id).ToList();

                    foreach (var  idClausula in listaIds)
                    {
                        int id = idClausula;
                        RepositoryFactory.Delete<ClausulaContratoCentro>(id);
                    }
                    
                    RepositoryFactory.Delete<ContratoCentro>(aBorrar);
                }
                else
                {
                    var contrato = centro.Contratos.Where(x => x.Id == aBorrar).FirstOrDefault();

                    var listaIds = contrato.ClausulasAsociadas.Select(x => x.Id).ToList();

                    foreach (var idClausula in listaIds)
                    {
                        int id = idClausula;
                        if (!contrato.ClausulasAsociadas.Select(x => x.Id).Contains(id))
                            RepositoryFactory.Delete<ClausulaContratoCentro>(id);
                    }
                }
            }

            // Each `EntitiesFromDtos` call passes an entity collection, its DTO list, a factory
            // for new items, the centre's add method and an optional fill callback (null where
            // there is none). For contracts, `FillContrato` also syncs each contract's clauses.
            EntitiesFromDtos(
                centro.Contratos,
                centroDto.Contratos,
                CentroFactory.CreateContratoCentro,
                centro.AddConTrato,
                FillContrato);
            EntitiesFromDtos(
                centro.CuentasBanco,
                centroDto.CuentasBanco,
                CentroFactory.CreateCuentaBanco,
                centro.AddCuentaBanco,
                FillBanco, true);
            EntitiesFromDtos(
               centro.CreditosFormacionContinua,
               centroDto.CreditosFormacionContinua,
               CentroFactory.CreateCreditoFormacionContinua,
               centro.AddCreditoFormacionContinua, null, true);
            EntitiesFromDtos(
              centro.Variaciones,
              centroDto.Variaciones,
              CentroFactory.CreateVariacion,
              centro.AddVariacion, null, true);
            // Runs between the variations and the calculation conditions, keeping the order of the
            // other child-list updates.
            FillTrabajadoresBonificacionFormacionContinua(centro, centroDto);
            EntitiesFromDtos(
                centro.CondicionesCalculo,
                centroDto.CondicionesCalculo,
                CentroFactory.CreateCondicionCalculoEmpresa,
                centro.AddCondicionCalculo, null, true);
            
            // Runs after the calculation-condition list has been synced, so it works on the
            // updated collection.
            FillCondicionesCalculo(centro, centroDto);

            FillDatosCalendario(centro, centroDto);

            FillConfiguracionSeguridadSocial(centro, centroDto);

            EntitiesFromDtos(
                centro.Departamentos,
                centroDto.Departamentos,
                DepartamentoFactory.CreateDepartamento,
                centro.AddDepartamento,
                FillDepartamentos, true);

            // A missing IRPF configuration is replaced by an empty DTO, so the projection below
            // always has a source and the centre always gets a configuration.
            if (centroDto.ConfiguracionIrpf == null)
                centroDto.ConfiguracionIrpf = new ConfiguracionIrpfDto();

            // Its references are the stored entities the DTO's point at (the projection makes copies).
            var configuracionIrpf = centroDto.ConfiguracionIrpf.ProjectedAs<ConfiguracionIrpf>(TypeAdapter);
            var irpfDto = centroDto.ConfiguracionIrpf;
            // Each reference the DTO carries is replaced by the entity loaded by its Id. A null
            // reference leaves whatever the projection produced for it.
            if (irpfDto.ActividadEconomica != null) configuracionIrpf.AssignActividadEconomica(RepositoryFactory.GetById<Epigrafe>(irpfDto.ActividadEconomica.Id));
            if (irpfDto.AdministracionHacienda != null) configuracionIrpf.AssignAdministracionHacienda(RepositoryFactory.GetById<AdministracionHacienda>(irpfDto.AdministracionHacienda.Id));
            if (irpfDto.PeriodoPresentacionIrpf != null) configuracionIrpf.AssignPeriodoPresentacionIrpf(RepositoryFactory.GetById<PeriodoPresentacionIrpf>(irpfDto.PeriodoPresentacionIrpf.Id));
            if (irpfDto.FormatoPresentacionIrpf != null) configuracionIrpf.AssignFormatoPresentacionIrpf(RepositoryFactory.GetById<FormatoPresentacionIrpf>(irpfDto.FormatoPresentacionIrpf.Id));
            if (irpfDto.AgenciaTributariaPresentacionIrpf != null) configuracionIrpf.AssignAgenciaTributariaPresentacion(RepositoryFactory.GetById<AgenciaTributariaPresentacionIrpf>(irpfDto.AgenciaTributariaPresentacionIrpf.Id));
            // Assigned only after all five references have been resolved.
            centro.AssignConfiguracionIrpf(configuracionIrpf);

            // Only a new centre is saved here, before the convenios below set it as their `Centro`
            // and are saved. An existing centre is not saved in this method.
            if (centroDto.IsNew)
                RepositoryFactory.SaveOrUpdate(centro);

            // Collects the Ids of convenios that were new in the DTO, read after their save, for
            // `FillConveniosFromDto`.
            var convenios = new List<int>();

            foreach (var convenioDto in centroDto.Convenios.ToList())
            {
                // Each convenio DTO becomes an entity through the convenio service and is tied to
                // this centre before it is saved.
                var convenioEntity = ConvenioService.EntityFromDtoConvenioEmpresa(convenioDto);
                convenioEntity.Centro = centro;

                RepositoryFactory.SaveOrUpdate(convenioEntity);
                // Any entry with the same Id is swapped for the freshly built entity. For example,
                // if the centre holds convenio 12 and the DTO sends 12, the old instance is
                // removed and the new one added, so each Id appears once.
                var convenio = centro.Convenios.Where(x => x.Id == convenioEntity.Id).FirstOrDefault();

                if (convenio != null)
                    centro.Convenios.Remove(convenio);

                centro.Convenios.Add(convenioEntity);

                if (convenioDto.IsNew)
                    convenios.Add(convenioEntity.Id);
            }

            // Receives a copy of the list of new convenio Ids.
            FillConveniosFromDto(centro, centroDto, convenios.ToList());


            // The two import-incident lists are synced with no fill callback and with extra
            // positional arguments that the other calls leave at their defaults.
            EntitiesFromDtos(
               centro.IncidenciasImportacionDiaYHora,
               centroDto.IncidenciasImportacionDiaYHora,
               CentroFactory.CreateIncidenciaImportacionDiaYHora,
               centro.AddIncidenciaImportacionDiaYHora, null, true, null, true);

            EntitiesFromDtos(
                centro.IncidenciasImportacionIT,
                centroDto.IncidenciasImportacionIT,
                CentroFactory.CreateIncidenciaImportacionIT,
                centro.AddIncidenciaImportacionIT, null, true, null, true);

            return centro;
        }

        /// <summary>
        /// Fill callback for contracts. It copies the values, resolves the master contract by Id
        /// and drops clauses the DTO no longer lists, then syncs the rest.
        /// </summary>
        private void FillContrato(ContratoCentro entity, ContratoCentroDto dto)
        {
            entity = entity.CopyPropertyValuesFromDto(dto);

            // The master contract is only reassigned when the DTO names one, and a null leaves the
            // current link in place.
            if (dto.ContratoMaestro != null)
                entity.ContratoMaestro = RepositoryFactory.GetById<Contrato>(dto.ContratoMaestro.Id);

            /*ELIMINAR*/
            var applicationClausulasIds = entity.ClausulasAsociadas.Select(b => b.Id).ToList();

            foreach (var aBorrar in applicationClausulasIds)
            {
                // A stored clause whose Id is not in the DTO is deleted. For example, if the
                // contract holds clauses 3 and 4 and the DTO holds 4, clause 3 is deleted.
                if (!dto.ClausulasAsociadas.Select(x => x.Id).Contains(aBorrar))
                {
                    RepositoryFactory.Delete<ClausulaContratoCentro>(aBorrar);
                }
            }

            // New clauses are created through `ContratoFactory` and added with `AddClausula`, and
            // every clause is filled by `FillClausula`.
            EntitiesFromDtos(
               entity.ClausulasAsociadas,
               dto.ClausulasAsociadas,
               ContratoFactory.CreateClausulaContratoCentro,
               entity.AddClausula,
               FillClausula, true);
        }
    
        /// <summary>
        /// Fill callback for contract clauses. It copies the values and resolves the master clause
        /// by Id when one is given.
        /// </summary>
        private void FillClausula(ClausulaContratoCentro clausula, ClausulaContratoCentroDto dto)
        {
            clausula = clausula.CopyPropertyValuesFromDto(dto);

            if (dto.ClausulaContratoMaestro != null)
                clausula.ClausulaContratoMaestro = RepositoryFactory.GetById<ClausulaContrato>(dto.ClausulaContratoMaestro.Id);

            // These two values are set from the DTO after the generic copy, so they always end
            // with the DTO's values.
            clausula.IsApplied = dto.IsApplied;
            clausula.NumeroOrden = dto.NumeroOrden;
        }

        #endregion Private methods
    }
}
