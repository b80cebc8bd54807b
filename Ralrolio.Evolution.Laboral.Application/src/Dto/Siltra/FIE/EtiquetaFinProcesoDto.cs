using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// The widths add up to 70 characters (3+4+1+4+1+8+8+8+4+8+3+1+1+5+8+3), not the 80 of the
    /// other records. ExactLength makes any line of a different length fail, and field order
    /// follows declaration order. The first 13 fields have the same widths and order as
    /// EtiquetaInicioProcesoDto, so the two records differ only from the counters onward.
    /// </summary>
    [FixedLengthRecord(FixedMode.ExactLength)]
    public class EtiquetaFinProcesoDto
    {
        /// <summary>
        /// The label is read as plain text and is not checked against ETF. Code that tells this
        /// record apart from the others has to look at these 3 characters.
        /// </summary>
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }  //Siempre ETF

        /// <summary>
        /// Elementos de uso obligado siempre fijos
        /// Hay que ponerlos.
        /// </summary>
        [FieldFixedLength(4)]
        public string IdentificadorSintaxisMensaje { get; set; } //Siempre AFI

        /// <summary>
        /// Elementos de uso obligado siempre fijos
        /// Hay que rellenarlos.
        /// </summary>
        [FieldFixedLength(1)]
        public int NumeroVersionSintaxisMensaje { get; set; } //Siempre 0

        /// <summary>
        /// Elementos de uso obligado siempre fijos
        /// Hay que rellenarlos.
        /// </summary>
        [FieldFixedLength(4)]
        public string IdentificadorSintaxisProceso { get; set; } //Siempre ATEP

        /// <summary>
        /// Código Enumerado String Código de la versión de
        /// Elementos de uso obligado siempre fijos
        /// la sintaxis de proceso.
        /// </summary>
        [FieldFixedLength(1)]
        public int? NumeroVersionSintaxisProceso { get; set; } //Siempre 0

        /// <summary>
        /// De 8 posiciones
        /// Nº generado por la Entidad Emisora que autoriza
        /// la transmisión asociada a los partes médicos
        /// o a los CPNP cuando se pide tramitación previa
        /// del CPNP, o a las solicitudes de IRE Conjunta ,
        /// o a las continuaciones de situaciones de IT
        /// </summary>
        [FieldFixedLength(8)]
        public int ClaveAutorizacion { get; set; }

        /// <summary>
        /// De 8 posiciones
        /// Reservado para uso futuro
        /// </summary>
        [FieldFixedLength(8)]
        public string Reservado1 { get; set; }

        /// <summary>
        /// De 8 posiciones 
        /// Fecha en que se procesa la información de IT para TGSS
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime FechaPreparacion { get; set; }

        /// <summary>
        /// De 4 posiciones 
        /// Hora en que se procesa la información de IT para TGSS
        /// </summary>
        [FieldFixedLength(4)]
        public int HoraPreparacion { get; set; }

        /// <summary>
        /// De 8 posiciones
        /// </summary>
        [FieldFixedLength(8)]
        public string ReferenciaControlIntercambio { get; set; }

        /// <summary>
        /// Código Enumerado String Distingue al CPNP en original o a extender
        /// Recoge el Códigode Enfermedad Común, Accidente no laboral...
        /// Ver tabla de actualización
        /// </summary>
        [FieldFixedLength(3)]
        public string Sufijo { get; set; }

        /// <summary>
        /// De 1 posiciones
        /// Siempre a 0
        /// Código prioridad de procesado
        /// </summary>
        [FieldFixedLength(1)]
        public string CodigoPrioridadProcesado { get; set; }

        /// <summary>
        /// De 1 posiciones
        /// Siempre a 0
        /// </summary>
        [FieldFixedLength(1)]
        public string IndicadorPrueba { get; set; }

        /// <summary>
        /// De 5 posiciones
        /// Siempre a 0. Contador nº de segmentos EMP y sus dependientes
        /// </summary>
        [FieldFixedLength(5)]
        public int? ContadorSegmentosEMP { get; set; }

        /// <summary>
        /// De 8 posiciones
        /// Contador número segmentos recibidos dentro de la asociación,
        /// de las etiquetas de inicio de proceso(ETI) a fin de proceso(ETF)
        /// </summary>
        [FieldFixedLength(8)]
        public int ContadorSegmentosTotalesIncluidasETIETF { get; set; }

        /// <summary>
        /// De 3 posiciones
        /// Espacio en blanco
        /// </summary>
        [FieldFixedLength(3)]
        public string Reservado2 { get; set; }
    }
}
