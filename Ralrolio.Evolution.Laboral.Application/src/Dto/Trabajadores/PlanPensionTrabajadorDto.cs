/*
 * Defines the data objects for a worker's membership in a company pension plan.
 * PlanPensionTrabajadorDto holds the company plan and a nullable start and end date.
 * PlanPensionTrabajadroDto is a bare data contract holding only the company plan. The two dates go
 * through change-checked setters that call NotifyOfPropertyChange, and ToString shows the
 * underlying plan when both links to it are present.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(PlanPensionTrabajador))]
    public class PlanPensionTrabajadorDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        [DataMember] private DateTime? periodoInicial;

        [DataMember] private DateTime? periodoFinal;

        public PlanPensionTrabajadorDto()
        {
        }

        [DataMember]
        public PlanPensionEmpresaDto PlanPensionEmpresa { get; set; }

        /// <summary>
        /// Fecha de inicio de la vinculación del trabajador a un plan de pensiones
        /// </summary>
        public DateTime? PeriodoInicial
        {
            get { return periodoInicial; }
            set
            {
                // This is a nullable comparison: null to null counts as unchanged and raises
                // nothing, while null to a date or a date to null counts as a change.
                if (periodoInicial != value)
                {
                    periodoInicial = value;
                    NotifyOfPropertyChange(() => PeriodoInicial);
                }
            }
        }

        /// <summary>
        /// Fecha de fin de la vinculación del trabajador a un plan de pensiones
        /// </summary>
        public DateTime? PeriodoFinal
        {
            get { return periodoFinal; }
            set
            {
                if (periodoFinal != value)
                {
                    periodoFinal = value;
                    NotifyOfPropertyChange(() => PeriodoFinal);
                }
            }
        }

        public override string ToString()
        {
            // Both links must be present; if PlanPensionEmpresa or its PlanPension is null, the
            // base ToString is used instead.
            if ((PlanPensionEmpresa != null) && (PlanPensionEmpresa.PlanPension != null))
            {
                return PlanPensionEmpresa.PlanPension.ToString();
            }
            return base.ToString();
        }
    }

    /// <summary>
    /// Unlike the class above, it does not derive from BaseDto and carries no dates, only the
    /// company plan.
    /// </summary>
    [MapFrom(typeof(PlanPensionTrabajadorDto))]
    [DataContract]
    public class PlanPensionTrabajadroDto
    {
        public PlanPensionTrabajadroDto()
        {
        }

        [DataMember]
        public PlanPensionEmpresaDto PlanPensionEmpresa { get; set; }
    }
}
