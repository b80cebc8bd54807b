/*
 * Builds new worker sub-records (bonuses, extra payments, associated departments), calculates
 * contract and bonus expiry dates, and lists the workers under a collective agreement. Most
 * methods load an entity through RepositoryFactory, create or change it through a domain factory,
 * and project the result to a DTO with TypeAdapter. The expiry calculations first rebuild a domain
 * entity from the incoming DTO, so the domain rules run against values the user has not saved yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Clientes;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Application.Dto;
using Ralrolio.Evolution.Domain.Factories;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Domain.Entities.Trabajadores.Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Métodos públicos

        /// <summary>
        /// Obtenemos los trabajadores en función de un convenio
        /// </summary>
        /// <param name="convenio">Convenio</param>
        /// <returns>Lista de de trabajadores</returns>
        public IList<TrabajadorListDto> GetTrabajadoresByConvenio(ConvenioMaestroDto convenio)
        {
            // Filters workers by the agreement code and eager-loads each ficha's contract data,
            // bonuses, work centre and IRPF key along with them; convenio must be non-null.
            var trabajadores = RepositoryFactory.GetAllMatching(TrabajadorSpecification.GetTrabajadorByConvenio(convenio.Codigo), x => x.Fichas,
                                                                x => x.Fichas.Select(y => y.DatosContrato),
                                                                x => x.Fichas.Select(y => y.DatosContrato.Bonificaciones),
                                                                x => x.Fichas.Select(y => y.DatosIdentificacion.CentroTrabajo),
                                                                x => x.Fichas.Select(y => y.DatosIrpf.ClavePercepcionIrpf));


            
            var trabajadoresDto = new List<TrabajadorListDto>();
            foreach (var trabajador in trabajadores)
            {
                // A worker is added once per matching ficha, so a worker with two fichas under
                // this agreement appears twice in the result. Each ficha's collective agreement
                // must be non-null or this throws, as in the specification above.
                foreach (var ficha in trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.ConvenioColectivo.Codigo == convenio.Codigo))
                {
                    // The whole worker is projected, not the ficha, so the duplicate entries for a
                    // worker with several matching fichas are identical.
                    trabajadoresDto.Add(trabajador.ProjectedAs<TrabajadorListDto>(TypeAdapter));
                }
            }

            // Returns an empty list when no worker matches.
            return trabajadoresDto;
        }

        #endregion

        #region Propiedades sobreescritas 

        /// <summary>
        /// Eager-load list for the base service; unlike GetTrabajadoresByConvenio, it loads Fichas
        /// but none of their nested contract or identification data.
        /// </summary>
        protected override IList<System.Linq.Expressions.Expression<System.Func<Domain.Entities.Trabajadores.Trabajador, object>>> RelatedProperties
        {
            get
            {
                return new List<System.Linq.Expressions.Expression<Func<Domain.Entities.Trabajadores.Trabajador, object>>>
                           {
                               x => x.Empresa,
                               x => x.Fichas,
                               x => x.Nacionalidad,
                               x => x.ProvinciaNacimiento,
                               x => x.TipoDocumento,
                           };
            }
        }

        #endregion

        #region Métodos router

        /// <summary>
        /// Loads the master bonus by id and asks the factory for the worker bonuses dated from the
        /// contract start date. The flag is true only when the identification data says the worker
        /// is a woman, which lets the factory apply sex-dependent rules. Each created
        /// BonificacionTrabajador becomes one DTO in the returned list.
        /// </summary>
        public IList<BonificacionTrabajadorDto> NewBonificacionTrabajador(BonificacionDto bonificacion, DatosContratoDto datosContrato, DatosIdentificacionDto datosIdentificacion)
        {
            return
                TrabajadorFactory.CreateBonificacion(
                    RepositoryFactory.GetById<Bonificacion>(bonificacion.Id), datosContrato.FechaAlta,
                    datosIdentificacion.Sexo == TipoSexo.Mujer).ProjectedAsCollection<BonificacionTrabajador, BonificacionTrabajadorDto>(TypeAdapter);
        }

        public BonificacionTrabajadorDto NewBonificacionTrabajador(DatosContratoDto datosContrato)
        {
            // Creates a single blank bonus. Its concession date is set to FechaAlta only when a
            // start date is present; otherwise it keeps whatever the factory gives it.
            if (!datosContrato.FechaAlta.HasValue)
                return TrabajadorFactory.CreateBonificacion().ProjectedAs<BonificacionTrabajadorDto>();
            else
                return TrabajadorFactory.CreateBonificacion().WithFechaConcesion(datosContrato.FechaAlta.Value).ProjectedAs<BonificacionTrabajadorDto>();
        }

        public DateTime? CalculateFechaVencimientoContrato(DatosContratoDto datosContrato)
        {
            // Converts the DTO to a domain contract so the first-expiry rule runs on it; the
            // result can be null.
            var datosContratoDomainEntity = GetDatosContratoFromDatosContratoDto(datosContrato, false);
            return datosContratoDomainEntity.CalculoPrimerVencimiento();
        }

        public DateTime? CalculateVencimientoBonificacion(BonificacionTrabajadorDto dto)
        {
            // Rebuilds the bonus from the DTO, so the expiry reflects the edited values and not
            // only the stored row.
            var bonificacion = GetBonificacionFromDto(dto);
            return bonificacion.CalculoVencimiento();
        }

        Domain.Entities.Trabajadores.BonificacionTrabajador GetBonificacionFromDto(BonificacionTrabajadorDto dto)
        {
            Domain.Entities.Trabajadores.BonificacionTrabajador domainEntity;

            // New DTOs start from a fresh factory entity, and existing ones start from the stored
            // entity loaded by Id. In both cases the DTO's values are then copied on top.
            if (dto.IsNew)
            {
                domainEntity = TrabajadorFactory.CreateBonificacion();
            }
            else
            {
                domainEntity = RepositoryFactory.GetById<Domain.Entities.Trabajadores.BonificacionTrabajador>(dto.Id);
            }

            domainEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(domainEntity, dto, false);
            return domainEntity;
        }

        public Ralrolio.Evolution.Domain.Entities.Maestros.ClavePercepcionIrpf GetDefaultClavePercepcionIrpf()
        {
           // Fetches the IRPF perception key that the specification marks as the default.
           return RepositoryFactory.GetSingleMatching(TrabajadorSpecification.GetDefaultClavePercepcionIrpf());
        }

        public PagaExtraTrabajadorDto NewPagaExtraTrabajador(FichaDto fichaDto, PagaExtraDto pagaExtraDto)
        {
            var pagaExtra = RepositoryFactory.GetById<Domain.Entities.Empresas.Convenios.PagaExtra>(pagaExtraDto.Id);
            // Returns null when the agreement's extra payment is not found, instead of handing
            // null to the factory.
            if (pagaExtra == null)
                return null;

            return TrabajadorFactory.CreatePagaExtra(pagaExtra).ProjectedAs<PagaExtraTrabajadorDto>(TypeAdapter);
        }

        public ContratoConTiposDto GetContratoConTipo(ContratoDto contratodto)
        {
            // Returns null both when the DTO is null and when no contract has its Id, so callers
            // must handle null.
            if (contratodto == null)
            {
                return null;
            }

            var contrato = RepositoryFactory.GetById<Contrato>(contratodto.Id);
            if (contrato == null)
            {
                return null;
            }

            return contrato.ProjectedAs<ContratoConTiposDto>(TypeAdapter);
        }

        public DepartamentoAsociadoDto NewDepartamentoAsociadoDto()
        {
            // Creates an empty associated department and projects it without touching the
            // repository.
            return DepartamentoFactory.CreateDepartamentoAsociado().ProjectedAs<DepartamentoAsociadoDto>(TypeAdapter);
        }

        #endregion
    }
}
