/*
 * Computes the pay amount for a worker's vacation days in a payroll calculation and builds the
 * matching payroll concept. DoCalcularImporte chooses among five sources: zero for
 * informative-only payrolls, a delegated calculator for arrears or vacation variations, a
 * per-concept sum based on previous earnings, or a fixed amount set on the worker's file. The
 * per-concept path also creates one extra payroll line per affected concept and stores it in
 * Asociados; DoCrearConcepto then attaches that list to the concept it builds, so the amount must
 * be calculated first. Subclasses change the day count and affected concepts by overriding
 * NumDiasVariacion and ObtenerConceptosAfectados.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    //<summary>
    // Calcula el importe de un concepto salarial relacionado con las vacaciones.
    //</summary>
    internal class DiasVacacionesConceptoCalculator : DiaVariacionConceptoCalculatorBase
    {
        #region Constructor

        //<summary>
        ///  Inicializa una nueva instancia de la clase <see cref = "DiasVacacionesConceptoCalculator" />.
        //</summary>
        //<param name = "concepto" > <see cref = "Concepto" /> sobre el que se realizará el cálculo.</param>
        internal DiasVacacionesConceptoCalculator(ConceptoSalarial concepto)
            : base(concepto)
        {
            // El importe de este concepto no afecta a la reducción salarial
            ExcluidoReduccionSalarial = true;
        }

        #endregion

        #region DiaVariacionConceptoCalculatorBase Implementation

        /// <summary>
        /// Extra payroll lines built during DoCalcularImporte, one per affected concept on the
        /// per-concept paths. It stays null until AnyadirConceptosAsociados first runs, and
        /// DoCrearConcepto passes it on as it is, null included.
        /// </summary>
        public IList<Concepto> Asociados
        {
            get;
            set;
        }

        //<summary>
        // Indica si se aplica las vacaciones disfrutadas a nivel de nómina informativo con el calculo del tipo de control.
        //</summary>
        public virtual bool AplicaVacacionesDisfrutadasNivelInformativo(CalculoNominaBase calculoBase)
        {
            // Virtual so that a subclass can replace the rule; the vacaciones-no-disfrutadas
            // calculator returns false, so its amount is never forced to zero here.
            return calculoBase.AplicaVacacionesDisfrutadasNivelInformativo();
        }

        //<summary>
        // Calcula el importe de un concepto salarial.
        //</summary>
        //<param name = "calculo" > Calculo cuyo resultado es el importe del concepto por el que responde este calculador.</param>
        //<returns>Importe del concepto salarial.</returns>
        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            // Starts at zero, and zero is the result when the informative rule applies or when
            // there are no vacation days.
            var importe = default(decimal);

            var calculoBase = calculo as CalculoNominaBase;
            // The `as` cast yields null both for a null argument and for an ICalculoNomina that is
            // not a CalculoNominaBase, so both cases raise ArgumentNullException.
            if (calculoBase == null || calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }
            var conceptos = ObtenerConceptosAfectados(calculo);
            // A null list is an error, but an empty list is allowed: the per-concept loops then
            // add nothing and the amount stays zero.
            if (conceptos == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("ConceptosVacacionesNoNull"));
            }
            if (AplicaVacacionesDisfrutadasNivelInformativo(calculoBase))
            {
                importe = default(decimal);
            }
            else
            {
                // Arrears by percentage increase apply only when the worker has a concept with the
                // same code as this calculator's concept. In that case the amount comes from that
                // concept's own calculator.
                if (calculoBase.CriterioCalculoAtraso == CriterioDeCalculoEnum.IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados &&
                    calculoBase.ConceptosSalariales.Any(x => x.ConceptoSalarialMaestro.Codigo == concepto.Codigo))
                {
                    var conceptoATratar = calculoBase.ConceptosSalariales.FirstOrDefault(x => x.ConceptoSalarialMaestro.Codigo == concepto.Codigo);
                    // The month flags are set on the object stored in
                    // calculoBase.ConceptosSalariales, so the change lasts for anything else that
                    // reads this concept during the same calculation.
                    conceptoATratar.CalcularMes01 = true;
                    conceptoATratar.CalcularMes02 = true;
                    conceptoATratar.CalcularMes03 = true;
                    conceptoATratar.CalcularMes04 = true;
                    conceptoATratar.CalcularMes05 = true;
                    conceptoATratar.CalcularMes06 = true;
                    conceptoATratar.CalcularMes07 = true;
                    conceptoATratar.CalcularMes08 = true;
                    conceptoATratar.CalcularMes09 = true;
                    conceptoATratar.CalcularMes10 = true;
                    conceptoATratar.CalcularMes11 = true;
                    conceptoATratar.CalcularMes12 = true;

                    importe = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoATratar).CalcularImporte(calculo);
                }
                else
                {
                    var calculoBase1 = calculo as CalculoNominaBase;
                    // An informed vacation variation takes precedence: the amount comes from the
                    // calculator for the special VacacionesDisfrutadas concept. The subclass
                    // checks its own no-disfrutadas variation before it reaches this method.
                    if (calculoBase1.HasVariacionConceptoVacaciones)
                    {
                        importe = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(
                            calculoBase1.ObtenerConceptoTrabajadorFromConceptosEspeciales(ConceptosNominaEnum.VacacionesDisfrutadas)).CalcularImporte(calculo);
                    }
                    else
                    {
                        // The per-concept path runs when the file lacks either the calculation key
                        // or the fixed amount. Only when both are present does the fixed-amount
                        // branch below run.
                        if (calculo.Ficha.ClaveCalculoVacaciones == null || !calculo.Ficha.ImporteFijoVacaciones.HasValue)
                        {
                            var diasVariacion = NumDiasVariacion(calculo);

                            // Zero or negative days return zero before any associated line is
                            // created, so Asociados is left untouched.
                            if (diasVariacion <= 0)
                            {
                                return importe;
                            }
                            var coefParcialidad = calculo.Ficha.DatosContrato.CoeficienteTiempoParcial;
                            //calculo vacaciones parciales
                            if (coefParcialidad != null && coefParcialidad.Value > 0 && coefParcialidad.Value < 1000 && calculo.AplicaParticularidad(ParticularidadesEnum.CalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidad))
                            {
                                // Inside both loops, `concepto` is the loop's worker concept, not
                                // the calculator's own concept field.
                                foreach (var concepto in conceptos)
                                {
                                    var importeConceptoPagaExtra = default(decimal);
                                    var conceptoVariacionPayExtra =
                                        calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo == concepto.ConceptoSalarialMaestro.Codigo)
                                            .FirstOrDefault();
                                    // In this part-time branch, a concept with no matching worker
                                    // concept on the file adds nothing and creates no associated
                                    // line.
                                    if (conceptoVariacionPayExtra != null)
                                    {
                                        if (conceptoVariacionPayExtra.ConceptoSalarialMaestro.NumMesesCalculoPagasExtraVacaciones != null)
                                        {
                                            // With NumMesesCalculoPagasExtraVacaciones set, the
                                            // daily average over previous months is multiplied by
                                            // the vacation days. Otherwise the concept's own
                                            // calculator supplies the daily figure through
                                            // CalcularImporteConceptoPagasFiniquitos.
                                            importeConceptoPagaExtra = ((new ImporteDiarioMediaMesesAnterioresCalculator(conceptoVariacionPayExtra)).CalcularImporte(calculo)) * diasVariacion;

                                        }
                                        else
                                        {
                                            importeConceptoPagaExtra = (ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoVariacionPayExtra)).CalcularImporteConceptoPagasFiniquitos(calculo, null) * diasVariacion;

                                        }

                                        // Per-day price shown on the line, rounded; for example,
                                        // 150.30 over 3 days gives 50.10.
                                        decimal coeficiente = diasVariacion > 0 ? ((importeConceptoPagaExtra / diasVariacion).Redondear()) : 1;

                                        // Units are the vacation days, the price is the
                                        // coefficient, the whole amount is posted as devengo, and
                                        // deducción is zero.
                                        ConceptoSalarialNomina conceptoNomina =
                                            (ConceptoSalarialNomina)NominasFactory.CrearConceptoSalarialNomina(
                                                concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                                concepto.ConceptoSalarialMaestro.Descripcion, diasVariacion,
                                                coeficiente, importeConceptoPagaExtra, 0,
                                                false, concepto.EsHoraExtra());
                                        AnyadirConceptosAsociados(conceptoNomina);

                                        importe +=
                                            importeConceptoPagaExtra;
                                    }
                                }
                            }
                            else
                            {
                                foreach (var concepto in conceptos)
                                {
                                    var importeConceptoPagaExtra = default(decimal);
                                    var conceptoVariacionPayExtra =
                                        calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.Where(x => x.ConceptoSalarialMaestro.Codigo == concepto.ConceptoSalarialMaestro.Codigo)
                                            .FirstOrDefault();
                                    // Unlike the part-time branch, a missing worker concept does
                                    // not skip the concept. It falls through to the
                                    // simulated-payroll estimate and still produces an associated
                                    // line, possibly with amount zero.
                                    if (conceptoVariacionPayExtra != null && conceptoVariacionPayExtra.ConceptoSalarialMaestro.NumMesesCalculoPagasExtraVacaciones != null)
                                    {
                                        importeConceptoPagaExtra = ((new ImporteDiarioMediaMesesAnterioresCalculator(conceptoVariacionPayExtra)).CalcularImporte(calculo)) * diasVariacion;

                                    }
                                    else
                                    {
                                        CalculoNominaBase calculoBaseSinVariaciones;
                                        // A simulated payroll without variations that is already
                                        // cached on calculoBase is reused; otherwise one is
                                        // calculated here.
                                        if (calculoBase.NominaSimuladaSinVariaciones == null)
                                        {
                                            calculoBaseSinVariaciones = (calculo as CalculoNominaBase).CalcularNominaSimuladaSinVariaciones(calculo as CalculoNominaBase, true, true, null, null, true);
                                        }
                                        else
                                        {
                                            calculoBaseSinVariaciones = calculoBase.NominaSimuladaSinVariaciones;
                                        }

                                        // Adds up the devengo of every simulated line whose code
                                        // string equals the concept's master code.
                                        var importeConceptosMesesPrevios = calculoBaseSinVariaciones.Nomina.ConceptosSalariales
                                            .Where(x => x.Codigo == concepto.ConceptoSalarialMaestro.Codigo.ToString()).Sum(x => x.Devengo);
                                        // A non-positive total leaves the amount at zero, but the
                                        // line below is still created.
                                        if (importeConceptosMesesPrevios > 0)
                                        {
                                            // For full-time calculations, the simulated amount is
                                            // prorated by contributed days. For example, 900 over
                                            // 30 contributed days for 2 vacation days gives 60.00.
                                            // A full-time payroll with zero contributed days
                                            // leaves the amount at zero.
                                            if (!calculoBaseSinVariaciones.Ficha.EsCalculoTiempoParcial && calculoBaseSinVariaciones.DiasCotizados > 0)
                                            {
                                                importeConceptoPagaExtra = (importeConceptosMesesPrevios * diasVariacion / calculoBaseSinVariaciones.DiasCotizados).Redondear();
                                            }
                                            else if (calculoBaseSinVariaciones.Ficha.EsCalculoTiempoParcial)
                                            {
                                                // For part-time calculations, monthly payrolls
                                                // divide by contributed days. Any other payroll type
                                                // divides by the day count that TotalDays gives for
                                                // the simulated period.
                                                switch (calculoBaseSinVariaciones.TipoCalculoNomina)
                                                {
                                                    case TipoCalculoNominaEnum.Mensual:

                                                        importeConceptoPagaExtra = (importeConceptosMesesPrevios * diasVariacion / calculoBaseSinVariaciones.DiasCotizados).Redondear();
                                                        break;
                                                    default:
                                                        decimal diasNaturales = calculoBaseSinVariaciones.FechaInicio.TotalDays(calculoBaseSinVariaciones.FechaFin);

                                                        importeConceptoPagaExtra = (importeConceptosMesesPrevios * diasVariacion / diasNaturales).Redondear();
                                                        break;
                                                }
                                            }
                                        }

                                    }
                                    decimal coeficiente = diasVariacion > 0 ? ((importeConceptoPagaExtra / diasVariacion).Redondear()) : 1;
                                    ConceptoSalarialNomina conceptoNomina =
                                        (ConceptoSalarialNomina)NominasFactory.CrearConceptoSalarialNomina(
                                            concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                                            concepto.ConceptoSalarialMaestro.Descripcion, diasVariacion,
                                            coeficiente, importeConceptoPagaExtra, 0,
                                            false, concepto.EsHoraExtra());
                                    AnyadirConceptosAsociados(conceptoNomina);

                                    importe +=
                                        importeConceptoPagaExtra;
                                }
                            }
                        }
                        else
                        {
                            // Builds a temporary worker concept that carries the file's
                            // calculation key and fixed amount, so the usual concept calculation
                            // can run on it.
                            var conceptoSalTrab = new ConceptoSalarialTrabajador
                            {
                                ClaveCalculo = calculo.Ficha.ClaveCalculoVacaciones.Value,
                                ImporteInformado = calculo.Ficha.ImporteFijoVacaciones.Value
                            };

                            //Compruebo si hay que obtener de la categoria informado vacaciones en lugar de la ficha del trabajador
                            ReemplazarConceptoPorCalculoAtraso(calculoBase, conceptoSalTrab);

                            // The branch is chosen by the current file's key, not by any key that
                            // ReemplazarConceptoPorCalculoAtraso may have written onto
                            // conceptoSalTrab.
                            if (calculo.Ficha.ClaveCalculoVacaciones.Value == ClaveCalculoConceptoSalarial.M)
                            {
                                // Inside this branch the comparison is true, so the flag ends up
                                // true.
                                ExcluidoReduccionSalarial = calculo.Ficha.ClaveCalculoVacaciones.Value == ClaveCalculoConceptoSalarial.M;

                                // For key M, the fixed amount is read as a limit on accumulated
                                // days, and the result is an average daily earning multiplied by
                                // the vacation days.
                                importe = CalculoImporteVacacionesPorNumeroDiasAlta(conceptoSalTrab, calculoBase);
                            }
                            else
                            {
                                importe = CalcularImporteDelConcepto(conceptoSalTrab, calculo, true);
                            }
                        }

                    }

                }
            }
            return importe;
        }

        //<summary>
        // Crea el concepto de nómina.
        //</summary>
        //<param name = "calculo" > Calculo cuyo resultado es el importe del concepto por el que responde este calculador.</param>
        //<returns>Concepto salarial de nómina.</returns>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            // The base creates the payroll concept; the associated lines gathered while
            // calculating the amount are then attached to it.
            var conceptoNomina = base.DoCrearConcepto(calculo);
            conceptoNomina.ConceptosAsociados = Asociados;
            return conceptoNomina;
        }

        /// <summary>
        /// Creates the list on first use and appends each line with " Vac." added to its
        /// description, so every call adds one more entry.
        /// </summary>
        private void AnyadirConceptosAsociados(Concepto conceptoNomina)
        {
            if (Asociados == null)
            {
                Asociados = new List<Concepto>();
            }
            conceptoNomina.Descripcion = conceptoNomina.Descripcion + " Vac.";
            Asociados.Add(conceptoNomina);
        }

        /// <summary>
        /// Replaces the file's vacation key and fixed amount with the ones in force during the
        /// arrears period, and does nothing when no arrears criterion is set.
        /// </summary>
        private static void ReemplazarConceptoPorCalculoAtraso(CalculoNominaBase calculoNominaBase, ConceptoSalarialTrabajador concepto)
        {
            //Se añade la logica si el criterioCalculoAtraso esta informado  y se trata de un 
            //concepto que depende de la descripcion
            if (calculoNominaBase.CriterioCalculoAtraso.HasValue)
            {
                // Reads PeriodoDevengoAtraso.Value, so this needs an accrual period whenever a
                // criterion is set. It looks up the file that covers that whole month.
                var fichaPeriodoAtraso = calculoNominaBase.Trabajador.GetFichaDelPeriodo(
                    calculoNominaBase.PeriodoDevengoAtraso.Value.StartOfMonth(), calculoNominaBase.PeriodoDevengoAtraso.Value.EndOfMonth());

                //Vacaciones: dependiendo del criterio de atraso
                if (calculoNominaBase.CriterioCalculoAtraso.Value == CriterioDeCalculoEnum.ComparacionDeCalculosConFichaDelTrabajador)
                {
                    // A replacement happens only when both the key and the amount are present on
                    // the source. Otherwise the values from the current file stay, and other
                    // criteria change nothing.
                    if (fichaPeriodoAtraso.ClaveCalculoVacaciones != null && fichaPeriodoAtraso.ImporteFijoVacaciones != null)
                    {
                        concepto.ClaveCalculo = fichaPeriodoAtraso.ClaveCalculoVacaciones.Value;
                        concepto.ImporteInformado = fichaPeriodoAtraso.ImporteFijoVacaciones.Value;
                    }
                }
                else if (calculoNominaBase.CriterioCalculoAtraso.Value == CriterioDeCalculoEnum.ComparacionDeCalculosPorCategoriaDelTrabajador)
                {
                    // With the by-category criterion, the values come from the
                    // collective-agreement category of the arrears-period file instead of from the
                    // file itself.
                    if (fichaPeriodoAtraso.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones != null && fichaPeriodoAtraso.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones != null)
                    {
                        concepto.ClaveCalculo = fichaPeriodoAtraso.DatosIdentificacion.CategoriaConvenio.ClaveCalculoVacaciones.Value;
                        concepto.ImporteInformado = fichaPeriodoAtraso.DatosIdentificacion.CategoriaConvenio.ImporteFijoVacaciones.Value;
                    }
                }
            }
        }

        //<summary>
        // Devuelve el número de días de vacaciones del cálculo
        //</summary>
        public override decimal NumDiasVariacion(ICalculoNomina calculo)
        {
            // Vacation days taken; the no-disfrutadas subclass returns its own day count instead.
            return calculo.DiasVacaciones;
        }

        public override IEnumerable<ConceptoSalarialTrabajador> ObtenerConceptosAfectados(ICalculoNomina calculo)
        {
            // Concepts whose past earnings are used for vacation pay; both DoCalcularImporte and
            // the days-of-service calculation read them from here.
            return calculo.ConceptosVacacionesPeriodo;
        }

        //<summary>
        // Calculo del Importe de Vacaciones por Numero de Días de Alta
        //</summary>
        private decimal CalculoImporteVacacionesPorNumeroDiasAlta(
            ConceptoSalarialTrabajador conceptoTrabajador, CalculoNominaBase calculo)
        {
            // Here ImporteInformado is used as a limit on the number of accrued days to
            // accumulate, not as money.
            var importe = conceptoTrabajador.ImporteInformado;
            var diasVariacion = default(decimal);

            // Zero for a period that starts in January, which has no earlier months in the same
            // year.
            var mesInicio = calculo.FechaInicio.Month - 1;

            IList<Nomina> nominasSimuladasSinVariaciones = new List<Nomina>();
            if (mesInicio == 0)
            {
                // For January, only one simulated payroll is used, computed with
                // CalcularNominaSimuladaConVariaciones even though the variable names say
                // otherwise.
                var nominaSinVariacones = calculo.CalcularNominaSimuladaConVariaciones(calculo, true, true, true);
                var nomina = nominaSinVariacones.Nomina;
                nominasSimuladasSinVariaciones.Add(nomina);

            }
            else
            {
                // Earlier payrolls are fetched with mesInicio passed as the month count (3 for an
                // April start) and sorted newest first, so accumulation starts from the most
                // recent month.
                nominasSimuladasSinVariaciones = calculo.ObtenerNominasAnterioresAlInicioDeLaIncidencia(calculo.FechaInicio, mesInicio).ToList().OrderByDescending(x => x.FechaInicio).ToList();
            }

            if (nominasSimuladasSinVariaciones.Any())
            {
                var diasDevengados1 = default(decimal);
                var importeConceptosMesesPrevios1 = default(decimal);

                foreach (var nominaS in nominasSimuladasSinVariaciones)
                {
                    //Si al acumular los días devengados se supera el importe informado, se limita al importe informado
                    if (importe > diasDevengados1)
                    {
                        diasDevengados1 += nominaS.DiasDevengados;
                        var conceptosAfectados = ObtenerConceptosAfectados(calculo);
                        var importeConceptoMesPrevio =
                            nominaS.ConceptosSalariales.Where(x => conceptosAfectados.Any(y => y.ConceptoSalarialMaestro.Codigo.ToString() == x.Codigo))
                                .Sum(x => x.Devengo);

                        // An overshooting month is prorated to the days still missing. With a
                        // limit of 60 and months of 31 and 30 days, the second month adds 29/30 of
                        // its earnings and the total is capped at 60.
                        if (diasDevengados1 > importe && nominaS.DiasDevengados > 0)
                        {
                            importeConceptoMesPrevio = ((importeConceptoMesPrevio / nominaS.DiasDevengados) * (importe - (diasDevengados1 - nominaS.DiasDevengados)));
                            diasDevengados1 = importe;
                        }

                        importeConceptosMesesPrevios1 += importeConceptoMesPrevio;
                    }
                }

                // With no accrued days, for example when the limit is zero or negative, the result
                // stays zero.
                if (diasDevengados1 > 0)
                {
                    var diasVacaciones = NumDiasVariacion(calculo);
                    // Average daily earnings times vacation days, rounded; for example, 1,800 over
                    // 60 days for 5 days gives 150.00. Despite its name, the variable holds this
                    // amount.
                    diasVariacion = ((importeConceptosMesesPrevios1 / diasDevengados1) * diasVacaciones).Redondear();
                }
            }

            return diasVariacion;
        }
    }
    #endregion
}
