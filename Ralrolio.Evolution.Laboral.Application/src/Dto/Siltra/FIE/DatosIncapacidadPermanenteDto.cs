/*
 * Maps a fixed-width permanent incapacity segment read by FileHelpers onto typed properties: dates
 * through DateTimeFileConverter, coded values through EnumFileConverter into nullable enums, and
 * plain strings for the revision flag and reserved tail. ToString then prints every property
 * except the header and the reserved field as a labelled line, in field order.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// Fields are read in declaration order and their widths add to 80 characters; AllowLessChars
    /// lets a shorter line still be read.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosIncapacidadPermanenteDto
    {
        /// <summary>
        /// The three-character header occupies positions 0-2, so FechaBajaIT starts at 3 and
        /// FechaInicioExpedienteIP at 11.
        /// </summary>
        [FieldFixedLength(3)]
        #region CabeceraSegmento
        /// <summary>
        /// CabeceraSegmento
        /// </summary>        
        public string CabeceraSegmento { get; set; }
        #endregion

        /// <summary>
        /// Both dates are nullable and parsed by DateTimeFileConverter, like every other date field
        /// in this record.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaBajaIT
        /// <summary>
        /// Fecha de baja IT
        /// </summary>        
        public DateTime? FechaBajaIT { get; set; }
        #endregion

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaInicioExpedienteIP
        /// <summary>
        /// Fecha de inicio de expediente de IP
        /// </summary>        
        public DateTime? FechaInicioExpedienteIP { get; set; }
        #endregion

        /// <summary>
        /// Three characters at 19-21 hold the code for the responsible entity, converted by
        /// EnumFileConverter into T10Enum.
        /// </summary>
        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T10Enum>))]
        #region EntidadResponsable
        /// <summary>
        /// Entidad responsable
        /// </summary>        
        public T10Enum? EntidadResponsable { get; set; }
        #endregion

        /// <summary>
        /// Two characters at 22-23; TipoResolucion then takes the single character at 24.
        /// </summary>
        [FieldFixedLength(2)]
        [FieldConverter(typeof(EnumFileConverter<T95Enum>))]
        #region CausaInicioIP
        /// <summary>
        /// Causa de inicio IP
        /// </summary>        
        public T95Enum? CausaInicioIP { get; set; }
        #endregion

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<TipoResolucionEnum>))]
        #region TipoResolucion
        /// <summary>
        /// Tipo de resolución
        /// </summary>        
        public TipoResolucionEnum? TipoResolucion { get; set; }
        #endregion

        /// <summary>
        /// The causing-event date spans 25-32, followed by the one-character origin code at 33.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaHechoCausanteIP
        /// <summary>
        /// Fecha del hecho causante de la IP
        /// </summary>        
        public DateTime? FechaHechoCausanteIP { get; set; }
        #endregion

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<OrigenResolucionIPEnum>))]
        #region OrigenResolucionIP
        /// <summary>
        /// Origen de la resolución
        /// </summary>        
        public OrigenResolucionIPEnum? OrigenResolucionIP { get; set; }
        #endregion

        /// <summary>
        /// Effects and resolution dates sit at 34-41 and 42-49.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaEfectosIP
        /// <summary>
        /// Fecha de efectos de la IP
        /// </summary>        
        public DateTime? FechaEfectosIP { get; set; }
        #endregion

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaResolucionIP
        /// <summary>
        /// Fecha de resolución de la IP
        /// </summary>        
        public DateTime? FechaResolucionIP { get; set; }
        #endregion

        /// <summary>
        /// One character at 50, converted into TipoIPEnum.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<TipoIPEnum>))]
        #region TipoDeIP
        /// <summary>
        /// Tipo de incapacidad permanente
        /// </summary>        
        public TipoIPEnum? TipoIP { get; set; }
        #endregion

        /// <summary>
        /// The delay period dates span 51-58 and 59-66.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaDesdeDemora
        /// <summary>
        /// Fecha desde que se demora la resolución
        /// </summary>        
        public DateTime? FechaDesdeDemora { get; set; }
        #endregion

        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaFinDemora
        /// <summary>
        /// Fecha de fin de la demora
        /// </summary>        
        public DateTime? FechaFinDemora { get; set; }
        #endregion

        /// <summary>
        /// One character at 67, kept as raw text with no converter, so whatever character is read
        /// is stored as it is.
        /// </summary>
        [FieldFixedLength(1)]
        #region IndicadorRevision
        /// <summary>
        /// Indicador de revisión de la IP (S/N)
        /// </summary>        
        public string IndicadorRevision { get; set; }
        #endregion

        /// <summary>
        /// Revision date at 68-75 leaves four reserved characters at 76-79 to reach 80.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaRevision
        /// <summary>
        /// Fecha de la revisión de la IP
        /// </summary>        
        public DateTime? FechaRevision { get; set; }
        #endregion

        [FieldFixedLength(4)]
        #region Reservado
        /// <summary>
        /// Reservado
        /// </summary>        
        public string Reservado { get; set; }
        #endregion

        /// <summary>
        /// Each line ends with a line break except the last. CausaInicioIP, TipoResolucion and
        /// OrigenResolucionIP print an empty value when null because of their HasValue checks;
        /// dates go through SafeString and the other two enums call GetDescription directly.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;

            result += "Fecha de baja IT:" + FechaBajaIT.SafeString() + System.Environment.NewLine;
            result += "F. inicio exp. IP: " + FechaInicioExpedienteIP.SafeString() + System.Environment.NewLine;
            result += "Entidad responsable: " + EntidadResponsable.GetDescription() + System.Environment.NewLine;
            result += "Causa inicio IP: " + (CausaInicioIP.HasValue ? CausaInicioIP.GetDescription() : string.Empty)+ System.Environment.NewLine;
            result += "Tipo de resolución: " + (TipoResolucion.HasValue ? TipoResolucion.GetDescription(): string.Empty) + System.Environment.NewLine;
            result += "Fecha hecho causante IP: " + FechaHechoCausanteIP.SafeString() + System.Environment.NewLine;
            result += "Origen resolución IP: " + (OrigenResolucionIP.HasValue ? OrigenResolucionIP.GetDescription(): string.Empty) + System.Environment.NewLine;
            result += "Fecha de efectos IP: " + FechaEfectosIP.SafeString() + System.Environment.NewLine;
            result += "Fecha de resolución IP: " + FechaResolucionIP.SafeString() + System.Environment.NewLine;
            result += "Tipo de IP: " + TipoIP.GetDescription() + System.Environment.NewLine;
            result += "Fecha desde demora: " + FechaDesdeDemora.SafeString() + System.Environment.NewLine;
            result += "Fecha fin demora: " + FechaFinDemora.SafeString() + System.Environment.NewLine;
            result += "Indicador de revisión: " + IndicadorRevision + System.Environment.NewLine;
            result += "Fecha de revisión: " + FechaRevision.SafeString();

            return result;
        }
    }
}
