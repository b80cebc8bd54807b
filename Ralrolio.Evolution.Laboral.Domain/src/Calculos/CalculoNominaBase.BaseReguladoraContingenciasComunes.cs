/*
 * Works out the daily regulatory bases that a payroll calculation needs for incapacity variations
 * and for ERE days, for common contingencies (CC) and professional contingencies (CP). For an
 * incapacity variation, BRDCC and BRDCP first reuse a base already stored on an earlier payroll
 * for the same initial leave date, through GetBaseReguladora. Only when no stored base is found do
 * they rebuild it from earlier payrolls (GetBRDCC for CC). The rebuild adds the contribution bases
 * of a one-, three- or twelve-month window to arrears, bonuses and supplementary amounts, then
 * divides by the days contributed. BRDCPEre caches its result in a backing field and prefers
 * amounts carried on the ERE variation before falling back to stored, historical or simulated
 * payroll data.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using System;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Daily CP base for ERE days, computed lazily and cached in brdCPEre. Nothing is computed
        /// when the field is already set or when there is no ERE variation. A null result is not
        /// cached, so it is recomputed on the next read.
        /// </summary>
        public decimal? BRDCPEre
        {
            get
            {
                // The branches run in priority order: the CC contribution base on the variation,
                // then the daily AT base, then a historical rebuild that needs the ERE start date.
                if (brdCPEre == null && VariacionDiasExpedienteRegulacion != null)
                {
                    // Si el exp de regulación tiene BRC_CCU, es la que hay que utilizar.
                    if (VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasGenerales > 0)
                        brdCPEre = VariacionDiasExpedienteRegulacion.BaseCotizacionContigenciasGenerales / (DiasEreCotizados == 0 ? 1 : DiasEreCotizados);
                    // Si no, miramos si hay BRC_AT, también.
                    else if (VariacionDiasExpedienteRegulacion.BaseReguladoraDiariaAccidenteTrabajo > 0)
                        brdCPEre = VariacionDiasExpedienteRegulacion.BaseReguladoraDiariaAccidenteTrabajo;
                    // Ni CC ni AT. Toca calcular los "días desde el [inicio del ERE] - 180" o, si no los hay, desde el inicio del ERE.
                    // en ambos casos hay que agrupar todas las variaciones leyendo todas las variaciones "continuadas" anteriores
                    // al evento y en esas variaciones se revisa si tenían base reguladora.
                    else if (VariacionDiasExpedienteRegulacion.FechaInicioExpedienteRegulacion != null)
                    {
                        // A base already held for this ERE is reused before any payrolls are read.
                        brdCPEre = GetBaseReguladoraEre(VariacionDiasExpedienteRegulacion, d => d.BRDCPEre);
                        if (brdCPEre == null)
                        {
                            decimal brdcpModificada = 0;
                            decimal numeroDiasCotizacionModificados = 0;
                            // Reads the payrolls preceding the ERE start, passing 6 as the window
                            // argument and false as the third flag.
                            var nominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaIncidencia(VariacionDiasExpedienteRegulacion.FechaInicioExpedienteRegulacion.Value, 6, false);

                            if (nominasAnteriores.Any())
                            {
                                brdcpModificada = nominasAnteriores.Sum(x => x.BCP);
                                numeroDiasCotizacionModificados = nominasAnteriores.Sum(x => x.DiasCotizados);
                                if (numeroDiasCotizacionModificados > 0)
                                {
                                    // Pooled daily base, for example 3000 of BCP over 60
                                    // contributed days gives 50.
                                    brdCPEre = (brdcpModificada / numeroDiasCotizacionModificados).Redondear();

                                    // Precedence reads as (not part-time and not training) or
                                    // real-day contribution. A part-time contract under real-day
                                    // contribution is therefore still normalized.
                                    if (!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha) || EsCalculoCotizacionJornadasReales)
                                    {
                                        // The normalized value is cached, so later reads return it
                                        // without normalizing again.
                                        brdCPEre = NormalizarBRDCP(brdCPEre.Safe());
                                    }
                                }
                                else
                                    brdCPEre = 0;
                            }
                            else
                            {
                                // With no earlier payrolls, the ratio comes from a simulated
                                // payroll of this calculation without variations, using its
                                // normalized BCP over its contributed days.
                                var calculoBRDSimulada = CalcularNominaSimuladaSinVariaciones(this);
                                brdCPEre = (calculoBRDSimulada.BCPNormalizada / calculoBRDSimulada.DiasCotizados).Redondear();
                            }
                        }
                        else if (!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha) || EsCalculoCotizacionJornadasReales)
                        {
                            // A reused ERE base goes through the same normalization rule as a
                            // rebuilt one.
                            brdCPEre = NormalizarBRDCP(brdCPEre.Safe());
                        }
                    }
                }

                // Every non-null value is rounded on the way out, including the values taken
                // directly from the variation.
                return brdCPEre.HasValue ? brdCPEre.Value.Redondear() : brdCPEre;
            }
        }

        //==========================================================================================;
        #region Datos de una nómina "simulada" al calcular el ERE.

        public decimal BRDCCSimulada { get; set; }
        public decimal BRDCPSimulada { get; set; }

        #endregion

        /// <summary>
        /// Returns the base that an earlier payroll stored for the IT period sharing this
        /// variation's initial leave date, read through the selector. It returns null when a
        /// late-payment criterion is set, when the variation is a relapse, or when no match is
        /// found, and callers then compute the base from scratch.
        /// </summary>
        private decimal? GetBaseReguladora(VariacionPeriodoIT variacion, Func<DatosCalculoPeriodosIT, decimal> selector)
        {
            decimal? baseReguladora = null;

            if (!CriterioCalculoAtraso.HasValue)
            {
                if (variacion.Recaida.HasValue && variacion.Recaida.Value)
                    return baseReguladora;

                // Uses FechaBajaInicial whenever it is present and falls on a different day from
                // FechaBaja; otherwise it uses FechaBaja. The inner HasValue test is always true
                // at that point.
                var fechaBaja = variacion.FechaBajaInicial != null && variacion.FechaBajaInicial.Value.StartOfDay() != variacion.FechaBaja.StartOfDay() ?
                                        variacion.FechaBajaInicial.HasValue ? variacion.FechaBajaInicial.Value : variacion.FechaBaja :
                                        variacion.FechaBaja;

                // BRCC: Es necesario verificar que la fecha de baja no coincida con el comienzo de la relacion laboral
                // y que además la fecha del evento no coincida con la relacion laboral 
                if (!fechaBaja.Between(Ficha.DatosContrato.FechaAlta.Value, Ficha.DatosContrato.FechaAlta.Value.EndOfMonth()) ||
                    !fechaBaja.Between(FechaInicio, FechaFin))
                {
                    // The lookup is skipped only when the leave date falls both within the
                    // contract's first month and within the current payroll period.
                    var nominasAnterioresAlInicio = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, 0);
                    if (nominasAnterioresAlInicio.Any())
                    {
                        // Matching on FechaBajaInicial is an exact equality, time included. The
                        // first qualifying payroll in enumeration order wins.
                        var nominaNC = nominasAnterioresAlInicio.Where(x => x.DatosCalculoNomina.ImportesPeriodoIT != null &&
                            x.DatosCalculoNomina.ImportesPeriodoIT.Any(y => y.FechaBajaInicial == fechaBaja))
                            .FirstOrDefault();

                        if (nominaNC != null)
                        {
                            var periodo = nominaNC.DatosCalculoNomina.ImportesPeriodoIT.Where(y => y.FechaBajaInicial == fechaBaja).FirstOrDefault();
                            if (periodo != null)
                            {
                                baseReguladora = selector(periodo);
                            }
                        }
                    }
                }
            }

            return baseReguladora;
        }

        /*******************************************************************************************************************
        Base reguladora de la contingencia común.
        *******************************************************************************************************************/
        internal virtual decimal BRDCC(VariacionPeriodoIT variacion)
        {
            // When contribution bases do not apply, the CC base is always 0.
            if (AplicaBasesCotizacion())
            {
                var basePeriodoIT = GetBaseReguladora(variacion, x => x.BRDCC);
                if (basePeriodoIT.HasValue)
                {
                    // A stored base is normalized for full-time contracts and for the agrarian
                    // regime only.
                    if (!Ficha.EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
                    {
                        basePeriodoIT = NormalizarBRDCC(basePeriodoIT.Value);
                    }
                    return basePeriodoIT.Value;
                }
                else
                    return GetBRDCC(variacion);
            }

            return 0;
        }

        /// <summary>
        /// Picks how many months of earlier payrolls feed the CC base. The part-time test runs
        /// first, so a part-time artist who is not in the agrarian regime gets 3 months, not 12.
        /// </summary>
        public int GetNumMesesNominasAnterioresAlInicioDeLaBaja(Ficha ficha)
        {
            int numeroMesesNominasAnterioresAlInicioDeLaBaja = 0;

            // Agrarian part-time only gets the three-month window when it contributes by real
            // days.
            if (ficha.EsCalculoTiempoParcial && (!ficha.HasRegimenAgrario || ficha.EsCotizacionPorJornadasReales)) // (Asana 1203047609626047)
            {
                numeroMesesNominasAnterioresAlInicioDeLaBaja = 3;
            }
            else if (ficha.HasRegimenTaurinos || ficha.HasRegimenArtistas) 
            {
                numeroMesesNominasAnterioresAlInicioDeLaBaja = 12;
            }
            else 
            {
                numeroMesesNominasAnterioresAlInicioDeLaBaja = 1;
            }

            return numeroMesesNominasAnterioresAlInicioDeLaBaja;
        }

        /// <summary>
        /// Rebuilds the daily CC base from earlier payrolls. The window size, and the choice
        /// between pooled contributed days and calendar days, come from the worker's record before
        /// any working-time reduction. Returns 0 when there are no payrolls or when every
        /// contributed day was an IT day.
        /// </summary>
        private decimal GetBRDCC(VariacionPeriodoIT variacion)
        {
            var fichaAntesReduccionJornada = GetFichaAntesReduccionJornada();
            int numeroMesesNominasAnterioresAlInicioDeLaBaja = GetNumMesesNominasAnterioresAlInicioDeLaBaja(fichaAntesReduccionJornada);

            if (!fichaAntesReduccionJornada.EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
            {
                var nominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja);
                if (!nominasAnteriores.Any())
                    return 0;

                decimal baseDeCotizacion = 0;
                decimal diasCotizados = 0;
                decimal totalBCCAtrasos = 0;

                decimal  totalBCCBonus= 0;
                decimal totalBCCComplementarias = 0;
                var coeficiente = 1m;

                if (AplicaReduccionJornadaConCoeficiente())
                {
                    // Scales bases earned under reduced hours back up by the ratio of the initial
                    // part-time coefficient to the current one, each defaulting to 1000. For
                    // example, 1000 over 500 doubles the BCC.
                    coeficiente = (Ficha.DatosContrato.DatosContratoAfiliacion.CoeficienteTiempoParcialInicial ?? 1000) / (Ficha.DatosContrato.CoeficienteTiempoParcial ?? 1000);
                }
                
                baseDeCotizacion = nominasAnteriores.Sum(x => x.BCC) * coeficiente;

                diasCotizados = nominasAnteriores.Sum(x => x.DiasCotizados);
                // When all contributed days were IT days, there is no ordinary base to average.
                // This test runs before the positive-days check, so zero days with zero IT days
                // also returns 0.
                if (diasCotizados == nominasAnteriores.Sum(x => x.DiasCotizadosIT))
                    return 0;

                // In the fruit, vegetable and preserves special system, the divisor is scaled by
                // CoeficienteDiasCotizacion.
                if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                    diasCotizados *= CoeficienteDiasCotizacion;

                if (diasCotizados > 0)
                {
                    // Arrears, bonuses and supplementary payments are added only when there is no
                    // late-payment criterion or when the criterion is manual arrears.
                    if (!CriterioCalculoAtraso.HasValue || (CriterioCalculoAtraso.HasValue && CriterioCalculoAtraso.Value == CriterioDeCalculoEnum.AtrasoManual))
                    {
                        var atrasos = ObtenerAtrasosAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja);
                        if (atrasos.Any())
                        {
                            totalBCCAtrasos = atrasos.ToList().Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                        }

                        var bonus = ObtenerBonusAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja).OrderBy(x => x.FechaInicio);
                        if (bonus.Any())
                        {
                            totalBCCBonus = bonus.ToList().Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                        }

                        var complementarias = ObtenerComplementariasAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja);
                        if (complementarias.Any())
                        {
                            // Only supplementary items from high (Alta) periods count towards the
                            // base.
                            if (complementarias.Any(x => x.TipoTramo == TipoTramoEnum.Alta))
                                totalBCCComplementarias = complementarias.Where(x => x.TipoTramo == TipoTramoEnum.Alta).Sum(x => x.BCC).Safe();
                        }
                    }

                    // For example, 1800 of BCC plus 300 of arrears over 30 days gives 70.
                    decimal resultado = (baseDeCotizacion + totalBCCAtrasos + totalBCCBonus + totalBCCComplementarias) / diasCotizados;

                    // Same precedence as in BRDCPEre: normalize unless part-time or training, or
                    // whenever real-day contribution applies.
                    if (!Ficha.EsCalculoTiempoParcial && !Trabajador.EsFormacion(Ficha) || EsCalculoCotizacionJornadasReales)
                    {
                        resultado = NormalizarBRDCC(resultado);
                    }

                    return resultado;
                }
                else
                    return 0;
            }
            else
            {
                // In the part-time branch, the divisor is the calendar days of the months covered
                // rather than the contributed days, and no reduction coefficient or normalization
                // is applied.
                var nominasAnteriores = ObtenerNominasAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja)
                    .OrderBy(x => x.FechaInicio);

                if (!nominasAnteriores.Any())
                    return 0;

                decimal baseDeCotizacion = 0;
                baseDeCotizacion = nominasAnteriores.Sum(x => x.BCC);

                // For example, three months totalling 2700 of BCC over 90 calendar days gives 30.
                decimal diasCotizados = (decimal)GetDiasNaturalesMesesCalculados(nominasAnteriores);
                if (diasCotizados == nominasAnteriores.Sum(x => x.DiasCotizadosIT))
                    return 0;

                if (diasCotizados > 0)
                {
                    decimal totalBCCAtrasos = 0;

                    // Extra amounts are included here only when no late-payment criterion is set
                    // at all; manual arrears do not qualify in this branch.
                    if (!CriterioCalculoAtraso.HasValue)
                    {
                        var atrasos = ObtenerAtrasosAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja).OrderBy(x => x.FechaInicio);
                        if (atrasos.Any())
                        {
                            totalBCCAtrasos = atrasos.ToList().Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                        }

                        // En el PDF de Cotizaciones 2018  pg. 64 nuevo apartado de cálculo :;No inclusión en la base de cotización de la contingencia común 
                        // de los conceptos indicados cuando se devenguen durante períodos en que exista reducción de jornada de
                        // con suspensión tal y como desde el 2016 se detalla en el apartado 7 de la pg. 65 de Cotizaciones 2016

                        var bonus = ObtenerBonusAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja).OrderBy(x => x.FechaInicio);

                        if (bonus.Any())
                        {
                            var t = bonus.ToList().Sum(x => x.BCCEnAlta.Safe() + x.BCCIncapacidadTemporal.Safe());
                        }

                        var complementarias = ObtenerComplementariasAnterioresAlInicioDeLaBaja(variacion, numeroMesesNominasAnterioresAlInicioDeLaBaja);
                        if (complementarias.Any())
                        {
                            if (complementarias.Any(x => x.TipoTramo == TipoTramoEnum.Alta))
                                totalBCCAtrasos += complementarias.Where(x => x.TipoTramo == TipoTramoEnum.Alta).Sum(x => x.BCC).Safe();
                        }
                    }

                    if (EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
                        diasCotizados *= CoeficienteDiasCotizacion;

                    return (baseDeCotizacion + totalBCCAtrasos) / diasCotizados;
                }
                else
                    return diasCotizados;
            }
        }

        /// <summary>
        /// Returns the record in force on the day before a working-time reduction starts, so the
        /// window and branch follow the original contract. Falls back to the current record when
        /// there is no reduction or no record for that day.
        /// </summary>
        private Ficha GetFichaAntesReduccionJornada()
        {
            var ultimaFicha = Ficha;

            if(AplicaReduccionJornada)
            {
                var fichaAntesReduccion = Trabajador.GetFichaDelPeriodo(FechaInicioReduccionJornada.Value.AddDays(-1).StartOfDay(), FechaInicioReduccionJornada.Value.AddDays(-1).EndOfDay());
                if (fichaAntesReduccion != null)
                {
                    ultimaFicha = fichaAntesReduccion;
                }
            }

            return ultimaFicha;
        }

        /// <summary>
        /// Raises a daily CC base to the minimum returned by ObtenerMinimoMesCalculadoCC, and never
        /// lowers it. For example, with a minimum of 40, a base of 35 becomes 40 and a base of 50
        /// stays 50.
        /// </summary>
        public virtual decimal NormalizarBRDCC(decimal brdcc)
        {          
            var minimo = ObtenerMinimoMesCalculadoCC(decimal.One);
            if (brdcc < minimo)
            {
                brdcc = minimo;
            }

            return brdcc;
        }

        /*******************************************************************************************************************
        Base reguladora de accidente de trabajo.
        *******************************************************************************************************************/
        //***************************************************************************************************************;
        #region AT (CC)
        //BASE REGULADORA (BRAT)old BASE REGULADORA DIARIA (BRDAT)
        internal virtual decimal BRDCP(VariacionPeriodoIT variacion)
        {
            // The CP counterpart of BRDCC: the same stored-base lookup and the same normalization
            // condition, with the rebuild delegated to GetBRDCP.
            if (AplicaBasesCotizacion())
            {
                var basePeriodoIT = GetBaseReguladora(variacion, x => x.BRDCP);
                if (basePeriodoIT.HasValue)
                {
                    if (!Ficha.EsCalculoTiempoParcial || EsCalculoNominaRegimenAgrario)
                    {
                        basePeriodoIT = NormalizarBRDCP(basePeriodoIT.Value);
                    }

                    return basePeriodoIT.Value;
                }
                else
                    return GetBRDCP(variacion);
            }

            return 0;
        }
        #endregion
    }
}
