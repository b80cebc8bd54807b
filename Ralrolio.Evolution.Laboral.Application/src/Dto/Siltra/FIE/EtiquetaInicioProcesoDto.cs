using System;
using Ralrolio.Core.Application.Dto;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using AutoMapper;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// FileHelpers reads fields in declaration order, so moving a property shifts every later
    /// column. The widths add up to 80 characters (3+4+1+4+1+8+8+8+4+8+3+1+1+2+2+1+5+4+1+11). With
    /// ExactLength, a line of any other length fails to parse. Changing a width or adding a field
    /// changes that total.
    /// </summary>
    [FixedLengthRecord(FixedMode.ExactLength)]
    public class EtiquetaInicioProcesoDto
    {
        /// <summary>
        /// The segment label goes in the first 3 characters. It is read as plain text here, so a
        /// label other than EIP is not rejected by this record.
        /// </summary>
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }  //Siempre EIP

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
        /// De 2 posiciones
        /// Siempre a 0. Año del documento
        /// </summary>
        [FieldFixedLength(2)]
        public int? Anyo { get; set; }

        /// <summary>
        /// De 2 posiciones
        /// Siempre a 0. Mes del documento
        /// </summary>
        [FieldFixedLength(2)]
        public int? Mes { get; set; }

        /// <summary>
        /// De 1 posiciones
        /// Siempre a 0. Serie del documento
        /// </summary>
        [FieldFixedLength(1)]
        public int? Serie { get; set; }

        /// <summary>
        /// De 5 posiciones
        /// Siempre a 0. Número de envío del documento
        /// </summary>
        [FieldFixedLength(5)]
        public int? NumeroEnvio { get; set; }

        /// <summary>
        /// De 4 posiciones
        /// Siempre a 0. Número de documentos del mensaje
        /// </summary>
        [FieldFixedLength(4)]
        public int? NumeroDocumentoEnvio { get; set; }

        /// <summary>
        /// De 1 posiciones
        ///  Espacio en blanco
        /// </summary>
        [FieldFixedLength(1)]
        public string ReservadoTGSS { get; set; }

        /// <summary>
        /// De 11 posiciones
        ///  Espacio en blanco
        /// </summary>
        [FieldFixedLength(11)]
        public string Reservado2 { get; set; }
    }
}
