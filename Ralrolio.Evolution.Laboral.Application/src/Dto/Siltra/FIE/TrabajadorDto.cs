/*
 * Reads and prints the worker identification segment of FIE files as a FileHelpers fixed-length
 * record, whose mode also accepts lines shorter than the 80 characters. Fields are read left to
 * right in declaration order by their widths, and the two enum fields turn their codes into
 * members through EnumFileConverter. ToString then renders the affiliation number and personal
 * identifier as labelled lines.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE {
    /// <summary>
    /// Layout is 3+2+10+1+3+14+3+25+3+1+15 = 80 characters.
    /// </summary>
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class TrabajadorDto {
        
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        /// <summary>
        /// Non-nullable number fields, so blank or non-numeric text in this slot fails the conversion
        /// instead of giving null.
        /// </summary>
        [FieldFixedLength(2)]
        public int Provincia { get; set; }

        [FieldFixedLength(10)]
        public long Numero { get; set; }

        /// <summary>
        /// The converter matches the trimmed code against each member's string value. A blank code
        /// leaves the field null unless a member has a blank code, and any other unknown code
        /// throws ConvertException, so the record fails to read.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(typeof (EnumFileConverter<T11Enum>))]
        public T11Enum? TipoIdentificador { get; set; }

        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T12Enum>))]
        public T12Enum? Pais { get; set; }

        [FieldFixedLength(14)]
        public string Alfaclave { get; set; }

        [FieldFixedLength(3)]
        public string ReservadoAfiliacion { get; set; }

        [FieldFixedLength(25)] 
        public string DecodificacionCodigoRoturaControl { get; set; }
        
        [FieldFixedLength(3)]
        public string Nacionalidad { get; set; }
        
        [FieldFixedLength(1)]
        public string IndicadoresTrabajador { get; set; }

        [FieldFixedLength(15)]
        public string Reservado { get; set; }

        /// <summary>
        /// Only the NAF and IPF parts are printed. The reserved, decoding, nationality and
        /// indicator fields are left out.
        /// </summary>
        public override string ToString() {
            string str = string.Empty;
            
            str += "Número de afiliación a la SS (NAF):" + Environment.NewLine;
            str += "   Provincia: " + Provincia + Environment.NewLine;
            str += "   Número: " + Numero + Environment.NewLine;
            str += "Identificador de persona física (IPF):" + Environment.NewLine;
            // GetDescription is called only when the nullable value has one, so a missing type or
            // country prints an empty value after its label.
            str += "   Tipo de identificador: " 
                + (TipoIdentificador.HasValue ? TipoIdentificador.GetDescription() : string.Empty) 
                + Environment.NewLine;
            str += "   País: " + (Pais.HasValue ? Pais.GetDescription() : string.Empty) + Environment.NewLine;
            // The last line gets no trailing newline, unlike the lines above it.
            str += "   Alfaclave: " + Alfaclave;

            return str;
        }
    }
}
