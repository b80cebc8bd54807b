/*
 * Adds the arrears records (Atraso) of one worker into that worker's rows of a payroll detail
 * listing, and sometimes into the company rows too. It reads the ConceptosSalariales of every
 * atraso, sums Devengo, Deduccion or Importe by concept code, and adds them to entries in
 * trabajadorListado.ListaCSTrabajador, found by CodigoCS or by the exact NombreCS text. Totals,
 * contribution bases, the IRPF percentage and employer costs come next, mostly from
 * CalculoImportesCostesNominaHelper. Most rows are added to, so repeated calls build up figures
 * over several batches of arrears, but TOTAL NETO, PORCENTAJE I.R.P.F. and the Coste Diario
 * average are recomputed on each call. Every named row must already exist in the list, because
 * each lookup dereferences FirstOrDefault directly.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region private

        #region CALCULOS MIRALL

        //calculamos los importes correspondientes a diferentes coste desde el objeto atraso con la ficha --> cambio de mes
        private void CalcularDatosAtrasosDetalleNomina(ListadoTrabajadoresDetalleNominaDto trabajadorListado, List<Atraso> atrasos,
            DateTime fechaInicio, DateTime fechaFin, string[] codigosDevengos, string[] codigosDeducciones, IList<DatosAtraso> datosAtraso, bool soloAtrasos, ListadoDetalleNominaDto listado, bool isBonus = false)
        {
            // Discount codes are read from the collective agreement on the first atraso's ficha
            // only, so every atraso passed in is handled under that one agreement. A concept
            // counts as a discount only when EsDescuento is non-null and true, and its code is
            // turned into a string to match the concept codes.
            var codigosDescuentos = atrasos.FirstOrDefault().Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Where(x => x.EsDescuento != null && x.EsDescuento.Value)
                .Select(x => x.Codigo.ToString()).ToList();

            var codigosConvenio = atrasos.FirstOrDefault().Ficha.DatosIdentificacion.ConvenioColectivo.ConceptosSalariales.Select(x => x.Codigo.ToString()).ToList();

            //acumulamos aqui todos los descuentos que son del 62 ó 72
            decimal importeTotalUsadoDescuentos = 0;

            // Bonus mode sums only the listed devengo codes, each into the row with the same
            // CodigoCS. It leaves importeTotalUsadoDescuentos at 0, so the later gross, net and
            // company-cost figures get no discount adjustment.
            if (isBonus)
            {
                foreach (var codigoConcepto in codigosDevengos)
                {
                    var conceptosNomina = atrasos
                         .SelectMany(x => x.ConceptosSalariales)
                         .Where(x => x.Codigo == codigoConcepto)
                         .ToList();

                    // Sums across all atrasos: if two atrasos each carry the code with Devengo 100
                    // and 50, the row grows by 150. A code with no matching concepts adds 0.
                    trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptosNomina.Select(x => x.Devengo).Sum();
                }
            }
            else
            {
                // Arrears-only mode sums devengos per code, as bonus mode does, and then also
                // lists the agreement's discount concepts as negative amounts.
                if (soloAtrasos)
                {
                    foreach (var codigoConcepto in codigosDevengos)
                    {
                        var conceptosNomina = atrasos.SelectMany(x => x.ConceptosSalariales)
                         .Where(x => x.Codigo == codigoConcepto)
                         .ToList();

                        trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptosNomina.Select(x => x.Devengo).Sum();
                    }

                    // Holds one entry per occurrence, so a discount code found in three atrasos
                    // appears three times and each occurrence is applied separately below.
                    var codigosDescuento = atrasos.SelectMany(x => x.ConceptosSalariales)
                            .Where(x => codigosDescuentos.Contains(x.Codigo))
                            .ToList();

                    foreach (var codigoDescuento in codigosDescuento)
                    {
                        // An existing row takes the negated deduction: Deduccion 30 lowers its
                        // Importe by 30.
                        if (trabajadorListado.ListaCSTrabajador.Any(a => a.CodigoCS == codigoDescuento.Codigo))
                        {
                            trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoDescuento.Codigo).FirstOrDefault().Importe += codigoDescuento.Deduccion * -1;
                        }
                        else
                        {
                            var temp = trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoDescuento.Codigo).FirstOrDefault();
                            trabajadorListado.ListaCSTrabajador.Remove(temp);

                            var temp2 = listado.ListaCSEmpresa.Where(x => x.CodigoCS == codigoDescuento.Codigo).FirstOrDefault();
                            listado.ListaCSEmpresa.Remove(temp2);

                            // The new worker row goes just before TOTAL BRUTO, and a matching
                            // company row with Importe 0 goes just before the company TOTAL BRUTO,
                            // which keeps both lists lined up. Once inserted, later occurrences of
                            // the same code find the row and take the branch above.
                            trabajadorListado.ListaCSTrabajador.Insert(trabajadorListado.ListaCSTrabajador.IndexOf(trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault()),
                                new ConceptoDetalleNomina(codigoDescuento.Descripcion, codigoDescuento.Deduccion * -1, codigoDescuento.Codigo));

                            listado.ListaCSEmpresa.Insert(listado.ListaCSEmpresa.IndexOf(listado.ListaCSEmpresa.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault()),
                                new ConceptoDetalleNomina(codigoDescuento.Descripcion, 0, codigoDescuento.Codigo));
                        }
                    }


                    // Sum of all discount deductions, for example 30 + 20 = 50. It is later
                    // subtracted from TOTAL BRUTO and TOTAL COSTE EMPRESA and added back into
                    // TOTAL NETO.
                    importeTotalUsadoDescuentos = codigosDescuento.Select(x => x.Deduccion).Sum();
                }
                else
                {
                    // The default mode pools every listed devengo code into the single row whose
                    // CodigoCS is the literal code below, and does not use one row per concept.
                    var conceptosNominaImporte = atrasos
                        .SelectMany(x => x.ConceptosSalariales)
                        .Where(x => codigosDevengos.Contains(x.Codigo))
                        .ToList();

                    trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == "123456789").FirstOrDefault().Importe += conceptosNominaImporte.Select(x => x.Devengo).Sum();

                    // This picks exactly the same concepts as the query above, so the discount
                    // amount here is the Deduccion carried on those devengo concepts. The pooled
                    // row ends with devengos minus deductions: Devengo 200 and Deduccion 15 give
                    // +185.
                    var conceptosNominaConDescuento = atrasos.SelectMany(x => x.ConceptosSalariales)
                            .Where(x => codigosDevengos.Contains(x.Codigo))
                            .ToList();

                    importeTotalUsadoDescuentos = conceptosNominaConDescuento.Select(x => x.Deduccion).Sum();

                    trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == "123456789").FirstOrDefault().Importe -= importeTotalUsadoDescuentos;
                }
            }

            // Deduction codes are applied in every mode, and each adds the summed Deduccion of
            // matching concepts to its own row.
            foreach (var codigoConcepto in codigosDeducciones)
            {
                var conceptosNomina = atrasos
                             .SelectMany(x => x.ConceptosSalariales)
                             .Where(x => x.Codigo == codigoConcepto)
                             .ToList();

                trabajadorListado.ListaCSTrabajador.Where(x => x.CodigoCS == codigoConcepto).FirstOrDefault().Importe += conceptosNomina.Select(x => x.Deduccion).Sum();
            }

            // Gross is the helper's devengo total for these atrasos, less
            // importeTotalUsadoDescuentos, which is 0 in bonus mode.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDevengos(atrasos) - importeTotalUsadoDescuentos;

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetDeducciones(atrasos);

            // Code 400 counts only when its Deduccion is positive. The other listed codes count
            // whatever their Deduccion is, so a code with Deduccion 0 adds nothing.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO S.S.").FirstOrDefault().Importe += atrasos.SelectMany(x => x.ConceptosSalariales).Where(concepto =>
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
                                                                                                concepto.Codigo == "437")
                                                                                                .Select(x => x.Deduccion).Sum();

            // Net is assigned rather than added to, and uses the running totals, so it must come
            // after the gross and deduction updates above. Example: TOTAL BRUTO 950 (already
            // reduced by 50 of discounts), TOTAL DESCUENTO 200, discounts 50 gives 950 − 200 + 50
            // = 800.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL BRUTO").FirstOrDefault().Importe -
                                                                                               trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL DESCUENTO").FirstOrDefault().Importe
                                                                                               + importeTotalUsadoDescuentos;

            // A negative net is clamped to 0, and the clamped value then stays as the row's
            // figure.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe < 0)
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL NETO").FirstOrDefault().Importe = 0;
            }

            // The normalised bases add the raw Importe of code 400 (S.S.) and code 401 (A.T.), not
            // their Devengo or Deduccion.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE S.S. NORMALIZADA").FirstOrDefault().Importe +=
                atrasos.ToList().Select(x => x.ConceptosSalariales.Where(y => y.Codigo == "400")).Sum(x => x.Sum(a => a.Importe));

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE A.T. NORMALIZADA").FirstOrDefault().Importe +=
                atrasos.ToList().Select(x => x.ConceptosSalariales.Where(y => y.Codigo == "401")).Sum(x => x.Sum(a => a.Importe));

            // The two overtime bases use the instance helper field, whereas the other helper calls
            // here go through CalculoImportesCostesNominaHelper.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA").FirstOrDefault().Importe += this.calculoImportesCostesNominaHelper.GetBaseHorasExtra(atrasos);

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE HORAS EXTRA EXTR").FirstOrDefault().Importe += this.calculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(atrasos);

            // This row name includes trailing spaces and must match the list entry exactly, or the
            // lookup returns null.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PRORRATA PAGAS EXTRAS   ").FirstOrDefault().Importe += atrasos.ToList()
                .Select(x => x.ImporteProrrataAtraso).Sum();

            // The IRPF base sums Importe over codes 420 to 429, counting only concepts with a
            // positive Importe.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "BASE I.R.P.F.").FirstOrDefault().Importe += atrasos.ToList()
                .Select(a => a.ConceptosSalariales.Where(x => x.Importe > 0 &&
                (x.Codigo == "420" ||
                x.Codigo == "428" ||
                x.Codigo == "421" ||
                x.Codigo == "422" ||
                x.Codigo == "423" ||
                x.Codigo == "424" ||
                x.Codigo == "425" ||
                x.Codigo == "426" ||
                x.Codigo == "427" ||
                x.Codigo == "429"))).Sum(x => x.Sum(s => s.Importe));

            // The withholding percentage is read from Cantidad on the same 420–429 codes, but only
            // for concepts with a positive Deduccion.
            var porcentajeIrpf = atrasos.ToList()
                .SelectMany(a => a.ConceptosSalariales.Where(x => x.Deduccion > 0 &&
                (x.Codigo == "420" ||
                x.Codigo == "428" ||
                x.Codigo == "421" ||
                x.Codigo == "422" ||
                x.Codigo == "423" ||
                x.Codigo == "424" ||
                x.Codigo == "425" ||
                x.Codigo == "426" ||
                x.Codigo == "427" ||
                x.Codigo == "429"))).Select(x => x.Cantidad);

            var porcentajeIRPF = porcentajeIrpf.Distinct().ToList();

            // A percentage is shown only when every such concept shares one distinct Cantidad: 15
            // and 15 give 15, while 15 and 18, or no concepts at all, give 0. The value is
            // assigned, so it replaces the one left by an earlier call.
            if (porcentajeIRPF != null && porcentajeIRPF.Count == 1)
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = porcentajeIRPF.FirstOrDefault();
            }
            else
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "PORCENTAJE I.R.P.F.").FirstOrDefault().Importe = 0;
            }

            // Each employer-side amount comes from a helper that returns a sequence, which is
            // summed here; some helpers also take RepositoryFactory.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Seg. Social Empresa").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(atrasos, RepositoryFactory).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste FLC Construcción").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. y Reducc. de la Seg. Social").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Bonif. Garantía Juvenil").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Reduccion SEA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetReduccionSEA(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Presencial").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionPresencial(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación a Distancia").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionADistancia(atrasos).Sum();

            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Tutoría").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetFormacionTutoria(atrasos).Sum();

            var formacionContinua = trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Formación Continua").FirstOrDefault();
            formacionContinua.Importe = formacionContinua.Importe;

            // The TC1 cost takes the helper's result for these atrasos, called with its flag
            // argument set to false.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(atrasos, RepositoryFactory, false);
            // With arrears data supplied, the surcharge is computed twice by the same helper call:
            // once into the Recargo row and once into Coste TC1, so that TC1 includes it.
            if (datosAtraso != null)
            {
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Recargo").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosAtraso, RepositoryFactory);
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste TC1").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetRecargo(atrasos, datosAtraso, RepositoryFactory);
            }
            // Total company cost is also reduced by importeTotalUsadoDescuentos, as TOTAL BRUTO
            // is.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "TOTAL COSTE EMPRESA").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(atrasos, RepositoryFactory) - importeTotalUsadoDescuentos;
            
            // Cantidad keeps a running count of atrasos and ImporteTotal a running cost, and
            // Importe is their average, recomputed on each call. Example: a first call with 2
            // atrasos and 120 gives 60; a second call with 1 atraso and 90 gives 210 / 3 = 70.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad += atrasos.Count();
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(atrasos);
            // The guard avoids dividing by zero when no atrasos have been counted, and then leaves
            // Importe unchanged.
            if (trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad > 0)
                trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Importe =
                    trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().ImporteTotal /
                    trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Diario").FirstOrDefault().Cantidad;

            // The cost per accrued hour is added to, not averaged like Coste Diario.
            trabajadorListado.ListaCSTrabajador.Where(x => x.NombreCS == "Coste Hora Devengada").FirstOrDefault().Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(atrasos);
        }
        #endregion
        #endregion
    }
}
