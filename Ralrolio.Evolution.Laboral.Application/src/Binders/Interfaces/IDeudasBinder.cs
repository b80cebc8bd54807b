namespace Ralrolio.Evolution.Laboral.Application.Binders.Interfaces
{
    using Dto.Trabajadores;
    using Dto.Trabajadores.Deudas;

    using Domain.Entities.Trabajadores;
    using Domain.Entities.Trabajadores.Deudas;

    /// <summary>
    /// Interface específica para el binder de deudas de trabajador.
    /// </summary>
    public interface IDeudasBinder
    {
        /// <summary>
        /// Actualiza las deudas de un trabajador con los datos de n dto.
        /// </summary>
        /// <param name="dto">Dto con los datos de las deudas.</param>
        /// <param name="entity">Trabajador del que se actualizaran las deudas.</param>
        void ActualizarDeudas(TrabajadorDeudasDto dto, Trabajador entity);

        /// <summary>
        /// Obtiene una DeudaBase de un Dto de entrada
        /// </summary>
        /// <param name="dto">Dto</param>
        /// <returns>DeudaBase creado</returns>
        DeudaBase GetDeudaFromDto(DeudaBaseDto dto);
    }
}
