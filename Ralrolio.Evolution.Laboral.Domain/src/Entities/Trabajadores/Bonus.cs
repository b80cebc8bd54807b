/*
 * Holds a bonus amount with its accrual period, control date and compensation range. It links the
 * bonus to a company, centre, worker and Ficha, and carries the Atraso entries attached to it.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class Bonus : Entity
    {
        /// <summary>
        /// The list starts empty so Atraso entries can be added right after construction without a
        /// null check.
        /// </summary>
        public Bonus()
        {
            this.Atrasos = new List<Atraso>();
        }

        public decimal Importe { get; set; }
        public DateTime PeriodoDevengo { get; set; }
        public DateTime FechaControl { get; set; }
        public DateTime FechaCompensacionDesde { get; set; }
        public DateTime FechaCompensacionHasta { get; set; }

        public int Numero { get; set; }
        public ModoGeneracionBonus ModoGeneracion { get; set; }
        public MotivoAtrasoEnum Motivo { get; set; }

        public virtual IList<Atraso> Atrasos { get; set; }

        [Clonable]
        public virtual Ficha Ficha { get; set; }

        public virtual Empresa Empresa { get; set; }
        public virtual Centro Centro { get; set; }
        public virtual Trabajador Trabajador { get; set; }
    }
}
