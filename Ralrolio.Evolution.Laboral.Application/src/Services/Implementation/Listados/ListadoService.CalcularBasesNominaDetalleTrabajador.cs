/*
 * Adds the department share of one pay document into the worker rows of a detailed payroll report.
 * The generic method picks a branch by document type: payslip, extra pay, final settlement,
 * arrears or liquidation. It wraps the document in a one-item list for the cost helpers and walks
 * the record's department entries. For the matching department it finds the report row and its
 * concept lines by code, and sends each amount, with the department entry, month length and
 * document dates, through AplicarPorcentajeDepartamento. Because the rows keep state across calls,
 * the order in which documents arrive affects the hourly figures.
 */
#pragma warning disable

using AutoMapper;
using Ralrolio.Core.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, IDbContextScoped
    {
        /// <summary>
        /// Adds one pay document's amounts to the report rows of the department `idDepartamento`.
        /// `TMyDto` picks the branch and must be the exact runtime type of `sueldo`. The `typeof`
        /// checks compare for equality, so a subclass passed as `TMyDto` matches no branch and
        /// nothing is added. If `sueldo` is not really that type, the `as` cast gives null and
        /// reading `.Ficha` throws `NullReferenceException`. Every amount goes through
        /// `AplicarPorcentajeDepartamento`, so each row receives only this department's share of
        /// the document.
        /// </summary>
        private void CalcularBasesNominaDetalleTrabajador<TMyDto>(Sueldo sueldo,
            ListadoDetalleNominaDto listadoDetalleNominaDto, int idDepartamento)
            where TMyDto : Sueldo
        {
            
            // The branches test the type argument, not the runtime type of sueldo. Calling with
            // TMyDto set to Sueldo itself therefore matches none of the five branches and leaves
            // the report unchanged. Each branch stands alone, and the lines it does not write keep
            // whatever earlier calls put there.
            if (typeof(TMyDto) == typeof(Nomina))
            {
                // The helpers take collections, so the single document is wrapped in a one-item
                // list. `nominas.Count` is therefore always 1.
                var nomina = sueldo as Nomina;
                // Amounts are added (`+=`), never assigned, so the rows build up across every
                // document passed in for the same worker and department. The caller has to start
                // them at zero.
                var nominas = new List<Nomina> { nomina };
                // ToList takes a snapshot of the record's department entries before the loop.
                // Entries without a Departamento, or with another id, are skipped, so a record
                // with no entry for idDepartamento makes this payslip add nothing. Inside the
                // block departamento.Departamento.Id always equals idDepartamento, so the row
                // lookups are in effect searching for idDepartamento.
                foreach (var departamento in nomina.Ficha.Departamentos.ToList())
                {
                    // Only entries for the requested department pass, and only when the report has
                    // a row that can take them. A row qualifies if it has no department or has
                    // this department. This `Any` guard is what keeps the many later
                    // `Trabajadores...FirstOrDefault()` calls from returning null. If the ficha
                    // lists the same department twice, the whole block runs twice and every amount
                    // is added twice.
                    if (departamento.Departamento != null && departamento.Departamento.Id == idDepartamento
                        && listadoDetalleNominaDto.Trabajadores.Any(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id)))
                    {
                        // The target row is the first worker row with no department or with this
                        // department. A row with no department matches any department, so if it
                        // comes first in the list it takes the amounts even when a matching
                        // department row exists later. Each concept is found by `Codigo` with
                        // `FirstOrDefault`. If the row lacks that code, the `+=` below throws
                        // `NullReferenceException`; only the ERE lines check for that first.
                        var csBaseExtras = listadoDetalleNominaDto.Trabajadores                  
                            .Where(t => t.Departamento == null ||
                                (t.Departamento!= null && t.Departamento.Id == departamento.Departamento.Id))                            
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraOrdinaria).FirstOrDefault();
                        // The third argument is the day count of the month `FechaInicio` falls in,
                        // never of `FechaFin`'s month. A period from 15 Jan to 14 Feb is measured
                        // against 31 days. Every call in this method follows that rule.
                        csBaseExtras.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtra(nominas),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio,
                                nomina.FechaFin);

                        // Every concept repeats the full row search from the start of Trabajadores
                        // and then the code search in that row's ListaCSTrabajador. The same row
                        // is found each time because nothing in the block adds or removes rows.
                        // The structural overtime base has its own line, separate from the
                        // ordinary overtime line above.
                        var csExtrasEstru = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                 (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraEstructural).FirstOrDefault();
                        // GetBaseHorasExtraEstructurales and GetBaseHorasExtra return a value that
                        // is used directly, without Sum. That sets them apart from the helpers
                        // further down, whose per-document results are totalled.
                        csExtrasEstru.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(nominas),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // For a payslip the common-contingency base is read straight from the BCC
                        // property. The final-settlement branch fills the same line by summing
                        // company contributions, and the liquidation branch by summing salary
                        // concepts.
                        var csBCC = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                 (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasComunes).FirstOrDefault();
                        csBCC.Importe +=
                            AplicarPorcentajeDepartamento(departamento, nomina.BCC,
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // The BCP property feeds the BaseCotizacionContingenciasProfesionales
                        // line. This is the only branch that reads BCP.
                        var csBPC = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                 (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasProfesionales).FirstOrDefault();
                        csBPC.Importe +=
                            AplicarPorcentajeDepartamento(departamento, nomina.BCP,
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // ImporteProrrata goes to the BaseCotizacionProrrata line. Only this
                        // branch and the liquidation branch write that line, and the liquidation
                        // branch computes its amount instead of reading a property.
                        var csImporteProrrata = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                 (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionProrrata).FirstOrDefault();
                        csImporteProrrata.Importe +=
                            AplicarPorcentajeDepartamento(departamento, nomina.ImporteProrrata,
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // Only the payslip, extra-pay and final-settlement branches add to
                        // BaseIrpfPlm. Liquidations, like arrears, pass through without touching
                        // it.
                        var csBaseIrpf = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseIrpfPlm).FirstOrDefault();
                        // The IRPF base is read from the base `Sueldo` property, not through the
                        // cast `nomina`. The value is the same object either way.
                        csBaseIrpf.Importe +=
                            AplicarPorcentajeDepartamento(departamento, sueldo.BaseIrpf,
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetSegSocialEmpresa receives RepositoryFactory along with the one-item
                        // list. All five branches add company social security, each through this
                        // helper followed by Sum.
                        var csSSEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                 (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.SeguridadSocialEmpresa).FirstOrDefault();
                        // This helper and the other `.Sum()` helpers return one value per
                        // document. On an empty result `Sum` gives 0, so the row is unchanged
                        // apart from whatever `AplicarPorcentajeDepartamento` makes of zero.
                        csSSEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(nominas, RepositoryFactory).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // The CosteFLCConstruccion line is written only by this branch. Extra
                        // pays, settlements, arrears and liquidations never add to it, so its
                        // total reflects payslips alone.
                        var csFLCConstruccion = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteFLCConstruccion).FirstOrDefault();
                        // With a one-item list, the Sum of GetCosteFLCConstruccion is just this
                        // payslip's own value, or 0 when the helper yields nothing.
                        csFLCConstruccion.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteFLCConstruccion(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetBonifReduccSegSocial feeds the
                        // BonificacionReducionCotizacionSeguridadSocial line here and in the
                        // final-settlement and arrears branches. Extra pays and liquidations add
                        // nothing to it.
                        var csBonificacionReduccionCotizacion = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionReducionCotizacionSeguridadSocial).FirstOrDefault();
                        csBonificacionReduccionCotizacion.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // BonificacionGarantiaJuvenil is filled by the same three branches as the
                        // rebate line above, each from GetBonifGarantiaJuvenil followed by Sum.
                        var csBonificacionGarantiaJuvenil = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionGarantiaJuvenil).FirstOrDefault();
                        csBonificacionGarantiaJuvenil.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetReduccionSEA feeds the ReduccionDesempleo line. The local variable is
                        // named after the helper, not after the line constant.
                        var csReduccionSEA = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.ReduccionDesempleo).FirstOrDefault();
                        csReduccionSEA.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetReduccionSEA(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);
                        // The ERE row is optional. Both ERE blocks check that it exists before
                        // adding, so a worker row without that code is skipped here instead of
                        // throwing.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.BonificacionReduccionERE)
                            .FirstOrDefault() != null)
                        {
                            // The guarded block looks the row and line up again instead of reusing
                            // the result of its if test. The test and the addition reach the same
                            // line because nothing between them changes Trabajadores or
                            // ListaCSTrabajador.
                            var csBonificacionReduccionERE = listadoDetalleNominaDto.Trabajadores.Where(t =>
                                    t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                .FirstOrDefault().ListaCSTrabajador
                                .Where(c => c.Codigo == C.BonificacionReduccionERE).FirstOrDefault();
                            // This block totals `GetExoneracionERE` per document.
                            csBonificacionReduccionERE.Importe +=
                                AplicarPorcentajeDepartamento(departamento,
                                    nominas.Sum(n => n.GetExoneracionERE(RepositoryFactory)),
                                    DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                    nomina.FechaInicio, nomina.FechaFin);
                        }

                        // The next block uses the same existence check and adds into the same
                        // `BonificacionReduccionERE` row. That row collects both contributions.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.BonificacionReduccionERE)
                            .FirstOrDefault() != null)
                        {
                            // The two ERE blocks feed one line from two sources. The first is the
                            // instance method GetExoneracionERE summed per document, and the
                            // second is the static helper of the same name called with the flag
                            // false. Example: if the first gives 30 and the second 10, the line
                            // gains the share of 30 and then the share of 10.
                            var csExoneracionERE = listadoDetalleNominaDto.Trabajadores.Where(t =>
                                    t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                .FirstOrDefault().ListaCSTrabajador
                                .Where(c => c.Codigo == C.BonificacionReduccionERE).FirstOrDefault();
                            // This block adds the helper's value, called with `false`, into the
                            // same row.
                            csExoneracionERE.Importe +=
                                AplicarPorcentajeDepartamento(departamento,
                                    CalculoImportesCostesNominaHelper.GetExoneracionERE(nominas, RepositoryFactory, false).Sum(),
                                    DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                    nomina.FechaInicio, nomina.FechaFin);
                        }

                        // The four training lines (BonificacionFormacion,
                        // FormacionAdistanciaEnPeriodoLectivo, TutoriasFuraDelAula and
                        // BonificacionFormacionContinua) are written only here and in the arrears
                        // branch.
                        var csFormacionPresencial = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionFormacion).FirstOrDefault();
                        csFormacionPresencial.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionPresencial(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetFormacionADistancia returns per-document values, and they are
                        // totalled with Sum before the department share is applied.
                        var csFormacionADistancia = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.FormacionAdistanciaEnPeriodoLectivo).FirstOrDefault();
                        csFormacionADistancia.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionADistancia(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // TutoriasFuraDelAula is the constant's name as written. Its line receives
                        // the summed values of GetFormacionTutoria.
                        var csFormacionTutoria = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.TutoriasFuraDelAula).FirstOrDefault();
                        csFormacionTutoria.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionTutoria(nominas).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetFormacionContinua is the only training helper called with
                        // RepositoryFactory and the flag false. In the arrears branch the same
                        // line receives a fixed zero instead of a helper result.
                        var csFormacionContinua = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionFormacionContinua).FirstOrDefault();
                        csFormacionContinua.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionContinua(nominas, RepositoryFactory, false).Sum(),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // GetTotalCosteEmpresa returns one value, used without Sum, and also
                        // receives RepositoryFactory. Every branch except arrears adds it to
                        // TOTALCosteEmpresa. Example: a payslip share of 1800 followed by an
                        // extra-pay share of 900 leaves the line at 2700.
                        var csCosteEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.TOTALCosteEmpresa).FirstOrDefault();
                        csCosteEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(nominas, RepositoryFactory),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // CosteTC1 is written by the payslip, final-settlement and liquidation
                        // branches, each through GetCosteTC1 with the flag false and a single
                        // returned value.
                        var csCoste = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteTC1).FirstOrDefault();
                        // This is the payslip's last addition to a plain Importe total. The
                        // remaining steps update the document count, the daily running total and
                        // the hourly line.
                        csCoste.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteTC1(nominas, RepositoryFactory, false),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // `Cantidad` here counts documents, not calendar days. It rises by one for
                        // each document, and once more for each repeated matching department entry
                        // in the ficha.
                        listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.DiasTrabajados).FirstOrDefault().Cantidad += nominas.Count;


                        // The daily cost builds up in `ImporteTotal`, not `Importe`. The hourly
                        // step below reads it from there.
                        var csCostesDiarios = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault();
                        // Example: two payslips with daily cost shares of 50 and 55 leave
                        // `ImporteTotal` at 105.
                        csCostesDiarios.ImporteTotal +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteDiario(nominas),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);

                        // `csCosteHoraBase` and `csCosteHoraDevengada` are found with the same two
                        // lookups. They are the same row object.
                        var csCosteHoraBase = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // This reads `Cantidad` of the hourly row before this document's devengada
                        // amount is added at the end of the block. The `> 0` check avoids
                        // `DivideByZeroException` on the decimal division. When it is 0, the
                        // previous value is left as it was.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad >
                            0)
                        {
                            // This is running daily cost divided by the hourly row's quantity,
                            // both built up to this point. Example: `ImporteTotal` 1500 and
                            // `Cantidad` 160 give 9.375. In this branch the result overwrites
                            // `ImporteTotal` of the hourly row.
                            csCosteHoraBase.ImporteTotal =
                                listadoDetalleNominaDto.Trabajadores.Where(t =>
                                            t.Departamento == null ||
                                            (t.Departamento != null &&
                                             t.Departamento.Id == departamento.Departamento.Id))
                                        .FirstOrDefault().ListaCSTrabajador
                                        .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault().ImporteTotal
                                / listadoDetalleNominaDto.Trabajadores.Where(t =>
                                        t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                    .FirstOrDefault().ListaCSTrabajador
                                    .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad;
                        }

                        // This third lookup of CosteHoraDevengada returns the same object as
                        // csCosteHoraBase. After this statement, Importe holds the running sum of
                        // devengada shares. Example: shares of 2 and 3 from two payslips leave
                        // Importe at 5.
                        var csCosteHoraDevengada = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // `Importe` of the hourly row gets this document's share added.
                        // `ImporteTotal` keeps the quotient set above.
                        csCosteHoraDevengada.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(nominas),
                                DateTime.DaysInMonth(nomina.FechaInicio.Year, nomina.FechaInicio.Month),
                                nomina.FechaInicio, nomina.FechaFin);
                    }
                }
            }
            else if (typeof(TMyDto) == typeof(ReciboPagaExtra))
            {
                // This is the extra-pay branch. It fills only the overtime bases, IRPF base,
                // company social security, total cost, count, daily and hourly rows. The
                // contribution-base, rebate and training rows are not touched for this type.
                var pagaExtra = sueldo as ReciboPagaExtra;
                // This is a one-item list, as in the payslip branch, so `Count` is 1.
                var pagasExtra = new List<ReciboPagaExtra> { pagaExtra };
                // The extra-pay loop applies the same department test as the payslip branch. An
                // extra pay whose record has no entry for idDepartamento adds nothing, and each
                // repeated entry adds again.
                foreach (var departamento in pagaExtra.Ficha.Departamentos.ToList())
                {
                    if (departamento.Departamento != null && departamento.Departamento.Id == idDepartamento
                        && listadoDetalleNominaDto.Trabajadores.Any(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id)))
                    {
                        // Overtime bases of an extra pay come from the same two helpers as for
                        // payslips, given the one-item pagasExtra list and used without Sum.
                        var csExtras = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraOrdinaria).FirstOrDefault();
                        csExtras.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBaseHorasExtra(pagasExtra),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);

                        var csExtrasEstru = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraEstructural).FirstOrDefault();
                        csExtrasEstru.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(pagasExtra),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);

                        var csBaseIrpf = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseIrpfPlm).FirstOrDefault();
                        // The IRPF base comes from the `Sueldo` base property.
                        csBaseIrpf.Importe +=
                            AplicarPorcentajeDepartamento(departamento, sueldo.BaseIrpf,
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);
                        // Company social security of the extra pay goes through
                        // GetSegSocialEmpresa and Sum, exactly as in the payslip branch.
                        var csSSEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.SeguridadSocialEmpresa).FirstOrDefault();
                        csSSEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(pagasExtra, RepositoryFactory).Sum(),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);

                        // The extra pay's total cost from GetTotalCosteEmpresa joins the same
                        // TOTALCosteEmpresa running total that payslips add to.
                        var csCosteEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.TOTALCosteEmpresa).FirstOrDefault();
                        csCosteEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(pagasExtra, RepositoryFactory),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);

                        // This counts one more document on the `DiasTrabajados` row.
                        listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.DiasTrabajados).FirstOrDefault().Cantidad += pagasExtra.Count;

                        // The extra pay's daily cost is added to ImporteTotal, the running total
                        // the payslip branch also uses. The quotient below therefore divides a
                        // total that now includes extra pays.
                        var csCostesDiarios = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault();
                        csCostesDiarios.ImporteTotal +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteDiario(pagasExtra),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);

                        // This is the same row as `csCosteHoraDevengada` below.
                        var csCosteHoraBase = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // The `> 0` check guards the division.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad >
                            0)
                        {
                            // Here the quotient overwrites `Importe`. The `+=` at the end of the
                            // block then adds this document's devengada share on top of it.
                            // Example: a quotient of 9.375 plus a share of 2 leaves 11.375.
                            csCosteHoraBase.Importe =
                                listadoDetalleNominaDto.Trabajadores.Where(t =>
                                            t.Departamento == null ||
                                            (t.Departamento != null &&
                                             t.Departamento.Id == departamento.Departamento.Id))
                                        .FirstOrDefault().ListaCSTrabajador
                                        .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault().ImporteTotal
                                / listadoDetalleNominaDto.Trabajadores.Where(t =>
                                        t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                    .FirstOrDefault().ListaCSTrabajador
                                    .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad;
                        }

                        // GetCosteHoraDevengada receives the one-item pagasExtra list, and its
                        // single value goes through AplicarPorcentajeDepartamento like every other
                        // amount.
                        var csCosteHoraDevengada = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // This adds to the `Importe` that was just set when the check above
                        // passed.
                        csCosteHoraDevengada.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(pagasExtra),
                                DateTime.DaysInMonth(pagaExtra.FechaInicio.Year, pagaExtra.FechaInicio.Month),
                                pagaExtra.FechaInicio, pagaExtra.FechaFin);
                    }
                }
            }
            else if (typeof(TMyDto) == typeof(ReciboFiniquito))
            {
                // This is the final-settlement branch. Its contribution bases come from the
                // company contributions, not from the document's own base properties.
                var finiquito = sueldo as ReciboFiniquito;
                // finiquitos has one item, so the count step below adds 1 to DiasTrabajados for
                // each matching department entry.
                var finiquitos = new List<ReciboFiniquito> { finiquito };
                // Department entries come from the settlement's own Ficha. A settlement whose
                // record lists no entry for idDepartamento contributes nothing to the report.
                foreach (var departamento in finiquito.Ficha.Departamentos.ToList())
                {
                    if (departamento.Departamento != null && departamento.Departamento.Id == idDepartamento
                        && listadoDetalleNominaDto.Trabajadores.Any(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id)))
                    {
                        // Overtime bases of a settlement still come from the shared helpers. Only
                        // the two contribution bases below read AportacionesEmpresa.
                        var csExtras = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraOrdinaria).FirstOrDefault();
                        csExtras.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBaseHorasExtra(finiquitos),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csExtrasEstru = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraEstructural).FirstOrDefault();
                        csExtrasEstru.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(finiquitos),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csBCC = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasComunes).FirstOrDefault();
                        // The common-contingency base is the sum of the company contributions
                        // whose concept `TipoCS` is `CS26`. If there are none, `Sum` gives 0. A
                        // contribution with a null `Concepto` would throw here.
                        csBCC.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                finiquito.AportacionesEmpresa.Where(a => a.Concepto.TipoCS == ConceptoCS.CS26)
                                    .Select(a => a.Importe).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // Example: company contributions of 300 and 120 under CS26 and one of 40
                        // under CS27 give 420 before the department share on the common line, and
                        // 40 on the professional line.
                        var csBPC = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasProfesionales).FirstOrDefault();
                        // The professional-contingency base is the same sum, restricted to `CS27`.
                        csBPC.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                finiquito.AportacionesEmpresa.Where(a => a.Concepto.TipoCS == ConceptoCS.CS27)
                                    .Select(a => a.Importe).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csBaseIrpf = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseIrpfPlm).FirstOrDefault();
                        // The IRPF base comes from the `Sueldo` base property.
                        csBaseIrpf.Importe +=
                            AplicarPorcentajeDepartamento(departamento, sueldo.BaseIrpf,
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // Company social security comes from GetSegSocialEmpresa, not from the
                        // AportacionesEmpresa sums used for the two bases above.
                        var csSSEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.SeguridadSocialEmpresa).FirstOrDefault();
                        csSSEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(finiquitos, RepositoryFactory).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // A settlement adds to the rebate, BonificacionGarantiaJuvenil and
                        // ReduccionDesempleo lines, but to no training, ERE or prorrata line.
                        var csBonificacionReduccionCotizacion = listadoDetalleNominaDto.Trabajadores.Where(t =>
                                t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionReducionCotizacionSeguridadSocial).FirstOrDefault();
                        csBonificacionReduccionCotizacion.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(finiquitos).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csBonificacionGarantiaJuvenil = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionGarantiaJuvenil).FirstOrDefault();
                        csBonificacionGarantiaJuvenil.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(finiquitos).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csReduccionSEA = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.ReduccionDesempleo).FirstOrDefault();
                        csReduccionSEA.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetReduccionSEA(finiquitos).Sum(),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // Total cost and CosteTC1 follow the payslip pattern: single helper
                        // values, RepositoryFactory passed in, and the flag false for TC1.
                        var csCosteEmpresa = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.TOTALCosteEmpresa).FirstOrDefault();
                        csCosteEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(finiquitos, RepositoryFactory),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        var csCoste = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteTC1).FirstOrDefault();
                        csCoste.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteTC1(finiquitos, RepositoryFactory, false),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // This counts one document.
                        listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.DiasTrabajados).FirstOrDefault().Cantidad += finiquitos.Count;

                        // The CosteDiario line is found the same way as every other line. Its
                        // Importe is never written in any branch, only its ImporteTotal.
                        var csCostesDiarios = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault();
                        // The settlement's daily cost joins the same ImporteTotal running total as
                        // payslips and extra pays. The quotient below therefore mixes every
                        // document type processed so far.
                        csCostesDiarios.ImporteTotal +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteDiario(finiquitos),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);

                        // This is the same row as `csCosteHoraDevengada` below.
                        var csCosteHoraBase = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // This method reads the hourly line's Cantidad but never changes it, so
                        // the divisor is whatever value the line already held before the first
                        // call. With 0, no quotient is ever written. The dividend grows with each
                        // document's daily cost. Example: a Cantidad of 160 with daily-cost totals
                        // of 1500 and then 1600 gives 9.375 and then 10.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad >
                            0)
                        {
                            // The quotient overwrites `Importe`. The `+=` further down adds to it.
                            csCosteHoraBase.Importe =
                                listadoDetalleNominaDto.Trabajadores.Where(t =>
                                            t.Departamento == null ||
                                            (t.Departamento != null &&
                                             t.Departamento.Id == departamento.Departamento.Id))
                                        .FirstOrDefault().ListaCSTrabajador
                                        .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault().ImporteTotal
                                / listadoDetalleNominaDto.Trabajadores.Where(t =>
                                        t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                    .FirstOrDefault().ListaCSTrabajador
                                    .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad;
                        }

                        // After this addition, Importe holds the quotient plus this settlement's
                        // share when the divisor was positive. Otherwise it holds the previous
                        // Importe plus the share. Example: a previous value of 11.375, a divisor
                        // of 0 and a share of 1.5 give 12.875.
                        var csCosteHoraDevengada = listadoDetalleNominaDto.Trabajadores
                            .Where(t => t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault()
                            .ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // This adds the share onto the value just written, when the check above
                        // passed.
                        csCosteHoraDevengada.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(finiquitos),
                                DateTime.DaysInMonth(finiquito.FechaInicio.Year, finiquito.FechaInicio.Month),
                                finiquito.FechaInicio, finiquito.FechaFin);
                    }
                }
            }
            else if (typeof(TMyDto) == typeof(Atraso))                          
            {
                // This is the arrears branch. It has no base-of-contribution, IRPF, total-cost,
                // TC1, count, daily or hourly rows. Arrears therefore never change
                // `DiasTrabajados`, and they do not feed the hourly quotient.
                var atrasoAto = sueldo as Atraso;
                // atrasos is only handed to helpers. This branch has no count step, so its Count
                // is never read.
                var atrasos = new List<Atraso> { atrasoAto };
                foreach (var departamento in atrasoAto.Ficha.Departamentos.ToList())
                {
                    if (departamento.Departamento != null && departamento.Departamento.Id == idDepartamento
                        && listadoDetalleNominaDto.Trabajadores.Any(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id)))
                    {
                        
                        // The arrears block uses the same row and code lookups as the other
                        // branches and carries the same null risks when a code is missing.
                        var csExtras = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraOrdinaria).FirstOrDefault();
                        // The two overtime lines are the only base lines arrears touch, both
                        // filled from the shared helpers without Sum.
                        csExtras.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBaseHorasExtra(atrasos),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        var csExtrasEstru = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraEstructural).FirstOrDefault();
                        csExtrasEstru.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(atrasos),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        // Arrears add company social security through GetSegSocialEmpresa but add
                        // nothing to TOTALCosteEmpresa. Once arrears are processed, those two
                        // lines no longer grow together.
                        var csSSEmpresa = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.SeguridadSocialEmpresa).FirstOrDefault();
                        csSSEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(atrasos, RepositoryFactory).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        // The rebate, BonificacionGarantiaJuvenil and ReduccionDesempleo lines use
                        // the same summed helpers as the payslip and settlement branches.
                        var csBonificacionReduccionCotizacion = listadoDetalleNominaDto.Trabajadores.Where(t =>
                                t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionReducionCotizacionSeguridadSocial).FirstOrDefault();
                        csBonificacionReduccionCotizacion.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBonifReduccSegSocial(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        var csBonificacionGarantiaJuvenil = listadoDetalleNominaDto.Trabajadores.Where(t =>
                                t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionGarantiaJuvenil).FirstOrDefault();
                        csBonificacionGarantiaJuvenil.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBonifGarantiaJuvenil(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        var csReduccionSEA = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.ReduccionDesempleo).FirstOrDefault();
                        csReduccionSEA.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetReduccionSEA(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        // Arrears and payslips are the only document types that add training
                        // amounts. The presencial, distancia and tutoria lines use the same
                        // helpers here.
                        var csFormacionPresencial = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionFormacion).FirstOrDefault();
                        csFormacionPresencial.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionPresencial(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        var csFormacionADistancia = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.FormacionAdistanciaEnPeriodoLectivo).FirstOrDefault();
                        // This is the distance-training share for arrears.
                        csFormacionADistancia.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionADistancia(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        var csFormacionTutoria = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.TutoriasFuraDelAula).FirstOrDefault();
                        csFormacionTutoria.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetFormacionTutoria(atrasos).Sum(),
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);

                        // No GetFormacionContinua call is made for arrears, unlike the payslip
                        // branch.
                        var csFormacionContinua = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BonificacionFormacionContinua).FirstOrDefault();
                        // This passes an explicit zero amount, so the result depends only on what
                        // `AplicarPorcentajeDepartamento` returns for zero.
                        csFormacionContinua.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                0m,
                                DateTime.DaysInMonth(atrasoAto.FechaInicio.Year, atrasoAto.FechaInicio.Month),
                                atrasoAto.FechaInicio, atrasoAto.FechaFin);
                    }
                }
            }
            else if (typeof(TMyDto) == typeof(Liquidacion))
            {
                // This is the liquidation branch. Its three contribution bases are built from the
                // salary concepts, not from helper methods.
                var liquidacion = sueldo as Liquidacion;
                // liquidaciones has one item. It feeds the helpers and makes the count step add 1.
                var liquidaciones = new List<Liquidacion> { liquidacion };

                // The department loop and row test match the other branches, so a liquidation
                // without an entry for idDepartamento adds nothing.
                foreach (var departamento in liquidacion.Ficha.Departamentos.ToList())
                {
                    if (departamento.Departamento != null && departamento.Departamento.Id == idDepartamento
                        && listadoDetalleNominaDto.Trabajadores.Any(t => t.Departamento == null ||
                                (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id)))
                    {
                        // Overtime bases still come from the helpers. Only the three
                        // contribution-base lines below are computed from ConceptosSalariales.
                        var csExtras = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                   (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraOrdinaria).FirstOrDefault();
                        csExtras.Importe +=
                            AplicarPorcentajeDepartamento(departamento, CalculoImportesCostesNominaHelper.GetBaseHorasExtra(liquidaciones),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        var csExtrasEstru = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseHorasExtraEstructural).FirstOrDefault();
                        csExtrasEstru.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(liquidaciones),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        var csBCC = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasComunes).FirstOrDefault();
                        // This keeps only concepts with a positive `ImporteCuantia` and an
                        // `IdProrrateo` of 0, 2, 3 or 4. Concepts with `IdProrrateo` 1, or any
                        // other value, are excluded. Example: 1000 (prorrateo 0), 200 (prorrateo
                        // 1) and -50 (prorrateo 2) keep only the 1000. A concept with a null
                        // `Concepto` throws.
                        var liquidacionBCC = liquidacion.ConceptosSalariales.Where(c => c.ImporteCuantia > 0 
                            && (c.Concepto.IdProrrateo == 0 || c.Concepto.IdProrrateo == 2 || c.Concepto.IdProrrateo == 3
                            || c.Concepto.IdProrrateo == 4));
                        // `ImporteTotalBaseCalcu` is given each concept's own `TipoCalcu`.
                        // `ToList` evaluates the query once before summing. If no concept passes
                        // the filter, the sum is 0.
                        var liquidacionBCCCalculo = liquidacionBCC.Select(c => c.ImporteTotalBaseCalcu(c.TipoCalcu)).ToList();
                        // Example: two passing concepts whose ImporteTotalBaseCalcu results are
                        // 800 and 250 give liquidacionBCC00 = 1050.
                        decimal liquidacionBCC00 = liquidacionBCCCalculo.Sum();

                        csBCC.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                liquidacionBCC00,
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        var csBPC = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionContingenciasProfesionales).FirstOrDefault();
                        // This is the same filter and calculation as the common base. The
                        // professional base receives the same total.
                        var liquidacionBCP = liquidacion.ConceptosSalariales.Where(c => c.ImporteCuantia > 0
                            && (c.Concepto.IdProrrateo == 0 || c.Concepto.IdProrrateo == 2 || c.Concepto.IdProrrateo == 3
                            || c.Concepto.IdProrrateo == 4));
                        var liquidacionBCPCalculo = liquidacionBCP.Select(c => c.ImporteTotalBaseCalcu(c.TipoCalcu)).ToList();
                        decimal liquidacionBCP00 = liquidacionBCPCalculo.Sum();
                        csBPC.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                liquidacionBCP00,
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);
                        
                        var csImporteProrrata = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.BaseCotizacionProrrata).FirstOrDefault();
                        // The prorrata base uses that same filter too. All three rows get an
                        // identical pre-share amount from one liquidation.
                        var liquidacionProrrata = liquidacion.ConceptosSalariales.Where(c => c.ImporteCuantia > 0
                            && (c.Concepto.IdProrrateo == 0 || c.Concepto.IdProrrateo == 2 || c.Concepto.IdProrrateo == 3
                            || c.Concepto.IdProrrateo == 4));
                        // Each of the three bases rebuilds and re-evaluates the filter, so
                        // ImporteTotalBaseCalcu runs three times for every passing concept.
                        var liquidacionProrrataCalculo = liquidacionProrrata.Select(c => c.ImporteTotalBaseCalcu(c.TipoCalcu)).ToList();
                        decimal liquidacionProrrata00 = liquidacionProrrataCalculo.Sum();
                        csImporteProrrata.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                liquidacionProrrata00,
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);                        

                        // Liquidations add company social security and total cost, but no rebate,
                        // training, ERE or IRPF line.
                        var csSSEmpresa = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.SeguridadSocialEmpresa).FirstOrDefault();
                        // Company social security comes from the helper, not from
                        // ConceptosSalariales.
                        csSSEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(liquidaciones, RepositoryFactory).Sum(),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        var csCosteEmpresa = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.TOTALCosteEmpresa).FirstOrDefault();
                        csCosteEmpresa.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(liquidaciones, RepositoryFactory),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        // CosteTC1 comes from GetCosteTC1 with the flag false, as in the payslip
                        // and settlement branches.
                        var csCoste = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteTC1).FirstOrDefault();
                        csCoste.Importe +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteTC1(liquidaciones, RepositoryFactory, false),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        // This counts one document.
                        listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.DiasTrabajados).FirstOrDefault().Cantidad += liquidaciones.Count;

                        // The liquidation's daily cost is the last addition to the shared
                        // ImporteTotal before the quotient is recomputed.
                        var csCostesDiarios = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault();
                        csCostesDiarios.ImporteTotal +=
                            AplicarPorcentajeDepartamento(departamento,
                                CalculoImportesCostesNominaHelper.GetCosteDiario(liquidaciones),
                                DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                                liquidacion.FechaInicio, liquidacion.FechaFin);

                        // This is the same row as `csCosteHoraDevengada` below.
                        var csCosteHoraBase = listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador
                            .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // The `> 0` check guards the division.
                        if (listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                            .FirstOrDefault().ListaCSTrabajador.Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad >
                            0)
                        {
                            // The quotient overwrites `Importe`. The `+=` at the end of the block
                            // adds this document's share onto it.
                            csCosteHoraBase.Importe =
                                listadoDetalleNominaDto.Trabajadores.Where(t =>
                                            t.Departamento == null ||
                                            (t.Departamento != null &&
                                             t.Departamento.Id == departamento.Departamento.Id))
                                        .FirstOrDefault().ListaCSTrabajador
                                        .Where(c => c.Codigo == C.CosteDiario).FirstOrDefault().ImporteTotal
                                / listadoDetalleNominaDto.Trabajadores.Where(t =>
                                        t.Departamento == null ||
                                        (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                    .FirstOrDefault().ListaCSTrabajador
                                    .Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault().Cantidad;
                        }

                        // This is the method's last write. Nothing after it reads the hourly line,
                        // so the next call starts from the values left here.
                        var csCosteHoraDevengada =
                            listadoDetalleNominaDto.Trabajadores.Where(t => t.Departamento == null ||
                                    (t.Departamento != null && t.Departamento.Id == departamento.Departamento.Id))
                                .FirstOrDefault()
                                .ListaCSTrabajador.Where(c => c.Codigo == C.CosteHoraDevengada).FirstOrDefault();
                        // This adds the devengada share onto the value set above, when the check
                        // passed.
                        csCosteHoraDevengada.Importe += AplicarPorcentajeDepartamento(departamento,
                            CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(liquidaciones),
                            DateTime.DaysInMonth(liquidacion.FechaInicio.Year, liquidacion.FechaInicio.Month),
                            liquidacion.FechaInicio, liquidacion.FechaFin);
                    }

                }
            }
        }
    }
}
