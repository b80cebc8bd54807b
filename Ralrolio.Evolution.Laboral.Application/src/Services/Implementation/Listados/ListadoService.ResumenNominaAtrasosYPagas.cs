/*
 * Merges per-worker arrears (Atraso) and extra-pay receipts (ReciboPagaExtra) into a payroll
 * summary listing. Each group arrives as a key/list pair. The worker is found in trabajadores
 * either by the Ficha Id of the group's first item or by matching NifCif to the key's text, and a
 * display name is built from the selected TipoSecuencia1Enum. For arrears, a worker row that
 * already exists under dictionaryListado[clave] is updated in place by the
 * Calcular*AtrasosResumenNomina helpers; if there is none, a row is built by
 * AddTrabajadorResumenAtrasoCalculado and appended. For extra pays, a new worker row is returned,
 * seeded with copies of the company's concepts and filled by the Calcular*PagasResumenNomina
 * helpers.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Folds one arrears group into the listing entry stored under clave. That entry must
        /// already exist in dictionaryListado, or the indexer throws KeyNotFoundException.
        /// importeDiasHoras picks whether amounts, days/hours, or both are accumulated; any other
        /// value leaves the listing unchanged once the name has been built.
        /// </summary>
        private void ResumenNominaAtrasoContainsClave(
                                                IList<TrabajadorListadoDto> trabajadores,
                                                bool incluirAtrasoDevengado,
                                                bool incluirAtrasoCalculado,
                                                TipoImportesDiasEnum importeDiasHoras,
                                                TipoSecuencia1Enum selectedTipoSecuencia,
                                                DateTime fechaInicio, DateTime fechaFin,
                                                Dictionary<string, ListadoDetalleNominaDto> dictionaryListado,
                                                string clave,
                                                KeyValuePair<int, List<Atraso>> AtrasosByEmpresaAndTrabajador,
                                                Boolean listadoPorFichas,
                                                IList<DatosAtraso> datosAtraso)
        {
            TrabajadorListadoDto trabajador = null;
            string nombreAMostrar = string.Empty;
            // In ficha mode the worker is matched on the Id of the first arrear's Ficha; otherwise
            // the int key is turned into text and compared to NifCif. Either way a matching worker
            // must be present, because the name formatting below dereferences it without a null
            // check.
            if (listadoPorFichas)
            {
                trabajador = trabajadores.Where(tr => tr.Id == AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Id).FirstOrDefault();
                // Falls back to 0 when the group is empty or its first arrear has no Ficha.
                int ficha = (AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null) ? AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                // Example: with CodigoTrabajador 15 and ficha 3, the code format gives "15.3-"
                // followed by NombreCompleto. The NIF format gives NifCif, a dash and the name,
                // and any other option shows just NombreCompleto.
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador
                    ? trabajador.CodigoTrabajador + "." + ficha + "-" + trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.NombreCompleto;
                // This second pass overrides the value above only for the code-plus-NIF option,
                // giving e.g. "15.3-" + NifCif + "-" + name; every other option keeps the first
                // value.
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                    ? trabajador.CodigoTrabajador + "." + ficha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : nombreAMostrar;
            }
            else
            {
                // Same formats as in ficha mode but without the ".ficha" part, so code 15 yields
                // "15-" followed by the name.
                trabajador = trabajadores.Where(tr => tr.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString(CultureInfo.CurrentCulture)).FirstOrDefault();
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador
                    ? trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.NombreCompleto;
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                 ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                 : nombreAMostrar;
            }
            var trabajadoreAtrasoCalculado = new ListadoTrabajadoresDetalleNominaDto(nombreAMostrar, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
            // The three branches differ only in which accumulation helpers run on a matched row;
            // when there is no match, the new row is built by the same call in all three.
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Rows are matched on NifCif against the key's text in both modes. A worker who
                // already has a row gets only amounts added to it; otherwise
                // AddTrabajadorResumenAtrasoCalculado builds a full row, which is appended to the
                // entry's Trabajadores list.
                if (dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault() != null)
                    CalcularDatosAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
                else
                {
                    var trabajadorAtrasoCalculado = AddTrabajadorResumenAtrasoCalculado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin, dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas, datosAtraso);
                    dictionaryListado[clave].Trabajadores.Add(trabajadorAtrasoCalculado);
                }
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                // Same lookup, but the existing row receives days and hours, governed by
                // incluirAtrasoCalculado and incluirAtrasoDevengado, instead of amounts.
                if (dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault() != null)
                    CalcularDiasHorasAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
                else
                {
                    var trabajadorAtrasoCalculado = AddTrabajadorResumenAtrasoCalculado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin, dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas, datosAtraso);
                    dictionaryListado[clave].Trabajadores.Add(trabajadorAtrasoCalculado);
                }
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                if (dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault() != null)
                {
                    // Combined mode applies both accumulations to the existing row, amounts first
                    // and then days and hours; the row is looked up again for each call.
                    CalcularDatosAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosAtraso);
                    CalcularDiasHorasAtrasosResumenNomina(dictionaryListado[clave].Trabajadores.Where(t => t.NifCif == AtrasosByEmpresaAndTrabajador.Key.ToString()).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, incluirAtrasoCalculado, incluirAtrasoDevengado);
                }
                else
                {
                    var trabajadorAtrasoCalculado = AddTrabajadorResumenAtrasoCalculado(trabajadores, incluirAtrasoDevengado, incluirAtrasoCalculado, importeDiasHoras, selectedTipoSecuencia, fechaInicio, fechaFin, dictionaryListado, clave, dictionaryListado[clave], AtrasosByEmpresaAndTrabajador, listadoPorFichas, datosAtraso);
                    dictionaryListado[clave].Trabajadores.Add(trabajadorAtrasoCalculado);
                }
            }
        }
        /// <summary>
        /// Builds and returns a new worker row for one group of extra-pay receipts. Unlike the
        /// arrears path, it neither searches listado.Trabajadores nor appends to it.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenIncluirPagas(
                                        IList<TrabajadorListadoDto> trabajadores,
                                        TipoImportesDiasEnum importeDiasHoras,
                                        TipoSecuencia1Enum selectedTipoSecuencia,
                                        DateTime fechaInicio,
                                        DateTime fechaFin,
                                        ListadoDetalleNominaDto listado,
                                        KeyValuePair<int, List<ReciboPagaExtra>> pagaByEmpresaAndTrabajador,
                                        Boolean listadoPorFichas)
        {
            TrabajadorListadoDto trabajador = null;
            string nombreAMostrar = string.Empty;
            // Worker resolution mirrors the arrears method: the first receipt's Ficha Id in ficha
            // mode, otherwise NifCif against the key's text. If no worker is found, the name
            // building throws.
            if (listadoPorFichas)
            {
                trabajador = trabajadores.Where(tr => tr.Id == pagaByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Id).FirstOrDefault();
                // Falls back to 0 when the group is empty or its first receipt has no Ficha.
                int ficha = (pagaByEmpresaAndTrabajador.Value.FirstOrDefault() != null && pagaByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null) ? pagaByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                // Here the code-only format puts the group key after the dot, so code 15 and key 7
                // give "15.7-" plus the name. The code-plus-NIF format below uses the ficha number
                // instead.
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador
                    ? trabajador.CodigoTrabajador + "." + pagaByEmpresaAndTrabajador.Key + "-" + trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.NombreCompleto;
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                    ? trabajador.CodigoTrabajador + "." + ficha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : nombreAMostrar;
            }
            else
            {
                // Outside ficha mode the formats drop the dot part, so code 15 gives "15-" plus
                // the name.
                trabajador = trabajadores.Where(tr => tr.NifCif == pagaByEmpresaAndTrabajador.Key.ToString(CultureInfo.CurrentCulture)).FirstOrDefault();
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador
                    ? trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.NombreCompleto;
                nombreAMostrar = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                 ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                 : nombreAMostrar;
            }
            var trabajadoreAtrasoCalculado = new ListadoTrabajadoresDetalleNominaDto(nombreAMostrar, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            // Only these three branches give the row concepts and pay data; any other
            // importeDiasHoras value returns it with just the worker's identity fields.
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Each company concept is copied into a new ConceptoDetalleNomina with its name,
                // Importe and code. The worker's row therefore holds its own objects rather than
                // references to those in listado.ListaCSEmpresa.
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var concepto = cs;
                    var csToadd = new ConceptoDetalleNomina(concepto.NombreCS, concepto.Importe, concepto.CodigoCS);
                    trabajadoreAtrasoCalculado.ListaCSTrabajador.Add(csToadd);
                }
                // The receipts and the date range are handed to CalcularDatosPagasResumenNomina
                // for the amounts.
                CalcularDatosPagasResumenNomina(trabajadoreAtrasoCalculado, pagaByEmpresaAndTrabajador.Value, fechaInicio, fechaFin);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var concepto = cs;
                    var csToadd = new ConceptoDetalleNomina(concepto.NombreCS, concepto.Importe, concepto.CodigoCS);
                    trabajadoreAtrasoCalculado.ListaCSTrabajador.Add(csToadd);
                }
                // Days and hours come from CalcularDiasHorasPagasResumenNomina, using the same
                // receipts and dates.
                CalcularDiasHorasPagasResumenNomina(trabajadoreAtrasoCalculado, pagaByEmpresaAndTrabajador.Value, fechaInicio, fechaFin);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                foreach (var cs in listado.ListaCSEmpresa)
                {
                    var concepto = cs;
                    var csToadd = new ConceptoDetalleNomina(concepto.NombreCS, concepto.Importe, concepto.CodigoCS);
                    trabajadoreAtrasoCalculado.ListaCSTrabajador.Add(csToadd);
                }
                // CrearListaDescripcionesImporteResumenNomina runs on the whole listing first.
                // Then only the days-and-hours helper is applied to the row; this path makes no
                // CalcularDatosPagasResumenNomina call.
                CrearListaDescripcionesImporteResumenNomina(listado);
                CalcularDiasHorasPagasResumenNomina(trabajadoreAtrasoCalculado, pagaByEmpresaAndTrabajador.Value, fechaInicio, fechaFin);
            }
            return trabajadoreAtrasoCalculado;
        }
    }
}
