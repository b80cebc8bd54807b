/*
 * Adds the amounts of a worker's settlement receipts into the rows of that worker's payroll-detail
 * listing. Rows in ListaCSTrabajador are found by concept code for the requested earnings and
 * deductions, and by display name for totals, contribution bases, the IRPF percentage and employer
 * costs. Most rows accumulate with +=. The gross, discount, S.S. discount and net rows are
 * overwritten instead. The net row is derived from the gross and discount rows, so those must be
 * set before it.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Interfaces.Listados.IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        #region Overrides

        /// <summary>
        /// Every requested code and every named row must already exist in ListaCSTrabajador,
        /// because FirstOrDefault yields null for a missing row and the update then throws
        /// NullReferenceException. With an empty finiquitos list, each accumulating row gets 0
        /// added.
        /// </summary>
        private void CalcularDatosDetalleFiniquitoTrabajador(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<ReciboFiniquito> finiquitos, string[] codigosDevengos, string[] codigosDeducciones)
        {
            foreach (var codigoConcepto in codigosDevengos)
            {
                // Matches for one code are pooled across all receipts. For example, two receipts
                // carrying that code with Devengo 100 and 50 add 150 to the code's row.
                var devengos = finiquitos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += devengos.Select(x => x.Devengo).Sum();
            }
            foreach (var codigoConcepto in codigosDeducciones)
            {
                // Pools matches the same way as the earnings loop, but sums the Deduccion side of
                // each concept.
                var deducciones = finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += deducciones.Select(x => x.Deduccion).Sum();
            }

            // The gross and discount totals come from the helper over all receipts and replace
            // whatever the rows held before, unlike the accumulating rows below.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDevengos(finiquitos);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDeducciones(finiquitos);
            // Only deductions on codes 400, 410, 411, 412, the MEI 430, 431 and the solidarity 432-437 are summed here. In the condition,
            // '&&' binds tighter than '||', so the 'Deduccion > 0' test is grouped with code 400
            // only.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe = finiquitos.SelectMany(x => x.ConceptosSalariales).Where(concepto => (concepto.Deduccion > 0 && concepto.Codigo == 400.ToString() || concepto.Codigo == 410.ToString() || concepto.Codigo == 411.ToString() || concepto.Codigo == 412.ToString() || concepto.Codigo == 430.ToString() || concepto.Codigo == 431.ToString() || concepto.Codigo == 432.ToString() || concepto.Codigo == 433.ToString() || concepto.Codigo == 434.ToString() || concepto.Codigo == 435.ToString() || concepto.Codigo == 436.ToString() || concepto.Codigo == 437.ToString())).Select(x => x.Deduccion).Sum();
            // Net is gross minus discount as just written. For example, 1500 gross and 300
            // discount give 1200, so this line must stay after the two assignments above.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe - trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;

            // Adds the Base of employer contributions coded 609 across all receipts; the next line
            // does the same for code 610.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE S.S. NORMALIZADA").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == 609.ToString()).Select(x => x.Base).ToList().Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE A.T. NORMALIZADA").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == 610.ToString()).Select(x => x.Base).ToList().Sum();

            // Adds the IRPF base of every receipt.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += finiquitos.Select(x => x.BaseIrpf).ToList().Sum();
            // The percentage from code 420 is added only when the code 429 concepts hold at most
            // one distinct Cantidad, which includes having none. For example, 15 and 15 give one
            // distinct value and the sum is added, while 15 and 18 give two and the row is left
            // unchanged.
            if (finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 429.ToString()).Select(z => z.Cantidad).Distinct().ToList().Count <= 1)
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 420.ToString()).Select(z => z.Cantidad).ToList().Sum();

            // Some helpers return a sequence that is summed here. GetCosteTC1 and
            // GetTotalCosteEmpresa return a single amount that is added directly. Some helpers
            // also receive RepositoryFactory.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(finiquitos, RepositoryFactory).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(finiquitos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(finiquitos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. Garantía Juvenil").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(finiquitos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Reduccion SEA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(finiquitos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(finiquitos, RepositoryFactory, false);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(finiquitos, RepositoryFactory);
        }
        #endregion
    }
}
