/*
 * Builds one worker's row of a payroll detail listing from a group of extra-pay receipts. The
 * group's key is a ficha number when the listing is split by fichas, and a worker Id otherwise.
 * The method finds the worker, composes the display name from the chosen sequence type, and
 * creates the row DTO. For either amounts mode it copies the listing's company concepts into the
 * row and passes the row and receipts to CalcularDatosDetallePagaTrabajador.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Exceptions;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region MONTAR LISTADO
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorDetalleIncluirPaga(IEnumerable<TrabajadorListadoDto> trabajadores,
            IEnumerable<EmpresaLaboralListadoDto> empresas, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia,
            DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<ReciboPagaExtra>> pagasByFicha, bool listadoPorFichas, 
            string[] codigosConceptosDevengos, string[] codigosConceptosDeducciones)
        {
            // Datos del trabajador
            TrabajadorListadoDto infoTrabajador = null;

            // Si esta desglosado por fichas entonces tengo que mostrar la ficha, nombre, DNI y el codigo del trabajador.
            // Si no, tengo que mostrar el orden que seleccione el usario. solo leo el codigo del trabajador y guardo la ficha en una variable auxiliar            
            string nombreFiltrado = null;
            int? ficha = null;

            // Ficha mode finds the worker through the first receipt's Ficha, not through the key.
            // The group must therefore hold at least one receipt with a Ficha whose Id matches a
            // worker, or the dereferences below throw.
            if (listadoPorFichas)
            {
                infoTrabajador = trabajadores.Where(x => x.Id == pagasByFicha.Value.FirstOrDefault().Ficha.Id).FirstOrDefault();
                // Uses the Ficha's Numero, falling back to 0 when the first receipt or its Ficha
                // is null. Worker code 15 with ficha 2 gives the prefix "15.2-".
                int ficha2 = (pagasByFicha.Value.FirstOrDefault() != null && pagasByFicha.Value.FirstOrDefault().Ficha != null) ? pagasByFicha.Value.FirstOrDefault().Ficha.Numero : 0;
                // A null or unmatched sequence type falls to the last branch, so the default label
                // is code, ficha, then full name.
                nombreFiltrado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                                     ? infoTrabajador.NombreCompleto
                                     : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                                           ? infoTrabajador.NifCif + "-" + infoTrabajador.NombreCompleto
                                           : infoTrabajador.CodigoTrabajador + "." + ficha2 + "-" + infoTrabajador.NombreCompleto;
                // Keeps the group key so it can replace the row's IdTrabajador further down.
                ficha = pagasByFicha.Key;
                // Overrides the label only for the code-plus-NIF sequence and otherwise keeps the
                // value set above, giving "15.2-" then the NIF, a dash and the full name.
                nombreFiltrado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                                     ? infoTrabajador.CodigoTrabajador + "." + ficha2 + "-" + infoTrabajador.NifCif + "-" + infoTrabajador.NombreCompleto
                                     : (nombreFiltrado);
            }
            else
            {
                // Without fichas the key itself is matched against the worker Id, and no ficha
                // number appears in the label.
                infoTrabajador = trabajadores.Where(x => x.Id == pagasByFicha.Key).FirstOrDefault();
                // Same choice as ficha mode but without the ".ficha" part, so worker code 15 gives
                // "15-" then the full name.
                nombreFiltrado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                                      ? infoTrabajador.NombreCompleto
                                      : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                                            ? infoTrabajador.NifCif + "-" + infoTrabajador.NombreCompleto
                                            : infoTrabajador.CodigoTrabajador + "-" + infoTrabajador.NombreCompleto;
                nombreFiltrado = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                                     ? infoTrabajador.CodigoTrabajador + "-" + infoTrabajador.NifCif + "-" + infoTrabajador.NombreCompleto
                                     : (nombreFiltrado);
            }

            // The constructor receives the worker's Id and a literal 0, whatever the mode.
            var resultadoFiltradoTrabajador = new ListadoTrabajadoresDetalleNominaDto(nombreFiltrado, infoTrabajador.Apellido, infoTrabajador.SegundoApellido, 0, infoTrabajador.Id, 
                infoTrabajador.CodigoTrabajador, infoTrabajador.NifCif);
            // Only ficha mode sets the ficha, so in that mode IdTrabajador ends up holding the
            // group key instead of the worker Id.
            if (ficha.HasValue)
            {
                resultadoFiltradoTrabajador.IdTrabajador = ficha.Value;
            }
            // If the amounts mode is null or matches neither value, the row is returned with only
            // its name and identity fields and no concepts.
            if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                // Each company concept is rebuilt from its name, amount and code, so the worker's
                // list holds its own objects that start from the company values.
                foreach (ConceptoDetalleNomina cs in listado.ListaCSEmpresa)
                {
                    var csTmp = cs;
                    var insert = new ConceptoDetalleNomina(
                        csTmp.NombreCS, csTmp.Importe, csTmp.CodigoCS);
                    resultadoFiltradoTrabajador.ListaCSTrabajador.Add(insert);
                }
                // Runs only after the concepts are copied, with the group's receipts turned into a
                // list.
                CalcularDatosDetallePagaTrabajador(resultadoFiltradoTrabajador, pagasByFicha.Value.ToList(),
                    codigosConceptosDevengos, codigosConceptosDeducciones);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Identical to the other amounts branch: the same copy followed by the same
                // calculation.
                foreach (ConceptoDetalleNomina cs in listado.ListaCSEmpresa)
                {
                    var csTmp = cs;
                    var insert = new ConceptoDetalleNomina(
                        csTmp.NombreCS, csTmp.Importe, csTmp.CodigoCS);
                    resultadoFiltradoTrabajador.ListaCSTrabajador.Add(insert);
                }
                CalcularDatosDetallePagaTrabajador(resultadoFiltradoTrabajador, pagasByFicha.Value.ToList(),
                    codigosConceptosDevengos, codigosConceptosDeducciones);
            }

            // The caller receives one row for one worker or ficha group.
            return resultadoFiltradoTrabajador;
        }
        #endregion MONTAR LISTADO
    }
}
