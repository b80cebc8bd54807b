/*
 * Builds the fixed code and description option lists for two listings and totals the
 * LiquidoPercibir amounts of a set of Liquidacion records, as part of the partial ListadoService.
 * Each call returns a new list, so callers can change it without affecting later calls, and the
 * methods share no state.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using DevExpress.Data;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// The codes are the literals 100 and 101 rather than enum casts, so whatever handles the
        /// selected option has to match these exact numbers.
        /// </summary>
        public List<OpcionesListado.Opcion> ObtenerOpcionesListadoSeguimientoTC2()
        {
            return new List<OpcionesListado.Opcion>
                {
                    new OpcionesListado.Opcion
                    {Codigo = 100, Descripcion = "Detalle de Cálculo"},
                    new OpcionesListado.Opcion
                    {Codigo = 101, Descripcion = "Cuadre Registros de Cotización/Base de Datos"}

                };


        }
        /// <summary>
        /// Each code is an OpcionesListado.Opciones value cast to int, paired with the description
        /// from its matching helper. The result is four options in a fixed order.
        /// </summary>
        public List<OpcionesListado.Opcion> ObtenerOpcionesSupervisionEnvioTC24h()
        {
            return new List<OpcionesListado.Opcion>
                {
                    new OpcionesListado.Opcion
                    {Codigo = ((int)OpcionesListado.Opciones.OpcionSupervisionEnvioTC2DetalleSinEnviarEmpresas), Descripcion = OpcionesListado.Opciones.OpcionSupervisionEnvioTC2DetalleSinEnviarEmpreasDescripcion()},
                    new OpcionesListado.Opcion
                    {Codigo = ((int)OpcionesListado.Opciones.OpcionSupervisionEnvioTC2DetalleSinEnviarTodas), Descripcion = OpcionesListado.Opciones.OpcionSupervisionEnvioTC2DetalleSinEnviarTodasDescripcion()},
                    new OpcionesListado.Opcion
                    {Codigo = ((int)OpcionesListado.Opciones.OpcionSupervisionEnvioTC2ResumenSinEnviarEmpresas), Descripcion = OpcionesListado.Opciones.OpcionSupervisionEnvioTC2ResumenSinEnviarEmpresasDescripcion() },
                    new OpcionesListado.Opcion
                    {Codigo = ((int)OpcionesListado.Opciones.OpcionSupervisionEnvioTC2ResumenSinEnviarTodas), Descripcion = OpcionesListado.Opciones.OpcionSupervisionEnvioTC2ResumenSinEnviarTodasDescripcion()}

                };


        }

        /// <summary>
        /// Explicit interface implementation, reachable only through an IListadoService reference.
        /// An empty list sums to 0, and a null list makes Select throw ArgumentNullException. For
        /// example, amounts 1200.50 and 800 give 2000.50.
        /// </summary>
        decimal IListadoService.ObtenerSumaLiquido(List<Liquidacion> liquidaciones)
        {
            return liquidaciones.Select(y => y.LiquidoPercibir).Sum();
        }

        /// <summary>
        /// Empty body, so disposing the service releases nothing of its own.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
