using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Builds the ODT segment: a three-character header, the 50-character job description and 17
    /// blanks, 70 characters in all.
    /// </summary>
    [MapFrom(typeof(ODT))]
    public class ODTDto : BaseDto
    {        
        public ODTDto()
            :base()
        {
        }
        
        /// <summary>
        /// Cabecera del segmento.
        /// </summary>
        public string CabeceraSegmentoODT { get { return "ODT"; } }
        
        /// <summary>
        /// Puesto de trabajo. Descripción literal del puesto de trabajo del trabajador en la
        /// empresa. Tamaño: 50 Longitud real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PuestoTrabajo { get; set; }

        /// <summary>
        /// Rellenar con blancos (Formato: Alfanumérico) Tamaño: 17 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        public string Reservado { get { return string.Empty.PadRight(17); } }

        /// <summary>
        /// PadRight only pads, so a PuestoTrabajo longer than 50 characters is emitted whole and
        /// lengthens the segment. For example, "Peón" becomes "Peón" followed by 46 blanks.
        /// </summary>
        public override string ToString()
        {
            return
                //Cabecera del segmento 
                CabeceraSegmentoODT
                //Puesto de trabajo. Descripción literal del puesto de trabajo del trabajador en la empresa. Tamaño: 50 Longitud real: Repeticiones: 1
                + PuestoTrabajo.Safe().PadRight(50)
                //Rellenar con blancos (Formato: Alfanumérico) Tamaño: 17 Longitud real: Repeticiones: 1
                + Reservado;
        }
       
    }
}
