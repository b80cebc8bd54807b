/*
 * Pairs a clock-in parameter type of origin with the day-and-hour type it maps to, as the DTO
 * counterpart of ParametroClockIn. Both values live in serialized private fields, and their
 * setters notify listeners only when the value changes.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Dto.ClockIn
{
    [MapFrom(typeof(ParametroClockIn))]
    public class ParametroClockInDto : BaseDto
    {
        #region CAMPOS
        [DataMember]
        private TipoParametroClockInEnum tipoOrigen;
        [DataMember]
        private TipoDiaYHoraEnum tipoDestino;

        #endregion

        #region CONSTRUCTORS

        public ParametroClockInDto() { }

        #endregion

        #region PROPERTIES

        public TipoParametroClockInEnum TipoOrigen
        {
            get { return tipoOrigen; }
            set
            {
                if (this.tipoOrigen != value)
                {
                    tipoOrigen = value;
                    NotifyOfPropertyChange(() => TipoOrigen);
                }
            }
        }

        /// <summary>
        /// The destination half of the pair; it reads as the enum's zero value until a caller sets
        /// it.
        /// </summary>
        public TipoDiaYHoraEnum TipoDestino
        {
            get { return tipoDestino; }
            set
            {
                if (this.tipoDestino != value)
                {
                    tipoDestino = value;
                    NotifyOfPropertyChange(() => TipoDestino);
                }
            }
        }

        #endregion
    }
}
