/*
 * Carries the inputs and results of a severance (finiquito) calculation for one worker: pending
 * extra-pay amounts, indemnity amounts split into taxable and non-taxable parts, unused-holiday
 * figures, IRPF withholding, the related variation DTOs, and the dates and service length used.
 * Every member is a plain serialized auto-property with no change notification or validation, so
 * it holds whatever the caller writes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class CalculoFiniquitosDto : BaseDto
    {
        [DataMember]
        public int TrabajadorId { get; set; }

        [DataMember]
        public decimal ImporteVacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public decimal SalarioBrutoAnualConPagasExtra { get; set; }

        /// <summary>
        /// The list properties are not initialized, so they are null on a new instance until
        /// assigned.
        /// </summary>
        [DataMember]
        public IList<PagaExtraFiniquitoDto> PagasExtraNoDistribuidasPendientePago { get; set; }

        [DataMember]
        public IList<PagaExtraFiniquitoDto> PagasExtraIndemnizacion { get; set; }

        [DataMember]
        public decimal ImporteNoTributable { get; set; }

        [DataMember]
        public decimal ImporteIndemnizacionTributable { get; set; }

        [DataMember]
        public IList<ConceptoSalarialFiniquitoDto> ConceptosFiniquito { get; set; }

        /// <summary>
        /// The variation DTOs are likewise null until assigned.
        /// </summary>
        [DataMember]
        public VariacionDiaYHoraDto VariacionDiasVacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public VariacionConceptoSalarialTrabajadorDto VariacionVacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public VariacionConceptoSalarialTrabajadorDto VariacionIndemnizacionFiniquito { get; set; }

        [DataMember]
        public VariacionConceptoSalarialTrabajadorDto VariacionOtrasIndemnizaciones { get; set; }

        /// <summary>
        /// Unassigned DateTime members hold DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FechaInicio { get; set; }

        [DataMember]
        public DateTime FechaFin { get; set; }

        /// <summary>
        /// Worked time is kept as whole numbers here, while DiasTotales and the other day figures
        /// below are decimal and can hold fractions.
        /// </summary>
        [DataMember]
        public int DiasTrabajadosTotales { get; set; }

        [DataMember]
        public int AnosTrabajadosTotales { get; set; }

        [DataMember]
        public int MesesTrabajadosTotales { get; set; }

        [DataMember]
        public decimal DiasTotales { get; set; }

        [DataMember]
        public decimal ImporteTotalIndeminizacion { get; set; }

        [DataMember]
        public DateTime FechaInicioVacaciones { get; set; }

        [DataMember]
        public DateTime FechaFinalVacaciones { get; set; }

        [DataMember]
        public decimal VacacionesDisfrutadas { get; set; }

        [DataMember]
        public decimal DiasAltaPeriodo { get; set; }

        [DataMember]
        public ConceptoSalarialNominaDto ConceptoVacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public decimal VacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public decimal ImporteDiarioProporcionalPagasExtraVacacionesNoDisfrutadas { get; set; }

        [DataMember]
        public decimal ImporteTotalPagasExtraPendientes { get; set; }

        /// <summary>
        /// ImporteIRPF and DescuentoIRPF are stored independently; no member derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public decimal ImporteIRPF { get; set; }

        [DataMember]
        public decimal DescuentoIRPF { get; set; }

        [DataMember]
        public decimal ImporteExcesoVacacionesDisfrutadas { get; set; }

        [DataMember]
        public decimal ImporteFaltaPreaviso { get; set; }

        /// <summary>
        /// Plain flags that default to false; nothing in this type reads them.
        /// </summary>
        [DataMember]
        public bool MantenerPorcentajeIRPFCalculado { get; set; }

        [DataMember]
        public bool RecalcularPagas { get; set; }
    }
}
