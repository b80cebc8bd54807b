using System;
using System.Collections.Generic;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas
{
    public interface IBloqueoDeProcesosService : IBaseService<BloqueoDeProcesosDto>
    {
        /// <summary>
        /// periodoFinal is nullable, so the range may be left open-ended.
        /// </summary>
        IList<EmpresaLaboralListadoDto> GetEmpresasCentros(DateTime periodoInicial, DateTime? periodoFinal);

        /// <summary>
        /// Determina si el proceso de calculo de nomina es bloqueado, bien por el listado se haya generado
        /// o bien por que el listado se haba generado y el centro fue bloqueado.
        /// </summary>
        bool EstaProcesoCalculoNominaBloqueado(int centroId, DateTime periodo);

        /// <summary>
        /// One call both locks and unlocks, depending on the state carried by each centre in the
        /// list.
        /// </summary>
        void BloquearDesbloquear(List<CentroListadoDto> centrosBloquearDesbloquear);
    }
}
