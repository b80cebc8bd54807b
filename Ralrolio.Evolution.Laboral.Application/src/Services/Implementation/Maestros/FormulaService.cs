using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    /// <summary>Implementación de los métodos correspondientes a la Entidad Formula</summary>
    public class FormulaService : BaseService<Formula, FormulaDto>, IFormulaService
    {
        /// <summary>Constructor de la clase</summary>
        /// <param name="repositoryFactory">Factoría de repositorios de la entidades</param>
        /// <param name="typeAdapter">Adaptador de entidades a Dtos</param>
        /// <param name="authorizationManager">AuthorizationManager</param>
        /// <param name="duplicateChecker">Servicio de comprobación de duplicados</param>
        public FormulaService(IRepositoryFactory repositoryFactory,
                                        ITypeAdapter typeAdapter,
                                        IAuthorizationManager authorizationManager,
                                        IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>Devulve la clave por la que se filtran las consultas en el repositorio</summary>
        protected override string CrudPermission
        {
            get
            {
                return "CrudFormula";
            }
        }

        /// <summary>Devulve la clave por la que se filtran las consultas en el repositorio</summary>
        protected override string ReadPermission
        {
            get
            {
                return "AccesoFormula";
            }
        }

        /// <summary>Comprobaciones que se ejecutan antes de eliminar</summary>
        /// <param name="entityId"> Id de la entidad a eliminar</param>
        public override void BeforeDelete(int entityId)
        {
            // Adds no checks of its own; deletion follows the base service rules.
            base.BeforeDelete(entityId);
        }

        /// <summary>Carga un Dto con los datos por defecto de la Entidad Formula</summary>
        /// <returns>Dto con los datos por defecto</returns>
        public override FormulaDto NewDto()
        {
            //Obtenemos el será el código que se le asigne a la formula
            var codigosFormulas = RepositoryFactory.GetAll<Formula>().Select(x => x.Codigo);
            // An empty catalogue gives code 1; otherwise the next code is the highest plus one,
            // e.g. codes 3, 7 and 9 give 10.
            int codigo = 1;
            // Count is checked first because Max on an empty sequence throws instead of returning
            // zero.
            if (codigosFormulas.Count() > 0)
                codigo = codigosFormulas.Max() + 1;

            // The name texts start empty. Unlike the other projections in this class, this call
            // passes no TypeAdapter.
            return FormulaFactory.CreateFormula(codigo, string.Empty, string.Empty).ProjectedAs<FormulaDto>();
        }

        /// <summary>Recupera los datos de una entidad a partir de su Id</summary>
        /// <param name="entityId">Id de la entidad</param>
        /// <returns>Dto con los datos de la entidad encontrada</returns>
        public override FormulaDto GetById(int entityId)
        {
            // An unknown Id does not throw: a blank Formula is projected instead, so callers
            // receive an empty dto rather than null.
            var entity = RepositoryFactory.GetById<Formula>(entityId);

            if (entity == null)
            {
                // The blank instance is built directly rather than through FormulaFactory, so it
                // holds no factory defaults.
                entity = new Formula();
            }

            return entity.ProjectedAs<FormulaDto>(base.TypeAdapter);
        }

        /// <summary>Recupera todas las entidades Formula.</summary>
        /// <returns>Lista de Dtos con las entidades encontradas</returns>
        public override IList<FormulaDto> GetAll()
        {
            // Results are ordered by Codigo so that lists show formulas in code order, not in
            // storage order.
            var query = RepositoryFactory.GetAll<Formula>().OrderBy(x => x.Codigo).ToList();
            return query.ProjectedAsCollection<Formula, FormulaDto>(base.TypeAdapter);
        }

        /// <summary>Carga una entidad a partir del dto </summary>
        /// <param name="dto">Dto con los datos de la entidad</param>
        /// <returns>La entidad cargada</returns>
        public override Formula EntityFromDto(FormulaDto dto)
        {
            Formula entity;
            if (dto.IsNew)
            {
                // Unlike NewDto, this uses the parameterless factory; the code for a new formula
                // comes from the dto values copied below.
                entity = FormulaFactory.CreateFormula();
            }
            else
            {
                entity = this.RepositoryFactory.GetById<Formula>(dto.Id);
            }

            // The final false flag differs from the true used in Clone, so copying from a dto
            // follows other replicator rules than copying between entities.
            entity = Ralrolio.Core.Application.DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Formula, FormulaDto>(entity, dto, false);

            return entity;
        }

        /// <summary>Clona la entidad.</summary>
        /// <param name="entityId">Id de la entidad a clonar</param>
        /// <returns> Dto con los datos de la entidad clonada.</returns>
        public override FormulaDto Clone(int entityId)
        {
            //Obtenemos la entidad original
            Formula originalEntity = this.RepositoryFactory.GetById<Formula>(entityId);

            //Se crea una nueva entidad Formula
            Formula newEntity = FormulaFactory.CreateFormula();

            //Se copian sus propiedades.
            newEntity = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<Formula, Formula>(newEntity, originalEntity, true);

            //Obtenemos el será el código que se le asigne a la formula
            var codigosFormulas = RepositoryFactory.GetAll<Formula>().Select(x => x.Codigo);
            // The same next-code rule as NewDto, e.g. highest code 12 gives 13. It must run after
            // the property copy, which would otherwise overwrite the new code with the original's.
            int codigo = 1;
            if (codigosFormulas.Count() > 0)
                codigo = codigosFormulas.Max() + 1;

            // Two clones made before either is saved get the same code, because the code is only
            // computed from what the repository already holds.
            newEntity.Codigo = codigo;

            //Devolvemos la entidad transformada en dto
            return newEntity.ProjectedAs<FormulaDto>(base.TypeAdapter);
        }

        /// <summary>Comprueba si la entidad es válida</summary>
        /// <param name="entity">La entidad a comprobar</param>
        /// <returns>Se devuelve el resultado de la comprobación</returns>
        protected override bool Validate(Formula entity)
        {
            return entity.Validate().IsValid;
        }

    }

}
