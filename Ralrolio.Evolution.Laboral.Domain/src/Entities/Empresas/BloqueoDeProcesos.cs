/*
 * Persistent entity that marks, for one Centro, a period from PeriodoInicial to an optional
 * PeriodoFinal and says whether payroll calculation is blocked during it.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class BloqueoDeProcesos : Entity
    {
        protected internal BloqueoDeProcesos()
        {
        }

        public virtual Centro Centro { get; set; }

        public DateTime PeriodoInicial { get; set; }

        public DateTime? PeriodoFinal { get; set; }

        public bool BloqueoCalculoNominas { get; set; }
    }
}
