/*
 * Builds a flat listing of the variations recorded for a set of workers within a date range. For
 * each worker, GetVariaciones queries the fichas whose contract overlaps the range. It filters
 * each ficha's variations to those whose month overlaps the range and maps them to DTOs through
 * TypeAdapter. A type switch routes each DTO to its matching Add helper, which builds one row.
 * anyadirAntiguedad is a separate helper that shifts a seniority date forward by whole years.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using System.Data;
using FileHelpers;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using AutoMapper;
using Microsoft.Win32;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Shifts the date by the enum's integer value times numeroPeriodos, counted in years; for
        /// example, an enum value of 3 with 2 periods adds 6 years.
        /// </summary>
        private DateTime? anyadirAntiguedad(DateTime? antiguedad, TipoPeriodoAntiguedad tipoPeriodoAntiguedad, int numeroPeriodos)
        {
            // A null date passes through unchanged. If the target year would reach
            // DateTime.MaxValue.Year (9999), the date is also returned unshifted, so AddYears
            // never throws ArgumentOutOfRangeException; for example, year 2000 plus 7999 years is
            // returned as is.
            if (!antiguedad.HasValue || ((int)tipoPeriodoAntiguedad * numeroPeriodos + antiguedad.Value.Year) >= DateTime.MaxValue.Year)
                return antiguedad;
            else
                return antiguedad.Value.AddYears((int)tipoPeriodoAntiguedad * numeroPeriodos);
        }

        /// <summary>
        /// Rows come out grouped by worker in input order, then by ficha number, then in mapped
        /// variation order. An empty trabajadores list yields an empty result, and each worker
        /// costs one repository query.
        /// </summary>
        public IList<VariacionesListadoDto> GetVariaciones(IList<TrabajadorListadoDto> trabajadores, DateTime periodoIni, DateTime periodoFin)
        {
            IList<VariacionesListadoDto> listadoVariaciones = new List<VariacionesListadoDto>();

            foreach (var trabajador in trabajadores)
            {

                // Tracks whether this worker already has a row, across all of their fichas. Only
                // the first emitted row carries the label and later rows get an empty string, so
                // the listing shows the name once per worker.
                Boolean nombreTrabajador = false;
                //Obtenemos variaciones. Primero se obtienen por Fichas y después se recuperaran los valores que estén en el rango de fechas
                var fichasConVariaciones = RepositoryFactory.GetAll<Trabajador>()
                    .Where(t => t.Id == trabajador.Id)
                    .SelectMany(t => t.Fichas.Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= periodoFin)
                                                          && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= periodoIni)))
                    .Select(f => new { Numero = f.Numero, Variaciones = f.Variaciones })
                    .OrderBy(x => x.Numero).ToList();

                // Fichas arrive ordered by Numero. A ficha was kept when FechaAlta is on or before
                // periodoFin and FechaBaja is on or after periodoIni, and a missing date counts as
                // open-ended on that side.
                foreach (var ficha in fichasConVariaciones)
                {
                    // A variation overlaps when its month starts by periodoFin and ends on or after
                    // periodoIni.
                    var variacionesenElPeriodo = ficha.Variaciones.Where(x => x.FechaPeriodo <= periodoFin && x.FechaPeriodo.EndOfMonth() >= periodoIni).ProjectedAsCollection<VariacionBase, VariacionBaseDto>(TypeAdapter);

                    // Each item is the mapped DTO, so the switch below matches on its runtime DTO
                    // type rather than on the entity type.
                    foreach (var variacion in variacionesenElPeriodo)
                    {

                        // Stays null for any DTO type no case matches, and the null check below
                        // then drops that variation from the listing.
                        VariacionesListadoDto variacionListado = null;
                        switch (variacion)
                        {
                            // All four cases repeat the same label logic and differ only in the
                            // Add helper they call.
                            case VariacionDiaYHoraDto variacionDiaYHora:
                                if (nombreTrabajador)
                                    variacionListado = AddVariacionDiaYHora("", ficha.Numero,variacionDiaYHora);
                                else
                                {
                                    nombreTrabajador = true;
                                    // The label is the worker code and name joined by " - ", and
                                    // setting the flag first ensures no later row repeats it.
                                    variacionListado = AddVariacionDiaYHora($"{trabajador.CodigoTrabajador} - {trabajador.NombreTrabajador}", ficha.Numero,variacionDiaYHora);
                                }
                                    
                                break;
                            case VariacionPeriodoITDto vacionPeriodoIT:
                                if (nombreTrabajador)
                                    variacionListado = AddVariacionPeriodoIT("", ficha.Numero,vacionPeriodoIT);
                                else
                                {
                                    nombreTrabajador = true;
                                    variacionListado = AddVariacionPeriodoIT($"{trabajador.CodigoTrabajador} - {trabajador.NombreTrabajador}", ficha.Numero,vacionPeriodoIT);
                                }
                                    
                                break;
                            case VariacionConceptoSalarialTrabajadorDto variacionCSveces:
                                if (nombreTrabajador)
                                    variacionListado = AddVariacionConceptoSalarialTrabajador("", ficha.Numero,variacionCSveces);
                                else
                                {
                                    nombreTrabajador = true;
                                    variacionListado = AddVariacionConceptoSalarialTrabajador($"{trabajador.CodigoTrabajador} - {trabajador.NombreTrabajador}", ficha.Numero,variacionCSveces);
                                }
                                break;
                            case VariacionSalariosTramitacionDto vacionSalariosTramitacion:
                                if (nombreTrabajador)
                                    variacionListado = AddVariacionSalariosTramitacion("", ficha.Numero,vacionSalariosTramitacion);
                                else
                                {
                                    nombreTrabajador = true;
                                    variacionListado = AddVariacionSalariosTramitacion($"{trabajador.CodigoTrabajador} - {trabajador.NombreTrabajador}", ficha.Numero,vacionSalariosTramitacion);
                                }
                                break;
                        }
                        if (variacionListado != null)
                        {
                            // Formats the month and year as MM/yyyy with zero padding; for
                            // example, Mes 7 and Anyo 45 give "07/0045".
                            variacionListado.FechaEnListado = $"{variacion.Mes.ToString("00")}/{variacion.Anyo.ToString("0000")}";
                            listadoVariaciones.Add(variacionListado);
                        }
                    }
                }
            }

            // The list is empty when no ficha or variation overlaps the range for any worker.
            return listadoVariaciones;
        }
    }
}
