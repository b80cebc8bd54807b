using System;
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    /// <summary>
    /// Amounts and costs of the pay documents (payslips, extra pays, settlements, arrears and
    /// liquidations) as the listings, the remittances and the accounting read them. Every amount is
    /// taken from the lines of the stored document: salary concepts by their code, company
    /// contributions and the bonuses the calculation recorded.
    /// </summary>
    public class CalculoImportesCostesNominaHelper
    {
        // Worker deduction for the IRPF of the payment in kind.
        private const string CodigoIRPFEspecie = "428";

        // INSS benefits the company pays by delegation.
        private static readonly string[] CodigosPagoDelegado = { "47", "48" };

        // INSS benefits paid on the payslip that the company recovers in the contribution.
        private static readonly string[] CodigosIndemnizacionINSS = { "47", "48", "49", "55" };

        // Reductions of the company contribution.
        private const int CodigoReduccionPracticas = (int)ConceptosNominaEnum.ReduccionPracticas;
        private const int CodigoReduccionPPE = (int)ConceptosNominaEnum.ReduccionPPE;
        private static readonly int[] CodigosReduccionSEA = { (int)ConceptosNominaEnum.ReduccionCotRegAgrario, (int)ConceptosNominaEnum.ReduccionCotRegAgrarioIT };

        public CalculoImportesCostesNominaHelper()
        {
        }

        public CalculoImportesCostesNominaHelper(IRepositoryFactory repositoryFactory)
        {
            this.RepositoryFactory = repositoryFactory;
        }

        public IRepositoryFactory RepositoryFactory { get; private set; }

        #region Devengos y deducciones

        public decimal GetDevengos(Sueldo sueldo)
        {
            return sueldo.TotalDevengos;
        }

        public decimal GetDevengos<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetDevengos);
        }

        public IList<decimal> GetDevengos<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo<T>(trabajadorId, fechaInicio, fechaFin, repositoryFactory, GetDevengos);
        }

        public decimal GetDeducciones(Sueldo sueldo)
        {
            return sueldo.TotalDeducciones;
        }

        public decimal GetDeducciones<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetDeducciones);
        }

        /// <summary>
        /// The worker's contributions: common contingencies (MEI and the unpaid holidays of a
        /// settlement included), unemployment, training, overtime and FOGASA. Zero for a document
        /// that is not a <typeparamref name="T"/>.
        /// </summary>
        public decimal GetDeduccionesSS<T>(Sueldo sueldo) where T : Sueldo
        {
            if (!(sueldo is T))
            {
                return decimal.Zero;
            }
            return Salariales(sueldo).Where(EsDeduccionSeguridadSocial).Sum(x => x.Deduccion);
        }

        public IEnumerable<decimal> GetDeduccionesSS<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetDeduccionesSS<T>);
        }

        public IList<decimal> GetDeduccionesSS<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo<T>(trabajadorId, fechaInicio, fechaFin, repositoryFactory, GetDeduccionesSS<T>);
        }

        /// <summary>
        /// IRPF withheld on the money paid; the IRPF of the payment in kind is apart.
        /// </summary>
        public decimal GetDeduccionesIRPF(Sueldo sueldo)
        {
            return Salariales(sueldo).Where(x => x.EsIrpf && x.Codigo != CodigoIRPFEspecie).Sum(x => x.Deduccion);
        }

        public decimal GetDeduccionesIRPF<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetDeduccionesIRPF);
        }

        public IList<decimal> GetDeduccionesIRPF<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo<T>(trabajadorId, fechaInicio, fechaFin, repositoryFactory, GetDeduccionesIRPF);
        }

        public decimal GetDeduccionesIRPFEspecie(Sueldo sueldo)
        {
            return Salariales(sueldo).Where(x => x.Codigo == CodigoIRPFEspecie).Sum(x => x.Deduccion);
        }

        public decimal GetDeduccionesIRPFTotal(Sueldo sueldo)
        {
            return GetDeduccionesIRPF(sueldo) + GetDeduccionesIRPFEspecie(sueldo);
        }

        /// <summary>
        /// The INSS benefits paid by delegation that the payslip deducts.
        /// </summary>
        public decimal GetDeduccionesPagosDelegados(Sueldo sueldo)
        {
            return Salariales(sueldo).Where(x => CodigosPagoDelegado.Contains(x.Codigo) && x.Deduccion > 0).Sum(x => x.Deduccion);
        }

        public IList<decimal> GetDeduccionesPagosDelegados<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo<T>(trabajadorId, fechaInicio, fechaFin, repositoryFactory, GetDeduccionesPagosDelegados);
        }

        /// <summary>
        /// Every other deduction (advances, loans, garnishments, in-kind values and the IRPF of the
        /// payment in kind), so that gross minus contributions, IRPF, these and the delegated
        /// payments gives the net.
        /// </summary>
        public decimal GetDeduccionesOtros(Sueldo sueldo)
        {
            return sueldo.TotalDeducciones - GetDeduccionesSS<Sueldo>(sueldo) - GetDeduccionesIRPF(sueldo) - GetDeduccionesPagosDelegados(sueldo);
        }

        public decimal GetDeduccionesOtros<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetDeduccionesOtros);
        }

        public IList<decimal> GetDeduccionesOtros<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo<T>(trabajadorId, fechaInicio, fechaFin, repositoryFactory, GetDeduccionesOtros);
        }

        #endregion

        #region Bases

        public decimal GetBCC(Sueldo sueldo)
        {
            return sueldo.GetBCCTotal();
        }

        public decimal GetBCP(Sueldo sueldo)
        {
            return sueldo.GetBCPTotal();
        }

        public decimal GetBaseIRPF(Sueldo sueldo)
        {
            return sueldo.BaseIrpf;
        }

        /// <summary>
        /// The base the IRPF of the payment in kind was withheld on.
        /// </summary>
        public decimal GetBaseIRPFEspecie(Sueldo sueldo)
        {
            return Salariales(sueldo).Where(x => x.Codigo == CodigoIRPFEspecie).Sum(x => x.Importe);
        }

        /// <summary>
        /// The percentage of the IRPF withheld on the money paid, zero when none was.
        /// </summary>
        public decimal GetPorcentajeIRPF(Sueldo sueldo)
        {
            var irpf = Salariales(sueldo).FirstOrDefault(x => x.EsIrpf && x.Codigo != CodigoIRPFEspecie && x.Cantidad > 0);
            return irpf != null ? irpf.Cantidad : decimal.Zero;
        }

        public decimal GetBaseHorasExtra<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, x => x is Atraso ? ((Atraso)(Sueldo)x).HorasExtraAtraso : (x.DatosCalculoNomina != null ? x.DatosCalculoNomina.BaseHorasExtraNormales : decimal.Zero));
        }

        public decimal GetBaseHorasExtraEstructurales<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, x => x is Atraso ? ((Atraso)(Sueldo)x).HorasExtraEstructuralesAtraso : (x.DatosCalculoNomina != null ? x.DatosCalculoNomina.BaseHorasExtraEstructurales : decimal.Zero));
        }

        /// <summary>
        /// The extra pays prorated into the document.
        /// </summary>
        public decimal GetProrrataPagasExtras(Sueldo sueldo)
        {
            if (sueldo is Nomina)
            {
                return ((Nomina)sueldo).ImporteProrrata;
            }
            if (sueldo is Atraso)
            {
                return ((Atraso)sueldo).ImporteProrrataAtraso;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// The proration of one extra pay, given by the code of the pay (131 to 137): its line is
        /// the one 200 codes above (331 to 337).
        /// </summary>
        public decimal GetProrrataPagaExtra(Sueldo sueldo, string codigoPagaExtra)
        {
            string codigoProrrata = (int.Parse(codigoPagaExtra) + 200).ToString();
            return Salariales(sueldo).Where(x => x.Codigo == codigoProrrata).Sum(x => x.Devengo);
        }

        #endregion

        #region Seguridad social de la empresa

        /// <summary>
        /// The company's contributions. Zero for a document that is not a <typeparamref name="T"/>.
        /// </summary>
        public decimal GetSegSocialEmpresa<T>(Sueldo sueldo, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            if (!(sueldo is T))
            {
                return decimal.Zero;
            }
            return Aportaciones(sueldo).Sum(x => x.Aportacion);
        }

        public IEnumerable<decimal> GetSegSocialEmpresa<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return PorSueldo(sueldos, x => GetSegSocialEmpresa<T>(x, repositoryFactory));
        }

        public decimal GetCosteFLCConstruccion(Sueldo sueldo)
        {
            return sueldo.CuotaFLC;
        }

        public IEnumerable<decimal> GetCosteFLCConstruccion<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetCosteFLCConstruccion);
        }

        /// <summary>
        /// The INSS benefits paid on the document, which the company recovers.
        /// </summary>
        public decimal GetIndemnizacionIT(Sueldo sueldo)
        {
            return Salariales(sueldo).Where(x => CodigosIndemnizacionINSS.Contains(x.Codigo)).Sum(x => x.Devengo);
        }

        public decimal GetIndemnizacionIT<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetIndemnizacionIT);
        }

        /// <summary>
        /// Surcharge of an arrear or a liquidation: its percentage, kept with the arrear or
        /// liquidation data, over the contributions of the company and the worker.
        /// </summary>
        public decimal GetRecargo(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return Recargo(sueldo, PorcentajeRecargo(sueldo, repositoryFactory));
        }

        /// <summary>
        /// The surcharge rate of the arrears or liquidations (0.20 for 20 %): the one kept with the
        /// data of the first that has one; zero when none has.
        /// </summary>
        public decimal GetPorcentajeRecargo<T>(IList<T> sueldos, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            decimal? porcentaje = sueldos.Select(x => PorcentajeRecargo(x, repositoryFactory)).FirstOrDefault(x => x.HasValue);
            return porcentaje.HasValue ? porcentaje.Value / 100 : decimal.Zero;
        }

        private static decimal? PorcentajeRecargo(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            if (sueldo is Atraso)
            {
                var datos = repositoryFactory.GetAll<DatosAtraso>().FirstOrDefault(x => x.Atrasos.Any(a => a.Id == sueldo.Id));
                return datos != null ? datos.Recargo : null;
            }
            if (sueldo is Liquidacion)
            {
                var datos = repositoryFactory.GetAll<DatosLiquidacion>().FirstOrDefault(x => x.Liquidaciones.Any(l => l.Id == sueldo.Id));
                return datos != null ? datos.Recargo : null;
            }
            return null;
        }

        public decimal GetRecargo(IEnumerable<Atraso> atrasos, IList<DatosAtraso> datosAtraso, IRepositoryFactory repositoryFactory)
        {
            return Sumar(atrasos, x => Recargo(x, (datosAtraso ?? new List<DatosAtraso>()).Where(d => d.Atrasos != null && d.Atrasos.Contains(x)).Select(d => d.Recargo).FirstOrDefault()));
        }

        public decimal GetRecargo(IEnumerable<Liquidacion> liquidaciones, IList<DatosLiquidacion> datosLiquidacion, IRepositoryFactory repositoryFactory)
        {
            return Sumar(liquidaciones, x => Recargo(x, (datosLiquidacion ?? new List<DatosLiquidacion>()).Where(d => d.Liquidaciones != null && d.Liquidaciones.Contains(x)).Select(d => d.Recargo).FirstOrDefault()));
        }

        #endregion

        #region Bonificaciones y reducciones

        /// <summary>
        /// Bonuses and reductions of the contribution, without training and without the
        /// exemptions of an ERE.
        /// </summary>
        public decimal GetTotalBonificaciones(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => !EsFormacion(x) && !x.ExoneracionCuotas).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetTotalBonificaciones<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetTotalBonificaciones);
        }

        /// <summary>
        /// The bonuses that are not youth guarantee nor one of the reductions listed apart.
        /// </summary>
        public decimal GetBonifReduccSegSocial(Sueldo sueldo)
        {
            return GetTotalBonificaciones(sueldo) - GetBonifGarantiaJuvenil(sueldo) - GetReduccionSEA(sueldo) - GetReduccionPractica(sueldo) - GetReduccionPlanPension(sueldo);
        }

        public IEnumerable<decimal> GetBonifReduccSegSocial<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetBonifReduccSegSocial);
        }

        public decimal GetBonifGarantiaJuvenil(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Tipo == TipoBonificacionEnum.GarantiaJuvenil && !x.ExoneracionCuotas).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetBonifGarantiaJuvenil<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetBonifGarantiaJuvenil);
        }

        public decimal GetReduccionSEA(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => CodigosReduccionSEA.Contains(x.Codigo)).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetReduccionSEA<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetReduccionSEA);
        }

        public decimal GetReduccionPractica(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Codigo == CodigoReduccionPracticas).Sum(x => x.Importe);
        }

        public decimal GetReduccionPlanPension(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Codigo == CodigoReduccionPPE).Sum(x => x.Importe);
        }

        /// <summary>
        /// The reductions of the company contribution (agrarian scheme, internships and pension
        /// plans).
        /// </summary>
        public decimal ReduccionSegSocialEmpresa(IEnumerable<Sueldo> sueldos, IRepositoryFactory repositoryFactory)
        {
            return Sumar(sueldos, x => GetReduccionSEA(x) + GetReduccionPractica(x) + GetReduccionPlanPension(x));
        }

        /// <summary>
        /// The contributions exempted for an ERE; with redondear each document's amount is rounded.
        /// </summary>
        public IEnumerable<decimal> GetExoneracionERE<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory, bool redondear) where T : Sueldo
        {
            return PorSueldo(sueldos, x => Redondear(Bonificaciones(x).Where(b => b.ExoneracionCuotas).Sum(b => b.Importe), redondear));
        }

        public decimal GetFormacionPresencial(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Tipo == TipoBonificacionEnum.Formacion).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetFormacionPresencial<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetFormacionPresencial);
        }

        public decimal GetFormacionADistancia(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Tipo == TipoBonificacionEnum.FormacionDistancia).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetFormacionADistancia<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetFormacionADistancia);
        }

        public decimal GetFormacionTutoria(Sueldo sueldo)
        {
            return Bonificaciones(sueldo).Where(x => x.Tipo == TipoBonificacionEnum.Tutoria).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetFormacionTutoria<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return PorSueldo(sueldos, GetFormacionTutoria);
        }

        /// <summary>
        /// The continuous training credit the calculation took from the centre's variations.
        /// </summary>
        public decimal GetFormacionContinua(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return Bonificaciones(sueldo).Where(x => x.Tipo == TipoBonificacionEnum.FormacionContinua).Sum(x => x.Importe);
        }

        public IEnumerable<decimal> GetFormacionContinua<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory, bool redondear) where T : Sueldo
        {
            return PorSueldo(sueldos, x => Redondear(GetFormacionContinua(x, repositoryFactory), redondear));
        }

        public decimal GetTotalFormacion(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return GetFormacionPresencial(sueldo) + GetFormacionADistancia(sueldo) + GetFormacionTutoria(sueldo) + GetFormacionContinua(sueldo, repositoryFactory);
        }

        public IEnumerable<decimal> GetTotalFormacion<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory, bool redondear) where T : Sueldo
        {
            return PorSueldo(sueldos, x => Redondear(GetTotalFormacion(x, repositoryFactory), redondear));
        }

        #endregion

        #region Costes

        /// <summary>
        /// What the contribution document settles: the contributions of the company and the worker
        /// less bonuses, ERE exemptions, training and the INSS benefits paid by delegation.
        /// </summary>
        public decimal GetCosteTC1(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return GetSegSocialEmpresa<Sueldo>(sueldo, repositoryFactory) + GetDeduccionesSS<Sueldo>(sueldo)
                - Descuentos(sueldo, repositoryFactory) - GetIndemnizacionIT(sueldo);
        }

        public decimal GetCosteTC1<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory, bool redondear) where T : Sueldo
        {
            return Sumar(sueldos, x => Redondear(GetCosteTC1(x, repositoryFactory), redondear));
        }

        /// <summary>
        /// The contribution document's total of the payslips, each rounded.
        /// </summary>
        public decimal GetCosteTC1Total<T>(IList<T> sueldos, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return GetCosteTC1(sueldos, repositoryFactory, true);
        }

        /// <summary>
        /// Gross pay plus the company's contribution and the construction levy, less what the
        /// company gets back (bonuses, ERE exemptions, training and the INSS benefits).
        /// </summary>
        public decimal GetTotalCosteEmpresa(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return sueldo.TotalDevengos + GetSegSocialEmpresa<Sueldo>(sueldo, repositoryFactory) + sueldo.CuotaFLC
                - Descuentos(sueldo, repositoryFactory) - GetIndemnizacionIT(sueldo);
        }

        public decimal GetTotalCosteEmpresa<T>(IEnumerable<T> sueldos, IRepositoryFactory repositoryFactory) where T : Sueldo
        {
            return Sumar(sueldos, x => GetTotalCosteEmpresa(x, repositoryFactory));
        }

        /// <summary>
        /// Company cost per contributed day of a payslip, or per day of the period of any other
        /// document; zero without days.
        /// </summary>
        public decimal GetCosteDiario(Sueldo sueldo)
        {
            decimal dias = sueldo is Nomina ? ((Nomina)sueldo).DiasCotizados : sueldo.FechaInicio.TotalDays(sueldo.FechaFin);
            return dias > 0 ? GetTotalCosteEmpresa(sueldo, this.RepositoryFactory) / dias : decimal.Zero;
        }

        public decimal GetCosteDiario<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetCosteDiario);
        }

        /// <summary>
        /// Company cost per accrued hour; zero when the calculation recorded no hours.
        /// </summary>
        public decimal GetCosteHoraDevengada(Sueldo sueldo)
        {
            decimal horas = sueldo.DatosCalculoNomina != null ? sueldo.DatosCalculoNomina.HorasDevengadas : decimal.Zero;
            return horas > 0 ? GetTotalCosteEmpresa(sueldo, this.RepositoryFactory) / horas : decimal.Zero;
        }

        public decimal GetCosteHoraDevengada<T>(IEnumerable<T> sueldos) where T : Sueldo
        {
            return Sumar(sueldos, GetCosteHoraDevengada);
        }

        #endregion

        #region Private methods

        private static IEnumerable<ConceptoSalarialNomina> Salariales(Sueldo sueldo)
        {
            return sueldo.Conceptos != null ? sueldo.Conceptos.OfType<ConceptoSalarialNomina>() : Enumerable.Empty<ConceptoSalarialNomina>();
        }

        private static IEnumerable<ConceptoAportacionEmpresa> Aportaciones(Sueldo sueldo)
        {
            return sueldo.Conceptos != null ? sueldo.Conceptos.OfType<ConceptoAportacionEmpresa>() : Enumerable.Empty<ConceptoAportacionEmpresa>();
        }

        private static IEnumerable<BonificacionNomina> Bonificaciones(Sueldo sueldo)
        {
            return sueldo.Bonificaciones ?? Enumerable.Empty<BonificacionNomina>();
        }

        private static bool EsDeduccionSeguridadSocial(ConceptoSalarialNomina concepto)
        {
            return concepto.EsContingenciaComun || concepto.EsDesempleo || concepto.EsFormacionProfesional
                || concepto.EsNoEstructural || concepto.EsFuerzaMayorOEstructural
                || concepto.Codigo == ((int)ConceptosNominaEnum.DeduccionFogasaTrabajador).ToString();
        }

        private static bool EsFormacion(BonificacionNomina bonificacion)
        {
            return bonificacion.Tipo == TipoBonificacionEnum.Formacion || bonificacion.Tipo == TipoBonificacionEnum.FormacionDistancia
                || bonificacion.Tipo == TipoBonificacionEnum.Tutoria || bonificacion.Tipo == TipoBonificacionEnum.FormacionContinua;
        }

        // What the company gets back of the contribution: bonuses, ERE exemptions and training.
        private decimal Descuentos(Sueldo sueldo, IRepositoryFactory repositoryFactory)
        {
            return GetTotalBonificaciones(sueldo) + Bonificaciones(sueldo).Where(x => x.ExoneracionCuotas).Sum(x => x.Importe)
                + GetTotalFormacion(sueldo, repositoryFactory);
        }

        private decimal Recargo(Sueldo sueldo, decimal? porcentaje)
        {
            if (!porcentaje.HasValue)
            {
                return decimal.Zero;
            }
            return ((GetSegSocialEmpresa<Sueldo>(sueldo, this.RepositoryFactory) + GetDeduccionesSS<Sueldo>(sueldo)) * porcentaje.Value / 100).Redondear();
        }

        private static decimal Redondear(decimal importe, bool redondear)
        {
            return redondear ? importe.Redondear() : importe;
        }

        private static decimal Sumar<T>(IEnumerable<T> sueldos, Func<T, decimal> importe) where T : Sueldo
        {
            return sueldos == null ? decimal.Zero : sueldos.Where(x => x != null).Sum(importe);
        }

        private static IEnumerable<decimal> PorSueldo<T>(IEnumerable<T> sueldos, Func<T, decimal> importe) where T : Sueldo
        {
            return sueldos == null ? new List<decimal>() : sueldos.Where(x => x != null).Select(importe).ToList();
        }

        private static IList<decimal> PorSueldo<T>(int trabajadorId, DateTime fechaInicio, DateTime fechaFin, IRepositoryFactory repositoryFactory, Func<T, decimal> importe) where T : Sueldo
        {
            return repositoryFactory.GetAll<T>()
                .Where(x => x.Trabajador.Id == trabajadorId && x.FechaInicio >= fechaInicio && x.FechaFin <= fechaFin)
                .ToList()
                .Select(importe)
                .ToList();
        }

        #endregion
    }
}
