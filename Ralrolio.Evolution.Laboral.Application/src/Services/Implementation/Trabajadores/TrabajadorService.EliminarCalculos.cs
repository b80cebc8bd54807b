/*
 * Part of the worker service that moves between a company's workers, looks up a record's work
 * centre and deletes stored calculations. The previous and next lookups compare only Ids within
 * the current worker's company and wrap around at either end. EliminarCalculos loops over the
 * chosen workers and, for each one, calls a separate deletion method for every kind of calculation
 * whose flag is set, always using the worker's IdFichaReferida.
 */
using AutoMapper;
using AutoMapper.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {

        /// <summary>
        /// Returns the company's worker with the next lower Id. For the lowest Id it wraps to the
        /// highest, and it returns actual unchanged when no other worker exists.
        /// </summary>
        public TrabajadorDto GetTrabajadorAnterior(TrabajadorDto actual)
        {
            var trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id < actual.Id && t.EmpresaId == actual.EmpresaId)
                                              .OrderByDescending(t => t.Id).FirstOrDefault();
            // Wrap-around case: with Ids 3, 7 and 9 and actual 3, no lower Id exists. Sorting the
            // higher Ids in descending order and taking the first gives 9.
            if (trabajador == null)
                trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id > actual.Id && t.EmpresaId == actual.EmpresaId)
                                              .OrderByDescending(t => t.Id).FirstOrDefault();

            if (trabajador == null)
                return actual;

            // The entity found by the query is loaded again through GetById, so the caller gets
            // the same DTO shape as any other single-worker load.
            var trabajadorDto = GetById(trabajador.Id);
            return trabajadorDto;
        }

        /// <summary>
        /// Mirror of GetTrabajadorAnterior. With Ids 3, 7 and 9, actual 7 gives 9 and actual 9
        /// wraps to 3.
        /// </summary>
        public TrabajadorDto GetTrabajadorSiguiente(TrabajadorDto actual)
        {
            var trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id > actual.Id && t.EmpresaId == actual.EmpresaId)
                                              .OrderBy(t => t.Id).FirstOrDefault();
            if (trabajador == null)
                trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Id < actual.Id && t.EmpresaId == actual.EmpresaId)
                                              .OrderBy(t => t.Id).FirstOrDefault();

            if (trabajador == null)
                return actual;

            var trabajadorDto = GetById(trabajador.Id);
            return trabajadorDto;
        }

        public CentroListDto GetCentroDeFicha(int idFicha)
        {
            // The query returns null both when no record has this Id and when the record has no
            // work centre, and the method handles both the same way.
            var centro = RepositoryFactory.GetAll<Ficha>().Where(f => f.Id == idFicha).Select(f => f.DatosIdentificacion.CentroTrabajo).FirstOrDefault();
            if (centro == null)
                return null;
            return centro.ProjectedAs<CentroListDto>();
        }

        /// <summary>
        /// revisionDesde and revisionHasta are passed only to the bonus and arrears deletions. The
        /// IRPF deletion is the only one called without the worker's professional flag.
        /// </summary>
        public void EliminarCalculos(List<TrabajadorListadoDto> trabajadores, DateTime fechaInicio, DateTime fechaFin, bool borrarCalculosNominasPagasFiniquitos, bool borrarCalculosAcumuladosIRPF, bool borrarVariacionesTrabajadores, bool borrarCalculosAtrasos, int revisionDesde, int revisionHasta, bool borrarCalculosLiquidacionesComplementarias, bool borrarCalculosBonus)
        {
            foreach (var trabajador in trabajadores)
            {
                if (borrarCalculosNominasPagasFiniquitos)
                    EliminarNominas(trabajador.IdFichaReferida, fechaInicio, fechaFin, trabajador.IsProfesional);
                if (borrarCalculosAcumuladosIRPF)
                    EliminarAcumuladosIRPF(trabajador.IdFichaReferida, fechaInicio, fechaFin);
                if (borrarCalculosBonus)
                    EliminarBonus(trabajador.IdFichaReferida, fechaInicio, fechaFin, revisionDesde, revisionHasta, trabajador.IsProfesional);
                if (borrarCalculosAtrasos)
                    EliminarAtrasos(trabajador.IdFichaReferida, fechaInicio, fechaFin, revisionDesde, revisionHasta, trabajador.IsProfesional);
                if (borrarCalculosLiquidacionesComplementarias)
                    EliminarLiquidacionesComplementarias(trabajador.IdFichaReferida, fechaInicio, fechaFin, trabajador.IsProfesional);
                if (borrarVariacionesTrabajadores)
                    EliminarVariacionesTrabajadores(trabajador.IdFichaReferida, fechaInicio, fechaFin, trabajador.IsProfesional);
            }
        }

        /// <summary>
        /// A payroll is deleted when its period overlaps the range, ends included. A payroll from 1
        /// to 31 January matches the range 15 January to 15 February because 1 Jan &lt;= 15 Feb and
        /// 31 Jan &gt;= 15 Jan.
        /// </summary>
        private void EliminarNominas(int idFicha, DateTime fechaInicio, DateTime fechafin, bool esTrabajadorProfesional = false)
        {
            // For professional workers this method deletes nothing.
            if (!esTrabajadorProfesional)
            {
                // ToList reads all matching payrolls before any is deleted, so the loop does not
                // change the results of a query it is still reading.
                var nominas = RepositoryFactory.GetAll<Nomina>().Where(n => n.Ficha.Id == idFicha && n.FechaInicio <= fechafin && n.FechaFin >= fechaInicio).ToList();
                if (nominas != null)
                {
                    foreach (var n in nominas)
                        CalculoNominasService.EliminarNomina(n, true);
                }
            }
        }
    }
}
