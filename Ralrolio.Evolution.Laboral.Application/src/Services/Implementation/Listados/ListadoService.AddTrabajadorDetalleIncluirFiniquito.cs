/*
 * Builds one detail row of a payroll-detail listing from a group of settlement receipts, keyed by
 * either a file or a worker. It picks the worker, builds a display label from the selected
 * sequence type, and copies the listing's company concept list into the row. Only when amounts are
 * selected does it pass the group's receipts and the accrual and deduction codes to
 * CalcularDatosDetalleFiniquitoTrabajador to fill in figures.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The pair's key is a file id when listadoPorFichas is true, otherwise a worker id. If
        /// SelectedImportesDiasHoras matches neither option, the row is returned with no concepts.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorDetalleIncluirFiniquito(IEnumerable<TrabajadorListadoDto> trabajadores, IEnumerable<EmpresaLaboralListadoDto> empresas, TipoImportesDiasEnum? SelectedImportesDiasHoras, TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<ReciboFiniquito>> finiquitosByFicha, bool listadoPorFichas, string[] codigosDevengos, string[] codigosDeducciones)
        {
            TrabajadorListadoDto trabajador;
            string nombre;
            int? idFicha = null;

            if (listadoPorFichas)
            {
                // In file mode the worker comes from the group's first receipt. If the group is
                // empty, or that receipt lacks Ficha or Trabajador, no worker matches.
                var primerFiniquito = finiquitosByFicha.Value.FirstOrDefault();
                trabajador = trabajadores.FirstOrDefault(t => primerFiniquito != null && primerFiniquito.Ficha != null && primerFiniquito.Trabajador != null && t.Id == primerFiniquito.Trabajador.Id);
                // The file number falls back to 0 when there is no first receipt or it has no
                // Ficha. For example, code T01 and file 3 give "T01.3-" followed by the full name.
                int numeroFicha = primerFiniquito != null && primerFiniquito.Ficha != null ? primerFiniquito.Ficha.Numero : 0;

                if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                    nombre = trabajador.NombreCompleto;
                else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                    nombre = trabajador.NifCif + "-" + trabajador.NombreCompleto;
                else
                    nombre = trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NombreCompleto;

                // Overrides the fallback above, so CodigoTrabajador_NifTrabajador gets code, file number, tax ID and
                // name; a null choice or any other value keeps the code-and-file-number form.
                if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    nombre = trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto;

                // Recorded so the row can later be tagged with the file key.
                idFicha = finiquitosByFicha.Key;
            }
            else
            {
                // Here the key is matched against worker ids, and labels omit the file number, as
                // in "T01-" followed by the name.
                trabajador = trabajadores.FirstOrDefault(t => t.Id == finiquitosByFicha.Key);

                if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador)
                    nombre = trabajador.NombreCompleto;
                else if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                    nombre = trabajador.NifCif + "-" + trabajador.NombreCompleto;
                else
                    nombre = trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;

                // Overrides the fallback label for this sequence type, adding the tax ID after the
                // code.
                if (SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    nombre = trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto;
            }

            // The row starts with the composed label and 0 in the constructor's fourth argument.
            var detalle = new ListadoTrabajadoresDetalleNominaDto(nombre, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
            if (idFicha.HasValue)
            {
                // In file mode IdTrabajador is replaced by the file key, so rows from different
                // files of one worker stay distinguishable.
                detalle.IdTrabajador = idFicha.Value;
            }

            if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Each concept is rebuilt from its name, amount and code, so the row holds its own
                // objects rather than the listing's.
                foreach (ConceptoDetalleNomina concepto in listado.ListaCSEmpresa)
                {
                    detalle.ListaCSTrabajador.Add(new ConceptoDetalleNomina(concepto.NombreCS, concepto.Importe, concepto.CodigoCS));
                }
                // The receipts are materialised into a list before the calculation runs.
                CalcularDatosDetalleFiniquitoTrabajador(detalle, finiquitosByFicha.Value.ToList(), codigosDevengos, codigosDeducciones);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                // Days/hours mode copies the same concepts but runs no settlement calculation.
                foreach (ConceptoDetalleNomina concepto in listado.ListaCSEmpresa)
                {
                    detalle.ListaCSTrabajador.Add(new ConceptoDetalleNomina(concepto.NombreCS, concepto.Importe, concepto.CodigoCS));
                }
            }

            return detalle;
        }
    }
}
