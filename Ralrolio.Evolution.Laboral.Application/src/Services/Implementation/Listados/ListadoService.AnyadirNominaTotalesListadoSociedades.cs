/*
 * Adds one payroll record's contribution to the headcount totals stored under clave in
 * diccionarioFijos: workers active at the period start, hires and terminations inside the period,
 * workers still active at its end, and the ValorIS average-staff weight. fichasAnyadidas and
 * idsTrabajadoresAnyadidos are shared between calls, so start and hire counts happen once per
 * original ficha id and the end count once per worker id. clave must already exist in
 * diccionarioFijos, because each update uses the indexer, which throws for a missing key.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private static void AnyadirNominaTotalesListadoSociedades(DateTime PeriodoDesde, DateTime PeriodoHasta, Dictionary<string, FijoNoFijoDto> diccionarioFijos, Nomina nomina, DatosTrabajadorSociedadDto dato, Ficha siguienteFicha, Ficha anteriorFicha, string clave, Ficha fichaOriginal, Dictionary<int,string> fichasAnyadidas, bool esUltimaFicha, Dictionary<int, string> idsTrabajadoresAnyadidos)
        {
            // This method only reads fichasAnyadidas, so the caller must record fichaOriginal.Id
            // after this call or a later call will count it again.
            if (!fichasAnyadidas.ContainsKey(fichaOriginal.Id))
            {
                // An alta strictly before PeriodoDesde counts as active at the start. For example,
                // an alta on 15 March with the period starting 1 April adds one to
                // TrabajadoresAltaInicio.
                if (dato.FechaAlta.HasValue && dato.FechaAlta.Value < PeriodoDesde)
                {
                    diccionarioFijos[clave].TrabajadoresAltaInicio++;
                }
                else if (nomina.Ficha.RazonDuplicacion.HasValue && (nomina.Ficha.RazonDuplicacion.Value == RazonDuplicacionEnum.PasoAFijo))
                {
                    // A ficha duplicated by PasoAFijo, whose alta is not before the period, is
                    // judged by the contract's FechaAntiguedad instead.
                    if (nomina.Ficha.DatosContrato.FechaAntiguedad.HasValue && (nomina.Ficha.DatosContrato.FechaAntiguedad.Value < PeriodoDesde))
                    {
                        diccionarioFijos[clave].TrabajadoresAltaInicio++;
                    }
                }

                // Fichas created by PasoAFijo duplication never add to AltasDurantePeriodo.
                if (!nomina.Ficha.RazonDuplicacion.HasValue || nomina.Ficha.RazonDuplicacion.Value != RazonDuplicacionEnum.PasoAFijo)
                {
                    if (dato.FechaAlta.HasValue && dato.FechaAlta.Value.Between(PeriodoDesde, PeriodoHasta))
                    {
                        diccionarioFijos[clave].AltasDurantePeriodo++;
                    }
                }
            }

            if (!nomina.Ficha.RazonDuplicacion.HasValue || nomina.Ficha.RazonDuplicacion.Value != RazonDuplicacionEnum.PasoAFijo)
            {
                // Both period bounds are inclusive, so a baja on PeriodoHasta still counts in the
                // period.
                if (dato.FechaBaja.HasValue && dato.FechaBaja.Value >= PeriodoDesde && dato.FechaBaja.Value <= PeriodoHasta)
                {
                    diccionarioFijos[clave].BajasDurantePeriodo++;
                }
            }
            else
            {
                // For PasoAFijo fichas, a baja is counted only when esUltimaFicha is true.
                if (esUltimaFicha)
                {
                    if (dato.FechaBaja.HasValue && dato.FechaBaja.Value >= PeriodoDesde && dato.FechaBaja.Value <= PeriodoHasta)
                    {
                        diccionarioFijos[clave].BajasDurantePeriodo++;
                    }
                }
            }

            // Guards the Add calls below, which would throw on a repeated worker id. The stored
            // value is unused.
            if (!idsTrabajadoresAnyadidos.ContainsKey(nomina.Trabajador.Id))
            {
                var fichasPeriodoTrabajador = nomina.Trabajador.GetFichasDelPeriodo(PeriodoDesde, PeriodoHasta).ToList();
                var ultimaFichaPeriodo = fichasPeriodoTrabajador.LastOrDefault();

                // The worker counts at the end only if their last ficha in the period has an alta
                // and either no baja or a baja after PeriodoHasta.
                if (ultimaFichaPeriodo != null && ultimaFichaPeriodo.DatosContrato.FechaAlta.HasValue
                    && (!ultimaFichaPeriodo.DatosContrato.FechaBaja.HasValue || (ultimaFichaPeriodo.DatosContrato.FechaBaja.Value > PeriodoHasta)))
                {
                    if (ultimaFichaPeriodo != null && ultimaFichaPeriodo.RazonDuplicacion.HasValue && ultimaFichaPeriodo.RazonDuplicacion.Value == RazonDuplicacionEnum.PasoAFijo)
                    {
                        // A FechaBaja that is null makes this comparison false, so only PasoAFijo
                        // fichas with a baja on or after PeriodoHasta block the end count.
                        if (!(nomina.Trabajador.Fichas.Any(f => f.RazonDuplicacion.HasValue && f.RazonDuplicacion.Value == RazonDuplicacionEnum.PasoAFijo && f.DatosContrato.FechaBaja >= PeriodoHasta)))
                        {
                            diccionarioFijos[clave].TrabajadoresAltaFinal++;
                            idsTrabajadoresAnyadidos.Add(nomina.Trabajador.Id, string.Empty);

                        }
                    }
                    else
                    {
                        diccionarioFijos[clave].TrabajadoresAltaFinal++;
                        idsTrabajadoresAnyadidos.Add(nomina.Trabajador.Id, string.Empty);
                    }
                }
            }

            // Only the exact value "S" sends ValorIS to the disability average. Any other value,
            // including null, goes to PlantillaMedia.
            if (dato.Discapacidad == "S")
            {
                diccionarioFijos[clave].PlantillaMediaDiscapacidad += dato.ValorIS;
            }
            else
            {
                diccionarioFijos[clave].PlantillaMedia += dato.ValorIS;
            }
        }
    }
}
