/*
 * Folds a worker's extra-pay receipts into the rows of that worker's payroll detail listing. Each
 * earning and deduction code adds the summed amounts of matching concepts across all receipts to
 * the row with that code. Named rows then gather gross, deductions, Social Security deductions,
 * overtime and income-tax bases, the tax rate and employer costs, mostly through the
 * cost-calculation helper. Amounts are added to what the rows already hold, so repeated calls
 * accumulate, while the net total is recomputed from the running gross and deductions.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {


        /// <summary>
        /// Every code passed in and every named row looked up below must already exist in
        /// ListaCSTrabajador; a missing row makes FirstOrDefault return null and the update throw.
        /// </summary>
        private void CalcularDatosPagasDetalleNomina(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<ReciboPagaExtra> pagas, DateTime fechaInicio, DateTime fechaFin, string[] codigosDevengos, string[] codigosDeducciones)
        {
            foreach (string codigoConcepto in codigosDevengos)
            {
                // Concepts of all receipts are flattened first, so two receipts carrying this code
                // with earnings of 100 and 50 add 150 to the row, and no match adds 0.
                var lista = pagas.SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += lista.Select(x => x.Devengo).Sum();
            }

            foreach (string codigoConcepto in codigosDeducciones)
            {
                // Works like the earnings loop but sums the Deduccion side of the matching
                // concepts.
                var lista = pagas.SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += lista.Select(x => x.Deduccion).Sum();
            }

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDevengos<ReciboPagaExtra>(pagas);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDeducciones<ReciboPagaExtra>(pagas);
            // Concept 400 counts only when it has a positive deduction; 410, 411, 412, the MEI 430, 431 and the solidarity 432-437 count
            // whatever their deduction, including zero or negative.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += pagas.SelectMany(x => x.ConceptosSalariales).Where(concepto => (concepto.Deduccion > 0 && concepto.Codigo == 400.ToString()) || concepto.Codigo == 410.ToString() || concepto.Codigo == 411.ToString() || concepto.Codigo == 412.ToString() || concepto.Codigo == 430.ToString() || concepto.Codigo == 431.ToString() || concepto.Codigo == 432.ToString() || concepto.Codigo == 433.ToString() || concepto.Codigo == 434.ToString() || concepto.Codigo == 435.ToString() || concepto.Codigo == 436.ToString() || concepto.Codigo == 437.ToString()).Select(x => x.Deduccion).Sum();
            // Net is assigned, not added, from the running gross and deduction totals, so it must
            // come after their updates; a gross of 1200 and deductions of 200 give 1000, whatever
            // earlier calls stored here.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe - trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtra<ReciboPagaExtra>(pagas);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA EXTR").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales<ReciboPagaExtra>(pagas);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += pagas.Select(x => x.BaseIrpf).ToList().Sum();
            // The rate is filled only while it is still 0, so once a call sets it, later calls
            // leave it unchanged.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe == 0)
            {
                // When concepts 421 to 427 carry differing rates, such as 15 and 18, the distinct
                // count is 2 and the percentage stays 0.
                if (pagas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 421.ToString() || y.Codigo == 422.ToString() || y.Codigo == 423.ToString() || y.Codigo == 424.ToString() || y.Codigo == 425.ToString() || y.Codigo == 426.ToString() || y.Codigo == 427.ToString()).Select(z => z.Cantidad).Distinct().ToList().Count <= 1)
                {
                    // Taking the distinct value means two receipts at 15
                    // give 15, and no rows give 0.
                    trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = pagas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 421.ToString() || y.Codigo == 422.ToString() || y.Codigo == 423.ToString() || y.Codigo == 424.ToString() || y.Codigo == 425.ToString() || y.Codigo == 426.ToString() || y.Codigo == 427.ToString()).Select(z => z.Cantidad).Distinct().ToList().Sum();
                }
            }
            // The Social Security and construction-fund helpers return sequences that are summed
            // here, while the TC1 and total-cost helpers return single amounts.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa<ReciboPagaExtra>(pagas, RepositoryFactory).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion<ReciboPagaExtra>(pagas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1<ReciboPagaExtra>(pagas, RepositoryFactory, false);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa<ReciboPagaExtra>(pagas, RepositoryFactory);
        }
    }
}
