using System;
using Ralrolio.Core.Application.Dto;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using AutoMapper;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;


namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// The widths add up to 80 characters (3+8+2+8+8+51). ExactLength rejects any other line
    /// length, and the order of the properties fixes the column order.
    /// </summary>
    [FixedLengthRecord(FixedMode.ExactLength)]
    public class ContinuacionSituacionITDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento {
            get;
            set;
        }

        /// <summary>
        /// De 8 posiciones
        /// Fecha del parte de confirmación a extender
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaParteConfirmacion {
            get;
            set;
        }

        /// <summary>
        /// De 2 posiciones
        /// Número del parte de confirmación a extender
        /// </summary>
        [FieldFixedLength(2)]
        public int NumeroParteConfirmacion {
            get;
            set;
        }

        /// <summary>
        /// De 8 posiciones
        /// Fecha de cumplimiento de los 365 días Tipo AAAAMMDD
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaCumplimiento365Dias {
            get;
            set;
        }

        /// <summary>
        /// De 8 posiciones
        /// Inicio rango de fechas a la que debe realizarse la revisión médica
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        public DateTime? FechaSiguienteRevisionMedica {
            get;
            set;
        }

        /// <summary>
        /// De 51 posiciones
        /// Espacio en blanco
        /// </summary>
        [FieldFixedLength(51)]
        public string Reservado {
            get;
            set;
        }

        /// <summary>
        /// Builds a display summary, one line per value with a trailing newline on each. The
        /// nullable dates go through SafeString, and Reservado and the segment label are left out.
        /// </summary>
        public override string ToString()
        {
            string resultado = string.Empty;
            resultado = resultado + "Fecha parte de confirmación: " + FechaParteConfirmacion.SafeString() + Environment.NewLine;
            resultado = resultado + "Núm. parte de confirmación: " + NumeroParteConfirmacion + Environment.NewLine;
            resultado = resultado + "F.cumplimiento 365 días: " + FechaCumplimiento365Dias.SafeString() + Environment.NewLine;
            resultado = resultado + "F.siguiente revisión médica: " + FechaSiguienteRevisionMedica.SafeString() + Environment.NewLine;
            return resultado;
        }
    }
}
