using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Abstracción de cálculo de nómina base (independiente de modalidades de contratación)
    /// </summary>
    public abstract partial class CalculoNominaBase: ICalculoNomina
    {
        #region Métodos privados

        /// <summary>
        /// Crear aportación empresa
        /// </summary>
        /// <param name="codigo"></param>
        /// <param name="descripcion"></param>
        /// <param name="porcentaje"></param>
        /// <param name="basecalculo"></param>
        /// <param name="isHoraExtra"></param>
        /// <param name="tipo"></param>
        /// <returns></returns>
        protected Concepto CrearAportacionSeguridadSocialEmpresa(string codigo,
                                                                 string descripcion,
                                                                 decimal porcentaje,
                                                                 decimal basecalculo,
                                                                 bool isHoraExtra,
                                                                 TipoConceptoEnum tipo)
        {
            // Porcentaje is a percent, so it is divided by 100 before multiplying. Example: 23.6
            // and a base of 1500 give 354 before rounding.
            decimal devuelve = (porcentaje / 100) * basecalculo;
            if (AplicaTrabajadorCotizacionEmpresaContingenciasComunesAdicionalDesde31122021())
            {
                if (ConceptosNominaEnum.AportacionBCCEmpresa.GetIntValue().ToString() == codigo)
                {
                    // The fixed increment goes in only for the common-contingency company
                    // contribution and only when that rule applies. It is added after the
                    // percentage and before rounding, so the rounded import includes it.
                    devuelve = devuelve + IncrementoCotizacionContingenciasComunesContratosMenor30Dias;
                }
            }
            // Rounding is done once, on the final amount, so the increment and the percentage
            // share a single rounding step.
            decimal importe = devuelve.Redondear();
            return NominasFactory.CrearAportacionEmpresa(codigo, descripcion, basecalculo, porcentaje, importe, true, isHoraExtra, tipo);
        }

        private Concepto CrearConcepto(string codigo, string descripcion, decimal cantidad, decimal importe, decimal devengo, decimal deduccion, bool isPorcentaje, bool isHoraExtra, DistribucionPagasExtra? distribucionPagaExtra = null)
        {
            return NominasFactory.CrearConceptoSalarialNomina(codigo, descripcion, cantidad, importe, devengo, deduccion, isPorcentaje, isHoraExtra, distribucionPagaExtra);
        }

        /// <summary>
        /// Calcula los importes de los conceptos de CC y PPE de aplicar se normalizan T1/T2
        /// </summary>
        protected virtual void CalcularImportesBaseDeCotizacion()
        {
            if (AplicaBasesCotizacion())
            {
                // si es un jubilado parcial y no aplican sus coeficientes, se calcula igual que si fuera a tiempo Completo.
                if (AplicaCalculoTrabajadorJubiladoParcial() && !AplicaCoeficienteTrabajadorJubiladoParcial())
                {
                    // A partial retiree without coefficients skips the whole breakdown below. None
                    // of the CC and CP bases are computed here.
                    AsignarBasesATiempoCompletoJubiladoParcial();
                }
                else
                {
                    #region Otros Conceptos Cotización

                    //c&c
                    decimal importe = CalcularImporteConceptosSalariales();
                    // BC includes the distributed extra payments on top of the salary concepts.
                    this.BC = importe + ImportePagasDistribuidas;

                    //cc
                    this.BCCPPE = CalcularImporteConceptosContingenciasComunesPPE();

                    // pp
                    this.BCPPPE = CalcularImporteConceptosProfesionalesComunesPPE();

                    #endregion

                    #region Base CC

                    //BCC: la base de CC es igual a la base cotización de los conceptos salariales + ppdo único
                    decimal importeConceptosCC = CalcularImporteConceptosContingenciasComunes();
                    // The concept amount for CC is kept apart from BCC because BCC later adds the
                    // proration.
                    this.ImporteConceptosCC = importeConceptosCC;

                    BCC = importeConceptosCC;

                    // The proration and the distributed payments are added only when the extra
                    // payment calculation exists. Otherwise CalculoPagasExtra could be null.
                    if (this.HasCalculoPagasExtra)
                    {
                        // Añadimos el importe de la prorrata, incluido el retroactivo
                        BCC = BCC + ImportePagasDistribuidas + this.CalculoPagasExtra.ImporteProrrata;
                    }

                    // The base for holidays of less than one day is kept from the settlement. If
                    // that branch does not run, the current value of the property is added below,
                    // whatever it is.
                    if (this.HasFiniquito && CalculoFiniquito != null)
                    {
                        // Para finiquitos con vacaciones menores a un día, hay que añadir la parte proporcional
                        if (CalculoFiniquito.VacacionesNoDisfrutadas < 1)
                        {
                            BaseVacacionesMenorA1Dia = CalculoFiniquito.ImporteVacacionesNoDisfrutadas;
                        }
                    }
                    // The same holiday amount goes into the concept amount, BCC and BCP, so both
                    // bases stay consistent.
                    ImporteConceptosCC += BaseVacacionesMenorA1Dia;
                    BCC += BaseVacacionesMenorA1Dia;
                    // This runs before normalising, because NormalizarBCC compares against the
                    // replaced worker's base.
                    ObtenerBasesDeCotizacionTrabajadorRelevistaSustituidoPorJubilacion();
                    // calculo de la base de CC normalizada para la cotización con los tramos T1/T2. Hasta el limite de 2,2 veces el smi
                    this.BCCNormalizada = this.NormalizarBCC(BCC, true);

                    // Se ajusta la obtenido en las bases de cotización en el mes de Diciembre  
                    AjustarBCCNormalizada();

                    #endregion

                    #region Base CP

                    //BCP: La base de CP es igual a la base cotización de los conceptos salariales + ppdo único
                    decimal importeConceptosCP = CalcularImporteConceptosSalarialesContigenciasProfesionales();

                    BCP = importeConceptosCP;

                    if (this.HasCalculoPagasExtra)
                    {
                        // Añadimos el importe de la prorrata, incluido el retroactivo
                        BCP = BCP + ImportePagasDistribuidas + this.CalculoPagasExtra.ImporteProrrata;
                    }

                    // CP repeats the CC construction: concepts, plus the proration when it exists,
                    // plus the holiday amount.
                    BCP += BaseVacacionesMenorA1Dia;
                    // calculo de la base de CP normalizada para la cotización con los tramos T1/T2. Hasta el limite de 2,2 veces el smi
                    this.BCPNormalizada = this.NormalizarBCP(BCP);

                    // Se calcula las bases normalizadas para Desempleo, Fogasa y Formación Profesional
                    this.BaseDesempleoNormalizada = this.NormalizarBaseDesempleo(BCP);
                    // Unemployment, training and Fogasa all take the same raw BCP and normalise it
                    // in their own way.
                    this.BaseFormacionProfesionalNormalizada = this.NormalizarBaseFormacionProfesional(BCP);
                    this.BaseFogasaNormalizada = this.NormalizarBaseFogasa(BCP);

                    // Se ajusta la obtenido en las bases de cotización en el mes de Diciembre  
                    AjustarBCPNormalizada();

                    #endregion
                }
            }
        }

        #endregion

        #region Métodos públicos
        
        /// <summary>
        /// Crea un concepto de paga extra
        /// </summary>
        /// <param name="pagaExtra"></param>
        /// <param name="importe"></param>
        /// <param name="distribucionPagaExtra"></param>
        /// <returns></returns>
        private Concepto CrearConceptoPagaExtra(PagaExtra pagaExtra, decimal importe, DistribucionPagasExtra distribucionPagaExtra)
        {
            // A null is rejected before reading Codigo and Nombre.
            if (pagaExtra == null)
            {
                throw new ArgumentNullException("pagaExtra");
            }

            // Payments distributed month by month add the translated "Distribuida" label to the
            // name.
            return CrearConceptoPagaExtra(pagaExtra.Codigo, distribucionPagaExtra == DistribucionPagasExtra.AbonarMesAMes ? pagaExtra.Nombre + " " + ResourceProviderFactory.TranslateLabel("Distribuida") : pagaExtra.Nombre, importe, distribucionPagaExtra, false);
        }

        private Concepto CrearConceptoPagaExtra(string codigo, string nombre, decimal importe, DistribucionPagasExtra distribucionPagaExtra, bool esDescuento = false)
        {
            // The amount goes to accrual or to deduction depending on esDescuento, never to both.
            // The quantity is always 1.
            return CrearConcepto(codigo, nombre, 1, importe, (!esDescuento ? importe : 0), (esDescuento ? importe : 0), false, false, distribucionPagaExtra);
        }
    
        /// <summary>
        /// Crea un concepto de nómina para un concepto maestro
        /// </summary>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public Concepto CrearConceptoNomina(ConceptoSalarial concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            IConceptoCalculator calc = Laboral.Domain.Factories.Nominas.ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(concepto);
            // A concept with no calculator cannot be priced, so an exception is thrown instead of
            // leaving it out of the payroll.
            if (calc == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("SinCalculadorConcepto"));
            }

            return calc.CrearConcepto(this);
        }

        /// <summary>
        /// Crea un concepto de nómina para un trabajador que tiene el concepto asociado
        /// </summary>
        /// <param name="concepto"></param>
        /// <returns></returns>
        public Concepto CrearConceptoNominaTrabajador(ConceptoSalarialTrabajador concepto)
        {
            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // This is looked up from the worker's concept, unlike CrearConceptoNomina, which looks
            // it up by the master concept's code.
            IConceptoCalculator calc = Laboral.Domain.Factories.Nominas.ConceptoCalculatorFactory.ObtenerCalculador(concepto);
            if (calc == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("SinCalculadorConcepto"));
            }

            return calc.CrearConcepto(this);
        }

        internal void CalcularDiasDelPeriodo()
        {
            // Real working and unpaid internship days are applied first, because the counts of
            // active and worked days that follow depend on them.
            AplicarVariacionDiasJornadasReales();

            //se ha de calcular antes de que se aplique  la variación de dias de inactividad( aplica solo a Contratos Sistema Especial Frutas, Hortalizas y Conservas Vegetales
            AplicarVariacionHorasCotizadas();
            
            // crea un periodo de alta
            DatosContrato datosContrato = this.Ficha.DatosContrato;
            PeriodoCalculoNomina periodoAlta = DiasCalculoNominaHelper.CrearPeriodoAlta(datosContrato, FechaInicio, FechaFin);
            // The registration period is added before counting active days, which are calculated
            // from the periods.
            this.AnyadirPeriodo(periodoAlta);

            this.DiasActivos = this.ObtenerDiasActivos(FechaInicio, FechaFin);
            this.DiasTrabajados = ObtenerDiasTrabajados();
            // The third argument counts the active days for the extra payments separately from the
            // ordinary active days.
            this.DiasActivosPagaExtra = this.ObtenerDiasActivos(FechaInicio, FechaFin, true);
            this.DiasMes = this.ObtenerDiasMes();

            this.TotalDomingos = DiasCalculoNominaHelper.ObtenerNumDomingosEntreFechas(datosContrato, FechaInicio, FechaFin);
            this.TotalFestivos = DiasCalculoNominaHelper.ObtenerNumDiasFestivosCentro(datosContrato, Centro, FechaInicio, FechaFin, incluirSabados: true, incluirDomingos: false);
    		this.DiasLunesAViernes = ObtenerNumeroDiasDevengadosLunesAViernes(FechaInicio, FechaFin);
            this.DiasLunesASabado = ObtenerNumeroDiasDevengadosLunesASabado(FechaInicio, FechaFin);
            this.DiasDescanso = ObtenerDiasDescanso();
            HorasTrabajadas = ObtenerHorasTrabajadas();
            // Inactivity is created last, once the contributed hours and the period counts are
            // already applied.
            CrearVariacionDiasInactividad(); // se aplica despues de AplicarHorasCotizadas. variacion especial para Frutas, hortalizas y conservas vegetales
        }

        /// <summary>
        /// Aplicacion de la variacion de horas cotizadas se aplica antes de asignar los dias de inactividad.
        /// Para el contrato especial de Frutas, Hortalizas y Conservas Vegetales
        /// </summary>
        private void AplicarVariacionHorasCotizadas()
        {
            // Only the first variation of contributed hours is applied. Any others of the same
            // type are ignored.
            VariacionDiaYHora variacion = this.Variaciones != null ? this.Variaciones.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.HorasCotizadas).FirstOrDefault() : null;
            if (variacion != null)
            {
                variacion.Aplicar(this);
            }
        }

        /// <summary>
        /// Aplicar variacion de días reales y prácticas no remuneradas
        /// </summary>
        public void AplicarVariacionDiasJornadasReales()
        {
            if (this.EsCalculoCotizacionJornadasReales || AplicaTrabajadorPracticasNoRemuneradas())
            {
                VariacionDiaYHora variacion = this.Variaciones != null ? this.Variaciones.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.DiasJornadasRealesPracticas).FirstOrDefault() : null;
                if (variacion != null)
                {
                    // A variation already entered takes priority. The days are generated from the
                    // working-time distribution only when there is none.
                    variacion.Aplicar(this);
                }
                else
                {
                    //crea la variacion con la cantidad de días calculados por la distribución de jornada
                    this.VariacionDiasJornadasRealesPracticas = CrearVariacionDiasJornadasRealesPracticasDeLaDistribucionDeJornada();
                    if (this.VariacionDiasJornadasRealesPracticas != null)
                    {
                        // The generated variation is saved on the record only if the calculation
                        // is being saved. It is still applied to this calculation either way.
                        if (Guardar)
                        {
                            this.Ficha.AddVariacion(this.VariacionDiasJornadasRealesPracticas);
                        }

                        // Se aplican los días de práctica
                        this.AnyadirVariacion(this.VariacionDiasJornadasRealesPracticas);
                        this.VariacionDiasJornadasRealesPracticas.Aplicar(this);
                    }
                    else
                    {
                        // If there is no variation and none can be generated, the payroll cannot
                        // be calculated, so an exception is thrown instead of continuing with zero
                        // days.
                        throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaXNoDefinidoNumDiasJornadas"));
                    }
                }
            }
        }

        /// <summary>
        /// Crea una variacions de días de inactividad a partir de los días definidos en la jornada y rango de fechas. usado para contrato de Sistema Especial Frutas , Hortalizas y Conservas Vegetales
        /// </summary>
        private void CrearVariacionDiasInactividad()
        {
            if (this.EsCalculoNominaSistemaEspecialFrutasHortalizasConservasVegetales)
            {
                VariacionDiaYHora variacion = this.Variaciones != null ? this.Variaciones.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.DiasInactividad).FirstOrDefault() : null;
                // It is created only if there is none yet, so an inactivity variation entered by
                // hand is respected.
                if (variacion == null)
                {
                    //crea la variacion con los días no activos
                    this.VariacionDiasInactividad = CrearVariacionDiasInactividadDeLaDistribucionDeJornada();
                    if (this.VariacionDiasInactividad != null)
                    {
                        if (Guardar)
                        {
                            this.Ficha.AddVariacion(this.VariacionDiasInactividad);
                        }

                        // Se añade la variación de días de inactividad
                        this.AnyadirVariacion(this.VariacionDiasInactividad);
                    }
                }
            }
        }


        /// <summary>
        /// si es cálculo de nómina guarda la textoEspecialNomian
        /// </summary>
        /// <param name="texto">texto para el trabajador para la confección decla nómina</param>
        public void CrearTextoEspecialNomina(string texto)
        {
            if (Guardar)
            {
                VariacionDiaYHora variacion = this.Variaciones != null ? this.Variaciones.OfType<VariacionDiaYHora>().Where(v => v.Tipo == TipoDiaYHoraEnum.TextoEspecialEnNomina).FirstOrDefault() : null;
                // A variation that is already stored (Id > 0) is removed and rebuilt with only the
                // new text. An unsaved one accumulates texts, one per line.
                if (variacion != null && variacion.Id > 0)
                {
                    this.Ficha.RemoveVariacion(variacion);
                    variacion = null;
                }
                if (variacion == null)
                {
                    // crear la variación
                    variacion = TrabajadorFactory.CreateVariacionDiaYHora(this.FechaInicio.Year, this.FechaInicio.Month, "Texto especial nómina", 0, 0, texto, TipoDiaYHoraEnum.TextoEspecialEnNomina);
                    this.Ficha.AddVariacion(variacion);
                }
                else
                {
                    // A line break is put in only if there is earlier text, to avoid an empty
                    // first line.
                    if (!String.IsNullOrEmpty(variacion.Texto))
                    {
                        variacion.Texto += Environment.NewLine;
                    }
                    variacion.Texto += texto;
                }
            }
        }

        /// <summary>
        /// Crea la variacion de días y horas de dias activos reales y prácticos para el periodo de cálculo.
        /// Pone la variacion del periodo a nulo si no se va a realizar el calculo por dias reales y prácticos
        /// o lo crea con la cantidad de días.
        /// </summary>
        public VariacionDiaYHora CrearVariacionDiasJornadasRealesPracticasDeLaDistribucionDeJornada()
        {
            //no crear la variacion de días, no corresponde a las condiciones expresadas por cobrar cotización por dias reales y practicas
            if (EsCalculoCotizacionJornadasReales && !AplicaCrearVariacionDiasJornadasReales())
            {
                // Returning null here makes AplicarVariacionDiasJornadasReales throw its
                // exception.
                return null;
            }

            System.Collections.Generic.IList<DiaVariacion> diasVariacion = new System.Collections.Generic.List<DiaVariacion>();

            // The centre's calendar for the start year is used for the whole range. This assumes
            // the period does not cross into another year.
            DatosCalendario datosCalendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == this.FechaInicio.Year).FirstOrDefault();
            if (datosCalendario == null)
            {
                // Without the year's calendar the devengued days cannot be decided, so an
                // exception is thrown.
                throw new NoHayCalendarioException(FechaInicio.Year);
            }

            // The range includes both ends, FechaInicio and FechaFin.
            for (DateTime dia = FechaInicio; dia <= this.FechaFin; dia = dia.AddDays(1))
            {
                // Under the Monday to Friday agricultural scheme, weekends are never counted,
                // whatever the distribution says.
                if (AplicaSistemaEspecialAgrarioCotizacionLunesAViernes() && (dia.DayOfWeek == DayOfWeek.Saturday || dia.DayOfWeek == DayOfWeek.Sunday))
                {
                    // turno libre de sábados y domingos
                    continue;
                }

                //comprobar que el día lo devenga el trabajador
                if (this.Ficha.DatosContrato.EsDiaDevengadoConDistribucionJornadayHoras(dia, datosCalendario))
                {
                    diasVariacion.Add(new DiaVariacion() { Fecha = dia });
                }
            }

            VariacionDiaYHora variacion = Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.TrabajadorFactory.CreateVariacionDiaYHora(this.FechaInicio.Year,
                                 this.FechaInicio.Month,
                                 diasVariacion.Count + " días de Días de Jornadas Reales / Prácticas",
                                 diasVariacion.Count, 0, null, TipoDiaYHoraEnum.DiasJornadasRealesPracticas);

            foreach (DiaVariacion diaVariacion in diasVariacion)
            {
                variacion.AnyadirDiaDeVariacion(diaVariacion.Fecha, diaVariacion.Cantidad, diaVariacion.Descripcion);
            }
            return variacion;
        }

        /// <summary>
        /// Crea la variacion de días para los días de inactividad a partir de los días precisados
        /// </summary>
        private VariacionDiaYHora CrearVariacionDiasInactividadDeLaDistribucionDeJornada()
        {
            System.Collections.Generic.IList<DiaVariacion> diasVariacion = new System.Collections.Generic.List<DiaVariacion>();
            // Days already in the registration or holiday variations are not counted as
            // inactivity.
            VariacionDiaYHora variacionAlta = Variaciones?.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasCotizacionAlta).FirstOrDefault();
            VariacionDiaYHora variacionVacaciones = Variaciones?.OfType<VariacionDiaYHora>().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasVacacionesDisfrutadasPeriodo).FirstOrDefault();
            List<DiaVariacion> diasIgnorar = new List<DiaVariacion>();

            if (variacionAlta != null)
            {
                diasIgnorar.AddRange(variacionAlta.Dias);
            }

            if (variacionVacaciones != null)
            {
                diasIgnorar.AddRange(variacionVacaciones.Dias);
            }

            DatosCalendario datosCalendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == this.FechaInicio.Year).FirstOrDefault();
            if (datosCalendario == null)
            {
                throw new NoHayCalendarioException(FechaInicio.Year);
            }

            for (DateTime dia = FechaInicio; dia <= this.FechaFin; dia = dia.AddDays(1))
            {
                // When there are days from a registration or holiday variation, every other day in
                // the range counts as inactive and the calendar is not consulted. Without those
                // variations, the contract's working-time distribution decides instead.
                if (diasIgnorar != null && diasIgnorar.Count > 0)
                {
                    //comprobar que el día no está entre los días a ignorar
                    if (!diasIgnorar.Any(x => x.Fecha.Day == dia.Day))
                    {
                        diasVariacion.Add(new DiaVariacion() { Fecha = dia });
                    }
                }
                else
                {
                    //comprobar que el día es inactivo para el trabajador
                    if (this.Ficha.DatosContrato.EsDiaInactivoConDistribucionJornadayHoras(dia, datosCalendario))
                    {
                        diasVariacion.Add(new DiaVariacion() { Fecha = dia });
                    }
                }
            }

            VariacionDiaYHora variacion = Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.TrabajadorFactory.CreateVariacionDiaYHora(this.FechaInicio.Year,
                                 this.FechaInicio.Month,
                                 diasVariacion.Count + " días de Días de Inactividad",
                                 diasVariacion.Count, 0, null, TipoDiaYHoraEnum.DiasInactividad);

            foreach (DiaVariacion diaVariacion in diasVariacion)
            {
                variacion.AnyadirDiaDeVariacion(diaVariacion.Fecha, diaVariacion.Cantidad, diaVariacion.Descripcion);
            }
            return variacion;
        }

        #endregion

        #region Normalización Bases de Cotización

        /// <summary>
        /// Normaliza la base de Cotización para obtener T1 y T2 - Se incluye en la clase base por ser el cálculo de la normalización general
        /// </summary>
        /// <param name="bcc"></param>
        /// <param name="calcularSolidaridad"></param>
        /// <returns></returns>
        public virtual decimal NormalizarBCC(decimal bcc, bool calcularSolidaridad = true)
        {
            decimal minimoMensual = 0;
            decimal maximoMensual = 0;
            decimal bccNormalizada = 0;
            // The minimum is compared with the base minus the improvement amounts. If the ordinary
            // part already exceeds the monthly minimum, the base itself becomes the floor.
            // Otherwise the floor is the minimum plus the improvements, so they are never absorbed
            // by the minimum.
            if (MinimoMesCalculadoCC < (bcc - BCCPPE))
            {
                minimoMensual = bcc;
            }
            else
            {
                minimoMensual = MinimoMesCalculadoCC + BCCPPE;
            }

            if (LimiteGrupoTarifa != null)
            {
                // The maximum is the lower of the computed monthly maximum and the tariff group
                // ceiling. If there is no tariff limit and the sea regime case does not apply, it
                // stays 0.
                maximoMensual = MaximoMesCalculadoCC > LimiteGrupoTarifa.MaximoMes.Value ? LimiteGrupoTarifa.MaximoMes.Value : MaximoMesCalculadoCC;
            }
            else if (this.EsCalculoRegimenMarZonaGrupo)
            {
                // The cast assumes this flag is only set on a sea regime calculation. Any other
                // subclass setting it would throw InvalidCastException here.
                maximoMensual = MaximoMesCalculadoCC > ((CalculoNominaRegimenMar)this).LimiteGrupoRegimenMarTarifa.CotizacionMensual ? ((CalculoNominaRegimenMar)this).LimiteGrupoRegimenMarTarifa.CotizacionMensual : MaximoMesCalculadoCC;
            }

            // Both limits are scaled by the multiple-employment percentage for common
            // contingencies. Example: with 60, a minimum of 1200 becomes 720.
            minimoMensual = (minimoMensual * Ficha.DatosContrato.ContingenciasComunesPluriempleo / 100).Redondear();
            maximoMensual = (maximoMensual * Ficha.DatosContrato.ContingenciasComunesPluriempleo / 100).Redondear();

            if (calcularSolidaridad)
            {
                // La parte de base de cotización que supera los mínimos es objeto de cotización adicional a la Seguridad Social
                // del 1% para sus importes integros superiores a 2,2 veces el SMI.Aplica para trabajadores a tiempo completo
                // y a tiempo parcial con computo anual con por lo menos un 50% mayor de las horas a la semana o al mes
                AnyadirCaluloTramosExcesoBCCAdicionalSolidaridad(bcc, maximoMensual);
            }

            bccNormalizada = Normalizar(bcc, minimoMensual, maximoMensual);

            #region Incapacidad temporal

            if (!(CalculoPrestacionesIT is null))
            {
                // Temporary incapacity days are added after normalising, so they are not clipped
                // by the minimum and maximum of the worked part.
                bccNormalizada += CalculoPrestacionesIT.BCCIncapacidadTemporalPorTodosLosDias;
                // Days on registration are counted only to test the ceiling. They are not added to
                // the result, but any excess over the group maximum is taken off the normalised
                // base.
                decimal importe = bccNormalizada + CalculoPrestacionesIT.BCCIncapacidadTemporalPorDiasEnAlta;

                if (!(LimiteGrupoTarifa is null) && importe > LimiteGrupoTarifa.MaximoMes.Safe())
                {
                    bccNormalizada -= importe - LimiteGrupoTarifa.MaximoMes.Safe();
                }
            }

            #endregion

            //dias ere + importe base categoria)
            bccNormalizada = bccNormalizada + this.ImporteCotizadoBaseMinimaCC + BCCDiasEre;

            //si es un relevista que sustituye a un jubilado parcial coge la base del trabajador sustituido si es mayor
            if (AplicaTrabajadorRelevistaSustituidoPorJubilacion())
            {
                // For a replacement worker, the replaced worker's base is used only when it is
                // greater, so the result never falls below what was computed.
                if (this.BCCTrabajadorSustituido != null && this.BCCTrabajadorSustituido > bccNormalizada)
                {
                    bccNormalizada = this.BCCTrabajadorSustituido.GetValueOrDefault();
                }
            }
            return bccNormalizada;
        }

        #endregion

    }
}
