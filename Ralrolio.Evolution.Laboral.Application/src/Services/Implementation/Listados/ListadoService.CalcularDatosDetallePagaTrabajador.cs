/*
 * Fills one worker's rows in a payroll detail listing from a set of extra-pay receipts. Earning
 * and deduction concept rows are matched by code and totals by row name, and each row's Importe is
 * then set. Per-code sums and gross, discount and net totals overwrite whatever the row held. Tax
 * base and employer cost rows are added to with +=, so amounts already in them are kept and
 * increased. Several totals come from CalculoImportesCostesNominaHelper, and the cost helpers also
 * use RepositoryFactory.
 */
using System;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{

#region Service

	public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
	{

		#region private Methods
		/// <summary>
		/// Every code in codigosDevengos and codigosDeducciones, and every named total row used
		/// below, must already exist in ListaCSTrabajador. Otherwise FirstOrDefault returns null
		/// and setting Importe throws a NullReferenceException.
		/// </summary>
		private void CalcularDatosDetallePagaTrabajador(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<ReciboPagaExtra> pagas, string[] codigosDevengos, string[] codigosDeducciones)
        {
            IList<ConceptoSalarialNomina> conceptosSalariales;


            // Each earning code is matched across the concept lines of all receipts, so one code
            // paid in two receipts is summed into a single row.
            foreach (var codigoConcepto in codigosDevengos)
            {
                conceptosSalariales = pagas.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == codigoConcepto).ToList();

                // A code with no matching lines sums an empty sequence and writes 0. For example,
                // lines of 100 and 250 for the same code give 350.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe = conceptosSalariales.Select(x => x.Devengo).Sum();
            }

            // Deduction codes follow the same pattern but add the Deduccion column instead of
            // Devengo.
            foreach (var codigoConcepto in codigosDeducciones)
            {

                conceptosSalariales = pagas.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == codigoConcepto).ToList();

                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe = conceptosSalariales.Select(x => x.Deduccion).Sum();

            }

            // Gross and total discount come from the helper over all receipts and replace the row
            // values rather than adding to them.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDevengos<ReciboPagaExtra>(pagas);
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe = CalculoImportesCostesNominaHelper.GetDeducciones(pagas);

            // Code 400 counts only when its deduction is positive, while 410, 411, 412, the MEI 430, 431 and the solidarity 432-437 count
            // whatever their sign.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe = pagas.SelectMany(x => x.ConceptosSalariales).Where(concepto => (concepto.Deduccion > 0 && concepto.Codigo == "400") || concepto.Codigo == "410" || concepto.Codigo == "411" || concepto.Codigo == "412" || concepto.Codigo == "430" || concepto.Codigo == "431" || concepto.Codigo == "432" || concepto.Codigo == "433" || concepto.Codigo == "434" || concepto.Codigo == "435" || concepto.Codigo == "436" || concepto.Codigo == "437").Select(x => x.Deduccion).Sum();
            // Net depends on the two rows just written, so it must run after them. For example,
            // gross 1500 and discount 300 give a net of 1200.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe - trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;
            // The tax base is added to the existing row value, so a base already present from
            // elsewhere is increased by the sum of BaseIrpf over all receipts.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += pagas.Select(x => x.BaseIrpf).ToList().Sum();
            // A non-zero percentage already in the row is kept untouched. Only a zero row is
            // computed from the receipts.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe == 0)
            {

                // The percentage is only filled when every withholding line (codes 421 to 427)
                // across the payments carries the same quantity, or there are none; differing
                // rates leave it at zero. Since distinct values number at most one, the sum of
                // distinct values is that single rate, e.g. two lines at 15 give 15.
                if(pagas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "421"
                                                                || y.Codigo == "422"
                                                                || y.Codigo == "423"
                                                                || y.Codigo == "424"
                                                                || y.Codigo == "425"
                                                                || y.Codigo == "426"
                                                                || y.Codigo == "427").Select(z=>z.Cantidad).Distinct().ToList().Count() <= 1)
                {
                    // If no withholding lines exist, the distinct set is empty and its sum leaves
                    // the percentage at 0.
                    trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = pagas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "421"
                                                                || y.Codigo == "422"
                                                                || y.Codigo == "423"
                                                                || y.Codigo == "424"
                                                                 || y.Codigo == "425"
                                                                || y.Codigo == "426"
                                                                || y.Codigo == "427").Select(z => z.Cantidad).Distinct().ToList().Sum();

                }

            }

      
            // Employer social security, construction FLC cost, TC1 cost and total company cost are
            // all accumulated with +=. Each adds the helper's result to the row's current amount.
            // The first two add up the sequence the helper returns.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa<ReciboPagaExtra>(pagas,RepositoryFactory).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion<ReciboPagaExtra>(pagas).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1<ReciboPagaExtra>(pagas, RepositoryFactory, false);
            // The total company cost is taken straight from its own helper. It is not derived from
            // the cost rows updated just above.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(pagas, RepositoryFactory);
        }

        #endregion
    } // Fin ListadoService

#endregion


} //Fin namespace
