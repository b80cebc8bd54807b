/*
 * Lists the workers of one work centre that are eligible for the arrears calculation, optionally
 * narrowed by a search text. The centre's calculation condition with code 11 must be applied;
 * otherwise a message box is shown and an empty list is returned. Eligible workers are then
 * queried in the repository: they need at least one record at the centre, without an applied code
 * "16" condition, and with contract dates covering the year. Six fields are projected, loaded,
 * filtered in memory by the search text and copied into list DTOs.
 */
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Trabajador = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Trabajador;
using System.Collections.Generic;
using System;
using Ralrolio.Core.Presentation.Helpers;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region ITrabajadorService
        /// <summary>
        /// A centroId of zero or less skips all queries and returns an empty list, with no message
        /// shown.
        /// </summary>
        public IList<TrabajadorListDto> GetTrabajadoresAtrasos(int empresaId, int centroId, int ejercicio,string busqueda = null)
        {
            var lstTrabajadores = new List<TrabajadorListDto>();

            if (centroId > 0)
            {
                // VALORAMOS SI EL CENTRO TIENE LA OPCION DE CALCULAR ATRASOS ACTIVADA
                var chkApply = RepositoryFactory.GetAll<Centro>().Where(c => c.Id == centroId)
                    .Select(c => c.CondicionesCalculo.Where(
                        x => x.CondicionCalculo != null && x.CondicionCalculo.Codigo == 11)
                        .FirstOrDefault<CondicionCalculoEmpresa>()).FirstOrDefault();
                // The centre is refused both when it has no code 11 condition and when that
                // condition is not applied.
                if (chkApply == null || chkApply.IsApplied == false)
                {
                    DisplayMessagesHelper.ShowMessageBox(string.Empty, "El centro tiene desactivada la opción de cálculo de atrasos.");
                    return lstTrabajadores;
                }

                // The query is deferred until ToList. A worker qualifies if any one of their
                // records passes all three tests, so another record at a different centre or an
                // excluded record does not remove them. An Exclusion whose IsApplied is null
                // counts as not excluded.
                var lstAux =
                    RepositoryFactory.GetAll<Trabajador>()
                        .Where(t => t.Fichas.Select(f => new
                            {
                                DatosIdentificacion = f.DatosIdentificacion,
                                DatosContrato = f.DatosContrato,
                                Exclusion =
                                    f.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Where(
                                        x =>
                                            x.CondicionCalculo != null &&
                                            x.CondicionCalculo.Codigo.Equals("16")
                                            ).FirstOrDefault()
                            }
                                ).Where(d =>
                                            (
                                                d.Exclusion == null ||
                                                !d.Exclusion.IsApplied.HasValue ||
                                                !d.Exclusion.IsApplied.Value
                                            )
                                            &&
                                            d.DatosIdentificacion.CentroTrabajo.Id == centroId
                                            &&
                                            (
                                                ejercicio == 0 ||
                                                (
                                                    (!d.DatosContrato.FechaAlta.HasValue
                                                     || d.DatosContrato.FechaAlta.Value.Year <= ejercicio)
                                                    &&
                                                    (!d.DatosContrato.FechaBaja.HasValue
                                                     || d.DatosContrato.FechaBaja.Value.Year >= ejercicio)
                                                )
                                            )
                                ).Count() > 0)
                            .Select(d => new
                            {
                                d.Id,
                                d.CodigoTrabajador,
                                d.NifCif,
                                d.Nombre,
                                d.Apellido,
                                d.SegundoApellido
                            });

                // The search filter runs in memory because limpiarCadenaParaBusqueda is a C#
                // method applied to the loaded rows.
                foreach (var aux in lstAux.ToList())
                {
                    // A null or empty busqueda keeps every row. Otherwise the cleaned fields are
                    // joined with no separator, so a match may span two fields, such as the end of
                    // Nombre and the start of Apellido. string.Contains compares ordinally.
                    if (string.IsNullOrEmpty(busqueda) ||
                        (limpiarCadenaParaBusqueda(aux.CodigoTrabajador) + limpiarCadenaParaBusqueda(aux.NifCif) + limpiarCadenaParaBusqueda(aux.Nombre) + limpiarCadenaParaBusqueda(aux.Apellido) + limpiarCadenaParaBusqueda(aux.SegundoApellido)).Contains(limpiarCadenaParaBusqueda(busqueda)))
                        lstTrabajadores.Add(new TrabajadorListDto
                        {
                            Id = aux.Id,
                            NifCif = aux.NifCif,
                            CodigoTrabajador = aux.CodigoTrabajador,
                            Nombre = aux.Nombre,
                            Apellido = aux.Apellido,
                            SegundoApellido = aux.SegundoApellido
                        });
                }
            }
            // If no worker passes the filters, the list comes back empty, never null.
            return lstTrabajadores;
        }
        #endregion
    }
}
