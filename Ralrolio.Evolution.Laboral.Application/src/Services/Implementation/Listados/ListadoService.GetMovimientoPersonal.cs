/*
 * Builds a monthly staff movement report for a company or one of its work centres. It loads the
 * matching workers with those of their contract records whose dates overlap the month. For each
 * record it counts and lists Alta, Baja and Excedencia dates that fall inside that month, each
 * kind only when its flag is set. It also counts workers with any overlapping record and reads the
 * company's minimum worker count.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// empresa must be non-null on both paths because its Id is read at the end, while centro
        /// may be null to report on the whole company.
        /// </summary>
        public MovimientoPersonalDto GetMovimientoPersonal(EmpresaLaboralListadoDto empresa, CentroListadoDto centro, DateTime periodo, bool altas, bool bajas, bool excedencias)
        {
            var ret = new MovimientoPersonalDto();
            ret.Lineas = new ObservableCollection<LineaMovimientoPersonalDto>();
            // Month bounds run from the first day at start of day to the last day at end of day; a
            // period in April gives the 1st through the 30th, since adding a month and going back
            // one day lands on the month's last day.
            var fechaInicio = new DateTime(periodo.Year, periodo.Month, 1).StartOfDay();
            var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();

            // With a centre, workers qualify when any record belongs to it, and only that centre's
            // records are kept; otherwise workers are filtered by company. In both branches a
            // record is kept when it has no FechaAlta or one on or before the month's end, and no
            // FechaBaja or one on or after its start. Records come ordered by Numero and workers
            // by CodigoTrabajador, and ToList runs the query once before the loop.
            var query = centro != null 
                ? RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id).Count() > 0).OrderBy(x => x.CodigoTrabajador).Select(t => new
                            {
                                t.Id,
                                t.Nombre,
                                t.Apellido,
                                t.SegundoApellido,
                                t.CodigoTrabajador,
                                Fichas = t.Fichas.Where(ficha => ficha.DatosIdentificacion.CentroTrabajo.Id == centro.Id && (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)).OrderBy(f => f.Numero).Select(f => new
                            {
                                FechaAlta = f.DatosContrato.FechaAlta,
                                FechaBaja = f.DatosContrato.FechaBaja,
                                FechaExcedencia = f.DatosContrato.FechaExcedencia
                            })
                            }).ToList()
                : RepositoryFactory.GetAll<Trabajador>().Where(trabajador => trabajador.Empresa.Empresa.Id == empresa.Id).OrderBy(x => x.CodigoTrabajador).Select(t => new
                {
                    t.Id,
                    t.Nombre,
                    t.Apellido,
                    t.SegundoApellido,
                    t.CodigoTrabajador,
                    Fichas = t.Fichas.Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)).OrderBy(f => f.Numero).Select(f => new
                    {
                        FechaAlta = f.DatosContrato.FechaAlta,
                        FechaBaja = f.DatosContrato.FechaBaja,
                        FechaExcedencia = f.DatosContrato.FechaExcedencia
                    })
                }).ToList();

            foreach (var trabajador in query)
            {
                // A worker adds one to TrabajadoresAlta however many overlapping records they
                // have; workers with none add nothing and produce no lines.
                if (trabajador.Fichas != null && trabajador.Fichas.Count() > 0)
                {
                    ret.TrabajadoresAlta = ret.TrabajadoresAlta + 1;
                    foreach (var ficha in trabajador.Fichas)
                    {
                        // A date counts when its year and month equal the period's, so one record
                        // can yield up to three lines, one per movement kind.
                        if (altas && ficha.FechaAlta.HasValue && ficha.FechaAlta.Value.Year == periodo.Year && ficha.FechaAlta.Value.Month == periodo.Month)
                        {
                            // Each counter rises together with its own added line, so while a flag
                            // is off neither the count nor the line for that kind appears.
                            ret.Altas = ret.Altas + 1;
                            var linea = new LineaMovimientoPersonalDto();
                            linea.Id = trabajador.Id;
                            // Gives "code - Apellido SegundoApellido, Nombre"; the same text is
                            // built for all three movement kinds.
                            linea.Trabajador = string.Format("{0} - {1} {2}, {3}", trabajador.CodigoTrabajador, trabajador.Apellido, trabajador.SegundoApellido, trabajador.Nombre);
                            // The movement label is passed through the resource provider, so the
                            // text shown depends on its translation.
                            linea.Movimiento = ResourceProviderFactory.TranslateLabel("Alta");
                            linea.Fecha = ficha.FechaAlta.Value.ToString("dd/MM/yyyy");
                            ret.Lineas.Add(linea);
                        }
                        if (bajas && ficha.FechaBaja.HasValue && ficha.FechaBaja.Value.Year == periodo.Year && ficha.FechaBaja.Value.Month == periodo.Month)
                        {
                            ret.Bajas = ret.Bajas + 1;
                            var linea = new LineaMovimientoPersonalDto();
                            linea.Id = trabajador.Id;
                            linea.Trabajador = string.Format("{0} - {1} {2}, {3}", trabajador.CodigoTrabajador, trabajador.Apellido, trabajador.SegundoApellido, trabajador.Nombre);
                            linea.Movimiento = ResourceProviderFactory.TranslateLabel("Baja");
                            linea.Fecha = ficha.FechaBaja.Value.ToString("dd/MM/yyyy");
                            ret.Lineas.Add(linea);
                        }
                        if (excedencias && ficha.FechaExcedencia.HasValue && ficha.FechaExcedencia.Value.Year == periodo.Year && ficha.FechaExcedencia.Value.Month == periodo.Month)
                        {
                            ret.Excedencias = ret.Excedencias + 1;
                            var linea = new LineaMovimientoPersonalDto();
                            linea.Id = trabajador.Id;
                            linea.Trabajador = string.Format("{0} - {1} {2}, {3}", trabajador.CodigoTrabajador, trabajador.Apellido, trabajador.SegundoApellido, trabajador.Nombre);
                            linea.Movimiento = ResourceProviderFactory.TranslateLabel("Excedencia");
                            linea.Fecha = ficha.FechaExcedencia.Value.ToString("dd/MM/yyyy");
                            ret.Lineas.Add(linea);
                        }
                    }
                }
            }

            // When no EmpresaLaboral matches, FirstOrDefault leaves the default value of
            // NumeroMinimoTrabajadores's type.
            ret.TrabajadoresMinimoAlta = RepositoryFactory.GetAll<EmpresaLaboral>().Where(e => e.Empresa.Id == empresa.Id).Select(e => e.NumeroMinimoTrabajadores).FirstOrDefault();
            return ret;
        }
    }
}
