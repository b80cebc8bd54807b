/*
 * Reads the rates a worker had applied within a date window and lists the worker's contract
 * records (fichas) active in a month or range. The IRPF rate comes from the contract records
 * themselves. The social-security, workplace-accident and overtime rates come from
 * employer-contribution concepts on a payroll that overlaps the window. All of those concept rates
 * go through GetPorcentajeDeConceptoUsadoEnTrabajador, which returns 0 when nothing matches. The
 * social-security and accident getters use that 0 to try other concept codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {

        public decimal GetIRPFUsadoEnTrabajador(int trabajadorId, DateTime fechaInicio, DateTime fechaFin)
        {
            // Overlap here is strict, and a missing start or end date counts as open. A record
            // whose start date equals fechaFin is excluded. Sorting by start date descending makes
            // the most recently started record win. With no matching record, FirstOrDefault yields
            // the decimal default, 0.
            return RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Id == trabajadorId)
                .SelectMany(t => t.Fichas)
                .Where(f => (!f.DatosContrato.FechaAlta.HasValue || f.DatosContrato.FechaAlta < fechaFin) && (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja > fechaInicio))
                .OrderByDescending(f => f.DatosContrato.FechaAlta)
                .Select(f => f.DatosIrpf.PorcentajeAplicado)
                .FirstOrDefault();
        }

        public decimal GetPorcentajeSeguridadSocialUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            // The primary code is always asked first. The second code is read only when the result
            // is exactly 0. That covers both a missing concept and one stored with a zero rate.
            decimal porcentaje = GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                                          ConceptosNominaEnum.CuotaSSTrabajador);

            //Parche: Usar concepto Tributo a Entes Recaudadores y Cotizaciones de la Seguridad Social
            if (porcentaje == 0)
            {
                decimal otroPorcentaje = GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                               ConceptosNominaEnum.TributoEntesRecaudadoresYCotizacionesSS);
                // If the fallback also finds nothing, the result stays 0.
                porcentaje = otroPorcentaje;
            }

            return porcentaje;
        }

        public decimal GetPorcentajeAccidentesTrabajoUsadoEnTrabajador(int fichaId, DateTime fechaInicio,
                                                                       DateTime fechaFin)
        {
            // As with social security, a result of exactly 0 sends the lookup to the other codes.
            decimal porcentaje = GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                                          ConceptosNominaEnum.CuotaAccidenteTrabajo);
            //Parche: Usar concepto CGAT por Transportes y CGAT por Limpieza
            if (porcentaje == 0)
            {
                decimal porcentajeTransporte = GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                                          ConceptosNominaEnum.CGATporTransportes);
                decimal porcentajeLimpiezas = GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                                          ConceptosNominaEnum.CGATporLimpiezas);
                // The two fallback rates are added together, and a missing one adds 0. For
                // example, 1.5 for transport and no cleaning concept gives 1.5. Each call queries
                // the payroll again.
                porcentaje = porcentajeTransporte + porcentajeLimpiezas;
            }

            return porcentaje;
        }

        public decimal GetPorcentajeHorasExtraUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            // Same lookup with a single code and no fallback. The structural-overtime getter below
            // works the same way.
            return GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                            ConceptosNominaEnum.CuotaHorasExtra);
        }

        public decimal GetPorcentajeHorasExtraEstructuralesUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin)
        {
            return GetPorcentajeDeConceptoUsadoEnTrabajador(fichaId, fechaInicio, fechaFin,
                                                            ConceptosNominaEnum.CuotaHorasExtraEstructurales);
        }

        public decimal GetPorcentajeDeConceptoUsadoEnTrabajador(int fichaId, DateTime fechaInicio, DateTime fechaFin, ConceptosNominaEnum conceptoEnum)
        {
            // The payroll must belong to the record and overlap the window strictly. Only the
            // concepts of the first such payroll are read.
            var conceptos = RepositoryFactory.GetAll<Nomina>()
                .Where(n => n.Ficha.Id == fichaId && n.FechaInicio < fechaFin && n.FechaFin > fechaInicio)
                .Select(n => n.Conceptos)
                .FirstOrDefault();

            // With no payroll in the window, every caller gets 0.
            if (conceptos == null)
                return 0;

            // Only employer-contribution concepts whose code is the concept number are considered. If
            // none matches, the rate is 0.
            var concepto =
                conceptos.Where(
                    c =>
                        c is ConceptoAportacionEmpresa &&
                        ((ConceptoAportacionEmpresa)c).Codigo == ((int)conceptoEnum).ToString()).FirstOrDefault();

            if (concepto == null)
                return 0;

            var conceptoAport = concepto as ConceptoAportacionEmpresa;
            if (conceptoAport != null)
                return conceptoAport.Porcentaje;

            var conceptoSalarial = concepto as ConceptoSalarialNomina;
            if (conceptoSalarial != null && conceptoSalarial.IsPorcentaje)
                return conceptoSalarial.Cantidad;

            return 0;
        }

        public IList<FichaDto> GetFichas(int trabajadorId, DateTime periodo)
        {
            // Builds a whole-month window from any day of periodo. A day in February of a non-leap
            // year gives the 1st to the 28th. The window ends at midnight of that last day.
            var fechaInicio = new DateTime(periodo.Year, periodo.Month, 1);
            DateTime fechaFin = fechaInicio.AddMonths(1).AddDays(-1);
            // The bounds here are inclusive, unlike the IRPF lookup. A record whose end date is
            // the month's first day is still listed.
            return RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Id == trabajadorId)
                .SelectMany(t => t.Fichas)
                .Where(ficha => (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= fechaInicio))
                .ProjectedAsCollection<Ficha, FichaDto>();
        }

        /// <summary>
        /// Uses the same inclusive overlap test, but over an arbitrary range.
        /// </summary>
        public IList<FichaDto> GetFichas(int trabajadorId, DateTime fechaInicio, DateTime fechaFin)
        {
            // Each record whole (contract, IRPF data, variations): its callers, the working-day
            // record and the model 145, read them, which a listing projection leaves out.
            return RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.Id == trabajadorId)
                .SelectMany(t => t.Fichas)
                .Where(ficha => (ficha.DatosContrato.FechaAlta == null || ficha.DatosContrato.FechaAlta <= fechaFin) &&
                                (ficha.DatosContrato.FechaBaja == null || ficha.DatosContrato.FechaBaja >= fechaInicio))
                .ToList().Select(ficha => ficha.ProjectedAs<FichaDto>()).ToList();
        }
    }
}
