/*
 * Adds a worker's settlement receipts (ReciboFiniquito) into the rows of a payroll detail listing
 * by changing the listing object it is given. First it sums the requested earning and deduction
 * concept codes. Then it sums gross, deduction and Social Security totals, contribution bases,
 * overtime bases and IRPF figures, and takes the company cost figures from
 * CalculoImportesCostesNominaHelper. Nearly every row is found in ListaCSTrabajador by its code or
 * display name and has its Importe increased with +=, so amounts from earlier calls on the same
 * listing carry forward. The net total is the exception: it is overwritten.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Runs in place and returns nothing. Totals, bases and costs are found by their exact
        /// NombreCS text, so the listing must already hold rows with those names. TOTAL NETO is set
        /// to TOTAL BRUTO minus TOTAL DESCUENTO after both have been increased. It therefore
        /// reflects everything accumulated so far, and must stay after those two steps.
        /// </summary>
        private void CalcularDatosFiniquitoDetalleNomina(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<ReciboFiniquito> finiquitos, DateTime fechaInicio, DateTime fechaFin, string[] codigosConceptosDevengos, string[] codigosConceptosDeducciones)
        {
            #region Conceptos

            // Earning codes take each matching concept's Devengo, and deduction codes take its
            // Deduccion. A concept is matched across all receipts together, not one receipt at a
            // time.
            foreach (var codigoConcepto in codigosConceptosDevengos)
            {
                // Flattens the concepts of every receipt and keeps only those with this code. A
                // code found in no receipt gives an empty list, which adds zero.
                IList<ConceptoSalarialNomina> lstConceptosActual = finiquitos.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == codigoConcepto).ToList();
                // Adds to the first row whose CodigoCS equals the code. For example, two receipts
                // carrying that code with Devengo 100 and 50 raise the row's Importe by 150.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += lstConceptosActual.Select(x => x.Devengo).Sum();
            }
            // Works the same way as the earning loop, but each listed code is treated as a
            // deduction.
            foreach (var codigoConcepto in codigosConceptosDeducciones)
            {
                // Gathers the matching concepts from every receipt.
                IList<ConceptoSalarialNomina> lstConceptosActual = finiquitos.SelectMany(x => x.ConceptosSalariales).Where(c => c.Codigo == codigoConcepto).ToList();

                // Only the Deduccion amounts are summed here. Any Devengo on the same concepts is
                // ignored.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += lstConceptosActual.Select(x => x.Deduccion).Sum();
            }
            #endregion

            #region Cálculos Detalle Nómina

            #region Totales

            // Total bruto
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDevengos(finiquitos);

            // Total deduciones
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDeducciones(finiquitos);
            // Concept 400 counts only when its deduction is positive, while 410, 411, 412, the MEI 430, 431 and the solidarity 432-437 count
            // whatever their sign, so negative values there lower the total.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.ConceptosSalariales)
                .Where(concepto => (concepto.Deduccion > 0 && concepto.Codigo == "400") || concepto.Codigo == "410" || concepto.Codigo == "411" || concepto.Codigo == "412" || concepto.Codigo == "430" || concepto.Codigo == "431" || concepto.Codigo == "432" || concepto.Codigo == "433" || concepto.Codigo == "434" || concepto.Codigo == "435" || concepto.Codigo == "436" || concepto.Codigo == "437")
                .Select(x => x.Deduccion).Sum();

            // Total neto 
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe =
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe;

            #endregion

            #region Bases y Porcentajes

            #region SS Empresa

            // Base SS Normalizada
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE S.S. NORMALIZADA").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == "609").Select(x => x.Base).Sum();

            // Base AT Normalizada
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE A.T. NORMALIZADA").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == "610").Select(x => x.Base).Sum();

            #endregion

            #region Horas Extra

            // Base Horas Extra
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtra<ReciboFiniquito>(finiquitos);

            // Base Horas Extra Estructurales
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA EXTR").FirstOrDefault().Importe += calculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales<ReciboFiniquito>(finiquitos);

            #endregion

            #region IRPF

            // Base IRPF
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += finiquitos.Select(x => x.BaseIrpf).Sum();

            // Cálculo Porcentaje IRPF
            if (!(finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "429").Select(z => z.Cantidad).Distinct().ToList().Count > 1))
            {
                // The IRPF percentage is added only when the concept 429 entries across all
                // receipts share at most one distinct Cantidad. When it is added, it is the sum of
                // the Cantidad values of every concept 420. For example, 429 quantities of 15 and
                // 15 give one distinct value, so 420 is added. Quantities of 15 and 12 give two,
                // so the row is left unchanged. No 429 at all gives zero distinct values, so 420
                // is still added.
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe += finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == "420").Select(z => z.Cantidad).Sum();
            }
            
            #endregion

            #region Coste Empresa
            
            // Seg. Social Empresa
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(finiquitos, RepositoryFactory).Sum();

            // Coste FLC Construcción
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(finiquitos).Sum();
           
            // Bonif. y Reducc. de la Seg. Social
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(finiquitos).Sum();
 
            // Bonif. Garantía Juvenil
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. Garantía Juvenil").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(finiquitos).Sum();

            // Reduccion SEA
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Reduccion SEA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(finiquitos).Sum();

            // Coste TC1
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(finiquitos, RepositoryFactory, false);

            // Total Coste Empresa
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(finiquitos, RepositoryFactory);

            #endregion

            #endregion
            #endregion
        }
    }
}
