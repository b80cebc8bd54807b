using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Información de una <see cref="FicheroDto">solicitud</see> de borrador de cotizacion SILTRA
    /// </summary>
    public class FicheroSolicitudBorradorDto : FicheroSolicitudDto
    {
        /// <summary>
        /// Observable collection, so the view follows items that are added or removed, not only
        /// property changes.
        /// </summary>
        [ExplicitExpansion]
        public ObservableCollection<EmpresaSolicitudBorradorDto> Empresas { get; set; }
    }
}
