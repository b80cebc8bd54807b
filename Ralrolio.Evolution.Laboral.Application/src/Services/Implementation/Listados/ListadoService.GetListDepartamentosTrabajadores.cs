/*
 * Averages each worker's daily department participation over a date range, and also offers a bank
 * BIC lookup and a string-to-decimal helper. For each worker id, the listing loads that worker's
 * records with their department assignments. It walks the range one day at a time and adds an
 * entry for every assignment active on that day. It then collapses those entries into one row per
 * department, whose percentage is the summed daily participation divided by the number of days in
 * the range. Workers with no active assignment in the range add no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {        

        /// <summary>
        /// Listado de departamentos de un conjunto de trabajadores
        /// </summary>
        /// <param name="idTrabajadores">Ids de los trabajadores</param>
        /// <param name="periodoIni">Inicio del periodo a calcular</param>
        /// <param name="periodoFin">Fin del periodo a calcular</param>
        /// <returns>List&lt;DepartamentoTrabajadorListDto&gt;</returns>
        public IList<DepartamentoTrabajadorListDto> GetListDepartamentosTrabajadores(IList<int> idTrabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            // The start is cut to midnight so that whole calendar days are counted and compared.
            var iniAux = new DateTime(periodoIni.Year, periodoIni.Month, periodoIni.Day);
            var fin = periodoFin.EndOfDay();
            // Day count used as the divisor for the average. If fin falls late on the last day,
            // e.g. 1 Jan 00:00 to 31 Jan 23:59, Days is 30 and ndias is 31.
            var ndias = (fin - iniAux).Days + 1;
            var resultado = new List<DepartamentoTrabajadorListDto>();
            List<DepartamentoTrabajadorListDto> departamentos;
            foreach (int idTrabajador in idTrabajadores)
            {
                departamentos = new List<DepartamentoTrabajadorListDto>();
                // One query per worker, materialised with ToList, so the later filtering of each
                // record's Departamentos runs in memory.
                var fichas = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id == idTrabajador).SelectMany(t => t.Fichas.Select(f => new { idFicha = f.Id, Centro = f.DatosIdentificacion.CentroTrabajo, f.DatosContrato.FechaAlta, f.DatosContrato.FechaBaja, f.Departamentos })).ToList();
                foreach (var ficha in fichas)
                {
                    
                    // Counts one step per calendar day from iniAux while the day is still before
                    // fin. The same day is scanned once for each record, so overlapping records
                    // add their assignments more than once.
                    for (var dia = iniAux; fin > dia; dia = dia.AddDays(1))
                    {
                        // Keeps an assignment on this day when its start is missing or on or
                        // before the day, and its end is missing or on or after the day.
                        foreach (var dep in ficha.Departamentos.Where(d => (!d.FechaInicio.HasValue || d.FechaInicio.Value.Date <= dia.Date) && (!d.FechaFin.HasValue || d.FechaFin.Value.Date >= dia.Date)))
                        {
                            var departamento = new DepartamentoTrabajadorListDto
                            {
                                PorcentajeParticipacion = dep.Participacion,
                                IdTrabajador = idTrabajador,
                                IdCentro = ficha.Centro == null ? 0 : ficha.Centro.Id,
                                IdDepartamento = dep.Departamento.Id,
                                CodigoDepartamento = dep.Departamento.Codigo,
                                NombreDepartamento = dep.Departamento.Descripcion
                            };
                            departamentos.Add(departamento);
                        }
                    }
                }

                // With no daily entries, this worker adds nothing to the result.
                if (departamentos.Count > 0)
                {
                    foreach (var idDepartamento in departamentos.Select(r => r.IdDepartamento).Distinct())
                    {
                        // Code and name come from the first daily entry for the department.
                        var dep = departamentos.Where(r => r.IdDepartamento == idDepartamento).FirstOrDefault();
                        // Turns daily entries into a period average. For example, 50% on 10 of 31
                        // days gives 500 / 31 = 16.13 after rounding to two decimals.
                        var totalPorcentaje = departamentos.Where(r => r.IdDepartamento == idDepartamento).Sum(r => r.PorcentajeParticipacion)/ndias;
                        var dto = new DepartamentoTrabajadorListDto();
                        dto.PorcentajeParticipacion = Math.Round(totalPorcentaje, 2);
                        dto.IdTrabajador = idTrabajador;
                        // When several centres appear for one department, the centre of the first
                        // daily entry is kept.
                        dto.IdCentro = departamentos.Where(r => r.IdDepartamento == idDepartamento).Select(r=>r.IdCentro).FirstOrDefault();
                        dto.IdDepartamento = idDepartamento;
                        dto.CodigoDepartamento = dep.CodigoDepartamento;
                        dto.NombreDepartamento = dep.NombreDepartamento;
                        resultado.Add(dto);
                    }
                }
            } //END FOREACH 

            return resultado;
        }        

        /// <summary>
        /// Obtiene el BIC de la entidad bancaria a partir del codigo
        /// </summary>
        /// <param name="codigoEntidad">Codigo de entidad</param>
        /// <returns>BIC de la entidad bancaria</returns>
        public string GetBICFromCodigoEntidad(string codigoEntidad)
        {
            // Takes the BIC of the first bank whose code equals the given one exactly.
            var result = RepositoryFactory.GetAll<Banco>().Where(b => b.Codigo.Equals(codigoEntidad)).Select(b => b.SWIFTBIC).FirstOrDefault();
            // Returns an empty string both when no bank matches and when the matching bank has no
            // BIC.
            return result == null ? string.Empty : result;
        }        

        #region Métodos privados

        /// <summary>
        /// String a decimal
        /// </summary>
        /// <param name="entrada">String</param>
        /// <returns>decimal</returns>
        private decimal String2Decimal(string entrada)
        {
            try
            {
                // Null or empty input yields zero without attempting a parse.
                if (string.IsNullOrEmpty(entrada))
                    return new decimal(0);
                else
                    return decimal.Parse(entrada);
            }
            catch (Exception)
            {
                // Any parse failure, such as bad format or overflow, also yields zero, so callers
                // cannot tell it apart from a real zero.
                return new decimal(0);
            }
        }
        #endregion
    }
}
