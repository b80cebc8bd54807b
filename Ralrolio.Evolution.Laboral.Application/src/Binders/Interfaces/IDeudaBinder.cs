namespace Ralrolio.Evolution.Laboral.Application.Binders.Interfaces
{
    using Dto.Trabajadores.Deudas;

    using Domain.Entities.Trabajadores.Deudas;

    /// <summary>
    /// Convierte un tipo de deuda del trabajador (anticipo, préstamo, embargo) de su DTO a su
    /// entidad. DeudasBinder recibe todos los registrados y usa el primero que acepta el tipo del DTO.
    /// </summary>
    public interface IDeudaBinder : IEntityBinder<DeudaBaseDto, DeudaBase>
    {
    }
}
