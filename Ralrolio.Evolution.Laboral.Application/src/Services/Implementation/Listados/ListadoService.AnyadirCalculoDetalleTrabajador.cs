/*
 * Feeds grouped receipts of types Liquidacion, Atraso, ReciboFiniquito, ReciboPagaExtra and Nomina
 * into a ListadoDetalleNominaDto for a detail listing. Each helper takes one group as a key/value
 * pair and walks its list. For every receipt it calls the devengos/deducciones calculation first
 * and then the bases calculation, passing the same DTO to both. Most helpers forward an int id
 * unchanged. One Liquidacion overload forwards a period range to the non-detail calculations
 * instead, and Nomina groups are processed only when their department id resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Private Methods

        /// <summary>
        /// For each Liquidacion in the group, runs both generic detail calculations typed as
        /// Liquidacion with the given id; an empty list leaves the DTO untouched.
        /// </summary>
        private void AñadirCalculoLiquidacion(KeyValuePair<int, List<Liquidacion>> nominasKeyValue, ListadoDetalleNominaDto listadoDetalleNominaDto, int id)
        {
            // ToList copies the list, so the loop enumerates a snapshot rather than the list held
            // in the pair.
            foreach (var liquidacion in nominasKeyValue.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<Liquidacion>(liquidacion, listadoDetalleNominaDto, id);
                CalcularBasesNominaDetalleTrabajador<Liquidacion>(liquidacion, listadoDetalleNominaDto, id);
            }
        }

        /// <summary>
        /// This overload is chosen by passing a period instead of an id. It sends each Liquidacion
        /// to the period-based CalcularDevengosDeduccionesDepartamentos and CalcularBasesNomina
        /// rather than the DetalleTrabajador variants, forwarding periodoInicial and periodoFinal
        /// unchanged.
        /// </summary>
        private void AñadirCalculoLiquidacion(KeyValuePair<int, List<Liquidacion>> nominasByEmpresaAndTrabajador, ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial,
            DateTime periodoFinal)
        {
            foreach (var liqui in nominasByEmpresaAndTrabajador.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentos(liqui, listadoDetalleNominaDto, periodoInicial, periodoFinal);
                CalcularBasesNomina(liqui, listadoDetalleNominaDto, periodoInicial, periodoFinal);
            }
        }

        /// <summary>
        /// Applies the same pattern to Atraso entries: both detail calculations run per item,
        /// devengos first, with the id forwarded.
        /// </summary>
        private void AñadirCalculoAtrasosDetalleTrabajador(KeyValuePair<int, List<Atraso>> atrasos, ListadoDetalleNominaDto listadoDetalleNominaDto, int id)
        {
            foreach (var atraso in atrasos.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<Atraso>(atraso, listadoDetalleNominaDto, id);
                CalcularBasesNominaDetalleTrabajador<Atraso>(atraso, listadoDetalleNominaDto, id);
            }
        }


        /// <summary>
        /// Applies the same pattern to ReciboFiniquito entries, typed as ReciboFiniquito.
        /// </summary>
        private void AñadirCalculoDetalleFiniquitoTrabajador(KeyValuePair<int, List<ReciboFiniquito>> finiquitos, ListadoDetalleNominaDto listadoDetalleNominaDto, int id)
        {
            foreach (var finiquito in finiquitos.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<ReciboFiniquito>(finiquito, listadoDetalleNominaDto, id);
                CalcularBasesNominaDetalleTrabajador<ReciboFiniquito>(finiquito, listadoDetalleNominaDto, id);
            }
        }

        /// <summary>
        /// Applies the same pattern to ReciboPagaExtra entries, typed as ReciboPagaExtra.
        /// </summary>
        private void AñadirCalculoPagaExtraDetalleTrabajador(KeyValuePair<int, List<ReciboPagaExtra>> pagas, ListadoDetalleNominaDto listadoDetalleNominaDto, int id)
        {
            foreach (var paga in pagas.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<ReciboPagaExtra>(paga, listadoDetalleNominaDto, id);
                CalcularBasesNominaDetalleTrabajador<ReciboPagaExtra>(paga, listadoDetalleNominaDto, id);
            }
        }


        /// <summary>
        /// Unlike the other helpers, the id here is treated as a Departamento id and looked up in
        /// the repository before any Nomina is processed.
        /// </summary>
        private void AñadirCalculoNominaDetalleTrabajador(KeyValuePair<int, List<Nomina>> nominasKeyValue, ListadoDetalleNominaDto listadoDetalleNominaDto, int idDepartamento)
        {
            var departamento = RepositoryFactory.GetById<Departamento>(idDepartamento);

            // When GetById yields null, no Nomina in the group is processed and the DTO is left as
            // it was; the loaded entity is not used beyond this check.
            if (departamento != null)
            {
                foreach (var nomina in nominasKeyValue.Value.ToList())
                {
                    CalcularDevengosDeduccionesDepartamentosDetalleTrabajador<Nomina>(nomina, listadoDetalleNominaDto, idDepartamento);
                    CalcularBasesNominaDetalleTrabajador<Nomina>(nomina, listadoDetalleNominaDto, idDepartamento);
                }
            }
        }

        #endregion
    }
}
