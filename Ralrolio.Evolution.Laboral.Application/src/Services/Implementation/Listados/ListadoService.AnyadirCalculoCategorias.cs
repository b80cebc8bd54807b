/*
 * Adds each payroll receipt type (liquidations, arrears, settlements, extra pay, regular payslips)
 * to a category-level detail listing. Each of the five methods walks the list held in the pair's
 * Value and hands every receipt, in order, to the same two calculations, with the same listing DTO
 * and category. The methods share no state of their own. Whatever the listing gains comes only
 * from those two calls on the DTO passed in.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService: IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// For each liquidation, earnings and deductions are worked out before the contribution
        /// bases, and the DTO and category are the same for every item. A list of three
        /// liquidations therefore makes six calls, alternating between the two methods.
        /// </summary>
        private void AñadirCalculoLiquidacionesCategorias(KeyValuePair<int, List<Liquidacion>> liquidaciones, ListadoTrabajadoresDetalleNominaDto listadoDetalleNominaDto, Categoria categoria)
        {
            // ToList copies the list before the loop, so the loop runs over that copy. An empty
            // list adds nothing to the listing, and a null Value makes ToList throw.
            foreach(Liquidacion nomina in liquidaciones.Value.ToList())
            {
                CalcularDevengosDeduccionesCategorias(nomina, listadoDetalleNominaDto, categoria);
                CalcularBasesNominaCategorias(nomina, listadoDetalleNominaDto, categoria);
            }
        }

        /// <summary>
        /// Handles arrears with the same two-step order per receipt as liquidations.
        /// </summary>
        private void AñadirCalculoAtrasosCategorias(KeyValuePair<int, List<Atraso>> atrasos, ListadoTrabajadoresDetalleNominaDto listadoDetalleNominaDto, Categoria categoria)
        {
            foreach(Atraso nomina in atrasos.Value.ToList())
            {
                CalcularDevengosDeduccionesCategorias(nomina, listadoDetalleNominaDto, categoria);
                CalcularBasesNominaCategorias(nomina, listadoDetalleNominaDto, categoria);
            }
        }

        /// <summary>
        /// Handles settlement receipts with the same two-step order per receipt.
        /// </summary>
        private void AñadirCalculoFiniquitosCategorias(KeyValuePair<int, List<ReciboFiniquito>> finiquitos, ListadoTrabajadoresDetalleNominaDto listadoDetalleNominaDto, Categoria categoria)
        {
            foreach(ReciboFiniquito nomina in finiquitos.Value.ToList())
            {
                CalcularDevengosDeduccionesCategorias(nomina, listadoDetalleNominaDto, categoria);
                CalcularBasesNominaCategorias(nomina, listadoDetalleNominaDto, categoria);
            }
        }

        /// <summary>
        /// Handles extra-pay receipts with the same two-step order per receipt.
        /// </summary>
        private void AñadirCalculoPagasCategorias(KeyValuePair<int, List<ReciboPagaExtra>> pagas, ListadoTrabajadoresDetalleNominaDto listadoDetalleNominaDto, Categoria categoria)
        {
            foreach(ReciboPagaExtra nomina in pagas.Value.ToList())
            {
                CalcularDevengosDeduccionesCategorias(nomina, listadoDetalleNominaDto, categoria);
                CalcularBasesNominaCategorias(nomina, listadoDetalleNominaDto, categoria);
            }
        }

        /// <summary>
        /// Handles regular payslips with the same two-step order per payslip.
        /// </summary>
        private void AñadirCalculoNominaCategorias(KeyValuePair<int, List<Nomina>> nominas, ListadoTrabajadoresDetalleNominaDto listadoDetalleNominaDto, Categoria categoria)
        {
            foreach(Nomina nomina in nominas.Value.ToList())
            {
                CalcularDevengosDeduccionesCategorias(nomina, listadoDetalleNominaDto, categoria);
                CalcularBasesNominaCategorias(nomina, listadoDetalleNominaDto, categoria);
            }
        }
    }
}
