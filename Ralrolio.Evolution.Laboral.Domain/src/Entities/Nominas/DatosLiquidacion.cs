/*
 * Holds a group of Liquidacion entries for one accrual period and a compensation date range, with
 * links to a Ficha, company, centre and worker and an optional Recargo.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosLiquidacion : Entity
    {
        public DatosLiquidacion()
        {
            // Created here so a new instance starts with an empty list rather than null.
            Liquidaciones = new List<Liquidacion>();
        }

        public DateTime PeriodoDevengo { get; set; }

        /// <summary>
        /// Together with FechaCompensacionHasta, this bounds the compensation range; the class
        /// itself does not check their order.
        /// </summary>
        public DateTime FechaCompensacionDesde { get; set; }

        public DateTime FechaCompensacionHasta { get; set; }

        [Clonable]
        public virtual Ficha Ficha { get; set; }
        
        public virtual IList<Liquidacion> Liquidaciones { get; set; }

        public virtual Empresa Empresa { get; set; }

        public virtual Centro Centro { get; set; }

        public virtual Trabajador Trabajador { get; set; }

        public decimal? Recargo { get; set; }
    }
}
