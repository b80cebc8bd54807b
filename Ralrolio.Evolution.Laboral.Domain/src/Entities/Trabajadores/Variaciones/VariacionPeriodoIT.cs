using System;
using System.Linq;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    /// <summary>
    /// variación de periodo de I.T.
    /// </summary>
    public class VariacionPeriodoIT : VariacionBase
    {        
        #region campos

        private DateTime? fechaAlta;

        #endregion

        #region Propiedades

        /// <summary>
        /// fecha de alta en contrato con BAJA POR MÉDICO extinguido, cuando se trata de una alta en distinto contrato a la baja
        /// </summary>
        public DateTime? FechaAlta
        {
            get { return fechaAlta; }
            set
            {
                if (fechaAlta != value)
                {
                    fechaAlta = value;
                }
            }
        }

        /// <summary>
        /// fecha de baja
        /// </summary>
        public DateTime FechaBaja { get; set; }

        /// <summary>
        /// indica si la situación es una recaída
        /// </summary>
        public bool? Recaida { get; set; }

        /// <summary>
        /// fecha de baja inicial
        /// </summary>
        public DateTime? FechaBajaInicial { get; set; }

        /// <summary>
        /// The leave covers the days from its FechaBaja to its FechaAlta (open while it has none).
        /// </summary>
        public override bool AplicarEntreLosDias(DateTime fecha)
        {
            return fecha.Date >= FechaBaja.Date && (!FechaAlta.HasValue || fecha.Date <= FechaAlta.Value.Date);
        }

        /// <summary>
        /// indica si crea la prestación a cargo de la empresa o no
        /// </summary>
        public bool? SinPrestacion { get; set; }

        /// <summary>
        /// indica si la situación para accidente laboral se hace con pago directo o con indemnización.
        /// En I.T. comunes, indica que la prestación la paga la EMPRESA, y no el INSS.
        /// </summary>
        public bool? PagoDirecto { get; set; }

        /// <summary>
        /// indica que el paciente ha estado hospitalizado más de un cierto tiempo. Se usaba para RD 625/2014
        /// </summary>
        public bool? Hospitalizacion { get; set; }

        /// <summary>
        /// indica el % de I.T. que está percibiendo el trabajador
        /// (*) En Riesgo durante el embarazo y Maternidad cambiará su tramo
        /// </summary>
        public decimal PorcentajeITParcial { get; set; }

        /// <summary>
        /// indica el período de devengo para accidentes de trabajo y enfermedades profesionales, que originan IT por
        /// incapacidad temporal, para los que no se hayan establecidos días concretos de baja
        /// </summary>
        public string PeridodDeDevengo { get; set; }
        
        /// <summary>
        /// indica si las variaciones de IT manejadas son de continuación, no de baja inicial, es decir, si la baja está en vigor.
        /// Hasta ahora, sólo se ha utilizado y aplicado para el cálculo de dias de baja y de nomina a CERO. El resto de tramos no se crean.
        /// Caso 36194
        /// </summary>
        public bool IsContinuacion { get; set; }

        /// <summary>
        /// referencia a la relación con el DatosParteAccidente
        /// </summary>
        public virtual DatosParteAccidente ParteAccidente { get; protected set; }

        /// <summary>
        /// indica se se debe añadir al parte de baja la indemnización del INSS
        /// </summary>
        public bool AnyadirIndemnizacionINSS
        {
            get
            {
                if (this.PagoDirecto.HasValue)
                {
                    if (this.PagoDirecto.Value)
                    {
                        return false;
                    }
                }

                if (this.SinPrestacion.HasValue)
                {
                    if (this.SinPrestacion.Value)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// indica se se debe añadir al parte de baja la prestación de la empresa
        /// </summary>
        public bool AnyadirPrestacionEmpresa
        {
            get
            {
                if (this.SinPrestacion.HasValue)
                {
                    return !this.SinPrestacion.Value;
                }

                return false;
            }
        }

        /// <summary>
        /// num de dias de cotización
        /// </summary>
        public int? NumDiasDeCotizacion { get; set; }

        /// <summary>
        /// indica el número de días cotizados con la distribución horaria de jornada pactada. No se aplica norma de 30 días.
        /// Desde septiembre de 2014
        /// </summary>
        [Obsolete]
        public int? NumDiasCotizacionPorJornadasReales { get; set; }

        /// <summary>
        /// num de días al cero por ciento
        /// </summary>
        public int? NumDiasAlCeroPorciento { get; set; }

        /// <summary>
        /// num de días al 60% prestación empresa
        /// </summary>
        public int? NumDiasAl60PorcientoEmpresa { get; set; }

        /// <summary>
        /// num de días al 60% prestación INSS
        /// </summary>
        public int? NumDiasAl60PorcientoINSS { get; set; }

        /// <summary>
        /// num de días al 75% indemnización INSS
        /// </summary>
        public int? NumDiasAl75PorcientoINSS { get; set; }        

        /// <summary>
        /// indica si en la situación se han aportado los días forzados  manualmente.
        /// </summary>
        public bool HasDiasForzados
        {
            get { return (this.NumDiasAlCeroPorciento.HasValue || this.NumDiasAl60PorcientoEmpresa.HasValue || this.NumDiasAl60PorcientoINSS.HasValue || this.NumDiasAl75PorcientoINSS.HasValue); }
        }

        /// <summary>
        /// importe de la indemnización de la empresa
        /// </summary>
        public decimal? ImporteIndemnizacionEmpresa { get; set; }

        /// <summary>
        /// importe de la indemnización de la INSS
        /// </summary>
        public decimal? ImporteIndemnizacionINSS { get; set; }

        /// <summary>
        /// importe de la indemnización INSS 75%
        /// </summary>
        public decimal? ImporteIndemnizacionINSS75 { get; set; }

        /// <summary>
        /// importe de la garantía IT de la empresa
        /// </summary>
        public decimal? ImporteGarantiaITEmpresa { get; set; }
                
        /// <summary>
        /// Base de cotización en Contingencias Comunes del mes (suma de lo cotizado en el Alta y en esa variación).
        /// Ene 2017: Hasta ahora, el valor que se ha cargado siempre en este campo era la BCC del Alta (datos en mensual y posterior normalizado a la situación).
        /// En esta versión, la BCC normalizada se inicia a la BCC del mes, pero si se autogenera bajas desde la nómina, pasa a contener la BCC del contrato(alta+baja).
        /// </summary>
        public decimal? BaseCotizacionContingenciasComunes { get; set; }

        /// <summary>
        /// Base de cotización en Contingencias Generales del mes (suma de lo cotizado en el Alta y en esa variación).
        /// Ene 2017: Hasta ahora, el valor que se ha cargado siempre en este campo era la BCP del Alta (datos en mensual y posterior normalizado a la situación).
        /// En esta versión, la BCP normalizada se inicia a la BCP del mes, pero si se autogenera bajas desde la nómina, pasa a contener la BCP del contrato(alta+baja).
        /// </summary>
        public decimal? BaseCotizacioncontingenciasGenerales { get; set; }

        /// <summary>
        /// base reguladora diaria de enfermedad común
        /// </summary>
        public decimal? BaseRegDiariaDeEnfermedad { get; set; }

        /// <summary>
        /// base reguladora diaria de accidente de trabajo
        /// </summary>
        public decimal? BaseRegDiariaDeAccidenteTrabajo { get; set; }

        /// <summary>
        /// base reguladora diaria de horas extras
        /// </summary>
        public decimal? BaseRegDiariaHorasExtras { get; set; }

        /// <summary>
        /// base reguladora diaria de prestación
        /// </summary>
        public decimal? BaseRegDiariaPrestacion { get; set; }

        /// <summary>
        /// base reguladora diaria de PPE
        /// </summary>
        public decimal? BaseRegDiariaPPE { get; set; }

        /// <summary>
        /// Indica el tipo de la baja
        /// </summary>
        public virtual TipoSituacionPeriodoEnum Tipo { get; set; }

        public virtual IList<FDI> DocumentosINSS { get; set; }       

        #endregion
                
        #region members

        /// <summary>
        /// Establece la referencia del Parte de Baja de Accidente Laboral con el que se corresponde
        /// </summary>
        /// <param name="parteAccidente">referencia al parte de la variación de IT</param>
        public void AnyadirParteAccidente(DatosParteAccidente parteAccidente)
        {
            if (parteAccidente == null)
            {
                return;
            }

            if (this.ParteAccidente != null)
            {
                // ya domina la variación propia
                return;
            }
            
            this.ParteAccidente = parteAccidente;
        }

        /// <summary>
        /// Devuelve el número de días de la baja en el cálculo de nómina. El RD625/2014 obliga a que las horas cuenten a todos los efectos de Nómina y Seguridad Social
        /// como días de baja como si el trabajador estuviera en cualquier otra situación normal. Por tanto, ya no tiene sentido seguir considerando que las horas a
        /// cuenta le restan días a la situación de baja, cuando son parte de la misma, y deben computarse días de baja.
        /// </summary>
        /// <param name="calculo"></param>
        /// <returns></returns>
        public decimal DiasBajaDevengados(CalculoNominaBase calculo)
        {
            // Both ends come from the Evaluar* helpers, so the period is clipped to the payroll
            // run and to the contract's valid dates before any day count is taken.
            var FechaAltaPeriodo = this.EvaluarInicioDeLaBaja(calculo);
            var FechaBajaPeriodo = this.EvaluarFinDeLaBaja(calculo);

            // The branch order matters: distribution-of-hours payrolls win over real-workday
            // contribution, which wins over the natural-day count. The first matching rule
            // returns.
            if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
            {
                return calculo.ObtenerDiasConDistribucionJornada(FechaAltaPeriodo, FechaBajaPeriodo);
            }

            if (calculo.EsCalculoCotizacionJornadasReales)
            {
                // Es cálculo de tipo Jornada Real pero la nómina no es de distribución de jornada
                // En el cálculo de detalle de cotización se saca que a unos días de la baja le corresponden unos días cotizados; 
                // si metemos jornadas al 150% y vacaciones a 5 horas el número de días cotizados y el número de horas no son proporcionales, no sobra 1 hora.
                // los días de práctica no se utilizan para estas cotizaciones
                return FechaAltaPeriodo.TotalDaysConJornadaRealPracticas(FechaBajaPeriodo, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            // se calcula con los días naturales de baja + los días de huelga legal, fuera de los días de baja,
            // al no pagarse se descuenta el importe del día, y sumarle un día de baja o la huelga.
            var dias = FechaAltaPeriodo.TotalDays(FechaBajaPeriodo);                                            

            // Daily payrolls and the monthly case named here return natural days as they are, so
            // the 30-day adjustment below never reaches them.
            if (calculo.TipoCalculoNomina == TipoCalculoNominaEnum.Diario || calculo.AplicaTrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT_ERE())
            {
                // Desde abril de 2015, para trabajadores diarios y TPP, los días devengados de la IT son los días naturales del periodo de baja.
                // si no son lunes, martes, etc. se devengan 0 días para este tipo de calendario.
                return dias;
            }

            // los cursos de perfeccionamiento profesional, las licencias de maternidad, el riesgo en el embarazo, etc.
            // no entran dentro de este caso. En esas situaciones aplica la norma de ajuste a 30 días.
            var diasTrabajados = DateTime.DaysInMonth(FechaAltaPeriodo.Year, FechaAltaPeriodo.Month);

            // The 30-day rule only applies when the leave covers the whole month and the
            // calculation allows it. For example, a full January returns 30 instead of 31, and a
            // full February of 28 days returns 30 as well. A full month of exactly 30 days falls
            // through and returns 30.
            if ((diasTrabajados == dias) && calculo.AplicaNormaAjusteA30Dias)
            {
                // el periodo está completo y no es cálculo diario.
                // si el mes tiene más de 30 días se deben propoporcionar
                // si tiene menos debe considerarse completo

                if (diasTrabajados > 30)
                {   
                    // The returned value always comes out to 30 in this branch, because
                    // diasTrabajados minus (diasTrabajados - 30) is 30.
                    var diferenciaDias = diasTrabajados - 30;

                    // los días deben incluir la diferenciaDias en su proporción. Deben de devengarse menos días, puesto que el mes tiene más de 30 días
                    return diasTrabajados - diferenciaDias;
                }

                if (diasTrabajados < 30)
                {
                    // This is symmetric to the branch above: 28 + 2 gives 30.
                    var diferenciaADias = 30 - diasTrabajados;

                    // los días deben incluir la diferenciaDias en su proporción. Deben de devengarse más días, puesto que el mes tiene menos de 30 días
                    return diasTrabajados + diferenciaADias;
                }
            }

            // para el cálculo de días de cotzación no esta norma se aplica
            return dias;
        }

        /// <summary>
        /// indica el número de días de II.TT.
        /// </summary>
        /// <param name="calculo"></param>
        /// <returns></returns>
        public decimal NumDiasBajaCotizados(CalculoNominaBase calculo, PagaExtra pagaExtra = null, DateTime? inicio = null, DateTime? fin = null)
        {
            // Explicit dates let a caller count a sub-range, for example a fraction of the leave.
            // When they are not given, the same clipped period as DiasBajaDevengados is used.
            var FechaAltaPeriodo = (inicio == null ? EvaluarInicioDeLaBaja(calculo) : (DateTime)inicio);
            var FechaBajaPeriodo = (fin == null ? EvaluarFinDeLaBaja(calculo) : (DateTime)fin);
            var dias = default(decimal);

            dias = FechaAltaPeriodo.TotalDays(FechaBajaPeriodo);                                            

            if (calculo.EsCalculoCotizacionJornadasReales)
            {
                dias = FechaAltaPeriodo.TotalDaysConJornadaRealPracticas(FechaBajaPeriodo, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else 
            {
                dias = FechaAltaPeriodo.TotalDays(FechaBajaPeriodo);
            }
            
            // The most recent period attached to this variation is taken, whether it is the main
            // variation or the partial-segment one. Its adjustment days are only added when this
            // count is for an extra pay or the period was adjusted to 30 days.
            var periodoCalculoAplicado = calculo.PeriodosCalculo.OrderByDescending(x => x.FechaInicio).FirstOrDefault(x => x.Variacion == this || x.VariacionTramoParcial == this);           
            // A PorcentajeITParcial of zero means full leave, so the factor is 1. For example, 50
            // gives 0.5, so 20 days are counted as 10 contributed days.
            var factorReduccionTiempoPartido = this.PorcentajeITParcial > 0 ? this.PorcentajeITParcial / 100 : 1;
            
            if (periodoCalculoAplicado != null && pagaExtra != null)
            {
                dias = dias + periodoCalculoAplicado.DiasDeAjuste;
            }
            else if (periodoCalculoAplicado != null && periodoCalculoAplicado.AjustadoA30Dias)
            {
                dias = dias + periodoCalculoAplicado.DiasDeAjuste;
            }
            
            // The partial-ERE reduction is applied last, on the already scaled days.
            return calculo.GetDiasEreParcialTrabajado(dias * factorReduccionTiempoPartido, FechaAltaPeriodo, FechaBajaPeriodo, null);
        }

        /// <summary>
        /// indica el número de días de baja naturales
        /// </summary>
        /// <param name="calculo"></param>
        /// <param name="aplicaCalculoImporteMensualDistribucionJornada"></param>
        /// <returns></returns>
        public decimal NumDiasBajaNatural(CalculoNominaBase calculo, bool aplicaCalculoImporteMensualDistribucionJornada = true)
        {
            var FechaAltaPeriodo = this.EvaluarInicioDeLaBaja(calculo);
            var FechaBajaPeriodo = this.EvaluarFinDeLaBaja(calculo);
            var dias = default(decimal);

            // Unlike DiasBajaDevengados, this never applies the 30-day rule, so it returns the raw
            // natural or real-workday days of the clipped period.
            if (calculo.EsCalculoCotizacionJornadasReales)
            {
                dias = FechaAltaPeriodo.TotalDaysConJornadaRealPracticas(FechaBajaPeriodo, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else if (calculo.AplicaCalculoImporteMensualDistribucionJornada() & aplicaCalculoImporteMensualDistribucionJornada)
            {
                dias = calculo.ObtenerDiasConDistribucionJornada(FechaAltaPeriodo, FechaBajaPeriodo);
            }
            else
            {
                dias = FechaAltaPeriodo.TotalDays(FechaBajaPeriodo);
            }

            return dias;
        }

        /// <summary>
        /// evalúa la fecha de fin de la baja. Dependiendo del caso, puede ser el fin del mes o la fecha de
        /// alta en contrato extinguido.
        /// </summary>
        /// <param name="calculo">calculo de la nomina</param>
        /// <returns>fecha evaluada</returns>        
        public DateTime EvaluarFinDeLaBaja(CalculoNominaBase calculo)
        {
            var fechaBaja = calculo.FechaFin;
            // The end starts at the end of the payroll run and may be moved to the contract's
            // valid end date by the helper.
            DiasCalculoNominaHelper.EvaluarFechaFinValida(calculo.Ficha.DatosContrato, calculo.FechaFin, out fechaBaja);

            // An earlier discharge date in a terminated contract ends the leave before the run's
            // end. A FechaAlta on or after the run end leaves the end unchanged.
            if (this.FechaAlta.HasValue)
            {
                if (this.FechaAlta.Value < calculo.FechaFin)
                {   
                    fechaBaja = this.FechaAlta.Value;
                }
            }

            // The end is extended to the end of that day so the last day of leave is counted as a
            // whole day.
            return fechaBaja.EndOfDay();
        }

        /// <summary>
        /// evalúa la fecha de inicio de la baja. Dependiendo del caso, puede ser el principio del mes o la fecha de
        /// baja que corresponda, a partir de donde realmente debe empezarse a calcula la paga extra correspondiente.
        /// </summary>
        public DateTime EvaluarInicioDeLaBaja(CalculoNominaBase calculo)
        {            
            var fechaAlta = calculo.FechaInicio;            
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculo.Ficha.DatosContrato, calculo.FechaInicio, out fechaAlta);            

            // A leave that started before this run begins at the run start, which may be adjusted
            // to the contract start. Otherwise it begins on FechaBaja.
            if (this.FechaBaja >= calculo.FechaInicio)
            {
                fechaAlta = this.FechaBaja;
                // For work accidents and these two pregnancy types, the leave only starts counting
                // from the day after FechaBaja. This shift only happens when FechaBaja falls
                // inside the run.
                if ((this.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral) || (this.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || this.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39))
                {                    
                    fechaAlta = fechaAlta.AddDays(1);
                }
            }

            return fechaAlta.StartOfDay();
        }

        // idem métodos, pero con la nómina en vez del cálculo
        public DateTime EvaluarFinDeLaBaja(Nomina nomina)
        {   
            // This must stay in step with EvaluarFinDeLaBaja(CalculoNominaBase). The two give the
            // same dates for the same run.
            var fechaBaja = nomina.FechaFin;
            DiasCalculoNominaHelper.EvaluarFechaFinValida(nomina.Ficha.DatosContrato, nomina.FechaFin, out fechaBaja);

            if (this.FechaAlta.HasValue)
            {
                if (this.FechaAlta.Value < nomina.FechaFin)
                {
                    fechaBaja = this.FechaAlta.Value;
                }
            }

            return fechaBaja.EndOfDay();
        }

        public DateTime EvaluarInicioDeLaBaja(Nomina nomina)
        {
            // This must stay in step with EvaluarInicioDeLaBaja(CalculoNominaBase), including the
            // extra day for accidents and these pregnancy types.
            var fechaAlta = nomina.FechaInicio;            
            DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(nomina.Ficha.DatosContrato, nomina.FechaInicio, out fechaAlta);            

            if (this.FechaBaja >= nomina.FechaInicio)
            {
                fechaAlta = this.FechaBaja;
                if ((this.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral) || (this.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || this.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)) 
                {                    
                    fechaAlta = fechaAlta.AddDays(1);
                }
            }

            return fechaAlta.StartOfDay();
        }

        /// <summary>
        /// aplica la variación tanto a nómina como a cotización
        /// </summary>
        /// <param name="calculo"></param>
        public override InternalValidationResult Validar()
        {
            throw new NotSupportedException();
        }

        public override void Aplicar(CalculoNominaBase calculo)
        {
            // The type-specific calculator runs before the period is added, so the period is
            // always built after the calculation has been updated by it.
            var calculadorBaja = VariacionPeriodoITCalculatorFactory.ObtenerCalculador(this);
            calculadorBaja.Ejecutar(calculo);

            var periodoBaja = this.PeriodoBaja(calculo);

            // A leave that does not reach into this run yields zero days and is not registered as
            // a period.
            if (periodoBaja.Dias > 0)
            {
                // se añade al cálculo
                calculo.AnyadirPeriodo(periodoBaja);
            }
        }

        /// <summary>
        /// Devuelve el periodo de baja del cálculo
        /// </summary>
        /// <param name="calculo"></param>
        /// <returns></returns>
        private PeriodoCalculoNomina PeriodoBaja(CalculoNominaBase calculo)
        {
            var FechaAltaPeriodo = this.EvaluarInicioDeLaBaja(calculo);
            var FechaBajaPeriodo = this.EvaluarFinDeLaBaja(calculo);            

            return new PeriodoCalculoNomina()
            {
                FechaInicio = FechaAltaPeriodo,
                FechaFin = FechaBajaPeriodo,
                Variacion = this
            };            
        }

        /// <summary>
        /// Devuelve el periodo de baja del cálculo
        /// ¡¡¡¡¡700 muy parecido a la de arriba. Es la misma, pero con nomina en lugar de cálculo
        /// </summary>
        /// <param name="nomina"></param>
        /// <returns></returns>
        public PeriodoCalculoNomina PeriodoBaja(Nomina nomina)
        {
            var FechaAltaPeriodo = this.EvaluarInicioDeLaBaja(nomina);
            var FechaBajaPeriodo = this.EvaluarFinDeLaBaja(nomina);

            return new PeriodoCalculoNomina()
            {
                FechaInicio = FechaAltaPeriodo,
                FechaFin = FechaBajaPeriodo,                
                Variacion = this
            };
        }

        /// <summary>
        /// descuenta los dias devengados de la baja, y los festivos de esta a la nomina
        /// </summary>
        /// <param name="calculo"></param>
        internal void DescontarDiasDevengados(CalculoNominaBase calculo)
        {
            // The calculation is mandatory here: every count below reads its centre, calendars and
            // variations.
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }

            var calendarios = calculo.Centro.DatosCalendarios;            
            var dias = this.DiasBajaDevengados(calculo);                        
            var inicio = this.EvaluarInicioDeLaBaja(calculo);
            var fin = this.EvaluarFinDeLaBaja(calculo);
            
            // The order is fixed: first the partial-IT percentage, then partial ERE, then partial
            // maternity/paternity. Each step scales the result of the one before.
            dias = this.AplicarPorcentjeITParcial(dias, calculo, inicio, fin);

            // The partial-ERE reduction of accrued days only applies when the run has an ERE day
            // variation. Holidays and weekends below are reduced without this check.
            if (calculo.Variaciones.OfType<VariacionDiaYHora>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault() != null)
            {
                dias = calculo.GetDiasEreParcialTrabajado(dias, inicio, fin, null);                
            }
            // The partial maternity/paternity reduction only applies to full leaves. A partial IT
            // has already been scaled by its own percentage.
            if (PorcentajeITParcial == 0)
            {   
                dias = calculo.GetDiasMatPatParcialNoTrabajado(dias, inicio, fin, null);
            }

            calculo.DescontarDiasDevengados(dias);

            // The hours of leave are taken out of both accrued and contributed hours, so they are
            // not paid or contributed as worked hours.
            var horasCotizadasPorBajasDelCalculo = calculo.ObtenerHorasBajaTrabajadas(this);

            calculo.DescontarHorasDevengadas(horasCotizadasPorBajasDelCalculo);
            calculo.DescontarHorasCotizadas(horasCotizadasPorBajasDelCalculo);

            var festivos = default(decimal);
            var domingos = default(decimal);
            var domingosEntreSemana = default(decimal);
            var sabados = default(decimal);
            var sabadosEntreSemana = default(decimal);

            if (calculo.EsCalculoCotizacionJornadasReales)
            {
                // The calendar for the year in which the leave starts is used for the whole
                // period. If there is no calendar for that year, FirstOrDefault returns null and
                // the call throws.
                festivos = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechasConJornadaReal(inicio, fin, calculo.VariacionDiasJornadasRealesPracticas.Dias, calculo.Ficha);
                domingos = inicio.TotalDomingosConJornadaReal(fin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                domingosEntreSemana = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechasConJornadaReal(inicio, fin, DayOfWeek.Sunday, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                sabados = inicio.TotalSabadosConJornadaReal(fin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                sabadosEntreSemana = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechasConJornadaReal(inicio, fin, DayOfWeek.Saturday, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }
            else
            {
                festivos = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechas(inicio, fin, calculo.Ficha);
                domingos = inicio.TotalDomingos(fin);
                // This counts only Sundays that fall on holidays of the calendar. They are kept
                // apart from the plain Sunday count, which AnyadirDomingosDeBaja receives
                // separately.
                domingosEntreSemana = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechas(inicio, fin, DayOfWeek.Sunday); // domingos en días de diario no incluidos que caen en festivos de diarios
                sabados = inicio.TotalSabados(fin);
                sabadosEntreSemana = calendarios.Where(c => c.Ejercicio == inicio.Year).FirstOrDefault().ObtenerNumDiasFestivosEntreFechas(inicio, fin, DayOfWeek.Saturday); // sábados en días de diario no incluidos que caen en festivos de diarios
            }
                                    
            // Holidays follow the same chain as the accrued days. Here partial ERE is applied
            // without checking for an ERE variation.
            festivos = this.AplicarPorcentjeITParcial(festivos, calculo, inicio, fin);
            festivos = calculo.GetDiasEreParcialTrabajado(festivos, inicio, fin, null);

            if (PorcentajeITParcial == 0)
            {
                festivos = calculo.GetDiasMatPatParcialNoTrabajado(festivos, inicio, fin, null);
            }

            calculo.AnyadirFestivosDeBaja(festivos);

            // Plain Sundays and Saturdays are not passed through the partial maternity/paternity
            // step; only their holiday-coinciding counterparts are.
            domingos = this.AplicarPorcentjeITParcial(domingos, calculo, inicio, fin);
            domingos = calculo.GetDiasEreParcialTrabajado(domingos, inicio, fin, null);

            domingosEntreSemana = this.AplicarPorcentjeITParcial(domingosEntreSemana, calculo, inicio, fin);
            domingosEntreSemana = calculo.GetDiasEreParcialTrabajado(domingosEntreSemana, inicio, fin, null);

            if (PorcentajeITParcial == 0)
            {
                domingosEntreSemana = calculo.GetDiasMatPatParcialNoTrabajado(domingosEntreSemana, inicio, fin, null);
            }

            calculo.AnyadirDomingosDeBaja(domingos, domingosEntreSemana);
                        
            sabados = this.AplicarPorcentjeITParcial(sabados, calculo, inicio, fin);
            sabados = calculo.GetDiasEreParcialTrabajado(sabados, inicio, fin, null);

            sabadosEntreSemana = this.AplicarPorcentjeITParcial(sabadosEntreSemana, calculo, inicio, fin);
            sabadosEntreSemana = calculo.GetDiasEreParcialTrabajado(sabadosEntreSemana, inicio, fin, null);

            if (PorcentajeITParcial == 0)
            {
                sabadosEntreSemana = calculo.GetDiasMatPatParcialNoTrabajado(sabadosEntreSemana, inicio, fin, null);
            }

            calculo.AnyadirSabadosDeBaja(sabados, sabadosEntreSemana);
        }

        /// <summary>
        /// Aplica el % de IT parcial si es procedente sobre los días indicados
        /// </summary>
        /// <param name="dias"></param>
        /// <param name="calculo"></param>
        /// <param name="desde"></param>
        /// <param name="hasta"></param>
        /// <returns></returns>
        private decimal AplicarPorcentjeITParcial(decimal dias, CalculoNominaBase calculo, DateTime desde, DateTime hasta)
        {
            if (this.PorcentajeITParcial > 0)
            {
                // The result is rounded, so fractional percentages can give non-integer days. For
                // example, 7 days at 50% gives 3.5 after rounding.
                return DecimalExtensions.Redondear((dias * this.PorcentajeITParcial) / 100);
            }

            return dias;
        }

        /// <summary>
        /// Devuelve el tipo de tramo que corresponde con el tipo de baja
        /// </summary>
        public TipoTramoEnum TipoTramo
        {
            get
            {
                // Only the maternity, pregnancy-risk and work-accident types have a segment type.
                // Any other type throws NotSupportedException, so GenerarTramos only reads this
                // for those types.
                switch (this.Tipo)
                {
                    case TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo:
                        if (this.PorcentajeITParcial > 0)
                        {
                            return TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado;
                        }
                        return TipoTramoEnum.RiesgoEmbarazo;

                    case TipoSituacionPeriodoEnum.MaternidadPaternidad:
                        if (this.PorcentajeITParcial > 0)
                        {
                            return TipoTramoEnum.MaternidadParcial_Trabajado;
                        }
                        return TipoTramoEnum.Maternidad;

                    case TipoSituacionPeriodoEnum.AccidenteLaboral:
                        // A work accident without PagoDirecto, or with it false, is treated as an
                        // accident paid through the INSS segment.
                        if (this.PagoDirecto.HasValue)
                        {
                            if (this.PagoDirecto.Value)
                            {
                                return TipoTramoEnum.AccidentePagoDirecto;
                            }
                        }

                        return TipoTramoEnum.AccidenteLaboral;

                    default:
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Devuelve el tipo de tramo parcial que corresponde con el tipo de baja
        /// </summary>
        private TipoTramoEnum TipoTramoParcial
        {   
            get 
            {
                // Only pregnancy risk and maternity/paternity have a partial segment type. Every
                // other type throws with a translated message.
                if (this.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
                {
                    return TipoTramoEnum.RiesgoEmbarazoParcial_Trabajado;
                }

                if (this.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
                {
                    return TipoTramoEnum.MaternidadParcial_Trabajado;
                }

                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoTipoTramosParcial"));
            }
        }

        /// <summary>
        /// Evalúa si el pago de enfermedad o o accidente no laboral es directo de la empresa
        /// </summary>
        /// <returns>true si el pago es directo de la empresa</returns>
        public bool EsPagoDirecto(CalculoNominaBase calculo)
        {
            // Payment is direct whenever the flags ask for it, and also for the agrarian, artists,
            // sea (MarZonaGrupo) and household-employee regimes, whatever the flags say.
            return
                (this.PagoDirecto.HasValue && this.PagoDirecto.Value) || (this.SinPrestacion.HasValue && this.SinPrestacion.Value) || calculo.EsCalculoNominaRegimenAgrario
                || calculo.EsCalculoRegimenArtistas || calculo.EsCalculoRegimenMarZonaGrupo || calculo.EsCalculoRegimenEmpleadosHogar;
        }

        /// <summary>
        /// An IT period is never an active period, so its segments come only from GenerarTramos.
        /// </summary>
        public override Tramo ModificarTramo(PeriodoCalculoNomina periodo, CalculoNominaBase calculo, Tramo tramo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Genera el tramo correspondiente a la variación
        /// </summary>
        /// <param name="periodo"></param>
        /// <param name="calculo"></param>
        /// <returns></returns>
        public override IEnumerable<Tramo> GenerarTramos(PeriodoCalculoNomina periodo, CalculoNominaBase calculo)
        {   
            // For real-workday contribution, the natural days are replaced by the practice-aware
            // workday count of the period.
            var diasNaturales = periodo.Dias;

            if (calculo.EsCalculoCotizacionJornadasReales)
            {
                diasNaturales = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
            }

            if (this.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || 
                this.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante || 
                this.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || 
                this.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39)
            {
                // For these four types ObtenerTabla returns a TablaEnfermedadComun or a subclass
                // of it. If that cast does not hold, this is null and the next line throws.
                var tablaEnfermedadComun = this.ObtenerTabla(calculo) as TablaEnfermedadComun;
                var listaTramos = new List<Tramo>();

                var tramoEmpresaPE = tablaEnfermedadComun.CrearTramoPrestacionEmpresa(periodo);

                if (tramoEmpresaPE != null)
                {
                    // The company segment becomes direct payment when the flags ask for it, except
                    // for civil servants integrated from town councils, who keep their own segment
                    // type.
                    if ((this.PagoDirecto.HasValue && this.PagoDirecto.Value) || (this.SinPrestacion.HasValue && this.SinPrestacion.Value))
                    {
                        if (!calculo.AplicaFuncionariosIntegradosAyuntamientos())
                        {
                            tramoEmpresaPE.TipoTramo = TipoTramoEnum.EnfermedadPagoDirecto;
                        }
                    }

                    // Comprobación tramos anteriores generados del mismo tipo
                    if (tramoEmpresaPE.EsNecesarioUnificarTramo(periodo.Variacion, calculo.VariacionesITDelMes, calculo.Nomina.Tramos))                    
                    {
                        // Caso 35612 y 35625
                        // Mejora. Cuando se van a unificar se está fraccionado el periodo por lo que ne debe considerarse la norma de 30 días 
                        // que ya se ha comprobado y aplicado al realizar el fraccionamiento.
                        periodo.AjustarTramoA30Dias(calculo, tramoEmpresaPE);
                        tramoEmpresaPE.UnificarTramo(calculo.Nomina.Tramos);
                    }
                    else
                    {
                        listaTramos.Add(tramoEmpresaPE);
                    }
                }

                // The split into separate 60% and 75% INSS segments only applies to real runs
                // starting after 30 April 2020, outside the excluded regimes. Everything else gets
                // a single INSS segment.
                if (!calculo.SimulacionCalculo && calculo.FechaInicio > new DateTime(2020, 4, 30).EndOfDay()
                                               && !calculo.AplicaFuncionariosIntegradosAyuntamientos() && !calculo.EsCalculoNominaRegimenAgrario && !calculo.EsCalculoRegimenArtistas && !calculo.EsCalculoRegimenMarZonaGrupo
                                               && !calculo.EsCalculoRegimenEmpleadosHogar) // Caso 34283
                {   
                    // The INSS segments are built from the company segment, so the company segment
                    // must be created first, even when it is merged away.
                    var tramoInss60 = tablaEnfermedadComun.CrearTramoPrestacionINSS60(periodo, tramoEmpresaPE);

                    if (tramoInss60 != null)
                    {   
                        // Under direct payment the INSS segment stays, but it changes type and
                        // carries no INSS benefit.
                        if (this.EsPagoDirecto(calculo))
                        {
                            tramoInss60.TipoTramo = TipoTramoEnum.EnfermedadPagoDirecto;
                            tramoInss60.PrestacionINSSEnfermedad = default(decimal);
                        }

                        if (tramoInss60.EsNecesarioUnificarTramo(periodo.Variacion, calculo.VariacionesITDelMes, calculo.Nomina.Tramos))
                        {
                            // Caso 35612 y 35625
                            // Mejora. Cuando se van a unificar se está fraccionado el periodo por lo que ne debe considerarse la norma de 30 días 
                            // que ya se ha comprobado y aplicado al realizar el fraccionamiento.
                            periodo.AjustarTramoA30Dias(calculo, tramoInss60);
                            tramoInss60.UnificarTramo(calculo.Nomina.Tramos);
                        }
                        else
                        {
                            listaTramos.Add(tramoInss60);
                        }
                    }

                    var tramoInss75 = tablaEnfermedadComun.CrearTramoPrestacionINSS75(periodo, tramoEmpresaPE);

                    if (tramoInss75 != null)
                    {
                        if (this.EsPagoDirecto(calculo))
                        {
                            tramoInss75.TipoTramo = TipoTramoEnum.EnfermedadPagoDirecto;
                            tramoInss75.PrestacionINSSEnfermedad = default(decimal);
                        }

                        if (tramoInss75.EsNecesarioUnificarTramo(periodo.Variacion, calculo.VariacionesITDelMes, calculo.Nomina.Tramos))
                        {
                            // Caso 35612 y 35625
                            // Mejora. Cuando se van a unificar se está fraccionado el periodo por lo que ne debe considerarse la norma de 30 días 
                            // que ya se ha comprobado y aplicado al realizar el fraccionamiento.
                            periodo.AjustarTramoA30Dias(calculo, tramoInss75);
                            tramoInss75.UnificarTramo(calculo.Nomina.Tramos);
                        }
                        else
                        {
                            listaTramos.Add(tramoInss75);
                        }
                    }
                }
                else
                {
                    var tramoInss = tablaEnfermedadComun.CrearTramoPrestacionINSS(periodo, tramoEmpresaPE);

                    if (tramoInss != null)
                    {
                        if (this.EsPagoDirecto(calculo))
                        {
                            tramoInss.TipoTramo = TipoTramoEnum.EnfermedadPagoDirecto;
                            tramoInss.PrestacionINSSEnfermedad = default(decimal);
                        }

                        // Comprobación tramos anteriores generados del mismo tipo
                        if (tramoInss.EsNecesarioUnificarTramo(periodo.Variacion, calculo.VariacionesITDelMes, calculo.Nomina.Tramos))
                        {
                            // Caso 35612 y 35625
                            // Mejora. Cuando se van a unificar se está fraccionado el periodo por lo que ne debe considerarse la norma de 30 días 
                            // que ya se ha comprobado y aplicado al realizar el fraccionamiento.
                            periodo.AjustarTramoA30Dias(calculo, tramoInss);
                            tramoInss.UnificarTramo(calculo.Nomina.Tramos);
                        }
                        else if (calculo.AplicaFuncionariosIntegradosAyuntamientos())
                        {
                            // Caso 35842
                            // Los empleados de Ayuntamientos Integrados RGSS cotizan por DNI-FP y DES si es procedente. Se modifica el código de tramo
                            // para que se cambie ese tipo de cotización, si la tarifa lo permite. 
                            tramoInss.TipoTramo = TipoTramoEnum.EnfermedadEmpresa;
                            tramoInss.PrestacionINSSEnfermedad = default(decimal);
                            tramoInss.WithSueldo(calculo.Nomina);

                            if (listaTramos.Count > 0)
                            {
                                tramoInss.UnificarTramo(listaTramos);
                            }
                            else
                            {
                                listaTramos.Add(tramoInss);
                            }
                        }
                        else
                        {
                            listaTramos.Add(tramoInss);
                        }
                    }
                }

                // Segments are merged first and their bases rounded afterwards, so the rounding is
                // done on the merged amounts.
                listaTramos = TramosFactory.RefundirTramos(listaTramos);

                TramosFactory.RedondearBases(listaTramos);

                // añadidas los creados
                return (listaTramos);
            }
            else if (this.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
            {
                ImporteVariacionIT importeVariacionIT = null;

                if (calculo.CalculoPrestacionesIT != null && calculo.CalculoPrestacionesIT.ImportePrestaciones != null)
                {
                    // The benefit amounts for this accident are matched by variation Id. When
                    // there is none, the bases stay at zero.
                    importeVariacionIT = calculo.CalculoPrestacionesIT.ImportePrestaciones.Where(x => x.Variacion.Id == this.Id).FirstOrDefault();           
                }

                var BCCIncapacidadTemporal = default(decimal);
                var BCPIncapacidadTemporal = default(decimal);                

                if (importeVariacionIT != null)
                {   
                    BCCIncapacidadTemporal = importeVariacionIT.BCCIncapacidadTemporal;
                    BCPIncapacidadTemporal = importeVariacionIT.BCPIncapacidadTemporal;
                }

                var diasCotizados = this.NumDiasBajaCotizados(calculo, pagaExtra: null);                
                var diasAt100 = default(decimal);

                if (importeVariacionIT != null && importeVariacionIT.ImportesPrestacionesYGarantias != null)
                {
                    // Each 75% INSS indemnity entry counts as one day. The count is then capped at
                    // the natural days of the period.
                    diasAt100 = importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Count();                    
                }


                if (diasAt100 > diasNaturales)
                {
                    diasAt100 = diasNaturales;
                }
                // En teoria si el calculo es diario no se dan variaciones de bajas de at, pero si las partes tienen definidas distinta distribución de horas en el mes (Caso 37667)
                if (calculo.EsCalculoCotizacionJornadasReales)
                {
                    diasAt100 = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                }

                diasAt100 = calculo.GetDiasEreParcialTrabajado(diasAt100, periodo.FechaInicio, periodo.FechaFin, null);

                // When there are no contributed days and no indemnity days, no segment is produced
                // and null is returned instead of a list.
                if (diasCotizados == 0 && diasAt100 == 0)
                {
                    // no hay tramo de niguna clase
                    return null;
                }

                // The daily base divides the IT base by the contributed days, with a guard against
                // zero. For example, a BCC of 900 over 30 days gives 30 per day, and 10 indemnity
                // days give a base of 300.
                var BCCNumDiaNormalizada = diasCotizados > 0 ? BCCIncapacidadTemporal / diasCotizados : 0;
                var BCPNumDiaNormalizada = diasCotizados > 0 ? BCPIncapacidadTemporal / diasCotizados : 0;

                var BCCAt100 = BCCNumDiaNormalizada * diasAt100;
                var BCPAt100 = BCPNumDiaNormalizada * diasAt100;

                decimal? bccdes = null;
                decimal? bccfogasa = null;
                decimal? bccmei = null;

                // si el desempleo en pluriempleo es igual a 100, la empresa puede aplicar bonifiación en desempleo (regularización IT y MEI) o no cotizar (caso de accidente en empresa multiempresa o no),
                if (((calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo)) || calculo.EsCalculoRegimenArtistas)
                {   
                    if (calculo.AplicaCotizacionDesempleo())
                    {
                        // Unemployment, FOGASA and training all take the
                        // professional-contingencies base, not the common one.
                        bccdes = DecimalExtensions.Redondear(BCPAt100);
                    }
                }

                // si CC = CP entonces el FOGASA es el mismo
                if (((calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo))
                    && calculo.AplicaCotizacionFondoGarantiaSocial())
                {
                    bccfogasa = DecimalExtensions.Redondear(BCPAt100);
                }

                if (((calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo))
                    && calculo.AplicaCotizacionFormacionProfesional())
                {
                    bccmei = DecimalExtensions.Redondear(BCPAt100);
                }

                var tipoTramo = this.TipoTramo;

                // In these regimes the accident segment is always a direct-payment one, whatever
                // PagoDirecto says.
                if (calculo.EsCalculoNominaRegimenAgrario || calculo.EsCalculoRegimenArtistas || calculo.EsCalculoRegimenMarZonaGrupo || calculo.EsCalculoRegimenEmpleadosHogar)
                {
                    tipoTramo = TipoTramoEnum.AccidentePagoDirecto;
                }

                var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin,
                                                     diasAt100, diasAt100, BCCAt100, BCPAt100,
                                                     bccdes, bccfogasa, bccmei, TipoLiquidacionEnum.L00, tipoTramo,
                                                     calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo);

                // The INSS accident benefit is only carried on non-direct segments. It is the
                // rounded sum over this variation's accident amounts.
                if (tramo.TipoTramo != Entities.Tramos.TipoTramoEnum.AccidentePagoDirecto)
                {
                    tramo.PrestacionINSSAccidente = calculo.CalculoPrestacionesIT != null && calculo.CalculoPrestacionesIT.ImportesAccidenteLaboral != null ?
                        DecimalExtensions.Redondear(calculo.CalculoPrestacionesIT.ImportesAccidenteLaboral.Where(x => x.Variacion.Id == this.Id).Sum(x => x.IndemnizacionINSSNoCotizaEnAlta)) : 0;
                }

                // With partial ERE, the benefit is rescaled from indemnity days to real days by
                // the rule of three. For example, 300 over 10 indemnity days across 8 real days
                // gives 240.
                if (calculo.DiasEreParcial > default(decimal))
                {
                    decimal diasindemnizacion75 = importeVariacionIT != null && importeVariacionIT.ImportesPrestacionesYGarantias != null ?
                                                    importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 75).Count() : 0;

                    var inicio = this.EvaluarInicioDeLaBaja(calculo);
                    var fin = this.EvaluarFinDeLaBaja(calculo);

                    diasindemnizacion75 = calculo.GetDiasEreParcialTrabajado(diasindemnizacion75, inicio, fin, null);

                    decimal diasReales = periodo.FechaInicio.TotalDays(periodo.FechaFin);
                    diasReales = calculo.GetDiasEreParcialTrabajado(diasReales, periodo.FechaInicio, periodo.FechaFin, null);
                                        
                    if (diasindemnizacion75 > default(decimal))
                    {
                        // Aunque el tramo se normalizará más adelante al importe correspondiente a la indemnización INSS anterior, es necesario
                        // ajustar la indemnización que corresponde a este tramo para que no sea toda al 75% y que corresponda proporcionalmente
                        // por estar el trabajador ERE parcial con lo que se ha considerado que tenía bajas IT comunes con un % de parcialidad en el mes
                        tramo.PrestacionINSSAccidente = tramo.PrestacionINSSAccidente / diasindemnizacion75 * diasReales; // Regla del tres
                    }
                }

                if (tramo.EsNecesarioUnificarTramo(periodo.Variacion, calculo.VariacionesITDelMes, calculo.Nomina.Tramos))
                {
                    // Caso 35612 y 35625
                    // Mejora. Cuando se van a unificar se está fraccionado el periodo por lo que ne debe considerarse la norma de 30 días 
                    // que ya se ha comprobado y aplicado al realizar el fraccionamiento.
                    periodo.AjustarTramoA30Dias(calculo, tramo);
                    tramo.UnificarTramo(calculo.Nomina.Tramos);
                }
                else
                {
                    // A merged accident segment goes into the payroll's segments and the method
                    // falls through to return null. Only a segment that was not merged is
                    // returned.
                    return new List<Tramo> { tramo };
                }
            }
            else if (this.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo || this.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad)
            {
                ImporteVariacionIT importeVariacionIT = null;

                if (calculo.CalculoPrestacionesIT != null && calculo.CalculoPrestacionesIT.ImportePrestaciones != null)
                {
                    importeVariacionIT = calculo.CalculoPrestacionesIT.ImportePrestaciones.Where(x => x.Variacion.Id == this.Id).FirstOrDefault();
                }

                var BCCIncapacidadTemporal = default(decimal);
                var BCPIncapacidadTemporal = default(decimal);                

                if (importeVariacionIT != null)
                {   
                    BCCIncapacidadTemporal = importeVariacionIT.BCCIncapacidadTemporal;
                    
                    // The maternity and pregnancy-risk base is capped so that it plus the
                    // normalised monthly BCC does not exceed the tariff group's monthly maximum.
                    // For example, 3000 + 2000 against a maximum of 4000 cuts the base to 2000.
                    if (calculo.LimiteGrupoTarifa != null && BCCIncapacidadTemporal + calculo.BCCNormalizada > calculo.LimiteGrupoTarifa.MaximoMes.Safe())
                    {
                        BCCIncapacidadTemporal -= (BCCIncapacidadTemporal + calculo.BCCNormalizada - calculo.LimiteGrupoTarifa.MaximoMes.Safe());
                    }

                    BCPIncapacidadTemporal = importeVariacionIT.BCPIncapacidadTemporal;
                    
                    // This cap uses the monthly BAT limit from the contribution percentages, but
                    // it is guarded by the same LimiteGrupoTarifa null check as the one above.
                    if (calculo.LimiteGrupoTarifa != null && BCPIncapacidadTemporal + calculo.BCPNormalizada > calculo.PorcentajesCotizacion.LimiteMaximoMensualBAT)
                    {
                        BCPIncapacidadTemporal -= (BCPIncapacidadTemporal + calculo.BCPNormalizada - calculo.PorcentajesCotizacion.LimiteMaximoMensualBAT);
                    }
                }

                var diasCotizados = this.NumDiasBajaCotizados(calculo);
                // Here the indemnity days are the 100% entries, whereas the accident branch counts
                // the 75% entries.
                var diasAt100 = (decimal)(importeVariacionIT == null || importeVariacionIT.ImportesPrestacionesYGarantias == null ? 0 : importeVariacionIT.ImportesPrestacionesYGarantias.Where(x => x.Tipo == TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS && x.Porcentaje == 100).Count());

                // Ajuste porcentaje de tiempo parcial de IT
                var factorReduccionTiempoPartido = this.PorcentajeITParcial / 100;
                if (this.PorcentajeITParcial > 0)
                {   
                    diasAt100 *= factorReduccionTiempoPartido;
                }

                // En teoria si el calculo es diario no se dan variaciones de bajas de at, pero si las partes tienen definidas distinta distribución de horas en el mes (Caso 37667)
                if (calculo.EsCalculoCotizacionJornadasReales)
                {
                    diasAt100 = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                }

                var BCCNumDiaNormalizada = diasCotizados > 0 ? BCCIncapacidadTemporal / diasCotizados : 0;
                var BCPNumDiaNormalizada = diasCotizados > 0 ? BCPIncapacidadTemporal / diasCotizados : 0;

                var BCCAt100 = DecimalExtensions.Redondear(BCCNumDiaNormalizada * diasAt100);
                var BCPAt100 = DecimalExtensions.Redondear(BCPNumDiaNormalizada * diasAt100);
                // A full leave returns a single segment. A partial one splits the days into a
                // worked part and a leave part.
                if (this.PorcentajeITParcial <= 0)
                {
                    decimal? bccdes = null, bccfogasa = null, bccmei = null;

                    // si el desempleo en pluriempleo es igual a 100, la empresa puede aplicar bonifiación en desempleo (regularización IT y MEI) o no cotizar (caso de accidente en empresa multiempresa o no),
                    if (((calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo)) || calculo.EsCalculoRegimenArtistas)
                    {   
                        if (calculo.AplicaCotizacionDesempleo())
                        {
                            bccdes = DecimalExtensions.Redondear(BCPAt100);
                        }
                    }

                    // si CC = CP entonces el FOGASA es el mismo
                    if (((calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo))
                        && calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        bccfogasa = DecimalExtensions.Redondear(BCPAt100);
                    }

                    if (((calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100) && (calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo)) 
                        && calculo.AplicaCotizacionFormacionProfesional())
                    {
                        bccmei = DecimalExtensions.Redondear(BCPAt100);
                    }

                    var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin,
                                                         periodo.Dias, diasNaturales, BCCAt100, BCPAt100,
                                                         bccdes, bccfogasa, bccmei, TipoLiquidacionEnum.L00, this.TipoTramo,
                                                         calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo);

                    return new List<Tramo> { tramo };
                }
                else
                {
                    // PorcentajeITParcial == valor del % de parcial de IT.
                    var tramosGenerados = new List<Tramo>();
                    decimal baseHorasMes = 0;
                    decimal baseH1 = 0;
                    decimal baseH2 = 0;
                    decimal baseH3 = 0;
                    var tipoT = TipoTramoEnum.Alta;
                    decimal? bccdesTH = null;
                    decimal? bccfogasaTH = null;
                    IEnumerable<Tramo> listaTramosAgendados = null;

                    VariacionPeriodoIT variacionParcial = periodo.VariacionTramoParcial as VariacionPeriodoIT;

                    // Reparto de los días del periodo entre la parte trabajada y la parte de baja según el % de IT parcial
                    var diasTrabajadosParcial = diasNaturales * (1 - factorReduccionTiempoPartido);
                    var diasBajaParcial = diasNaturales - diasTrabajadosParcial;

                    if (periodo.VariacionTramoParcial == null)
                    {
                        baseHorasMes = calculo.ObtenerHorasTrabajadas(periodo.FechaInicio, periodo.FechaFin, false) * (1 - factorReduccionTiempoPartido);
                    }

                    // A period adjusted to 30 days takes the contributed days as leave days and
                    // spreads the adjustment days over the worked share.
                    if (periodo.AjustadoA30Dias)
                    {
                        diasBajaParcial = diasCotizados;
                        diasTrabajadosParcial = (diasNaturales + periodo.DiasDeAjuste) * (1 - factorReduccionTiempoPartido);

                        if (!calculo.Ficha.EsCalculoTiempoParcial)
                        {
                            baseHorasMes = baseHorasMes * (diasTrabajadosParcial + diasBajaParcial) / diasNaturales;
                        }
                    }

                    BCCAt100 = DecimalExtensions.Redondear(BCCNumDiaNormalizada * diasBajaParcial);
                    BCPAt100 = DecimalExtensions.Redondear(BCPNumDiaNormalizada * diasBajaParcial);

                    if (variacionParcial != null)
                    {
                        listaTramosAgendados = variacionParcial.GenerarTramos(periodo, calculo);
                    }

                    if (periodo.VariacionTramoParcial == null)
                    {
                        // Each worked-part base is the per-day base of the contribution as
                        // registered, times the worked days. It is zero when there are no
                        // registered days or the contingency does not apply.
                        baseH1 = (calculo.DiasCotizadosAlta == 0 || !calculo.AplicaContingenciasComunes()) ? 0 : ((calculo.BCCDiasAlta / calculo.DiasCotizadosAlta) * diasTrabajadosParcial);
                        baseH2 = (calculo.DiasCotizadosAlta == 0 || !calculo.AplicaContingenciasComunes()) ? 0 : ((calculo.BCCSinPPE / calculo.DiasCotizadosAlta) * diasTrabajadosParcial);
                        baseH3 = (calculo.DiasCotizadosAlta == 0 || !calculo.AplicaContingenciasProfesionalesTramo()) ? 0 : ((calculo.BCPDiasAlta / calculo.DiasCotizadosAlta) * diasTrabajadosParcial);

                        // Corregir tramos en que, por prácticas, no se ha cotizado todos los días 
                        if (calculo.LimiteGrupoTarifa.MinimoHora > 0 && (DecimalExtensions.RedondearCeiling(baseHorasMes) > 0 && baseH1 / DecimalExtensions.RedondearCeiling(baseHorasMes) < calculo.LimiteGrupoTarifa.MinimoHora
                            || DecimalExtensions.RedondearCeiling(baseHorasMes) == 0))
                        {
                            baseHorasMes = (baseH1 / calculo.LimiteGrupoTarifa.MinimoHora.Safe()).TruncateDecimal();
                        }
                        if (calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos() > 0 && (DecimalExtensions.RedondearCeiling(baseHorasMes) > 0 && baseH3 / DecimalExtensions.RedondearCeiling(baseHorasMes) < calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos()
                                        || DecimalExtensions.RedondearCeiling(baseHorasMes) == 0))
                        {
                            baseHorasMes = (baseH3 / calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos()).TruncateDecimal();
                        }
                    }
                    else
                    {
                        baseHorasMes = 0;
                        // When a partial variation is scheduled, the worked-part bases come from
                        // its first segment instead of the registered contribution.
                        periodo.GetTramoParcialOtrasSituaciones(listaTramosAgendados, 0, diasTrabajadosParcial, ref tipoT, ref baseH1, ref baseH3,
                                                                ref bccdesTH, ref bccfogasaTH, ref baseH2, calculo.Ficha.EsCalculoTiempoParcial);
                    }

                    // The first segment uses the partial segment type that matches the leave type.
                    var tramoPrimero = periodo.CrearTramoTrabajadoYParcial(this.TipoTramoParcial, periodo,
                        calculo, diasBajaParcial, diasTrabajadosParcial, tipoT, null, baseHorasMes,
                        baseH1, baseH3, BCCAt100, BCPAt100, bccdesTH, bccfogasaTH, baseH2);

                    tramosGenerados.Add(tramoPrimero);

                    // When the scheduled variation gives several segments, up to three are
                    // mirrored, and the combined set is then normalised so the days and bases add
                    // up.
                    if (listaTramosAgendados != null && listaTramosAgendados.Count() > 1)
                    {
                        baseHorasMes = 0; // Las horas se contabilizan sólo en el primer tramo.

                        periodo.GetTramoParcialOtrasSituaciones(listaTramosAgendados, 1, diasTrabajadosParcial, ref tipoT, ref baseH1, ref baseH3,
                                                                ref bccdesTH, ref bccfogasaTH, ref baseH2, calculo.Ficha.EsCalculoTiempoParcial);

                        var tramoSegundo = periodo.CrearTramoTrabajadoYParcial(this.TipoTramoParcial, periodo,
                            calculo, diasBajaParcial, diasTrabajadosParcial, tipoT, null, baseHorasMes,
                            baseH1, baseH3, BCCAt100, BCPAt100, bccdesTH, bccfogasaTH, baseH2);

                        tramosGenerados.Add(tramoSegundo);

                        if (listaTramosAgendados.Count() > 2)
                        {
                            periodo.GetTramoParcialOtrasSituaciones(listaTramosAgendados, 2, diasTrabajadosParcial, ref tipoT, ref baseH1, ref baseH3,
                                                                    ref bccdesTH, ref bccfogasaTH, ref baseH2, calculo.Ficha.EsCalculoTiempoParcial);

                            var tramoTercero = periodo.CrearTramoTrabajadoYParcial(this.TipoTramoParcial, periodo,
                                calculo, diasBajaParcial, diasTrabajadosParcial, tipoT, null, baseHorasMes,
                                baseH1, baseH3, BCCAt100, BCPAt100, bccdesTH, bccfogasaTH, baseH2);

                            tramosGenerados.Add(tramoTercero);
                        }

                        periodo.NormalizacionTramosOtrasSituaciones(tramosGenerados, diasBajaParcial, diasTrabajadosParcial, listaTramosAgendados, calculo);
                    }

                    return tramosGenerados;
                }
            }

            // A type that does not match any branch, and a merged accident segment, both produce
            // null instead of an empty list.
            return null;
        }
        #endregion

		/// <summary>
		/// Determina si la baja no cotiza cotizaciones a la seguridad social y por tanto no cuenta para el periodo el cálculo de la Paga extra
		/// </summary>
		/// <param name="calculoNomina"></param>
		/// <returns></returns>
		public bool NoCotizaDiasBaja(CalculoNominaBase calculoNomina)
		{
            // Maternity and pregnancy risk never contribute for leave days. The other listed types
            // only do not contribute under direct payment or without benefit.
            if (this.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad || this.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
            {
                // maternidad y riesgo en el embarazo no cotizan          
                return true;
            }

            // si el pago no es de INSS, no cotiza
            // iipp, enfermedades, menstruación IT no cotizan, cuando el pagador no es el INSS.
            return ((this.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral || this.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral || this.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante
                || this.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || this.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39) && (this.PagoDirecto.Safe() || this.SinPrestacion.Safe()));
		}

        /// <summary>
        /// genera una descripción relevante para la variación
        /// </summary>
        public void ActualizarDescripcion()
        {
            var descripcion = new System.Text.StringBuilder();
            
            var tipoString = ResourceProviderFactory.TranslateLabel(this.Tipo.ToString());
            
            descripcion.Append(tipoString);
            descripcion.AppendFormat(" baja: {0}", this.FechaBaja.ToString("dd/MM/yyyy"));

            if (this.FechaAlta.HasValue)
            {
                descripcion.AppendFormat(" alta: {0}", this.FechaAlta.Value.ToString("dd/MM/yyyy"));
            }

            this.Descripcion = descripcion.ToString();
        }

        public TablaPorcentajesIT ObtenerTabla(CalculoNominaBase calculo, decimal? baseReguladoraDiaria = null)
        {
            TablaPorcentajesIT tabla = null;

            // Every type maps to at most one table, and an unmapped type returns null. Callers
            // that cast the result must only pass mapped types.
            if (this.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral)
            {   
                tabla = new TablaAccidenteLaboral(this, calculo, baseReguladoraDiaria);
            }

            if (this.Tipo == TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral)
            {   
                tabla = new TablaEnfermedadComun(this, calculo, baseReguladoraDiaria);
            }

            if (this.Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad || this.Tipo == TipoSituacionPeriodoEnum.RiesgoDuranteElEmbarazo)
            {
                tabla = new TablaRiesgoEmbarazoMaternidadYPaternidad(this, calculo, baseReguladoraDiaria);
            }

            if (this.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante)
            {
                tabla = new TablaMenstruacionIncapacitante(this, calculo, baseReguladoraDiaria);
            }

            if (this.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || this.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39) 
            {
                tabla = new TablaInterrupcionEmbarazoGestacionSemana39(this, calculo, baseReguladoraDiaria);
            }

            return tabla;
        }
    }
}
