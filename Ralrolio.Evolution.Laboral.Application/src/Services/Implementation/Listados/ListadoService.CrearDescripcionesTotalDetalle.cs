/*
 * Builds a company-level payroll detail listing as a set of zero-amount rows, and adds payslip
 * figures into a worker's summary list. CrearDescripcionesTotalDetalle removes duplicate workers,
 * then calls four sibling methods for earning and deduction concept codes and their descriptions.
 * It appends rows to listadoEmpresa.ListaCSEmpresa in a fixed order: earning concepts, an optional
 * arrears row, deductions, totals, bases, Social Security items, training items and cost rows.
 * CalcularDatosResumenNominaTrabajador adds one batch of payslips into fixed positions of
 * ListaCSTrabajador, mostly through CalculoImportesCostesNominaHelper, so repeated calls build
 * totals over several batches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;
using FluentValidation.Results;
using System.Data;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Only adds rows to listadoEmpresa.ListaCSEmpresa and never clears it, so calling it twice
        /// on the same object duplicates every row. All rows start with amount 0; the amounts are
        /// filled in elsewhere. The listadoCentros parameter is not read here.
        /// </summary>
        private void CrearDescripcionesTotalDetalle(IList<TrabajadorListadoDto> listaTrabajadores, bool IncluirNomina,
            bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado,
            bool IncluirAtrasoCalculado, DateTime PeriodoInicial, DateTime PeriodoFinal,
            bool IncluirBonusCalculado, bool IncluirBonusDevengado,
            bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado,
            IGrouping<int, ListadoDetalleNominaDto> listadoCentros, ListadoDetalleNominaDto listadoEmpresa, bool soloAtrasos)
        {
            // Drops workers whose Id converts to an empty string, then keeps the first entry for
            // each Id, in order of first appearance. For example, workers with Ids 5, 7 and 5
            // reduce to 5 and 7, so a worker listed twice does not add their concepts twice to the
            // code and description lookups.
            var listaTrabajadoresUnicos = listaTrabajadores.Where(t => Convert.ToString(t.Id) != string.Empty).GroupBy(t => t.Id).Select(t => t.First()).ToList();

            // The same worker set, type flags and period go to all four lookups, so that each code
            // list and its description list describe the same concepts.
            var conceptosDevengosATotalizar = GetCodigosConceptosDevengosDetalleNomina(listaTrabajadoresUnicos,
                                                            IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                                                            IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                                                            PeriodoInicial, PeriodoFinal,
                                                            IncluirBonusCalculado, IncluirBonusDevengado,
                                                            IncluirLiquidacionCalculado, IncluirLiquidacionDevengado);

            var conceptosDescuentosATotalizar = GetCodigosConceptosDescuentosDetalleNomina(listaTrabajadoresUnicos,
                                                            IncluirNomina, IncluirPagaExtra, IncluirFiniquito,
                                                            IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                                                            PeriodoInicial, PeriodoFinal,
                                                            IncluirBonusCalculado, IncluirBonusDevengado,
                                                            IncluirLiquidacionCalculado, IncluirLiquidacionDevengado);

            // Each description list is read by position alongside its code list. It must have at
            // least as many entries as the codes, in the same order; otherwise the indexer in the
            // loops below fails or a row gets the wrong label.
            var descConceptosDevengosATotalizar = DescripcionesConceptosDevengosDetalleNomina(listaTrabajadoresUnicos, IncluirNomina, IncluirPagaExtra,
                                                            IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                                                            PeriodoInicial, PeriodoFinal,
                                                            IncluirBonusCalculado, IncluirBonusDevengado,
                                                            IncluirLiquidacionCalculado, IncluirLiquidacionDevengado);

            var descConceptosDescuentosATotalizar = DescripcionConceptosDescuentosDetalleNomina(listaTrabajadoresUnicos, IncluirNomina, IncluirPagaExtra,
                                                            IncluirFiniquito, IncluirAtrasoDevengado, IncluirAtrasoCalculado,
                                                            PeriodoInicial, PeriodoFinal,
                                                            IncluirBonusCalculado, IncluirBonusDevengado,
                                                            IncluirLiquidacionCalculado, IncluirLiquidacionDevengado);

            // The counter i pairs each code with the description at the same position. For
            // example, codes "A" and "B" with descriptions "X" and "Y" give rows X/A and Y/B.
            int i = 0;
            foreach (string cod in conceptosDevengosATotalizar)
            {
                var grupo = new ConceptoDetalleNomina(descConceptosDevengosATotalizar[i], 0, cod);
                listadoEmpresa.ListaCSEmpresa.Add(grupo);
                i++;
            }

            // The arrears row is added only when soloAtrasos is false. It sits after the earning
            // concept rows and before TOTAL BRUTO, so every later row moves down one place when it
            // is present.
            if (!soloAtrasos)
            {
                var grupoAtrasos = new ConceptoDetalleNomina("Atrasos", 0, "123456789");
                listadoEmpresa.ListaCSEmpresa.Add(grupoAtrasos);
            }
            
            // The summary rows from here on carry an empty code and are added in exactly this
            // order. Their positions in ListaCSEmpresa are not fixed, because they depend on how
            // many earning and deduction codes came back and on soloAtrasos. Any code that finds
            // them must search by description rather than by index.
            var totalBrutoNomina = new ConceptoDetalleNomina("TOTAL BRUTO", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(totalBrutoNomina);

            // The counter is reset so the deduction descriptions are read from their own first
            // entry, not from where the earning loop stopped.
            i = 0;
            foreach (string cod in conceptosDescuentosATotalizar)
            {
                var grupo = new ConceptoDetalleNomina(descConceptosDescuentosATotalizar[i], 0, cod);
                listadoEmpresa.ListaCSEmpresa.Add(grupo);
                i++;
            }

            // TOTAL DESCUENTO S.S. is placed after the deduction concept rows and before the
            // overall deduction total, which is in turn before TOTAL NETO.
            var TotalDescuentoSS = new ConceptoDetalleNomina("TOTAL DESCUENTO S.S.", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(TotalDescuentoSS);

            var totalDescNomina = new ConceptoDetalleNomina("TOTAL DESCUENTO", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(totalDescNomina);

            var totalNetoNomina = new ConceptoDetalleNomina("TOTAL NETO", 0, string.Empty);

            listadoEmpresa.ListaCSEmpresa.Add(totalNetoNomina);

            // The base rows, the I.R.P.F. rows and the Social Security rows are added in this
            // sequence. Inserting a new row between them changes the position of everything that
            // follows.
            var baseSeguridadSocialNormalizada = new ConceptoDetalleNomina("BASE S.S. NORMALIZADA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseSeguridadSocialNormalizada);

            var baseAT = new ConceptoDetalleNomina("BASE A.T. NORMALIZADA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseAT);

            var baseHorasExtra = new ConceptoDetalleNomina("BASE HORAS EXTRA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseHorasExtra);

            var baseHorasExtraEstructurales = new ConceptoDetalleNomina("BASE HORAS EXTRA EXTR", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseHorasExtraEstructurales);

            var prorrataPagasExtras = new ConceptoDetalleNomina("PRORRATA PAGAS EXTRAS   ", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(prorrataPagasExtras);

            var baseIRPF = new ConceptoDetalleNomina("BASE I.R.P.F.", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseIRPF);

            var baseIRPFN = new ConceptoDetalleNomina("BASE I.R.P.F. NOMINA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseIRPFN);

            var porcentajeIRPF = new ConceptoDetalleNomina("PORCENTAJE I.R.P.F.", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(porcentajeIRPF);

            // The Social Security employer rows are split into the general row and its payslip,
            // holiday, arrears and settlement parts, each as a separate row.
            var segSocialEmpresa = new ConceptoDetalleNomina("Seg. Social Empresa", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(segSocialEmpresa);

            var segSocialEmpresaNomina = new ConceptoDetalleNomina("Seg. Social Empresa Nómina", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(segSocialEmpresaNomina);

            var segSocialEmpresaVacaciones = new ConceptoDetalleNomina("Seg. Social Empresa Vacaciones", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(segSocialEmpresaVacaciones);

            var segSocialEmpresaAtrasos = new ConceptoDetalleNomina("Seg. Social Empresa Atrasos", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(segSocialEmpresaAtrasos);

            var segSocialEmpresaLiquidacion = new ConceptoDetalleNomina("Seg. Social Empresa Liquidacion", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(segSocialEmpresaLiquidacion);

            var costeFLCConstruccion = new ConceptoDetalleNomina("Coste FLC Construcción", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(costeFLCConstruccion);
            
            var bonifReduccSegSocial = new ConceptoDetalleNomina("Bonif. y Reducc. de la Seg. Social", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(bonifReduccSegSocial);

            var bonif30Juven = new ConceptoDetalleNomina("Bonif. Garantía Juvenil", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(bonif30Juven);

            var reduccSEA = new ConceptoDetalleNomina("Reduccion SEA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(reduccSEA);

            var baseERE = new ConceptoDetalleNomina("Base ERE", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(baseERE);

            var ExoneracionERE = new ConceptoDetalleNomina("Exoneración ERE", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(ExoneracionERE);

            // Four training rows are added one after another, followed by the TC1, total company
            // cost, daily cost and accrued hourly cost rows, which close the list.
            var Form01 = new ConceptoDetalleNomina("Formación Presencial", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(Form01);
            
            var Form02 = new ConceptoDetalleNomina("Formación a Distancia", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(Form02);
            
            var Form03 = new ConceptoDetalleNomina("Formación Tutoría", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(Form03);

            var Form04 = new ConceptoDetalleNomina("Formación Continua", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(Form04);

            var CosteTC1 = new ConceptoDetalleNomina("Coste TC1", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(CosteTC1);

            var totalCosteEmpresa = new ConceptoDetalleNomina("TOTAL COSTE EMPRESA", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(totalCosteEmpresa);

            var CosteDiario = new ConceptoDetalleNomina("Coste Diario", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(CosteDiario);

            var CosteHoraDevengada = new ConceptoDetalleNomina("Coste Hora Devengada", 0, string.Empty);
            listadoEmpresa.ListaCSEmpresa.Add(CosteHoraDevengada);
        }


        /// <summary>
        /// Writes into ListaCSTrabajador by fixed index up to 30, so the list must already hold at
        /// least 31 rows in the layout these indexes expect. Most positions are accumulated with
        /// +=, so the method can be called once per batch of payslips for the same worker.
        /// Positions not written here are left unchanged.
        /// </summary>
        private void CalcularDatosResumenNominaTrabajador(ListadoTrabajadoresDetalleNominaDto listado, List<Nomina> nominas)
        {
            //Cálculo de los totales
            listado.ListaCSTrabajador[0].Importe += CalculoImportesCostesNominaHelper.GetDevengos(nominas);
            // Sums the Deduccion of every salary concept coded 400, 401, 402, 403, 404 or 409
            // across all payslips in the batch.
            listado.ListaCSTrabajador[1].Importe += nominas.SelectMany(y => y.ConceptosSalariales.Where(x => x.Codigo == "400" || x.Codigo == "401" || x.Codigo == "403" || x.Codigo == "404" || x.Codigo == "409" || x.Codigo == "402")).ToList().Sum(x => x.Deduccion);
            listado.ListaCSTrabajador[5].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesIRPF(nominas);
            listado.ListaCSTrabajador[6].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesOtros(nominas);
            // Only concepts coded 47 or 48 with a positive deduction count. Their deduction
            // amounts are summed over all payslips.
            listado.ListaCSTrabajador[7].Importe += nominas.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0 && (x.Codigo == "47" || x.Codigo == "48")).Select(x => x.Deduccion).ToList().Sum();
            // The BCC and BCP values of each payslip are summed into two separate positions.
            listado.ListaCSTrabajador[9].Importe += nominas.Select(x => x.BCC).ToList().Sum();
            listado.ListaCSTrabajador[10].Importe += nominas.Select(x => x.BCP).ToList().Sum();
            listado.ListaCSTrabajador[13].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(nominas);
            listado.ListaCSTrabajador[14].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(nominas);
            listado.ListaCSTrabajador[15].Importe += nominas.Select(x => x.ImporteProrrata).ToList().Sum();
            listado.ListaCSTrabajador[16].Importe += nominas.Select(x => x.BaseIrpf).ToList().Sum();
            // Unlike the positions around it, this one is assigned, not accumulated. It takes the
            // Cantidad of the first concept coded 420 or 428 with a positive deduction, searching
            // the payslips in order. If no payslip in the batch has one, FirstOrDefault returns
            // the type's default, so a later batch without such a concept replaces the value
            // stored by an earlier one.
            listado.ListaCSTrabajador[17].Importe = nominas.SelectMany(x => x.ConceptosSalariales).Where(x => x.Deduccion > 0 && (x.Codigo == "420" || x.Codigo == "428")).Select(x => x.Cantidad).FirstOrDefault();
            // The Social Security and FLC helpers return several values, which are summed into a
            // single amount.
            listado.ListaCSTrabajador[18].Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(nominas, RepositoryFactory).Sum();
            listado.ListaCSTrabajador[22].Importe += CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(nominas).Sum();
            listado.ListaCSTrabajador[23].Importe += CalculoImportesCostesNominaHelper.GetIndemnizacionIT(nominas);

            // Bonuses and the ERE exemption are stored together in one position, as the sum of
            // both helper results for the batch.
            listado.ListaCSTrabajador[24].Importe += (CalculoImportesCostesNominaHelper.GetTotalBonificaciones(nominas).Sum() + CalculoImportesCostesNominaHelper.GetExoneracionERE(nominas, RepositoryFactory, false).Sum());

            // Training costs come back as several values and are summed into one amount, just like
            // the bonuses.
            listado.ListaCSTrabajador[25].Importe += CalculoImportesCostesNominaHelper.GetTotalFormacion(nominas, RepositoryFactory, false).Sum();

            listado.ListaCSTrabajador[26].Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(nominas, RepositoryFactory, false);

            listado.ListaCSTrabajador[28].Importe += CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(nominas, RepositoryFactory);
            // Cantidad accumulates the payslip count, just as ImporteTotal accumulates. For
            // example, 100 and then 80 from two calls with 2 payslips each give ImporteTotal 180,
            // Cantidad 4 and a daily cost of 45.
            listado.ListaCSTrabajador[29].Cantidad += nominas.Count();
            listado.ListaCSTrabajador[29].ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(nominas);
            // The check prevents a division by zero when the first call gets an empty payslip
            // list. Importe is recalculated on every call from the running totals, so it is an
            // average over all batches rather than over only the latest one.
            if (listado.ListaCSTrabajador[29].Cantidad > 0)
            {
                listado.ListaCSTrabajador[29].Importe = listado.ListaCSTrabajador[29].ImporteTotal / listado.ListaCSTrabajador[29].Cantidad;
            }
            // The accrued hourly cost is added per batch. It is not averaged like the daily cost
            // above, so after several calls it is a sum of the helper's results.
            listado.ListaCSTrabajador[30].Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(nominas);
        }
    }
}
