/*
 * Carries a payroll summary report: a header taken from one worker's listing data, a date, and a
 * list of per-worker rows whose amounts, bases, days and hours are all stored as decimals with no
 * calculation done here.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoResumenNominaDto : ReportHeaderDto
    {
        /// <summary>
        /// Leaves Trabajadores null, so callers must assign a list before adding rows.
        /// </summary>
        public ListadoResumenNominaDto()
        {
        }

        /// <summary>
        /// Starts with an empty Trabajadores list ready for rows to be appended; neither
        /// constructor sets FechaHoy, which stays at DateTime.MinValue until assigned.
        /// </summary>
        public ListadoResumenNominaDto(TrabajadorListadoDto trabajador) : base(trabajador)
        {
            this.Trabajadores = new List<ListadoTrabajadoresResumenNominaDto>();
        }

        public DateTime FechaHoy { get; set; }
        public IList<ListadoTrabajadoresResumenNominaDto> Trabajadores { get; set; }
    }

    /// <summary>
    /// One row per worker in the summary; every figure is a plain settable value, so totals such as
    /// TotalNeto are not derived from the other fields and must be filled consistently by the
    /// caller.
    /// </summary>
    public class ListadoTrabajadoresResumenNominaDto
    {
        /// <summary>
        /// Nombre del Trabajador
        /// </summary>
        public string NombreTrabajador { get; set; }

        /// <summary>
        /// Total bruto
        /// </summary>
        public Decimal TotalBruto { get; set; }

        /// <summary>
        /// Social security deductions are kept as three separate amounts (Nomina, Finiquito,
        /// Atrasos); the company contributions further down follow the same three-way split.
        /// </summary>
        public Decimal DescuentosSSNomina { get; set; }

        public Decimal DescuentoSSFiniquito { get; set; }

        public Decimal DescuentoSSAtrasos { get; set; }

        public decimal TotalDescuentoIRPF { get; set; }

        public Decimal TotalOtrosDescuentos { get; set; }

        public Decimal PagosDelegados { get; set; }

        public Decimal TotalNeto { get; set; }

        public Decimal BaseSSNormalizada { get; set; }

        public Decimal BaseATNormalizada { get; set; }

        public Decimal BaseSSNormalizadaVacaciones { get; set; }

        public Decimal BaseATNormalizadaVacaciones { get; set; }

        public Decimal ProrrataPagasExtras { get; set; }

        public Decimal BaseIRPFNomina { get; set; }

        /// <summary>
        /// Stored exactly as given; this class does not fix whether it holds a fraction or a
        /// whole-number percentage.
        /// </summary>
        public Decimal PorcentajeIRPF { get; set; }

        public Decimal SegSocialEmpresaFiniquito { get; set; }

        public Decimal SegSocialEmpresaNomina { get; set; }

        public Decimal SegSocialEmpresaAtrasos { get; set; }

        public Decimal CosteFLCConstruccion { get; set; }

        public Decimal TotalIndemnizacionINSS { get; set; }

        public Decimal TotalBonificaciones { get; set; }

        public Decimal TotalFormacion { get; set; }

        public Decimal CosteTC1 { get; set; }

        public Decimal TotalCosteEmpresa { get; set; }

        public Decimal CosteDiario { get; set; }

        public Decimal CosteHoraDevengada { get; set; }

        /// <summary>
        /// Day counts are decimals, so fractional days can be held; nothing here limits them to
        /// whole numbers or checks them against each other.
        /// </summary>
        public Decimal diasCotizados { get; set; }

        public Decimal diasDevengados { get; set; }

        public Decimal diasTrabajadosLV { get; set; }

        public Decimal diasTrabajadosLS { get; set; }

        public Decimal diasSancion { get; set; }

        public Decimal diasAbstencion { get; set; }

        public Decimal diasHuelgaParcial { get; set; }

        public Decimal diasHuelgaTotal { get; set; }

        public Decimal diasVacacionesDisfrutadasPeriodo { get; set; }

        public Decimal diasVacacionesNoDisfrutadas { get; set; }

        public Decimal diasexpedienteRegulacionEmpleo { get; set; }

        public Decimal diasPermisoNoRetribuido { get; set; }

        public Decimal diasInactividad { get; set; }

        /// <summary>
        /// Hour counts are likewise decimals, with no range or consistency checks in this class.
        /// </summary>
        public Decimal horasCotizadas { get; set; }

        public Decimal horasDevengadas { get; set; }

        public Decimal horasextraNormalesTipo1 { get; set; }

        public Decimal horasextraNormalesTipo2 { get; set; }

        public Decimal horasextraEstructuralesTipo1 { get; set; }

        public Decimal horasextraEstructuralesTipo2 { get; set; }

        public Decimal horasNoturnasFestivas { get; set; }

        public Decimal horasFormacionPresencial { get; set; }

        public Decimal horasFormacionADistancia { get; set; }

        public Decimal horasComplementarias { get; set; }

        public Decimal horasDeTutoria { get; set; }

        public Decimal numeroSemanasDecimal { get; set; }

        public Decimal diasPagaExtra { get; set; }

        public Decimal diasJornadasReales { get; set; }

        public Decimal diasasuntosPropios { get; set; }
    }
}
