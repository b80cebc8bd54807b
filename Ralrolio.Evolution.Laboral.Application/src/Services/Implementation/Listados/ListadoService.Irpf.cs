/*
 * Builds IRPF listings for a set of workers: Modelo145 records taken from each worker's last ficha
 * in the current month, a table of monthly IRPF percentages per ficha for a given year, and the
 * list of regularization causes. The Modelo145 path spreads descendants and ascendants over up to
 * three records once a worker has more than four descendants or more than two ascendants. The
 * percentage path finds each worker's fichas that overlap the year and looks up the accumulated
 * IRPF for each of the twelve months. The methods draw on the shared service members
 * TrabajadorService, RepositoryFactory, DatosIrpfFactory and TypeAdapter.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Irpf;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region DI

        #endregion

        /// <summary>
        /// Adds one to three Modelo145Dto per worker that has a ficha in the current calendar
        /// month; workers without one add nothing, and an empty input gives an empty list.
        /// </summary>
        public IList<Modelo145Dto> GetModelos145(IList<TrabajadorListadoDto> trabajadores)
        {
            var modelos = new List<Modelo145Dto>();
            // The range runs from the first of the current month to its last day, e.g. a leap-year
            // February gives the 1st to the 29th, because adding a month and going back one day
            // lands on the month's last day.
            var fechaInicio = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).StartOfDay();
            var fechaFin = fechaInicio.AddMonths(1).AddDays(-1).EndOfDay();
            foreach (var item in trabajadores)
            {
                IList<FichaDto> fichas = TrabajadorService.GetFichas(item.Id, fechaInicio, fechaFin);
                FichaDto fichaAGenerar = null;
                // The last element of the returned list is used; a null or empty list leaves
                // fichaAGenerar null, so the worker is skipped.
                if (fichas != null && fichas.Count > 0)
                    fichaAGenerar = fichas[fichas.Count - 1];
                if (fichaAGenerar != null)
                {
                    bool generarDescendientes = false;
                    bool generarNuevoRegistroDescendientes = false;
                    bool generarAscendientes = false;
                    bool generarNuevoRegistroAscendientes = false;
                    // These copies keep the full lists in their original order, so the slices for
                    // the second and third records index into every descendant and ascendant.
                    var descendientes = fichaAGenerar.DatosIrpf.Descendientes.ToList();
                    var ascendientes = fichaAGenerar.DatosIrpf.Ascendientes.ToList();
                    #region Primer registro146_01
                    var datos = new TrabajadorDto
                    {
                        Nombre = item.Nombre,
                        Apellido = item.Apellido,
                        SegundoApellido = item.SegundoApellido,
                        NifCif = item.NifCif,
                        FechaNacimiento = item.FechaNacimiento,
                        Ficha = fichaAGenerar
                    };
                    // Only counts above four descendants or two ascendants call for a second
                    // record.
                    if (fichaAGenerar.DatosIrpf.Descendientes.Count > 4)
                    {
                        generarDescendientes = true;
                    }
                    if (fichaAGenerar.DatosIrpf.Ascendientes.Count > 2)
                    {
                        generarAscendientes = true;
                    }
                    // Every worker with a ficha gets this first record, whatever the counts.
                    modelos.Add(new Modelo145Dto(datos));
                    #endregion
                    #region Segundo registro 146-02
                    if (generarDescendientes || generarAscendientes)
                    {
                        var datos2 = new TrabajadorDto
                        {
                            Nombre = item.Nombre,
                            Apellido = item.Apellido,
                            SegundoApellido = item.SegundoApellido,
                            NifCif = item.NifCif,
                            FechaNacimiento = item.FechaNacimiento,
                            Ficha = fichaAGenerar
                        };
                        if (descendientes.Count > 4)
                        {
                            // Descendants from index 4 on go to the second record, and more than
                            // eight also requires a third; e.g. 10 descendants give the second
                            // record indices 4 to 9 and the third indices 8 and 9.
                            generarNuevoRegistroDescendientes = descendientes.Count > 8;
                            datos2.Ficha.DatosIrpf.Descendientes = new System.Collections.ObjectModel.ObservableCollection<DescendienteDto>(descendientes
                                .Where((x, index) => index > 3).ToList());
                        }
                        if (ascendientes.Count > 2)
                        {
                            // Ascendants follow the same pattern with limits of two and four; e.g.
                            // 5 ascendants give the second record indices 2 to 4 and the third
                            // index 4 only.
                            generarNuevoRegistroAscendientes = ascendientes.Count > 4;
                            datos2.Ficha.DatosIrpf.Ascendientes = new System.Collections.ObjectModel.ObservableCollection<AscendienteDto>(ascendientes
                                .Where((x, index) => index > 1).ToList());
                        }
                        modelos.Add(new Modelo145Dto(datos2));
                    }
                    #endregion
                    #region Tercer registro 146-03
                    // A third record is built only when there are more than eight descendants or
                    // more than four ascendants.
                    if (generarNuevoRegistroDescendientes || generarNuevoRegistroAscendientes)
                    {
                        var datos3 = new TrabajadorDto
                        {
                            Nombre = item.Nombre,
                            Apellido = item.Apellido,
                            SegundoApellido = item.SegundoApellido,
                            NifCif = item.NifCif,
                            FechaNacimiento = item.FechaNacimiento,
                            Ficha = fichaAGenerar
                        };
                        // Descendants from index 8 on, the ninth onward, are set on this record.
                        if (descendientes.Count > 8)
                        {
                            datos3.Ficha.DatosIrpf.Descendientes = new System.Collections.ObjectModel.ObservableCollection<DescendienteDto>(descendientes
                                .Where((x, index) => index > 7).ToList());
                        }
                        if (ascendientes.Count > 4)
                        {
                            // Ascendants from index 4 on, the fifth onward, are set on this
                            // record.
                            datos3.Ficha.DatosIrpf.Ascendientes = new System.Collections.ObjectModel.ObservableCollection<AscendienteDto>(ascendientes
                                .Where((x, index) => index > 3).ToList());
                        }
                        modelos.Add(new Modelo145Dto(datos3));
                    }
                    #endregion
                }
            }
            return modelos;
        }

        /// <summary>
        /// Returns one row per worker and ficha active in the given year, with a formatted IRPF
        /// percentage for each month; an empty input gives an empty list.
        /// </summary>
        public IList<PorcentajeIRPFListadoDto> GetPorcentajeIRPF(IList<TrabajadorListadoDto> trabajadores, int ejercicio)
        {
            var res = new List<PorcentajeIRPFListadoDto>();
            // The year is bounded by 1 January and 31 December of ejercicio, both at midnight.
            DateTime fechaInicio = new DateTime(ejercicio, 1, 1);
            DateTime fechaFin = new DateTime(ejercicio, 12, 31);
            foreach (TrabajadorListadoDto trabajador in trabajadores)
            {
                // A ficha is kept when it starts on or before the year's end and either has no end
                // date or ends on or after the year's start; only its Id, used to look up
                // accumulated data, and its Numero, used for display, are carried forward.
                var fichas = RepositoryFactory.GetById<Trabajador>(trabajador.Id).Fichas.Where(item => item.FechaInicio <= fechaFin && (item.FechaFin == null || item.FechaFin >= fechaInicio)).Select(item => new Tuple<int, int>(item.Id, item.Numero)).ToList();
                foreach (var ficha in fichas)
                {
                    PorcentajeIRPFListadoDto porcentaje = new PorcentajeIRPFListadoDto();
                    porcentaje.Trabajador = trabajador.NombreTrabajador;
                    porcentaje.Ficha = ficha.Item2.ToString();
                    for (int mes = 1; mes <= 12; mes++)
                    {
                        // Every month runs its own query filtered by worker, ficha, month and
                        // year; when no row matches, FirstOrDefault yields null.
                        var irpf = RepositoryFactory.GetAll<AcumuladoIRPF>().Where(item => item.IdTrabajador == trabajador.Id && item.IdFicha == ficha.Item1 && item.Mes == mes && item.Anyo == ejercicio).Select(item => item.IRPF).FirstOrDefault();
                        // A value of 15 is shown as "15.00%" with group separators for large
                        // values; a missing month is shown as an empty string, so gaps stay blank.
                        string valor = irpf.HasValue ? $"{irpf.Value.ToString("###,###,###,##0.00")}%" : string.Empty;
                        // mes only runs from 1 to 12, so every pass of the loop matches one case
                        // and fills one month's property.
                        switch (mes)
                        {
                            case 1:
                                porcentaje.Enero = valor; break;
                            case 2:
                                porcentaje.Febrero = valor; break;
                            case 3:
                                porcentaje.Marzo = valor; break;
                            case 4:
                                porcentaje.Abril = valor; break;
                            case 5:
                                porcentaje.Mayo = valor; break;
                            case 6:
                                porcentaje.Junio = valor; break;
                            case 7:
                                porcentaje.Julio = valor; break;
                            case 8:
                                porcentaje.Agosto = valor; break;
                            case 9:
                                porcentaje.Septiembre = valor; break;
                            case 10:
                                porcentaje.Octubre = valor; break;
                            case 11:
                                porcentaje.Noviembre = valor; break;
                            case 12:
                                porcentaje.Diciembre = valor; break;
                        }
                    }
                    res.Add(porcentaje);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the regularization causes that a newly created DatosIrpf lists under
        /// CausasAAplicar.
        /// </summary>
        public IList<CausaRegularizacionImporteIrpfCalculadoDto> GetCausasRegularizacion()
        {
            // The DatosIrpf is created with no ClavePercepcionIrpf and a false flag; it serves
            // only as the source of the causes.
            var datosIrpf = DatosIrpfFactory.CreateDatosIrpf((ClavePercepcionIrpf)null, false);
            // TypeAdapter maps each domain cause to its DTO.
            return datosIrpf.CausasAAplicar.ProjectedAsCollection<CausaRegularizacionImporteIrpfCalculado, CausaRegularizacionImporteIrpfCalculadoDto>(TypeAdapter);
        }
    }
}
