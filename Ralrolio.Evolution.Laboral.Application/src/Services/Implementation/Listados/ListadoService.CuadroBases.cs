/*
 * Fills the month columns of the salary-concept table with the bases, company costs and day and
 * hour totals of each kind of pay document. Each public-facing wrapper takes one month's group of
 * documents, works out that group's surcharge, and hands off to the generic CalcularBasesSueldos.
 * CalcularBasesSueldos asks CalculoImportesCostesNominaHelper for every amount and adds it to the
 * row with the matching name through SumarMes. Amount rows must already exist in the listado,
 * because SumarMes only adds to rows it finds by exact name. Day and hour rows, by contrast, are
 * created on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        #region Cuadro Conceptos Salariales: bases y costes

        /// <summary>
        /// The surcharge is worked out per payslip and summed before the shared routine runs, so
        /// the "Recargo" row gets one total for the month.
        /// </summary>
        private void CalcularBasesNomina(ListadoCuadroConceptosSalarialesNominaDto listado, List<Nomina> nominas, KeyValuePair<int, List<Nomina>> nominasByMes)
        {
            // With an empty month group the sum is 0 and the "Recargo" row gets 0 added.
            var recargo = nominasByMes.Value.Sum(x => CalculoImportesCostesNominaHelper.GetRecargo(x, RepositoryFactory));
            CalcularBasesSueldos(listado, nominasByMes.Value, nominasByMes.Key, false, "Seg. Social Empresa Nómina", recargo);
        }

        private void CalcularBasesPagaExtra(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboPagaExtra> pagaExtra, KeyValuePair<int, List<ReciboPagaExtra>> pagaExtraByMes)
        {
            // Extra-pay receipts use the same per-document surcharge and the same company social
            // security row as payslips.
            var recargo = pagaExtraByMes.Value.Sum(x => CalculoImportesCostesNominaHelper.GetRecargo(x, RepositoryFactory));
            CalcularBasesSueldos(listado, pagaExtraByMes.Value, pagaExtraByMes.Key, false, "Seg. Social Empresa Nómina", recargo);
        }

        /// <summary>
        /// A settlement pays the holidays not taken, so its bases and company contribution go to
        /// the holiday rows.
        /// </summary>
        private void CalcularBasesFiniquito(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboFiniquito> finiquitos, KeyValuePair<int, List<ReciboFiniquito>> finiquitosByMes)
        {
            var recargo = finiquitosByMes.Value.Sum(x => CalculoImportesCostesNominaHelper.GetRecargo(x, RepositoryFactory));
            // Passing true sends the two normalised bases to the "VACACIONES" rows.
            CalcularBasesSueldos(listado, finiquitosByMes.Value, finiquitosByMes.Key, true, "Seg. Social Empresa Vacaciones", recargo);
        }

        private void CalcularBasesAtraso(ListadoCuadroConceptosSalarialesNominaDto listado, List<Atraso> atrasos, KeyValuePair<int, List<Atraso>> atrasosByMes, IList<DatosAtraso> datosAtraso)
        {
            // For arrears the surcharge is computed over the whole month group together with the
            // DatosAtraso, not document by document.
            var recargo = CalculoImportesCostesNominaHelper.GetRecargo(atrasosByMes.Value, datosAtraso, RepositoryFactory);
            CalcularBasesSueldos(listado, atrasosByMes.Value, atrasosByMes.Key, false, "Seg. Social Empresa Atrasos", recargo);
        }

        private void CalcularBasesLiquidacion(ListadoCuadroConceptosSalarialesNominaDto listado, List<Liquidacion> liquidaciones, KeyValuePair<int, List<Liquidacion>> liquidacionesByMes, IList<DatosLiquidacion> datosLiquidaciones)
        {
            // As with arrears, the surcharge for settlements of this kind is taken from the whole
            // group plus its DatosLiquidacion.
            var recargo = CalculoImportesCostesNominaHelper.GetRecargo(liquidacionesByMes.Value, datosLiquidaciones, RepositoryFactory);
            CalcularBasesSueldos(listado, liquidacionesByMes.Value, liquidacionesByMes.Key, false, "Seg. Social Empresa Liquidacion", recargo);
        }

        /// <summary>
        /// Adds the month's documents to the month column of the rows that
        /// CreacionBasesYOtrosCSTrabajador created. The withholding rate is a rate, not an amount:
        /// it is set when every document of the month has the same one, else left at zero.
        /// </summary>
        private void CalcularBasesSueldos<T>(ListadoCuadroConceptosSalarialesNominaDto listado, List<T> sueldos, int mes, bool vacaciones, string filaSegSocialEmpresa, decimal recargo) where T : Sueldo
        {
            // The helper is read once into a local so every lambda below shares the same instance.
            var helper = CalculoImportesCostesNominaHelper;

            // Only the two normalised bases switch rows with the vacaciones flag, and every other
            // row is shared by all document kinds.
            SumarMes(listado.CSBases, vacaciones ? "BASE S.S. NORMALIZADA VACACIONES" : "BASE S.S. NORMALIZADA", sueldos.Sum(x => helper.GetBCC(x)), mes);
            SumarMes(listado.CSBases, vacaciones ? "BASE A.T. NORMALIZADA VACACIONES" : "BASE A.T. NORMALIZADA", sueldos.Sum(x => helper.GetBCP(x)), mes);
            SumarMes(listado.CSBases, "BASE HORAS EXTRA", helper.GetBaseHorasExtra(sueldos), mes);
            SumarMes(listado.CSBases, "BASE HORAS EXTRA EXTR", helper.GetBaseHorasExtraEstructurales(sueldos), mes);
            // The row name keeps its trailing spaces, because SumarMes matches NombreCS with exact
            // equality and a trimmed name would find no row.
            SumarMes(listado.CSBases, "PRORRATA PAGAS EXTRAS   ", sueldos.Sum(x => helper.GetProrrataPagasExtras(x)), mes);
            SumarMes(listado.CSBases, "BASE I.R.P.F NOMINA", sueldos.Sum(x => helper.GetBaseIRPF(x)), mes);

            // Distinct reduces the month to its set of rates. For example, rates 15, 15 give [15]
            // and the row gets 15, while 15, 12 give two values and the row gets 0. An empty list
            // also gives 0.
            var porcentajesIRPF = sueldos.Select(x => helper.GetPorcentajeIRPF(x)).Distinct().ToList();
            var filaPorcentaje = listado.CSBases.FirstOrDefault(x => x.NombreCS == "PORCENTAJE I.R.P.F");
            if (filaPorcentaje != null)
                filaPorcentaje.SetearVariacion(porcentajesIRPF.Count == 1 ? porcentajesIRPF[0] : 0, mes);

            // The caller chooses which company social security row takes this amount, so one
            // document kind never mixes into another's row.
            SumarMes(listado.CSBases, filaSegSocialEmpresa, helper.GetSegSocialEmpresa(sueldos, RepositoryFactory).Sum(), mes);
            SumarMes(listado.CSBases, "Coste FLC Construcción", helper.GetCosteFLCConstruccion(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Bonif. y Reducc. de la Seg. Social", helper.GetBonifReduccSegSocial(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Bonif. Garantía Juvenil", helper.GetBonifGarantiaJuvenil(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Reduccion SEA", helper.GetReduccionSEA(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Base ERE", sueldos.Sum(x => x.BCCERE ?? 0), mes);
            SumarMes(listado.CSBases, "Exoneración ERE", helper.GetExoneracionERE(sueldos, RepositoryFactory, false).Sum(), mes);
            SumarMes(listado.CSBases, "Formación Presencial", helper.GetFormacionPresencial(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Formación a Distancia", helper.GetFormacionADistancia(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Formación Tutoría", helper.GetFormacionTutoria(sueldos).Sum(), mes);
            SumarMes(listado.CSBases, "Formación Continua", helper.GetFormacionContinua(sueldos, RepositoryFactory, false).Sum(), mes);
            SumarMes(listado.CSBases, "Coste TC1", helper.GetCosteTC1(sueldos, RepositoryFactory, false), mes);
            SumarMes(listado.CSBases, "Recargo", recargo, mes);
            // The company total goes to the TotalCosteEmpresa list, not CSBases, so a row of that
            // name must exist there.
            SumarMes(listado.TotalCosteEmpresa, "TOTAL COSTE EMPRESA", helper.GetTotalCosteEmpresa(sueldos, RepositoryFactory), mes);
            // Daily and hourly costs go to OtrosCS and are computed by the helper over the whole
            // month group.
            SumarMes(listado.OtrosCS, "Coste Diario", helper.GetCosteDiario(sueldos), mes);
            SumarMes(listado.OtrosCS, "Coste Hora Devengada", helper.GetCosteHoraDevengada(sueldos), mes);
        }

        /// <summary>
        /// Days and hours of the payslips, one row each, in the column of the payslip's month.
        /// </summary>
        private void AddDiasHorasCuadroConceptosSalariales(ListadoCuadroConceptosSalarialesNominaDto listado, List<Nomina> nominas, int periodo)
        {
            // Only payslips whose FechaInicio falls in the requested year are counted, grouped by
            // that start month. A payslip that starts in another year is left out even if it ends
            // inside this one.
            foreach (var nominasByMes in nominas.Where(x => x.FechaInicio.Year == periodo).GroupBy(x => x.FechaInicio.Month))
            {
                SumarMesDiasYHoras(listado, "Días cotizados", nominasByMes.Sum(x => x.DiasCotizados), nominasByMes.Key);
                SumarMesDiasYHoras(listado, "Días cotizados IT", nominasByMes.Sum(x => x.DiasCotizadosIT), nominasByMes.Key);
                SumarMesDiasYHoras(listado, "Días devengados", nominasByMes.Sum(x => x.DiasDevengados), nominasByMes.Key);
                SumarMesDiasYHoras(listado, "Días vacaciones", nominasByMes.Sum(x => x.DiasVacaciones), nominasByMes.Key);
                // A payslip with no hours counts as 0 hours.
                SumarMesDiasYHoras(listado, "Horas", nominasByMes.Sum(x => x.NumHoras ?? 0), nominasByMes.Key);
            }
        }

        /// <summary>
        /// Adds a day or hour row the first time its name is seen, then adds the month's value.
        /// This way these rows exist only when some payslip reached them.
        /// </summary>
        private static void SumarMesDiasYHoras(ListadoCuadroConceptosSalarialesNominaDto listado, string nombre, decimal valor, int mes)
        {
            if (!listado.DiasYHoras.Any(x => x.NombreCS == nombre))
                listado.DiasYHoras.Add(new ListadoCSCuadroDto(nombre));
            SumarMes(listado.DiasYHoras, nombre, valor, mes);
        }

        /// <summary>
        /// When no row has the name, the amount is dropped without error. If several rows share a
        /// name, only the first gets it.
        /// </summary>
        private static void SumarMes(IList<ListadoCSCuadroDto> filas, string nombre, decimal importe, int mes)
        {
            var fila = filas.FirstOrDefault(x => x.NombreCS == nombre);
            if (fila != null)
                fila.SumarVariacion(importe, mes);
        }

        #endregion
    }
}
