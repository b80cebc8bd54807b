/*
 * Passes four kinds of grouped receipts (Atraso, ReciboFiniquito, ReciboPagaExtra, Nomina) through
 * the same two calculation steps. Each method reads only the list half of its pair. For every
 * receipt it calls CalcularDevengosDeduccionesDepartamentos and then CalcularBasesNomina, handing
 * both the caller's DTO and period bounds, so all four share one target object.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Caliburn.Micro;
    using Ralrolio.Core.Application.Dto;
    using Ralrolio.Core.Domain.Exceptions;
    using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
    using AutoMapper;
    using Dto = Ralrolio.Evolution.Laboral.Application.Dto.Listados;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
    using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
    using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
    using Ralrolio.Evolution.Domain;
    #endregion

    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {

        /// <summary>
        /// The integer key of the pair is ignored. An empty list makes no calls, and a null Value
        /// makes ToList throw ArgumentNullException before any receipt is handled.
        /// </summary>
        private void AñadirCalculoAtraso(KeyValuePair<int, List<Atraso>> atrasos, Dto.ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial, DateTime periodoFinal)

        {
            // ToList loops over a copy, so the loop keeps going even if the called methods add to
            // or remove from the original list.
            foreach (var atraso in atrasos.Value.ToList())
            {
                // Both calls get the same DTO and period. The base calculation for a receipt
                // starts only after its devengos/deducciones call returns.
                CalcularDevengosDeduccionesDepartamentos(atraso, listadoDetalleNominaDto, periodoInicial, periodoFinal);
                CalcularBasesNomina(atraso, listadoDetalleNominaDto, periodoInicial, periodoFinal);
            };
        }


        /// <summary>
        /// Applies the same two-step pass to each ReciboFiniquito in the group.
        /// </summary>
        private void AñadirCalculoFiniquito(KeyValuePair<int, List<ReciboFiniquito>> finiquitos, Dto.ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial, DateTime periodoFinal)
        {
            foreach (var finiquito in finiquitos.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentos(finiquito, listadoDetalleNominaDto, periodoInicial, periodoFinal);
                CalcularBasesNomina(finiquito, listadoDetalleNominaDto, periodoInicial, periodoFinal);
            };
        }



        /// <summary>
        /// Applies the same two-step pass to each ReciboPagaExtra in the group.
        /// </summary>
        private void AñadirCalculoPagaExtra(KeyValuePair<int, List<ReciboPagaExtra>> pagas, Dto.ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial, DateTime periodoFinal)
        {
            foreach (var paga in pagas.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentos(paga, listadoDetalleNominaDto, periodoInicial, periodoFinal);
                CalcularBasesNomina(paga, listadoDetalleNominaDto, periodoInicial, periodoFinal);
            };
        }

        /// <summary>
        /// Applies the same pass to each Nomina. For example, a group of three gives six calls,
        /// alternating between the two methods receipt by receipt.
        /// </summary>
        private void AñadirCalculoNomina(KeyValuePair<int, List<Nomina>> nominas, Dto.ListadoDetalleNominaDto listadoDetalleNominaDto, DateTime periodoInicial, DateTime periodoFinal)
        {
            foreach (var nomina in nominas.Value.ToList())
            {
                CalcularDevengosDeduccionesDepartamentos(nomina, listadoDetalleNominaDto, periodoInicial, periodoFinal);
                CalcularBasesNomina(nomina, listadoDetalleNominaDto, periodoInicial, periodoFinal);
            };
        }

    }
}
