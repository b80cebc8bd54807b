using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Builds one worker's report line from the arrears grouped under one record number (the
        /// key of atrasosByFicha). The worker is looked up through the first arrear's worker, so
        /// the group must not be empty.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorDetalleIncluirAtraso(IEnumerable<TrabajadorListadoDto> trabajadores,
            IEnumerable<EmpresaLaboralListadoDto> empresas, TipoImportesDiasEnum? SelectedImportesDiasHoras,
            TipoSecuencia1Enum? SelectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin,
            ListadoDetalleNominaDto listado, KeyValuePair<int, List<Atraso>> atrasosByFicha, bool listadoPorFichas,
            string[] codigosConceptosDevengos, string[] codigosConceptosDescuentos, bool soloAtrasos, bool isBonus = false)
        {
            TrabajadorListadoDto trabajador = null;
            string nombreYCodigo;
            int? ficha = null;
            var fichaTrabajador = 0;

            if (listadoPorFichas)
            {
                trabajador = trabajadores.Where(e => e.Id == atrasosByFicha.Value.FirstOrDefault()?.Trabajador.Id).FirstOrDefault();
                // The label uses the record number shown on the arrear's record, which is 0 when
                // the first arrear has no record. The group key is kept separately in ficha.
                fichaTrabajador = atrasosByFicha.Value.FirstOrDefault()?.Ficha != null ? atrasosByFicha.Value.FirstOrDefault().Ficha.Numero : 0;

                nombreYCodigo = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                ? trabajador.NombreCompleto
                : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                : trabajador.CodigoTrabajador + "." + fichaTrabajador + "-" + trabajador.NombreCompleto;
                ficha = atrasosByFicha.Key;
                // This second pass overrides the label only for
                // CodigoTrabajador_NifTrabajador; any other ordering keeps the label chosen
                // above. For example, code 12 and record 3 give "12.3-" + tax ID + "-" + name.
                nombreYCodigo = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                    ? trabajador.CodigoTrabajador + "." + fichaTrabajador + "-" + trabajador.NifCif + "-" +
                      trabajador.NombreCompleto
                    : nombreYCodigo;
            }
            else
            {
                trabajador = trabajadores.Where(e => e.Id == atrasosByFicha.Value.FirstOrDefault()?.Trabajador.Id).FirstOrDefault();
                nombreYCodigo = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                    ? trabajador.NombreCompleto
                    : SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                        ? trabajador.NifCif + "-" + trabajador.NombreCompleto
                        : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                // Only CodigoTrabajador_NifTrabajador overrides the label set just above, so the two
                // assignments must stay in this order.
                nombreYCodigo = SelectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador
                    ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto
                    : nombreYCodigo;
            }
            // The fourth argument always starts at 0 for a new line.
            var trabajadorDetalle = new ListadoTrabajadoresDetalleNominaDto(nombreYCodigo, trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            // ficha is set only when listing by record, so only then is IdTrabajador replaced by
            // the record key instead of the worker's Id.
            if (ficha.HasValue)
            {
                trabajadorDetalle.IdTrabajador = atrasosByFicha.Key;
            }

            // The worker line gets its own copies of the company's pay concepts before its arrears
            // are filled in. With DiasHoras or no format chosen, the line is returned with
            // no concepts and no arrears.
            if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                foreach (var conceptoEmpresa in listado.ListaCSEmpresa)
                {
                    var cs = conceptoEmpresa;
                    var c = new ConceptoDetalleNomina(cs.NombreCS, cs.Importe, cs.CodigoCS);
                    trabajadorDetalle.ListaCSTrabajador.Add(c);
                }
                //Se rellenan los atrasos de este trabajador
                CalcularDatosDetalleAtrasoTrabajador(trabajadorDetalle, atrasosByFicha.Value.ToList(), codigosConceptosDevengos, codigosConceptosDescuentos, soloAtrasos, listado, isBonus);
            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {

            }
            else if (SelectedImportesDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                foreach (var conceptoEmpresa in listado.ListaCSEmpresa)
                {
                    var cs = conceptoEmpresa;
                    var c = new ConceptoDetalleNomina(cs.NombreCS, cs.Importe, cs.CodigoCS);
                    trabajadorDetalle.ListaCSTrabajador.Add(c);
                }
                //Se rellenan los atrasos de este trabajador
                CalcularDatosDetalleAtrasoTrabajador(trabajadorDetalle, atrasosByFicha.Value.ToList(), codigosConceptosDevengos, codigosConceptosDescuentos, soloAtrasos, listado, isBonus);
            }

            return trabajadorDetalle;
        }
    }
}
