/*
 * Holds one group of Atraso entries with its year, revision, reason, control and accrual dates,
 * IRPF percentage choice, type, optional Recargo, and links to a Ficha, company, centre and
 * worker.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    public class DatosAtraso : Entity
    {

        public DatosAtraso()
        {
            // Set here so a new instance starts with an empty list rather than null, letting
            // callers add entries straight away; the public setter can still replace it.
            Atrasos = new List<Atraso>();
        }

        public int Ejercicio { get; set; }

        public int Revision { get; set; }

        public MotivoAtrasoEnum Motivo { get; set; }

        public DateTime FechaControl { get; set; }

        public DateTime PeriodoDevengo { get; set; }

        [Clonable]
        public virtual Ficha Ficha { get; set; }

        public PorcentajeIRPFAtrasoEnum PorcentajeIRPFAplicar { get; set; }

        public TipoAtrasoEnum Tipo { get; set; }

        public virtual IList<Atraso> Atrasos { get; set; }

        public virtual Empresa Empresa { get; set; }

        public virtual Centro Centro { get; set; }

        public virtual Trabajador Trabajador { get; set; }

        public decimal? Recargo { get; set; }
    }
}
