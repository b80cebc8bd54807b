/*
 * Client for process locking per work centre. It forwards lock toggling, a payroll-calculation
 * lock check for a centre and period, and a company/centre listing for a date range to
 * IBloqueoDeProcesosService through Invoke.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Empresas
{
    public class RemoteBloqueoDeProcesosService : RemoteBaseService<BloqueoDeProcesos, BloqueoDeProcesosDto, IBloqueoDeProcesosService>, IBloqueoDeProcesosService
    {
        public RemoteBloqueoDeProcesosService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        /// <summary>
        /// The whole list goes in one call, and the lambda captures the same list reference the
        /// caller passed.
        /// </summary>
        public void BloquearDesbloquear(List<CentroListadoDto> centrosBloquearDesbloquear)
        {
            Invoke<IBloqueoDeProcesosService>(p => p.BloquearDesbloquear(centrosBloquearDesbloquear));
        }

        public bool EstaProcesoCalculoNominaBloqueado(int centroId, DateTime periodo)
        {
            return Invoke<IBloqueoDeProcesosService, bool>(p => p.EstaProcesoCalculoNominaBloqueado(centroId, periodo));
        }

        /// <summary>
        /// periodoFinal is nullable and forwarded as is, including null; no check of the range
        /// between the two dates is made here.
        /// </summary>
        public IList<EmpresaLaboralListadoDto> GetEmpresasCentros(DateTime periodoInicial, DateTime? periodoFinal)
        {
            return Invoke<IBloqueoDeProcesosService, IList<EmpresaLaboralListadoDto>>(p => p.GetEmpresasCentros(periodoInicial, periodoFinal));
        }
    }
}
