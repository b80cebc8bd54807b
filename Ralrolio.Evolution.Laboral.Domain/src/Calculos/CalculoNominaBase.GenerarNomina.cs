using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Caliburn.Micro;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Es la clase base de <see cref="Nomina"/> mensual.
    /// Extendiendo esta clase podemos obtener otros tipos de n√≥minas como la n√≥mina de Extras
    /// </summary>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Determina si se aplica el tratamiento espec√≠fico para parciales cuando hay situaciones de incapacidad en el periodo de c√°lculo.
        /// </summary>
        private bool AplicaAjusteTiempoParcial
        {
            get
            {
                // True unless this is a part-time contract covering the whole calendar month with
                // variations present. In that case it is false when there is an incapacity lasting
                // at least one day, or more than one day for workplace accident, pregnancy
                // interruption or week-39 gestation. It is also false when the regulation record
                // has any days.
                bool resultado = true;
                if (Ficha.DatosContrato.ContratoTiempoParcial &&
                    FechaInicio.TotalDays(FechaFin) == DateTime.DaysInMonth(FechaInicio.Year, FechaInicio.Month)
                    && variaciones != null)
                {
                    resultado = !(variaciones.OfType<VariacionPeriodoIT>().ToList().Any(x =>
                        ((x.Tipo != TipoSituacionPeriodoEnum.AccidenteLaboral &&
                         x.Tipo != TipoSituacionPeriodoEnum.InterrupcionEmbarazo &&
                         x.Tipo != TipoSituacionPeriodoEnum.GestacionSemana39 &&
                         x.EvaluarInicioDeLaBaja(this).TotalDays(x.EvaluarFinDeLaBaja(this)) > 0) ||
                         ((x.Tipo == TipoSituacionPeriodoEnum.AccidenteLaboral ||
                         x.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo ||
                         x.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39) &&
                         x.EvaluarInicioDeLaBaja(this).TotalDays(x.EvaluarFinDeLaBaja(this)) > 1))) ||
                         (VariacionDiasExpedienteRegulacion != null && VariacionDiasExpedienteRegulacion.Dias.Count > 0));
                }
                return resultado;
            }
        }


        #region Calculo de Nominas
        /// <summary>
        /// Genera la nomina
        /// </summary>
        /// <param name="simulacionNeto">Indicador de si estamos realizando una simulaci√≥n de neto aplicando bonificaciones o no</param>
        public bool GenerarNomina(bool simulacionNeto = false)
        {
            // Each instance generates its payslip once; later calls return false and leave the
            // existing Nomina untouched.
            if (NominaGenerada || Nomina != null)
            {
                return false;
            }

            CalcularDiasDelPeriodo();

            // A settlement calculation supplies its own variations, which must be in place before
            // AnyadirVariaciones and the day counts use them.
            if (CalculoFiniquito != null)
            {
                Variaciones = CalculoFiniquito.CalculoNomina.Variaciones;
            }

            // Active and worked days depend on the variations added here, so this order must hold.
            AnyadirVariaciones();

            //1. Inicializacion de los dias activos y trabajados
            DiasActivos = ObtenerDiasActivos(FechaInicio, FechaFin);
            DiasTrabajados = ObtenerDiasTrabajados();

            //2. A√±adimos los conceptos salariales por criterio de c√°lculo de atraso
            ReemplazarConceptosSalarialesPorCriterioCalculoAtraso();

            //3.- Particularidad y garant√≠a para los conceptos de plan de pensiones
            AnyadirConceptosSalarialTrabajadorPlanesPension();

            //4.- Aplicaci√≥n de la norma de ajuste a 30 dias
            if (PeriodosCalculo != null && AplicaNormaAjusteA30Dias)
            {
                // The 30-day adjustment runs before the settlement and bases, because both are
                // computed from the adjusted periods.
                AjustarPeridodosA30Dias();
            }

            //5.- A√±adir finiquito
            if (HasFiniquito && CalculoFiniquito == null)
            {
                // In a net-pay simulation the settlement regularisation is left out.
                if (!simulacionNeto)
                {
                    //En el caso de la simulacion no hay que tener en cuenta la regularizacion
                    CrearFiniquito();
                }
            }
            else if (CalculoFiniquito != null)
            {
                // The settlement calculation is pointed back at this payslip so that it reads the
                // current figures.
                CalculoFiniquito.CalculoNomina = this;
            }

            //6. Calculo de bases - Componemos los topes de cotizaci√≥n con los datos adicionales.
            CalcularBasesCotizacion(ImporteExentoEjercicioSimuladoIrpfRD349);

            // Contribution bases are a precondition for building the Nomina; without them
            // generation stops with an exception.
            if (!BasesCalculadas)
            {
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoGenerarNominaSiNoCalculadoBases"));
            }

            Nomina = NominasFactory.CrearNomina(this);

            AnyadirConceptosSalariales();
            AnyadirConceptosVariaciones();

            // Distributed and non-distributed extra pays are added before the contribution
            // percentages, so that those percentages cover them.
            AnyadirPagasExtrasDistribuidas();
            AnyadirPagasExtraNoDistribuidas();

            AplicarPorcentajesDeCotizacion();

            AnyadirConceptosRoI();

            AnyadirConceptosEspecialesPorPagoEnEspecie();

            if (PeriodosCalculo != null)
            {
                GenerarTramos();
            }

            // Withholding is applied after every accrual and section has been added, since it is
            // computed on the full gross.
            AplicarIRPF();

            // The flag is set before the net adjustment, which adds a concept to an already
            // generated payslip.
            NominaGenerada = true;

            AplicarAjusteNeto();

            // The bases are realigned with the registration sections after the net adjustment so
            // that the added concept is included.
            AjustarBasesHorasTramosAlta();

            //A√±adimos las bonificaciones/reducciones a la nomina
            CalcularBonificaciones(Nomina);

            AnyadirBonificacionesAdicionales();

            //Antes de calcular los aspectos de finiquito hay que a√±adir el hitorico ya que afectar√° al computo de dias cotizados
            AnyadirHistorico();

            if (HasFiniquito && !simulacionNeto)
            {
                CalcularYAnyadirFiniquito();
                // Bonuses on the settlement receipt are computed apart from the monthly ones, as
                // the summary above explains.
                CalcularBonificaciones(Nomina.ReciboFiniquito);
            }

            if (HasDeudas)
            {
                // Debts are deducted after bonuses and the settlement, so they see the final net
                // pay and the settlement receipt.
                CalcularDescuentosPorPrestamosYEmbargos();
            }

            if (HasPlanesPension)
            {
                CalcularReduccionPlanesPension(Nomina);
            }

            // Days deducted in extra pays are accumulated into the record before the withholding
            // accumulator is saved.
            Ficha.AcumularDiasDescontadosEnPagasExtra(CalculoPagasExtra, this);

            CalcularAcumuladoIRPF();

            if (Ficha != null && Ficha.DatosIdentificacion != null)
            {
                // FirstOrDefault is dereferenced directly, so the centre must have condition 43
                // (print the free-text job post on the payslip) configured, or this throws.
                var condicionDeRegimenAgrario = Centro.CondicionesCalculo.FirstOrDefault(x => x.CondicionCalculo.Codigo == 43)
                                                 .IsApplied;

                Nomina.PuestoTrabajo = Ficha.DatosIdentificacion.GetPuestoTrabajo(condicionDeRegimenAgrario);
            }
            else
            {
                Nomina.PuestoTrabajo = string.Empty;
            }
            return true;
        }

        private void AplicarAjusteNeto()
        {
            if (AplicaAjusteImporteNeto())
            {
                ConceptoSalarialTrabajador CSalarialNetoBruto = ConceptosSalariales
                                                                        .Where(x =>
                                                                            (x.BrutoNetoTrabajador.HasValue) &&
                                                                            (x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.ND ||
                                                                                x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NH ||
                                                                                x.BrutoNetoTrabajador.Value == BrutoNetoTrabajador.NM))
                                                                        .FirstOrDefault();
                if (CSalarialNetoBruto != null)
                {
                    var importeConceptoJornada = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(CSalarialNetoBruto)
                                                        .WithParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones)
                                                        .CalcularImporte(this); //salariobruto

                    // Without the guarantee particularity, the gross is prorated to contributed
                    // days. For example, 1500 over 30 accrued days with 20 contributed gives 1000.
                    if (!AplicaParticularidad(ParticularidadesEnum.GarantizarBrutosLiquidosEnPeriodosITyVacaciones) && DiasDevengados > 0)
                    {
                        importeConceptoJornada = (importeConceptoJornada / this.DiasDevengados) * this.DiasCotizados;
                    }
                    // When the net exceeds the agreed net amount, the excess is added as an "other
                    // deductions 9" line, so the net is capped at the agreed amount.
                    if (Nomina.LiquidoPercibir > importeConceptoJornada)
                    {
                        // Only the calculated amount is rounded; the net to be paid is taken as it
                        // is.
                        var diferenciaSueldoLiquido = Nomina.LiquidoPercibir - importeConceptoJornada.Redondear();
                        var concepto = ObtenerConceptoSalarialPorCodigo(ConceptosNominaEnum.OtrosDescuentos9.GetIntValue());
                        if (concepto != null)
                        {
                            Concepto conceptoAnyadir = NominasFactory.CrearConceptoSalarialNomina(concepto.Codigo.ToString(), concepto.Descripcion, 1, diferenciaSueldoLiquido, decimal.Zero, diferenciaSueldoLiquido, false, concepto.EsHoraExtra());
                            if (conceptoAnyadir != null)
                            {
                                Nomina.AnyadirConcepto(conceptoAnyadir);
                            }
                        }
                    }
                }
            }
        }

        private void CalcularAcumuladoIRPF()
        {
            if (!Guardar)
            {
                return;
            }

            // Skips persisting the accumulated withholding whenever any loaded assembly name
            // contains ".test", so test runs never write AcumuladoIRPF rows even with Guardar set.
            if (AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => { return x.FullName.ToLowerInvariant().Contains(".test"); }) != null)
            {
                return;
            }

            CalculoAcumuladoIRPF calculoAcumulado = new CalculoAcumuladoIRPF(this, RepositoryFactory);

            DateTime periodo = FechaInicioPeriodoDevengo;

            // Two rows are kept per worker, record and month: one whose IdOriginal is set and one
            // without it. Each is looked up by the accrual period month and year, then
            // recalculated or created from scratch when absent.
            AcumuladoIRPF pri = RepositoryFactory.GetAll<AcumuladoIRPF>()
                .Where(ac => ac.IdTrabajador == Nomina.Trabajador.Id &&
                            ac.IdFicha == Nomina.Ficha.Id &&
                            ac.Mes == periodo.Month &&
                            ac.Anyo == periodo.Year &&
                            ac.IdOriginal.HasValue).FirstOrDefault();

            if (pri == null)
            {
                pri = calculoAcumulado.CalculateAcumuladoIRPF(null, null);
            }
            else
            {
                pri = calculoAcumulado.CalculateAcumuladoIRPF(null, pri);
            }

            AcumuladoIRPF orig = RepositoryFactory.GetAll<AcumuladoIRPF>()
                .Where(ac => ac.IdTrabajador == Nomina.Trabajador.Id &&
                            ac.IdFicha == Nomina.Ficha.Id &&
                            ac.Mes == periodo.Month &&
                            ac.Anyo == periodo.Year &&
                            !ac.IdOriginal.HasValue).FirstOrDefault();

            if (orig == null)
            {
                orig = calculoAcumulado.CalculateAcumuladoIRPF(null, null);
            }
            else
            {
                orig = calculoAcumulado.CalculateAcumuladoIRPF(null, orig);
            }
            RepositoryFactory.SaveOrUpdate(orig);

            // The original row is saved first so that its generated Id exists before the copy row
            // is linked to it through IdOriginal.
            pri.IdOriginal = orig.Id;
            RepositoryFactory.SaveOrUpdate(pri);
        }

        private void CalcularDescuentosPorPrestamosYEmbargos()
        {
            // Once net pay reaches exactly zero, no further debts are processed. The debt just
            // handled is still fully applied, including its extra-pay and settlement parts.
            bool seguirDescuentoPorLiquidoAPercibirCero = true;//Dado que el iposarlo puede llegar a dar netos 0 o negativos, dejamos de aplicar descuentos en cuanto el neto es 0
            int deudaCalculada = 0;

            var deudasOrdenadas = DeudasOrdenadas;
            if (deudasOrdenadas == null || deudasOrdenadas.Count == 0)
            {
                return;
            }
            //Debemos de calcular las deudas a descontar siempre y cuando queden deudas y haya liquido a percibir
            do
            {
                // The list is non-empty on entry, and the loop condition keeps the index below the
                // count. The condition reads DeudasOrdenadas again instead of the local copy, so
                // both must return the same number of items.
                DeudaBase deuda = deudasOrdenadas[deudaCalculada];

                DescuentoDeuda descuento = null;
                if (deuda.AfectaNomina)
                {
                    descuento = deuda.CalcularDescuento(this);
                    if (descuento != null)
                    {
                        Nomina.AnyadirDescuento(descuento, this);
                    }
                }

                // The second half of this condition enters the loop even when the debt does not
                // affect extra pays. It also enters it without checking CalculoPagasExtra for
                // null. Whether a given pay is charged is then left to
                // AplicaCalcularDescuentoEnPagaExtra.
                if ((deuda.AfectaPagasExtra && (CalculoPagasExtra != null) && CalculoPagasExtra.TienePagasNoDistribuidas && !HasFiniquito) || ((PagasExtrasCalculadas != null) && (PagasExtrasCalculadas.Count > 0)))
                {
                    foreach (var importePagaExtra in CalculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x => x.PagaExtra != null).OrderBy(x => x.PagaExtra.FechaInicioDeLaPaga(this)))
                    {
                        var reciboPagaExtra = Nomina.RecibosPagaExtra.FirstOrDefault(x => x.CodigoPagaExtra == importePagaExtra.PagaExtra.Codigo);

                        if (deuda.AplicaCalcularDescuentoEnPagaExtra(importePagaExtra))
                        {
                            decimal? porcentajeAplicarPagaExtra = null;
                            //para los anticipos por paga extra, hay que sacar el porcentaje por el que hay que multiplicar el
                            //importe del anticipo para conocer exactamente cuanto hay que descontar en la paga extra actual.
                            //El anticipo puede haberse aplicado total o parcialmente y en m√∫ltiples pagas, por lo que hay que
                            //respetar el proporcional para ello precisamente, tan solo 1 anticipo por paga, y el porcentaje de
                            //dicha paga, expresa cuanto tocaba y se aplic√≥ de respeto a la paga (%). Adem√°s hay que tomar los
                            //d√≠as de la paga para el c√°lculo entre los reales pendientes de pago de la paga.
                            if (deuda as Anticipo != null)
                            {
                                IPagaExtraCalculator calculador = PagaExtraCalculatorFactory.ObtenerCalculador(importePagaExtra.PagaExtra);
                                calculador.WithDistribucionPagaExtra(importePagaExtra.TipoDistribucion);
                                var diasPerdidos = calculador.CalcularDiasPendienteDePago(this, deuda.FechaInicio.EndOfDay());
                                // Fraction of the extra pay still owed from the advance's start
                                // date. For example, 90 pending days of a 180-day pay give 0.5 of
                                // the advance amount.
                                porcentajeAplicarPagaExtra = diasPerdidos / importePagaExtra.Dias;
                            }

                            DescuentoDeuda descuentoPagaExtra = deuda.CalcularDescuentoEnPagaExtraFiniquito(reciboPagaExtra, this, porcentajeAplicarPagaExtra);

                            if (descuentoPagaExtra != null)
                            {
                                Nomina.AnyadirDescuentoEnPagaExtraFiniquito(descuentoPagaExtra, reciboPagaExtra, this);
                            }
                        }
                    }
                }

                if (HasFiniquito && Nomina != null && Nomina.ReciboFiniquito != null)
                {
                    DescuentoDeuda descuentoFiniquito = deuda.CalcularDescuentoEnPagaExtraFiniquito(Nomina.ReciboFiniquito, this);
                    if (descuentoFiniquito != null)
                    {
                        Nomina.AnyadirDescuentoEnPagaExtraFiniquito(descuentoFiniquito, Nomina.ReciboFiniquito, this);
                    }
                }

                if (Nomina.LiquidoPercibir == decimal.Zero)
                {
                    seguirDescuentoPorLiquidoAPercibirCero = false;
                }
                deudaCalculada++;

                // The debt-finished message is published only when saving, so simulations and
                // unsaved runs never notify the UI.
                if(deuda.ImportePendiente <= decimal.Zero && Guardar && EventAggregator != null)
                {
                    var message = new DeudaFinalizadaMessage(deuda, Trabajador.Id);
                    EventAggregator.PublishOnUIThread(message);
                }

            } while ((deudaCalculada < DeudasOrdenadas.Count) && (seguirDescuentoPorLiquidoAPercibirCero));
        }

        /// <summary>
        /// Calcula las bonificaciones y las reducciones aplicables tanto a la n√≥mina normal como al finiquito
        /// Las tenemos que calcular de forma separada porque las reducciones y las bonificaciones que afectan a la
        /// estructura salarial del trabajador y por tanto tambi√©n deben de afectar a las pagas extra no pueden
        /// calcularse a la vez que el finiquito ya que el finiquito no genera esos conceptos salariales a un trabajador
        /// </summary>
        public void CalcularBonificaciones(Sueldo sueldo)
        {
            CalcularYAnyadirBonificacionReduccion(sueldo);

            if (HasBonificaciones)
            {
                // Bonuses are applied in the order given by BonificacionTrabajadorComparer, since
                // later ones may depend on earlier results.
                List<BonificacionTrabajador> bonificaciones = Bonificaciones.OrderBy(x => x, new BonificacionTrabajadorComparer()).ToList();
                foreach (BonificacionTrabajador bonificacion in bonificaciones)
                {
                    IBonificacionCalculator bonificacionCalculator = BonificacionesCalculatorFactory.ObtenerCalculador(bonificacion);
                    CalcularYAnyadirBonificacionASueldo(bonificacionCalculator, sueldo);
                }
            }
        }
        #endregion
    }
}
