/*
 * Extends IFicheroSiltraService with a generic file listing, a helper that composes a period
 * string from two strings, and a list of FicheroSiltraLecturaDto.
 */
using System.Collections.ObjectModel;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra
{
    public interface ILecturaFicheroSiltraService : IFicheroSiltraService
    {
        /// <summary>
        /// The Dto type argument must derive from BaseDto; autorizadoSistemaRedId is nullable and
        /// startElementName is supplied by the caller.
        /// </summary>
        ObservableCollection<Dto> ObtenerFicheros<Dto>(int? autorizadoSistemaRedId, string startElementName) where Dto : BaseDto;

        string ComponerPeriodo(string periodoDesde, string periodoHasta);

        IList<FicheroSiltraLecturaDto> GetFicherosSiltraLectura();
    }
}
