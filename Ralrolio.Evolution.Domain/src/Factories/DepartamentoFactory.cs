/*
 * Creates Departamento and DepartamentoAsociado through static methods, because their constructors
 * are protected internal. One overload also fills in the code, description, company and dates.
 */
using System;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Factories
{
    public class DepartamentoFactory
    {
        #region Public Static Methods

        /// <summary>
        /// Returns a department with nothing set: Empresa, the code and both dates are all null.
        /// </summary>
        public static Departamento CreateDepartamento()
        {
            return new Departamento();
        }

        public static Departamento CreateDepartamento(string codigo, string descripcion, Empresa empresa)
        {
            // FechaAlta and FechaUltimaModificacion come from two separate reads of DateTime.Now,
            // so they can differ slightly. UsuarioAlta and UsuarioModificacion stay null.
            return new Departamento
                    {
                        Codigo = codigo,
                        Descripcion = descripcion,
                        Empresa = empresa,
                        FechaAlta = DateTime.Now,
                        FechaUltimaModificacion = DateTime.Now
                    };
        }

        public static DepartamentoAsociado CreateDepartamentoAsociado()
        {
            return new DepartamentoAsociado();
        }

        #endregion
    }
}
