/*
 * Client-side IEREService for ERE procedures. Each method wraps the matching IEREService call in a
 * lambda, hands it to the inherited Invoke and returns whatever Invoke yields. The base class is
 * typed with ProcedimientoERE, ProcedimientoEREDto and IEREService, so IEREService members not
 * declared here must come from RemoteBaseService.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Certificados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.ERE;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.WCF.Client;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.ERE
{   
    public class RemoteEREService : RemoteBaseService<ProcedimientoERE, ProcedimientoEREDto, IEREService>, IEREService
    {
        public RemoteEREService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public void BorrarTrabajadorCompleto(TrabajadorERE t)
        {
            Invoke<IEREService>(p => p.BorrarTrabajadorCompleto(t));
        }

        public ProcedimientoEREDto CloneWithoutTrabajadores(ProcedimientoEREDto dto)
        {
            return Invoke<IEREService, ProcedimientoEREDto>(p => p.CloneWithoutTrabajadores(dto));
        }

        /// <summary>
        /// The plural and singular variants take list elements of different types:
        /// TrabajadorListEREDto here and TrabajadorListadoERE below. Both forward the selected item
        /// and the list unchanged.
        /// </summary>
        public ProcedimientoEREDto GetProcedimientosWithOnlySelects(ProcedimientoEREDto SelectedItem, IList<TrabajadorListEREDto> TrabajadoresList)
        {
            return Invoke<IEREService, ProcedimientoEREDto>(p => p.GetProcedimientosWithOnlySelects(SelectedItem, TrabajadoresList));
        }

        public ProcedimientoEREDto GetProcedimientoWithOnlySelects(ProcedimientoEREDto SelectedItem, IList<TrabajadorListadoERE> TrabajadoresList)
        {
            return Invoke<IEREService, ProcedimientoEREDto>(p => p.GetProcedimientoWithOnlySelects(SelectedItem, TrabajadoresList));
        }
    }
}
