/*
 * Adds one payroll record's amounts to the cost-summary rows of a category node in a workers'
 * listing. The generic method picks a branch by the exact compile-time record type: monthly
 * payroll, extra pay, severance, arrears or settlement. Each branch wraps the record in a one-item
 * list so the list-based calculation helpers can be reused. It then adds each result to the row
 * whose NombreCS matches a fixed label. Rows are accumulators: repeated calls for the same node
 * keep adding. The one exception is Coste Diario, where each call recomputes Importe as a running
 * average from Cantidad and ImporteTotal.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using System.IO.Compression;
using FileHelpers;
using iTextSharp.text.pdf;
using Ralrolio.Core.Application.Dto;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;

using DevExpress.XtraReports.UI;
#pragma warning disable SA1309 // Field names must not begin with underscore
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Mutates categoriaNodo in place and returns nothing. The categoria argument is not read
        /// in this body. The rows matching each label must already exist in ListaCSTrabajador,
        /// because every lookup dereferences the FirstOrDefault result directly.
        /// </summary>
        private void CalcularBasesNominaCategorias<TMyDto>(TMyDto sueldo, ListadoTrabajadoresDetalleNominaDto categoriaNodo, Categoria categoria)
            where TMyDto : Sueldo
        {
            // Dispatch compares typeof(TMyDto), not the runtime type of sueldo. A Nomina passed
            // with TMyDto inferred as Sueldo, or any type not listed here, matches no branch and
            // the call changes nothing.
            if (typeof(TMyDto) == typeof(Nomina))
            {
                // ************** NOMINAS *********************

                var nomina = sueldo as Nomina;
                // The helpers take lists, so the single record becomes a list of one. Any count
                // taken from it, such as the Coste Diario quantity, therefore grows by exactly 1
                // per call.
                var listaNominas = new List<Nomina>() { nomina };

                // Normalized bases come straight from the record's BCC and BCP fields for monthly
                // payroll. Settlements derive them from salary concepts instead, and severance
                // uses contribution entries.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE S.S. NORMALIZADA").Importe += nomina.BCC;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE A.T. NORMALIZADA").Importe += nomina.BCP;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(listaNominas);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(listaNominas);

                // The label match is exact and ordinal, including the three trailing spaces, so
                // the row must be named with those spaces for this lookup to find it.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "PRORRATA PAGAS EXTRAS   ").Importe += nomina.ImporteProrrata;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE I.R.P.F. NOMINA").Importe += nomina.BaseIrpf;

                // Helpers returning several amounts are summed with Sum() before being added.
                // Helpers such as GetTotalCosteEmpresa and GetCosteTC1 are added as single values.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa Nómina").Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(listaNominas, RepositoryFactory).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste FLC Construcción").Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. Garantía Juvenil").Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Reduccion SEA").Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(listaNominas).Sum();

                // Safe() is applied to BCCERE before summing, so this one field is normalized
                // through that extension rather than added directly.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Base ERE").Importe += listaNominas.Sum(x => x.BCCERE.Safe());

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Exoneración ERE").Importe += CalculoImportesCostesNominaHelper.GetExoneracionERE(listaNominas, RepositoryFactory, false).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Presencial").Importe += CalculoImportesCostesNominaHelper.GetFormacionPresencial(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación a Distancia").Importe += CalculoImportesCostesNominaHelper.GetFormacionADistancia(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Tutoría").Importe += CalculoImportesCostesNominaHelper.GetFormacionTutoria(listaNominas).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Continua").Importe += CalculoImportesCostesNominaHelper.GetFormacionContinua(listaNominas, RepositoryFactory, false).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL COSTE EMPRESA").Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(listaNominas, RepositoryFactory);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(listaNominas, RepositoryFactory, false);

                // Coste Diario keeps three fields: Cantidad counts records seen, ImporteTotal
                // accumulates their daily cost, and Importe holds the average.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad += listaNominas.Count;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(listaNominas);

                // Importe is reassigned rather than added, so it always reflects every record seen
                // so far. For example, daily costs of 40 then 60 give Cantidad 2, ImporteTotal 100
                // and Importe 50. The Cantidad check keeps the division from running on a zero
                // count.
                if (categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad > 0)
                    categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Importe =
                        categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal / categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad;

                // Coste Hora Devengada is summed across calls, not averaged like Coste Diario.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Hora Devengada").Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(listaNominas);
            }
            else if (typeof(TMyDto) == typeof(ReciboPagaExtra))
            {
                // ************** PAGAS EXTRAS *********************
                var paga = sueldo as ReciboPagaExtra;
                // Extra-pay records update no normalized-base, prorated-pay, rebate, ERE or
                // training rows. Only the overtime bases, income-tax base, employer social
                // security and the cost rows change.
                var listaPagas = new List<ReciboPagaExtra>() { paga };

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(listaPagas);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(listaPagas);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE I.R.P.F. NOMINA").Importe += paga.BaseIrpf;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa Nómina").Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(listaPagas, RepositoryFactory).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL COSTE EMPRESA").Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(listaPagas, RepositoryFactory);

                // Coste TC1 follows the same call pattern in every branch except arrears, which
                // leaves it untouched.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(listaPagas, RepositoryFactory, false);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad += listaPagas.Count;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(listaPagas);

                // The same running average as the monthly branch. Extra-pay records share Cantidad
                // and ImporteTotal with the other record types on this node, so the average mixes
                // them.
                if (categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad > 0)
                    categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Importe =
                        categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal / categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Hora Devengada").Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(listaPagas);
            }
            else if (typeof(TMyDto) == typeof(ReciboFiniquito))
            {
                // ************** FINIQUITOS *********************
                var finiquito = sueldo as ReciboFiniquito;
                // Severance records feed the vacation-specific base rows and the Seg. Social
                // Empresa Vacaciones row. They do not feed the general base rows used by monthly
                // payroll.
                var listaFiniquitos = new List<ReciboFiniquito>() { finiquito };

                // Only AportacionesEmpresa entries whose Codigo equals the text "609" contribute
                // their Base. If none match, Sum yields 0 and the row is unchanged.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE S.S. NORMALIZADA VAC.").Importe += finiquito.AportacionesEmpresa.Where(y => y.Codigo == 609.ToString()).Select(x => x.Base).Sum();

                // Same selection as above but for Codigo "610", feeding the A.T. vacation base
                // row.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE A.T. NORMALIZADA VAC.").Importe += finiquito.AportacionesEmpresa.Where(y => y.Codigo == 610.ToString()).Select(x => x.Base).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(listaFiniquitos);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(listaFiniquitos);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE I.R.P.F. NOMINA").Importe += finiquito.BaseIrpf;

                // The employer social-security amount goes to a separate vacation row here, not
                // the Nómina row the monthly, extra-pay and settlement branches use.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa Vacaciones").Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(listaFiniquitos, RepositoryFactory).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(listaFiniquitos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. Garantía Juvenil").Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(listaFiniquitos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Reduccion SEA").Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(listaFiniquitos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL COSTE EMPRESA").Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(listaFiniquitos, RepositoryFactory);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(listaFiniquitos, RepositoryFactory, false);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad += listaFiniquitos.Count;

                // The severance daily cost enters the same shared average; one severance record
                // raises Cantidad by 1, like any other record.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(listaFiniquitos);

                if (categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad > 0)
                    categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Importe =
                        categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal / categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Hora Devengada").Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(listaFiniquitos);
            }
            else if (typeof(TMyDto) == typeof(Atraso))
            {
                // ************** ATRASOS *********************
                var atraso = sueldo as Atraso;
                // Arrears update only overtime bases, a dedicated social-security row, rebates and
                // training. No income-tax base, total cost, TC1, Coste Diario or Coste Hora
                // Devengada row is touched.
                var listaAtrasos = new List<Atraso>() { atraso };

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(listaAtrasos);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(listaAtrasos);

                // Arrears employer social security is kept in its own row, Seg. Social Empresa
                // Atrasos, apart from the Nómina and Vacaciones rows.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa Atrasos").Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(listaAtrasos, RepositoryFactory).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(listaAtrasos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Bonif. Garantía Juvenil").Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(listaAtrasos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Reduccion SEA").Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(listaAtrasos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Presencial").Importe += CalculoImportesCostesNominaHelper.GetFormacionPresencial(listaAtrasos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación a Distancia").Importe += CalculoImportesCostesNominaHelper.GetFormacionADistancia(listaAtrasos).Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Tutoría").Importe += CalculoImportesCostesNominaHelper.GetFormacionTutoria(listaAtrasos).Sum();

                // The arrears' continuous-training cost is added to Formación Continua. The row
                // must exist, because a missing row throws on the next line.
                var formacionContinua = categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Formación Continua");
                formacionContinua.Importe += CalculoImportesCostesNominaHelper.GetFormacionContinua(listaAtrasos, RepositoryFactory, false).Sum();
            }
            else if (typeof(TMyDto) == typeof(Liquidacion))
            {
                // ************** LIQUIDACIONES *********************

                var liquidacion = sueldo as Liquidacion;
                // Settlement records have no BCC or BCP fields read here. Their bases are rebuilt
                // below from salary concepts selected by code.
                var listaLiquidaciones = new List<Liquidacion>() { liquidacion };

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(listaLiquidaciones);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE HORAS EXTRA EXTR").Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(listaLiquidaciones);

                // Collects the Importe of every salary concept whose Codigo is the text "400".
                // Negative amounts are not filtered out here, so they reduce the base.
                var listaConceptos = listaLiquidaciones.SelectMany(x => x.ConceptosSalariales.Where(y => y.Codigo == 400.ToString())).Select(x => x.Importe).ToList();
                // Summing an empty selection gives 0, so a settlement without such concepts adds
                // nothing to the row.
                var bcc = listaConceptos.Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE S.S. NORMALIZADA").Importe += bcc;

                // The list variable is reused for the code "401" concepts that form the A.T. base.
                // The previous list is no longer needed once bcc has been taken.
                listaConceptos = listaLiquidaciones.SelectMany(x => x.ConceptosSalariales.Where(y => y.Codigo == 401.ToString())).Select(x => x.Importe).ToList();
                var bcp = listaConceptos.Sum();

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE A.T. NORMALIZADA").Importe += bcp;

                // The income-tax base keeps only concepts with a positive Importe whose code is
                // one of the ten listed values. For example, a 420 concept of 500 and a 421
                // concept of -50 add 500, not 450.
                listaConceptos = listaLiquidaciones.SelectMany(a => a.ConceptosSalariales.Where(x => x.Importe > 0 &&
                                                           (x.Codigo == 420.ToString()
                                                         || x.Codigo == 428.ToString()
                                                         || x.Codigo == 421.ToString()
                                                         || x.Codigo == 422.ToString()
                                                         || x.Codigo == 423.ToString()
                                                         || x.Codigo == 424.ToString()
                                                         || x.Codigo == 425.ToString()
                                                         || x.Codigo == 426.ToString()
                                                         || x.Codigo == 427.ToString()
                                                         || x.Codigo == 429.ToString()))).Select(x => x.Importe).ToList();
                // Unlike the two bases above, this sum cannot be reduced by negative concepts,
                // because the filter has already dropped them.
                var basesIRPF = listaConceptos.Sum();

                // Settlements contribute to the same income-tax base row as monthly payroll, so
                // both kinds of record add into one figure.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "BASE I.R.P.F. NOMINA").Importe += basesIRPF;

                // The employer social-security amount is added once here, as in the extra-pay,
                // severance and arrears branches. No rebate or training rows are updated for
                // settlement records.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Seg. Social Empresa Nómina").Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(listaLiquidaciones, RepositoryFactory).Sum();

                // Total employer cost and TC1 cost are computed by the helpers from the whole
                // settlement record, independent of the concept-code sums above.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "TOTAL COSTE EMPRESA").Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(listaLiquidaciones, RepositoryFactory);

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste TC1").Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(listaLiquidaciones, RepositoryFactory, false);

                // Each settlement adds 1 to the shared Cantidad, the same as a monthly payroll
                // record.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad += listaLiquidaciones.Count;

                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(listaLiquidaciones);

                // The average is recomputed after this record is included. Settlement, payroll,
                // extra-pay and severance records on the same node all share this single average.
                if (categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad > 0)
                    categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Importe =
                        categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").ImporteTotal / categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Diario").Cantidad;

                // The last row updated for a settlement; like the other branches it adds to,
                // rather than averages, the accrued hourly cost.
                categoriaNodo.ListaCSTrabajador.FirstOrDefault(x => x.NombreCS == "Coste Hora Devengada").Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(listaLiquidaciones);
            }
        }
    }
}
