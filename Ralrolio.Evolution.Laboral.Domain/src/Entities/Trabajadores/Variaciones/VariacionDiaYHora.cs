using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Tramos;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones
{
    public class VariacionDiaYHora : VariacionBase
    {
        private IList<PeriodoCalculoNomina> periodos;

        private decimal? totalDomingosFestivos = null;
        private decimal? totalSabadosFestivos = null;
        private decimal? totalFestivos = null;
        private decimal? domingos = null;
        private decimal? sabados = null;

        /// <summary>
        /// Constructor sin parámetros
        /// </summary>
        public VariacionDiaYHora() { }

        /// <summary>
        /// Número de días de la variación.
        /// </summary>
        public decimal TotalDias { get; set; }

        /// <summary>
        /// Número de horas.
        /// </summary>
        public decimal TotalHoras { get; set; }

        /// <summary>
        /// Fecha en la que se aplica la variación.
        /// </summary>
        public DateTime Fecha { get; set; }
        
        /// <summary>
        /// Cantidad que se ha informado de Porcentaje en la pantalla de dias/horas (No se puede calcular viendo los dias de variaciones)
        /// En el caso del EreParcial no se sabe con Dias cual es el porcentaje, hay que saber el total y se calcula haciendo una media
        /// En el caso del Huelga Parcial cuando mete un porcentaje por defecto en la segunda vez que entra da un error
        /// </summary>
        public decimal PorcentajeInformado { get; set; }

        /// <summary>
        /// Días de la variación.
        /// </summary>
        public virtual IList<DiaVariacion> Dias { get; protected set;}

        /// <summary>
        /// Fecha inicio de expediente del empresa solo para Ere empresa
        /// </summary>
        public DateTime? FechaInicioExpedienteRegulacion { get; set; }

        /// <summary>
        /// Texto para incorporar al informe P56.
        /// </summary>
        public string NumeroERE { get; set; }

        public bool NoExonerado { get; set; }

        public string CausaEspecialAplicacionBonificacion { get; set; }
        /// <summary>
        /// Base de cotización de las contingencias comunes
        /// </summary>
        public decimal BaseCotizacionContigenciasComunes { get; set; }

        /// <summary>
        /// Base de cotización de las contingencias generales
        /// </summary>
        public decimal BaseCotizacionContigenciasGenerales { get; set; }

        /// <summary>
        /// Base Reguladora Diaria de enfermedad común o profesional
        /// </summary>
        public decimal BaseReguladoraDiariaEnfermedad { get; set; }

        /// <summary>
        /// Base Reguladora Diaria de accidente de trabajo
        /// </summary>
        public decimal BaseReguladoraDiariaAccidenteTrabajo { get; set; }

        /// <summary>
        /// Base reguladora diaria de hora extra
        /// </summary>
        public decimal BaseReguladoraDiariaHoraExtra { get; set; }

        /// <summary>
        /// Tipo de día u hora.
        /// </summary>
        public virtual TipoDiaYHoraEnum Tipo { get; set; }

        /// <summary>
        /// Paga extra del pago de dietas.
        /// </summary>
        /// <value> Información detalladadel dia y hora de un vendedor, (Dietas), 
        /// se debe tener en cuenta siempre que el Departamente sea Comercial independiemnte de cual se introduce   < /value>
        public virtual PagaExtra PagaExtra { get; set; }

        /// <summary>
        /// Descripción de la variación.
        /// </summary>
        public string Texto { get; set; }

        /// <summary>
        /// Coeficiente del descanso que corresponda.
        /// </summary>
        public decimal CoeficienteDescanso { get; set; }


        /// <summary>
        /// Añade un día de aplicación de la variación.
        /// </summary>
        /// <param name="fecha"></param>
        /// <param name="cantidad"></param>
        public void AnyadirDiaDeVariacion(DateTime fecha, decimal cantidad, string descripcion)
        {
            if (Dias == null)
            {
                Dias = new List<DiaVariacion>();
            }

            DiaVariacion diaVariacion = new DiaVariacion { Fecha = fecha, Cantidad = cantidad, Descripcion = descripcion };

            Dias.Add(diaVariacion);
        }

        /// <summary>
        /// A Dias sólo se añaden los días que estan entre la fecha de alta y la de baja de la ficha
        /// </summary>
        /// <param name="ficha"></param>
        public void SetDias(Ficha ficha)
        {
            // Keeps only days between the contract's start and end dates; throws if Dias is null.
            Dias = Dias.Where(x => x.Fecha >= ficha.DatosContrato.FechaAlta && x.Fecha <= ficha.DatosContrato.FechaBaja).ToList();
        }

        /// <summary>
        /// Indica si la variación incluye festivos que se hayan generado en el calendario
        /// </summary>
        /// <param name="calendario"></param>
        /// <returns></returns>
        public bool HasFestivos(DatosCalendario calendario)
        {
            if (Dias == null)
                return false;

            foreach (DiaVariacion dia in Dias)
            {
                if (calendario.EvaluarSiEsUnDiaFestivo(dia.Fecha))
                    return true;
            }

            return false;
        }

        public override InternalValidationResult Validar()
        {
            throw new NotSupportedException();
        }

        public override void Aplicar(CalculoNominaBase calculo)
        {
            if (Tipo != TipoDiaYHoraEnum.TextoEspecialEnNomina)
            {
                // Special payslip text produces no calculation or periods.
                VariacionDiaYHoraCalculatorFactory.ObtenerCalculador(this, calculo).Ejecutar(calculo);

                // Variations that break the registered days add their periods to the calculation
                // so the tramos are split at them.
                if (RompeLosDiasDeAlta)
                { 
                    foreach (PeriodoCalculoNomina periodoCalculoNomina in Periodos)
                    {
                        calculo.AnyadirPeriodo(periodoCalculoNomina);
                    }                
                }
            }
        }

        public override IEnumerable<Tramo> GenerarTramos(PeriodoCalculoNomina periodo, CalculoNominaBase calculo)
        {
            List<Tramo> tramos = new List<Tramo>();

            // Unpaid leave, total strike, inactivity and abstention return null, not an empty
            // list, so callers must handle null.
            if (Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido)
            {
                return null;
            }

            if (Tipo == TipoDiaYHoraEnum.DiasSancion)
            {
                decimal diasDescontar = periodo.Dias;

                // Days to deduct default to the period's days, unless real-day contribution or a
                // monthly distribution of working time supplies its own count.
                if (calculo.EsCalculoCotizacionJornadasReales)
                {
                    diasDescontar = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                }
                else if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
                {
                    diasDescontar = calculo.ObtenerDiasConDistribucionJornada(periodo.FechaInicio, periodo.FechaFin);
                }

                var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin, periodo.Dias, diasDescontar, 0, 0, null, null, null,
                    TipoLiquidacionEnum.L00, TipoTramoEnum.Sancion, calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo);
                return new List<Tramo> { tramo };
            }

            if (Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal)
            {
                return null;
            }

            if (Tipo == TipoDiaYHoraEnum.DiasInactividad)
            {
                return null;                
            }

            if (Tipo == TipoDiaYHoraEnum.DiasAbstencion)
            {
                return null;
            }

            if (Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas)
            {
                decimal diasDescontar = periodo.Dias;

                if (calculo.EsCalculoCotizacionJornadasReales)
                {
                    diasDescontar = periodo.FechaInicio.TotalDaysConJornadaRealPracticas(periodo.FechaFin, calculo.VariacionDiasJornadasRealesPracticas.Dias);
                }
                else if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
                {
                    diasDescontar = calculo.ObtenerDiasConDistribucionJornada(periodo.FechaInicio, periodo.FechaFin);
                }

                // Untaken holidays carry a base share: total base per quoted day times the days to
                // deduct. Example: BCC 3000 over 30 days for 5 days gives 500.
                decimal BCCdiaria = calculo.BCCTotal / calculo.DiasCotizados * diasDescontar;
                decimal BCPdiaria = calculo.BCPTotal / calculo.DiasCotizados * diasDescontar;

                var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin, periodo.Dias, diasDescontar, BCCdiaria, BCPdiaria, null, null, null,
                    TipoLiquidacionEnum.L13, TipoTramoEnum.Vacaciones, calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo);
                return new List<Tramo> { tramo };
            }
            if (Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
            {
                // Days at exactly 100% within the period count as total layoff days; days below
                // 100% are partial.
                decimal numeroDiasEreTotal = Dias.Where(x => x.Cantidad == 100 && periodo.FechaInicio <= x.Fecha && x.Fecha <= periodo.FechaFin).Count();
                var diasParciales = Dias.Where(x => x.Cantidad < 100 && periodo.FechaInicio <= x.Fecha && x.Fecha <= periodo.FechaFin); 
                // Mean affected percentage of the partial days as a fraction; zero when there are
                // none, which avoids dividing by a zero count. Example: days at 40 and 60 give
                // 0.50.
                decimal coeficienteParcialEreParcial = (diasParciales.Count() > 0 ? diasParciales.Sum(x => x.Cantidad) / diasParciales.Count() : decimal.Zero) / 100;                
                // Mean remaining (worked) percentage of the partial days, 100 minus Cantidad.
                // Example: days at 40 and 60 give 50.
                decimal porcentajeDevengoEreParcial = diasParciales.Count() > 0 ? diasParciales.Sum(x => new decimal(100) - x.Cantidad) / diasParciales.Count() : decimal.Zero;
                decimal porcentajeDevengoEreParcialDecimal = porcentajeDevengoEreParcial / 100;
                int numeroDiasEreParcial = diasParciales.Count();

                // Days accrued as layoff and days accrued as worked, each weighted by its share of
                // the partial days.
                decimal diasDevengoEreParcial = numeroDiasEreParcial * coeficienteParcialEreParcial;
                decimal diasIrDevengoEreParcial = numeroDiasEreParcial * porcentajeDevengoEreParcialDecimal;

                // The layoff bases exclude the minimum already assigned to the tramo differences.
                decimal BCCtotalParcial = calculo.BCCDiasEre - calculo.BCCMinimaDiasEreDiferenciaTramos;
                decimal BCPtotalParcial = calculo.BCPDiasEre - calculo.BCPMinimaDiasEreDiferenciaTramos;
                IEnumerable<Tramo> tramosSituacionesParciales = null;

                var periodoParcialEnfermedad = periodo.VariacionTramoParcial as VariacionPeriodoIT;
                // When the partial layoff overlaps a sickness period, the sickness tramos are
                // generated first so their days and bases can be copied into the layoff tramo.
                if (periodoParcialEnfermedad != null)//Para las ere parciales que coincidan con enfermedad hacemos el tramo normal y vemos despues cuando se crea tramo si modificamos algo
                {
                    tramosSituacionesParciales = periodoParcialEnfermedad.GenerarTramos(periodo, calculo);
                }

                // With a monthly working-time distribution, the accrued day counts come from the
                // calculation instead of counting the marked days.
                if (calculo.AplicaCalculoImporteMensualDistribucionJornada())
                {
                    numeroDiasEreTotal = calculo.DiasEreTotalDevengados;
                    diasDevengoEreParcial = calculo.DiasEreParcialDevengados * coeficienteParcialEreParcial;
                    // The worked-day count is multiplied by the worked percentage.
                    diasIrDevengoEreParcial = calculo.DiasEreParcialDevengados * porcentajeDevengoEreParcialDecimal;
                }

                if (numeroDiasEreTotal > 0)
                {
                    Tramo tramoEnfermedadParcial = tramosSituacionesParciales != null ? tramosSituacionesParciales.FirstOrDefault() : null;
                    if (tramoEnfermedadParcial != null)
                    {
                        // La variacion de las ERE Parciales tambien siempre empieza en 1, en los primeros meses no hay IT, entonces, no se añade nada como DiasAjustadosEnEre
                        // Cuando llega el mes si existe tramo IT, como el tramo cambia de tipo no hemos sumado esos dias extras que se han añadido en el tramo correspondiente
                        numeroDiasEreTotal = tramoEnfermedadParcial.DiasCotizadosParcialTrabajado.Safe();
                    }

                    // Part-time records adjusted to 30 days add the adjustment days to the days
                    // used for the bases.
                    decimal diasAjustadosIncluidosEre = periodo.AjustadoA30Dias && calculo.Ficha.EsCalculoTiempoParcial ? numeroDiasEreTotal + periodo.DiasDeAjuste : numeroDiasEreTotal;

                    // Base is shared pro rata by day: base per quoted layoff day times days in
                    // this tramo; zero when no layoff days were quoted, to avoid dividing by zero.
                    decimal BCCTotalParcialTrabajado = calculo.DiasEreCotizados > decimal.Zero ? BCCtotalParcial / calculo.DiasEreCotizados * diasAjustadosIncluidosEre : decimal.Zero;
                    decimal BCPTotalParcialTrabajado = calculo.DiasEreCotizados > decimal.Zero ? BCPtotalParcial / calculo.DiasEreCotizados * diasAjustadosIncluidosEre : decimal.Zero;

                    //Si el empleado cotiza POR MÁS de la BBMA, la DESEMPLEO, FOGASA Y FORMACIÓN PROFESIONAL se calculan multiplicando por el porcentaje de jornada correspondiente la base de contingencias profesionales de cada día.  Es Decir: buscamos la parte parcial y no la completa

                    decimal? BCTotalDesempleoTrabajadoParcial = null;
                    decimal? BCTotalFondoGarantiaSocialTrabajadoParcial = null;
                    decimal? BCTotalFormacionProfesionalTrabajadoParcial = null;

                    // Unemployment, guarantee fund and vocational training get their own base only
                    // when their multi-job percentage is below 100 and differs from the
                    // common-contingencies one, and the contribution applies.
                    if (calculo.Ficha.DatosContrato.DesempleoPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.DesempleoPluriempleo && calculo.AplicaCotizacionDesempleo())
                    {
                        BCTotalDesempleoTrabajadoParcial = BCPTotalParcialTrabajado.Redondear();
                    }

                    if (calculo.Ficha.DatosContrato.FOGASAPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FOGASAPluriempleo && calculo.AplicaCotizacionFondoGarantiaSocial())
                    {
                        BCTotalFondoGarantiaSocialTrabajadoParcial = BCPTotalParcialTrabajado.Redondear();
                    }

                    if (calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo < 100 && calculo.Ficha.DatosContrato.ContingenciasComunesPluriempleo != calculo.Ficha.DatosContrato.FormacionProfesionalPluriempleo && calculo.AplicaCotizacionFormacionProfesional())
                    {
                        BCTotalFormacionProfesionalTrabajadoParcial = BCPTotalParcialTrabajado.Redondear();
                    }

                    // El calculo de las contingencias y la base del IRPF con las ERE Parciales siempre empieza en 1.  nos da igual la distribucion de jornada
                    var tramo = TramosFactory.CrearTramo(calculo.Centro, periodo.FechaInicio, periodo.FechaFin, numeroDiasEreTotal, numeroDiasEreTotal, BCCTotalParcialTrabajado, BCPTotalParcialTrabajado,
                        BCTotalDesempleoTrabajadoParcial, BCTotalFondoGarantiaSocialTrabajadoParcial, BCTotalFormacionProfesionalTrabajadoParcial, TipoLiquidacionEnum.L00, TipoTramoEnum.ERETotal,
                        calculo.FechaInicioPeriodoDevengo, calculo.FechaFinPeriodoDevengo);

                    if (tramoEnfermedadParcial != null)
                    {
                        // El tramo de enfermedad coincide con ere parcial se muestra como tramo enfermedad TE y por debajo en el mismo mes un ERE_PARCIAL_TRABAJADO
                        tramo.TipoTramoParcial = TipoTramoEnum.MaternidadParcial_Trabajado;
                        tramo.BCCParcial = tramoEnfermedadParcial.BCCParcial;
                        tramo.BCPParcial = tramoEnfermedadParcial.BCPParcial;
                        tramo.DiasCotizadosParcial = tramoEnfermedadParcial.DiasCotizadosParcial;
                        tramo.DiasCotizadosParcialTrabajado = tramoEnfermedadParcial.DiasCotizadosParcialTrabajado;
                        // The tramo days become the sum of the sickness partial and worked days
                        // copied above.
                        tramo.DiasCotizados = tramo.DiasCotizadosParcial + tramo.DiasCotizadosParcialTrabajado;
                        tramo.Dias = tramo.DiasCotizados;
                        if (!calculo.Ficha.EsCalculoTiempoParcial && periodo.AjustadoA30Dias)                        
                        {
                            // Full-time records adjusted to 30 days move the adjustment days from
                            // the partial part to the worked part, keeping the total DiasCotizados
                            // unchanged.
                            tramo.DiasCotizadosParcialTrabajado = tramoEnfermedadParcial.DiasCotizadosParcialTrabajado + calculo.DiasAjustadosEnEre;
                            tramo.DiasCotizadosParcial = tramoEnfermedadParcial.DiasCotizadosParcialTrabajado + tramo.DiasCotizadosParcial + periodo.DiasDeAjuste - tramo.DiasCotizadosParcialTrabajado;
                        }
                    }
                    tramos.Add(tramo);
                }

                // A partial tramo is created only when there are layoff days or worked days to
                // accrue.
                if (diasDevengoEreParcial > decimal.Zero || diasIrDevengoEreParcial > decimal.Zero)
                {
                    TipoTramoEnum tipoTramoParcial = TipoTramoEnum.Alta;

                    decimal coeficienteParcial = GetCoeficienteParcial(periodo.FechaInicio, periodo.FechaFin, calculo);
                    decimal horasTrabajadasEreParcialTotal = calculo.ObtenerHorasTrabajadas(periodo.FechaInicio, periodo.FechaFin, false);

                    if (periodo.AjustadoA30Dias)
                    {
                        // La variacion de las ERE Parciales siempre empieza en 1, en los primeros meses no hay IT, entonces, no se añade nada como DiasAjustadosEnEre
                        // Cuando llega el mes si existe tramo IT, como el tramo cambia de tipo no hemos sumado esos dias extras que se han añadido en el tramo correspondiente
                        diasDevengoEreParcial += calculo.DiasAjustadosEnEre;
                        diasIrDevengoEreParcial += calculo.DiasAjustadosEnEreTrabajado;

                        if (!calculo.Ficha.EsCalculoTiempoParcial)
                        {
                            // For full-time records, hours are scaled to the adjusted days.
                            // Example: 80 hours over 4 partial days, with 5 layoff and worked days
                            // after the adjustment, gives 100 hours. If numeroDiasEreParcial is
                            // zero, this divides by zero.
                            horasTrabajadasEreParcialTotal = horasTrabajadasEreParcialTotal * (diasIrDevengoEreParcial + diasDevengoEreParcial) / numeroDiasEreParcial;
                        }
                    }


                    // Worked hours are the total hours times the mean worked percentage. Example:
                    // 100 hours at 50 gives 50 hours.
                    decimal horasTrabajadasConHuelgaParcial = horasTrabajadasEreParcialTotal * porcentajeDevengoEreParcial / 100;

                    decimal BCCTotalEreParcialDevengado = 0;
                    decimal BCCTotalNoAfecta_Sin_PPEEreParcialDevengado = 0;
                    decimal BCPTotalEreParcialDevengado = 0;
                    decimal BCCTotalEreParcialDevengadoMinimoMensual = 0;
                    decimal BCPTotalEreParcialDevengadoMinimoMensual = 0;
                    decimal? BCTotalEreParcialTrabajado = null;
                    decimal? BCTotalEreParcialTrabajadoMinimo = null;

                    // Base de cotizacion del tramo a devengar siempre tiene el mismo tratamiento aunque sea tiempo parcial, le quitamos un 1 que se aniade
                    if (calculo.AplicaContingenciasComunes())
                    {
                        // Monthly minimum base for the layoff part, raised to the group's hourly
                        // minimum when it is lower.
                        BCCTotalEreParcialDevengadoMinimoMensual = calculo.DiasEreCotizados > 0 ? (BCCtotalParcial / calculo.DiasEreCotizados * diasDevengoEreParcial).Redondear() : 0;

                        if (BCCTotalEreParcialDevengadoMinimoMensual < calculo.LimiteGrupoTarifa.MinimoHora.Safe())
                            BCCTotalEreParcialDevengadoMinimoMensual = calculo.LimiteGrupoTarifa.MinimoHora.Safe();
                    }

                    if (calculo.AplicaContingenciasProfesionalesTramo())
                    {
                        BCPTotalEreParcialDevengadoMinimoMensual = calculo.DiasEreCotizados > 0 ? (BCPtotalParcial / calculo.DiasEreCotizados * diasDevengoEreParcial).Redondear() : 0;

                        if (BCPTotalEreParcialDevengadoMinimoMensual < calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos())
                            BCPTotalEreParcialDevengadoMinimoMensual = calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos();
                    }

                    // For full-time records the minimum bases are recalculated without the hourly
                    // floor, which overwrites the values set above.
                    if (!calculo.Ficha.EsCalculoTiempoParcial)
                    {
                        if (calculo.DiasEreCotizados > decimal.Zero)
                        {
                            if (calculo.AplicaContingenciasComunes())
                            {
                                BCCTotalEreParcialDevengadoMinimoMensual = (BCCtotalParcial / calculo.DiasEreCotizados * diasDevengoEreParcial).Redondear();
                            }

                            if (calculo.AplicaContingenciasProfesionalesTramo())
                            {
                                BCPTotalEreParcialDevengadoMinimoMensual = (BCPtotalParcial / calculo.DiasEreCotizados * diasDevengoEreParcial).Redondear();
                            }
                        }

                        if (periodo.VariacionTramoParcial == null)
                        {
                            decimal diasCotizadosAlta = calculo.DiasCotizadosAlta;

                            if (diasCotizadosAlta > decimal.Zero)
                            {
                                if (calculo.AplicaContingenciasComunes())
                                {
                                    BCCTotalEreParcialDevengado = (calculo.BCCDiasAlta / diasCotizadosAlta * diasIrDevengoEreParcial).Redondear();
                                    BCCTotalNoAfecta_Sin_PPEEreParcialDevengado = (calculo.BCCSinPPE / diasCotizadosAlta * diasIrDevengoEreParcial).Redondear();
                                }

                                if (calculo.AplicaContingenciasProfesionalesTramo())
                                {
                                    BCPTotalEreParcialDevengado = (calculo.BCPDiasAlta / diasCotizadosAlta * diasIrDevengoEreParcial).Redondear();
                                }

                                // Same hourly-minimum rule as in ModificarTramo, applied first to
                                // the common base and then to the professional base.
                                if (calculo.LimiteGrupoTarifa.MinimoHora > 0 && (horasTrabajadasConHuelgaParcial.RedondearCeiling() > 0 && BCCTotalEreParcialDevengado / horasTrabajadasConHuelgaParcial.RedondearCeiling() < calculo.LimiteGrupoTarifa.MinimoHora || horasTrabajadasConHuelgaParcial.RedondearCeiling() == 0))
                                    horasTrabajadasConHuelgaParcial = (BCCTotalEreParcialDevengado / calculo.LimiteGrupoTarifa.MinimoHora.Safe()).TruncateDecimal();

                                if (calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos() > decimal.Zero && (horasTrabajadasConHuelgaParcial.RedondearCeiling() > decimal.Zero && BCPTotalEreParcialDevengado / horasTrabajadasConHuelgaParcial.RedondearCeiling() < calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos() || horasTrabajadasConHuelgaParcial.RedondearCeiling() == decimal.Zero))
                                    horasTrabajadasConHuelgaParcial = (BCPTotalEreParcialDevengado / calculo.Tarifa.ObtenerMinimoHoraMensualDeMinimos()).TruncateDecimal();
                            }
                        }
                        else
                        {
                            horasTrabajadasConHuelgaParcial = 0;
                            periodo.GetTramoParcialOtrasSituaciones(tramosSituacionesParciales, 0, diasIrDevengoEreParcial, ref tipoTramoParcial, ref BCCTotalEreParcialDevengado,
                                ref BCPTotalEreParcialDevengado, ref BCTotalEreParcialTrabajado, ref BCTotalEreParcialTrabajadoMinimo,
                                ref BCCTotalNoAfecta_Sin_PPEEreParcialDevengado, calculo.Ficha.EsCalculoTiempoParcial);
                        }
                    }
                    else
                    {
                        // For part-time records the hours are capped at the quoted hours minus the
                        // complementary hours.
                        decimal horasMaximasConjuntas = calculo.HorasCotizadas - calculo.HorasComplementariasTotal.RedondearCeiling();
                        horasTrabajadasConHuelgaParcial = periodo.GetHorasTrabajadasTiempoParcialTramos(calculo, horasTrabajadasConHuelgaParcial.RedondearCeiling(), ref horasMaximasConjuntas);
                        if (horasTrabajadasConHuelgaParcial > horasMaximasConjuntas && horasMaximasConjuntas > decimal.Zero)
                        {
                            horasTrabajadasConHuelgaParcial = horasMaximasConjuntas;
                        }

                        if (periodo.VariacionTramoParcial == null)
                        {
                            // Bases are shared pro rata by worked hours over the maximum joint
                            // hours.
                            if (horasMaximasConjuntas > decimal.Zero && calculo.DiasEreDevengados > decimal.Zero)
                            {
                                if (calculo.AplicaContingenciasComunes())
                                {
                                    BCCTotalEreParcialDevengado = (calculo.BCCDiasAlta / horasMaximasConjuntas * horasTrabajadasConHuelgaParcial).Redondear();
                                    BCCTotalNoAfecta_Sin_PPEEreParcialDevengado = (calculo.BCCSinPPE / horasMaximasConjuntas * horasTrabajadasConHuelgaParcial).Redondear();
                                }

                                if (calculo.AplicaContingenciasProfesionalesTramo())
                                {
                                    BCPTotalEreParcialDevengado = (calculo.BCPDiasAlta / horasMaximasConjuntas * horasTrabajadasConHuelgaParcial).Redondear();
                                }
                            }
                        }
                        else
                        {
                            horasTrabajadasConHuelgaParcial = 0;
                            // Part-time records remove the adjusted worked days before
                            // distributing the worked days over the other situations.
                            periodo.GetTramoParcialOtrasSituaciones(tramosSituacionesParciales, 0, !calculo.Ficha.EsCalculoTiempoParcial ? diasIrDevengoEreParcial :
                                diasIrDevengoEreParcial - calculo.DiasAjustadosEnEreTrabajado, ref tipoTramoParcial, ref BCCTotalEreParcialDevengado,
                                ref BCPTotalEreParcialDevengado, ref BCTotalEreParcialTrabajado, ref BCTotalEreParcialTrabajadoMinimo,
                                ref BCCTotalNoAfecta_Sin_PPEEreParcialDevengado, calculo.Ficha.EsCalculoTiempoParcial);
                        }
                    }

                    // Siempre llamamos CrearTramoTrabajadoYParcial, incluye enfermedad y tambien cuando un empleado es EreParcial hace un tramo Total y uno parcial por debajo
                    Tramo tramoParcialTrabajado = periodo.CrearTramoTrabajadoYParcial(TipoTramoEnum.EREParcial_Trabajado, periodo,
                        calculo, diasDevengoEreParcial, diasIrDevengoEreParcial, tipoTramoParcial, coeficienteParcial, horasTrabajadasConHuelgaParcial,
                        BCCTotalEreParcialDevengado, BCPTotalEreParcialDevengado, BCCTotalEreParcialDevengadoMinimoMensual, BCPTotalEreParcialDevengadoMinimoMensual,
                        BCTotalEreParcialTrabajado, BCTotalEreParcialTrabajadoMinimo, BCCTotalNoAfecta_Sin_PPEEreParcialDevengado);
                    tramos.Add(tramoParcialTrabajado);


                    // Each extra sickness tramo after the first gets its own worked layoff tramo,
                    // built from the same accrued days.
                    if (tramosSituacionesParciales != null && tramosSituacionesParciales.Count() > 1)
                    {
                        // Ahora sacamos el tramo de enfermedad correspondiente

                        // Busco el tramo numero 1, para el de dias del ERE parcial si el termino no es Superior siempre estoy creando el tramo que corresponde con las fechas de ERE
                        // Busco el tramo numero 1 formara el resto de tramo parcial para el mes, pero solo por la parte de enfermedad                   

                        horasTrabajadasConHuelgaParcial = 0;
                        periodo.GetTramoParcialOtrasSituaciones(tramosSituacionesParciales, 1, !calculo.Ficha.EsCalculoTiempoParcial ? diasIrDevengoEreParcial : 
                            diasIrDevengoEreParcial - calculo.DiasAjustadosEnEreTrabajado, ref tipoTramoParcial, ref BCCTotalEreParcialDevengado,
                            ref BCPTotalEreParcialDevengado, ref BCTotalEreParcialTrabajado, ref BCTotalEreParcialTrabajadoMinimo,
                            ref BCCTotalNoAfecta_Sin_PPEEreParcialDevengado, calculo.Ficha.EsCalculoTiempoParcial);



                        Tramo tramoEnfermedad_EreParcial = periodo.CrearTramoTrabajadoYParcial(TipoTramoEnum.EREParcial_Trabajado, periodo,
                            calculo, diasDevengoEreParcial, diasIrDevengoEreParcial, tipoTramoParcial, coeficienteParcial, horasTrabajadasConHuelgaParcial,
                            BCCTotalEreParcialDevengado, BCPTotalEreParcialDevengado, BCCTotalEreParcialDevengadoMinimoMensual, BCPTotalEreParcialDevengadoMinimoMensual,
                            BCTotalEreParcialTrabajado, BCTotalEreParcialTrabajadoMinimo, BCCTotalNoAfecta_Sin_PPEEreParcialDevengado);
                        tramos.Add(tramoEnfermedad_EreParcial);

                        // A third sickness tramo only occurs when the term extends beyond the
                        // period.
                        if (tramosSituacionesParciales.Count() > 2)
                        {
                            // Si tenemos tres tramos parciales es porque el termino es superior, hay que insertar el tercero
                            periodo.GetTramoParcialOtrasSituaciones(tramosSituacionesParciales, 2, !calculo.Ficha.EsCalculoTiempoParcial ? diasIrDevengoEreParcial :
                                diasIrDevengoEreParcial - calculo.DiasAjustadosEnEreTrabajado, ref tipoTramoParcial, ref BCCTotalEreParcialDevengado,
                                ref BCPTotalEreParcialDevengado, ref BCTotalEreParcialTrabajado, ref BCTotalEreParcialTrabajadoMinimo, 
                                ref BCCTotalNoAfecta_Sin_PPEEreParcialDevengado, calculo.Ficha.EsCalculoTiempoParcial);
                            Tramo tramoEnfermedad_EreParcialTercero = periodo.CrearTramoTrabajadoYParcial(TipoTramoEnum.EREParcial_Trabajado, periodo,
                                calculo, diasDevengoEreParcial, diasIrDevengoEreParcial, tipoTramoParcial, coeficienteParcial, horasTrabajadasConHuelgaParcial,
                                BCCTotalEreParcialDevengado, BCPTotalEreParcialDevengado, BCCTotalEreParcialDevengadoMinimoMensual, BCPTotalEreParcialDevengadoMinimoMensual,
                                BCTotalEreParcialTrabajado, BCTotalEreParcialTrabajadoMinimo, BCCTotalNoAfecta_Sin_PPEEreParcialDevengado);
                            tramos.Add(tramoEnfermedad_EreParcialTercero);
                        }

                        // Despues de haber insertado el tramo del ERe Parcial que coincide con enfermedad hay que actualizar los dias y las bases de los terminos del tramo de parcial
                        // hasta que no se llama a CrearTramoTrabajadoYParcial  para el Tramo correspondiente no se puede hacer la normalizacion
                        periodo.NormalizacionTramosOtrasSituaciones(tramos, diasDevengoEreParcial, diasIrDevengoEreParcial, tramosSituacionesParciales, calculo);
                    }
                    return (tramos);
                }
            }

            return tramos;
        }

        /// <summary>
        /// Calcula y devuelve el tramo tras realizar la variación con los datos que correspondan.
        /// Esta función sólo se debe utilizar cuando el tipo de tramo sea tiempo parcial.
        /// </summary>
        /// <param name="periodo"></param>
        /// <param name="calculo"></param>
        /// <param name="tramo"></param>
        /// <returns></returns>
        public override Tramo ModificarTramo(PeriodoCalculoNomina periodo, CalculoNominaBase calculo, Tramo tramo)
        {
            decimal horasTrabajadas = 0;
            horasTrabajadas = GetHorasTrabajadasConHuelgaParcial(periodo, calculo);

            if (Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial)
            {
                // If the tramo base divided by the worked hours falls below the group's hourly
                // minimum, or the hours round to zero, the hours are reduced so the base still
                // meets the minimum. Example: BCC 600 with minimum 10 per hour gives 60 hours. Zero
                // hours triggers the recalculation only when a minimum is set.
                if (calculo.LimiteGrupoTarifa.MinimoHora > 0 && (horasTrabajadas.RedondearCeiling() > 0 && ((tramo.BCC.Safe() / horasTrabajadas.RedondearCeiling()) < (decimal)calculo.LimiteGrupoTarifa.MinimoHora) || horasTrabajadas.RedondearCeiling() == 0))
                    horasTrabajadas = (tramo.BCC.Safe() / calculo.LimiteGrupoTarifa.MinimoHora.Safe()).TruncateDecimal();

            }

            tramo.HorasTiempoParcial = horasTrabajadas;

            return tramo;
        }

        public decimal GetHorasTrabajadasConHuelgaParcial(PeriodoCalculoNomina periodo, CalculoNominaBase calculo)
        {
            decimal horasTrabajadasConHuelgaParcial = 0;

            if (Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial || Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
            {
                decimal numeroDiasTotalOriginal = periodo.Dias;
                var diasParciales = Dias.Where(x => x.Cantidad < 100 && periodo.FechaInicio <= x.Fecha && x.Fecha <= periodo.FechaFin);
                // Average partial percentage of the period as a fraction; it is computed but the
                // hours below depend only on GetCoeficienteParcial.
                decimal coeficienteParcialEreParcial = (diasParciales.Count() > 0 ? diasParciales.Sum(x => x.Cantidad) / diasParciales.Count() : decimal.Zero) / 100;                
                if (diasParciales.Count() > 0)
                {
                    decimal coeficienteParcial = GetCoeficienteParcial(periodo.FechaInicio, periodo.FechaFin, calculo);
                    // The coefficient is per thousand, so dividing by 1000 turns it back into a
                    // fraction of the worked hours before rounding to whole hours. Example: 160
                    // hours with coefficient 500 gives 80 hours.
                    horasTrabajadasConHuelgaParcial = (calculo.ObtenerHorasTrabajadas(periodo.FechaInicio, periodo.FechaFin, true) * coeficienteParcial / 1000).Redondear(0);
                }

            }
            return (horasTrabajadasConHuelgaParcial);
        }

        private decimal GetCoeficienteParcial(DateTime fechaInicioPeriodo, DateTime fechaFinPeriodo, CalculoNominaBase calculoNominaBase)
        {
            decimal coeficienteParcial = decimal.Zero;
            decimal porcentajeDevengo = decimal.Zero;
            decimal horasTrabajadasTimepoParcial = decimal.Zero;
            decimal numeroDiasParciales = decimal.Zero;

            // Partial days are those below 100% within the period; full days are handled as total
            // layoff elsewhere.
            IList<DiaVariacion> diasParciales = Dias.Where(x => (x.Cantidad < 100) && (fechaInicioPeriodo <= x.Fecha) && (x.Fecha <= fechaFinPeriodo)).ToList();

            if (diasParciales.Count() > 0)
            {
                // Uses the calendar of the payroll year's start; if the centre has none for that
                // year, calendario is null and is passed on as such.
                var calendario = calculoNominaBase.Centro.DatosCalendarios.Where(c => c.Ejercicio == calculoNominaBase.FechaInicio.Year).FirstOrDefault();

                foreach (var dia in diasParciales)
                {
                    DateTime fechaInicio = dia.Fecha.StartOfDay();
                    DateTime fechaFin = fechaInicio.EndOfDay();

                    decimal diaTrabajado = calculoNominaBase.Ficha.DatosContrato.CalcularNumHorasEntreFechas(calendario, fechaInicio, fechaFin);

                    // Only days with contracted hours in the calendar count towards the divisor,
                    // but every partial day still adds its reduction to porcentajeDevengo.
                    if (diaTrabajado > decimal.Zero)
                    {
                        numeroDiasParciales += 1;
                    }

                    // % de Jornada resultante = (% restante de la reducción practicada.Es decir, si se practica una reducción del 50% y se contratan 5 horas diarias, % restante de la reducción practicada será el 50% y en consecuencia el % de jornada resultante será 25% de 40 horas = 10 horas)
                    decimal reduccionPractica = decimal.One - dia.Cantidad / 100;
                    porcentajeDevengo += reduccionPractica;
                    horasTrabajadasTimepoParcial += reduccionPractica * diaTrabajado;
                }

                // A partial-day variation cannot be turned into a coefficient without contracted
                // daily hours, so the calculation stops here rather than dividing by an unknown.
                if (!calculoNominaBase.Ficha.DatosContrato.HorasTrabajoDia.HasValue)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("HorasTrabajoDiaSinValor"));
                }

                if (calculoNominaBase.Ficha.DatosContrato.HorasTrabajoDia.HasValue)
                {
                    if (calculoNominaBase.Ficha.DatosContrato.HorasTrabajoDia.Value > decimal.Zero)
                    {
                        // When no partial day falls on a working day, both counters are forced to
                        // one so the coefficient becomes 1 / HorasTrabajoDia * 1000 instead of
                        // zero.
                        if (horasTrabajadasTimepoParcial == decimal.Zero && numeroDiasParciales == decimal.Zero)
                        {
                            horasTrabajadasTimepoParcial = decimal.One;
                            numeroDiasParciales = decimal.One;
                        }

                        if (numeroDiasParciales > decimal.Zero)
                        {
                            // Coefficient is expressed per thousand of the contracted daily hours.
                            // Example: two partial days of 8 contracted hours each at 50%
                            // reduction give 4 + 4 = 8 hours over 2 days, so 8 / 2 / 8 * 1000 =
                            // 500.
                            coeficienteParcial = horasTrabajadasTimepoParcial / numeroDiasParciales / calculoNominaBase.Ficha.DatosContrato.HorasTrabajoDia.Value * 1000;
                        }
                    }
                }
            }

            return (coeficienteParcial);
        }

        /// <summary>
        /// Indica si la variación desencadena el cambio de contrato por lo que se han de hacer los tramos con 30 días por mes
        /// </summary>
        private bool RompeLosDiasDeAlta
        {
            get
            {
                return Tipo == TipoDiaYHoraEnum.DiasSancion
                    || Tipo == TipoDiaYHoraEnum.DiasVacacionesNoDisfrutadas
                    || Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal
                    || Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial
                    || Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo
                    || Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido
                    || Tipo == TipoDiaYHoraEnum.DiasInactividad
                    || Tipo == TipoDiaYHoraEnum.DiasAbstencion;
            }
        }

        /// <summary>
        /// Indica si la variación es del tipo de la que se tiene que informar de días o si por el contrario se ha de informar de horas
        /// </summary>
        public bool EsVariacionDeDiasCompletos
        {
            get
            {
                return Tipo == TipoDiaYHoraEnum.DiasAbstencion ||
                       Tipo == TipoDiaYHoraEnum.DiasHuelgaTotal ||
                       Tipo == TipoDiaYHoraEnum.DiasDevengadosLargo ||
                       Tipo == TipoDiaYHoraEnum.DiasTrabajadosLunesASabado ||
                       Tipo == TipoDiaYHoraEnum.DiasTrabajadosLunesAViernes ||
                       Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo ||
                       Tipo == TipoDiaYHoraEnum.DiasPermisoNoRetribuido ||
                       Tipo == TipoDiaYHoraEnum.DiasPermisoRetribuido ||
                       Tipo == TipoDiaYHoraEnum.DiasJornadasRealesPracticas ||
                       Tipo == TipoDiaYHoraEnum.DiasInactividad;
            }
        }

        /// <summary>
        /// Indica si la variación es del tipo de la que se tiene que informar de días o si por el contrario se ha de informar de horas
        /// </summary>
        public bool EsVariacionDeDiasParciales
        {
            get
            {
                return IsDiaPorcentaje;
            }
        }

        internal IList<PeriodoCalculoNomina> Periodos
        {
            get
            {
                // Periods are rebuilt on every read, so changes to Dias are picked up; the field
                // only keeps the last result.
                periodos = ConvertirDiasEnPeriodos();
                return periodos;
            }
        }

        public bool ExisteEreParcialYEreTotal
        {
            get
            {
                if (Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
                    if (Dias.Where(x => x.Cantidad == 100).Count() > 0)
                        return Dias.Where(x => x.Cantidad < 100).Count() > 0;
                return false;
            }
        }

        private IList<PeriodoCalculoNomina> ConvertirDiasEnPeriodos()
        {
            var periodos = new List<PeriodoCalculoNomina>();

            if (Dias == null || Dias.Count == 0)
                return periodos;

            var diasVariacion = new List<DiaVariacion>();

            if (Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo)
            {
                // Partial days are grouped by percentage so that consecutive days at different
                // percentages become separate periods. Total layoff days are added after them, and
                // all periods are sorted by start date at the end.
                diasVariacion = ObtenerDiasEreParcialHuelgaParcial();
                // Days at 0% are excluded by ObtenerDiasEreParcialHuelgaParcial, so they produce
                // no period.
                var diasVariacionesPorCantidad = diasVariacion.GroupBy(x => x.Cantidad).ToList();
                foreach (var item in diasVariacionesPorCantidad)
                {
                    var periodosEreParcial = ConvertirDiasEnPeriodos(item.ToList());
                    if ((periodosEreParcial != null) && (periodosEreParcial.Count > 0))
                    {
                        periodos.AddRange(periodosEreParcial);
                    }

                }

                diasVariacion = ObtenerDiasEreTotal();
                var periodosEreTotal = ConvertirDiasEnPeriodos(diasVariacion);
                if ((periodosEreTotal != null) && (periodosEreTotal.Count > 0))
                {
                    periodos.AddRange(periodosEreTotal);
                }

            }
            else if (Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial)
            {
                diasVariacion = ObtenerDiasEreParcialHuelgaParcial();
                var diasVariacionesPorCantidad = diasVariacion.GroupBy(x => x.Cantidad).ToList();
                foreach (var item in diasVariacionesPorCantidad)
                {
                    var periodosHuelgaParcial = ConvertirDiasEnPeriodos(item.ToList());
                    if ((periodosHuelgaParcial != null) && (periodosHuelgaParcial.Count > 0))
                    {
                        periodos.AddRange(periodosHuelgaParcial);
                    }

                }
            }
            else
            {
                diasVariacion = ObtenerDias();
                periodos = ConvertirDiasEnPeriodos(diasVariacion).ToList<PeriodoCalculoNomina>();
            }


            return periodos.OrderBy(x => x.FechaInicio).ToList<PeriodoCalculoNomina>();
        }

        /// <summary>
        /// Joins consecutive calendar days into one period running from the start of the first day
        /// to the end of the last. Input must be sorted by date; a duplicate date closes the
        /// current period and starts another.
        /// </summary>
        private IList<PeriodoCalculoNomina> ConvertirDiasEnPeriodos(List<DiaVariacion> diasperiodo)
        {
            IList<PeriodoCalculoNomina> periodos = new List<PeriodoCalculoNomina>();
            int i = 0;

            PeriodoCalculoNomina periodoCalculoNomina = null;

            if (diasperiodo != null && diasperiodo.Count > 0)
            {
                do
                {
                    DateTime fecha = diasperiodo[i].Fecha.StartOfDay();
                    DateTime sigFecha = fecha.AddDays(1);

                    if (periodoCalculoNomina == null)
                    {
                        periodoCalculoNomina = new PeriodoCalculoNomina { FechaInicio = fecha, Variacion = this };
                    }

                    if ((i + 1) >= diasperiodo.Count)
                    {
                        periodoCalculoNomina.FechaFin = sigFecha.AddDays(-1).EndOfDay();
                        periodos.Add(periodoCalculoNomina);
                        i++;
                    }
                    else
                    {
                        DateTime fecha2 = diasperiodo[i + 1].Fecha.StartOfDay();
                        // A gap of more than one day closes the period at the end of the current
                        // day.
                        if (sigFecha != fecha2)
                        {
                            periodoCalculoNomina.FechaFin = sigFecha.AddDays(-1).EndOfDay();
                            periodos.Add(periodoCalculoNomina);
                            periodoCalculoNomina = new PeriodoCalculoNomina { FechaInicio = fecha2, Variacion = this };
                        }
                        i++;
                    }

                } while (i < diasperiodo.Count);
            }

            return periodos;
        }

        private List<DiaVariacion> ObtenerDias()
        {
            List<DiaVariacion> diasvariacion = new List<DiaVariacion>();

            // For abstention, only full (100%) days form periods.
            if (Tipo != TipoDiaYHoraEnum.DiasAbstencion)
                diasvariacion = Dias.OrderBy(x => x.Fecha).ToList();
            else
                diasvariacion = Dias.Where(x => x.Cantidad == 100).OrderBy(x => x.Fecha).ToList();


            return diasvariacion;
        }

        private List<DiaVariacion> ObtenerDiasEreTotal()
        {
            List<DiaVariacion> diasvariacion = new List<DiaVariacion>();
            return Dias.Where(x => x.Cantidad == 100).OrderBy(x => x.Fecha).ToList();
        }

        private List<DiaVariacion> ObtenerDiasEreParcialHuelgaParcial()
        {
            List<DiaVariacion> diasvariacion = new List<DiaVariacion>();

            return Dias.Where(x => x.Cantidad < 100 && x.Cantidad > decimal.Zero).OrderBy(x => x.Fecha).ToList();
        }        


        /// <summary>
        /// Indica si la variación tiene sábados dentro del mes
        /// </summary>
        public bool HasSabados => NumSabados > 0;


        private decimal NumDiasFestivos(DatosCalendario calendario, DayOfWeek dayOfWeek)
        {
            if (Dias == null)
                return decimal.Zero;

            decimal sabadosFestivos = new decimal();

            foreach (DiaVariacion dia in Dias)
            {
                // Adds each day's amount, not a count, so partial days contribute fractions.
                if (dia.Fecha.DayOfWeek == dayOfWeek && calendario.EvaluarSiEsUnDiaFestivo(dia.Fecha))
                    sabadosFestivos += dia.Importe(this);//Si es una Huelga Parcial el valor de la variacion se divide
            }

            return sabadosFestivos;
        }

        /// <summary>
        /// la cantidad de domingos festivos
        /// </summary>
        /// <param name="calendario"></param>
        /// <returns></returns>
        public decimal TotalDomingosFestivos(DatosCalendario calendario)
        {
            // Results are cached after the first call and ignore any later calendar argument or
            // change to Dias.
            if (totalDomingosFestivos != null)
                return totalDomingosFestivos.Value;

            totalDomingosFestivos = NumDiasFestivos(calendario, DayOfWeek.Sunday);

            return totalDomingosFestivos.Value;
        }

        /// <summary>
        /// la cantidad de sabados festivos
        /// </summary>
        /// <param name="calendario"></param>
        /// <returns></returns>
        public decimal TotalSabadosFestivos(DatosCalendario calendario)
        {
            if (totalSabadosFestivos != null)
                return totalSabadosFestivos.Value;

            totalSabadosFestivos = NumDiasFestivos(calendario, DayOfWeek.Saturday);

            return totalSabadosFestivos.Value;
        }

        /// <summary>
        /// Cantidad de festivos considerando el importe de la variacion.
        /// </summary>
        /// <param name="calendario"></param>
        /// <returns></returns>
        public decimal TotalFestivos(DatosCalendario calendario)
        {
            if (totalFestivos != null)
                return totalFestivos.Value;

            if (Dias == null)
            {
                totalFestivos = decimal.Zero;
                return totalFestivos.Value;
            }

            decimal diasFestivos = decimal.Zero;


            foreach (DiaVariacion dia in Dias)
            {
                if (calendario.EvaluarSiEsUnDiaFestivo(dia.Fecha))
                    diasFestivos += dia.Importe(this);//Si es una Huelga Parcial el valor de la variacion se divide
            }


            totalFestivos = diasFestivos;

            return totalFestivos.Value;
        }

        internal decimal NumSabados
        {
            get
            {
                if (sabados != null)
                    return sabados.Value;

                if (Dias == null)
                    return decimal.Zero;

                decimal diasSabado = new decimal();

                foreach (DiaVariacion dia in Dias)
                {
                    if (dia.Fecha.DayOfWeek == DayOfWeek.Saturday)
                        diasSabado += dia.Importe(this);
                }

                // Cached the first time it is read; later changes to Dias are not reflected. A
                // null Dias returns zero without caching.
                sabados = diasSabado;

                return sabados.Value;

            }
        }
        
        /// <summary>
        /// Indica si la variación tiene domingos dentro del mes
        /// </summary>
        public bool HasDomingos => NumDomingos > 0;

        /// <summary>
        /// Cantidad de domingos que incluye la variación.
        /// </summary>
        public decimal NumDomingos
        {
            get
            {
                if (domingos != null)
                    return domingos.Value;

                if (Dias == null)
                    return decimal.Zero;

                decimal diasDomingo = new decimal();

                foreach (DiaVariacion dia in Dias)
                {
                    if (dia.Fecha.DayOfWeek == DayOfWeek.Sunday)
                        diasDomingo += dia.Importe(this);
                }

                domingos = diasDomingo;

                return domingos.Value;
            }
        }

        public bool IsDiaPorcentaje
        {
            get
            {
                return (Tipo == TipoDiaYHoraEnum.DiasAsuntosPropios || Tipo == TipoDiaYHoraEnum.DiasSancion || Tipo == TipoDiaYHoraEnum.DiasAbstencion
                    || Tipo == TipoDiaYHoraEnum.DiasHuelgaParcial || Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo);
            }
        }

        /// <summary>
        /// Actualiza el total de los campos con los datos de los días
        /// </summary>
        public void SetTotalDiasOrTotalHoras()
        {
            if (Dias != null)
            {
                TotalDias = Dias.Count;
                // TotalHoras is the sum of the day quantities, which for percentage types is a sum
                // of percentages.
                TotalHoras = Dias.Sum(x => x.Cantidad);
            }
            else
            {
                TotalDias = decimal.Zero;
                TotalHoras = decimal.Zero;
            }
        }

        /// <summary>
        /// Actualiza la descripción de la variación según el total de los días/horas y el tipo de variación
        /// </summary>
        public void ActualizarDescripcion()
        {
            string tipoLiteral = ResourceProviderFactory.TranslateLabel(Tipo.ToString());

            // A non-zero hour total takes precedence over days in the description.
            if (TotalHoras > 0)
            {
                Descripcion = string.Format("{0} horas de {1}", TotalHoras, tipoLiteral);
            }
            else
            {
                Descripcion = string.Format("{0} días de {1}", TotalDias, tipoLiteral);
            }
        }
    }
}
