/*
 * Application service for the FormatoNombreDocumentos master table, built on the generic
 * BaseService with its constructor dependencies passed straight through. It fills the base's hooks
 * with two fixed permission keys, a DTO-to-entity mapping, a clone of an existing record and a
 * blank DTO for new records. NewDto and Clone both take their Codigo from GetNextCodigoFactible,
 * so new and cloned records get the number after the highest stored one.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros
{
    public class FormatoNombreDocumentosService : BaseService<FormatoNombreDocumentos, FormatoNombreDocumentosDto>, IFormatoNombreDocumentosService
    {
        public FormatoNombreDocumentosService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker) : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }

        /// <summary>
        /// Fixed key returned to the base class's CRUD permission hook; calling ToString on a
        /// string literal gives back the same text.
        /// </summary>
        protected override string CrudPermission
        {
            get { return "CrudFormatoNombreDocumentos".ToString(); }
        }

        protected override string ReadPermission
        {
            get { return "AccesoFormatoNombreDocumentos".ToString(); }
        }

        #region abstract methods

        public override FormatoNombreDocumentosDto Clone(int entityId)
        {
            FormatoNombreDocumentos entidadmaestro = GetEntityById(entityId);
            // The stored entity is used as the copy source, with the new-entity flag set to true
            // because the result becomes a separate record.
            FormatoNombreDocumentos nuevoitem = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(new FormatoNombreDocumentos(), entidadmaestro, true);
            // Codigo is set after the copy so the clone does not keep the source's code.
            nuevoitem.Codigo = GetNextCodigoFactible();
            return nuevoitem.ProjectedAs<FormatoNombreDocumentosDto>(TypeAdapter);
        }

        public override FormatoNombreDocumentos EntityFromDto(FormatoNombreDocumentosDto dto)
        {
            FormatoNombreDocumentos entiFormatoNombreDocumentos;
            if (dto.IsNew)
            {
                entiFormatoNombreDocumentos = new FormatoNombreDocumentos();
            }
            else
            {
                // For edits, the stored entity is loaded so the DTO's values land on the persisted
                // record rather than on a blank one.
                entiFormatoNombreDocumentos = RepositoryFactory.GetById<FormatoNombreDocumentos>(dto.Id);
            }
            entiFormatoNombreDocumentos = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entiFormatoNombreDocumentos, dto, false);
            return entiFormatoNombreDocumentos;
        }

        public override FormatoNombreDocumentosDto NewDto()
        {
            return new FormatoNombreDocumentosDto()
            {
                Codigo = GetNextCodigoFactible()
            };
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Loads every record and returns the highest Codigo plus one, or 1 when the table is
        /// empty; for stored codes 2, 5 and 9 it returns 10, so gaps below the maximum are not
        /// reused.
        /// </summary>
        int GetNextCodigoFactible()
        {
            var todos = RepositoryFactory.GetAll<FormatoNombreDocumentos>().ToList();
            if (todos.Count > 0)
            {
                return todos.Max(x => x.Codigo) + 1;
            }
            else
            {
                return 1;
            }
        }
        #endregion
    }
}
