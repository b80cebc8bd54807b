using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using FluentValidation;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// Entidad que representa el PlanPension en la empresa y es donde nos indican el periodo,
    /// CCC y Sector que se usarán en la generacion del TC2 
    /// </summary>
    public class PlanPensionEmpresa : Entity
    {
        /// <summary>
        /// Leaves the period, codes and bank account unset. PeriodoInicial stays at
        /// DateTime.MinValue until it is assigned.
        /// </summary>
        public PlanPensionEmpresa()
        {
        }

        public virtual PlanPension PlanPension { get; set; }

        public DateTime PeriodoInicial { get; set; }

        /// <summary>
        /// A null final period means the plan stays active with no end date.
        /// </summary>
        public DateTime? PeriodoFinal { get; set; }

        /// <summary>
        /// Controls whether the PPESS reduction is calculated for this plan.
        /// </summary>
        public bool CalcularReduccionPPESS { get; set; }

        public string CodigoEmpresaPlan { get; set; }

        public string CodigoSector { get; set; }

        public virtual CuentaBanco CuentaPago { get; set; }
    }
}
