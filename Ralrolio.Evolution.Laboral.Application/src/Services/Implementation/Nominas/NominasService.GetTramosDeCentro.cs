/*
 * Gathers a company's contribution segments (Tramo) for one month and turns them into listing
 * DTOs. Four repository queries collect segments from four sources: definitive regularization
 * payrolls whose period overlaps the month, on-account payrolls delivered within it, arrears
 * created within it, and additional settlements created within it. Their segments are joined in
 * that order. An optional centre filter is applied in memory, and each remaining segment is then
 * copied field by field into a TramoListadoDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class NominasService : BaseService<Nomina, NominaDto>, INominasService
    {
        /// <summary>
        /// A null centro keeps segments from every centre of the company. Any date within the
        /// wanted month can be passed as periodo, since only the bounds computed from it are used.
        /// </summary>
        public IList<Ralrolio.Evolution.Laboral.Application.Dto.Nominas.TramoListadoDto> GetTramosDeCentro(EmpresaListDto empresa, CentroListDto centro, DateTime periodo)
        {
            var tramos = new List<TramoListadoDto>();

            // The bounds are inclusive. The regularization query uses an overlap test, so a
            // payroll spanning two months contributes its segments to both months. The other
            // queries check a single date against the window.
            var fechaInicio = periodo.StartOfMonth();
            var fechaFin = fechaInicio.EndOfMonth();

            //Las que cotizan sobre bases reales
            var listLiquidaciones = this.RepositoryFactory.GetAll<Nomina>()
                .Where(s => s.Empresa.Id == empresa.Id && s.FechaInicio <= fechaFin && s.FechaFin >= fechaInicio && s.TipoLiquidacion == TipoLiquidacionEnum.RegularizacionDefinitiva)
                .SelectMany(n => n.Tramos)
                .ToList();

            //Las que cotizan sobre bases de entrega a cuenta
            var listNominas = this.RepositoryFactory.GetAll<Nomina>()
                .Where(s => s.Empresa.Id == empresa.Id && s.FechaEntrega <= fechaFin && s.FechaEntrega >= fechaInicio && s.TipoLiquidacion == TipoLiquidacionEnum.EntregaACuenta)
                .SelectMany(n => n.Tramos)
                .ToList();

            //Las que cotizan sobre bases de atraso
            var listAtrasos = this.RepositoryFactory.GetAll<Atraso>()
                .Where(s => s.Empresa.Id == empresa.Id && s.FechaCreacion <= fechaFin && s.FechaCreacion >= fechaInicio)
                .SelectMany(n => n.Tramos)
                .ToList();

            // Additional settlements use the same creation-date window as arrears, with no
            // liquidation-type condition.
            var listLiquidacionesAdicionales = this.RepositoryFactory.GetAll<Liquidacion>()
                .Where(s => s.Empresa.Id == empresa.Id && s.FechaCreacion <= fechaFin && s.FechaCreacion >= fechaInicio)
                .SelectMany(n => n.Tramos)
                .ToList();

            // The order of the AddRange calls below fixes the output order: regularizations, then
            // on-account payrolls, then arrears, then additional settlements.
            var list = new List<Domain.Entities.Tramos.Tramo>();

            // ToList returns an empty list rather than null when nothing matches, so an empty
            // source simply adds nothing here.
            if (listLiquidaciones != null && listLiquidaciones.Count > 0)
                list.AddRange(listLiquidaciones);

            if (listNominas != null && listNominas.Count > 0)
                list.AddRange(listNominas);

            if (listAtrasos != null && listAtrasos.Count > 0)
                list.AddRange(listAtrasos);

            if (listLiquidacionesAdicionales != null && listLiquidacionesAdicionales.Count > 0)
                list.AddRange(listLiquidacionesAdicionales);

            // The filter runs after all four queries have loaded, so every segment of the company
            // in the window is fetched first. It matches on Sueldo.IdCentro, the same Sueldo that
            // later supplies the centre code and CCC.
            if (centro != null)
                list = list.Where(l => l.Sueldo.IdCentro == centro.Id).ToList();

            var contratos = this.RepositoryFactory.GetAll<Contrato>()
                .Select(c => new { Codigo = c.Codigo.ToString(), Descripcion = c.Descripcion })
                .ToList();

            if (list != null && list.Count > 0)
            {
                // One DTO is produced per segment. Segments coming from different sources are not
                // merged, even when they refer to the same worker and dates.
                foreach (var tramo in list)
                {
                    // Most fields are copied directly from the segment. Trabajador is turned into
                    // text, or an empty string when the segment has no worker, and CCC comes from
                    // Sueldo.CccFicheroBases.
                    var tramoDto = new TramoListadoDto
                    {
                        Centro = tramo.Sueldo.CodigoCentro,
                        CCC = tramo.Sueldo.CccFicheroBases(),
                        NumeroAfiliacion = tramo.NumeroAfiliacion,
                        NIF = tramo.NIF,
                        FechaInicio = tramo.FechaInicio,
                        FechaFin = tramo.FechaFin,
                        Dias = tramo.Dias,
                        DiasCotizados = tramo.DiasCotizados,
                        Horas = tramo.Horas,
                        HorasFormacion = tramo.HorasFormacion,
                        HorasFormacionDistancia = tramo.HorasFormacionDistancia,
                        BaseDesempleoPluriempleo = tramo.BaseDesempleoPluriempleo,
                        BaseFOGASAPluriempleo = tramo.BaseFOGASAPluriempleo,
                        BaseFormacionProfesionalPluriempleo = tramo.BaseFormacionProfesionalPluriempleo,
                        HorasTutoria = tramo.HorasTutoria,
                        TipoTramo = tramo.TipoTramo,
                        TipoLiquidacion = tramo.TipoLiquidacion,
                        BCC = tramo.BCC,
                        BCP = tramo.BCP,
                        BCCParcial = tramo.BCCParcial,
                        BCPParcial = tramo.BCPParcial,
                        Estado = tramo.Estado,

                        HorasTiempoParcial = tramo.HorasTiempoParcial,
                        CoeficienteEREParcial = tramo.CoeficienteEREParcial,
                        BaseHorasExtra = tramo.BaseHorasExtra,
                        BaseHorasExtraEstructurales = tramo.BaseHorasExtraEstructurales,
                        PrestacionINSSEnfermedad = tramo.PrestacionINSSEnfermedad,
                        PrestacionINSSAccidente = tramo.PrestacionINSSAccidente,
                        HorasComplementarias = tramo.HorasComplementarias,
                        BaseHorasComplementarias = tramo.BaseHorasComplementarias,
                        Trabajador = tramo.Trabajador != null ? tramo.Trabajador.ToString() : string.Empty,
                        Bonificacion = tramo.Bonificacion
                    };
                    tramos.Add(tramoDto);
                }
            }

            // When no segment matches, the result is an empty list rather than null.
            return tramos;
        }
    }
}
