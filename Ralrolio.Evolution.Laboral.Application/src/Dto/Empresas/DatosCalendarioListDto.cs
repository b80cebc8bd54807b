/*
 * Wraps a DatosCalendarioDto as a list entry, keeping a lightweight CalendarioListDto and the
 * Ejercicio value beside it. The constructors build that list-level calendar either from the
 * nested DTO's calendar or from explicit id, code and description values, and they assign the
 * field directly. After construction, setting Calendario keeps Ejercicio in step with the
 * calendar's Anyo.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [MapFrom(typeof(DatosCalendario))]
    public class DatosCalendarioListDto : BaseDto
    {
        #region CAMPOS

        [DataMember] private int ejercicio;
        [DataMember] private CalendarioListDto calendario;
        [DataMember] private DatosCalendarioDto datosCalendario;

        #endregion

        #region CONSTRUCTORS

        public DatosCalendarioListDto()
        {
        }

        /// <summary>
        /// Copies Id and Ejercicio from the source and builds the calendar entry from its nested
        /// calendar. When the source has no calendar, calendario stays null, and a null
        /// datosCalendario throws.
        /// </summary>
        public DatosCalendarioListDto(DatosCalendarioDto datosCalendario)
        {
            Id = datosCalendario.Id;
            Ejercicio = datosCalendario.Ejercicio;
            DatosCalendario = datosCalendario;
            if(datosCalendario.Calendario != null)
                calendario = new CalendarioListDto(datosCalendario.Calendario.Id, datosCalendario.Calendario.Anyo, datosCalendario.Calendario.Codigo, datosCalendario.Calendario.Descripcion);
        }

        /// <summary>
        /// The same ejercicio is passed as the calendar's year, so Calendario.Anyo and Ejercicio
        /// agree from the start.
        /// </summary>
        public DatosCalendarioListDto(int id, int ejercicio, int idCalendario, string codigoCalendario, string descripcionCalendario, DatosCalendarioDto datosCalendario)
        {
            Id = id;
            Ejercicio = ejercicio;
            calendario = new CalendarioListDto(idCalendario, ejercicio, codigoCalendario, descripcionCalendario);
            DatosCalendario = datosCalendario;
        }

        #endregion

        #region PROPERTIES

        public int Ejercicio
        {
            get { return ejercicio; }
            set
            {
                if (value == ejercicio)
                    return;

                ejercicio = value;
                NotifyOfPropertyChange(() => Ejercicio);
            }
        }

        [IsRequired]
        public CalendarioListDto Calendario
        {
            get { return calendario; }
            set
            {
                if (calendario != value)
                {
                    calendario = value;
                    // Ejercicio follows the selected calendar's Anyo and drops to 0 when the
                    // calendar is cleared. It is set before Calendario is notified, so listeners
                    // of either property see matching values.
                    Ejercicio = value != null ? calendario.Anyo : 0;

                    NotifyOfPropertyChange(() => Calendario);
                }
            }
        }

        public DatosCalendarioDto DatosCalendario
        {
            get { return datosCalendario; }
            set
            {
                if (datosCalendario != value)
                {
                    datosCalendario = value;
                    NotifyOfPropertyChange(() => DatosCalendario);
                }
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Assigns the field without any notification and returns this for chaining.
        /// </summary>
        public DatosCalendarioListDto WithDatosCalendario(DatosCalendarioDto dc)
        {
            datosCalendario = dc;
            return this;
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                return (DatosCalendario != null && DatosCalendario.HasChangesWithAggregates);
            }
        }

        /// <summary>
        /// Formats as calendar, then Ejercicio. With no calendar and Ejercicio 0, string.Format
        /// renders the null as empty and gives " - 0".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Calendario, Ejercicio);
        }

        #endregion
    }
}
