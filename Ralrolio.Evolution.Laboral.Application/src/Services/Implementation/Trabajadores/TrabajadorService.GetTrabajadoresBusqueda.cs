/*
 * Finds a company's workers by work center, year and free text, and turns worker entities into
 * list rows. GetTrabajadoresBusqueda applies the center and year filters in the repository query
 * and loads only the identity columns. It then applies the text filter in memory, normalizing
 * every value with limpiarCadenaParaBusqueda. GetTrabajadorListFromEntityList reads the
 * TrabajadoresConBonificacion flag to choose between one row per worker and one row per bonus of
 * the worker's active ficha.
 */
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using System.Linq.Expressions;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<
            Trabajador,
            TrabajadorDto,
            TrabajadorListDto>,
            ITrabajadorService
    {

        /// <summary>
        /// A zero centroId or ejercicio switches that filter off, and a null or empty busqueda
        /// keeps every worker that passes the query.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresBusqueda(int empresaLaboralId, int centroId, int ejercicio, string busqueda = null)
        {

            IList<TrabajadorListDto> result = new List<TrabajadorListDto>();

            // A worker qualifies when at least one of its fichas matches. A missing alta or baja
            // date leaves that side of the year range open. With ejercicio 2020, alta 2018 and
            // baja 2020 qualify, but baja 2019 does not.
            var queryable = RepositoryFactory.GetAll<Trabajador>()
                .Where(t => t.EmpresaId == empresaLaboralId && t.Fichas.Select(d => new { d.DatosIdentificacion, d.DatosContrato })
                                                                        .Where(d => (centroId == 0 || d.DatosIdentificacion.CentroTrabajo.Id == centroId)
                                                                            && (ejercicio == 0 ||
                                                                            ((!d.DatosContrato.FechaAlta.HasValue || d.DatosContrato.FechaAlta.Value.Year <= ejercicio)
                                                                                && (!d.DatosContrato.FechaBaja.HasValue || d.DatosContrato.FechaBaja.Value.Year >= ejercicio)))).Count() > 0);

            // ToList runs the query here and loads only these six columns, so the text filter
            // below works on plain values.
            var trabajadorSummaries = queryable
                .Select(t => new { t.Id, t.CodigoTrabajador, t.NifCif, t.Nombre, t.Apellido, t.SegundoApellido })
                .ToList();
                                              
            foreach (var summary in trabajadorSummaries)
            {

                // The normalized fields are joined into one string, so a search can span fields.
                // For Nombre "Ana" and Apellido "Ruiz", the search "Ana Ruiz" becomes "anaruiz"
                // and is found inside the joined text.
                if (string.IsNullOrEmpty(busqueda) || (limpiarCadenaParaBusqueda(summary.CodigoTrabajador)
                    + limpiarCadenaParaBusqueda(summary.NifCif) + limpiarCadenaParaBusqueda(summary.Nombre)
                    + limpiarCadenaParaBusqueda(summary.Apellido) + limpiarCadenaParaBusqueda(summary.SegundoApellido)).Contains(limpiarCadenaParaBusqueda(busqueda)))
                    result.Add(new TrabajadorListDto
                    {
                        Id = summary.Id,
                        NifCif = summary.NifCif,
                        CodigoTrabajador = summary.CodigoTrabajador,
                        Nombre = summary.Nombre,
                        Apellido = summary.Apellido,
                        SegundoApellido = summary.SegundoApellido
                    });
            }

            return result;
        }

        private string limpiarCadenaParaBusqueda(string cadena)
        {
            // Null or empty input becomes an empty string, so the concatenation above never meets
            // null.
            if (string.IsNullOrEmpty(cadena))
                return string.Empty;
            // ToLower uses the current culture and does not strip accents. Spaces are removed
            // everywhere, so "  Ana María " becomes "anamaría".
            return cadena.ToLower().Trim().Replace(" ", "");
        }

        #region Métodos Privados

        private IList<TrabajadorListDto> GetTrabajadorListFromEntityList(IList<Trabajador> trabajadores)
        {

            IList<TrabajadorListDto> result = new List<TrabajadorListDto>();

            // With the flag on, a worker with bonuses on its active ficha produces one row per
            // bonus, each repeating the worker's data.
            if (TrabajadoresConBonificacion)
            {
                foreach (var item in trabajadores)
                {
                    var trabajador = item;


                        // The active ficha is looked up at the current UTC time for both date
                        // arguments.
                        var fichaActiva = trabajador.FichaActiva(DateTime.UtcNow, DateTime.UtcNow, false);
                        if(fichaActiva == null || fichaActiva.DatosContrato == null || fichaActiva.DatosContrato.Bonificaciones == null || fichaActiva.DatosContrato.Bonificaciones.Count <= 0)
                        {
                            // Workers without an active ficha, contract or bonuses get one row
                            // from ProjectedAs, not from GetTrabajadorListFromEntity.
                            result.Add(trabajador.ProjectedAs<TrabajadorListDto>(TypeAdapter));
                        }
                        else
                        {
                            foreach(var bonificacion in fichaActiva.DatosContrato.Bonificaciones)
                            {
                                // A base row is built for each bonus and then filled with that
                                // bonus's columns.
                                var trabListDto = GetTrabajadorListFromEntity(trabajador);
                                trabListDto.Bonificacion = bonificacion.ToString();
                                trabListDto.BonificacionImporte = GetImporteBonificacionFormated(bonificacion);
                                // Dates are written as dd/MM/yyyy, and a missing date becomes an
                                // empty string.
                                trabListDto.BonificacionFechaConcesion = bonificacion.FechaConcesion.HasValue ? bonificacion.FechaConcesion.Value.ToString("dd/MM/yyyy"): string.Empty;
                                trabListDto.BonificacionFechaVencimiento = bonificacion.FechaVencimiento.HasValue ? bonificacion.FechaVencimiento.Value.ToString("dd/MM/yyyy") : string.Empty;
                                trabListDto.BonificacionFechaInicioSuspension = bonificacion.InicioSuspension.HasValue ? bonificacion.InicioSuspension.Value.ToString("dd/MM/yyyy") : string.Empty;
                                trabListDto.BonificacionFechaFinSuspension = bonificacion.FinSuspension.HasValue ? bonificacion.FinSuspension.Value.ToString("dd/MM/yyyy") : string.Empty;
                                result.Add(trabListDto);
                            }

                        }
                    

                }
            }
            else
            {
                // With the flag off, each worker yields exactly one row with no bonus columns
                // filled here.
                foreach (var item in trabajadores)
                {
                    var trabajador = item;
                    var trabListDto = GetTrabajadorListFromEntity(trabajador);
                    result.Add(trabListDto);
                }
            }

            return result;

        }

        #endregion



    }
}
