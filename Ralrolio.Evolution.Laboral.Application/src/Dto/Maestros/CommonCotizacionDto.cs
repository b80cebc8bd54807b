/*
 * Adds two limits to BaseCotizacionDto. Because they are non-nullable decimals, they start at 0
 * rather than null, and with no Range attribute they accept any value. Each setter notifies on
 * every assignment.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(CommonCotizacion))]
    public class CommonCotizacionDto : BaseCotizacionDto
    {
        private decimal limiteMinimoDiarioBatMenores18;
        private decimal limiteMinimoDiarioBatMayores18;


        /// <summary>
        /// The base constructor still runs first and sets MesInicioAplicacion and
        /// CotizacionFormacion.
        /// </summary>
        public CommonCotizacionDto()
        {
        }

        public decimal LimiteMinimoDiarioBatMenores18
        {
            get { return limiteMinimoDiarioBatMenores18; }
            set
            {
                limiteMinimoDiarioBatMenores18 = value;
                NotifyOfPropertyChange(() => LimiteMinimoDiarioBatMenores18);
            }
        }

        public decimal LimiteMinimoDiarioBatMayores18
        {
            get { return limiteMinimoDiarioBatMayores18; }
            set
            {
                limiteMinimoDiarioBatMayores18 = value;
                NotifyOfPropertyChange(() => LimiteMinimoDiarioBatMayores18);
            }
        }
    }
}
