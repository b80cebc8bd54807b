/*
 * Computes the amounts that form the tax and contribution bases of a payroll, above all the bases
 * for days covered by a regulation file (ERE). Salary concepts are filtered by their flags, such
 * as IRPF, in kind, professional contingencies and discount. They are summed through
 * CalcularImporteConceptosSalariales, and variation concepts are added through
 * CalcularImporteConceptosAdicionales when ConceptosVariaciones is set. BCCDiasEre and BCPDiasEre
 * fill the bccDiasEre and bcpDiasEre caches on first read, taking the base from the file lines or
 * from a daily base times DiasEreCotizados. They then raise it to the monthly minimum and add the
 * partial-period shortfall from GetBaseMinimaEREDiferenciaTramos. BRDCCEre supplies the daily base
 * for common contingencies by falling back through the file lines, an earlier payroll for the same
 * file, an average of earlier payrolls, or a simulated payroll.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Clase base con los métodos para el sistema de cálculo masivo y por trabajador.
    /// </summary>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Subtracts taxable in-kind discount concepts from taxable in-kind non-discount concepts.
        /// Each sum is rounded before the subtraction, so 100.004 and 20.006 give 100.00 - 20.01 =
        /// 79.99.
        /// </summary>
        private decimal CalcularImporteConceptosSalarialesIRPFEspecie()
        {
            var conceptosIrpfEs = ConceptosSalariales.Where(x => x.TributaIRPFTrabajadorOrCentro && x.PagoEnEspecieTrabajadorOrCentro && !x.EsDescuentoTrabajadorOrCentro);
            var importeConceptosIrpfEs = CalcularImporteConceptosSalariales(conceptosIrpfEs);
            var conceptosIrpfEsDescuentos = ConceptosSalariales.Where(x => x.TributaIRPFTrabajadorOrCentro && x.PagoEnEspecieTrabajadorOrCentro && x.EsDescuentoTrabajadorOrCentro);
            var importeConceptosIrpfEsDescuentos = CalcularImporteConceptosSalariales(conceptosIrpfEsDescuentos);
            // Without variations the result comes from salary concepts alone; otherwise variations
            // with TributaIRPFEnEspecie true are added, also rounded.
            if (ConceptosVariaciones == null)
                return importeConceptosIrpfEs.Redondear() - importeConceptosIrpfEsDescuentos.Redondear();

            var conceptosIrpfEcAdicionales = ConceptosVariaciones.Where(x => x.TributaIRPFEnEspecie != null  && x.TributaIRPFEnEspecie.Value);
            var importeConceptosIrpfEcAdicionales = CalcularImporteConceptosAdicionales(conceptosIrpfEcAdicionales);
            return importeConceptosIrpfEs.Redondear() - importeConceptosIrpfEsDescuentos.Redondear() + importeConceptosIrpfEcAdicionales.Redondear();
        }

        /// <summary>
        /// Sums every concept flagged for IRPF, discounts included, with no rounding at this level,
        /// unlike the in-kind amount.
        /// </summary>
        private decimal CalcularImporteConceptosSalarialesIRPF()
        {
            var conceptosIrpf = ConceptosSalariales.Where(x => x.TributaIRPFTrabajadorOrCentro);
            var importeConceptosIrpf = CalcularImporteConceptosSalariales(conceptosIrpf);
            if (ConceptosVariaciones == null)
                return importeConceptosIrpf;

            // Variations taxed for IRPF are counted here only when TributaIRPFEnEspecie is null or
            // false; the in-kind ones are counted by CalcularImporteConceptosSalarialesIRPFEspecie
            // instead.
            var conceptosIrpfAdicionales = ConceptosVariaciones.Where(x => x.TributaIRPF != null && x.TributaIRPF.Value && (x.TributaIRPFEnEspecie == null || x.TributaIRPFEnEspecie != null && !x.TributaIRPFEnEspecie.Value));
            var importeConceptosIrpfAdicionales = CalcularImporteConceptosAdicionales(conceptosIrpfAdicionales);

            return importeConceptosIrpf+importeConceptosIrpfAdicionales;
        }

        /// <summary>
        /// Builds the professional contingencies amount in this order: non-discount concepts, plus
        /// the non-exempt amount, minus discount concepts, minus company pension plan amounts, plus
        /// variation concepts.
        /// </summary>
        private decimal CalcularImporteConceptosSalarialesContigenciasProfesionales()
        {
            var conceptosCP = ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && !x.EsDescuentoTrabajadorOrCentro);
            var importeConceptosCP = CalcularImporteConceptosSalariales(conceptosCP);

            var importeNOExentoCotizacionCP = CalcularImporteNoExentoCotizacion();
            // Only a positive non-exempt amount is added; zero or a negative result leaves the sum
            // unchanged.
            if (importeNOExentoCotizacionCP > 0)
                importeConceptosCP += importeNOExentoCotizacionCP;

            var conceptosDescuentoCP = ConceptosSalariales.Where(x => x.ContingenciasProfesionalesTrabajadorOrCentro && x.EsDescuentoTrabajadorOrCentro);
            var importeConceptosDescuentoCP = CalcularImporteConceptosSalariales(conceptosDescuentoCP);
            // Discounts are subtracted only when their total is positive.
            if (importeConceptosDescuentoCP > 0)
                importeConceptosCP -= importeConceptosDescuentoCP;
            
            decimal importeConceptosCPAdicionales = 0;
            if (ConceptosVariaciones != null)
            {
                var conceptosCPAdicionales = ConceptosVariaciones.Where(x => x.ContingenciasProfesionales != null && x.ContingenciasProfesionales.Value);
                importeConceptosCPAdicionales = CalcularImporteConceptosAdicionales(conceptosCPAdicionales);
            }

            // The pension plan reduction applies only when the worker has plans and has at least
            // one contributed day while registered.
            if (HasPlanesPension && DiasCotizadosAlta > 0)
            {
                // Restar los planes de pensiones que sean computables según Art 147.2 de la LGSS para el cálculo de las contingencias profesionales.
                // Además, estos planes de pensiones deben reducir el importe de las contingencias profesionales
                var conceptosContigenciasComunesConIncidenciaPlanesPension = ConceptosSalariales.Where(x => x.ContigenciasComunesTrabajadorOrCentro && !x.EsDescuentoTrabajadorOrCentro && x.ConceptoSalarialMaestro.PlanPensiones &&
                    PlanesPension.Any(y => y.PlanPensionEmpresa.CalcularReduccionPPESS && y.PlanPensionEmpresa.PlanPension.Conceptos.Any(z => z.TipoAportacion == TipoAportacionPlanPensionEnum.Empresa && z.ConceptoSalarial.Codigo == x.ConceptoSalarialMaestro.Codigo)));

                // A concept qualifies when it counts for common contingencies and is not a
                // discount. Its master concept must be marked as a pension plan, and some plan
                // with CalcularReduccionPPESS must list an Empresa contribution with the same
                // concept code. GetBCCITPPE supplies each concept's share.
                decimal importeBCCITPPE = 0;
                foreach (var concepto in conceptosContigenciasComunesConIncidenciaPlanesPension)
                {
                    importeBCCITPPE += GetBCCITPPE(concepto);
                }
                importeConceptosCP -=  importeBCCITPPE;
            }

            // Variation amounts are added after the pension reduction, so the reduction never
            // offsets them.
            return importeConceptosCP+importeConceptosCPAdicionales;
        }

        /// <summary>
        /// Base de cotización por contingencias comunes definida en el expediente de regulación.
        /// </summary>
        public decimal BCCDiasEre
        {
            // A cached value is returned rounded at once, so normalization and the partial-period
            // minimum run only on the read that computes the value. When AplicaBasesCotizacion is
            // false the result is 0.
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (!bccDiasEre.HasValue)
                    {
                        if (VariacionDiasExpedienteRegulacion != null)
                        {
                            // File lines with a positive base take precedence. Otherwise the daily
                            // base is multiplied by the contributed ERE days, so 50 a day over 20
                            // days gives 1000.
                            if (VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasComunes > 0) // directamente de las lineas del expediente
                                bccDiasEre = VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasComunes;
                            else
                                bccDiasEre = BRDCCEre * DiasEreCotizados;
                        }
                        else
                            bccDiasEre = 0;
                    }
                    else
                        return bccDiasEre.Value.Redondear();
                }
                else
                    bccDiasEre = 0;

                // With no regulation variation the base stays 0 and no minimum is added;
                // BCCMinimaDiasEreDiferenciaTramos is written only inside this branch.
                if (AplicaBasesCotizacion() && VariacionDiasExpedienteRegulacion != null)
                {
                    bccDiasEre = NormalizarBCCIncidencia(bccDiasEre.Safe(), DiasEreCotizados);

                    // Without a group limit the minimum is 0, so no period can fall short unless
                    // its prorated base is negative.
                    BCCMinimaDiasEreDiferenciaTramos = GetBaseMinimaEREDiferenciaTramos(bccDiasEre, LimiteGrupoTarifa != null ? LimiteGrupoTarifa.MinimoHora.Safe() : 0);

                    bccDiasEre += BCCMinimaDiasEreDiferenciaTramos; // tiene que estar después de la normalizacion porque normalizar machaca con el mínimo del tramo
                }

                return bccDiasEre.Value.Redondear();
            }
        }
        /// <summary>
        /// For each partial ERE period, averages the percentage of the file days below 100 that
        /// fall within the period, to get the reduction fraction. Paid days are that day count
        /// times the fraction, plus DiasAjustadosEnEre when the period is adjusted to 30 days. The
        /// base is prorated to those paid days and the shortfall below the minimum is summed.
        /// Example: 10 days at 50 give 5 paid days; a base of 600 over 20 contributed days gives 30
        /// × 5 = 150, so a minimum of 200 adds 50.
        /// </summary>
        private decimal GetBaseMinimaEREDiferenciaTramos(decimal? baseDiasEre, decimal minimoHora)
        {
            var periodosParciales = PeriodosCalculo.Where(x => x.EsPeriodoDeEREParcial).ToList();

            decimal diferencia = 0;

            foreach (var periodo in periodosParciales)
            {
                var diasEreVariacionDia = VariacionDiasExpedienteRegulacion.Dias.Where(x => x.Cantidad < 100 && periodo.FechaInicio <= x.Fecha && x.Fecha <= periodo.FechaFin); // si alguno supone el 100% no se trata el mínimo ERE DPAR
                // A period with no qualifying days gets a fraction of 0 and therefore 0 paid days.
                var jornadaReduccion = (decimal.Divide(diasEreVariacionDia.Count() > 0 ? diasEreVariacionDia.Sum(x => x.Cantidad) / diasEreVariacionDia.Count() : 0, 100)); // jornada de reducción
                var diasPeriodoPagados = diasEreVariacionDia.Count() * jornadaReduccion;

                if (periodo.AjustadoA30Dias)
                    diasPeriodoPagados += DiasAjustadosEnEre;

                // With no contributed ERE days the prorated base is 0, so every partial period
                // adds the full minimum.
                var baseNormalizada = DiasEreCotizados > 0 ? (baseDiasEre.Safe() / DiasEreCotizados * diasPeriodoPagados).Redondear() : 0;

                if (baseNormalizada < minimoHora)
                    diferencia += minimoHora - baseNormalizada;
            }

            return diferencia;
        }

        /// <summary>
        /// Base de cotización por contingencias comunes mínima definida en el expediente de regulación.
        /// </summary>
        public decimal BCCMinimaDiasEreDiferenciaTramos { get; set; }

        /// <summary>
        /// Base de cotización por contingencias profesionales mínima definida en el expediente de regulación.
        /// </summary>
        public decimal BCPMinimaDiasEreDiferenciaTramos { get; set; }

        /// <summary>
        /// Acts only in daily calculation and only when the days equal the length of FechaFin's
        /// month, for example 28 in a non-leap February. The base is then raised to
        /// ObtenerMinimoMesCalculadoCC for those days; in every other case it is returned
        /// unchanged.
        /// </summary>
        public decimal NormalizarBCCIncidencia(decimal bccIncidencia, decimal diasCotizadosIncidencia)
        {
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                var diasMes = FechaFin.EndOfMonth().Day;
                if (diasCotizadosIncidencia == diasMes)
                {
                    var minimoMes = ObtenerMinimoMesCalculadoCC(diasCotizadosIncidencia);
                    if (bccIncidencia < minimoMes)
                        bccIncidencia = minimoMes;
                }
            }
            return bccIncidencia;
        }

        /// <summary>
        /// Same test as the common contingencies version, but the minimum is always requested for
        /// 30 days, whatever the month's length.
        /// </summary>
        public decimal NormalizarBCPIncidencia(decimal bcpIncidencia, decimal diasCotizadosIncidencia)
        {
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                var diasMes = FechaFin.EndOfMonth().Day;

                if (diasCotizadosIncidencia == diasMes)
                {
                    var minimoMes = ObtenerMinimoMesCalculadoCP(30);
                    if (bcpIncidencia < minimoMes)
                        bcpIncidencia = minimoMes;
                }
            }
            return bcpIncidencia;
        }

        /// <summary>
        /// Base de cotización por contigencias profesionales definida en el expediente de regulación.
        /// </summary>
        public decimal BCPDiasEre
        {
            // Mirrors BCCDiasEre but takes BaseCotizacionContigenciasGenerales from the file lines
            // and BRDCPEre as the daily base. Its minimum comes from the tariff's monthly minimum
            // by the hour, and the shortfall is stored in BCPMinimaDiasEreDiferenciaTramos.
            get
            {
                if (AplicaBasesCotizacion())
                {
                    if (!bcpDiasEre.HasValue)
                    {
                        if (VariacionDiasExpedienteRegulacion != null)
                        {
                            if (VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasGenerales > 0) // directamente de las lineas del expediente
                                bcpDiasEre = VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasGenerales;
                            else
                                bcpDiasEre = BRDCPEre*DiasEreCotizados;
                        }
                        else
                            bcpDiasEre = 0;
                    }
                    else
                        return bcpDiasEre.Value.Redondear();
                }
                else
                    bcpDiasEre = 0;

                // As with common contingencies, normalization and the partial-period shortfall run
                // only when bases apply and a regulation variation exists.
                if (AplicaBasesCotizacion() && VariacionDiasExpedienteRegulacion != null)
                {
                    bcpDiasEre = NormalizarBCPIncidencia(bcpDiasEre.Safe(), DiasEreCotizados);

                    BCPMinimaDiasEreDiferenciaTramos = GetBaseMinimaEREDiferenciaTramos(bcpDiasEre, Tarifa != null ? Tarifa.ObtenerMinimoHoraMensualDeMinimos() : 0);

                    bcpDiasEre += BCPMinimaDiasEreDiferenciaTramos; // tiene que estar después de la normalizacion porque normalizar machaca con el mínimo del tramo
                }

                return bcpDiasEre.Value.Redondear();
            }
        }

        /// <summary>
        /// Obtiene la base reguladora de Ere a partir de la obtenida en unas nóminas anteriores.
        /// </summary>
        /// <param name="variacion">Variación del ERE.</param>
        /// <param name="selector">Selector de la BRD.</param>
        private decimal? GetBaseReguladoraEre(VariacionDiaYHora variacion, Func<DatosCalculoNomina, decimal?> selector)
        {
            // Stays null unless an earlier payroll for the same file is found.
            decimal? baseReguladoraEre = null;
            // The file start date and the contract hire date must both have values; reading .Value
            // on an empty one throws InvalidOperationException.
            var fechaExpediente = variacion.FechaInicioExpedienteRegulacion.Value;
            // The lookup is skipped only when the file starts both within the hire month and
            // within the current period, where no earlier payroll for it can exist.
            if (!fechaExpediente.Between(Ficha.DatosContrato.FechaAlta.Value, Ficha.DatosContrato.FechaAlta.Value.EndOfMonth()) || !fechaExpediente.Between(FechaInicio, FechaFin))
            {
                // Payrolls are checked for a day-and-hour variation whose file start falls on the
                // same calendar day; time of day is ignored, and the first match supplies the
                // value through the selector.
                var nominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaIncidencia(fechaExpediente, 0, false);

                if (nominasAnteriores.Any())
                {
                    var nominaAnteriorExpediente = nominasAnteriores
                        .ToList().Where(x => x.DatosCalculoNomina.Variaciones != null && x.DatosCalculoNomina.Variaciones.OfType<VariacionDiaYHora>().ToList().Any(y => y.FechaInicioExpedienteRegulacion.HasValue && y.FechaInicioExpedienteRegulacion.Value.StartOfDay() == fechaExpediente.StartOfDay()))
                        .FirstOrDefault();

                    if (nominaAnteriorExpediente != null)
                        baseReguladoraEre = selector(nominaAnteriorExpediente.DatosCalculoNomina);
                }
            }

            return baseReguladoraEre;
        }

        /// <summary>
        /// Base de retenciones por contigencias comunes definida en el expediente de regulación.
        /// </summary>
        public decimal? BRDCCEre
        {
            // The value is cached in brdCCEre. It is computed only when a regulation variation
            // exists, and stays null, recomputed on each read, when no source applies.
            get
            {
                if (!brdCCEre.HasValue)
                {
                    if (VariacionDiasExpedienteRegulacion != null)
                    {
                        // The daily base comes from the file total divided by contributed days,
                        // with 0 days treated as 1; for example 1500 over 30 days gives 50.
                        if (VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasComunes > 0) // directamente de las lineas del expediente
                            brdCCEre = VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasComunes / (DiasEreCotizados == 0 ? 1 : DiasEreCotizados);
                        else if (VariacionDiasExpedienteRegulacion.BaseReguladoraDiariaEnfermedad > 0)
                            brdCCEre = VariacionDiasExpedienteRegulacion.BaseReguladoraDiariaEnfermedad;
                        else if (VariacionDiasExpedienteRegulacion.FechaInicioExpedienteRegulacion != null)
                        {
                            // This path also needs a file start date; the daily base paid in an
                            // earlier payroll for the same file is reused first.
                            brdCCEre = GetBaseReguladoraEre(VariacionDiasExpedienteRegulacion, x => x.BRDCCEre);

                            if (brdCCEre == null)
                            {
                                // Failing that, the daily base is the total BCC of earlier
                                // payrolls divided by their total contributed days, so 3000 over
                                // 60 days gives 50; 0 days gives 0.
                                var nominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaIncidencia(VariacionDiasExpedienteRegulacion.FechaInicioExpedienteRegulacion.Value, 6, false);
                                if (nominasAnteriores.Any())
                                {
                                    decimal sumaBCC = 0, sumaDias = 0;
                                    sumaBCC = nominasAnteriores.Sum(x => x.BCC);
                                    sumaDias = nominasAnteriores.Sum(x => x.DiasCotizados);
                                    if (sumaDias > 0)
                                    {
                                        brdCCEre = (sumaBCC / sumaDias).Redondear();
                                        // Because && binds tighter than ||, this normalizes
                                        // full-time non-training workers, and any worker when
                                        // contributions use real workdays.
                                        if (!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha) || EsCalculoCotizacionJornadasReales)
                                            brdCCEre = NormalizarBRDCC(brdCCEre.Safe());
                                    }
                                    else
                                        brdCCEre = 0;
                                }
                                else
                                {
                                    // With no earlier payrolls, a payroll is simulated without
                                    // variations and its normalized base is divided by its
                                    // contributed days; this result is not normalized again.
                                    var isPlanFunerario = true;
                                    var isTopeMinimoTramo = true;
                                    DateTime? fechaExpediente = null;
                                    var nominaSimulada = CalcularNominaSimuladaSinVariaciones(this, isPlanFunerario, isTopeMinimoTramo, fechaExpediente, null, true);
                                    brdCCEre = (nominaSimulada.BCCNormalizada / nominaSimulada.DiasCotizados).Redondear();
                                }
                            }
                            else if (!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha) || EsCalculoCotizacionJornadasReales)
                                brdCCEre = NormalizarBRDCC(brdCCEre.Safe());
                        }
                    }

                }

                // A null base stays null; otherwise the cached value is returned rounded.
                return brdCCEre?.Redondear();
            }
        }
    }
}
