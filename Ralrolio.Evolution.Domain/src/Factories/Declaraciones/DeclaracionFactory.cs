using System;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories.Declaraciones
{
    /// <summary>
    /// Builds tax returns of any model for one period.
    /// </summary>
    public static class DeclaracionFactory
    {
        public static EstadoDeclaracion CreateEstadoDeclaracion()
        {
            return new EstadoDeclaracion();
        }

        /// <summary>
        /// A return of that period with its status (of the same period), all its marks clear.
        /// </summary>
        public static TEntity CreateModelo<TEntity>(TipoPeriodo periodo) where TEntity : Declaracion
        {
            var modelo = (TEntity)Activator.CreateInstance(typeof(TEntity), true);
            modelo.Periodo = periodo;
            modelo.Estado = CreateEstadoDeclaracion();
            modelo.Estado.Periodo = periodo;
            return modelo;
        }

        /// <summary>
        /// A return of the declarant (tax id, name, surnames) for one year and period, paid from
        /// the given IBAN.
        /// </summary>
        public static TEntity CreateModelo<TEntity>(int ejercicio, string nifCif, string nombre, string apellidos, string iban, TipoPeriodo periodo) where TEntity : Declaracion
        {
            TEntity modelo = CreateModelo<TEntity>(periodo);
            modelo.Ejercicio = ejercicio;
            modelo.NifCif = nifCif;
            modelo.Nombre = nombre;
            modelo.Apellidos = apellidos;
            modelo.IBAN = iban;
            return modelo;
        }
    }
}
