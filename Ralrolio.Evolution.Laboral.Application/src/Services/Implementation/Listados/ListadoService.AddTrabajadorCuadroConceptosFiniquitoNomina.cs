/*
 * Two private helpers of the listing service each build one row of a salary-concepts summary for
 * one worker. One works from severance settlements (ReciboFiniquito) and returns the row; the
 * other works from payslips (Nomina) and hands the row and a grouping key back through ref
 * parameters. Both find the worker by the pair's Key and, when TrabajadoresPorFichas is set,
 * replace the worker's centre fields with the centre from the first record's Ficha. They then
 * format the display name according to the sequence type and pass the row to shared helpers in a
 * fixed order: bases first, then accruals and deductions, then the net total.
 */
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// Builds one summary row from a worker's severance settlements. The pair's Key is used
        /// to find the worker, and the company id is the worker's. Unlike the payslip variant,
        /// Periodo is never set and amounts are always filled; no days or hours are added.
        /// </summary>
        private ListadoCuadroConceptosSalarialesNominaDto AddTrabajadorCuadroConceptosFiniquito(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoSecuencia1Enum tipoSecuencia, KeyValuePair<int, List<ReciboFiniquito>> nominasByEmpresaAndTrabajador, Boolean TrabajadoresPorFichas)
        {
            // The Key must match a worker in trabajadores; with no match FirstOrDefault gives null
            // and the property reads below throw.
            var trabajador = trabajadores.Where(i => i.Id == nominasByEmpresaAndTrabajador.Key).FirstOrDefault();

            if (TrabajadoresPorFichas)
            {
                trabajador = trabajadores.Where(i => i.Id == nominasByEmpresaAndTrabajador.Key).FirstOrDefault();

                // Only the first settlement's Ficha is consulted; if the list is empty or any link
                // down to CentroTrabajo is null, the worker keeps its existing centre.
                var nomina = nominasByEmpresaAndTrabajador.Value.FirstOrDefault();

                if (nomina != null && nomina.Ficha != null && nomina.Ficha.DatosIdentificacion != null && nomina.Ficha.DatosIdentificacion.CentroTrabajo != null)
                {
                    // These assignments overwrite the worker's own centre, and the row's Centro_Id
                    // later reads IdCentro, so the row ends up with the Ficha's centre.
                    trabajador.IdCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Id;
                    trabajador.CodigoCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Codigo.ToString();
                    trabajador.NombreCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Nombre;
                }
            }

            var listado = new ListadoCuadroConceptosSalarialesNominaDto(trabajador);
            listado.Ejercicio = periodo;

            // Any sequence type other than the three tested here leaves NombreTrabajador as the
            // constructor set it.
            if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
            {
                listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.NifCif, trabajador.NombreCompleto);
            }
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
            {
                if (TrabajadoresPorFichas) {
                    // The Ficha number falls back to 1 when the list is null or empty or the first
                    // record has no Ficha. For example, code 25, Ficha 3 and name ANA give "25.3 -
                    // ANA".
                    var numFicha = nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 1;
                    listado.NombreTrabajador = string.Format("{0}.{1} - {2}", trabajador.CodigoTrabajador, numFicha, trabajador.NombreCompleto);
                }
                else
                    listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.CodigoTrabajador, trabajador.NombreCompleto);
            }
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
            {
                if (TrabajadoresPorFichas) {
                    // Same fallback as above, with the NIF inserted; code 25, Ficha 3, NIF X and
                    // name ANA give "25.3 - X - ANA".
                    var numFicha = nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 1;
                    listado.NombreTrabajador = string.Format("{0}.{1} - {2} - {3}", trabajador.CodigoTrabajador, numFicha, trabajador.NifCif, trabajador.NombreCompleto);
                }
                else
                    listado.NombreTrabajador = string.Format("{0} - {1} - {2}", trabajador.CodigoTrabajador, trabajador.NifCif, trabajador.NombreCompleto);
            }

            // The company is the worker's, while the payslip variant takes it from a separate
            // pair.
            listado.Empresa_Id = trabajador.IdEmpresa;
            // The Key is used rather than trabajador.Id; the two are equal because the worker was
            // found by that Key.
            listado.Trabajador_Id = nominasByEmpresaAndTrabajador.Key;
            listado.Centro_Id = trabajador.IdCentro;

            // Bases and other items are created first so that accruals, deductions and the net
            // total have a structure to fill.
            CreacionBasesYOtrosCSTrabajador(listado);
            AddDevengosDeduccionesCuadroConceptosSalarialesFiniquito(listado, nominasByEmpresaAndTrabajador.Value.ToList());
            // The net total runs last, after every settlement's accruals and deductions have been
            // added.
            CalcularTotalNetoListado(listado);

            return listado;
        }

        /// <summary>
        /// Builds a row from a worker's payslips and hands it back through the ref listado, with
        /// clave as its grouping key. nominaKeyValue supplies only the company id; the worker and
        /// the payslips come from nominasByEmpresaAndTrabajador.
        /// </summary>
        private void AddTrabajadorCuadroConceptosNomina(IList<TrabajadorListadoDto> trabajadores, int periodo, TipoImportesDiasEnum importeDiasHoras, TipoSecuencia1Enum tipoSecuencia, KeyValuePair<int, List<Nomina>> nominaKeyValue, KeyValuePair<int, List<Nomina>> nominasByEmpresaAndTrabajador, ref ListadoCuadroConceptosSalarialesNominaDto listado, ref String clave, Boolean TrabajadoresPorFichas)
        {
            var trabajador = trabajadores.Where(i => i.Id == nominasByEmpresaAndTrabajador.Key).FirstOrDefault();
            if (TrabajadoresPorFichas)
            {
                trabajador = trabajadores.Where(i => i.Id == nominasByEmpresaAndTrabajador.Key).FirstOrDefault();

                var nomina = nominasByEmpresaAndTrabajador.Value.FirstOrDefault();

                if (nomina != null && nomina.Ficha != null && nomina.Ficha.DatosIdentificacion != null && nomina.Ficha.DatosIdentificacion.CentroTrabajo != null)
                {
                    trabajador.IdCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Id;
                    trabajador.CodigoCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Codigo.ToString();
                    trabajador.NombreCentro = nomina.Ficha.DatosIdentificacion.CentroTrabajo.Nombre;
                }
            }
            listado = new ListadoCuadroConceptosSalarialesNominaDto(trabajador);
            listado.Ejercicio = periodo;
            // Centro_Id is set after the optional Ficha override above, so it holds the Ficha's
            // centre when one was found.
            listado.Centro_Id = trabajador.IdCentro;

            if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_NifNombreTrabajador)
            {
                listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.NifCif, trabajador.NombreCompleto);
            }
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador)
            {
                if (TrabajadoresPorFichas) {
                    var numFicha = nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 1;
                    listado.NombreTrabajador = string.Format("{0}.{1} - {2}", trabajador.CodigoTrabajador, numFicha, trabajador.NombreCompleto);
                }
                else
                    listado.NombreTrabajador = string.Format("{0} - {1}", trabajador.CodigoTrabajador, trabajador.NombreCompleto);
            }
            else if (tipoSecuencia == TipoSecuencia1Enum.TipoSecuencia1Enum_CodigoTrabajador_NifTrabajador)
            {
                if (TrabajadoresPorFichas) {
                    var numFicha = nominasByEmpresaAndTrabajador.Value != null && nominasByEmpresaAndTrabajador.Value.ToList().FirstOrDefault() != null && nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha != null ? nominasByEmpresaAndTrabajador.Value.FirstOrDefault().Ficha.Numero : 1;
                    listado.NombreTrabajador = string.Format("{0}.{1} - {2} - {3}", trabajador.CodigoTrabajador, numFicha, trabajador.NifCif, trabajador.NombreCompleto);
                }
                else
                    listado.NombreTrabajador = string.Format("{0} - {1} - {2}", trabajador.CodigoTrabajador, trabajador.NifCif, trabajador.NombreCompleto);
            }

            // Periodo holds the same number as Ejercicio, as text; the severance variant leaves it
            // unset.
            listado.Periodo = periodo.ToString();

            // In this variant the company id is the key of the separate company pair and not the
            // worker's IdEmpresa.
            listado.Empresa_Id = nominaKeyValue.Key;
            listado.Trabajador_Id = nominasByEmpresaAndTrabajador.Key;
            // The key joins company and worker ids, so company 4 and worker 17 give "4_17".
            clave = nominaKeyValue.Key.ToString() + "_" + nominasByEmpresaAndTrabajador.Key.ToString();
            if (TrabajadoresPorFichas) { clave = nominaKeyValue.Key.ToString() + "_" + nominasByEmpresaAndTrabajador.Key.ToString(); }

            // An importeDiasHoras value other than the three handled here leaves the row with only
            // its name, ids and period.
            if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes)
            {
                CreacionBasesYOtrosCSTrabajador(listado);
                AddDevengosDeduccionesCuadroConceptosSalarialesNomina(listado, nominasByEmpresaAndTrabajador.Value.ToList());
                CalcularTotalNetoListado(listado);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_DiasHoras)
            {
                // In days/hours mode no bases, amounts or net total are produced.
                AddDiasHorasCuadroConceptosSalariales(listado, nominasByEmpresaAndTrabajador.Value.ToList(), periodo);
            }
            else if (importeDiasHoras == TipoImportesDiasEnum.TipoImportesDiasEnum_Importes_DiasHoras)
            {
                // This combined mode runs the amounts steps in the same order as importes mode.
                CreacionBasesYOtrosCSTrabajador(listado);
                AddDevengosDeduccionesCuadroConceptosSalarialesNomina(listado, nominasByEmpresaAndTrabajador.Value.ToList());
                CalcularTotalNetoListado(listado);
                // Days and hours are added only after the net total has been computed.
                AddDiasHorasCuadroConceptosSalariales(listado, nominasByEmpresaAndTrabajador.Value.ToList(), periodo);
            }
        }
    }
}
