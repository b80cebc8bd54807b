/*
 * Builds per-worker rows for a payroll summary listing from settlement (Liquidacion) data and adds
 * computed cost figures into them. AddTrabajadorResumenLiquidacionCalculado finds the worker whose
 * composite identifier equals clave and labels a new row by the chosen sequence type. It copies
 * the company concept list into that row and feeds the worker's settlements to
 * CalcularDatosLiquidacionResumenNomina. ResumenNominaLiquidacionesContainsClave finds the worker
 * the same way but adds arrears settlements into the row already stored under clave in
 * dictionaryListado. Both paths rely on the concept list having been copied first, because the
 * totals go into fixed positions of it and can be added several times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Returns a new row for one worker and one settlement group. clave must equal the
        /// composite identifier of one of the trabajadores, and the first match is used directly.
        /// In DiasHoras mode the row is returned without copying concepts or adding any amounts.
        /// </summary>
        private ListadoTrabajadoresDetalleNominaDto AddTrabajadorResumenLiquidacionCalculado(
            IList<TrabajadorListadoDto> trabajadores, bool IncluirLiquidacionDevengado,
            bool IncluirLiquidacionCalculado, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia, DateTime fechaInicio, DateTime fechaFin,
            Dictionary<string, ListadoDetalleNominaDto> dictionaryListado, string clave, ListadoDetalleNominaDto listado,
            KeyValuePair<int, List<Liquidacion>> liquidacionesByFicha, bool listadoPorFichas, IList<DatosLiquidacion> datosLiquidacion)
        {
            TrabajadorListadoDto trabajador = null;
            var key = string.Empty;
            // Both the worker match and the row label depend on whether the listing is grouped by
            // ficha.
            if (listadoPorFichas)
            {
                // Per-ficha mode matches on a concatenation with no separators: the contribution
                // account code padded to 11 digits and passed through RemoveIntro, then Nif, NumSS
                // and the ficha key of the settlement group.
                trabajador =
                    trabajadores.Where(
                        x =>
                            x.EmpresaTrabajo.CuentaCotizacion.Codigo.ToString().PadLeft(11, '0').RemoveIntro() +
                            x.Nif + x.NumSS + liquidacionesByFicha.Key == clave).FirstOrDefault();


                // The ficha number comes from the first settlement in the group. An empty group,
                // or a first settlement without a Ficha, gives 0.
                var numeroFicha = liquidacionesByFicha.Value.FirstOrDefault() != null && liquidacionesByFicha.Value.FirstOrDefault().Ficha != null ? liquidacionesByFicha.Value.FirstOrDefault().Ficha.Numero : 0;
                // Labels by sequence type: name only, NIF plus name, or otherwise code and ficha
                // number plus name. For example, code 15, ficha 2 and name N give "15.2-N".
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                    ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                        ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NombreCompleto;
                // The combined code-and-NIF sequence replaces the label chosen above, giving
                // "15.2-<NifCif>-N" for the same example. Every other type keeps the earlier
                // label.
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : key;
            }
            else
            {
                // Without fichas the match uses the worker Id padded to 11 digits (42 becomes
                // 00000000042), then Nif, NumSS and the listing's Ficha.
                trabajador =
                    trabajadores.Where(x => x.Id.ToString().PadLeft(11, '0') + x.Nif + x.NumSS + listado.Ficha == clave).FirstOrDefault();

                // Same labelling as above but without the ficha number, so code 15 and name N give
                // "15-N".
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                    ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                        ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : key;
            }

            // The row carries the label, both surnames, Id, worker code and NIF. The fourth
            // argument is always 0 on this path.
            var detalle = new ListadoTrabajadoresDetalleNominaDto(
                key,
                trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador,trabajador.NifCif);

            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Each company concept is copied into a new ConceptoDetalleNomina, so the worker
                // row gets its own entries in the same order.
                // CalcularDatosLiquidacionResumenNomina reads them by fixed index, so
                // ListaCSEmpresa must hold at least 31 entries.
                foreach (var trabajadorListadoDto in listado.ListaCSEmpresa)
                {
                    var data = trabajadorListadoDto;
                    var result = new ConceptoDetalleNomina(data.NombreCS, data.Importe, data.CodigoCS);
                    detalle.ListaCSTrabajador.Add(result);
                }

                

              
                // Settlement totals are added on top of the copied amounts rather than replacing
                // them.
                CalcularDatosLiquidacionResumenNomina(detalle, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, datosLiquidacion);
            }
            else
            {
                // DiasHoras adds nothing, while Importes_DiasHoras does the same work as Importes.
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                {
                }
                else
                    if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                    {
                        foreach (var trabajadorListadoDto in listado.ListaCSEmpresa)
                        {
                            var data = trabajadorListadoDto;
                            var result = new ConceptoDetalleNomina(data.NombreCS, data.Importe, data.CodigoCS);
                            detalle.ListaCSTrabajador.Add(result);
                        }
                        CalcularDatosLiquidacionResumenNomina(detalle, liquidacionesByFicha.Value.ToList(), fechaInicio, fechaFin, datosLiquidacion);
                    }
            }             

            return detalle;
        }

     
        /// <summary>
        /// Adds an arrears group into the worker row already stored under clave instead of building
        /// a new one, so arrears and ordinary settlements sum into the same concepts.
        /// dictionaryListado must contain clave, and its Trabajadores must include a row whose
        /// IdTrabajador matches the resolved worker.
        /// </summary>
        private void ResumenNominaLiquidacionesContainsClave(IList<TrabajadorListadoDto> trabajadores,
            bool incluirAtrasoDevengado, bool incluirAtrasoCalculado, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum selectedTipoSecuencia,
            DateTime fechaInicio, DateTime fechaFin, Dictionary<string, ListadoDetalleNominaDto> dictionaryListado, string clave, KeyValuePair<int, List<Liquidacion>> AtrasosByEmpresaAndTrabajador, bool listadoPorFichas, IList<DatosLiquidacion> datosLiquidacion)
        {
            TrabajadorListadoDto trabajador = null;

            var key = string.Empty;
            if (listadoPorFichas)
            {
                trabajador = trabajadores.Where(
                    x =>
                    x.EmpresaTrabajo.CuentaCotizacion.Codigo.ToString().PadLeft(11, '0').RemoveIntro() +
                    x.Nif + x.NumSS + AtrasosByEmpresaAndTrabajador.Key == clave).FirstOrDefault();

                // The ficha number and the labels follow the same rules as in
                // AddTrabajadorResumenLiquidacionCalculado, taken from the first arrears
                // settlement.
                var numeroFicha = AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault() != null && AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? AtrasosByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 0;
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                    ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                        ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NombreCompleto;
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "." + numeroFicha + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : key;
            }
            else
            {
                // Unlike AddTrabajadorResumenLiquidacionCalculado, the non-ficha match here has no
                // ficha part. Only the padded Id, Nif and NumSS must equal clave.
                trabajador = trabajadores.Where(x => x.Id.ToString().PadLeft(11, '0') + x.Nif + x.NumSS == clave).FirstOrDefault();

                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NombreTrabajador
                    ? trabajador.NombreCompleto
                    : selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador
                        ? trabajador.NifCif + "-" + trabajador.NombreCompleto : trabajador.CodigoTrabajador + "-" + trabajador.NombreCompleto;
                key = selectedTipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador ? trabajador.CodigoTrabajador + "-" + trabajador.NifCif + "-" + trabajador.NombreCompleto : key;
            }

            var detalle = new ListadoTrabajadoresDetalleNominaDto(
                key,
                trabajador.Apellido, trabajador.SegundoApellido, 0, trabajador.Id, trabajador.CodigoTrabajador, trabajador.NifCif);

            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                // Finds the stored row by worker Id and adds the arrears settlements into it. This
                // also recomputes the running average in position 29 over the combined count.
                CalcularDatosLiquidacionResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.IdTrabajador == trabajador.Id).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosLiquidacion);
            }
            else
            {
                // DiasHoras mode stops here without touching the stored row.
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
                {
                    return;
                }
                else
                    if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    CalcularDatosLiquidacionResumenNomina(dictionaryListado[clave].Trabajadores.Where(x => x.IdTrabajador == trabajador.Id).FirstOrDefault(), AtrasosByEmpresaAndTrabajador.Value.ToList(), fechaInicio, fechaFin, datosLiquidacion);
                }
            }         
        }

        /// <summary>
        /// Adds settlement-derived amounts into fixed positions of the row's concept list. Every
        /// position except the average in 29 uses +=, so repeated calls for the same row keep
        /// adding. The list must have at least 31 entries, in the order copied from the company
        /// concept list.
        /// </summary>
        private void CalcularDatosLiquidacionResumenNomina(ListadoTrabajadoresDetalleNominaDto listado,
            List<Liquidacion> liquidaciones, DateTime fechaInicio, DateTime fechaFin, IList<DatosLiquidacion> datosLiquidacion)
        {
            // Positions 4 and 5 take the sum of the helper's SS deduction values and the other
            // deductions.
            listado.ListaCSTrabajador[4].Importe += CalculoImportesCostesNominaHelper.GetDeduccionesSS(liquidaciones).Sum();
            listado.ListaCSTrabajador[5].Importe += CalculoImportesCostesNominaHelper.GetDeducciones(liquidaciones);
            // Positions 9 and 10 sum the Base of company contributions whose Codigo is "601" and
            // "602", across all settlements. Settlements without such contributions add 0.
            listado.ListaCSTrabajador[9].Importe += liquidaciones.SelectMany(x => x.AportacionesEmpresa.Where(y => y.Codigo == 601.ToString()))
                .Select(x => x.Base).ToList().Sum();

            listado.ListaCSTrabajador[10].Importe += liquidaciones.SelectMany(x => x.AportacionesEmpresa.Where(y => y.Codigo == 602.ToString()))
                .Select(x => x.Base).ToList().Sum();
            // Positions 13 and 14 take overtime bases from the helper; the second is for
            // structural overtime.
            listado.ListaCSTrabajador[13].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtra(liquidaciones);
            listado.ListaCSTrabajador[14].Importe += CalculoImportesCostesNominaHelper.GetBaseHorasExtraEstructurales(liquidaciones);
            // Position 21 sums the company SS amounts from the helper, which also receives
            // RepositoryFactory.
            listado.ListaCSTrabajador[21].Importe += CalculoImportesCostesNominaHelper.GetSegSocialEmpresa(liquidaciones, RepositoryFactory).Sum();
            // Position 26 starts from the TC1 cost computed with the false flag; surcharges may be
            // added to it below.
            listado.ListaCSTrabajador[26].Importe += CalculoImportesCostesNominaHelper.GetCosteTC1(liquidaciones, RepositoryFactory, false);

            // Surcharges are added only when datosLiquidacion is supplied. They go to position 27
            // and are added to 26 as well, so the TC1 figure includes them.
            if (datosLiquidacion != null)
            {
                listado.ListaCSTrabajador[27].Importe += CalculoImportesCostesNominaHelper.GetRecargo(liquidaciones, datosLiquidacion, RepositoryFactory);
                //Para la TC1 devolvemos el coste de cotización con Recargos
                listado.ListaCSTrabajador[26].Importe += CalculoImportesCostesNominaHelper.GetRecargo(liquidaciones, datosLiquidacion, RepositoryFactory);
            }
            #region Calculo TotalCosteEmpresa

            // Position 28 adds the helper's total company cost for these settlements.
            var totalSegSS = CalculoImportesCostesNominaHelper.GetTotalCosteEmpresa(liquidaciones, RepositoryFactory);
            listado.ListaCSTrabajador[28].Importe += totalSegSS;

            #endregion

            // Position 29 keeps the number of settlements in Cantidad and the sum of daily costs
            // in ImporteTotal. An empty list adds 0 to both, and the guard below then leaves
            // Importe unchanged when the count is still 0.
            listado.ListaCSTrabajador[29].Cantidad += liquidaciones.Count;
            listado.ListaCSTrabajador[29].ImporteTotal += CalculoImportesCostesNominaHelper.GetCosteDiario(liquidaciones);

            // Cantidad accumulates the settlement count alongside ImporteTotal, so when this runs
            // again on the same row for arrears the average divides the combined total by the
            // combined count. Example: 300 over 3 settlements, then 100 over 1 arrear gives
            // 400 / 4 = 100.
            if (listado.ListaCSTrabajador[29].Cantidad > 0)
                listado.ListaCSTrabajador[29].Importe = listado.ListaCSTrabajador[29].ImporteTotal /
                                                        listado.ListaCSTrabajador[29].Cantidad;

            // Position 30 adds the accrued hourly cost from the helper.
            listado.ListaCSTrabajador[30].Importe += CalculoImportesCostesNominaHelper.GetCosteHoraDevengada(liquidaciones);
        }
    }
}
