/*
 * Merges payslip DTOs so that each worker gets a single payslip, and offers private repository
 * lookups for payslips and liquidations. RefundirNominas picks the payslips to merge and groups
 * them by worker. It folds each group, in start-date order, into the group's earliest payslip,
 * then rebuilds the arrears text, adjusts code 420 concepts and recomputes the net amount. The
 * ObtenerNominas and ObtenerLiquidaciones overloads each pass a NominaSpecification to
 * RepositoryFactory.GetAllMatching and hand the result back unchanged.
 */
using System;
using System.Linq;
using Ralrolio.Core.Application;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using FileHelpers;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Domain.Entities.Nominas.Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// Returns the merged payslips first, then, unless refundirTodo is set, the unmarked input
        /// payslips in input order. Merging mutates the input DTOs: each group's earliest payslip
        /// becomes the accumulator and is returned as that group's result.
        /// </summary>
        public List<NominaDto> RefundirNominas(IList<NominaDto> nominas, bool refundirTodo = false, string textoEspecialNomina = "", bool esAtraso = false)
        {
            var nominasRetorno = new List<NominaDto>();
            // The first input payslip's period is kept before merging, since that payslip may
            // become the accumulator and have its period rewritten below.
            var periodoLiquidacion = nominas?.FirstOrDefault()?.PeriodoLiquidacion;
            var periodoLiquidacionMesNombre = nominas?.FirstOrDefault()?.PeriodoLiquidacionMesNombre;
            // With refundirTodo every input payslip is merged; otherwise only those whose
            // RefundirNominas flag is set, and the rest are appended unmerged at the end.
            var nominasRefundir = nominas;
            if (!refundirTodo)
            {
                nominasRefundir = nominas.Where(x => x.RefundirNominas).ToList();
            }
            IList<NominaDto> nominasTrabajadores = new List<NominaDto>();
            if (nominasRefundir != null && nominasRefundir.Count > 0)
            {
                // Tuple has value equality, so payslips fall into the same group only when both
                // the NIF/NIE and the worker code match.
                var nominasPorTrabajador = nominasRefundir.GroupBy(x => new Tuple<string, string>(x.NifNieTrabajador, x.CodigoTrabajador));
                foreach (var nominaPorTrabajador in nominasPorTrabajador)
                {
                    NominaDto nominaRefundida = null;
                    int index = 0;
                    // OrderBy is stable, so payslips with the same start date keep their input
                    // order and the first of them becomes the accumulator.
                    var nominasOrdenadas = nominaPorTrabajador.OrderBy(x => x.FechaInicio).ToList();
                    foreach (var nomina in nominasOrdenadas)
                    {
                        if (index == 0)
                        {
                            // The accumulator is the input object itself, not a copy, so every sum
                            // below also changes the caller's DTO.
                            nominaRefundida = nomina;
                        }
                        else
                        {
                            // Runs only on the group's last payslip. The merged period takes the
                            // rest of its text from that payslip, while ReplaceSubstring(…, 0, 5)
                            // writes the accumulator's first five characters back at the start.
                            if (nominasOrdenadas.Count() - 1 == index)
                            {
                                var codFormatted = nominaRefundida.PeriodoLiquidacion.Substring(0, 5);
                                nominaRefundida.PeriodoLiquidacion = nomina.PeriodoLiquidacion;
                                nominaRefundida.PeriodoLiquidacion = nominaRefundida.PeriodoLiquidacion.ReplaceSubstring(codFormatted, 0, 5);

                                // The same prefix handling is applied to the month-name text,
                                // keeping its first three characters from the accumulator.
                                var codFormatted2 = nominaRefundida.PeriodoLiquidacionMesNombre.Substring(0, 3);
                                nominaRefundida.PeriodoLiquidacionMesNombre = nomina.PeriodoLiquidacionMesNombre;
                                nominaRefundida.PeriodoLiquidacionMesNombre = nominaRefundida.PeriodoLiquidacionMesNombre.ReplaceSubstring(codFormatted2, 0, 3);
                            }

                            nominaRefundida.NumeroHoras = nominaRefundida.NumeroHoras + nomina.NumeroHoras;

                            nominaRefundida.NumeroDias += nomina.NumeroDias;
                            // Footer and special texts are concatenated with no separator between
                            // payslips.
                            nominaRefundida.DatosPieInformacion += nomina.DatosPieInformacion.Safe();
                            nominaRefundida.TextoEspecialNomina += nomina.TextoEspecialNomina.Safe();
                            // Concepts are appended to the accumulator's own collection, so
                            // repeated concepts from different months stay as separate entries.
                            foreach (var conceptoNomina in nomina.Conceptos)
                            {
                                nominaRefundida.Conceptos.Add(conceptoNomina);
                            }

                            nominaRefundida.TotalDevengos += nomina.TotalDevengos;
                            nominaRefundida.TotalDeducciones += nomina.TotalDeducciones;
                            nominaRefundida.ImporteIrpf += nomina.ImporteIrpf;
                            nominaRefundida.ImporteMensualCC += nomina.ImporteMensualCC;
                            nominaRefundida.ImportePagasDistribuidas += nomina.ImportePagasDistribuidas;
                            nominaRefundida.ImporteProrrata += nomina.ImporteProrrata;
                            nominaRefundida.BCCERE += nomina.BCCERE;
                            nominaRefundida.ImporteCotizadoBaseMinimaCC += nomina.ImporteCotizadoBaseMinimaCC;
                            nominaRefundida.BaseIncapacidadTemporal += nomina.BaseIncapacidadTemporal;
                            // NumeroFicha is overwritten, so the latest payslip in date order
                            // wins.
                            nominaRefundida.NumeroFicha = nomina.NumeroFicha;

                            if (nomina.ContingenciasComunes != null)
                            {
                                // A base contribution is created when the accumulator has none, so
                                // a later payslip's common-contingency amounts are not lost.
                                if (nominaRefundida.ContingenciasComunes == null) nominaRefundida.ContingenciasComunes = new Domain.Entities.Nominas.ConceptoAportacionEmpresa();
                                nominaRefundida.ContingenciasComunes.Base += nomina.ContingenciasComunes.Base;
                                // Base and contribution are summed, while the percentage is
                                // replaced by the most recent payslip's value.
                                nominaRefundida.ContingenciasComunes.Porcentaje = nomina.ContingenciasComunes.Porcentaje;
                                nominaRefundida.ContingenciasComunes.Aportacion += nomina.ContingenciasComunes.Aportacion;
                            }
                        }

                        // Also runs for the first payslip, where it assigns the accumulator to
                        // itself. Any later non-null settlement or extra-pay receipt replaces the
                        // earlier one.
                        if (nomina.ReciboFiniquito != null) nominaRefundida.ReciboFiniquito = nomina.ReciboFiniquito;
                        if (nomina.RecibosPagaExtra != null) nominaRefundida.RecibosPagaExtra = nomina.RecibosPagaExtra;
                        index++;
                    }

                    // When any merged text mentions "Atraso", the special text is rebuilt from the
                    // whole input list, not just this worker's group, using its earliest and
                    // latest payslips by start date.
                    if (nominaRefundida.TextoEspecialNomina.Safe().Contains("Atraso") && nominas != null)
                    {
                        //Cambiamos las fechas de los textos especiales.
                        string textoPrimerConcepto = nominas.Count > 1 ? "Atrasos" : "Atraso";
                        // The default label is "Atrasos" when the input holds more than one
                        // payslip and "Atraso" otherwise. A matching concept description below
                        // replaces it.
                        var nominasAOrdenar = nominas.OrderBy(x => x.FechaInicio).ToList();
                        var primeraNomina = nominasAOrdenar.FirstOrDefault();
                        var lastNomina = nominasAOrdenar.LastOrDefault();

                        // Label lookup order on the earliest payslip: the concept with code 31,
                        // then code 112, and only then the bonus check.
                        var primerConcepto = primeraNomina.ConceptosSalarialesUnificados.Where(x => x.Codigo == 31.ToString()).FirstOrDefault();
                        if (primerConcepto != null)
                        {
                            textoPrimerConcepto = primerConcepto.Descripcion;
                        }
                        else
                        {
                            primerConcepto = primeraNomina.ConceptosSalarialesUnificados.Where(x => x.Codigo == 112.ToString()).FirstOrDefault();
                            if (primerConcepto != null) textoPrimerConcepto = primerConcepto.Descripcion;
                            else
                            {
                                // Only if a Bonus exists whose accrual period equals the earliest
                                // payslip's creation date and whose arrears include that payslip.
                                // In that case the label is the first concept with a positive
                                // accrual, or "Bonus" when there is none.
                                if (RepositoryFactory.GetAll<Bonus>().Any(x => x.PeriodoDevengo == primeraNomina.FechaCreacion && x.Atrasos.Any(y => y.Id == primeraNomina.Id)))
                                {
                                    var otroconcepto = primeraNomina.ConceptosSalarialesUnificados.Where(x => x.Devengo > 0).FirstOrDefault();
                                    textoPrimerConcepto = otroconcepto != null ? otroconcepto.Descripcion : "Bonus";
                                }
                            }
                        }

                        // Within one year the dates are written as dd/MM and the year comes from
                        // the last payslip's start date. Across years, both dates carry
                        // dd/MM/yyyy. The range always runs from the first day of the start month
                        // to the last day of the end month.
                        if (primeraNomina.FechaInicio.Year == lastNomina.FechaFin.Year)
                        {
                            nominaRefundida.TextoEspecialNomina = string.Format("{0} : {1} a {2} de {3}", textoPrimerConcepto, primeraNomina.FechaInicio.StartOfMonth().ToString("dd/MM"), lastNomina.FechaFin.EndOfMonth().ToString("dd/MM"), lastNomina.FechaInicio.Year);
                        }
                        else
                        {
                            nominaRefundida.TextoEspecialNomina = string.Format("{0} : {1} a {2}", textoPrimerConcepto, primeraNomina.FechaInicio.StartOfMonth().ToString("dd/MM/yyyy"), lastNomina.FechaFin.EndOfMonth().ToString("dd/MM/yyyy"));
                        }
                    }

                    if (nominaRefundida != null)
                    {
                        // When the merged code 420 concepts carry more than one distinct quantity,
                        // every one of them gets quantity 0. If all the quantities match, they are
                        // left untouched.
                        var conceptosAnticiposAtrasos = nominaRefundida.ConceptosSalariales.Where(x => x.Codigo == 420.ToString()).ToList();
                        if (conceptosAnticiposAtrasos.Select(x => x.Cantidad).Distinct().ToList().Count > 1)
                        {
                            foreach (var id in conceptosAnticiposAtrasos.Select(x => x.Id).ToList())
                            {
                                nominaRefundida.ConceptosSalariales.Where(x => x.Id == id && x.Codigo == 420.ToString()).FirstOrDefault().Cantidad = 0;
                            }
                        }

                        nominaRefundida.AnyadirTextoEspecialNomina(textoEspecialNomina);
                        // The net amount is set from LiquidoPercibirTotal only after all sums and
                        // concept changes above.
                        nominaRefundida.LiquidoPercibir = nominaRefundida.LiquidoPercibirTotal.Safe();
                        nominasTrabajadores.Add(nominaRefundida);
                    }
                }
            }

            nominasRetorno.AddRange(nominasTrabajadores);
            if (!refundirTodo)
            {
                // Unmarked payslips are added after the merged ones, so output order differs from
                // input order.
                var nominasSinRefundir = nominas.Where(x => !x.RefundirNominas).ToList();
                nominasRetorno.AddRange(nominasSinRefundir);
            }
            else if (esAtraso)
            {
                //Cambiar el valor RefundirNominas para poder guardar en DB
                if (nominasRetorno != null && nominasRetorno.Count > 0)
                {
                    // For arrears, every returned payslip is cleared and only the first takes the
                    // first input payslip's RefundirNominas value.
                    var valueRefundirNomina = nominas.FirstOrDefault().RefundirNominas;
                    nominasRetorno.ForEach(x => x.RefundirNominas = false);
                    nominasRetorno.FirstOrDefault().RefundirNominas = valueRefundirNomina;
                }

                //Cambiar las fechas del objeto de tipo nomina ya que no se sobreescribe durante la refundición
                if (nominasRetorno != null && nominasRetorno.Count > 0 && nominas.FirstOrDefault() != null)
                {
                    // Restores the period values read from the first input payslip before merging,
                    // since merging may have rewritten them on the accumulator.
                    nominasRetorno[0].PeriodoLiquidacion = periodoLiquidacion;
                    nominasRetorno[0].PeriodoLiquidacionMesNombre = periodoLiquidacionMesNombre;
                }
            }

            return nominasRetorno;
        }

        /// <summary>
        /// The payslip query covers the whole calendar month containing periodo, from StartOfMonth
        /// to EndOfMonth.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Nomina> ObtenerNominas(DateTime periodo, int empresaId)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Nomina>(NominaSpecification.GetNominasByDateAndEmpresa(empresaId, periodo.StartOfMonth(), periodo.EndOfMonth()));
            return nominas;
        }

        /// <summary>
        /// Same whole-month window as above, narrowed to one work centre of the company.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Nomina> ObtenerNominas(DateTime periodo, int empresaId, int centroId)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Nomina>(NominaSpecification.GetNominasByDateAndEmpresaAndCentro(empresaId, centroId, periodo.StartOfMonth(), periodo.EndOfMonth()));
            return nominas;
        }


        /// <summary>
        /// Same whole-month window and centre, further limited to the given worker ids.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Nomina> ObtenerNominas(DateTime periodo, int empresaId, int centroId, IList<int> trabajadoresIds)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Nomina>(NominaSpecification.GetNominasByDateAndEmpresaAndCentroAndTrabajadores(empresaId, centroId, trabajadoresIds, periodo.StartOfMonth(), periodo.EndOfMonth()));
            return nominas;
        }

        /// <summary>
        /// Liquidations use the same whole-month window for the company as the payslip lookup.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Liquidacion> ObtenerLiquidaciones(DateTime periodo, int empresaId)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Liquidacion>(NominaSpecification.GetLiquidacionesByDateAndEmpresa(empresaId, periodo.StartOfMonth(), periodo.EndOfMonth()));
            return nominas;
        }

        /// <summary>
        /// Unlike the monthly overloads, the given start and end dates are passed through as they
        /// are, for one worker.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Nomina> ObtenerNominas(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Nomina>(NominaSpecification.GetNominasByDateAndTrabajador(trabajadorId, fechaInicio, fechaFin));
            return nominas;
        }

        /// <summary>
        /// Liquidations for one worker between the given dates, with no adjustment to the month
        /// bounds.
        /// </summary>
        private IEnumerable<Domain.Entities.Nominas.Liquidacion> ObtenerLiquidaciones(DateTime fechaInicio, DateTime fechaFin, int trabajadorId)
        {
            var nominas = RepositoryFactory.GetAllMatching<Domain.Entities.Nominas.Liquidacion>(NominaSpecification.GetLiquidacionesByDateAndTrabajador(trabajadorId, fechaInicio, fechaFin));
            return nominas;
        }
    }
}
