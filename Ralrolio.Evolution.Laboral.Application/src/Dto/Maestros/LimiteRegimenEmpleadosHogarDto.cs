/*
 * Describes one household-employee regime bracket, mapped from its domain entity. It holds a
 * retribution range from DesdeRetribucion to HastaRetribucion and the monthly contribution that
 * applies within it. Each setter stores and notifies only when the value actually changes, so
 * assigning the same amount again raises no property-changed event.
 */
using Caliburn.Micro;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(LimiteRegimenEmpleadosHogar))]
    public class LimiteRegimenEmpleadosHogarDto : BaseDto
    {
        private decimal desdeRetribucion;
        private decimal hastaRetribucion;
        private decimal cotizacionMensual;
        
        public decimal DesdeRetribucion
        {
            get { return desdeRetribucion; }
            set
            {
                if (value != desdeRetribucion)
                {
                    desdeRetribucion = value;
                    NotifyOfPropertyChange("DesdeRetribucion");
                }
            }
        }

        /// <summary>
        /// Through this attribute, validation compares HastaRetribucion against DesdeRetribucion,
        /// so the bracket's upper bound is checked relative to its lower bound. Equal values meet
        /// the greater-than-or-equal condition.
        /// </summary>
        [GreaterThanOrEqual("DesdeRetribucion")]
        public decimal HastaRetribucion
        {
            get { return hastaRetribucion; }
            set
            {
                if (value != hastaRetribucion)
                {
                    hastaRetribucion = value;
                    NotifyOfPropertyChange("HastaRetribucion");
                }
            }
        }

        public decimal CotizacionMensual
        {
            get { return cotizacionMensual; }
            set
            {
                if (value != cotizacionMensual)
                {
                    cotizacionMensual = value;
                    NotifyOfPropertyChange("CotizacionMensual");
                }
            }
        }
    }
}
