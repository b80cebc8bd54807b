/*
 * Declares the bonificación service: the base operations over BonificacionDto, four parameterless
 * lookups that each return a list of a related DTO type, and a factory that builds a
 * BonificacionLineaDto from the BonificacionDto passed in.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IBonificacionService : IBaseService<BonificacionDto>
    {
        IList<BonificacionImporteDto> GetImportesBonificacion();
        IList<BonificacionTipoDto> GetTiposBonificacion();
        IList<ColectivoIncentivadoDto> GetColectivosIncentivados();
        IList<SituacionAplicacionDto> GetSituacionesAplicacion();

        BonificacionLineaDto NewLinea(BonificacionDto bonificacion);
    }
}
