/*
 * Implements IDatosLiquidacionService by forwarding each declared operation to the inherited
 * Invoke through a lambda that calls the same member of IDatosLiquidacionService with the caller's
 * arguments. Four of the five members return nothing and use the single-type-parameter Invoke,
 * while GetDatosLiquidaciones returns the sequence Invoke yields. The class declares no fields, so
 * calls need no particular order here.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Nominas
{
    /// <summary>
    /// DatosLiquidacionDto fills both the DTO and the list-DTO type arguments. The entity is
    /// written with its namespace path because no using directive imports Domain.Entities.Nominas.
    /// </summary>
    public class RemoteDatosLiquidacionService: RemoteComplementariaService<Domain.Entities.Nominas.DatosLiquidacion, DatosLiquidacionDto, DatosLiquidacionDto, IDatosLiquidacionService>, IDatosLiquidacionService
    {

        public RemoteDatosLiquidacionService(IConfigurationProvider configurationProvider): base(configurationProvider)
        {
        }

        public void CalcularLiquidacion(LiquidacionDto liquidacionDto)
        {
            Invoke<IDatosLiquidacionService>(p => p.CalcularLiquidacion(liquidacionDto));
        }

        public void EliminarDatosLiquidacion(DatosLiquidacionDto datosLiquidacionDto)
        {
            Invoke<IDatosLiquidacionService>(p => p.EliminarDatosLiquidacion(datosLiquidacionDto));
        }

        public void EliminarDatosLiquidaciones(int  fichaId)
        {
            Invoke<IDatosLiquidacionService>(p => p.EliminarDatosLiquidaciones(fichaId));
        }

        public void EliminarLiquidaciones(DatosLiquidacionDto datoLiquidacion, LiquidacionDto liquidacionDto)
        {
            Invoke<IDatosLiquidacionService>(p => p.EliminarLiquidaciones(datoLiquidacion, liquidacionDto));
        }

        /// <summary>
        /// The dates are forwarded in the order desde, hasta, devengo, whereas the atraso service's
        /// GetAtrasosAutomaticos takes the devengo date first.
        /// </summary>
        public IEnumerable<DatosLiquidacionDto> GetDatosLiquidaciones(IList<TrabajadorListadoDto> trabajadores, DateTime fechaDistribucionDesde, DateTime fechaDistribucionHasta, DateTime periodoDevengo)
        {
            return Invoke<IDatosLiquidacionService, IEnumerable<DatosLiquidacionDto>>(p => p.GetDatosLiquidaciones(trabajadores, fechaDistribucionDesde, fechaDistribucionHasta, periodoDevengo));
        }
    }
}
