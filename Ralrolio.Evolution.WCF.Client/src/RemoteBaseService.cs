using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.WCF.Client
{
    /// <summary>
    /// Proxy of an entity service of the application server: the base service operations go to
    /// the endpoint of <typeparamref name="TService"/>, and so does every call a derived proxy makes.
    /// </summary>
    public abstract class RemoteBaseService<TEntity, TDto, TListDto, TService> : InvokationService, IBaseService<TDto, TListDto>
    {
        public RemoteBaseService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }

        public virtual TDto GetById(int entityId)
        {
            return Invoke<IBaseService<TDto, TListDto>, TDto>(p => p.GetById(entityId));
        }

        public virtual IList<TListDto> GetAll()
        {
            return Invoke<IBaseService<TDto, TListDto>, IList<TListDto>>(p => p.GetAll());
        }

        public virtual int GetFirstId()
        {
            return Invoke<IBaseService<TDto, TListDto>, int>(p => p.GetFirstId());
        }

        public virtual TDto NewDto()
        {
            return Invoke<IBaseService<TDto, TListDto>, TDto>(p => p.NewDto());
        }

        public virtual TDto Clone(int entityId)
        {
            return Invoke<IBaseService<TDto, TListDto>, TDto>(p => p.Clone(entityId));
        }

        public virtual TDto SaveOrUpdate(TDto dtoObject)
        {
            return Invoke<IBaseService<TDto, TListDto>, TDto>(p => p.SaveOrUpdate(dtoObject));
        }

        public virtual void Delete(int entityId)
        {
            Invoke<IBaseService<TDto, TListDto>>(p => p.Delete(entityId));
        }

        /// <summary>
        /// The entity the DTO stands for, mapped here by the type adapter with no remote call.
        /// </summary>
        public virtual TEntity EntityFromDto(TDto dto)
        {
            return dto.ProjectedAs<TEntity>();
        }

        protected TResult Invoke<TResult>(Func<TService, TResult> call)
        {
            return Invoke<TService, TResult>(call);
        }

        protected void Invoke(Action<TService> call)
        {
            Invoke<TService>(call);
        }

        protected override Type ServiceType(Type contract)
        {
            return typeof(TService);
        }
    }

    /// <summary>
    /// Proxy of an entity service whose lists carry the detail DTO.
    /// </summary>
    public abstract class RemoteBaseService<TEntity, TDto, TService> : RemoteBaseService<TEntity, TDto, TDto, TService>, IBaseService<TDto>
    {
        public RemoteBaseService(IConfigurationProvider configurationProvider)
            : base(configurationProvider)
        {
        }
    }
}
