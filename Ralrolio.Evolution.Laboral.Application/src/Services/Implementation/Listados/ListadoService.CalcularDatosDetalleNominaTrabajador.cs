/*
 * Fills one worker's rows in a payroll detail listing by adding up that worker's payroll records.
 * Each row in the worker's concept list is found either by its concept code, for earnings and
 * deductions, or by its exact label, for totals, bases and company costs. Some rows are
 * overwritten and others are added to, so the rows that are added to can build up across several
 * calls on the same worker. The company-cost figures come from CalculoImportesCostesNominaHelper,
 * and some of those calls also take the service's RepositoryFactory.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data.Repositories;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using FileHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Interfaces.Listados.IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Private Methods

        #region CalcularDatosDetalleNominaTrabajador
        /// <summary>
        /// Expects ListaCSTrabajador to already hold a row for every code in both code lists and
        /// for every label used below. FirstOrDefault returns null when a row is missing, so
        /// setting Importe on it throws. An empty nominas list gives zero sums for the rows that
        /// are assigned.
        /// </summary>
        private void CalcularDatosDetalleNominaTrabajador(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<Nomina> nominas, IList<string> codigosDevengos, IList<string> codigosDescuentos)
        {
            //Calcula los devengos
            foreach (string codigoConcepto in codigosDevengos)
            {
                // Gathers the concepts with this code from all payrolls, so a code that appears in
                // several payrolls is summed. For example, Devengo values of 100 and 50 in two
                // payrolls give 150.
                IList<ConceptoSalarialNomina> conceptosN = nominas.SelectMany(x => x.ConceptosSalariales).Where(v => v.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe = conceptosN.Select(x => x.Devengo).Sum();
            }

            //Calcula los descuentos
            foreach (string codigoConcepto in codigosDescuentos)
            {
                IList<ConceptoSalarialNomina> conceptosN = nominas.SelectMany(x => x.ConceptosSalariales).Where(v => v.Codigo == codigoConcepto).ToList();
                // Assigns rather than adds. If a code appears in both the earnings and the
                // deductions list, the row ends up holding the deduction sum from this loop.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe = conceptosN.Select(x => x.Deduccion).Sum();

            }

            //Calculo de los Total Devengo y Descuento
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDevengos(nominas);
            // These two totals come from the helper over all payrolls, not from the per-code rows
            // filled above.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDeducciones(nominas);
            // Operator precedence: && binds tighter than ||, so the Deduccion > 0 test applies
            // only to code "400", and items coded 401 to 404, 430 (MEI) and 432-434 (solidarity) are summed even when their deduction
            // is zero.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe = nominas.SelectMany(x => x.ConceptosSalariales).Where((concepto) => concepto.Deduccion > 0 && concepto.Codigo == "400" || concepto.Codigo == "401" || concepto.Codigo == "402" || concepto.Codigo == "403" || concepto.Codigo == "404" || concepto.Codigo == "430" || concepto.Codigo == "432" || concepto.Codigo == "433" || concepto.Codigo == "434").Select(x => x.Deduccion).Sum();
            // Must run after the two totals above are set. For example, TOTAL BRUTO 2000 and TOTAL
            // DESCUENTO 300 give a TOTAL NETO of 1700.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe - trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;

            //Calculo del total Seguridad Social y Retencion
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE S.S. NORMALIZADA").FirstOrDefault().Importe = nominas.Select(x => x.BCC).Sum();
            // From here on the rows use +=, so they add to whatever value the row already holds.
            // BASE S.S. NORMALIZADA above is the exception, because it is assigned.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE A.T. NORMALIZADA").FirstOrDefault().Importe += nominas.Select(x => x.BCP).ToList().Sum();
            // These two base-hour figures are read through the calculoImportesCostesNominaHelper
            // member rather than through the type name used elsewhere.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtra(nominas);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA EXTR").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(nominas);
            // The label must match exactly, including its trailing spaces, or no row is found.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PRORRATA PAGAS EXTRAS   ").FirstOrDefault().Importe += nominas.Select(x => x.ImporteProrrata).ToList().Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += nominas.Select(x => x.BaseIrpf).ToList().Sum();

            //Porcetanje IRPF que puede haber sido diferente a lo largo del mes
            if (nominas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "420").Select(z => z.Cantidad).Distinct().ToList().Count() > 1)
            {
                // Runs only when the code "420" concepts carry more than one distinct Cantidad. It
                // then adds the sum of all of them, so rates of 15 and 18 add 33. With a single
                // rate, or no such concept, the row is left unchanged.
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe += nominas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "420").Select(z => z.Cantidad).ToList().Sum();
            }

            //Importes desde el helper
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(nominas, RepositoryFactory).Sum();
            // Each of these helper calls returns a sequence that is summed here before being added
            // to its row.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. Garantía Juvenil").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Reduccion SEA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(nominas).Sum();
            // Base ERE comes straight from each payroll's BCCERE value, passed through Safe,
            // rather than from the helper.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Base ERE").FirstOrDefault().Importe += nominas.Sum(x => x.BCCERE.Safe());
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Exoneración ERE").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetExoneracionERE(nominas, RepositoryFactory, false).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Presencial").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionPresencial(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación a Distancia").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionADistancia(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Tutoría").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionTutoria(nominas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionContinua(nominas, RepositoryFactory, false).Sum();
            // Coste TC1 and TOTAL COSTE EMPRESA come back from the helper as single values, so no
            // Sum is applied.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(nominas, RepositoryFactory, false);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(nominas, RepositoryFactory);

            //Calculo del coste diario y coste hora devengada
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad += nominas.Count;
            // Cantidad counts payrolls and ImporteTotal holds the cost, and both are added to on
            // every call, which keeps a running average.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(nominas);
            // Skips the division while Cantidad is zero. For example, 2 payrolls costing 120 give
            // 60. A later call with 1 payroll costing 90 brings the totals to 210 over 3, which
            // gives 70.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad > 0)
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal / trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad;
            // Unlike Coste Diario, this value is added straight to Importe with no averaging.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Hora Devengada").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(nominas);

        }
        #endregion

        #endregion
    }
}
