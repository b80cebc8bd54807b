/*
 * Fills one worker's payroll-summary row with contribution bases, extra-pay proration, income-tax
 * base and a withholding figure for a date range. The worker's nóminas, pagas extras and
 * finiquitos whose FechaInicio falls between inicio and fin are loaded, each kind only when its
 * flag is set; a kind that is not included becomes an empty list. Bases are summed from those
 * lists, and withholding amounts are gathered by salary-concept code in a fixed priority order.
 * The results are written to the summary DTO at the end, and the atraso flags are accepted but not
 * read here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using FluentValidation;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Mutates trabajadorResumen in place and returns nothing. inicio and fin are inclusive
        /// bounds compared directly with FechaInicio, so a fin at midnight leaves out records later
        /// that same day.
        /// </summary>
        private void AddImportesBasesResumenNominaToTrabajador(
            ListadoTrabajadoresResumenNominaDto trabajadorResumen,
            TrabajadorListadoDto trab, bool incluirNomina,
            bool incluirPagaExtra, bool incluirFiniquito, bool incluirAtrasoDevengado,
            bool incluirAtrasoCalculado, DateTime inicio, DateTime fin)
        {
            // Accumulators start at zero, so a worker with no records in range, or with every flag
            // false, gets zero in every field.
            decimal baseSSNormalizada = 0;
            decimal baseATNormalizada = 0;
            decimal baseSSNormalizadaVacaciones = 0;
            decimal baseATNormalizadaVacaciones = 0;
            decimal prorrataPagasExtras = 0;
            decimal baseIrpfNomina = 0;
            List<decimal> irpfNomina = new List<decimal>();

            //Obtenemos la/s nómina/s del mes
            List<Nomina> nominas =
                        incluirNomina
                            ? RepositoryFactory.GetAll<Nomina>()
                                .Where(
                                    x =>
                                    (x.Trabajador.Id == trab.Id) && (x.FechaInicio >= inicio) && (x.FechaInicio <= fin)
                                    ).ToList()
                            : new List<Nomina>();

            //Obtenemos las pagas extras del mes
            List<ReciboPagaExtra> pagasExtras =
                        incluirPagaExtra
                            ? RepositoryFactory.GetAll<ReciboPagaExtra>().Where(
                                    x =>
                                    (x.Trabajador.Id == trab.Id) && (x.FechaInicio >= inicio) && (x.FechaInicio <= fin)
                                    ).ToList()
                            : new List<ReciboPagaExtra>();

            //Obtenemos los finiquitos del mes
            List<ReciboFiniquito> finiquitos =
                        incluirFiniquito
                            ? RepositoryFactory.GetAll<ReciboFiniquito>().Where(
                                    x =>
                                    (x.Trabajador.Id == trab.Id) && (x.FechaInicio >= inicio) && (x.FechaInicio <= fin)
                                    ).ToList()
                            : new List<ReciboFiniquito>();
            //Obtenemos las bases SS del total de nóminas para el resumen
            baseSSNormalizada = nominas.Select(x => x.BCC).Sum();
            // Summed from employer-contribution lines whose Codigo matches 609 as text, because
            // the number is turned into a string before the comparison.
            baseSSNormalizadaVacaciones = finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == 609.ToString()).Select(x => x.Base).Sum();

            //Obtenemos las bases AT del total de nóminas para el resumen
            baseATNormalizada = nominas.Select(x => x.BCP).Sum();
            baseATNormalizadaVacaciones = finiquitos.SelectMany(x => x.AportacionesEmpresa).Where(y => y.Codigo == 610.ToString()).Select(x => x.Base).Sum();

            prorrataPagasExtras = nominas.Select(x => x.ImporteProrrata).Sum();
            // The income-tax base adds every included kind; for example, a nómina with BaseIrpf
            // 1500 plus a paga extra with 750 gives 2250.
            baseIrpfNomina += nominas.Select(x => x.BaseIrpf).Sum();
            baseIrpfNomina += pagasExtras.Select(y => y.BaseIrpf).Sum();
            baseIrpfNomina += finiquitos.Select(x => x.BaseIrpf).Sum();

            /*************************** IRPF *************************/
            //Obtenemos el retencion IRPF que para el resumen pertsnece al mes inicio.
            if (fin == inicio.EndOfMonth())
            {

                // The flag makes the sources mutually exclusive: nóminas win over pagas extras,
                // and pagas extras win over finiquitos, so only one kind feeds the withholding
                // figure.
                bool ibsertado = false;
                if (incluirNomina)
                {
                    // Every concept 420 from every nómina is collected, so two nóminas in the
                    // month with 15 each give a total of 30.
                    irpfNomina.AddRange(nominas.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 420.ToString()).Select(z => z.Cantidad).ToList());
                    ibsertado = true;
                }
                if (incluirPagaExtra && !ibsertado)
                {
                    // Only the first match among codes 421 to 427 across all pagas extras is
                    // taken; with no match, FirstOrDefault adds 0.
                    irpfNomina.Add(pagasExtras.SelectMany(x => x.ConceptosSalariales).Where(
                        y => y.Codigo == 421.ToString() || y.Codigo == 422.ToString() || y.Codigo == 423.ToString() || y.Codigo == 424.ToString() || y.Codigo == 425.ToString() || y.Codigo == 426.ToString() || y.Codigo == 427.ToString()).Select(z => z.Cantidad).FirstOrDefault());
                    ibsertado = true;
                }
                if (incluirFiniquito && !ibsertado)
                {
                    irpfNomina.AddRange(finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 429.ToString()).Select(z => z.Cantidad).ToList());
                    ibsertado = true;
                }

                if (incluirFiniquito && !ibsertado)
                {
                    irpfNomina.AddRange(finiquitos.SelectMany(x => x.ConceptosSalariales).Where(y => y.Codigo == 429.ToString()).Select(z => z.Cantidad).ToList());
                }
            }
            // When fin is not inicio.EndOfMonth(), the list stays empty and the sum is 0.
            var porcentajeIrpf = irpfNomina.Sum();

            // The two holiday bases are written only when settlements are included;
            // with incluirFiniquito false they are reported as zero.
            trabajadorResumen.BaseSSNormalizada = baseSSNormalizada;
            trabajadorResumen.BaseATNormalizada = baseATNormalizada;
            trabajadorResumen.BaseSSNormalizadaVacaciones = incluirFiniquito ? baseSSNormalizadaVacaciones : 0;
            trabajadorResumen.BaseATNormalizadaVacaciones = incluirFiniquito ? baseATNormalizadaVacaciones : 0;
            trabajadorResumen.ProrrataPagasExtras = prorrataPagasExtras;
            trabajadorResumen.BaseIRPFNomina = baseIrpfNomina;
            trabajadorResumen.PorcentajeIRPF = porcentajeIrpf;
        }
    }
}
