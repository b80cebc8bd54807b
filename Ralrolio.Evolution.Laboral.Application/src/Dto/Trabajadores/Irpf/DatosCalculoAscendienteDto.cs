/*
 * Carries the ascendant inputs mapped from DatosCalculoAscendiente as plain auto-properties.
 * Unlike the other BaseDto subclasses here, none of them raises change notification; the values
 * are only stored and read back.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoAscendiente))]
    public class DatosCalculoAscendienteDto : BaseDto
    {
        #region Listas de Einstein

        public int ANOAS
        {
            get;
            set;
        }

        public decimal CONVIVENCIA
        {
            get;
            set;
        }

        public DISCAPACIDAD DISCAS
        {
            get;
            set;
        }

        public bool MOVILAS
        {
            get;
            set;
        }

        public int EDADAS
        {
            get;
            set;
        }

        #endregion

    }
}
