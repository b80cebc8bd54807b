/*
 * Builds payroll documents and their stored history records from a finished calculation. Static
 * methods turn a CalculoNominaBase into a Nomina, a ReciboPagaExtra or a ReciboFiniquito. Others
 * turn intermediate amounts (IT periods, indemnities, extra pays, bonuses, salary concepts) into
 * the objects kept alongside them. All three receipt builders start from
 * CrearYCopiarInformacionDelCalculo, which creates the instance and fills the period, worker,
 * company and centre. Only after that does each caller add its type-specific fields. Some amounts
 * are rounded with Redondear when they are created and others are copied as they come, so which
 * builder made a value decides whether it is already rounded.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Nominas
{
    /// <summary>
    /// Holds only static members, so callers use it without creating an instance and no state is
    /// shared between calls.
    /// </summary>
    public class NominasFactory
    {
        #region Factories
        /// <summary>
        /// Copies the arguments one to one with no rounding or checks, so the caller must have
        /// computed the years, months, days per year and the taxable and non-taxable split already.
        /// </summary>
        internal static ImporteIndemnizacion CrearImporteIndemnizacion(DateTime fechaInicio, DateTime fechaFin, int anyos, int meses, int diasXAnyo, decimal diasTributables, decimal diasNoTributables, decimal importeTributable, decimal importeNoTributable)
        {
            // diasTributables goes to DiasTributables and diasNoTributables to DiasNoTributables,
            // even though the initializer lists them in the opposite order.
            return new ImporteIndemnizacion
            {
                FechaInicio = fechaInicio,
                FechaFin = fechaFin,
                Anyos = anyos,
                Meses = meses,
                NumDiasXAnyo = diasXAnyo,
                DiasNoTributables = diasNoTributables,
                DiasTributables = diasTributables,
                ImporteTributable = importeTributable,
                ImporteNoTributable = importeNoTributable
            };
        }
        /// <summary>
        /// Plain mapping with no rounding; cotizaEnAlta decides whether CrearImporteVariacionIT
        /// later counts this amount towards the contribution-while-active split.
        /// </summary>
        internal static ImportePrestacionOGarantia CrearImportePrestacionOGarantia(decimal dia, decimal cantidad, decimal importe, decimal porcentaje, TipoImportePrestacionesGarantiasEnum tipo, bool cotizaEnAlta)
        {
            return new ImportePrestacionOGarantia
            {
                Dia = dia,
                Importe = importe,
                Porcentaje = porcentaje,
                Cantidad = cantidad,
                Tipo = tipo,
                CotizaEnAlta = cotizaEnAlta
            };
        }
        /// <summary>
        /// Turns a computed extra pay into its history row, so it needs importeCalculado.PagaExtra
        /// to be set.
        /// </summary>
        internal static DatosCalculoPagaExtra CrearHistoricoCalculoPagaExtra(ImportePagaExtra importeCalculado)
        {
            // Code, name and proration type come from the extra-pay definition, while distribution
            // type and amounts come from the calculated result.
            return new DatosCalculoPagaExtra()
            {
                Codigo = importeCalculado.PagaExtra.Codigo,
                Nombre = importeCalculado.PagaExtra.Nombre,
                TipoDistribucion = importeCalculado.TipoDistribucion,
                TipoProrrateo = importeCalculado.PagaExtra.TipoProrrateo,
                ImporteTotal = importeCalculado.ImporteTotal,
                ImporteProrrateado = importeCalculado.ImporteProrreateadoAAbonar
            };
        }

        /// <summary>
        /// Snapshots one IT period result into the history record, including the per-type breakdown
        /// of benefit and guarantee amounts.
        /// </summary>
        internal static DatosCalculoPeriodosIT CrearHistoricoCalculoCalculoPeriodoIT(ImporteVariacionIT importeIt)
        {
            // Fails early, because every later line dereferences importeIt and its Variacion.
            if (importeIt == null) throw new ArgumentNullException("importeIt");

            var result = new DatosCalculoPeriodosIT();
            result.Descripcion = importeIt.Variacion.Descripcion;
            result.Tipo = importeIt.Variacion.Tipo;
            result.FechaBajaInicial = importeIt.Variacion.FechaBajaInicial.HasValue
                ? importeIt.Variacion.FechaBajaInicial.Value
                : importeIt.Variacion.FechaBaja; // Para cuando no teniamos FechaBajaInicial en la Variacion
            // Both day counts are copied as given; DiasBaja is also the divisor
            // CrearImporteVariacionIT used to split the IT bases.
            result.DiasBaja = importeIt.DiasBaja;
            result.DiasBajaNatural = importeIt.DiasBajaNatural;

            result.PrestacionEmpresa = importeIt.PrestacionEmpresa;
            result.IndemnizacionINSS = importeIt.IndemnizacionINSS;
            result.Garantia = importeIt.Garantia;
            result.BCCIncapacidadTemporal = importeIt.BCCIncapacidadTemporal;
            result.BCPIncapacidadTemporal = importeIt.BCPIncapacidadTemporal;

            result.BRDCC = importeIt.BRDCC;
            result.BRDCP = importeIt.BRDCP;

            // With no detail list the record keeps only the totals set above, and the per-type
            // breakdown is left out.
            if (importeIt.ImportesPrestacionesYGarantias != null)
            {
                // Called once per type, in the order company benefit, INSS indemnity and
                // guarantee, so each call receives the whole list and is asked for a single type.
                result.CrearDatosImportesPrestaciones(importeIt.ImportesPrestacionesYGarantias, TipoImportePrestacionesGarantiasEnum.PrestacionEmpresa);
                result.CrearDatosImportesPrestaciones(importeIt.ImportesPrestacionesYGarantias, TipoImportePrestacionesGarantiasEnum.IndemnizacionINSS);
                result.CrearDatosImportesPrestaciones(importeIt.ImportesPrestacionesYGarantias, TipoImportePrestacionesGarantiasEnum.Garantia);
            }
            return result;
        }

        /// <summary>
        /// Builds the history record of the inputs used for a payroll run: the worker's file, the
        /// salary concepts and the variations.
        /// </summary>
        public static DatosCalculoNomina CrearHistoricoCalculoNomina(Ficha ficha, IEnumerable<ConceptoSalarialTrabajador> conceptosTrabajador, IEnumerable<VariacionBase> variaciones)
        {
            // The calculation timestamp is taken here with DateTime.Now, not passed in, so it
            // records when the history was built.
            var result = new DatosCalculoNomina();
            result
                .WithFicha(ficha)
                .WithFechaCalculo(DateTime.Now);
            // A null collection is treated like an empty one and adds nothing.
            if (conceptosTrabajador != null)
                foreach (var concepto in conceptosTrabajador)
                    result.AddConcepto(concepto);
            if (variaciones != null)
                foreach (var variacion in variaciones)
                    result.AddVariacion(variacion);
            return result;
        }
        /// <summary>
        /// Builds an extra-pay receipt on top of the shared copy of the calculation data.
        /// </summary>
        public static ReciboPagaExtra CrearReciboPagaExtra(CalculoNominaBase calculo, string nombre, string codigo, decimal dias, DateTime? fechaCobro)
        {
            var result = CrearYCopiarInformacionDelCalculo<ReciboPagaExtra>(calculo);
            result.Nombre = nombre;
            result.CodigoPagaExtra = codigo;
            result.NumeroDias = dias;
            // The delivery date keeps the month and day of fechaCobro but takes its year from the
            // period end. A payment set for day 15 of month 7 in a period ending in year Y is
            // therefore dated day 15 of month 7 of Y. Without fechaCobro the period end itself is
            // used.
            result.FechaEntrega = fechaCobro.HasValue ? new DateTime(calculo.FechaFin.Year, fechaCobro.Value.Month, fechaCobro.Value.Day) : calculo.FechaFin;
            return result;
        }

        /// <summary>
        /// Builds a settlement receipt and requires the contract to carry termination data, a start
        /// date and an end date.
        /// </summary>
        internal static ReciboFiniquito CrearReciboFiniquito(CalculoNominaBase calculo, DatosContrato datosContrato)
        {
            // A missing contract is an argument error; the three checks below raise
            // InvalidOperationException with a translated message.
            if (datosContrato == null)
                throw new ArgumentNullException("datosContrato");

            if (datosContrato.DatosBaja == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoReciboFiniquitoXNoDatosBaja"));

            // FechaAlta and FechaBaja are nullable, and these checks are what make the .Value
            // reads below safe to reach.
            if (datosContrato.FechaAlta == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoReciboFiniquitoXNoDatosBaja"));

            if (datosContrato.FechaBaja == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoReciboFiniquitoXNoDatosBaja"));

            var result = CrearYCopiarInformacionDelCalculo<ReciboFiniquito>(calculo);
            result.FechaAlta = datosContrato.FechaAlta.Value;
            result.FechaBaja = datosContrato.FechaBaja.Value;
            result.Motivo = datosContrato.DatosBaja.Causa;
            // The separate-receipt flag is read through calculo.Ficha.DatosContrato, not through
            // the datosContrato argument.
            result.ReciboSeparado = calculo.Ficha.DatosContrato.DatosBaja.ImprimirFiniquitosEnReciboSeparado;
            // L13 marks the liquidation type of a settlement, while CrearNomina uses L00 or L02.
            result.TipoLiquidacion = TipoLiquidacionEnum.L13;

            // Datos tramos, aqui tenemos 0 tramos
            result.Tramos = new List<Tramo>();
            // The FLC fee and excess bases are taken from the unused-holiday variants of the
            // calculation, not from the ordinary ones CrearNomina uses.
            result.CuotaFLC = calculo.CuotaFLCVacacionesNoDisfrutadas;
            result.ExcesoBCCTramo1 = calculo.ExcesoBCCVacacionesTramo1;
            result.ExcesoBCCTramo2 = calculo.ExcesoBCCVacacionesTramo2;
            result.ExcesoBCCTramo3 = calculo.ExcesoBCCVacacionesTramo3;
            return result;
        }
        /// <summary>
        /// Shared first step of every receipt builder. It creates T, sets the creation time and
        /// period, and attaches worker, company and centre, so callers only add fields of their
        /// own.
        /// </summary>
        private static T CrearYCopiarInformacionDelCalculo<T>(CalculoNominaBase calculo)
            where T : Sueldo
        {
            // Activator.CreateInstance needs T to have a public parameterless constructor; the
            // cast through as cannot fail because the instance is created from typeof(T).
            var result = Activator.CreateInstance(typeof(T)) as T;
            result.FechaCreacion = DateTime.Now;

            // These default to the calculation period and are replaced only when contract data
            // exists.
            DateTime fechaInicio = calculo.FechaInicio;
            DateTime fechaFin = calculo.FechaFin;

            if (calculo.Ficha.DatosContrato != null)
            {
                // The helpers hand back start and end dates evaluated against the contract through
                // out parameters, so the printed period can differ from the calculation period.
                DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(calculo.Ficha.DatosContrato, calculo.FechaInicio, out fechaInicio);
                DiasCalculoNominaHelper.EvaluarFechaFinValida(calculo.Ficha.DatosContrato, calculo.FechaFin, out fechaFin);

            }

                result.FechaFin = fechaFin;
                result.FechaInicio = fechaInicio;
            // AplicaImprimirFechaAlta tells WithTrabajador whether the hire date should appear on
            // the document.
            result.WithTrabajador(calculo.Trabajador, calculo.Ficha, calculo.AplicaImprimirFechaAlta());
            // Company and centre are attached only when present, so a receipt can lack either one.
            if(calculo.Trabajador.Empresa != null)
            result.WithEmpresa(calculo.Trabajador.Empresa);
            if (calculo.Centro != null)
                result.WithCentro(calculo.Centro);
            // The three flags are evaluated against the specific file, so the same worker can get
            // different values on different files.
            if (calculo.Trabajador != null)
            {
                result.EsTrabajadorDirectivo = calculo.Trabajador.EsDirectivo(calculo.Ficha);
                result.EsTrabajadorFormacion = calculo.Trabajador.EsFormacion(calculo.Ficha);
                result.EsTrabajadorClero = calculo.Trabajador.EsClero(calculo.Ficha);
            }

            // Computed last, on the result itself, so it reads whatever WithTrabajador,
            // WithEmpresa and WithCentro have just set.
            result.NumeroAfiliacionSeguridadSocialEmpresa = result.CccFicheroBases();

            return result;
        }
        /// <summary>
        /// Builds the monthly payslip: shared header data, then day counts, contribution bases, tax
        /// base, settlement, extra-pay, IT and FLC figures.
        /// </summary>
        public static Nomina CrearNomina(CalculoNominaBase calculo)
        {
            var result = CrearYCopiarInformacionDelCalculo<Nomina>(calculo);
            // L00 is the default liquidation type, and it is overridden to L02 when the file is
            // flagged as processing wages.
            result.TipoLiquidacion = TipoLiquidacionEnum.L00;

            // The same flag also moves the delivery date further down, so both settings change
            // together.
            if (result.Ficha.IsSalariosTramitacion)
                result.TipoLiquidacion = TipoLiquidacionEnum.L02;

            result.DiasAlta = calculo.DiasActivos;
            result.DiasCotizados = calculo.DiasCotizados;
            result.DiasCotizadosAlta = calculo.DiasCotizadosAlta;
            result.DiasCotizadosIT = calculo.DiasBajaCotizadosIT;
            result.DiasVacaciones = calculo.DiasVacaciones;
            result.DiasDevengados = calculo.DiasDevengados;

            result.BC = calculo.BC;
            result.BCC = calculo.BCCTotal;
            result.BCCEnAlta = calculo.BCCDiasAlta;
            result.BCP = calculo.BCPTotal;
            result.BCPEnAlta = calculo.BCPDiasAlta;
            // The income tax base adds the monetary and in-kind taxable amounts, for example 2000
            // plus 150 gives 2150.
            result.BaseIrpf = calculo.ImporteIrpf + calculo.ImporteIrpfEspecie;
            result.ImporteExcentoIrpfRD349 = calculo.ImporteIrpfExcentaAportacionesFondoPensiones;
            result.BCCERE = calculo.BCCDiasEre;
            result.BCPERE = calculo.BCPDiasEre;

            // Common contingency base without the PPE part: the normalised PPE base is taken out
            // of the active-days base and the IT PPE base is added back, for example 1000 - 200 +
            // 50 = 850.
            result.BCCSinPPE = calculo.BCCDiasAlta - calculo.BCCPPENormalizada + calculo.BCCITPPE;

            // The minimum-base figures are copied only when the matching contingency applies;
            // otherwise they keep the Nomina's own default values.
            if (calculo.AplicaContingenciasComunes())
            {
                result.ImporteCotizadoBaseMinimaCC = calculo.ImporteCotizadoBaseMinimaCC;
                result.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC = calculo.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCC;
                result.ImporteCotizadoBaseMinimaAbsentismoCC = calculo.ImporteCotizadoBaseMinimaAbsentismoCC;
            }

            if (calculo.AplicaContingenciasProfesionales())
            {
                result.ImporteCotizadoBaseMinimaCP = calculo.ImporteCotizadoBaseMinimaCP;
                result.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP = calculo.ImporteCotizadoBaseMinimaPermisoNoRetribuidoCP;
                result.ImporteCotizadoBaseMinimaAbsentismoCP = calculo.ImporteCotizadoBaseMinimaAbsentismoCP;
            }

            result.ImporteMensualCC = calculo.ImporteConceptosCC;

            result.NumHoras = calculo.HorasCotizadas;
            result.TieneHorasFormacion = calculo.TieneHorasFormacion;
            // The IT flag is set only when there is temporary disability and an INSS benefit, so
            // IT paid without an INSS benefit leaves it false.
            result.TieneIncapacidadTemporal = calculo.TieneIncapacidadTemporal && calculo.TienePrestacionINSS;
            result.HasFiniquito = calculo.HasFiniquito;
            // Settlement amounts are filled only for a run with a settlement. The settlement total
            // adds unused holidays and the settlement extra pays, for example 300 + 450 = 750,
            // while the indemnity is kept in its own field.
            if (calculo.HasFiniquito)
            {
                result.Indeminizacion = calculo.ImporteIndemnizacion;
                result.ImporteFiniquito = calculo.ImporteVacacionesNoDisfrutadas + calculo.ImportePagasExtraFiniquito;
            }

            // Paga extra
            if (calculo.HasCalculoPagasExtra && calculo.AplicaBasesCotizacion())
            {
                // Distributed and prorated extra-pay amounts are copied only when an extra-pay
                // calculation exists and contribution bases apply.
                result.ImportePagasDistribuidas = calculo.CalculoPagasExtra.ImportePagasDistribuidas;
                result.ImporteProrrata = calculo.CalculoPagasExtra.ImporteProrrata;
            }

            // IT
            if (calculo.CalculoPrestacionesIT != null)
            {
                // IT bases and the pregnancy-risk and maternity or paternity indemnities are
                // copied only when IT benefits were calculated.
                result.BCCIncapacidadTemporal = calculo.BCCIncapacidadTemporal;
                result.BCPIncapacidadTemporal = calculo.BCPIncapacidadTemporal;

                result.ImporteIndemnizacionRiesgoEmbarazo = calculo.CalculoPrestacionesIT.ImporteIndemnizacionRiesgoEmbarazo;
                result.IndemnizacionMaternidadPaternidad = calculo.CalculoPrestacionesIT.ImporteIndemnizacionMaternidadPaternidad;
            }

            // Makes sure later code can add bonuses without first checking for null.
            if (result.Bonificaciones == null)
                result.Bonificaciones = new List<BonificacionNomina>();

            // Monthly contribution caps as calculated for this period, kept apart from the bases
            // so the bases can be compared against them.
            result.LimiteMaximoCC = calculo.MaximoMesCalculadoCC;
            result.LimiteMaximoCP = calculo.MaximoMesCalculadoCP;

            if (calculo.Trabajador != null)
            {
                result.EsTrabajadorDirectivo = calculo.Trabajador.EsDirectivo(calculo.Ficha);
                result.EsTrabajadorFormacion = calculo.Trabajador.EsFormacion(calculo.Ficha);
                result.EsTrabajadorClero = calculo.Trabajador.EsClero(calculo.Ficha);
            }

            result.NumeroAfiliacionSeguridadSocialEmpresa = result.CccFicheroBases();
            result.ImporteExentoPernoctacionEspanya = calculo.ImporteExentoPernoctacionEspanya;
            result.ImporteExentoPernoctacionExtranjero = calculo.ImporteExentoPernoctacionExtranjero;
            result.ImporteExentoNoPernoctacionEspanya = calculo.ImporteExentoNoPernoctacionEspanya;
            result.ImporteExentoNoPernoctacionExtranjero = calculo.ImporteExentoNoPernoctacionExtranjero;

            // The delivery date is normally the period end; for processing wages it becomes the
            // start of the accrual period.
            result.FechaEntrega = calculo.FechaFin;
            if (calculo.Ficha.IsSalariosTramitacion)
                result.FechaEntrega = calculo.FechaInicioPeriodoDevengo;

            result.CuotaFLC = calculo.CuotaFLC;
            result.ExcesoBCCTramo1 = calculo.ExcesoBCCTramo1;
            result.ExcesoBCCTramo2 = calculo.ExcesoBCCTramo2;
            result.ExcesoBCCTramo3 = calculo.ExcesoBCCTramo3;

            return result;
        }

        /// <summary>
        /// Builds an employer contribution line. Code and description are required and raise
        /// NoSePuedeInstaciarConceptoDeNominaException when null or empty.
        /// </summary>
        public static Concepto CrearAportacionEmpresa(
            string codigo, string descripcion, decimal basecalculo, decimal porcentaje, decimal aportacion, bool isPorcentaje, bool isHoraExtra = false,
            TipoConceptoEnum tipo = TipoConceptoEnum.PorcentajeBCC)
        {
            if (string.IsNullOrEmpty(codigo))
                throw new NoSePuedeInstaciarConceptoDeNominaException(ResourceProviderFactory.TranslateLabel("CodigoConceptoNoNull"));

            if (string.IsNullOrEmpty(descripcion))
                throw new NoSePuedeInstaciarConceptoDeNominaException(ResourceProviderFactory.TranslateLabel("DescripcionConceptoNoNull"));

            // Base and contribution are rounded and the percentage is kept as given.
            // DistribucionPagaExtra is always null because employer contributions carry no
            // extra-pay distribution here.
            var concepto = new ConceptoAportacionEmpresa
            {
                Codigo = codigo,
                Descripcion = descripcion,
                Base = basecalculo.Redondear(),
                Porcentaje = porcentaje,
                Aportacion = aportacion.Redondear(),
                IsPorcentaje = isPorcentaje,
                IsHoraExtra = isHoraExtra,
                DistribucionPagaExtra = null,
                Tipo = tipo
            };
            return concepto;
        }

        /// <summary>
        /// Builds a salary concept line with an explicit type, applying the same code and
        /// description checks as CrearAportacionEmpresa.
        /// </summary>
        public static Concepto CrearConceptoSalarialNomina(
            string codigo, string descripcion, decimal cantidad, decimal importe, decimal devengo, decimal deduccion, bool isPorcentaje, bool isHoraExtra,
            TipoConceptoEnum tipo, DistribucionPagasExtra? distribucionPagaExtra = null, ClaveCalculoConceptoSalarial? claveCalculo = null)
        {
            if (string.IsNullOrEmpty(codigo))
                throw new NoSePuedeInstaciarConceptoDeNominaException(ResourceProviderFactory.TranslateLabel("CodigoConceptoNoNull"));

            if (string.IsNullOrEmpty(descripcion))
                throw new NoSePuedeInstaciarConceptoDeNominaException(ResourceProviderFactory.TranslateLabel("DescripcionConceptoNoNull"));

            // Amount, accrual and deduction are rounded while the quantity is kept exact, so
            // quantity times unit price may not equal the rounded amount.
            return new ConceptoSalarialNomina
            {
                Codigo = codigo,
                Descripcion = descripcion,
                Cantidad = cantidad,
                Importe = importe.Redondear(),
                Devengo = devengo.Redondear(),
                Deduccion = deduccion.Redondear(),
                IsPorcentaje = isPorcentaje,
                IsHoraExtra = isHoraExtra,
                DistribucionPagaExtra = distribucionPagaExtra,
                Tipo = tipo,
                ClaveCalculo = claveCalculo ?? null
            };
        }

        /// <summary>
        /// Overload for ordinary pay lines; it fixes the type to Remuneracion and passes everything
        /// else through unchanged.
        /// </summary>
        public static Concepto CrearConceptoSalarialNomina(
            string codigo, string descripcion, decimal cantidad, decimal importe, decimal devengo, decimal deduccion, bool isPorcentaje, bool isHoraExtra,
            DistribucionPagasExtra? distribucionPagaExtra = null, ClaveCalculoConceptoSalarial? claveCalculo = null)
        {
            return CrearConceptoSalarialNomina(codigo, descripcion, cantidad, importe, devengo, deduccion, isPorcentaje, isHoraExtra, TipoConceptoEnum.Remuneracion,
                distribucionPagaExtra, claveCalculo);
        }
        #endregion

        #region Garantias y prestaciones
        /// <summary>
        /// Bundles one IT period's figures and splits the IT contribution bases into the share that
        /// counts while active and the share that does not.
        /// </summary>
        internal static ImporteVariacionIT CrearImporteVariacionIT(
            VariacionPeriodoIT variacion, decimal diasBaja, decimal diasBajaNatural, decimal brdcc, decimal brdcp, decimal bcc, decimal bcp,
            decimal prestacion, decimal indemnizacion, decimal indemnizacion75, decimal garantia, decimal diferenciaGarantia, List<ImportePrestacionOGarantia> importesPrestacionesYGarantias,
            decimal prestacionNoCotizaEnAlta, decimal indemnizacionNoCotizaEnAlta, decimal indemnizacion75NoCotizaEnAlta,
            decimal prestacionCotizaEnAlta, decimal indemnizacionCotizaEnAlta, decimal indemnizacion75CotizaEnAlta, CalculoNominaBase calculo)            
        {
            // Stays 0 when there are no detail amounts to date, which makes the
            // contribution-while-active share 0 and puts the whole base in the other share.
            decimal diasIT = 0;

            // Only non-guarantee amounts marked as contributing while active take part, sorted by
            // date so the first and last items give the span they cover.
            var importesPrestacionesYGarantiasFiltrado = importesPrestacionesYGarantias != null? importesPrestacionesYGarantias.Where(x => x.Tipo != TipoImportePrestacionesGarantiasEnum.Garantia && x.CotizaEnAlta).OrderBy(x => x.Fecha).ToList():null;

            if (importesPrestacionesYGarantiasFiltrado != null && importesPrestacionesYGarantiasFiltrado.Count > 0)
            {
                // The span runs from the start of the first day to the end of the last day, so a
                // single item still covers one whole day.
                var fechaInicio = importesPrestacionesYGarantiasFiltrado.FirstOrDefault().Fecha.StartOfDay();
                var fechaFin = importesPrestacionesYGarantiasFiltrado.LastOrDefault().Fecha.EndOfDay();

                // Days are counted by the variation over that span, with the calculation as
                // context.
                diasIT = variacion.NumDiasBajaCotizados(calculo, null, fechaInicio, fechaFin);                
            }

            // The active share is the base per day of leave times the days in the span, rounded.
            // For example bcc 900, diasBaja 30 and diasIT 10 give 300. A zero diasBaja returns 0
            // so the division never runs.
            var result = new ImporteVariacionIT()
            {
                Variacion = variacion,
                DiasBaja = diasBaja,
                DiasBajaNatural = diasBajaNatural,
                BCCIncapacidadTemporal = bcc.Redondear(),
                BCPIncapacidadTemporal = bcp.Redondear(),
                BCCIncapacidadTemporalCotizaEnAlta = diasBaja == 0 ? 0 : (bcc / diasBaja * diasIT).Redondear(),
                BCPIncapacidadTemporalCotizaEnAlta = diasBaja == 0 ? 0 : (bcp / diasBaja * diasIT).Redondear(),
                PrestacionEmpresa = prestacion,
                IndemnizacionINSS = indemnizacion,
                IndemnizacionINSS75 = indemnizacion75,
                PrestacionEmpresaNoCotizaEnAlta = prestacionNoCotizaEnAlta,
                IndemnizacionINSSNoCotizaEnAlta = indemnizacionNoCotizaEnAlta,
                IndemnizacionINSS75NoCotizaEnAlta = indemnizacion75NoCotizaEnAlta,
                PrestacionEmpresaCotizaEnAlta = prestacionCotizaEnAlta,
                IndemnizacionINSSCotizaEnAlta = indemnizacionCotizaEnAlta,
                IndemnizacionINSS75CotizaEnAlta = indemnizacion75CotizaEnAlta,
                Garantia = garantia,
                DiferenciaGarantia = diferenciaGarantia,
                BRDCC = brdcc,
                BRDCP = brdcp,
                ImportesPrestacionesYGarantias = importesPrestacionesYGarantias,                
            };
            // Taking the rest from the rounded total keeps both shares adding up to the rounded
            // base exactly; in the example 900 - 300 = 600.
            result.BCCIncapacidadTemporalNoCotizaEnAlta = result.BCCIncapacidadTemporal - result.BCCIncapacidadTemporalCotizaEnAlta;
            result.BCPIncapacidadTemporalNoCotizaEnAlta = result.BCPIncapacidadTemporal - result.BCPIncapacidadTemporalCotizaEnAlta;
            return result;
        }
        /// <summary>
        /// Plain mapping of one guarantee amount with its base, quantity and type, without
        /// rounding.
        /// </summary>
        internal static ImporteGarantia CrearImporteGarantia(
            decimal bdg, decimal cantidad, decimal importe, TipoGarantiaItEnum tipo)
        {
            return new ImporteGarantia()
            {
                BDG = bdg,
                Cantidad = cantidad,
                Importe = importe,
                Tipo = tipo
            };
        }
        #endregion

        #region Bonificaciones
        /// <summary>
        /// Crea una bonificacion con cantidad 1 y valor igual a importe.
        /// </summary>
        public static BonificacionNomina CrearBonificacion(string descripcion, int codigo, DateTime fechaInicio, DateTime FechaFin, decimal diasAltaBonificados, decimal diasBajaBonificados, decimal diasBajaEREBonificados, bool garantiaJuvenil = false)
        {
            // Delegates with a zero amount, so the bonus gets quantity 1, value 0 and amount 0.
            var importe = decimal.Zero;
            return CrearBonificacion(importe, descripcion, codigo, fechaInicio, FechaFin, diasAltaBonificados, diasBajaBonificados, diasBajaEREBonificados, garantiaJuvenil);
        }

        /// <summary>
        /// Crea una bonificacion con cantidad 1 y valor igual a importe.
        /// </summary>
        public static BonificacionNomina CrearBonificacion(decimal importe, string descripcion, int codigo, DateTime fechaIncio, DateTime fechaFin, decimal diasAltaBonificados, decimal diasBajaBonificados, decimal diasBajaEREBonificados, bool garantiaJuvenil = false)
        {
            // The amount is passed as both value and amount with quantity 1; garantiaJuvenil picks
            // between the youth guarantee type and the worker type.
            return CrearBonificacion(decimal.One, importe, importe, descripcion, codigo, fechaIncio, fechaFin, diasAltaBonificados, diasBajaBonificados, diasBajaEREBonificados, garantiaJuvenil ? TipoBonificacionEnum.GarantiaJuvenil : TipoBonificacionEnum.Trabajador);
        }

        public static BonificacionNomina CrearBonificacion(decimal valor, decimal importe, string descripcion, int codigo, DateTime fechaIncio, DateTime fechaFin, decimal diasAltaBonificados, decimal diasBajaBonificados, decimal diasBajaEREBonificados, bool garantiaJuvenil = false)
        {
            // Like the overload above, but value and amount can differ while the quantity stays 1.
            return CrearBonificacion(decimal.One, valor, importe, descripcion, codigo, fechaIncio, fechaFin, diasAltaBonificados, diasBajaBonificados, diasBajaEREBonificados, garantiaJuvenil ? TipoBonificacionEnum.GarantiaJuvenil : TipoBonificacionEnum.Trabajador);
        }

        /// <summary>
        /// Final overload that all the others reach. It rounds only the amount and keeps quantity,
        /// value and day counts as given.
        /// </summary>
        public static BonificacionNomina CrearBonificacion(decimal cantidad, decimal valor, decimal importe, string descripcion, int codigo, DateTime fechaIncio, DateTime fechaFin, decimal diasAltaBonificados, decimal diasBajaITBonificados, decimal diasBajaEREBonificados, TipoBonificacionEnum tipo)
        {
            return new BonificacionNomina
            {
                Importe = importe.Redondear(),
                Codigo = codigo,
                Descripcion = descripcion,
                FechaAplicacion = DateTime.Now,
                Inicio = fechaIncio.StartOfDay(),
                Fin = fechaFin.EndOfDay(),
                Tipo = tipo,
                Cantidad = cantidad,
                Valor = valor,
                DiasAltaBonificados = diasAltaBonificados,
                DiasBajaBonificados = diasBajaITBonificados,
                DiasBajaEREBonificados = diasBajaEREBonificados
            };
        }

        /// <summary>
        /// Returns an empty bonus for the caller to fill; nothing is defaulted here.
        /// </summary>
        public static BonificacionNomina CrearBonificacion()
        {
            return new BonificacionNomina();
        }

        internal static LineaBonificacionNomina CrearLineaBonificacion()
        {
            return new LineaBonificacionNomina();
        }

        #endregion


        #region Finiquitos
        /// <summary>
        /// Snapshots a settlement calculation for history: unused holidays, each indemnity section
        /// and each pending extra pay.
        /// </summary>
        internal static DatosCalculoFiniquito CrearHistoricoCalculoFiniquito(CalculoFiniquitos calculoFiniquitos)
        {
            var result = new DatosCalculoFiniquito();

            result.DiasVacacionesNoDisfrutadas = calculoFiniquitos.VacacionesNoDisfrutadas;
            result.ImporteVacacionesNoDisfrutadas = calculoFiniquitos.ImporteVacacionesNoDisfrutadas;

            // A missing indemnity calculation, or one with no amounts, just leaves the history
            // without indemnity rows.
            if (calculoFiniquitos.CalculoIndemnizacion != null)
            {
                ICalculoIndemnizacion calculoIndemnizacion = calculoFiniquitos.CalculoIndemnizacion;
                if (calculoIndemnizacion.Importes != null)
                {
                    foreach (var importeIndemnizacion in calculoIndemnizacion.Importes)
                    {
                        DatosImporteIndemnizacion importeHistIndemnizacion = CrearHistoricoIndemnizacion(importeIndemnizacion);
                        result.AnyadirImporteIndeminizacion(importeHistIndemnizacion);
                    }
                }
            }

            // Pending extra pays are added one row each, in the order the calculation lists them.
            if (calculoFiniquitos.PagasExtrasNoDistribuidasPendientePago != null)
            {
                foreach (var importePendientePagaExtra in calculoFiniquitos.PagasExtrasNoDistribuidasPendientePago)
                {
                    DatosPagasExtrasPendientes datosHistorico = CrearHistoricoFiniquitoPagaExtra(importePendientePagaExtra);
                    result.AnyadirPagaExtraPendiente(datosHistorico);
                }
            }

            return result;
        }

        /// <summary>
        /// Needs the extra-pay definition for code and name, so a pending amount without one raises
        /// InvalidOperationException with a translated message.
        /// </summary>
        private static DatosPagasExtrasPendientes CrearHistoricoFiniquitoPagaExtra(ImportePendientePagaExtra importePendientePagaExtra)
        {
            if (importePendientePagaExtra.PagaExtra == null)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCrearHistoricoXImportePagaExtraPendienteNoPagaExtra"));

            // Only the amount is rounded and the days are stored as given.
            return new DatosPagasExtrasPendientes
            {
                Codigo = importePendientePagaExtra.PagaExtra.Codigo,
                Nombre = importePendientePagaExtra.PagaExtra.Nombre,
                Dias = importePendientePagaExtra.Dias,
                Importe = importePendientePagaExtra.Importe.Redondear()
            };
        }

        /// <summary>
        /// Copies dates, periods and day counts as they are and rounds the three amounts
        /// separately, so the rounded total can differ by a cent from the sum of the rounded parts.
        /// </summary>
        private static DatosImporteIndemnizacion CrearHistoricoIndemnizacion(ImporteIndemnizacion importeIndemnizacion)
        {
            return new DatosImporteIndemnizacion
            {
                FechaInicio = importeIndemnizacion.FechaInicio,
                FechaFin = importeIndemnizacion.FechaFin,
                Anyos = importeIndemnizacion.Anyos,
                Meses = importeIndemnizacion.Meses,
                Dias = importeIndemnizacion.Dias,
                DiasNoTributables = importeIndemnizacion.DiasNoTributables,
                DiasTributables = importeIndemnizacion.DiasTributables,
                ImporteNoTributable = importeIndemnizacion.ImporteNoTributable.Redondear(),
                ImporteTributable = importeIndemnizacion.ImporteTributable.Redondear(),
                ImporteTotal = importeIndemnizacion.ImporteTotal.Redondear()
            };
        }
        #endregion

        public static DatosAtraso CreateDatosAtraso()
        {
            return new DatosAtraso();
        }

        public static DatosLiquidacion CreateDatosLiquidacion()
        {
            return new DatosLiquidacion();
        }

        public static Bonus CreateBonus()
        {
            return new Bonus();
        }

        /// <summary>
        /// Builds a minimal payslip that carries only worker and file identity: a new worker with
        /// the given id and a single new file with the given id.
        /// </summary>
        public static Nomina CreateNomina(int trabajadorId, int fichaId)
        {
            Nomina nomina = new Nomina();
            nomina.Trabajador = TrabajadorFactory.CreateTrabajador();
            nomina.Trabajador.SetId(trabajadorId);
             nomina.Trabajador.Fichas = new System.Collections.ObjectModel.ObservableCollection<Ficha>() { new Ficha() };
            nomina.Trabajador.Fichas[0].SetId(fichaId);
            // Ficha points to the same object as the worker's only file, so a change made through
            // either one is seen through the other.
            nomina.Ficha = nomina.Trabajador.Fichas[0];
         
            return nomina;
        }
    }
}
