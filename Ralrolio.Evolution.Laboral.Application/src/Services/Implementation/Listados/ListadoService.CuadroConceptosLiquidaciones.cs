/*
 * Builds the per-worker entries of a salary concepts summary from Liquidacion records grouped by
 * ficha, keeping them in a dictionary that callers share across calls. For each group,
 * AddTrabajadorCuadroConceptosLiquidaciones either merges amounts into the entry already stored
 * under the key or builds a new entry from the matching worker. A new entry gets its display name
 * and bases, then its amounts, and is stored only after its net total is calculated. The amounts
 * step splits the records by month and passes each month to the devengos and bases calculations.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System.Collections;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Nothing is created or merged unless importeDiasHoras is one of the two amount types. The
        /// first group stored under a key fixes that entry's worker data and display name, and
        /// later groups with the same key only add amounts and refresh the net total.
        /// </summary>
        private void AddTrabajadorCuadroConceptosLiquidaciones(IList<TrabajadorListadoDto> trabajadores,
            int periodo, TipoImportesDiasEnum importeDiasHoras, bool incluirLiquidacionDevengada, TipoSecuencia1Enum tipoSecuencia,
            Dictionary<string, ListadoCuadroConceptosSalarialesNominaDto> dictionaryListado, KeyValuePair<int, List<Liquidacion>> liquidacionesByFicha,
            ref string clave, bool TrabajadoresPorFichas, IList<DatosLiquidacion> datosLiquidaciones)
        {
            if (dictionaryListado.ContainsKey(clave))
            {
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes ||
                    importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    AddDevengosDeduccionesCuadroConceptosSalarialesLiquidaciones(dictionaryListado[clave],
                        liquidacionesByFicha.Value.ToList(), incluirLiquidacionDevengada, datosLiquidaciones);
                    CalcularTotalNetoListado(dictionaryListado[clave]);
                }
            }
            else
            {
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes ||
                    importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // The worker is matched by comparing IdFichaReferida with the group key, and
                    // the first match is used.
                    var t = trabajadores.Where(x => x.IdFichaReferida == liquidacionesByFicha.Key).FirstOrDefault();
                    if (TrabajadoresPorFichas)
                    {
                        t = trabajadores.Where(x => x.IdFichaReferida == liquidacionesByFicha.Key).FirstOrDefault();

                        Liquidacion liquidacion = liquidacionesByFicha.Value.FirstOrDefault();
                        // The centre fields are overwritten only when the whole chain from the
                        // first Liquidacion down to its CentroTrabajo is non-null. Otherwise the
                        // worker keeps the centre values it already had.
                        if (liquidacion != null && liquidacion.Ficha != null && liquidacion.Ficha.DatosIdentificacion != null && liquidacion.Ficha.DatosIdentificacion.CentroTrabajo != null)
                        {
                            t.IdCentro = liquidacion.Ficha.DatosIdentificacion.CentroTrabajo.Id;
                            t.CodigoCentro = liquidacion.Ficha.DatosIdentificacion.CentroTrabajo.Codigo.ToString();
                            t.NombreCentro = liquidacion.Ficha.DatosIdentificacion.CentroTrabajo.Nombre;
                        }
                    }


                    var liquidacionDto = new ListadoCuadroConceptosSalarialesNominaDto(t);
                    liquidacionDto.Ejercicio = periodo;
                    // For example, NIF X1 and name Ana give "X1 - Ana", and code 25 gives "25 -
                    // Ana". A tipoSecuencia outside the three handled values sets no name here.
                    if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                        liquidacionDto.NombreTrabajador = string.Format("{0} - {1}", t.NifCif, t.NombreCompleto);
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                        liquidacionDto.NombreTrabajador = string.Format("{0} - {1}", t.CodigoTrabajador,
                            t.NombreCompleto);
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    {
                        if (TrabajadoresPorFichas)
                        {
                            // The ficha number of the first Liquidacion is used, with 1 when there
                            // is no record or no ficha. Code 25 with ficha number 2 gives "25.2 -
                            // X1 - Ana".
                            var numero = liquidacionesByFicha.Value != null && liquidacionesByFicha.Value.ToList().FirstOrDefault() != null && liquidacionesByFicha.Value.FirstOrDefault().Ficha != null ? liquidacionesByFicha.Value.FirstOrDefault().Ficha.Numero : 1;
                            liquidacionDto.NombreTrabajador = string.Format("{0}.{1} - {2} - {3}",
                                t.CodigoTrabajador, numero, t.NifCif, t.NombreCompleto);
                        }
                        else
                        {
                            liquidacionDto.NombreTrabajador = string.Format("{0} - {1} - {2}",
                                t.CodigoTrabajador,
                                t.NifCif, t.NombreCompleto);
                        }
                    }

                    // This runs only for new entries, before any amounts are added to them.
                    CreacionBasesYOtrosCSTrabajador(liquidacionDto);

                    AddDevengosDeduccionesCuadroConceptosSalarialesLiquidaciones(liquidacionDto,
                        liquidacionesByFicha.Value.ToList(), incluirLiquidacionDevengada, datosLiquidaciones);
                    CalcularTotalNetoListado(liquidacionDto);

                    // This branch runs only when the key is absent, so Add cannot hit a duplicate
                    // key.
                    dictionaryListado.Add(clave, liquidacionDto);
                }
            }
        }

        /// <summary>
        /// Records are grouped by month number alone, so January of two different years falls into
        /// the same group, key 1. The group uses FechaCreacion when the flag is true and
        /// FechaInicio otherwise. The flag arrives as incluirLiquidacionDevengada from the caller.
        /// </summary>
        private void AddDevengosDeduccionesCuadroConceptosSalarialesLiquidaciones(ListadoCuadroConceptosSalarialesNominaDto listado, List<Liquidacion> liquidaciones, bool incluirLiquidacionCalculada, IList<DatosLiquidacion> datosLiquidaciones)
        {
            Dictionary<int, List<Liquidacion>> liquidacionesByMonth;
            if (incluirLiquidacionCalculada)
                liquidacionesByMonth = liquidaciones.GroupBy(x => x.FechaCreacion.Month).ToDictionary(x => x.Key, x => x.ToList());
            else
                liquidacionesByMonth = liquidaciones.GroupBy(x => x.FechaInicio.Month).ToDictionary(x => x.Key, x => x.ToList());

            // Mes son los numeros
            foreach (var mes in liquidacionesByMonth)
            {
                // Each helper gets the full list along with the month group. For every month,
                // devengos and deductions are calculated before the bases.
                CalcularDevengosYDeduccionesLiquidacion(listado, liquidaciones, mes);
                CalcularBasesLiquidacion(listado, liquidaciones, mes, datosLiquidaciones);
            }
        }
    }
}
