/*
 * Extends the base request with a list of workers, filled through fluent methods that return the
 * same instance so calls can be chained. WithTrabajadores replaces the whole list, while
 * AddTrabajador creates the list on first use and appends a worker only when the list does not
 * already contain it.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class EmpresaBases : EmpresaSolicitud
    {
        public EmpresaBases()
        {
        }

        public IList<Trabajador> Trabajadores { get; set; }

        #region Métodos Fluent
        public EmpresaBases WithTrabajadores(IList<Trabajador> trabajadores)
        {
            if (trabajadores == null)
                throw new ArgumentNullException("trabajadores");

            // Keeps the caller's list object itself, so later AddTrabajador calls append to that
            // same list.
            this.Trabajadores = trabajadores;

            return this;
        }

        public EmpresaBases AddTrabajador(Trabajador trabajador)
        {
            if (trabajador == null)
                throw new ArgumentNullException("trabajador");

            if (this.Trabajadores == null)
            {
                this.Trabajadores = new List<Trabajador>();
            }

            if (!this.Trabajadores.Contains(trabajador))
            {
                this.Trabajadores.Add(trabajador);
            }

            return this;
        }

        #endregion
    }
}
