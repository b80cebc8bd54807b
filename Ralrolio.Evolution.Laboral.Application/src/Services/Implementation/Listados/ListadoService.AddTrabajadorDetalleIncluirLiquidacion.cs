/*
 * Builds one worker row of the payroll detail listing from one group of liquidations. It finds the
 * worker who owns the group's first liquidation and composes the row's sort text according to the
 * chosen sequence type. It then seeds the row with its own copies of the company concept list.
 * CalcularDatosLiquidacionesDetalleNomina fills the row's values from the group's liquidations,
 * the date range and the earning and deduction concept codes. Each call returns a new row.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, IDbContextScoped
    {
        #region Metodos privados

        /// <summary>
        /// The worker is found through the Trabajador of the group's first liquidation. The group
        /// key is used only when listing by fichas. The group is expected to be non-empty, and its
        /// worker must be present in trabajadores.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorDetalleIncluirLiquidacion(IEnumerable<TrabajadorListadoDto> trabajadores, IEnumerable<EmpresaLaboralListadoDto> empresas, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<Liquidacion>> liquidacionesByFicha, bool listadoPorFichas, string[] codigosConceptosDevengos, string[] codigosConceptosDescuentos, IList<DatosLiquidacion> datosLiquidacion) {
            
            TrabajadorListadoDto trabajador = null;
            string ordenacionSaida = null;
            int? idTrabajador = null;

            if (listadoPorFichas)
            {
                trabajador = trabajadores.Where(x => x.Id == liquidacionesByFicha.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();

                // The ficha number goes into the sort text and is 0 when the first liquidation has
                // no Ficha.
                int idFicha = liquidacionesByFicha.Value.FirstOrDefault() != null && liquidacionesByFicha.Value.FirstOrDefault().Ficha != null ? liquidacionesByFicha.Value.FirstOrDefault().Ficha.Numero : 0;
                // Example with code 12, ficha 3, NIF X1 and name Ana: the name sequence gives
                // "Ana", the NIF-name sequence gives "X1-Ana", and any other value gives
                // "12.3-Ana".
                ordenacionSaida = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "." + idFicha + "-" + trabajador.NombreCompleto;

                // In ficha mode the row's IdTrabajador is later replaced by this group key instead
                // of keeping the worker's Id.
                idTrabajador = liquidacionesByFicha.Key;

                // This option overrides the text from the previous step, giving "12.3-X1-Ana" in
                // the same example.
                ordenacionSaida = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + idFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : ordenacionSaida;
            }
            else
            {
                trabajador = trabajadores.Where(x => x.Id == liquidacionesByFicha.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
                // These are the same sort rules without the ficha part, so the default gives
                // "12-Ana".
                ordenacionSaida = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto
                    : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;

                ordenacionSaida = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : ordenacionSaida;
            }

            ListadoTrabajadoresDetalleNominaDto trabajadorDetalleNomina = new ListadoTrabajadoresDetalleNominaDto(ordenacionSaida, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            // idTrabajador is set only in ficha mode, so outside it the row keeps the worker's Id
            // passed to the constructor.
            if(idTrabajador != null)
            {
                trabajadorDetalleNomina.IdTrabajador = (int)idTrabajador;
            }

            // Only Importes and DiasHoras fill concepts and values. For null or any other value
            // the row is returned with header data only.
            if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                foreach (ConceptoDetalleNomina conceptoEmpresa in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina conceptoDetalleNominaEnEmpresa = conceptoEmpresa as ConceptoDetalleNomina;

                    // Each row gets fresh concept objects carrying the company concept's name,
                    // amount and code. The calculation then writes to this row's objects rather
                    // than to those shared in listado.ListaCSEmpresa.
                    ConceptoDetalleNomina conceptoDetalleNominaEnTrabajador = new ConceptoDetalleNomina(conceptoDetalleNominaEnEmpresa.NombreCS, conceptoDetalleNominaEnEmpresa.Importe, conceptoDetalleNominaEnEmpresa.CodigoCS);

                    trabajadorDetalleNomina.ListaCSTrabajador.Add(conceptoDetalleNominaEnTrabajador);
                }

                // ToList hands the method a list built from the group's liquidations, together
                // with the period, the concept code arrays and datosLiquidacion.
                CalcularDatosLiquidacionesDetalleNomina(trabajadorDetalleNomina, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos, datosLiquidacion);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                //hace falta clonar la lista ya que cuando haya más de un trabajador solo aparece el ultimo por hacer referencia a la misma lista de empresa
                foreach (ConceptoDetalleNomina conceptoEmpresa in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina conceptoDetalleNominaEnEmpresa = conceptoEmpresa as ConceptoDetalleNomina;

                    ConceptoDetalleNomina conceptoDetalleNominaEnTrabajador = new ConceptoDetalleNomina(conceptoDetalleNominaEnEmpresa.NombreCS, conceptoDetalleNominaEnEmpresa.Importe, conceptoDetalleNominaEnEmpresa.CodigoCS);

                    trabajadorDetalleNomina.ListaCSTrabajador.Add(conceptoDetalleNominaEnTrabajador);
                }

                // This is the same call with the same arguments as in the Importes branch.
                CalcularDatosLiquidacionesDetalleNomina(trabajadorDetalleNomina, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, codigosConceptosDevengos, codigosConceptosDescuentos, datosLiquidacion);
            }


            return trabajadorDetalleNomina;
        }
        #endregion Metodos privados
    }
}
