/*
 * Maps a fixed-width segment holding the AT/EP date and accident type, read by FileHelpers, and
 * prints those two values as labelled lines.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;
using FileHelpers;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class DatosIncapacidadTemporal2Dto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        /// <summary>
        /// Date at 3-10 via DateTimeFileConverter, then one character at 11 converted into
        /// TipoAccidenteEnum.
        /// </summary>
        [FieldFixedLength(8)]
        [FieldConverter(typeof(DateTimeFileConverter))]
        #region FechaATEP
        /// <summary>
        /// Fecha AT/EP
        /// </summary>        
        public DateTime? FechaATEP { get; set; }
        #endregion

        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<TipoAccidenteEnum>))]
        #region TipoAccidente
        /// <summary>
        /// Tipo de accidente
        /// </summary>        
        public TipoAccidenteEnum? TipoAccidente { get; set; }
        #endregion

        /// <summary>
        /// FieldOptional lets FileHelpers accept a line that ends before this reserved block; with
        /// it the full record is 80 characters.
        /// </summary>
        [FieldFixedLength(68)]
        [FieldOptionalAttribute]
        #region Reservado
        /// <summary>
        /// Reservado
        /// </summary>        
        public string Reservado { get; set; }
        #endregion


        /// <summary>
        /// Both lines end with a line break, so the text ends with one; a null accident type prints
        /// an empty value.
        /// </summary>
        public override string ToString()
        {
            var result = string.Empty;

            result += "Fecha AT/EP: " + FechaATEP.SafeString() +System.Environment.NewLine;
            result += "Tipo de accidente: " + (TipoAccidente.HasValue ? TipoAccidente.Value.GetDescription() : string.Empty) + System.Environment.NewLine;

            return result;
        }
    }
}
