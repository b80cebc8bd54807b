/*
 * Folds a worker's back-pay settlements into the rows of a payroll-detail listing. The rows are
 * found either by concept code or by fixed row names. Per-concept amounts, gross and deduction
 * totals, Social Security and income-tax bases, and employer cost figures are added to whatever
 * the rows already hold. A few rows are recomputed from the running totals. The cost and surcharge
 * amounts come from CalculoImportesCostesNominaHelper, some of which also receive
 * RepositoryFactory.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using DevExpress.XtraReports.UI;







namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados

{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Metodos Privados

        /// <summary>
        /// Adds back-pay settlements (atrasos) onto a worker's payroll-detail lines that must
        /// already exist. Every line looked up by NombreCS or CodigoCS is dereferenced
        /// straight after FirstOrDefault, so a missing line throws NullReferenceException.
        /// fechaInicio and fechaFin are not read here.
        /// </summary>
        private void CalcularDatosLiquidacionesDetalleNomina(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<Liquidacion> atrasos,
                                                         DateTime fechaInicio, DateTime fechaFin, string[] codigosDevengos, string[] codigosDeducciones,
                                                         IList<DatosLiquidacion> datosLiquidacion)
        {
            // Each requested earning code adds the Devengo of every matching salary concept across
            // all settlements. For example, two settlements carrying code "001" with 100 and 50
            // add 150. A code with no matches adds 0, but its row is still looked up.
            foreach (var codigo in codigosDevengos)
            {
                var codigoConcepto = codigo;

                // ToList runs the query at once, so the filter uses the code of the current
                // iteration.
                var conceptos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == codigoConcepto).ToList();
                // Only the first row with this CodigoCS is updated; any later row with the same
                // code is left unchanged.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe +=
                    conceptos.Select(x => x.Devengo).Sum();
            }

            // Same pattern as the earnings loop, but it sums the Deduccion field of each matching
            // concept.
            foreach (var codigo in codigosDeducciones)
            {
                var codigoConcepto = codigo;

                var conceptos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe +=
                    conceptos.Select(x => x.Deduccion).Sum();
            }


            // The gross and deduction totals come from the helper over all settlements, not from
            // the codes passed in. They may therefore differ from the sum of the per-code rows
            // above.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL BRUTO").Importe +=
                    CalculoImportesCostesNominaHelper.GetDevengos(atrasos);

            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL DESCUENTO").Importe +=
                     CalculoImportesCostesNominaHelper.GetDeducciones(atrasos);

            // Code 400 counts only when its deduction is positive. Codes 401–404, 410–412, the MEI 430–431 and the solidarity 432–437 count
            // whatever their sign, so a negative deduction on those lowers the total.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL DESCUENTO S.S.").Importe +=
                atrasos.SelectMany(x => x.ConceptosSalariales).Where(concepto =>
                         (concepto.Deduccion > 0 && concepto.Codigo == "400") ||
                         concepto.Codigo == "401" ||
                         concepto.Codigo == "402" ||
                         concepto.Codigo == "403" ||
                         concepto.Codigo == "404" ||
                         concepto.Codigo == "410" ||
                         concepto.Codigo == "411" ||
                         concepto.Codigo == "412" ||
                         concepto.Codigo == "430" ||
                         concepto.Codigo == "431" ||
                         concepto.Codigo == "432" ||
                         concepto.Codigo == "433" ||
                         concepto.Codigo == "434" ||
                         concepto.Codigo == "435" ||
                         concepto.Codigo == "436" ||
                         concepto.Codigo == "437"
                        ).Select(x => x.Deduccion).Sum();

            // Net is assigned, not accumulated. It is derived from the already-updated gross and
            // deduction rows, so it covers earlier amounts plus these settlements. For example,
            // gross 1200 and deductions 1500 give -300.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL NETO").Importe =
                    trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL BRUTO").Importe -
                    trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL DESCUENTO").Importe;

            // A negative net, such as the -300 above, is stored as 0.
            if (trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL NETO").Importe < 0)
                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL NETO").Importe = 0;

            // The normalised Social Security base sums the Base of every employer contribution
            // with code 601 across all settlements. The accident-insurance base below uses code
            // 602 in the same way.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE S.S. NORMALIZADA").Importe +=
                    atrasos.SelectMany(x =>
                          x.AportacionesEmpresa.Where(y => y.Codigo == "601"))
                        .Select(x => x.Base).ToList().Sum();

            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE A.T. NORMALIZADA").Importe +=
                    atrasos.SelectMany(x =>
                          x.AportacionesEmpresa.Where(y => y.Codigo == "602"))
                        .Select(x => x.Base).ToList().Sum();

            // The two overtime bases come from the helper instance held in a field. The other
            // helper calls in this method go through the type name.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe +=
                     this.calculoImportesCostesNominaHelper.GetBaseHorasExtra(atrasos);

            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe +=
                     this.calculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(atrasos);

            // The income-tax base sums Importe, not Deduccion, for codes 420 to 429 and only where
            // Importe is zero or more. A negative amount on those codes is therefore ignored.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE I.R.P.F.").Importe +=
                        atrasos.SelectMany(a => a.ConceptosSalariales.Where(x => x.Importe >= 0 &&
                                (x.Codigo == "420" || x.Codigo == "428" ||
                                x.Codigo == "421" ||
                                x.Codigo == "422" ||
                                x.Codigo == "423" ||
                                x.Codigo == "424" ||
                                x.Codigo == "425" || x.Codigo == "426" ||
                                x.Codigo == "427" || x.Codigo == "429"))).Select(x => x.Importe).ToList().Sum();






            // Collects the distinct Cantidad values of income-tax concepts (codes 420 to 429) that
            // have a positive deduction.
            var distinctList = atrasos
                                       .SelectMany(x => x.ConceptosSalariales.Where(a => a.Deduccion > 0 &&
                                               (a.Codigo == "420" || a.Codigo == "428" ||
                                               a.Codigo == "421" || a.Codigo == "422" ||
                                               a.Codigo == "423" || a.Codigo == "424" ||
                                               a.Codigo == "425" || a.Codigo == "426" ||
                                               a.Codigo == "427" || a.Codigo == "429")))
                                       .Select(x => x.Cantidad)
                                       .Distinct()
                                       .ToList();

            // A single shared value is written as the percentage, for example 15 and 15 give 15.
            // Two different values such as 15 and 18, or no matching concepts at all, give 0. This
            // row is overwritten rather than added to, so any earlier value is lost.
            if (distinctList != null && distinctList.Count == 1)
                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "PORCENTAJE I.R.P.F.").Importe =
                    distinctList.FirstOrDefault();
            else
                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "PORCENTAJE I.R.P.F.").Importe = 0;

            // GetSegSocialEmpresa returns several amounts that are summed before being added. Both
            // this helper and GetCosteTC1 receive RepositoryFactory.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa").Importe +=
                 CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(atrasos, RepositoryFactory).Sum();

            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe +=
                 CalculoImportesCostesNominaHelper.GetCosteTC1(atrasos, RepositoryFactory, false);


            // Without settlement data the surcharge step is skipped entirely, and neither Recargo
            // nor Coste TC1 gets a surcharge amount.
            if (datosLiquidacion != null)
            {
                // GetRecargo is called twice with the same arguments. The first result goes to the
                // Recargo row and the second is added on top of the Coste TC1 figure from just
                // above.
                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Recargo").Importe +=
               CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosLiquidacion, this.RepositoryFactory);

                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe +=
                    CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosLiquidacion, this.RepositoryFactory);
            }

            // Total employer cost is taken from its own helper call. It is not built from the rows
            // updated above.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL COSTE EMPRESA").Importe +=
                CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(atrasos, RepositoryFactory);

            // Quantity grows by one per settlement. The running total below grows by the helper's
            // daily cost.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad += atrasos.Count;

            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal +=
               CalculoImportesCostesNominaHelper.GetCosteDiario(atrasos);

            // The daily cost is the running total divided by the running quantity. For example,
            // 100 over 2 plus one settlement of 50 gives 150 over 3. The guard skips the division
            // when the quantity is zero.
            if (trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad > 0)
                trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Importe =
                    trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal /
                    trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad;


            // Cost per accrued hour is added from the helper. It is the last row this method
            // updates.
            trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Hora Devengada").Importe +=
                 CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(atrasos);
        }

        #endregion
    }
}
