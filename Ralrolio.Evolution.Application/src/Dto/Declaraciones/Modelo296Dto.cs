using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Form 296 (annual summary of withholdings on non-residents' income) with one record per
    /// recipient; the totals of its summary record are derived from Registros.
    /// </summary>
    [MapFrom(typeof(Modelo296))]
    public class Modelo296Dto : DeclaracionDto
    {
        public string NifCifRepresentante { get; set; }

        private ObservableCollection<RegistroModeloDto> registros = new ObservableCollection<RegistroModeloDto>();

        public ObservableCollection<RegistroModeloDto> Registros
        {
            get => registros;
            set
            {
                registros = value;
                NotifyOfPropertyChange("Registros");
            }
        }

        public int TotalPerceptores
        {
            get { return Registros == null ? 0 : Registros.Count; }
        }

        public decimal TotalBaseRetenciones
        {
            get { return Registros == null ? 0 : Registros.Sum(x => x.Percepcion); }
        }

        public decimal TotalRetenciones
        {
            get { return Registros == null ? 0 : Registros.Sum(x => x.Retenciones); }
        }

        /// <summary>
        /// The withholdings paid in: each record declares them as withheld and paid.
        /// </summary>
        public decimal TotalRetencionesIngresados
        {
            get { return TotalRetenciones; }
        }
    }

    /// <summary>
    /// State tax agency variant of form 296.
    /// </summary>
    [MapFrom(typeof(Modelo296AEAT))]
    public class Modelo296AEATDto : Modelo296Dto
    {
    }

    /// <summary>
    /// Navarra variant of form 296.
    /// </summary>
    [MapFrom(typeof(Modelo296Navarra))]
    public class Modelo296NavarraDto : Modelo296Dto
    {
    }
}
