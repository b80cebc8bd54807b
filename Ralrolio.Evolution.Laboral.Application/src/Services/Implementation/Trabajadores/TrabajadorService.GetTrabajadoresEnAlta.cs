/*
 * Finds the workers whose contract records (fichas) are in force during a date range, filtered by
 * centre, by company or by labour company, and gathers centre ids for a listing by company or
 * centre. Each query loads Trabajador entities from RepositoryFactory and keeps a worker when at
 * least one ficha has a FechaAlta on or before the range end and no FechaBaja, or one on or after
 * the range start. The kept entities are mapped with GetTrabajadorListFromEntityList. The two
 * month-based methods pass their company filter to one shared helper that works out the month's
 * bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using AutoMapper;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// Service TrabajadorService
    /// </summary>
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>,ITrabajadorService
    {
        /// <summary>
        /// A worker qualifies only when a single ficha is both at idCentro and overlaps the period,
        /// with both bounds inclusive; a ficha without FechaAlta never counts.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByCentro(int idCentro, DateTime periodoIni, DateTime periodoFin) 
        {
            var trabajadores = RepositoryFactory.GetAll<Trabajador > ()
                .Where(t => t.Fichas.Where(f =>                                                        
                                                 f.DatosIdentificacion.CentroTrabajo.Id == idCentro  &&                                                        
                                                 f.DatosContrato.FechaAlta.HasValue &&
                                                 f.DatosContrato.FechaAlta.Value <= periodoFin &&
                                                 (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja >= periodoIni)
                                            ).Count() > 0
                ).ToList();
            return GetTrabajadorListFromEntityList(trabajadores);
        }        

        /// <summary>
        /// Workers of the company with a record in force at some day of the month of periodo.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresEnAltaEnPeriodoByEmpresa(EmpresaDto empresa, DateTime periodo)
        {
            // The match is on the company reached through the worker's Empresa, so workers of
            // every labour company under that company are included.
            return GetTrabajadoresEnAltaEnMes(t => t.Empresa.Empresa.Id == empresa.Id, periodo);
        }

        /// <summary>
        /// Workers of the labour company with a record in force in the month of periodo;
        /// professionals are kept apart from workers, so none is listed.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresEnAltaNoProfesionalesByEmpresaLaboral(EmpresaLaboralDto empresaLaboral, DateTime periodo)
        {
            // Unlike the company overload, this compares the worker's own Empresa with the labour
            // company's id.
            return GetTrabajadoresEnAltaEnMes(t => t.Empresa.Id == empresaLaboral.Id, periodo);
        }

        /// <summary>
        /// The company filter is an expression, so it composes with the ficha filter in one chained
        /// Where before ToList runs the query.
        /// </summary>
        private IList<TrabajadorListDto> GetTrabajadoresEnAltaEnMes(Expression<Func<Trabajador, bool>> deLaEmpresa, DateTime periodo)
        {
            // For a periodo on the 15th of a 30-day month, inicio is the 1st and fin is the 30th,
            // both at midnight.
            var inicio = new DateTime(periodo.Year, periodo.Month, 1);
            var fin = inicio.AddMonths(1).AddDays(-1);
            // The ficha test matches the centre-based query but has no centre condition; a missing
            // FechaBaja counts as still in force.
            var trabajadores = RepositoryFactory.GetAll<Trabajador>().Where(deLaEmpresa)
                .Where(t => t.Fichas.Any(f => f.DatosContrato.FechaAlta.HasValue &&
                                              f.DatosContrato.FechaAlta.Value <= fin &&
                                              (!f.DatosContrato.FechaBaja.HasValue || f.DatosContrato.FechaBaja >= inicio)))
                .ToList();
            return GetTrabajadorListFromEntityList(trabajadores);
        }

        /// <summary>
        /// Obtener trabajadores por empresa/centro
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresByEmpresaCentro(BaseDto empresa, BaseDto centro, DateTime? PeriodoAMostrar = null,bool mostrarSoloUltimaFicha = true)
        {
            // The branches are tried in order: a given centre wins, no company and no centre means
            // every centre, and a company alone means its labour company's centres.
            var listCentros = new List<int>();
           
            if (centro != null) listCentros.Add(centro.Id);
            else if (empresa == null && centro == null) listCentros = RepositoryFactory.GetAll<Centro>().Select(c => c.Id).ToList();
            else if (empresa != null && centro == null)
            {
                // Only the first labour company linked to the company is used; if none exists,
                // listCentros stays empty.
                var centroAndCentros = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == empresa.Id)
                    .Select(e => new { MainCentroId = e.MainCentro.Id, Centros = e.Centros.Select(c => c.Id) }).FirstOrDefault();
                if (centroAndCentros != null)
                {
                    // The main centre goes first, followed by the labour company's other centres.
                    listCentros.Add(centroAndCentros.MainCentroId);
                    listCentros.AddRange(centroAndCentros.Centros);
                }
            }
            // A centre without a company is taken by the first branch, so only that centre is
            // passed on.
            return GetListadoFichasTrabajadores(PeriodoAMostrar, listCentros, mostrarSoloUltimaFicha);
        }

    

    }
}
