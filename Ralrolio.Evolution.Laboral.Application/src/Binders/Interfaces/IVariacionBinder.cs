namespace Ralrolio.Evolution.Laboral.Application.Binders.Interfaces
{
    using Dto.Trabajadores.Variaciones;

    using Domain.Entities.Trabajadores.Variaciones;

    /// <summary>
    /// Convierte un tipo de variación de la ficha de su DTO a su entidad. VariacionesBinder recibe
    /// todos los registrados y usa el primero que acepta el tipo del DTO.
    /// </summary>
    public interface IVariacionBinder : IEntityBinder<VariacionBaseDto, VariacionBase>
    {
    }
}
