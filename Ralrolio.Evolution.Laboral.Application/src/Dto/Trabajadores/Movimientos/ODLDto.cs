using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Builds the fixed-width ODL segment. ToString emits the fields in the order the record
    /// expects, so reordering the concatenation changes the layout. The header and the Reservado
    /// fields have getters only and are constant.
    /// </summary>
    [MapFrom(typeof(ODL))]
    public class ODLDto : BaseDto
    {        
        public ODLDto()
            :base()
        {
        }
        
        /// <summary>
        /// Cabecera del segmento.
        /// </summary>
        public string CabeceraSegmentoODL { get { return "ODL"; } }
        
        /// <summary>
        /// Código del convenio colectivo aplicable al trabajador en el centro donde desempeña la
        /// ocupación (Formato: 00000000002840) Tamaño: 14 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ConvenioColectivo { get; set; }

        /// <summary>
        /// Rellenar con blancos (Formato: Alfanumérico) Tamaño: 6 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        public string Reservado { get { return string.Empty.PadRight(6); } }

        /// <summary>
        /// Se debe reportar siempre y cuando la empresa en su fichero de alta CO o de
        /// variación de datos COL informe el código de cuenta de cotización de Accidente de
        /// Trabajo que le corresponda y dicho código no comience por «67». Código de
        /// ocupación del trabajador según la Clasificación Nacional de Ocupaciones (CNO),
        /// aprobada por el Real Decreto 1591/2010, de 26 de noviembre Tamaño: 6 Longitud
        /// real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OcupacionCNO { get; set; }

        /// <summary>
        /// Rellenar con 0. Tamaño: 6 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        public string Reservado2 { get { return string.Empty.PadRight(6, '0'); } }

        /// <summary>
        /// Parte entera del importe de la contribución al cálculo de las prestaciones en la
        /// modalidad de prestación definida. Rellenar por la izquierda con CEROS Tamaño:
        /// 13 Longitud real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParteEnteraImporteContribucion { get; set; }

        /// <summary>
        /// Parte decimal del importe de la contribución al cálculo de las prestaciones en la
        /// modalidad de prestación definida. Tamaño: 2 Longitud real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ParteDecimalImporteContribucion { get; set; }

        /// <summary>
        /// Código de la entidad, registrada en el Instituto Nacional de la Seguridad Social,
        /// Gestora del Plan de Pensiones al que va a ir dirigido el importe de la contribución.
        /// Tamaño: 5 Longitud real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntidadGestoraPlanPensiones { get; set; }

        /// <summary>
        /// Código del país donde radica la sucursal de la empresa en la que realiza su
        /// prestación de servicios el trabajador Tamaño: 3 Longitud real: Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Pais { get; set; }

        /// <summary>
        /// Código de la región especial del país en el que radica la sucursal de la empresa en la
        /// que realiza su prestación de servicios el trabajador Tamaño: 3 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RegionEspecialPais { get; set; }

        /// <summary>
        /// Fecha prevista de finalización de la ocupación, en caso de trabajadores cuyo
        /// contrato de trabajo sea de duración determinada Tamaño: 8 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime? FechaFinPrevista { get; set; }

        /// <summary>
        /// Senado (Formato: Alfanumérico) Tamaño: 12 Longitud real:
        /// Repeticiones: 1
        /// </summary>        
        public string Reservado3 { get { return string.Empty.PadRight(12); } }

        /// <summary>
        /// The field sizes add up to 81 characters: a 3-character header, then 14, 6, 6, 6, 13, 2,
        /// 5, 3, 3, 8 and 12. OcupacionCNO and both contribution parts are appended as given.
        /// Callers must supply them at exactly 6, 13 and 2 characters, or every later field shifts.
        /// </summary>
        public override string ToString()
        {
            // PadLeft and PadRight only lengthen a string. A ConvenioColectivo longer than 14
            // characters is kept whole and pushes the rest of the segment right. For example,
            // "2840" becomes "00000000002840", Pais "4" becomes "004", and
            // EntidadGestoraPlanPensiones "12" becomes "12" followed by three blanks. Reservado
            // gives six blanks, Reservado2 gives "000000" and Reservado3 gives twelve blanks.
            // FechaFinPrevista is nullable and its text comes from ValorSiltra, so the
            // 81-character total relies on that call giving 8 characters whether the date is set
            // or null.
            return
                //Cabecera del segmento 
                CabeceraSegmentoODL
                //Código del convenio colectivo aplicable al trabajador en el centro donde desempeña la ocupación (Formato: 00000000002840) Tamaño: 14 Longitud real: Repeticiones: 1
                + ConvenioColectivo.Safe().PadLeft(14, '0')
                //Rellenar con blancos (Formato: Alfanumérico) Tamaño: 6 Longitud real: Repeticiones: 1
                + Reservado
                //Se debe reportar siempre y cuando la empresa en su fichero de alta CO o de variación de datos COL informe el código de cuenta de cotización de Accidente de Trabajo que le corresponda y dicho código no comience por «67». Código de ocupación del trabajador según la Clasificación Nacional de Ocupaciones (CNO), aprobada por el Real Decreto 1591/2010, de 26 de noviembre Tamaño: 6 Longitud real: Repeticiones: 1
                + OcupacionCNO
                //Rellenar con 0. Tamaño: 6 Longitud real: Repeticiones: 1
                + Reservado2
                //Parte entera del importe de la contribución al cálculo de las prestaciones en la modalidad de prestación definida. Rellenar por la izquierda con CEROS Tamaño: 13 Longitud real: Repeticiones: 1
                + ParteEnteraImporteContribucion
                //Parte decimal del importe de la contribución al cálculo de las prestaciones en la modalidad de prestación definida. Tamaño: 2 Longitud real: Repeticiones: 1
                + ParteDecimalImporteContribucion
                //Código de la entidad, registrada en el Instituto Nacional de la Seguridad Social, Gestora del Plan de Pensiones al que va a ir dirigido el importe de la contribución. Tamaño: 5 Longitud real: Repeticiones: 1
                + EntidadGestoraPlanPensiones.Safe().PadRight(5)
                //Código del país donde radica la sucursal de la empresa en la que realiza su prestación de servicios el trabajador Tamaño: 3 Longitud real: Repeticiones: 1
                + Pais.Safe().PadLeft(3, '0')
                //Código de la región especial del país en el que radica la sucursal de la empresa en la que realiza su prestación de servicios el trabajador Tamaño: 3 Longitud real: Repeticiones: 1
                + RegionEspecialPais.Safe().PadRight(3)
                //Fecha prevista de finalización de la ocupación, en caso de trabajadores cuyo contrato de trabajo sea de duración determinada Tamaño: 8 Longitud real: Repeticiones: 1
                + FechaFinPrevista.ValorSiltra()
                //Senado (Formato: Alfanumérico) Tamaño: 12 Longitud real: Repeticiones: 1
                + Reservado3;
        }
       
    }
}
