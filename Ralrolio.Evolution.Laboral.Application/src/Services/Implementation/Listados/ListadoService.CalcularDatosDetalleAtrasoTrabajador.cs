/*
 * Adds one worker's arrears (Atraso) amounts into that worker's rows of a payroll detail listing
 * and, in one case, adds rows to the listing's company rows. The agreement concept codes come from
 * the first arrears record, read as a Sueldo. One of three modes then handles earnings: bonus,
 * arrears-only, or a default that folds every agreement earning into a single fixed-code row.
 * After that, shared steps add deductions, the gross, discount, net, base, IRPF, Social Security,
 * training and cost rows. Every row is found by CodigoCS or NombreCS in the lists passed in and
 * changed in place, so each looked-up row must already exist before the call.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region [ Auxiliary Methods ]

        /// <summary>
        /// Requires a non-empty atrasos whose first element is a Sueldo with its collective
        /// agreement loaded, because that element's agreement supplies the code lists. Most rows
        /// are accumulated with +=, so repeated calls for several arrears batches add up, but the
        /// IRPF percentage and the net are overwritten on each call.
        /// </summary>
        private void CalcularDatosDetalleAtrasoTrabajador(ListadoTrabajadoresDetalleNominaDto trabajadorListado,
            List<Atraso> atrasos, string[] codigosDevengos, string[] codigosDeducciones, bool soloAtrasos, ListadoDetalleNominaDto listado, bool isBonus = false)
        {
            // Agreement concepts whose EsDescuento is explicitly true; a null flag counts as not a
            // discount.
            List<string> codigosDescuentos = ((Sueldo)atrasos.FirstOrDefault()).Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.EsDescuento.HasValue && x.EsDescuento.Value).Select(x => x.Codigo.ToString()).ToList();
            // Every agreement code; only the default branch uses it.
            List<string> codigosConvenio = ((Sueldo)atrasos.FirstOrDefault()).Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Select(x => x.Codigo.ToString()).ToList();
            // Stays 0 in bonus mode. Otherwise it holds the deductions of the discount concepts,
            // which are later subtracted from TOTAL BRUTO and TOTAL COSTE EMPRESA and added back
            // into TOTAL NETO.
            decimal totalDescuentosRTC = 0;

            // The bonus flag is checked before soloAtrasos, so bonus mode wins when both are set.
            if (isBonus)
            {
                // Each requested earning code adds the positive Devengo of matching concepts
                // across all arrears to the worker row with that code. For example, 100 and 50 in
                // two records add 150.
                foreach (var codigoConcepto in codigosDevengos)
                {
                    var conceptos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Devengo > 0 && x.Codigo == codigoConcepto).ToList();
                    // A code with no matching worker row makes FirstOrDefault return null, so the
                    // listing must already contain a row for every code in codigosDevengos.
                    trabajadorListado.ListaCSTrabajador.Where(y => y.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptos.Select(x => x.Devengo).Sum();
                }
            }
            else if (soloAtrasos)
            {
                // Same per-code earning totals as in bonus mode; this branch also handles the
                // agreement discount concepts.
                foreach (var codigoConcepto in codigosDevengos)
                {
                    var conceptos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Devengo > 0 && x.Codigo == codigoConcepto).ToList();
                    trabajadorListado.ListaCSTrabajador.Where(y => y.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptos.Select(x => x.Devengo).Sum();
                }
                // Discount concepts are picked by a positive Devengo, but the amount applied below
                // is their Deduccion.
                List<ConceptoSalarialNomina> conceptosDescuentos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Devengo > 0 && codigosDescuentos.Contains(x.Codigo)).ToList();
                foreach (var cs in conceptosDescuentos)
                {
                    // Each matching concept is applied on its own, so two records with the same
                    // code add twice to the same row.
                    if (trabajadorListado.ListaCSTrabajador.Any(x => x.CodigoCS == cs.Codigo))
                    {
                        // The deduction is shown as a negative amount. A Deduccion of 30 adds -30
                        // to the row.
                        trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == cs.Codigo).FirstOrDefault().Importe += cs.Deduccion * -1;
                    }
                    else
                    {
                        ConceptoDetalleNomina conceptoRemove = trabajadorListado.ListaCSTrabajador.FirstOrDefault(x => x.CodigoCS == cs.Codigo);
                        trabajadorListado.ListaCSTrabajador.Remove(conceptoRemove);

                        ConceptoDetalleNomina conceptoEmpresaRemove = listado.ListaCSEmpresa.FirstOrDefault(x => x.CodigoCS == cs.Codigo);
                        listado.ListaCSEmpresa.Remove(conceptoEmpresaRemove);

                        // A new worker row for the discount is inserted just before TOTAL BRUTO,
                        // so it appears among the concept rows above the totals.
                        trabajadorListado.ListaCSTrabajador.Insert(trabajadorListado.ListaCSTrabajador.IndexOf(trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault()),
                            new ConceptoDetalleNomina(cs.Descripcion, cs.Deduccion * -1, cs.Codigo));

                        // The company list gets a row for the same code at the same place relative
                        // to its own TOTAL BRUTO, with amount 0.
                        listado.ListaCSEmpresa.Insert(listado.ListaCSEmpresa.IndexOf(listado.ListaCSEmpresa.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault()),
                            new ConceptoDetalleNomina(cs.Descripcion, 0, cs.Codigo));
                    }
                    
                }
                // Sum of the discount deductions, used in the later total adjustments.
                totalDescuentosRTC = conceptosDescuentos.Sum(x => x.Deduccion);
            }
            else
            {
                // Default mode: positive Devengo of any agreement concept, summed into the one row
                // with the fixed code.
                List<ConceptoSalarialNomina> conceptosDevengos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Devengo > 0 && codigosConvenio.Contains(x.Codigo)).ToList();
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == "123456789").FirstOrDefault().Importe += conceptosDevengos.Select(x => x.Devengo).Sum();
                
                List<ConceptoSalarialNomina> conceptosDescuentosRTC = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Devengo > 0 && codigosDescuentos.Contains(x.Codigo)).ToList();
                // Discount deductions are netted out of that same row. Earnings of 500 with a 40
                // discount leave +460.
                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == "123456789").FirstOrDefault().Importe -= conceptosDescuentosRTC.Select(x => x.Deduccion).Sum();

                // The same discount sum also feeds the later total adjustments.
                totalDescuentosRTC = conceptosDescuentosRTC.Sum(x => x.Deduccion);
            }

            // Runs in every mode: each requested deduction code adds the positive Deduccion of
            // matching concepts to its own row.
            foreach (var codigoConcepto in codigosDeducciones)
            {
                var conceptos = atrasos.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0 && x.Codigo == codigoConcepto).ToList();
                trabajadorListado.ListaCSTrabajador.Where(y => y.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptos.Select(x => x.Deduccion).Sum();
            }

            //BRUTO DEVENGOS ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper
                .GetDevengos(atrasos) - totalDescuentosRTC;

            //DEDUCCIONES DEVENGOS ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper
                .GetDeducciones(atrasos);

            //DEDUCCIONES SEGURIDAD SOCIAL DEVENGOS ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += atrasos.SelectMany(x => x.ConceptosSalariales)
                .Where(concepto => (concepto.Deduccion > 0 && concepto.Codigo == "400") || concepto.Codigo == "401" || concepto.Codigo == "402" || concepto.Codigo == "403" ||
                concepto.Codigo == "404" || concepto.Codigo == "410" || concepto.Codigo == "411" || concepto.Codigo == "412" || concepto.Codigo == "430" || concepto.Codigo == "431" || concepto.Codigo == "432" || concepto.Codigo == "433" || concepto.Codigo == "434" || concepto.Codigo == "435" || concepto.Codigo == "436" || concepto.Codigo == "437")
                .Sum(x => x.Deduccion);

            //TOTAL NETO DEVENGOS ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe + totalDescuentosRTC;

            //BASE SEG SOCIAL ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE S.S. NORMALIZADA").FirstOrDefault().Importe += atrasos.SelectMany(x => x.ConceptosSalariales)
                .Where(x => x.Codigo == "400").ToList().Select(x => x.Importe).Sum();

            //BASE ACCIDENTES TRABAJO ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE A.T. NORMALIZADA").FirstOrDefault().Importe += atrasos.SelectMany(x => x.ConceptosSalariales)
                .Where(x => x.Codigo == "401").ToList().Select(x => x.Importe).Sum();

            //PRORRATA DEVENGOS EXTRA ATRASO
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PRORRATA PAGAS EXTRAS   ").FirstOrDefault().Importe += atrasos.Select(x => x.ImporteProrrataAtraso).ToList().Sum();

            //BASE IMPONIBLE IRPF ATRASOS
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += atrasos.SelectMany(x => x.ConceptosSalariales)
                .Where(x => x.Importe >= 0 && (x.Codigo == "420" || x.Codigo == "428" || x.Codigo == "421" || x.Codigo == "422" || x.Codigo == "423" || x.Codigo == "424" || x.Codigo == "425" || x.Codigo == "426" || x.Codigo == "427" || x.Codigo == "429")).Sum(a => a.Importe);

            //PORCENTAJE IRPF
            List<decimal> porcentajesIRPF = atrasos.SelectMany(x => x.ConceptosSalariales)
                .Where(x => x.Deduccion > 0 && (x.Codigo == "420" || x.Codigo == "428" || x.Codigo == "421" || x.Codigo == "422" || x.Codigo == "423" || x.Codigo == "424" || x.Codigo == "425" || x.Codigo == "426" || x.Codigo == "427" || x.Codigo == "429")).Select(a => a.Cantidad).Distinct().ToList();
            // The percentage is shown only when every IRPF-coded deduction across the arrears has
            // the same Cantidad. Rates 15 and 15 give 15; rates 15 and 18, or no IRPF deduction at
            // all, give 0. The value replaces whatever an earlier call wrote.
            if (porcentajesIRPF != null && porcentajesIRPF.Count == 1)
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = porcentajesIRPF.FirstOrDefault();
            }
            else
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = 0;
            }

            //SeguridadSocial
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(atrasos, RepositoryFactory).Sum();
            // Each cost helper returns a sequence that is summed into its named row.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(atrasos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(atrasos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. Garantía Juvenil").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(atrasos).Sum();
            // Reductions accumulate like the other Social Security rows.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Reduccion SEA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(atrasos).Sum();

            //Formación
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Presencial").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionPresencial(atrasos).Sum();
            // Training amounts follow the same helper-plus-sum pattern.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación a Distancia").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionADistancia(atrasos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Tutoría").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionTutoria(atrasos).Sum();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault().Importe;

            // Unlike the helpers above, this one and the following cost helpers return a single
            // amount that is added directly.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(atrasos, RepositoryFactory, false);
            // Company cost gets the same discount subtraction as TOTAL BRUTO, so the discount rows
            // do not raise the employer cost.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(atrasos, RepositoryFactory) - totalDescuentosRTC;
            // Cantidad counts the arrears records and ImporteTotal their daily cost; both build up
            // across calls so the average below covers every batch.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad += atrasos.Count;
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(atrasos);
            // The guard avoids dividing by zero when no records have been counted.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad > 0)
            {
                // The daily cost is the running total divided by the running count. For example, a
                // previous 2 records and 100, plus 1 record of 50 now, give 150 / 3 = 50.
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal / trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad;
            }
            // The hourly cost is only accumulated here; it is not averaged the way the daily cost
            // is.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Hora Devengada").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(atrasos);
        }
        #endregion [ Auxiliary Methods ]
    }
}
