using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService
    {
        /// <summary>
        /// The payroll summary of the workers of the centres: the payroll detail of the same pay
        /// documents (p1 to p5: payslips, extra pays, settlements, accrued and calculated arrears;
        /// p6: print the worker's NIF), for every company holding those centres. The output mode is
        /// the caller's.
        /// </summary>
        public IList<ListadoDetalleNominaDto> GetDatosResumenNominaDinamico(IList<TrabajadorListadoDto> listaTrabajadores, IEnumerable<CentroListadoDto> enumerable, bool p1, bool p2, bool p3, bool p4, bool p5, TipoImportesDiasEnum tipoImportesDiasEnum, bool p6, DateTime dateTime1, DateTime dateTime2, ModoSalidaEnum modoSalidaEnum, TipoSecuencia1Enum selectedTipoSecuencia, bool listadoPorFichas, bool imprimirSoloTotales, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado)
        {
            return GetDatosDetalleNominaDinamico(GetEmpresasCentros((TipoCuentaBanco?)null, (int?)null), enumerable, listaTrabajadores,
                IncluirNomina: p1, IncluirPagaExtra: p2, IncluirFiniquito: p3, IncluirAtrasoDevengado: p4, IncluirAtrasoCalculado: p5,
                SelectedImportesDiasHoras: tipoImportesDiasEnum, ImprimirNIFTrabajador: p6, SelectedTipoSecuencia: selectedTipoSecuencia,
                PeriodoInicial: dateTime1, PeriodoFinal: dateTime2, listadoPorFichas: listadoPorFichas, imprimirSoloTotales: imprimirSoloTotales,
                IncluirLiquidacionDevengado: IncluirLiquidacionDevengado, IncluirLiquidacionCalculado: IncluirLiquidacionCalculado,
                IncluirBonusDevengado: IncluirBonusDevengado, IncluirBonusCalculado: IncluirBonusCalculado);
        }

        /// <summary>
        /// No screen asks for the payroll detail by department: its pieces (ListadoService.AnyadirCalculoDetalleTrabajador to .CalcularDevengosDeduccionesDepartamentos)
        /// come from another version of the listing DTOs and stay out of the build.
        /// </summary>
        public IList<ListadoDetalleNominaDto> GetDatosDepartamentos(IEnumerable<EmpresaLaboralListadoDto> enumerable1, IEnumerable<TrabajadorListadoDto> enumerable2, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime PeriodoFinal, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia)
        {
            throw new NotSupportedException("GetDatosDepartamentos");
        }

        /// <summary>
        /// No screen asks for the payroll detail by category, and no piece of it stands in this
        /// version.
        /// </summary>
        public IList<ListadoDetalleNominaDto> GetDatosCategorias(IEnumerable<EmpresaLaboralListadoDto> empresa, IEnumerable<TrabajadorListadoDto> trabajadores, bool IncluirNomina, bool IncluirPagaExtra, bool IncluirFiniquito, bool IncluirAtrasoDevengado, bool IncluirAtrasoCalculado, TipoDatosListadoEnum? SelectedTipoDatosListado, DateTime PeriodoInicial, DateTime dateTime, bool IncluirLiquidacionCalculado, bool IncluirLiquidacionDevengado, bool IncluirBonusCalculado, bool IncluirBonusDevengado, TipoSecuencia1Enum SelectedTipoSecuencia)
        {
            throw new NotSupportedException("GetDatosCategorias");
        }
    }
}
