using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;

namespace Ralrolio.Core.Application.Interfaces
{
    /// <summary>
    /// The operations every entity service offers the screens: detail DTOs and list DTOs. The
    /// container registers every service, a new one for each resolve.
    /// </summary>
    public interface IBaseService<TDto, TListDto> : ITransientDependency, IDbContextScoped
    {
        TDto GetById(int entityId);

        IList<TListDto> GetAll();

        /// <summary>
        /// The id of the first stored entity (0 when there is none).
        /// </summary>
        int GetFirstId();

        /// <summary>
        /// A DTO for a new entity, with the defaults of its factory.
        /// </summary>
        TDto NewDto();

        /// <summary>
        /// A DTO holding a copy of the entity, not stored yet.
        /// </summary>
        TDto Clone(int entityId);

        TDto SaveOrUpdate(TDto dtoObject);

        void Delete(int entityId);
    }

    /// <summary>
    /// A service whose lists carry the same DTO as its detail.
    /// </summary>
    public interface IBaseService<TDto> : IBaseService<TDto, TDto>
    {
    }
}
