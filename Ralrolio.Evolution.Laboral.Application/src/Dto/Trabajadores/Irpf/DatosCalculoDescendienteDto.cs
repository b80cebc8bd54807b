/*
 * Carries the descendant inputs mapped from DatosCalculoDescendiente as plain auto-properties with
 * no change notification.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf
{
    [MapFrom(typeof(DatosCalculoDescendiente))]
    public class DatosCalculoDescendienteDto : BaseDto
    {
        #region Listas de Einstein

        /// <summary>
        /// ANODES and ANOADOP are nullable, so either year can be left unset. The remaining fields
        /// default to zero or false when not assigned.
        /// </summary>
        public int? ANODES
        {
            get;
            set;
        }

        public int? ANOADOP
        {
            get;
            set;
        }

        public bool POR_ENTERO
        {
            get;
            set;
        }

        public DISCAPACIDAD DISCADES
        {
            get; set;
        }

        public bool MOVILDES
        {
            get;
            set;           
        }

        public int EDADES
        {
            get;
            set;
        }

        public decimal ENTERO
        {
            get; set;
        }
        #endregion

    }
}
