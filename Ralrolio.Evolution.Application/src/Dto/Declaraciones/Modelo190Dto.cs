using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// Form 190 (annual summary of withholdings on work income) with one record per recipient
    /// and key; the totals of its summary record are derived from Registros.
    /// </summary>
    [MapFrom(typeof(Modelo190))]
    public class Modelo190Dto : DeclaracionDto
    {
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

        /// <summary>
        /// Money income and the value of income in kind, those of temporary incapacity included.
        /// </summary>
        public decimal TotalPercepciones
        {
            get { return Registros == null ? 0 : Registros.Sum(x => x.Percepcion + x.Valoracion + x.ILTPercepcion + x.ILTValoracion); }
        }

        /// <summary>
        /// Withholdings and payments on account, those of temporary incapacity included.
        /// </summary>
        public decimal TotalRetenciones
        {
            get { return Registros == null ? 0 : Registros.Sum(x => x.Retenciones + x.IngresoACuenta + x.ILTRetenciones + x.ILTIngresoACuenta); }
        }
    }

    /// <summary>
    /// State tax agency variant of form 190.
    /// </summary>
    [MapFrom(typeof(Modelo190AEAT))]
    public class Modelo190AEATDto : Modelo190Dto
    {
    }

    /// <summary>
    /// Alava variant of form 190.
    /// </summary>
    [MapFrom(typeof(Modelo190Alava))]
    public class Modelo190AlavaDto : Modelo190Dto
    {
    }

    /// <summary>
    /// Guipuzcoa variant of form 190.
    /// </summary>
    [MapFrom(typeof(Modelo190Guipuzcoa))]
    public class Modelo190GuipuzcoaDto : Modelo190Dto
    {
    }

    /// <summary>
    /// Vizcaya variant of form 190.
    /// </summary>
    [MapFrom(typeof(Modelo190Vizcaya))]
    public class Modelo190VizcayaDto : Modelo190Dto
    {
    }

    /// <summary>
    /// Navarra variant of form 190.
    /// </summary>
    [MapFrom(typeof(Modelo190Navarra))]
    public class Modelo190NavarraDto : Modelo190Dto
    {
    }
}
