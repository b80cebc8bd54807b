namespace Ralrolio.Evolution.Laboral.Application.Binders.Interfaces
{
    using Core.Application.Dto.Base;
    using Core.Domain.Entities;

    /// <summary>
    /// Interfaz generica para la asignacion de binders (Dtos-entidades)
    /// </summary>
    /// <typeparam name="TDto">El tipo Dto a relacionar</typeparam>
    /// <typeparam name="TEntity">el tipo Entity relacionado con el Dto</typeparam>
    public interface IEntityBinder<TDto, TEntity>
        where TDto : BaseDto
        where TEntity : Entity
    {
        /// <summary>
        /// Crea la entidad a partir de los datos del Dto.
        /// </summary>
        /// <param name="dto">El Dto con los datos de entrada para crear la entidad</param>
        /// <returns>Referencia a la entidad inicializada.</returns>
        TEntity Create(TDto dto);

        /// <summary>
        /// Obtiene la entidad a partir de los datos del Dto
        /// </summary>
        /// <param name="dto">El Dto con los datos de entrada para obtener la entidad</param>
        /// <returns>Referencia a la entidad inicializada.</returns>
        TEntity Get(TDto dto);

        /// <summary>
        /// Indica si un tipo de Dto es asignable al Dto que trata este Binder.
        /// </summary>
        /// <param name="dtoType">Tipo de dto a comprobar.</param>
        /// <returns>True si el tipo es asignable.</returns>
        bool IsAssignable(System.Type dtoType);
    }
}
