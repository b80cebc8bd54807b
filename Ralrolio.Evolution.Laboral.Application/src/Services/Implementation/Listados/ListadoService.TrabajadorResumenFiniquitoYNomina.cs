/*
 * Builds one worker row of a payroll summary listing, either from that worker's settlement
 * receipts or from their payslips. Each method resolves the worker in the supplied trabajadores
 * list, builds a display label according to the chosen sequence type, and copies the company's
 * concept list into the row. It then hands the grouped documents to the matching calculation
 * routine for amounts, days and hours, or both. When listadoPorFichas is set, the label also
 * carries the personnel-file number taken from the first document in the group.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService
    {
        /// <summary>
        /// Returns a new summary row for one group of settlement receipts; the group key is used as
        /// the worker id only when listadoPorFichas is false. Amounts come from
        /// CalcularDatosFiniquitoResumenNomina, while the days-and-hours mode only copies the
        /// concept columns. If importeDiasHoras matches none of the three modes, the row is
        /// returned with identity data and an empty concept list.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenFiniquito(IList<TrabajadorListadoDto> trabajadores, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<ReciboFiniquito>> finiquitosByEmpresaAndTrabajador, bool listadoPorFichas)
        {
            var trabajador = new TrabajadorListadoDto();
            string nombreTSecuencia1 = string.Empty;
            if (listadoPorFichas)
            {
                // Grouped by personnel file, so the worker is taken from the first settlement's
                // Trabajador rather than from the group key.
                trabajador = trabajadores.Where(t => t.Id == finiquitosByEmpresaAndTrabajador.Value.FirstOrDefault()?.Trabajador?.Id).FirstOrDefault();
                // Uses the first receipt's Ficha.Numero, falling back to 0 when the group is empty
                // or that receipt has no Ficha, so the label then reads as "code.0-…".
                int numFicha = finiquitosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && finiquitosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? finiquitosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                // Any sequence type other than the two name-based ones falls through to the code
                // form. For example, code 15, file 2 and name "Y" give "15.2-Y", while
                // NifNombreTrabajador gives "nif-Y".
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto :
                  selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numFicha + "-" + trabajador.NombreCompleto;
                // Applied after the first choice, so it replaces the label only for
                // CodigoTrabajador_NifTrabajador. With the same example this gives "15.2-nif-Y".
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTSecuencia1;
            }
            else
            {
                // The worker must exist in trabajadores, because the label expressions below
                // dereference the result of FirstOrDefault without a null check.
                trabajador = trabajadores.Where(t => t.Id == finiquitosByEmpresaAndTrabajador.Key).FirstOrDefault();
                // Without files there is no file number, so the code form is "15-Y" rather than
                // "15.2-Y".
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto :
                  selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto :
                    trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTSecuencia1;
            }

            // The row's identity fields (label, surnames, id, code and NIF) are fixed here from
            // the resolved worker. The list-specific fields are filled in afterwards.
            var trabajadorResumenNomina = new ListadoTrabajadoresDetalleNominaDto(nombreTSecuencia1, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes) // Obtenemos conceptos
            {
                // Each company concept is copied into a fresh ConceptoDetalleNomina carrying its
                // name, amount and code. This gives every worker row its own entries, in the same
                // order as listado.ListaCSEmpresa, rather than sharing the company's objects.
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }

                // The receipts are passed as a new list together with the period bounds, so the
                // calculation routine receives the whole group for this worker or file.
                CalcularDatosFiniquitoResumenNomina(trabajadorResumenNomina, finiquitosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                // In days-and-hours mode settlements get only the copied concept columns; no
                // calculation routine is called for them.
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }

                CalcularDatosFiniquitoResumenNomina(trabajadorResumenNomina, finiquitosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
            }

            return trabajadorResumenNomina;
        }
        /// <summary>
        /// Payslip counterpart of the settlement method. In amounts mode it calls
        /// CalcularDatosResumenNominaTrabajador, in days-and-hours mode it calls
        /// CalcularDiasHorasResumenNomina with the period, and in the combined mode it calls both.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenIncluirNomina(IList<TrabajadorListadoDto> trabajadores, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin, ListadoDetalleNominaDto listado, KeyValuePair<int, List<Nomina>> nominasByEmpresaAndTrabajador, bool listadoPorFichas)
        {
            var trabajador = new TrabajadorListadoDto();
            string nombreTSecuencia1 = string.Empty;
            // Stays null outside file mode, so the constructor's trabajador.Id is kept in that
            // case.
            int? idTrabajador = null;
            if (listadoPorFichas)
            {
                // Grouped by personnel file, so the worker is taken from the first payslip's
                // Trabajador rather than from the group key.
                trabajador = trabajadores.Where(t => t.Id == nominasByEmpresaAndTrabajador.Value.FirstOrDefault()?.Trabajador?.Id).FirstOrDefault();
                int numFicha = nominasByEmpresaAndTrabajador.Value.FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto :
                  selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numFicha + "-" + trabajador.NombreCompleto;
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTSecuencia1;
                // In file mode the group key is kept, to overwrite the row's IdTrabajador after
                // construction.
                idTrabajador = nominasByEmpresaAndTrabajador.Key;
            }
            else
            {
                trabajador = trabajadores.Where(t => t.Id == nominasByEmpresaAndTrabajador.Key).FirstOrDefault();
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador ? trabajador.NombreCompleto :
                  selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador ? trabajador.NifCif + "-" + trabajador.NombreCompleto :
                    trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                nombreTSecuencia1 = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : nombreTSecuencia1;
            }

            var trabajadorResumenNomina = new ListadoTrabajadoresDetalleNominaDto(nombreTSecuencia1, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);
            // Only set in file mode. The row's IdTrabajador then holds the group key instead of
            // the id of the worker found from the first payslip.
            if (idTrabajador != null)
            {
                trabajadorResumenNomina.IdTrabajador = (int)idTrabajador;
            }
           
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes) // Obtenemos conceptos
            {
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }

                CalcularDatosResumenNominaTrabajador(trabajadorResumenNomina, nominasByEmpresaAndTrabajador.Value.ToList());
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }

                // Unlike settlements, payslips in this mode do get their days and hours computed,
                // using fechaInicio and fechaFin.
                CalcularDiasHorasResumenNomina(trabajadorResumenNomina, nominasByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                foreach (var cdnEm in listado.ListaCSEmpresa)
                {
                    ConceptoDetalleNomina detalleNom = cdnEm;
                    ConceptoDetalleNomina newDetalleNom = new ConceptoDetalleNomina(detalleNom.NombreCS, detalleNom.Importe, detalleNom.CodigoCS);
                    trabajadorResumenNomina.ListaCSTrabajador.Add(newDetalleNom);
                }

                // Amounts are computed first and days and hours second, each from its own copy of
                // the payslip group.
                CalcularDatosResumenNominaTrabajador(trabajadorResumenNomina, nominasByEmpresaAndTrabajador.Value.ToList());
                CalcularDiasHorasResumenNomina(trabajadorResumenNomina, nominasByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin);
            }
                        
            // The caller receives a row already filled according to importeDiasHoras.
            return trabajadorResumenNomina;
        }
    }
}
