/*
 * Turns one keyed group of Atraso records into a worker row of a summary listing held in a
 * string-keyed dictionary of ListadoDetalleNominaDto. ChangeTrabajadorResumenNominaAtrasoDevengado
 * builds the worker's display label and a temporary DTO whose CodigoNomina is used to look for an
 * existing row under clave. It then either appends a new row built by
 * AddTrabajadorResumenAtrasoDevengado or passes the group to CalcularDatosAtrasosResumenNomina
 * and/or CalcularDiasHorasAtrasosResumenNomina, chosen by TipoImportesDiasEnum.
 * AddTrabajadorResumenAtrasoCalculado builds a fresh row seeded with copies of the listing's
 * company-level concepts, runs the same calculators on it and returns it without storing it. Rows
 * in the dictionary are shared mutable state, so a later call for the same CodigoNomina updates
 * the row already in the list instead of adding a second one.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Merges one group of Atraso records into the listing stored under clave; clave must
        /// already be a key of dictionaryListado, since the indexer is used without a check. If
        /// importeDiasHoras matches none of the three handled values, the method changes nothing.
        /// </summary>
        private void ChangeTrabajadorResumenNominaAtrasoDevengado(IList<TrabajadorListadoDto> trabajadores, Boolean incluirAtrasoDevengado, Boolean incluirAtrasoCalculado, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin,
            Dictionary<String, ListadoDetalleNominaDto> dictionaryListado, String clave, KeyValuePair<int, List<Atraso>> AtrasosByEmpresaAndTrabajador, Boolean listadoPorFichas, IList<DatosAtraso> datosAtraso)
        {
            var nombreTrabajadorMasCodigoYZonaPersonal = string.Empty;
            // The worker is taken from the first Atraso of the group, so every Atraso in the list
            // is treated as belonging to that same worker.
            var trabajador = trabajadores.Where(x => x.Id == AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
            // Falls back to ficha number 0 when the first Atraso has no Ficha.
            var numeroFichaTrabajador = AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;

            // By ficha the label carries the ficha number; otherwise it carries the group's Key
            // instead.
            if (listadoPorFichas)
            {
                // Example with CodigoTrabajador 15 and ficha 2: NombreTrabajador gives just the
                // full name, NifNombreTrabajador gives "NIF-name", and any other sequence gives
                // "15.2-name".
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "." + numeroFichaTrabajador + "-" + trabajador.NombreCompleto;
                // Second pass replaces the label only for CodigoTrabajador_NifTrabajador, giving
                // "15.2-NIF-name"; every other sequence keeps the value from the line above.
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numeroFichaTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajadorMasCodigoYZonaPersonal;
            }
            else
            {
                // Same scheme as the ficha branch, but the number after the dot is the group's
                // Key, so code 15 with Key 3 gives "15.3-name".
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "." + AtrasosByEmpresaAndTrabajador.Key + "-" + trabajador.NombreCompleto;
                // In this branch CodigoTrabajador_NifTrabajador drops the Key entirely, giving
                // "15-NIF-name" rather than "15.3-NIF-name".
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajadorMasCodigoYZonaPersonal;
            }

            // This DTO is built only so its CodigoNomina can serve as the lookup key against rows
            // already in the listing; it is never stored.
            var trabajadorConDatosNomina = new ListadoTrabajadoresDetalleNominaDto(nombreTrabajadorMasCodigoYZonaPersonal, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            // The three branches differ only in which calculator updates an existing row; a
            // missing row is handled the same way in each.
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // No row with this CodigoNomina yet, so a complete new row is built and appended,
                // which makes the next group for the same worker take the else path.
                if (dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault() == null)
                {
                    // datosAtraso is not forwarded here, so a newly built row never receives it.
                    dictionaryListado[clave].Trabajadores.Add(AddTrabajadorResumenAtrasoDevengado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin,
                        dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas));
                }
                else
                    CalcularDatosAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault(),
                        AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                // Days/hours mode: an existing row is updated through
                // CalcularDiasHorasAtrasosResumenNomina, which takes both include flags instead of
                // datosAtraso.
                if (dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault() == null)
                {
                    dictionaryListado[clave].Trabajadores.Add(AddTrabajadorResumenAtrasoDevengado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin,
                        dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas));
                }
                else
                    CalcularDiasHorasAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault(),
                        AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                // Combined mode repeats the lookup once per calculator call, always finding the
                // same row.
                if (dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault() == null)
                {
                    dictionaryListado[clave].Trabajadores.Add(AddTrabajadorResumenAtrasoDevengado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin,
                        dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas));
                }
                else
                {
                    // Amounts are applied first and days/hours second, both to the same existing
                    // row.
                    CalcularDatosAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault(),
                        AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
                    CalcularDiasHorasAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.CodigoNomina == trabajadorConDatosNomina.CodigoNomina).FirstOrDefault(),
                        AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
                }
            }
        }

        /// <summary>
        /// Builds and returns a new worker row for one Atraso group; storing it in the listing is
        /// left to the caller. dictionaryListado and clave are accepted but not read.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenAtrasoCalculado(IList<TrabajadorListadoDto> trabajadores, Boolean incluirAtrasoDevengado, Boolean incluirAtrasoCalculado, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin,
            Dictionary<String, ListadoDetalleNominaDto> dictionaryListado, String clave, ListadoDetalleNominaDto listado, KeyValuePair<int, List<Atraso>> AtrasosByEmpresaAndTrabajador, Boolean listadoPorFichas, IList<DatosAtraso> datosAtraso)
        {
            var nombreTrabajadorMasCodigoYZonaPersonal = string.Empty;
            // As in ChangeTrabajadorResumenNominaAtrasoDevengado, the first Atraso decides which
            // worker the row belongs to.
            var trabajador = trabajadores.Where(x => x.Id == AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
            var numeroFichaTrabajador = AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;

            // The ficha branch matches ChangeTrabajadorResumenNominaAtrasoDevengado's; the other
            // branch differs.
            if (listadoPorFichas)
            {
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "." + numeroFichaTrabajador + "-" + trabajador.NombreCompleto;
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numeroFichaTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajadorMasCodigoYZonaPersonal;
            }
            else
            {
                // Unlike ChangeTrabajadorResumenNominaAtrasoDevengado, the default label here
                // omits the group's Key, so code 15 gives "15-name".
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                // Only CodigoTrabajador_NifTrabajador is overridden, producing "15-NIF-name".
                nombreTrabajadorMasCodigoYZonaPersonal = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTrabajadorMasCodigoYZonaPersonal;
            }

            // Unlike in ChangeTrabajadorResumenNominaAtrasoDevengado, this DTO is the row that
            // gets returned.
            var trabajadorConDatosNomina = new ListadoTrabajadoresDetalleNominaDto(nombreTrabajadorMasCodigoYZonaPersonal, trabajador.Apellido, trabajador.SegundoApellido, 0,
                trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            // Each mode first seeds the row's concept list from the listing's company concepts;
            // any other mode returns the row with its label set and no concepts.
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Each company concept becomes a new ConceptoDetalleNomina object, so later
                // changes to the worker's entries do not touch the listing's ListaCSEmpresa
                // objects.
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var csT = cs;
                    var cs2 = new ConceptoDetalleNomina(csT.NombreCS, csT.Importe, csT.CodigoCS);
                    trabajadorConDatosNomina.ListaCSTrabajador.Add(cs2);
                }
                // Amounts mode fills the seeded concepts using the group's Atraso list and
                // datosAtraso.
                CalcularDatosAtrasosResumenNomina(trabajadorConDatosNomina, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var csT = cs;
                    var cs2 = new ConceptoDetalleNomina(csT.NombreCS, csT.Importe, csT.CodigoCS);
                    trabajadorConDatosNomina.ListaCSTrabajador.Add(cs2);
                }
                // Days/hours mode uses the include flags instead of datosAtraso.
                CalcularDiasHorasAtrasosResumenNomina(trabajadorConDatosNomina, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                // Combined mode seeds the concepts once and then runs both calculators on the same
                // row.
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var csT = cs;
                    var cs2 = new ConceptoDetalleNomina(csT.NombreCS, csT.Importe, csT.CodigoCS);
                    trabajadorConDatosNomina.ListaCSTrabajador.Add(cs2);
                }
                // Amounts are applied before days/hours, matching the order used for existing rows
                // in ChangeTrabajadorResumenNominaAtrasoDevengado.
                CalcularDatosAtrasosResumenNomina(trabajadorConDatosNomina, AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
                CalcularDiasHorasAtrasosResumenNomina(trabajadorConDatosNomina,
                    AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
            }
            // The caller decides whether and where this new row is added.
            return trabajadorConDatosNomina;
        }
    }
}
