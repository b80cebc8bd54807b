using System;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories
{
    public class DepartamentoFactory
    {
        #region Public Static Methods

        /// <summary>
        /// Returns a departamento with every property unset, including its dates and Empresa.
        /// </summary>
        public static Departamento CreateDepartamento()
        {
            var departamento = new Departamento();

            return departamento;
        }

        /// <summary>
        /// Sets both dates from DateTime.Now in local time. UsuarioAlta and UsuarioModificacion
        /// stay null.
        /// </summary>
        public static Departamento CreateDepartamento(string codigo, string descripcion, Empresa empresa)
        {
            var departamento =
                new Departamento
                    {
                        Codigo = codigo,
                        Descripcion = descripcion,
                        Empresa = empresa,
                        FechaAlta = DateTime.Now,
                        FechaUltimaModificacion = DateTime.Now
                    };

            return departamento;
        }

        /// <summary>
        /// Participacion starts at 0 and Departamento is null.
        /// </summary>
        public static DepartamentoAsociado CreateDepartamentoAsociado()
        {
            var departamentoAsociado = new DepartamentoAsociado();

            return departamentoAsociado;
        }

        #endregion
    }
}
