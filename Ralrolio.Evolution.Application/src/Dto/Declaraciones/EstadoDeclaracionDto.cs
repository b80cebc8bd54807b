using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;

namespace Ralrolio.Evolution.Application.Dto.Declaraciones
{
    /// <summary>
    /// The stages a return has gone through: without data (SD), with data (CD), reviewed (RA),
    /// printed (IM), file generated (FT), sent (EC), filed (PT), not filed (NP).
    /// </summary>
    [MapFrom(typeof(EstadoDeclaracion))]
    public class EstadoDeclaracionDto : BaseDto
    {
        public TipoPeriodoDto Periodo { get; set; }

        public bool SD { get; set; }

        public bool CD { get; set; }

        public DateTime? CD_Fecha { get; set; }

        public bool RA { get; set; }

        public bool IM { get; set; }

        public bool FT { get; set; }

        public bool EC { get; set; }

        public bool PT { get; set; }

        public DateTime? PT_Fecha { get; set; }

        public bool NP { get; set; }

        /// <summary>
        /// The image of the furthest stage reached (SD when none is).
        /// </summary>
        public string Icono
        {
            get
            {
                string estado = NP ? "NP" : PT ? "PT" : EC ? "EC" : FT ? "FT" : IM ? "IM" : RA ? "RA" : CD ? "CD" : "SD";
                return "pack://application:,,,/Ralrolio.Evolution.Presentation;component/Images/" + estado + ".png";
            }
        }
    }
}
