/*
 * Derives the day and hour counters of a payroll calculation on each read, from two sources:
 * optional variation objects held in properties, and the first entry of PeriodosCalculo whose
 * AjustadoA30Dias is true. Day counters for ERE, absenteeism and unpaid leave look up that
 * adjusted period and return its DiasDeAjuste, scaled or zeroed by the period's flags and by its
 * variation's type. Most day and hour counters return a variation's TotalDias or TotalHoras when
 * that variation is set, and zero or a derived value otherwise. Derived values subtract leave from
 * the worked totals and are floored at zero. The variation properties and the backing fields are
 * only read here, so each result reflects whatever was assigned to them before the read.
 */
#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Domain.Calculos {
    
    
    public abstract partial class CalculoNominaBase : Ralrolio.Evolution.Laboral.Domain.Business.Interfaces.ICalculoNomina {
        
        /// <summary>
        /// Returns the ERE share of the adjustment days of the first period adjusted to 30 days. It
        /// returns zero when there are no periods, no adjusted period, the period is an alta or
        /// salarios de tramitación, its variation is missing or not a VariacionDiaYHora, or neither
        /// ERE flag is set. The partial flag is tested first, so a period flagged both partial and
        /// total takes the partial branch.
        /// </summary>
        public decimal DiasAjustadosEnEre {
            get {
                if ((this.PeriodosCalculo == null)) {
                    return decimal.Zero;
                }
                // Only the first adjusted period is considered; FirstOrDefault yields null when
                // none matches, which the next check turns into zero.
                Ralrolio.Evolution.Laboral.Domain.Calculos.PeriodoCalculoNomina periodoajustado = System.Linq.Enumerable.FirstOrDefault(this.PeriodosCalculo, (x) => 
                        (x.AjustadoA30Dias == true));
                if ((periodoajustado == null)) {
                    return decimal.Zero;
                }
                if (periodoajustado.EsPeriodoDeAlta) {
                    return decimal.Zero;
                }
                if (periodoajustado.EsSalariosTramitacion) {
                    return decimal.Zero;
                }
                if ((periodoajustado.Variacion != null)) {
                    if ((periodoajustado.Variacion is Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora)) {
                        if (periodoajustado.EsPeriodoDeEREParcial) {
                            // The percentage is taken over the period's own start and end dates,
                            // and the result is scaled by the period's adjustment days.
                            decimal porcentajeEreParcial = this.GetPorcentajeEreParcial(periodoajustado.FechaInicio, periodoajustado.FechaFin, null);
                            return (periodoajustado.DiasDeAjuste * porcentajeEreParcial);
                        }
                        if (periodoajustado.EsPeriodoDeERETotal) {
                            // A total ERE period scales its adjustment days by the worked
                            // percentage that GetPorcentajeMaternidadPaternidadParcialTrabajado
                            // returns for this period.
                            decimal porcentajeMaternidadPaternidadParcialTrabajado = this.GetPorcentajeMaternidadPaternidadParcialTrabajado(periodoajustado);
                            return (periodoajustado.DiasDeAjuste * porcentajeMaternidadPaternidadParcialTrabajado);
                        }
                    }
                }
                return decimal.Zero;
            }
        }
        
        /// <summary>
        /// Returns the worked part of the adjusted period's adjustment days. It uses the same
        /// guards as DiasAjustadosEnEre, but every case that falls through returns the full
        /// DiasDeAjuste. These cases are a missing variation, a variation that is not a
        /// VariacionDiaYHora, and no ERE flag. A total ERE period returns zero.
        /// </summary>
        public decimal DiasAjustadosEnEreTrabajado {
            get {
                if ((this.PeriodosCalculo == null)) {
                    return decimal.Zero;
                }
                Ralrolio.Evolution.Laboral.Domain.Calculos.PeriodoCalculoNomina periodoajustado = System.Linq.Enumerable.FirstOrDefault(this.PeriodosCalculo, (x) => 
                        (x.AjustadoA30Dias == true));
                if ((periodoajustado == null)) {
                    return decimal.Zero;
                }
                if (periodoajustado.EsPeriodoDeAlta) {
                    return decimal.Zero;
                }
                if (periodoajustado.EsSalariosTramitacion) {
                    return decimal.Zero;
                }
                if ((periodoajustado.Variacion != null)) {
                    if ((periodoajustado.Variacion is Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora)) {
                        if (periodoajustado.EsPeriodoDeEREParcial) {
                            // Keeps only the variation days that fall inside the period, with both
                            // bounds inclusive, and whose Cantidad is below 100. A day at 100 or
                            // more is left out of the average.
                            System.Collections.Generic.IEnumerable<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DiaVariacion> dias = System.Linq.Enumerable.Where(((Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora)(periodoajustado.Variacion)).Dias, (x) => (x.Cantidad < 100) && (periodoajustado.FechaInicio <= x.Fecha) && (x.Fecha <= periodoajustado.FechaFin));
                            // Averages Cantidad over the kept days, or uses zero when none are
                            // kept, which avoids dividing by a zero count. Example: days with
                            // Cantidad 40 and 60 give horasEre 50.
                            decimal horasEre = ((System.Linq.Enumerable.Count(dias) > 0) ? (System.Linq.Enumerable.Sum(dias, (x) => x.Cantidad) / System.Linq.Enumerable.Count(dias)) : decimal.Zero);
                            // Treats the average as the ERE percentage and keeps the rest. With
                            // DiasDeAjuste 2 and horasEre 50, the result is 2 × 50 / 100 = 1. With
                            // no kept days, horasEre is 0 and the full DiasDeAjuste is returned.
                            return ((periodoajustado.DiasDeAjuste * (100 - horasEre)) / 100);
                        }
                        if (periodoajustado.EsPeriodoDeERETotal) {
                            return decimal.Zero;
                        }
                    }
                }
                return periodoajustado.DiasDeAjuste;
            }
        }
        
        /// <summary>
        /// These four ERE counters are plain stored values with public setters and no validation or
        /// derivation here.
        /// </summary>
        public decimal DiasEreTotalDevengados { get; set; }
        
        public decimal DiasEreParcialDevengados { get; set; }
        
        public decimal DiasEreTotal { get; set; }
        
        public decimal DiasEreParcial { get; set; }
        
        /// <summary>
        /// The base-mínima days are the sum of two parts, absenteeism and unpaid leave. Each part
        /// adds its variation days to the adjustment days of the adjusted period.
        /// </summary>
        public decimal DiasCotizadosBaseMinima {
            get {
                return (this.DiasCotizadosBaseMinimaAbsentismo + this.DiasCotizadosBaseMinimaPermisoNoRetribuido);
            }
        }
        
        public decimal DiasCotizadosBaseMinimaAbsentismo {
            get {
                return (this.DiasAbsentismo + this.DiasAjustadosEnAbsentismo);
            }
        }
        
        public decimal DiasCotizadosBaseMinimaPermisoNoRetribuido {
            get {
                return (this.DiasPermisoNoRetribuido + this.DiasAjustadosEnPermisoNoRetribuido);
            }
        }
        
        /// <summary>
        /// Returns the adjusted period's DiasDeAjuste only when its variation is a
        /// VariacionDiaYHora of type DiasAbstencion. In every other case, including no periods or
        /// no adjusted period, it returns zero.
        /// </summary>
        public decimal DiasAjustadosEnAbsentismo {
            get {
                decimal result = default(decimal);
                if ((this.PeriodosCalculo == null)) {
                    return result;
                }
                Ralrolio.Evolution.Laboral.Domain.Calculos.PeriodoCalculoNomina periodoajustado = System.Linq.Enumerable.FirstOrDefault(this.PeriodosCalculo, (x) => 
                        (x.AjustadoA30Dias == true));
                if ((periodoajustado == null)) {
                    return result;
                }
                // The && short-circuits, so the cast to VariacionDiaYHora runs only after the type
                // test has passed. A null variation fails the is test.
                if (((periodoajustado.Variacion is Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora) 
                            && ((Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora)(periodoajustado.Variacion)).Tipo == Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.TipoDiaYHoraEnum.DiasAbstencion))
                 {
                    return periodoajustado.DiasDeAjuste;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Mirrors DiasAjustadosEnAbsentismo but matches type DiasPermisoNoRetribuido. Both read
        /// the same first adjusted period, so at most one of the two returns a nonzero value for
        /// it.
        /// </summary>
        public decimal DiasAjustadosEnPermisoNoRetribuido {
            get {
                decimal result = default(decimal);
                if ((this.PeriodosCalculo == null)) {
                    return result;
                }
                Ralrolio.Evolution.Laboral.Domain.Calculos.PeriodoCalculoNomina periodoajustado = System.Linq.Enumerable.FirstOrDefault(this.PeriodosCalculo, (x) => 
                        (x.AjustadoA30Dias == true));
                if ((periodoajustado == null)) {
                    return result;
                }
                if (((periodoajustado.Variacion is Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora) 
                            && ((Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora)(periodoajustado.Variacion)).Tipo == Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.TipoDiaYHoraEnum.DiasPermisoNoRetribuido))
                 {
                    return periodoajustado.DiasDeAjuste;
                }
                return result;
            }
        }
        
        /// <summary>
        /// Has a private setter, so only this class can assign it.
        /// </summary>
        public decimal DiasBajaCotizados {
            get;
            private set;
        }
        
        /// <summary>
        /// The getters from here through DiasJornadasRealesPracticas return zero when their
        /// variation is null and otherwise that variation's TotalDias. DiasSalariosTramitacion is
        /// the exception.
        /// </summary>
        public decimal DiasPermisoRetribuido {
            get {
                if ((this.VariacionPermisoRetribuido == null)) {
                    return decimal.Zero;
                }
                return this.VariacionPermisoRetribuido.TotalDias;
            }
        }
        
        public decimal DiasAsuntosPropios {
            get {
                if ((this.VariacionAsuntosPropios == null)) {
                    return decimal.Zero;
                }
                return this.VariacionAsuntosPropios.TotalDias;
            }
        }
        
        public decimal DiasVacaciones {
            get {
                if ((this.VariacionDiasVacaciones == null)) {
                    return decimal.Zero;
                }
                return this.VariacionDiasVacaciones.TotalDias;
            }
        }
        
        public decimal DiasSancion {
            get {
                if ((this.VariacionDiasSancion == null)) {
                    return decimal.Zero;
                }
                return this.VariacionDiasSancion.TotalDias;
            }
        }
        
        public decimal DiasSalariosTramitacion {
            get {
                if ((this.VariacionSalariosTramitacion == null)) {
                    return decimal.Zero;
                }
                // Unlike the other day getters, this asks the variation to count its days, passing
                // this whole calculation to NumDias.
                return this.VariacionSalariosTramitacion.NumDias(this);
            }
        }
        
        public decimal DiasJornadasRealesPracticas {
            get {
                if ((this.VariacionDiasJornadasRealesPracticas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionDiasJornadasRealesPracticas.TotalDias;
            }
        }
        
        /// <summary>
        /// Counts the weekdays of leave. It subtracts holidays, Saturdays and Sundays from the
        /// leave days, then adds back the Saturdays and Sundays that are also holidays, so a day
        /// counted in both totals is removed only once. Example: 10 leave days, 2 holidays, 2
        /// Saturdays, 2 Sundays and 1 holiday Sunday give 10 − 2 − 2 + 0 − 2 + 1 = 5.
        /// </summary>
        public decimal DiasLunesAViernesDeBaja {
            get {
                // For a monthly calculation where the leave covers every active day, the
                // adjustment days of the leave are also subtracted.
                if (((this.TipoCalculoNomina == Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual) 
                            && (this.DiasBajaDevengados == this.DiasActivos))) {
                    return ((((((this.DiasBajaDevengados - this.FestivosDeBaja) 
                                    - this.SabadosDeBaja) 
                                    + this.SabadosFestivosDeBaja) 
                                    - this.DomingosDeBaja) 
                                    + this.DomingosFestivosDeBaja) 
                                    - this.DiasAjustadosEnBaja);
                }
                return ((((this.DiasBajaDevengados - this.FestivosDeBaja) - this.SabadosDeBaja) + this.SabadosFestivosDeBaja) - this.DomingosDeBaja + this.DomingosFestivosDeBaja);
            }
        }
        
        public decimal DiasHuelga {
            get;
            private set;
        }
        
        public decimal DiasInactividad {
            get;
            private set;
        }
        
        /// <summary>
        /// Returns the weekday total minus the weekdays of leave. If a DiasLunesAViernes variation
        /// is set, its TotalDias replaces this result entirely. Example: a backing value of 22 with
        /// 5 leave weekdays gives 17.
        /// </summary>
        public decimal DiasLunesAViernes {
            get {
                if (this.TieneVariacionDiasLunesAViernes) {
                    return this.VariacionDiasLunesAViernes.TotalDias;
                }
                decimal totalDiasLunesAViernesDeBaja = this.DiasLunesAViernesDeBaja;
                // When the leave exceeds the stored weekdays, the getter returns zero rather than
                // a negative count.
                if ((totalDiasLunesAViernesDeBaja > this.diasLunesAViernes)) {
                    return decimal.Zero;
                }
                return (this.diasLunesAViernes - totalDiasLunesAViernesDeBaja);
            }
            // The setter stores the raw weekday total, while the getter returns that total net of
            // leave, so a value read back can differ from the value written.
            private set {
                this.diasLunesAViernes = value;
            }
        }
        
        /// <summary>
        /// Works like DiasLunesAViernesDeBaja but keeps Saturdays. Only holidays and Sundays are
        /// removed, and holiday Sundays are added back.
        /// </summary>
        public decimal DiasLunesASabadoDeBaja {
            get {
                if (((this.TipoCalculoNomina == Ralrolio.Evolution.Laboral.Domain.Entities.Nominas.TipoCalculoNominaEnum.Mensual) 
                            && (this.DiasBajaDevengados == this.DiasActivos))) {
                    return ((((this.DiasBajaDevengados - this.FestivosDeBaja) 
                                    - this.DomingosDeBaja) 
                                    + this.DomingosFestivosDeBaja) 
                                    - this.DiasAjustadosEnBaja);
                }
                return ((this.DiasBajaDevengados - this.FestivosDeBaja) - this.DomingosDeBaja) + this.DomingosFestivosDeBaja;
            }
        }
        
        /// <summary>
        /// Returns the Monday-to-Saturday total net of the Monday-to-Saturday leave, floored at
        /// zero. A DiasLunesASabado variation overrides the result when one is set.
        /// </summary>
        public decimal DiasLunesASabado {
            get {
                if (this.TieneVariacionDiasLunesASabado) {
                    return this.VariacionDiasLunesASabado.TotalDias;
                }
                decimal totalDiasLunesASabado = this.DiasLunesASabadoDeBaja;
                if ((totalDiasLunesASabado > this.diasLunesASabado)) {
                    return decimal.Zero;
                }
                return (this.diasLunesASabado - totalDiasLunesASabado);
            }
            private set {
                this.diasLunesASabado = value;
            }
        }
        
        public int DiasDescanso { get; set; }
        
        /// <summary>
        /// Converts the accrued days into weeks by dividing by 7 and rounding with Redondear.
        /// </summary>
        public decimal NumSemanas {
            get {
                return Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Redondear(decimal.Divide(this.DiasDevengados, 7));
            }
        }
        
        /// <summary>
        /// A set VariacionHorasDevengadas takes precedence over the derived value. Otherwise the
        /// getter returns worked hours minus the accrued leave hours. Either result is floored at
        /// zero; for example, 100 worked and 120 leave hours give 0.
        /// </summary>
        public decimal HorasDevengadas {
            get {
                decimal result = ((this.VariacionHorasDevengadas != null) 
                            ? this.VariacionHorasDevengadas.TotalHoras
                            : (this.HorasTrabajadas - this.HorasBajaDevengadas));
                result = ((result < decimal.Zero) ? decimal.Zero : result);
                return result;
            }
        }
        
        public decimal HorasCotizadas {
            get {
                decimal result = default(decimal);
                if ((this.VariacionHorasCotizadas != null)) {
                    // When a VariacionHorasCotizadas is set, its total is rounded up with
                    // RedondearCeiling and used directly, without subtracting leave hours.
                    result = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(this.VariacionHorasCotizadas.TotalHoras);
                }
                else {
                    // The derived value applies Redondear to worked hours and RedondearCeiling to
                    // the total complementary hours. It then subtracts the contributed leave hours
                    // and rounds the result up again.
                    result = Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling((Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.Redondear(this.HorasTrabajadas) + Ralrolio.Core.Infraestructure.Utils.DecimalExtensions.RedondearCeiling(this.HorasComplementariasTotal)) - this.HorasBajaCotizadas);
                    // An employee with positive contributed alta days whose derived hours come out
                    // zero or negative is reported with one hour. This branch does not apply to
                    // the variation branch.
                    if (((this.DiasCotizadosAlta > decimal.Zero) 
                                && (result <= decimal.Zero))) {
                        result = 1;
                    }
                }
                // The final floor at zero also covers a negative total coming from the variation
                // branch.
                result = ((result < decimal.Zero) ? decimal.Zero : result);
                return result;
            }
        }
        
        /// <summary>
        /// This is the settable input that both HorasDevengadas and HorasCotizadas build on.
        /// </summary>
        public decimal HorasTrabajadas { get; set; }
        
        /// <summary>
        /// The two leave-hour totals have private setters, so only this class can assign them. They
        /// are what HorasDevengadas and HorasCotizadas subtract.
        /// </summary>
        public decimal HorasBajaDevengadas {
            get;
            private set;
        }
        
        public decimal HorasBajaCotizadas {
            get;
            private set;
        }
        
        /// <summary>
        /// The hour getters from here to HorasTutoria return zero when their variation is null and
        /// otherwise its TotalHoras.
        /// </summary>
        public decimal HorasNoturnas {
            get {
                if ((this.VariacionHorasNocturnas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasNocturnas.TotalHoras;
            }
        }
        
        public decimal HorasFestivas {
            get {
                if ((this.VariacionHorasFestivas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasFestivas.TotalHoras;
            }
        }
        
        public decimal HorasFestivasNocturnas {
            get {
                if ((this.VariacionHorasFestivasNocturnas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasFestivasNocturnas.TotalHoras;
            }
        }
        
        /// <summary>
        /// Sums the three complementary-hour kinds, each of which is zero when its variation is
        /// absent. HorasCotizadas rounds this sum up before adding it.
        /// </summary>
        public decimal HorasComplementariasTotal {
            get {
                return ((this.HorasComplementarias + this.HorasComplementariasFestivas) 
                            + this.HorasComplementariasFestivasNocturnas);
            }
        }
        
        public decimal HorasComplementarias {
            get {
                if ((this.VariacionHorasComplementarias == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasComplementarias.TotalHoras;
            }
        }
        
        public decimal HorasComplementariasFestivas {
            get {
                if ((this.VariacionHorasComplementariasFestivas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasComplementariasFestivas.TotalHoras;
            }
        }
        
        public decimal HorasComplementariasFestivasNocturnas {
            get {
                if ((this.VariacionHorasComplementariasFestivasNocturnas == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasComplementariasFestivasNocturnas.TotalHoras;
            }
        }
        
        public decimal HorasExtraTipo1 {
            get {
                if ((this.VariacionHorasExtraNormalesTipo1 == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasExtraNormalesTipo1.TotalHoras;
            }
        }
        
        public decimal HorasExtraTipo2 {
            get {
                if ((this.VariacionHorasExtraNormalesTipo2 == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasExtraNormalesTipo2.TotalHoras;
            }
        }
        
        public decimal HorasExtraEstructuralesTipo1 {
            get {
                if ((this.VariacionHorasExtraEstructuralesTipo1 == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasExtraEstructuralesTipo1.TotalHoras;
            }
        }
        
        public decimal HorasExtraEstructuralesTipo2 {
            get {
                if ((this.VariacionHorasExtraEstructuralesTipo2 == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasExtraEstructuralesTipo2.TotalHoras;
            }
        }
        
        public decimal HorasFormacionADistancia {
            get {
                if ((this.VariacionHorasFormacionADistancia == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasFormacionADistancia.TotalHoras;
            }
        }
        
        public decimal HorasFormacionPresencial {
            get {
                if ((this.VariacionHorasFormacionPresencial == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasFormacionPresencial.TotalHoras;
            }
        }
        
        public decimal HorasTutoria {
            get {
                if ((this.VariacionHorasDeTutoria == null)) {
                    return decimal.Zero;
                }
                return this.VariacionHorasDeTutoria.TotalHoras;
            }
        }
        
        /// <summary>
        /// The getter returns the backing list itself, so changes a caller makes to the list affect
        /// this instance.
        /// </summary>
        public System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionBase> Variaciones {
            get {
                return this.variaciones;
            }
            protected set {
                this.variaciones = value;
            }
        }
        
        /// <summary>
        /// The variation holders are read by the getters above, where a null holder means zero or
        /// the derived value. The private ones can only be assigned from within this class.
        /// </summary>
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionAsuntosPropios {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionDiasSancion {
            get;
            set;
        }
        
        /// <summary>
        /// This variation is publicly settable, and DiasVacaciones reports its TotalDias when it is
        /// set.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionDiasVacaciones {
            get;
            set;
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionDiasVacacionesNoDisfrutadas {
            get;
            set;
        }
        
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionDiasJornadasRealesPracticas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasExtraNormalesTipo1 {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasExtraNormalesTipo2 {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasExtraEstructuralesTipo1 {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasExtraEstructuralesTipo2 {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasNocturnas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasFestivas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasFestivasNocturnas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasComplementarias {
            get;
            set;
        }

        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasComplementariasFestivas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasComplementariasFestivasNocturnas {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasDevengadas {
            get;
            set;
        }
        
        /// <summary>
        /// Assigning this public variation switches HorasCotizadas from the derived computation to
        /// the rounded-up TotalHoras of this variation.
        /// </summary>
        public Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasCotizadas {
            get;
            set;
        }

        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionPermisoNoRetribuido {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionPermisoRetribuido {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasFormacionADistancia {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasFormacionPresencial {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionHorasDeTutoria {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora VariacionDiasInactividad {
            get;
            set;
        }
        
        private Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionSalariosTramitacion VariacionSalariosTramitacion {
            get;
            set;
        }
        
        private System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.VariacionDiaYHora> VariacionesPagasExtra {
            get;
            set;
        }
        
        /// <summary>
        /// These null checks select the override branch in DiasLunesAViernes, DiasLunesASabado and
        /// HorasDevengadas.
        /// </summary>
        public bool TieneVariacionDiasLunesAViernes {
            get {
                return (this.VariacionDiasLunesAViernes != null);
            }
        }
        
        public bool TieneVariacionHorasDevengadas {
            get {
                return (this.VariacionHorasDevengadas != null);
            }
        }
        
        public bool TieneVariacionDiasLunesASabado {
            get {
                return (this.VariacionDiasLunesASabado != null);
            }
        }
        
        /// <summary>
        /// The property is virtual, so derived calculations can override it to return false.
        /// </summary>
        protected virtual bool AplicarCalculoPagasExtra {
            get {
                return true;
            }
        }
        
        public System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.PagaExtraTrabajador> PagasExtra {
            get;
            protected set;
        }
        
        /// <summary>
        /// The property has a private setter, and the Has check below tests it for null.
        /// </summary>
        public CalculoPagasExtra CalculoPagasExtra { get; private set; }
        
        public bool HasCalculoPagasExtra {
            get {
                return (this.CalculoPagasExtra != null);
            }
        }
        
        /// <summary>
        /// Returns zero when there is no CalculoPagasExtra; otherwise it forwards that object's
        /// distributed amount.
        /// </summary>
        public decimal ImportePagasDistribuidas {
            get {
                if (!(this.HasCalculoPagasExtra)) {
                    return decimal.Zero;
                }
                return this.CalculoPagasExtra.ImportePagasDistribuidas;
            }
        }
        
        /// <summary>
        /// The finiquito amounts are stored values with public setters, not derived here.
        /// </summary>
        public decimal ImportePagasDistribuidasFiniquito { get; set; }
        
        public decimal ImporteProrrataPagasFiniquito { get; set; }
        
        /// <summary>
        /// Returns false for a null list as well as for an empty one, so callers need no separate
        /// null check.
        /// </summary>
        public bool HasDeudas {
            get {
                if ((this.Deudas == null)) {
                    return false;
                }
                return (this.Deudas.Count > 0);
            }
        }
        
        /// <summary>
        /// The Deudas list has a private setter, so only this class can replace it.
        /// </summary>
        public System.Collections.Generic.IList<Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas.DeudaBase> Deudas { get; private set; }
    }
}
