/*
 * Assigns a company agreement (ConvenioEmpresa) to a list of workers' fichas and copies category
 * data onto a ficha. AsignacionConvenioYCategorias looks up the agreement and then either
 * duplicates each ficha at a given date or takes the path that keeps the same ficha. When
 * duplicating, each old ficha is closed the day before the date and saved. It is then cloned, and
 * the clone is updated through ActualizarFicha. Open IT periods are split between the two fichas,
 * and the clone is attached to its worker and saved. The seniority and working-hours helpers
 * overwrite ficha fields with values from the category, and the hours fall back to the work
 * centre's latest calendar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Auxiliar;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class ConvenioService : BaseService<ConvenioMaestro, ConvenioMaestroDto, ConvenioListDto>, IConvenioService
    {
        #region Métodos privados

        /// <summary>
        /// Does nothing unless the flag is set. Otherwise it replaces the ficha's seniority
        /// settings and lines with the category's. Old lines are removed from the list and also
        /// deleted in the repository. The new lines come from TrabajadorService.CloneAntiguedad
        /// rather than being the category's own line objects.
        /// </summary>
        private void ActualizarDatosAntiguedadTrabajador(bool actualizarDatosAntiguedadTrabajador, Categoria categoriaConvenioCentro, Ficha ficha)
        {
            if (!actualizarDatosAntiguedadTrabajador) return;

            var datosAntiguedad = categoriaConvenioCentro.DatosAntiguedad;
            // When the attached seniority data has Id 0, it is re-read from the repository by
            // category Id. That query can yield null, which the next check handles by leaving the
            // ficha unchanged.
            if (datosAntiguedad.Id == 0)
            {
                datosAntiguedad = RepositoryFactory.GetAll<Categoria>().Where<Categoria>(c => c.Id == categoriaConvenioCentro.Id).Select<Categoria, DatosAntiguedad>(c => c.DatosAntiguedad).FirstOrDefault<DatosAntiguedad>();
            }
            if(datosAntiguedad == null) return;

            if (ficha.DatosAntiguedad == null) ficha.DatosAntiguedad = TrabajadorFactory.CreateDatosAntiguedad();

            ficha.DatosAntiguedad.AplicarDeFormaAutomatica = datosAntiguedad.AplicarDeFormaAutomatica;
            ficha.DatosAntiguedad.PeriodoCambioAntiguedad = datosAntiguedad.PeriodoCambioAntiguedad;
            if (ficha.DatosAntiguedad.Lineas == null) ficha.DatosAntiguedad.Lineas = new List<LineaAntiguedadCategoria>();

            // The ids are copied into a separate list first, because removing items from Lineas
            // while enumerating it directly would throw.
            var idsBorrar = ficha.DatosAntiguedad.Lineas.Select(l => l.Id).ToList();
            foreach (var idBorrar in idsBorrar)
            {
                var lineaSeleccionada = ficha.DatosAntiguedad.Lineas.Where(x => x.Id == idBorrar).FirstOrDefault<LineaAntiguedadCategoria>();
                if (lineaSeleccionada != null)
                {
                    // The line is removed from the collection and deleted by id in the same step,
                    // so the ficha and the store stay in step.
                    ficha.DatosAntiguedad.Lineas.Remove(lineaSeleccionada);
                    RepositoryFactory.Delete<LineaAntiguedadCategoria>(idBorrar);
                }
            }

            var datosAntiguedadSeleccionado = TrabajadorService.CloneAntiguedad(datosAntiguedad);
            foreach (var lineaAntiguedadSeleccionada in datosAntiguedadSeleccionado.Lineas)
            {
                ficha.DatosAntiguedad.Lineas.Add(lineaAntiguedadSeleccionada);
            }
        }

        #endregion Métodos privados

        #region Métodos públicos

        /// <summary>
        /// Recomputes contract working hours only when updating is requested and keeping worker
        /// data not given by the category is off. Daily hours and weekly days come from the
        /// category when set. Otherwise they come from the centre calendar with the highest
        /// Calendario.Anyo. If either value is missing or not positive, nothing is written.
        /// </summary>
        public void ActualizarDatosJornadaHabitualTrabajador(Categoria categoriaConvenioCentro, Ficha ficha,
            bool actualizarDatosJornadaHabitualTrabajador = true, bool mantenerDatosTrabajadorNoInformadosCategoria = false)
        {
            if (actualizarDatosJornadaHabitualTrabajador && !mantenerDatosTrabajadorNoInformadosCategoria)
            {
                var ultimoCalendario = ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.OrderByDescending(x => x.Calendario.Anyo).FirstOrDefault();

                var horasTrabajoDia = (categoriaConvenioCentro != null && categoriaConvenioCentro.HorasTrabajo != null)
                    ? (decimal?) categoriaConvenioCentro.HorasTrabajo.Value
                    : (ultimoCalendario == null ? (decimal?) null : (decimal?) ultimoCalendario.HorasTrabajo);

                var diasTrabajoSemana = (categoriaConvenioCentro != null && categoriaConvenioCentro.DiasTrabajo != null)
                    ? (int?)categoriaConvenioCentro.DiasTrabajo.Value
                    : (ultimoCalendario == null ? (int?) null : (int?)ultimoCalendario.DiasTrabajo);

                if (diasTrabajoSemana != null && diasTrabajoSemana > 0 && horasTrabajoDia != null && horasTrabajoDia > 0)
                {
                    // A part-time coefficient scales daily hours by coefficient/1000. For example,
                    // 8 hours with coefficient 500 gives 8 × 500 / 1000 = 4 hours a day. Weekly
                    // hours are still 8 × 5 = 40 for 5 days, because they use the unscaled daily
                    // value.
                    if (ficha.DatosContrato.CoeficienteTiempoParcial != null && ficha.DatosContrato.CoeficienteTiempoParcial > 0)
                    {
                        ficha.DatosContrato.HorasTrabajoDia = (horasTrabajoDia * ficha.DatosContrato.CoeficienteTiempoParcial) / 1000;
                        ficha.DatosContrato.DiasTrabajoSemana = diasTrabajoSemana;
                        ficha.DatosContrato.HorasTrabajoSemana = horasTrabajoDia*diasTrabajoSemana;    
                    }
                    else
                    {
                        ficha.DatosContrato.HorasTrabajoDia = horasTrabajoDia;
                        ficha.DatosContrato.DiasTrabajoSemana = diasTrabajoSemana;
                        ficha.DatosContrato.HorasTrabajoSemana = horasTrabajoDia*diasTrabajoSemana;
                    }

                    // Presence hours are refreshed from the values just written, in both the
                    // part-time and full-time cases.
                    ficha.DatosContrato.ActualizarHorasDePresencia(ficha.DatosContrato.HorasTrabajoDia.Safe(), ficha.DatosContrato.DiasTrabajoSemana.Safe());
                }
            }
        }

        /// <summary>
        /// Builds a four-column result grid (code, worker, ficha number, warning) and applies the
        /// agreement whose id is convenioAAsignar.Id. If no ConvenioEmpresa has that id, the grid
        /// is returned with no lines. Only the duplicating path adds warning lines.
        /// </summary>
        public ResultadoCalculoDto AsignacionConvenioYCategorias(EmpresaLaboralListDto empresa, CentroListDto centro,
           ConvenioDto convenioAAsignar, CategoriaDto categoriaAAsignar, bool duplicarFicha,
           DateTime? fechaAltaFichaDuplicada, IList<TrabajadorListDto> trabajadores, bool mantenerImportesMayorCuantia,
           bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            ResultadoCalculoDto resultado = new ResultadoCalculoDto
            {
                Columna01Tamanyo = 80,
                Columna01Titulo = "Código",
                Columna01Visible = true,
                Columna02Tamanyo = 450,
                Columna02Titulo = "Trabajador",
                Columna02Visible = true,
                Columna03Tamanyo = 60,
                Columna03Titulo = "Ficha",
                Columna03Visible = true,
                Columna04Tamanyo = 300,
                Columna04Titulo = "Aviso",
                Columna04Visible = true,
            };

            var convenioEmpresa = RepositoryFactory.GetById<ConvenioEmpresa>(convenioAAsignar.Id);
            if (convenioEmpresa != null)
            {
                // Duplication needs both the flag and a date. If the flag is set but no date is
                // given, the call falls through to the path without duplication.
                if (duplicarFicha && fechaAltaFichaDuplicada.HasValue)
                {
                    AsignarConvenioCategoriaDuplicandoFicha(trabajadores, convenioEmpresa, fechaAltaFichaDuplicada.Value, resultado,
                        mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                }
                else
                {
                    AsignarConvenioCategoriaSinDuplicarFicha(trabajadores, convenioEmpresa,
                        mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                }
            }

            return resultado;
        }

        #endregion Métodos públicos

        #region Métodos privados

        /// <summary>
        /// For each selected ficha, closes it on the day before fecha and creates a new ficha that
        /// starts at fecha under the agreement. Fichas whose dates prevent the split get a warning
        /// line and are left as they are.
        /// </summary>
        private void AsignarConvenioCategoriaDuplicandoFicha(IList<TrabajadorListDto> trabajadores, ConvenioEmpresa convenioEmpresa, DateTime fecha,
            ResultadoCalculoDto resultado, bool mantenerImportesMayorCuantia, bool mantenerDatosTrabajadoresNoInformadosCategoria, bool actualizarDatosNoInformadosTrabajador)
        {
            var idsFichas = trabajadores.Select(x => x.IdFicha).ToList();

            // All fichas are loaded in one query. Requested ids that match no ficha simply produce
            // no iteration.
            IList<Ficha> fichas = RepositoryFactory.GetAll<Ficha>().Where(x => idsFichas.Any(y => y == x.Id)).ToList();

            foreach (var ficha in fichas)
            {
                // Finds the DTO again to get the worker id and display data. If two DTOs carry the
                // same ficha id, the first one wins.
                var trabajadorSeleccionado = trabajadores.Where<TrabajadorListDto>(x => x.IdFicha == ficha.Id).FirstOrDefault<TrabajadorListDto>();
                if (trabajadorSeleccionado != null)
                {
                    // An open ficha that started before fecha is closed at the end of the previous
                    // day, so a fecha on day D gives a FechaBaja at the end of D-1. This branch
                    // reads FechaAlta.Value, so an open ficha must have a start date.
                    if (ficha.DatosContrato.FechaBaja == null && ficha.DatosContrato.FechaAlta.Value < fecha)
                        ficha.DatosContrato.FechaBaja = fecha.AddDays(-1).EndOfDay();
                    else if (ficha.DatosContrato.FechaBaja != null && ficha.DatosContrato.FechaBaja.Value.EndOfDay() > fecha.EndOfDay())
                    {
                        // The ficha already ends after fecha's day, so no split is possible. The
                        // warning is recorded and the ficha is not saved.
                        resultado.Lineas.Add(new LineaResultadoCalculoDto
                        {
                            Columna01 = trabajadorSeleccionado.CodigoTrabajador,
                            Columna02 = $"{trabajadorSeleccionado.Nombre} {trabajadorSeleccionado.Apellido} {trabajadorSeleccionado.SegundoApellido}".Trim(),
                            Columna03 = ficha.Numero.ToString(),
                            Columna04 = "La fecha de baja es posterior a la fecha indicada, por lo que no se ha podido duplicar la ficha",
                        });
                        continue;
                    }
                    else if (ficha.DatosContrato.FechaAlta != null && ficha.DatosContrato.FechaAlta.Value.EndOfDay() >= fecha.EndOfDay())
                    {
                        // The ficha starts on or after fecha, compared by whole day, so the copy
                        // would not start later than the original. A ficha that already ended on
                        // or before fecha and started earlier passes these checks, keeps its
                        // FechaBaja and is duplicated.
                        resultado.Lineas.Add(new LineaResultadoCalculoDto
                        {
                            Columna01 = trabajadorSeleccionado.CodigoTrabajador,
                            Columna02 = $"{trabajadorSeleccionado.Nombre} {trabajadorSeleccionado.Apellido} {trabajadorSeleccionado.SegundoApellido}".Trim(),
                            Columna03 = ficha.Numero.ToString(),
                            Columna04 = "La fecha de alta es igual o posterior a la fecha indicada, por lo que no se ha podido duplicar la ficha",
                        });
                        continue;
                    }
                    else if (ficha.DatosContrato.FechaBaja == null) ficha.DatosContrato.FechaBaja = fecha.AddDays(-1).EndOfDay();

                    // The old ficha is saved with its end date before it is cloned.
                    RepositoryFactory.SaveOrUpdate<Ficha>(ficha);

                    var trabajador = RepositoryFactory.GetById<Trabajador>(trabajadorSeleccionado.Id);
                    var newFicha = TrabajadorService.CloneFicha(ficha, trabajador, true);
                    newFicha.RazonDuplicacion = RazonDuplicacionEnum.VariacionCondicionesContrato;
                    // The copy gets a number one above the clone's, starts at the beginning of
                    // fecha's day, and has no end date.
                    newFicha.Numero = newFicha.Numero + 1;
                    newFicha.DatosContrato.FechaAlta = fecha.StartOfDay();
                    newFicha.DatosContrato.FechaBaja = null;

                    // ActualizarFicha applies the agreement to the copy. The IT split after it
                    // relies on the old ficha's FechaBaja that was set above.
                    ActualizarFicha(convenioEmpresa, newFicha, trabajadorSeleccionado, mantenerImportesMayorCuantia, mantenerDatosTrabajadoresNoInformadosCategoria, actualizarDatosNoInformadosTrabajador);
                    ActualizarIncidenciasITFichaAnterior(ficha, newFicha);
                    // The copy reaches the store by saving its worker after AddFicha.
                    trabajador.AddFicha(newFicha);
                    RepositoryFactory.SaveOrUpdate<Trabajador>(trabajador);
                }
            }
        }

        /// <summary>
        /// Only IT periods whose own FechaBaja falls in the same year and month as the contract's
        /// FechaBaja are considered. Periods starting in earlier months are left as they are, even
        /// if they are still open. Nothing happens when the old ficha has no end date.
        /// </summary>
        private void ActualizarIncidenciasITFichaAnterior(Ficha ficha, Ficha newFicha)
        {
            if (ficha != null && ficha.Variaciones != null && ficha.DatosContrato != null && ficha.DatosContrato.FechaBaja != null)
            {
                foreach (var itActual in ficha.Variaciones.OfType<VariacionPeriodoIT>())
                {
                    if (itActual.FechaBaja.Year == ficha.DatosContrato.FechaBaja.Value.Year &&
                        itActual.FechaBaja.Month == ficha.DatosContrato.FechaBaja.Value.Month)
                    {
                        // An open IT period is copied to the new ficha, and the original is closed
                        // at the contract end date.
                        if (!itActual.FechaAlta.HasValue)
                        {
                            var itNuevo = TrabajadorFactory.CreateVariacionPeriodoIT(itActual, true);
                            newFicha.AddVariacion(itNuevo);
                            itActual.FechaAlta = ficha.DatosContrato.FechaBaja.Value;
                        }
                        else if (itActual.FechaAlta.Value.EndOfDay() > ficha.DatosContrato.FechaBaja.Value.EndOfDay())
                        {
                            var itNuevo = TrabajadorFactory.CreateVariacionPeriodoIT(itActual, true);
                            itNuevo.FechaAlta = itActual.FechaAlta;
                            itActual.FechaAlta = ficha.DatosContrato.FechaBaja.Value;
                            newFicha.AddVariacion(itNuevo);
                        }
                    }
                }
            }
        }

        #endregion Métodos privados
    }
}
