using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Core.Application
{
    /// <summary>
    /// The service of one entity type: reads and writes it through the repositories and hands
    /// DTOs to the screens. Reading needs ReadPermission and writing CrudPermission (when the
    /// service names them); a save validates the entity and refuses a duplicate of its domain
    /// signature.
    /// </summary>
    public abstract class BaseService<TEntity, TDto, TListDto> : IBaseService<TDto, TListDto>
        where TEntity : Entity
        where TDto : BaseDto
    {
        protected BaseService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
            : this(repositoryFactory, typeAdapter, null, null)
        {
        }

        protected BaseService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
        {
            RepositoryFactory = repositoryFactory;
            TypeAdapter = typeAdapter;
            AuthorizationManager = authorizationManager;
            DuplicateChecker = duplicateChecker;
        }

        protected IRepositoryFactory RepositoryFactory { get; private set; }

        protected ITypeAdapter TypeAdapter { get; private set; }

        protected IAuthorizationManager AuthorizationManager { get; private set; }

        protected IEntityDuplicateChecker DuplicateChecker { get; private set; }

        /// <summary>
        /// The permission writing needs; null when writing is open.
        /// </summary>
        protected virtual string CrudPermission
        {
            get { return null; }
        }

        /// <summary>
        /// The permission reading needs; null when reading is open.
        /// </summary>
        protected virtual string ReadPermission
        {
            get { return null; }
        }

        /// <summary>
        /// The navigation paths loaded with the entity by id.
        /// </summary>
        protected virtual IList<Expression<Func<TEntity, object>>> RelatedProperties
        {
            get { return new List<Expression<Func<TEntity, object>>>(); }
        }

        public virtual TDto GetById(int entityId)
        {
            Demand(ReadPermission);
            TEntity entity = GetEntityById(entityId);
            return entity == null ? null : entity.ProjectedAs<TDto>(TypeAdapter);
        }

        public virtual IList<TListDto> GetAll()
        {
            Demand(ReadPermission);
            return GetAll(RelatedProperties);
        }

        /// <summary>
        /// Every stored entity, loaded with the given navigation paths (none when null), as list DTOs.
        /// </summary>
        protected virtual IList<TListDto> GetAll(IList<Expression<Func<TEntity, object>>> relatedProperties)
        {
            Expression<Func<TEntity, object>>[] includes = relatedProperties == null ? new Expression<Func<TEntity, object>>[0] : relatedProperties.ToArray();
            return RepositoryFactory.GetAll<TEntity>(includes).ProjectedAsCollection<TEntity, TListDto>(TypeAdapter);
        }

        public virtual int GetFirstId()
        {
            Demand(ReadPermission);
            return RepositoryFactory.GetAll<TEntity>().OrderBy(x => x.Id).Select(x => x.Id).FirstOrDefault();
        }

        public virtual TDto NewDto()
        {
            return CreateEntity().ProjectedAs<TDto>(TypeAdapter);
        }

        public virtual TDto Clone(int entityId)
        {
            Demand(ReadPermission);
            TEntity original = GetEntityById(entityId);
            return CreateEntity().CopyPropertyValuesFromDto(original, cloning: true).ProjectedAs<TDto>(TypeAdapter);
        }

        /// <summary>
        /// The entity stored by the last save of this service.
        /// </summary>
        protected TEntity Entity { get; private set; }

        public virtual TDto SaveOrUpdate(TDto dtoObject)
        {
            if (dtoObject == null) throw new ArgumentNullException("dtoObject");
            Demand(CrudPermission);
            return RepositoryFactory.AllOrNothing(() => InternalSaveOrUpdate(EntityFromDto(dtoObject), true)).ProjectedAs<TDto>(TypeAdapter);
        }

        public virtual void Delete(int entityId)
        {
            Demand(CrudPermission);
            BeforeDelete(entityId);
            RepositoryFactory.Delete<TEntity>(entityId);
        }

        /// <summary>
        /// Runs before the entity is removed; services remove or check what depends on it here.
        /// </summary>
        public virtual void BeforeDelete(int entityId)
        {
        }

        /// <summary>
        /// The entity the DTO stands for: a new one, or the stored one, with the DTO's values.
        /// </summary>
        public virtual TEntity EntityFromDto(TDto dto)
        {
            TEntity entity = dto.IsNew ? CreateEntity() : GetEntityById(dto.Id);
            return DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, isNew: dto.IsNew);
        }

        /// <summary>
        /// <paramref name="entity"/> (of any type) with the values of <paramref name="dto"/>; the Id is
        /// not copied when <paramref name="isNew"/>.
        /// </summary>
        protected T EntityFromDto<T, TD>(T entity, TD dto, bool isNew)
        {
            return DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(entity, dto, isNew: isNew);
        }

        /// <summary>
        /// Refuses the operation when the user lacks <paramref name="permission"/>.
        /// </summary>
        /// <param name="operation">The operation that needs it, for the message.</param>
        /// <exception cref="UnauthorizedException">The user lacks the permission.</exception>
        protected void CheckPermission(string permission, string operation)
        {
            Demand(permission, operation);
        }

        /// <summary>
        /// Whether the entity may be stored; by default its own validation.
        /// </summary>
        protected virtual bool Validate(TEntity entity)
        {
            var validatable = entity as ValidatableEntity;
            return validatable == null || validatable.Validate().IsValid;
        }

        protected virtual TEntity GetEntityById(int entityId)
        {
            return RepositoryFactory.GetById<TEntity>(entityId, RelatedProperties.ToArray());
        }

        /// <summary>
        /// Validates and stores the entity; with <paramref name="checkDuplicates"/> another stored
        /// entity with the same domain signature is refused. A refused entity is left as it was
        /// before, so a later save does not store it.
        /// </summary>
        protected TEntity InternalSaveOrUpdate(TEntity entity, bool checkDuplicates = false)
        {
            return RepositoryFactory.AllOrNothing(() =>
            {
                if (!Validate(entity))
                {
                    var validatable = entity as ValidatableEntity;
                    throw new ValidationException(validatable != null ? validatable.Validate().GetErrorsAsString() : entity.ToString());
                }
                if (checkDuplicates) CheckDuplicateEntity(entity);
                RepositoryFactory.SaveOrUpdate(entity);
                Entity = entity;
                return entity;
            });
        }

        /// <summary>
        /// Refuses the entity when another stored one has the same domain signature.
        /// </summary>
        /// <exception cref="DuplicateException">A duplicate exists.</exception>
        protected virtual void CheckDuplicateEntity(TEntity entity)
        {
            if (DuplicateChecker != null && DuplicateChecker.DoesDuplicateExist(entity))
                throw new DuplicateException(entity.ToString(), string.Join(", ", entity.GetSignatureProperties().Select(p => p.Name)),
                                             string.Join(", ", entity.GetSignaturePropertiesValues()));
        }

        /// <summary>
        /// Copies the values of <paramref name="source"/> into <paramref name="target"/> (see
        /// <see cref="DtoEntityPropertyReplicator"/>); as a copy with an identity of its own (the Id
        /// is not copied) unless <paramref name="cloning"/> is false.
        /// </summary>
        protected TTarget CopyPropertyValuesFromDto<TTarget, TSource>(TTarget target, TSource source, bool cloning = true)
        {
            return DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(target, source, cloning);
        }

        /// <summary>
        /// The stored entity of type <typeparamref name="T"/> with that id, or null.
        /// </summary>
        protected T GetEntityFromDto<T>(int id) where T : class
        {
            return id == 0 ? null : RepositoryFactory.GetById<T>(id);
        }

        /// <summary>
        /// The entity a child DTO stands for: <paramref name="newEntity"/> filled from it when it
        /// is new, else the stored one with its values.
        /// </summary>
        protected T GetEntityFromDto<T, TChildDto>(T newEntity, TChildDto dto) where T : Entity where TChildDto : BaseDto
        {
            T entity = dto.IsNew ? newEntity : RepositoryFactory.GetById<T>(dto.Id);
            return entity.CopyPropertyValuesFromDto(dto, isNew: dto.IsNew);
        }

        /// <summary>
        /// The stored entity the DTO's reference property (a DTO with an id) points at, or null.
        /// </summary>
        protected TReference CopyReference<TOwner, TOwnerDto, TReference>(TOwner entity, TOwnerDto dto, string propertyName) where TReference : class
        {
            PropertyInfo property = dto.GetType().GetProperty(propertyName);
            var reference = property == null ? null : property.GetValue(dto, null) as BaseDtoWithTypeId<int>;
            return reference == null || reference.IsNew ? null : RepositoryFactory.GetById<TReference>(reference.Id);
        }

        /// <summary>
        /// Brings a child collection in line with its DTOs: entities whose DTO is gone are removed,
        /// new DTOs become entities made by <paramref name="create"/> and added with
        /// <paramref name="add"/>, and every entity takes its DTO's values; with
        /// <paramref name="isNew"/> every DTO makes a new entity.
        /// </summary>
        protected void EntitiesFromDtos<TChild, TChildDto, TParent>(IList<TChild> entities, IList<TChildDto> dtos, Func<TChild> create, Func<TChild, TParent> add, bool isNew)
            where TChild : Entity where TChildDto : BaseDto
        {
            Synchronize(entities, dtos, add, dto => create(), (entity, dto, created) => { }, isNew);
        }

        /// <summary>
        /// As the overload above; <paramref name="fillAction"/> completes each entity from its DTO
        /// (only the new ones when <paramref name="atCreation"/>, unless
        /// <paramref name="addAllActionsToCopy"/>), and <paramref name="addCopyActions"/>
        /// completes the ones that already existed.
        /// </summary>
        protected void EntitiesFromDtos<TChild, TChildDto, TParent>(IList<TChild> entities, IList<TChildDto> dtos, Func<TChild> create, Func<TChild, TParent> add,
            Action<TChild, TChildDto> fillAction = null, bool atCreation = false, Action<TChild, TChildDto> addCopyActions = null, bool addAllActionsToCopy = false)
            where TChild : Entity where TChildDto : BaseDto
        {
            Synchronize(entities, dtos, add, dto => create(), (entity, dto, created) =>
            {
                if (fillAction != null && (created || !atCreation || addAllActionsToCopy)) fillAction(entity, dto);
                if ((!created || addAllActionsToCopy) && addCopyActions != null) addCopyActions(entity, dto);
            }, false);
        }

        /// <summary>
        /// As the overload above, with <paramref name="fillAction"/> building the new entity from
        /// its DTO (and <paramref name="addCopyActions"/> the ones that already existed).
        /// </summary>
        protected void EntitiesFromDtos<TChild, TChildDto, TParent>(IList<TChild> entities, IList<TChildDto> dtos, Func<TChild> create, Func<TChild, TParent> add,
            Func<TChildDto, TChild> fillAction, bool atCreation = false, Func<TChildDto, TChild> addCopyActions = null, bool addAllActionsToCopy = false)
            where TChild : Entity where TChildDto : BaseDto
        {
            Synchronize(entities, dtos, add, dto => (fillAction == null ? null : fillAction(dto)) ?? create(), (entity, dto, created) => { }, false);
        }

        /// <summary>
        /// Copies each entity of <paramref name="source"/> into the copy's collection; see
        /// <see cref="DtoEntityPropertyReplicator.CloneList{TChild, TParent}"/>.
        /// </summary>
        protected void CloneList<TChild, TParent>(IList<TChild> source, Func<TChild> create, Func<TChild, TParent> add, bool isNew = false,
            Action<TChild, TChild> cloneEntityPropertiesDelegate = null) where TChild : class
        {
            DtoEntityPropertyReplicator.CloneList(source, create, add, isNew, cloneEntityPropertiesDelegate);
        }

        protected void CloneList<TChild, TParent>(IList<TChild> source, Func<TChild> create, Func<TChild, TParent> add, Action<TChild, TChild> copyingHandler)
            where TChild : class
        {
            DtoEntityPropertyReplicator.CloneList(source, create, add, false, copyingHandler);
        }

        /// <summary>
        /// A new entity as its type builds it (its constructors are not public).
        /// </summary>
        protected virtual TEntity CreateEntity()
        {
            return (TEntity)Activator.CreateInstance(typeof(TEntity), true);
        }

        private void Demand(string permission, string operation = null)
        {
            if (permission != null && AuthorizationManager != null && !AuthorizationManager.HasPermission(permission))
                throw new UnauthorizedException(operation == null ? permission : permission + " (" + operation + ")");
        }

        private void Synchronize<TChild, TChildDto, TParent>(IList<TChild> entities, IList<TChildDto> dtos, Func<TChild, TParent> add,
            Func<TChildDto, TChild> create, Action<TChild, TChildDto, bool> complete, bool allNew)
            where TChild : Entity where TChildDto : BaseDto
        {
            if (dtos == null || entities == null) return;
            var kept = new HashSet<int>(dtos.Where(d => d != null && !d.IsNew && !allNew).Select(d => d.Id));
            foreach (TChild gone in entities.Where(e => !e.IsTransient() && !kept.Contains(e.Id)).ToList())
            {
                entities.Remove(gone);
                RepositoryFactory.MarkAsDeleted(gone);
            }
            foreach (TChildDto dto in dtos.Where(d => d != null))
            {
                bool created = allNew || dto.IsNew;
                TChild entity = created ? create(dto) : entities.FirstOrDefault(e => e.Id == dto.Id) ?? RepositoryFactory.GetById<TChild>(dto.Id);
                if (entity == null) continue;
                entity = entity.CopyPropertyValuesFromDto(dto, isNew: created);
                complete(entity, dto, created);
                if (created || !entities.Contains(entity)) add(entity);
            }
        }
    }

    /// <summary>
    /// The service of one entity type whose lists carry the detail DTO.
    /// </summary>
    public abstract class BaseService<TEntity, TDto> : BaseService<TEntity, TDto, TDto>, IBaseService<TDto>
        where TEntity : Entity
        where TDto : BaseDto
    {
        protected BaseService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter)
            : base(repositoryFactory, typeAdapter)
        {
        }

        protected BaseService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
        }
    }
}
