/*
 * Computes the pagas extra amounts for one payroll calculation, held in CalculoNomina. Callers
 * register PagaExtraTrabajador entries through AnyadirPagaExtra or PagasExtra, then call
 * CalcularImportes, which splits them by distribution mode. Pagas paid in their own period go
 * through CalcularImportePagasNoDistribuidas, and pagas paid month by month go through
 * CalcularImportePagasDistribuidas. Each amount comes from a calculator supplied by
 * PagaExtraCalculatorFactory, or from the entry's own CalcularImporte when it has a ClaveCalculo.
 * Results accumulate in three lists and in ImporteProrrata, and the read-only total properties sum
 * them afterwards. The remaining public methods answer questions about a single paga, or give the
 * maximum advance for pending pagas, without touching the accumulated state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public class CalculoPagasExtra
    {
        protected internal CalculoPagasExtra(CalculoNominaBase calculoNomina)
        {
            CalculoNomina = calculoNomina;
        }

        #region Propiedades

        /// <summary>
        /// True only when the list exists and holds at least one entry; the list stays null until a
        /// calculation adds to it, so this is false before CalcularImportes has run.
        /// </summary>
        public bool TienePagasDistribuidas
        {
            get
            {
                if (PagasDistribuidas == null) return false;
                return PagasDistribuidas.Count > 0;
            }
        }
        public bool TienePagasNoDistribuidas
        {
            get
            {
                if (PagasNoDistribuidas == null) return false;
                return PagasNoDistribuidas.Count > 0;
            }
        }
        public bool TienePagasNoDistribuidasProrrateadas
        {
            get
            {
                if (PagasNoDistribuidasProrrateadas == null) return false;
                return PagasNoDistribuidasProrrateadas.Count > 0;
            }
        }
        internal IList<ImportePagaExtra> PagasDistribuidas { get; private set; }
        internal IList<ImportePagaExtra> PagasNoDistribuidas { get; private set; }
        internal IList<ImportePagaExtra> PagasNoDistribuidasProrrateadas { get; private set; }
        public decimal ImporteProrrata { get; private set; }
        /// <summary>
        /// Keeps the not-distributed pagas flagged SeAbonaEnElPeriodo by the calculation, and
        /// returns a new empty list instead of null when there are none, so callers can enumerate
        /// without a null check.
        /// </summary>
        internal List<ImportePagaExtra> PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo
        {
            get
            {
                if (!TienePagasNoDistribuidas)
                {
                    return new List<ImportePagaExtra>();
                }
                return PagasNoDistribuidas.Where(x => x.SeAbonaEnElPeriodo).ToList();
            }
        }

        /// <summary>
        /// Sums ImporteTotal over the pagas paid in this period, leaving out those whose
        /// TipoProrrateo is Entera; e.g. pagas of 800 and 500, where the 500 one is Entera, give
        /// 800.
        /// </summary>
        public decimal ImportePagasNoDistribuidas
        {
            get
            {
                if (!TienePagasNoDistribuidas)
                    return 0;
                return PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x => x.PagaExtra.TipoProrrateo != TipoProrarrateo.Entera).Sum(x => x.ImporteTotal);
            }
        }

        /// <summary>
        /// Same set as ImportePagasNoDistribuidas, further limited to pagas printed separately,
        /// with or without a breakdown into associated concepts.
        /// </summary>
        public decimal ImportePagasNoDistribuidasReciboAparte
        {
            get
            {
                if (!TienePagasNoDistribuidas)
                    return 0;
                return PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x => x.PagaExtra.TipoProrrateo != TipoProrarrateo.Entera
                    && (x.PagaExtra.ImprimirPagaExtraEnNomina == TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparada
                    || x.PagaExtra.ImprimirPagaExtraEnNomina == TipoImpresionPagaExtraEnum.ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados)).Sum(x => x.ImporteTotal);
            }
        }

        /// <summary>
        /// Each distributed paga goes through GetImportePagaDistribuida, so a matching payroll
        /// variation replaces that paga's prorated amount in the total.
        /// </summary>
        public decimal ImportePagasDistribuidas
        {
            get
            {
                if (!TienePagasDistribuidas)
                    return 0;

                decimal importePagasDistribuidas = default(decimal);

                if (PagasDistribuidas != null)
                {
                    foreach (var importePagaExtra in PagasDistribuidas)
                    {
                        var importePagaDistribuida = GetImportePagaDistribuida(importePagaExtra);
                        importePagasDistribuidas += importePagaDistribuida;
                    }
                }

                return importePagasDistribuidas;
            }
        }

        /// <summary>
        /// Starts from the prorated amount. If the payroll has a variation whose PagaExtraCentro
        /// code equals this paga's code, the first such variation's amount replaces it and the
        /// salary reduction is applied to it by reference. The result is rounded either way; e.g.
        /// prorated 150 with a variation of 200 yields 200 after reduction, then rounded.
        /// </summary>
        public decimal GetImportePagaDistribuida(ImportePagaExtra importePagaExtra)
        {
            decimal importe = importePagaExtra.ImporteProrrateado;

            if (CalculoNomina.VariacionesImportePagasExtra != null)
            {
                var variacion = CalculoNomina.VariacionesImportePagasExtra.FirstOrDefault(x => x.PagaExtra != null
                                && x.PagaExtra.PagaExtraCentro != null && x.PagaExtra.PagaExtraCentro.Codigo == importePagaExtra.PagaExtra.Codigo);

                if (variacion != null)
                {
                    importe = variacion.Importe;
                    CalculoNomina.AplicarReduccionSalarial(ref importe);
                }
            }

            return importe.Redondear();
        }

        public CalculoNominaBase CalculoNomina { get; private set; }

        /// <summary>
        /// Set only after a full run of CalcularImportes; once true, later calls return at once, so
        /// pagas added afterwards are not reflected in the lists or totals.
        /// </summary>
        public bool Calculada { get; protected set; }

        public IList<PagaExtraTrabajador> PagasExtra { get; set; }

        #endregion

        #region Métodos
        public void CalcularImportes()
        {
            // The lists and ImporteProrrata only grow, so running again would add the same pagas a
            // second time.
            if (Calculada)
            {
                return;
            }

            if (CalculoNomina == null) throw new NoSePuedeCalcularLaProrrataDeLasPagasExtraException(ResourceProviderFactory.TranslateLabel("NoCalcularSiCalculoNominaNull"));

            // Returns without setting Calculada, so a later call made after pagas are added still
            // performs the calculation.
            if (PagasExtra == null)
            {
                return;
            }

            CalcularImportePagasNoDistribuidas();
            CalcularImportePagasDistribuidas();

            Calculada = true;
        }

        /// <summary>
        /// Handles pagas whose distribution is AbonarMesAMes. A paga is calculated only when its
        /// calculator says the prorated amount applies to this payroll, and it is skipped when
        /// excluded from the payroll's concepts under a CriterioCalculoAtraso.
        /// </summary>
        private void CalcularImportePagasDistribuidas()
        {
            if (PagasExtra == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoPagasExtraCalcular"));
            }

            foreach (var pagaExtra in PagasExtra.Where(x => x.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarMesAMes))
            {
                var calculador = PagaExtraCalculatorFactory.ObtenerCalculador(pagaExtra.PagaExtraCentro);

                if (calculador == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorPagaExtra"));
                }

                // The calculator is configured with the paga's distribution before any question is
                // asked of it.
                calculador.WithDistribucionPagaExtra(pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);


                if (calculador.AplicaImporteProrrataImporteDistribuida(CalculoNomina))
                {
                    // Skips the paga when CriterioCalculoAtraso is set and a concept whose Codigo,
                    // as a string, equals the paga's code is marked excluded.
                    if (CalculoNomina.CriterioCalculoAtraso != null 
                        && CalculoNomina.ConceptosIncluidosExcluidos != null 
                        && CalculoNomina.ConceptosIncluidosExcluidos.Any(x => x.Codigo.ToString() == pagaExtra.PagaExtraCentro.Codigo 
                                                                         && x.IsExcluded()))
                    {
                        continue;
                    }
                    ImportePagaExtra importePagaExtraDistribuida = null;

                    //GESCON-9500 pagas extra con clave de cálculo
                    if (pagaExtra.ClaveCalculo.HasValue)
                    {
                        importePagaExtraDistribuida = pagaExtra.CalcularImporte(CalculoNomina);
                    }
                    else
                    {
                        importePagaExtraDistribuida = calculador.CalcularImporte(CalculoNomina);
                    }

                    // The list is created lazily, so it stays null when no paga qualifies, which
                    // is why the Tiene properties test for null.
                    if (this.PagasDistribuidas == null)
                    {
                        this.PagasDistribuidas = new List<ImportePagaExtra>();
                    }

                    this.PagasDistribuidas.Add(importePagaExtraDistribuida);
                }
            }
        }

        /// <summary>
        /// Handles pagas whose distribution is AbonarEnSuPeriodo. One computed amount can land in
        /// two places. When the calculator applies the prorated amount, it goes into
        /// PagasNoDistribuidasProrrateadas and its prorated part is added to ImporteProrrata. When
        /// the calculator applies to this payroll, it is marked as paid in the period or not, and
        /// is kept in PagasNoDistribuidas.
        /// </summary>
        private void CalcularImportePagasNoDistribuidas()
        {
            if (PagasExtra == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoPagasExtraCalcular"));
            }

            foreach (var pagaExtra in PagasExtra.Where(x => x.DistribucionPagasExtraTrabajadorOrCentro == DistribucionPagasExtra.AbonarEnSuPeriodo))
            {
                ImportePagaExtra importePagaExtra;

                var calculador = PagaExtraCalculatorFactory.ObtenerCalculador(pagaExtra.PagaExtraCentro);
                if (calculador == null)
                {
                    throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorPagaExtra"));
                }

                calculador.WithDistribucionPagaExtra(pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);

                // Same exclusion test as for distributed pagas, but here it runs before the amount
                // is computed and for every paga of this mode.
                if (CalculoNomina.CriterioCalculoAtraso != null 
                    && CalculoNomina.ConceptosIncluidosExcluidos != null
                    && CalculoNomina.ConceptosIncluidosExcluidos.Any(x => x.Codigo.ToString() == pagaExtra.PagaExtraCentro.Codigo 
                                                                     && x.IsExcluded()))
                {
                    continue;
                }
                importePagaExtra = null;

                //GESCON-9500 pagas extra con clave de cálculo
                if (pagaExtra.ClaveCalculo.HasValue)
                {
                    importePagaExtra = pagaExtra.CalcularImporte(CalculoNomina);
                }
                else
                {
                    importePagaExtra = calculador.CalcularImporte(CalculoNomina);
                }

                if (calculador.AplicaImporteProrrataImporteDistribuida(CalculoNomina))
                {
                    // Each paga's prorated amount is rounded before being added, so
                    // ImporteProrrata is a sum of rounded values rather than a rounded sum.
                    ImporteProrrata += importePagaExtra.ImporteProrrateado.Redondear();

                    if (this.PagasNoDistribuidasProrrateadas == null)
                    {
                        this.PagasNoDistribuidasProrrateadas = new List<ImportePagaExtra>();
                    }

                    this.PagasNoDistribuidasProrrateadas.Add(importePagaExtra);
                }
                if (calculador.Aplica(CalculoNomina))
                {
                    // The flag is recorded on the amount even if the paga is then left out of the
                    // list for having no positive total.
                    importePagaExtra.SeAbonaEnElPeriodo = pagaExtra.PagaExtraCentro.SeAbonaEnElPeriodo(CalculoNomina);

                    // Created once any paga applies, so the list can exist yet be empty, and
                    // TienePagasNoDistribuidas then reports false.
                    if (this.PagasNoDistribuidas == null)
                    {
                        this.PagasNoDistribuidas = new List<ImportePagaExtra>();
                    }

                    // Only positive totals are kept; a paga computing to zero does not appear in
                    // PagasNoDistribuidas or in the totals derived from it.
                    if (importePagaExtra != null && importePagaExtra.ImporteTotal > 0)
                    {
                        this.PagasNoDistribuidas.Add(importePagaExtra);
                    }
                }

            }
        }

        /// <summary>
        /// Rejects a null paga and a paga without PagaExtraCentro, using its Nombre in the message.
        /// A paga already present by Contains is not added twice.
        /// </summary>
        public void AnyadirPagaExtra(PagaExtraTrabajador pagaExtra)
        {
            if (pagaExtra == null)
                throw new ArgumentNullException("pagaExtra");

            if (PagasExtra == null)
                PagasExtra = new List<PagaExtraTrabajador>();

            if (pagaExtra.PagaExtraCentro == null)
            {
                throw new InvalidOperationException(String.Format(ResourceProviderFactory.TranslateLabel("NoAnyadirPagaExtraXCalculoNoRelacionadaPagaExtraCentro"), pagaExtra.Nombre));
            }

            if (!PagasExtra.Contains(pagaExtra))
                PagasExtra.Add(pagaExtra);
        }


        /// <summary>
        /// Computes the paga's annual amount with esImporteAnual set, independently of Calculada
        /// and the accumulated lists, then passes the total through the payroll's variations before
        /// returning it.
        /// </summary>
        public decimal CalcularImporteAnual(PagaExtraTrabajador pagaExtra)
        {
            if (CalculoNomina == null) throw new NoSePuedeCalcularLaProrrataDeLasPagasExtraException(ResourceProviderFactory.TranslateLabel("NoCalcularSiCalculoNominaNull"));

            var calculador = PagaExtraCalculatorFactory.ObtenerCalculador(pagaExtra.PagaExtraCentro);
            if (calculador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorPagaExtra"));
            }

            calculador.WithDistribucionPagaExtra(pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);
            ImportePagaExtra importePagaExtra = null;

            //GESCON-9500 pagas extra con clave de cálculo
            if (pagaExtra.ClaveCalculo.HasValue)
            {
                importePagaExtra = pagaExtra.CalcularImporte(CalculoNomina, esImporteAnual: true);
            }
            else
            {
                importePagaExtra = calculador.CalcularImporte(CalculoNomina, esImporteAnual: true);
            }

            return CalculoNomina.ObtenerImportePagaExtraAplicandoVariaciones(importePagaExtra, importePagaExtra.ImporteTotal);
        }

        /// <summary>
        /// Uses the same calculator selection and distribution setup as the other methods, but only
        /// asks for the number of days of the paga's period in this payroll.
        /// </summary>
        public decimal DiasDelPeriodoDeLaPaga(PagaExtraTrabajador pagaExtra)
        {
            if (CalculoNomina == null) throw new NoSePuedeCalcularLaProrrataDeLasPagasExtraException(ResourceProviderFactory.TranslateLabel("NoCalcularSiCalculoNominaNull"));

            var calculador = PagaExtraCalculatorFactory.ObtenerCalculador(pagaExtra.PagaExtraCentro);
            if (calculador == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalculadorPagaExtra"));
            }

            calculador.WithDistribucionPagaExtra(pagaExtra.DistribucionPagasExtraTrabajadorOrCentro);

            return calculador.DiasDelPeriodoDeLaPaga(CalculoNomina);
        }

        /// <summary>
        /// Reads the pending pagas from the calculoNomina passed in, not from this instance, taking
        /// those paid in the period in order of their start date. For each one, the daily base is
        /// ImporteTotal × tariff days / Dias: a total of 1200 over 360 days with 30 tariff days
        /// gives 100. The pending amount from fechaInicioAnticipo is then rounded and added.
        /// </summary>
        public decimal GetImporteMaximoAnticipoPagasExtraNoDistribuidas(CalculoNominaBase calculoNomina, DateTime fechaInicioAnticipo)
        {
            decimal importeMaximoAnticipopagasExtraNoDistribuidas = 0;

            //calculamos las pagas sin datos que todavia no se han abonado
            foreach (var importePagaExtra in calculoNomina.CalculoPagasExtra.PagasExtraNoDistribuidaQueSeAbonanEnElPeriodo.Where(x => x.PagaExtra!=null).OrderBy(x=>x.PagaExtra.FechaInicioDeLaPaga(calculoNomina)))
            {
                var calculador = PagaExtraCalculatorFactory.ObtenerCalculador(importePagaExtra.PagaExtra);

                calculador.WithDistribucionPagaExtra(importePagaExtra.TipoDistribucion);

                decimal dias = calculoNomina.ObtenerDiasPagaSegunLaTarifa(importePagaExtra.PagaExtra);
                decimal importeDiario = (importePagaExtra.ImporteTotal * dias) / importePagaExtra.Dias;
                var importe = calculador.CalcularImportePendiente(calculoNomina, importeDiario, fechaInicioAnticipo);
                importeMaximoAnticipopagasExtraNoDistribuidas += importe.Importe.Redondear();
            }

            //restamos retencion para el calculo del liquido
            if (calculoNomina.Ficha.DatosIrpf.PorcentajeAplicado > 0)
            {
                importeMaximoAnticipopagasExtraNoDistribuidas -= (importeMaximoAnticipopagasExtraNoDistribuidas * (calculoNomina.Ficha.DatosIrpf.PorcentajeAplicado / 100)).Redondear();
            }

            return importeMaximoAnticipopagasExtraNoDistribuidas;
        }
        #endregion
    }
}
