/*
 * Adds one worker's arrears, extra-pay or settlement receipts to a salary concept table held in a
 * dictionary keyed by a string from the caller. Each of the three methods first checks whether the
 * key already has a row. If it does, the group's earnings and deductions are added to that row and
 * its net total is worked out again; if not, a new row is built for the worker and stored under
 * the key. Both paths run only when amounts are requested, so for days or hours alone a call
 * changes nothing. The arrears and extra-pay methods build a new row themselves, taking the worker
 * and its label from the group's first receipt, while the settlement method leaves building the
 * row to AddTrabajadorCuadroConceptosFiniquito.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.Enums.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService
    {

        #region Métodos Privados

        #region Cuadros de conceptos

        /// <summary>
        /// Merges one group of arrears receipts into the table. Calls with the same key add into
        /// one row: the first call creates it and later calls only add amounts.
        /// incluirAtrasoDevengado and datosAtraso go unchanged to the arrears adder and do not
        /// affect the row's worker or label.
        /// </summary>
        private void AddTrabajadorCuadroConceptosAtrasos(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoImportesDiasEnum importeDiasHoras, bool incluirAtrasoDevengado, TipoSecuencia1Enum tipoSecuencia, Dictionary<string, ListadoCuadroConceptosSalarialesNominaDto> dictionaryListado, KeyValuePair<int, List<Atraso>> nominasByEmpresaAndTrabajador, ref string clave, bool TrabajadoresPorFichas, IList<DatosAtraso> datosAtraso)
        {
            if (dictionaryListado.ContainsKey(clave))
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // The group is copied into a list and added to the row already stored under
                    // this key.
                    AddDevengosDeduccionesCuadroConceptosSalarialesAtrasos(dictionaryListado[clave], nominasByEmpresaAndTrabajador.Value.ToList(), incluirAtrasoDevengado, datosAtraso);
                    // The net is recalculated after every addition rather than once at the end, so
                    // the stored row's total includes all groups merged so far.
                    CalcularTotalNetoListado((ListadoCuadroConceptosSalarialesNominaDto)dictionaryListado[clave]);
                }
            }
            else
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // Look up the worker in the company of the first receipt, by that receipt's
                    // worker: the list's Id is the worker's id whether it holds one row per worker
                    // or one per employment record. The group must hold at least one receipt.
                    var trabajador = trabajadores.Where(x => x.CodigoEmpresa == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Empresa.Codigo && x.Id == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();

                    // Per-record mode also copies the work centre of the first receipt's record
                    // onto the worker before the row is built from it.
                    if (TrabajadoresPorFichas)
                    {
                        // In per-record mode this repeats the lookup, so every record of a worker
                        // resolves to that worker's list entry.
                        trabajador = trabajadores.Where(x => x.CodigoEmpresa == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Empresa.Codigo && x.Id == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();


                        Atraso nominaAtraso = nominasByEmpresaAndTrabajador.Value.FirstOrDefault();

                        // The centre is copied only when the receipt, its record, the record's
                        // identification data and its centre are all present; otherwise the worker
                        // keeps the centre it already had.
                        if (nominaAtraso != null && nominaAtraso.Ficha != null && nominaAtraso.Ficha.DatosIdentificacion != null && nominaAtraso.Ficha.DatosIdentificacion.CentroTrabajo != null)
                        {
                            trabajador.IdCentro = nominaAtraso.Ficha.DatosIdentificacion.CentroTrabajo.Id;
                            // The numeric centre code is turned into text for the worker's string
                            // field.
                            trabajador.CodigoCentro = nominaAtraso.Ficha.DatosIdentificacion.CentroTrabajo.Codigo.ToString();
                            trabajador.NombreCentro = nominaAtraso.Ficha.DatosIdentificacion.CentroTrabajo.Nombre;
                        }
                    }
                    
                    // The worker must be in trabajadores with the first receipt's company code and
                    // worker id, because trabajador is dereferenced here and in the label below.
                    var listado = new ListadoCuadroConceptosSalarialesNominaDto(trabajador);
                    // Ejercicio is set only when the row is created; later merges under the same
                    // key keep it.
                    listado.Ejercicio = periodo;

                    // The label depends on the chosen ordering. NifNombreTrabajador gives "NIF - name",
                    // CodigoTrabajador gives "code - name", and CodigoTrabajador_NifTrabajador gives "code - NIF -
                    // name". Any other ordering leaves the label as the constructor set it.
                    if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                        listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.NifCif, trabajador.NombreCompleto);
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                    {
                        // For arrears, the record number is not added under CodigoTrabajador, even in
                        // per-record mode.
                        listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.CodigoTrabajador, trabajador.NombreCompleto);
                    }
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    {
                        if (TrabajadoresPorFichas)
                        {
                            // The record number falls back to 1 when the group is null or empty,
                            // or its first receipt has no record. With code 15 and record 2 the
                            // label reads "15.2 - NIF - name"; outside per-record mode it is "15 -
                            // NIF - name".
                            int numero = (nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha != null) ? nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha.Numero : 1;
                            listado.NombreTrabajador = string.Format("{0}.{1} - {2} - {3}", trabajador.CodigoTrabajador, numero, trabajador.NifCif, trabajador.NombreCompleto);
                        }
                        else
                            listado.NombreTrabajador = string.Format("{0} - {1} - {2}", trabajador.CodigoTrabajador, trabajador.NifCif, trabajador.NombreCompleto);
                    }

                        // CreacionBasesYOtrosCSTrabajador runs on the new row before any amounts
                        // are added, and the net total is computed last, after both.
                        CreacionBasesYOtrosCSTrabajador(listado);

                        // The arrears inputs are used only here, when amounts are added; nothing
                        // earlier in the new row depends on them.
                        AddDevengosDeduccionesCuadroConceptosSalarialesAtrasos(listado, nominasByEmpresaAndTrabajador.Value.ToList(), incluirAtrasoDevengado, datosAtraso);
                        CalcularTotalNetoListado(listado);


                        // Only this branch inserts, and only after ContainsKey found no row for
                        // the key, so each key gets one row and later calls with it take the merge
                        // branch.
                        dictionaryListado.Add(clave, listado);
                    
                }
                
            }
        }

        /// <summary>
        /// Follows the arrears flow for extra-pay receipts. The new row differs in two ways: the
        /// record number is also shown under the CodigoTrabajador ordering, and the company, worker
        /// and centre ids are copied onto the row from the resolved worker.
        /// </summary>
        private void AddTrabajadorCuadroConceptosPagaExtra(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum tipoSecuencia, Dictionary<string, ListadoCuadroConceptosSalarialesNominaDto> dictionaryListado, KeyValuePair<int, List<ReciboPagaExtra>> nominasByEmpresaAndTrabajador, ref string clave, bool TrabajadoresPorFichas)
        {
            if (dictionaryListado.ContainsKey(clave))
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // Extra-pay amounts need only the receipts; the period, ordering and
                    // per-record flag matter only when a row is created.
                    AddDevengosDeduccionesCuadroConceptosSalarialesPagaExtra(dictionaryListado[clave], nominasByEmpresaAndTrabajador.Value.ToList());
                    CalcularTotalNetoListado((ListadoCuadroConceptosSalarialesNominaDto)dictionaryListado[clave]);
                }
            }
            else
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // The worker is resolved from the first receipt's company and worker. The group
                    // must not be empty.
                    var trabajador = trabajadores.Where(x => x.CodigoEmpresa == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Empresa.Codigo && x.Id == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();
                    
                    if (TrabajadoresPorFichas)
                    {
                        // In per-record mode the lookup is repeated, and the result overrides the
                        // previous one.
                        trabajador = trabajadores.Where(x => x.CodigoEmpresa == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Empresa.Codigo && x.Id == nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Trabajador.Id).FirstOrDefault();

                        ReciboPagaExtra nominaPaga = nominasByEmpresaAndTrabajador.Value.FirstOrDefault();

                        // As for arrears, the first receipt's record gives the work centre only
                        // when every link down to CentroTrabajo is present.
                        if (nominaPaga != null && nominaPaga.Ficha != null && nominaPaga.Ficha.DatosIdentificacion != null && nominaPaga.Ficha.DatosIdentificacion.CentroTrabajo != null)
                        {
                            trabajador.IdCentro = nominaPaga.Ficha.DatosIdentificacion.CentroTrabajo.Id;
                            trabajador.CodigoCentro = nominaPaga.Ficha.DatosIdentificacion.CentroTrabajo.Codigo.ToString();
                            trabajador.NombreCentro = nominaPaga.Ficha.DatosIdentificacion.CentroTrabajo.Nombre;
                        }
                    }

                    var listado = new ListadoCuadroConceptosSalarialesNominaDto(trabajador);
                    listado.Ejercicio = periodo;
                    // As for arrears, an ordering not listed here leaves NombreTrabajador as the
                    // constructor set it.
                    if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
                    {
                        listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.NifCif, trabajador.NombreCompleto);
                    }
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
                    {
                        // Unlike arrears, the extra-pay label adds the record number under
                        // CodigoTrabajador as well: "code.number - name".
                        if (TrabajadoresPorFichas)
                        {
                            // The record number falls back to 1 when it cannot be read; with code
                            // 15 and record 3 the label reads "15.3 - name".
                            int numero = (nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha != null) ? nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha.Numero : 1;
                            listado.NombreTrabajador = string.Format("{0}.{1} - {2}", trabajador.CodigoTrabajador, numero, trabajador.NombreCompleto);
                        }
                        else
                            listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.CodigoTrabajador, trabajador.NombreCompleto);
                    }
                    else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
                    {
                        if (TrabajadoresPorFichas)
                        {
                            // Same fallback to 1; with code 15 and record 3 the label reads "15.3
                            // - NIF - name".
                            int numero = (nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha != null) ? nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault().Ficha.Numero : 1;
                            listado.NombreTrabajador = string.Format("{0}.{1} - {2} - {3}", trabajador.CodigoTrabajador, numero, trabajador.NifCif, trabajador.NombreCompleto);
                        }
                        else
                            listado.NombreTrabajador = string.Format("{0} - {1} - {2}", trabajador.CodigoTrabajador, trabajador.NifCif, trabajador.NombreCompleto);
                    }
                    
                    // These ids are read after the per-record centre copy, so in that mode
                    // Centro_Id is the centre of the first receipt's record when that centre was
                    // present.
                    listado.Empresa_Id = trabajador.IdEmpresa;
                    listado.Trabajador_Id = trabajador.Id;
                    listado.Centro_Id = trabajador.IdCentro;

                    // Same order as for arrears: prepare the row, add the receipts' amounts, then
                    // compute the net.
                    CreacionBasesYOtrosCSTrabajador(listado);
                    AddDevengosDeduccionesCuadroConceptosSalarialesPagaExtra(listado, nominasByEmpresaAndTrabajador.Value.ToList());
                    CalcularTotalNetoListado(listado);

                    // The key was found missing at the top, so this Add stores the first row for
                    // it; later groups with the same key are merged by the first branch.
                    dictionaryListado.Add(clave, listado);

                }
            }
        }

        /// <summary>
        /// Settlement version of the same merge-or-create step. Its parameter order differs from
        /// the other two methods: the per-record flag comes before the dictionary. Worker lookup
        /// and labelling for new settlement rows happen in AddTrabajadorCuadroConceptosFiniquito,
        /// which receives the ordering and the per-record flag.
        /// </summary>
        private void AddTrabajadorCuadroFiniquito(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum tipoSecuencia, bool TrabajadoresPorFichas, Dictionary<string, ListadoCuadroConceptosSalarialesNominaDto> dictionaryListado, KeyValuePair<int, List<ReciboFiniquito>> nominasByEmpresaAndTrabajador, ref string clave)
        {
            if (dictionaryListado.ContainsKey(clave))
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // As with extra pay, only the receipts are needed to add to an existing
                    // settlement row, and the net is recalculated right after.
                    AddDevengosDeduccionesCuadroConceptosSalarialesFiniquito(dictionaryListado[clave], nominasByEmpresaAndTrabajador.Value.ToList());
                    CalcularTotalNetoListado((ListadoCuadroConceptosSalarialesNominaDto)dictionaryListado[clave]);
                }
            }
            else
            {
                //Solo si se calculan importes, no horas ni días
                if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes || importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
                {
                    // The helper returns the complete new row; this method neither reads nor
                    // changes its worker, label or ids.
                    var listado = AddTrabajadorCuadroConceptosFiniquito(trabajadores, periodo, tipoSecuencia, nominasByEmpresaAndTrabajador, TrabajadoresPorFichas);
                    // Unlike the creation paths above, CalcularTotalNetoListado is not called
                    // here, so the row is stored exactly as the helper returned it.
                    dictionaryListado.Add(clave, listado);

                }
            }
        }

        #endregion

        #endregion
    }
}
