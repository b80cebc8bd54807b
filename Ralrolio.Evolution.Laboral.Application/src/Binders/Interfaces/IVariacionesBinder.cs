namespace Ralrolio.Evolution.Laboral.Application.Binders.Interfaces
{
    using Dto.Trabajadores;
    using Dto.Trabajadores.Variaciones;

    using Domain.Entities.Trabajadores;
    using Domain.Entities.Trabajadores.Variaciones;

    /// <summary>
    /// Interface específica para el binder de conceptos variables de trabajador.
    /// </summary>
    public interface IVariacionesBinder
    {
        /// <summary>
        /// Actualiza los conceptos Variables de trabajador de un trabajador con los datos de n dto.
        /// </summary>
        /// <param name="dto">Dto con los datos de los conceptos Variables de trabajador.</param>
        /// <param name="entity">Ficha del que se actualizara los conceptos Variables de trabajador.</param>
        /// <param name="trabajador">Trabajador con los conceptos variables de trabajador</param>
        void ActualizarVariaciones(FichaDto dto, Ficha entity, Trabajador trabajador);

        VariacionBase GetVariacionFromDto(VariacionBaseDto dto);
    }
}
