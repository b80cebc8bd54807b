#region
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Variables de IT

        /// <summary>
        /// Base calculada por completo para la baja por enfermedad común o accidente
        /// </summary>
        public decimal BcpEnfermedadComunAccidenteNoLaboral
        {
            get
            {
                // Without an IT calculation, every IT base in this region reads as 0.
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCPEnfermedadComunAccidenteNoLaboral;
            }
        }

        /// <summary>
        /// Base calculada por completo para la baja de accidente laboral
        /// </summary>
        public decimal BCPAccidenteLaboral
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCPAccidenteLaboral;
            }
        }

        /// <summary>
        /// Base calculada por completo para la baja por riesgo de embarazo
        /// </summary>
        public decimal BCCRiesgoEmbarazo
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCCRiesgoEmbarazo;
            }
        }

        /// <summary>
        /// Base calculada por completo para la baja por maternidad/paternidad
        /// </summary>
        public decimal BCCMaternidadPaternidad
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCCMaternidadPaternidad;
            }
        }

        /// <summary>
        /// Base calculada por completo para la baja por maternidad/paternidad
        /// </summary>
        public decimal BCPMaternidadPaternidad
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCPMaternidadPaternidad;
            }
        }

        /// <summary>
        /// Base calculada por completo para la baja por riesgo de embarazo
        /// </summary>
        public decimal BCPRiesgoEmbarazo
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCPRiesgoEmbarazo;
            }
        }

        /// <summary>
        ///   Base calculada por completo sin normalizar.
        /// </summary>
        public decimal BCP { get; protected set; }

        /// <summary>
        ///   Base de accidente y enfermedad
        /// </summary>
        public virtual decimal BCPTotal
        {
            get
            {
                if (CalculoPrestacionesIT != null)
                {
                    // The IT benefit base for days in alta is added to the normalised base, and
                    // the sum is capped by the monthly BAT limit. For example, 4000 + 1000 with a
                    // 4500 limit gives 4500. When PorcentajesCotizacion is null, no cap is
                    // applied.
                    var bcpTotal
                        = BCPNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;

                    if (PorcentajesCotizacion != null && bcpTotal > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                    {
                        bcpTotal = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                    }

                    return bcpTotal;
                }

                // Without an IT calculation, the normalised base is returned uncapped.
                return BCPNormalizada;
            }
        }

        /// <summary>
        ///   Base de Desempleo
        /// </summary>
        public virtual decimal BaseDesempleoTotal
        {
            get
            {
                if (CalculoPrestacionesIT != null)
                {
                    // Unemployment uses the same IT addition and the same BAT cap as BCPTotal.
                    var desempleoTotal
                        = BaseDesempleoNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;

                    if (PorcentajesCotizacion != null && desempleoTotal > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                    {
                        desempleoTotal = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                    }

                    return desempleoTotal;
                }

                return BaseDesempleoNormalizada;
            }
        }

        /// <summary>
        ///   Base de Formación Profesional
        /// </summary>
        public virtual decimal BaseFormacionProfesionalTotal
        {
            get
            {
                if (CalculoPrestacionesIT != null)
                {
                    // Vocational training also adds the IT base and is capped by the BAT limit.
                    var desempleoTotal
                        = BaseFormacionProfesionalNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;

                    if (PorcentajesCotizacion != null && desempleoTotal > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                    {
                        desempleoTotal = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                    }

                    return desempleoTotal;
                }

                return BaseFormacionProfesionalNormalizada;
            }
        }

        /// <summary>
        ///   Base de Fogasa
        /// </summary>
        public virtual decimal BaseFogasaTotal
        {
            get
            {
                if (CalculoPrestacionesIT != null)
                {
                    // FOGASA follows the same pattern: the IT base is added and the BAT limit is
                    // the cap.
                    var fogasaTotal
                        = BaseFogasaNormalizada + CalculoPrestacionesIT.BCPIncapacidadTemporalPorDiasEnAlta;

                    if (PorcentajesCotizacion != null && fogasaTotal > PorcentajesCotizacion.LimiteMaximoMensualBAT)
                    {
                        fogasaTotal = PorcentajesCotizacion.LimiteMaximoMensualBAT;
                    }

                    return fogasaTotal;
                }

                return BaseFogasaNormalizada;
            }
        }

        /// <summary>
        ///   Base calculada por completo para la incapacidad temporal
        /// </summary>
        public decimal BCCIncapacidadTemporal
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }
                return CalculoPrestacionesIT.BCCIncapacidadTemporal;
            }
        }

        /// <summary>
        ///   Base calculada por completo de la incapacidad temporal 
        /// </summary>
        public decimal BCPIncapacidadTemporal
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                {
                    return 0;
                }

                return CalculoPrestacionesIT.BCPIncapacidadTemporal;
            }
        }

        /// <summary>
        ///   Base calculada por completo normalizada.
        /// </summary>
        public decimal BCPNormalizada { get; protected set; }

        /// <summary>
        ///   Límite máximo CC, para las base de Accidente y Enfermedad, Desempleo y Fondo de garantía salarial
        /// </summary>
        public virtual decimal LimiteMaximoMensualBAT
        {
            // Unlike the Total bases, this getter does not check PorcentajesCotizacion for null.
            get { return PorcentajesCotizacion.LimiteMaximoMensualBAT; }
        }

        #endregion

        /// <summary>
        ///   Contiene conceptos salariales especiales.
        /// </summary>
        public bool HasConceptosSalarialesEspeciales
        {
            get
            {
                return ConceptosSalarialesEspeciales != null && ConceptosSalarialesEspeciales.Count() > 0;
            }
        }

        /// <summary>
        ///   Conceptos Salariales del trabajador , Grupos M y P
        /// </summary>
        public IList<ConceptoSalarialTrabajador> ConceptosSalarialesTrabajador
        {
            get
            {
                return conceptosSalarialesTrabajador;
            }
            set
            {
                // Setting the worker concepts also replaces ConceptosSalariales. Any list assigned
                // earlier through ConceptosSalariales is lost, so assign that one afterwards if it
                // must differ.
                conceptosSalarialesTrabajador = value;
                conceptosSalariales = value;
            }
        }

        /// <summary>
        ///   Conceptos Salariales del trabajador, salariales y no salariales
        /// </summary>
        public virtual IList<ConceptoSalarialTrabajador> ConceptosSalariales
        {
            get { return conceptosSalariales; }
            set { conceptosSalariales = value; }
        }

        /// <summary>
        ///   Obtiene los conceptos salariales salariales y no salariales junto con los informativos. Para utilizarlo en la exportación de mes a mes a sqlserver
        /// </summary>
        public IList<ConceptoSalarialTrabajador> ConceptosSalarialesEInformativos
        {
            get
            {
                var lista = new List<ConceptoSalarialTrabajador>();
                // AddRange throws if ConceptosSalariales is null.
                lista.AddRange(ConceptosSalariales);

                // The null check is on ConceptosSalarialesTrabajador, but the informative items
                // are read from Ficha.DatosConceptosSalariales.
                if (ConceptosSalarialesTrabajador != null)
                {
                    lista.AddRange(Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoInformativoTrabajadorOrCentro));
                }

                return lista;
            }
        }

        /// <summary>
        ///   Obtiene los conceptos de(tabla conceptos salariales) con paguEnEspecieTrabajador o pagoEnEspecieCentro
        /// </summary>
        public IList<ConceptoSalarialTrabajador> ConceptosPagoEnEspecie
        {
            get
            {
                // A null concept list yields a new empty list, so callers can enumerate without
                // checking.
                return ConceptosSalariales == null
                           ? new List<ConceptoSalarialTrabajador>()
                           : ConceptosSalariales.Where(x => x.PagoEnEspecieTrabajadorOrCentro).ToList();
            }
        }

        /// <summary>
        ///   Obtiene los conceptos de(tabla conceptos salariales) con especiesLiquidasTrabajador o especiesLiquidasCentro
        /// </summary>
        public IList<ConceptoSalarialTrabajador> ConceptosEspeciesLiquidas
        {
            get
            {
                return ConceptosSalariales == null
                           ? new List<ConceptoSalarialTrabajador>()
                           : ConceptosSalariales.Where(x => x.EspeciesLiquidasTrabajadorOrCentro).ToList();
            }
        }

        private IList<ConceptoSalarialTrabajador> ConceptosRoI { get; set; }

        public IList<ConceptoSalarialTrabajador> ConceptosN { get; private set; }

        public IList<ConceptoSalarialTrabajador> ConceptosJ { get; private set; }

        internal IList<ConceptoSalarialTrabajador> ConceptosOoU { get; set; }

        private IList<ConceptoSalarial> ConceptosVariaciones { get; set; }

        public IList<ConceptoSalarial> ConceptosEspecialesPorEspecie { get; set; }

        private IList<ConceptoSalarial> ConceptosHorasExtraEstructuralesVariaciones
        {
            get
            {
                var lista = new List<ConceptoSalarial>();

                // Without variation concepts, an empty list is returned. Only concepts whose flag
                // is explicitly true are taken; null counts as false.
                if (ConceptosVariaciones == null)
                {
                    return lista;
                }

                return ConceptosVariaciones
                    .Where(x => x.HorasExtraEstructurales.HasValue && x.HorasExtraEstructurales.Value)
                    .ToList();
            }
        }

        //Horas extra estructurales del trabajador
        private IList<ConceptoSalarialTrabajador> ConceptosHorasExtraEstructuralesTrabajador
        {
            get
            {
                var lista = new List<ConceptoSalarialTrabajador>();
                if (ConceptosSalariales == null)
                {
                    return lista;
                }

                return ConceptosSalariales
                    .Where(x => x.HorasExtraEstructuralesTrabajadorOrCentro)
                    .ToList();
            }
        }

        private IList<ConceptoSalarial> ConceptosHorasExtraNormalesVariaciones
        {
            get
            {
                IList<ConceptoSalarial> lista = new List<ConceptoSalarial>();
                if (ConceptosVariaciones == null)
                {
                    return lista;
                }

                return ConceptosVariaciones
                    .Where(x => x.HorasExtraNormales.HasValue && x.HorasExtraNormales.Value).ToList();
            }
        }

        public IList<ConceptoSalarial> ConceptosHorasExtraNormalesYEstructuralesVariaciones
        {
            get
            {
                IList<ConceptoSalarial> lista = new List<ConceptoSalarial>();
                if (ConceptosVariaciones == null)
                {
                    return lista;
                }

                // A concept flagged as both normal and structural overtime appears once, since
                // this is a single filter rather than a union of lists.
                return ConceptosVariaciones
                    .Where(x => (x.HorasExtraNormales.HasValue && x.HorasExtraNormales.Value)
                                ||
                                (x.HorasExtraEstructurales.HasValue && x.HorasExtraEstructurales.Value))
                    .ToList();
            }
        }

        public decimal ImporteHorasExtraNormalesYEstructurales
        {
            get
            {
                var importe = 0.0M;
                //Solo los que cotizan por contingencias profesionales
                var lista = ConceptosHorasExtraNormalesYEstructuralesVariaciones.Where(x => x.ContingenciasProfesionales.HasValue && x.ContingenciasProfesionales.Value).ToList();
                if (lista != null && lista.Count > 0)
                {
                    importe = CalcularImporteConceptosAdicionales(lista);
                }
                return importe;
            }
        }

        private IList<ConceptoSalarialTrabajador> ConceptosHorasExtraNormalesTrabajador
        {
            get
            {
                var lista = new List<ConceptoSalarialTrabajador>();
                if (ConceptosSalariales == null)
                {
                    return lista;
                }

                return ConceptosSalariales
                    .Where(x => x.HorasExtraNormalesTrabajadorOrCentro).ToList();
            }
        }

        public IList<ConceptoSalarialTrabajador> ConceptosAsuntosPropios
        {
            get
            {
                return ConceptosSalariales == null
                    ? new List<ConceptoSalarialTrabajador>()
                    : ConceptosSalariales.Where(x => x.AfectaAsuntosPropiosTrabajadorOrCentro).ToList();
            }
        }

        public IList<ConceptoSalarialTrabajador> ConceptosVacacionesPeriodo
        {
            get
            {
                return ConceptosSalariales == null
                           ? new List<ConceptoSalarialTrabajador>()
                           : ConceptosSalariales.Where(x => x.AfectaDiasVacacionesTrabajadorOrCentro).ToList();
            }
        }

        public bool TieneConceptosRoI
        {
            get
            {
                // A null list is treated as having no concepts.
                if (ConceptosRoI == null)
                {
                    return false;
                }
                return ConceptosRoI.Count > 0;
            }
        }
        public bool TieneConceptosN
        {
            get
            {
                if (ConceptosN == null)
                {
                    return false;
                }
                return ConceptosN.Count > 0;
            }
        }
        public bool TieneConceptosOoU
        {
            get
            {
                if (ConceptosOoU == null)
                {
                    return false;
                }
                return ConceptosOoU.Count > 0;
            }
        }

        #region Dias del mes

        /// <summary>
        ///   Callculo de los días de meses (DiasMes) para Bases
        /// </summary>
        public virtual decimal DiasMesBases
        {
            get { return DiasMes; }
        }

        /// <summary>
        /// Número de días del mes a calcular
        /// </summary>
        public decimal DiasMes { get; private set; }

        #endregion

        /// <summary>
        /// Recupera los días que componen la base de cálculo (parte de días devengados del mes y en caso de 
        /// ir de alta o baja, sustituye parte de esos días por los días naturales entre las fechas de entrada o de salida
        /// </summary>
        /// <returns>Número de días laborables de la base de cálculo</returns>
        public decimal DiasDevengados
        {
            get
            {
                // A devengados variation overrides the value derived from active days.
                if (VariacionDiasDevengados != null)
                {
                    return VariacionDiasDevengados.TotalDias;
                }
                return ObtenerDiasDevengados(DiasActivos);
            }
        }

        /// <summary>
        /// Número de días naturales que se tienen en cuenta para la base de cotización (góricamente puede ser
        /// igual o mayor que los días devengados)
        /// </summary>
        public decimal DiasCotizados
        {
            get
            { 
                // The baja, IT and adjusted days that the alta branch subtracted are added back
                // here. In the default branch this yields DiasActivos, unless the clamp to 0 took
                // effect.
                return DiasCotizadosAlta + (DiasBajaCotizados + DiasBajaCotizadosIT + DiasAjustadosEnBaja);
            }
        }

        public decimal DiasBajaCotizadosIT { get; set; }

        /// <summary>
        /// Número de días que se ha trabajado en la base de cálculo
        /// </summary>
        /// <returns>Número de días que forman parte de la base de cálculo, natural y laborables</returns>
        public decimal DiasCotizadosAlta
        {
            get
            {
                // A variation of contributed days replaces the derived calculation.
                // DiasBajaCotizados is subtracted here, as in every other branch.
                if (VariacionDiasCotizados != null)
                {
                    //Si son días completo hay que truncar, porque quitamos la parte decimal correspondiente a las horas.
                    //Los días BaAc sí se cogen enteros, no se calculan por horas.
                    return Decimal.Truncate(VariacionDiasCotizados.TotalDias) - DiasBajaCotizados;
                }

                // Agrarian regime with real-worked-days variation: DiasAjustadosEnBaja is not
                // subtracted here, and there is no floor at zero, so the result can be negative.
                if (EsCalculoNominaRegimenAgrario && VariacionDiasJornadasRealesPracticas != null)
                {
                    return DiasActivos - DiasBajaCotizados - DiasBajaCotizadosIT;
                }

                // Example: 30 active days - 5 baja - 0 IT - 2 adjusted = 23. When the subtractions
                // exceed the active days, the result is clamped to 0.
                var diasCotizados =
                    DiasActivos - DiasBajaCotizados - DiasBajaCotizadosIT - DiasAjustadosEnBaja;
                if (diasCotizados < 0)
                {
                    return 0;
                }

                return diasCotizados;
            }
        }

        /// <summary>
        ///   Calcula los días cotizados en base a los períodos relacionados con la baja
        /// </summary>
        /// <returns>Días que se pagan de más o de menos sobre una baja</returns>
        internal decimal DiasAjustadosEnBaja
        {
            get
            {
                if (PeriodosCalculo == null)
                {
                    return decimal.Zero;
                }
                // Only the first period flagged AjustadoA30Dias is used; any later flagged periods
                // are ignored.
                var period = PeriodosCalculo.FirstOrDefault(x => x.AjustadoA30Dias);

                if (period == null)
                {
                    return decimal.Zero;
                }
                // Periods of alta and salarios de tramitación contribute no adjustment, so only
                // the other flagged periods can move the contributed days.
                if (period.EsPeriodoDeAlta)
                {
                    return decimal.Zero;
                }
                if (period.EsSalariosTramitacion)
                {
                    return decimal.Zero;
                }

                if (period.Variacion != null)
                {
                    // With a partial IT, only that percentage of the adjustment days counts. For
                    // example, 2 adjustment days at 50 % gives 2 * 50 / 100 = 1 day. A percentage
                    // of 0 falls through to the full DiasDeAjuste.
                    if ((period.Variacion is VariacionPeriodoIT) && ((VariacionPeriodoIT)period.Variacion).PorcentajeITParcial > 0)
                    {
                        return (period.DiasDeAjuste * ((VariacionPeriodoIT)period.Variacion).PorcentajeITParcial) / 100;
                    }
                    if (period.Variacion is VariacionDiaYHora)
                    {
                        if (period.EsPeriodoDeEREParcial)
                        {
                            // The ERE percentage is applied as a fraction, not divided by 100.
                            // With a partial tramo, the two terms add up to the whole
                            // DiasDeAjuste. Without one, only the ERE share is returned, e.g. 2
                            // days * 0.4 = 0.8.
                            var porcentajeEre = GetPorcentajeEreParcial(period.FechaInicio, period.FechaFin);
                            return ((period.DiasDeAjuste * porcentajeEre) + (period.VariacionTramoParcial != null ? (period.DiasDeAjuste * (1 - porcentajeEre)) : 0));
                        }
                        if (period.EsPeriodoDeERETotal)
                        {
                            // The rounding is applied only to the partial-tramo share, not to the
                            // first term.
                            var porcentajeMaternidadPaternidadParcial = GetPorcentajeMaternidadPaternidadParcialTrabajado(period);
                            return (period.DiasDeAjuste * porcentajeMaternidadPaternidadParcial) + (period.VariacionTramoParcial != null ? (period.DiasDeAjuste * (1 - porcentajeMaternidadPaternidadParcial)).Redondear() : 0);
                        }
                    }
                }

                // This is reached when the variation is null or of another type, or when a
                // VariacionDiaYHora period is neither partial nor total ERE. The full DiasDeAjuste
                // is then returned.
                return period.DiasDeAjuste;
            }
        }

        public bool EsUltimoPeriodoDeAlta(DateTime fechaInicio, DateTime fechaFin)
        {
            if (PeriodosCalculo == null)
            {
                return false;
            }

            // The periods are ordered by start date so that LastOrDefault picks the latest
            // alta-type period, which also counts partial ERE or IT alta. Both dates must match
            // exactly.
            var ultimoPeriodoDeAlta = PeriodosCalculo
                .OrderBy(x => x.FechaInicio)
                .LastOrDefault(x => x.EsPeriodoDeAlta || x.EsPeriodoDeEREParcialAlta || x.EsPeriodoDeITParcialAlta);
            if (ultimoPeriodoDeAlta != null && ultimoPeriodoDeAlta.FechaInicio == fechaInicio && ultimoPeriodoDeAlta.FechaFin == fechaFin)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Número de días activos que se ha trabajado en el mes a calcular
        /// </summary>
        public decimal DiasActivos
        {
            get
            {
                // An unset value reads as 0.
                if (!diasActivos.HasValue)
                {
                    return 0;
                }
                return diasActivos.Value;
            }
            private set
            {
                // Assigning the same value again is a no-op.
                if (diasActivos.HasValue && diasActivos.Value == value)
                {
                    return;
                }
                diasActivos = value;
            }
        }

        /// <summary>
        ///   Número de días devengados que se ha trabajado en el mes a calcular ,para paga extra
        /// </summary>
        public decimal DiasActivosPagaExtra
        {
            get
            {
                if (!diasActivosPagaExtra.HasValue)
                {
                    return 0;
                }
                return diasActivosPagaExtra.Value;
            }
            private set
            {
                if (diasActivosPagaExtra.HasValue && diasActivosPagaExtra.Value == value)
                {
                    return;
                }
                diasActivosPagaExtra = value;
            }
        }

        /// <summary>
        /// Número de días que se ha trabajado en el mes a calcular. Se utiliza en determinados
        /// cálculos para tener el número de días devengados del mes y en caso de ir de alta o de baja
        /// sustituye parte estos días por el número de días natural que hay entre las fecha de entrada
        /// o de salida indicadas en el contratos
        /// </summary>
        public decimal DiasTrabajados { get; private set; }

        /// <summary>
        ///   Número de domingos de un mes entre la fecha de inicio y fin de cálculo
        /// </summary>
        public int TotalDomingos { get; private set; }

        /// <summary>
        ///   Número de festivos de un mes entre la fecha de inicio y fin de cálculo
        /// </summary>
        public int TotalFestivos { get; private set; }

        /// <summary>
        ///   Número de días de baja devengados que se ha trabajado en el mes a calcular
        /// </summary>
        public decimal DiasBajaDevengados { get; private set; }

        /// <summary>
        ///   Número de días laborales de un mes entre la fecha de inicio y la fin de cálculo
        ///   Resulta de restar al número de días devengados los festivos y domingos de baja que tenga.
        ///   Si es alta-baja resulta de restar los festivos y domingos del periodo correspondiente
        /// </summary>
        public decimal DiasLaborales
        {
            get
            {
                // Holidays and Sundays falling within a baja are added back, because the totals
                // subtract them too. For example, 30 - 4 - 1 + 1 = 26. A negative result is
                // clamped to 0.
                decimal calDias = DiasDevengados - (decimal)TotalDomingos - (decimal)TotalFestivos + FestivosDeBaja;
                if (calDias < 0)
                {
                    return 0;
                }
                return calDias;
            }
        }

        /// <summary>
        ///   Días devengados teniendo en cuenta los festivos. Para cálculo de Plus Jornada Partida
        /// </summary>
        public decimal DiasDevengadosLaborables
        {
            get
            {
                // The variation's total is returned as is, without subtracting the holidays of the
                // baja.
                if (VariacionDiasDevengados != null)
                {
                    return VariacionDiasDevengados.TotalDias;
                }
                return DiasDevengados - FestivosDeBaja;
            }
        }

        /// <summary>
        ///   Días ere devengados en las conciliaciones mensuales
        /// </summary>
        public decimal DiasEreDevengados
        {
            get { return DiasEreTotalDevengados + DiasEreParcialDevengados; }
        }

        /// <summary>
        ///   Días ere a pagar en las conciliaciones mensuales
        /// </summary>
        public decimal DiasEre
        {
            get { return DiasEreTotal + DiasEreParcial; }
        }

        /// <summary>
        ///   Días ere cotizados en las conciliaciones mensuales
        /// </summary>
        public decimal DiasEreCotizados
        {
            // Paid ERE days plus the days adjusted within the ERE.
            get { return DiasEre + DiasAjustadosEnEre; }
        }
    }
}
