/*
 * Adds two operations to the arrears service. One updates the accumulated IRPF for an arrears
 * record by handing it, with its arrears list and a removal flag, to the IRPF accumulation
 * calculator. The other loads the arrears records for a set of workers whose accrual period falls
 * in a date range and projects them to DTOs. Both go through the service's shared repository
 * factory.
 */
using Ralrolio.Core.Application.Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using System.Data;
using System.Data.Odbc;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class DatosAtrasoService : ComplementariaService<DatosAtraso, DatosAtrasoDto>, IDatosAtrasoService
    {
        #region Public Methods

        public void ActualizarAcumuladoIRPF(DatosAtraso datosAtraso, IList<Atraso> atrasos, bool isEliminarAtraso)
        {
            // A new calculator is built on each call with a null first argument and this service's
            // repository factory, so nothing is kept between calls.
            var calculoIRPF = new CalculoAcumuladoIRPF(null, RepositoryFactory);
            calculoIRPF.ActualizarAcumuladoIRPFAtraso(datosAtraso, atrasos, isEliminarAtraso);
        }

        public IList<DatosAtrasoDto> GetDatosAtrasoListado(List<TrabajadorListadoDto> trabajadores, DateTime periodoInicial, DateTime periodoFinal)
        {
            // Worker ids are gathered first so the query filters with Contains; an empty worker
            // list matches no records.
            var idsTrabajadores = trabajadores.Select(x => x.Id).ToList();
            // Both date bounds are inclusive, so from January 1 to March 1 a record whose accrual
            // period is exactly March 1 at midnight is returned, but one later that day is not.
            return RepositoryFactory.GetAll<DatosAtraso>().Where(x => idsTrabajadores.Contains(x.Trabajador.Id) && x.PeriodoDevengo >= periodoInicial && x.PeriodoDevengo <= periodoFinal).ProjectedAsCollection<DatosAtraso, DatosAtrasoDto>();
        }
        #endregion
    }

}
