/*
 * Maps the fixed-width segment that carries a company name. The fields are a three-character
 * header, a one-character indicator, a one-character entrepreneur type decoded into a nullable
 * T8Enum, the 55-character name and 20 reserved characters, for 80 characters in all. ToString
 * prints the indicator, the type and the name.
 */
using System;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE {
    [FixedLengthRecord(FixedMode.AllowLessChars)]
    public class RazonSocialDto {
        
        [FieldFixedLength(3)]
        public string CabeceraSegmento { get; set; }

        [FieldFixedLength(1)]
        public string IndicadorRazonSocial { get; set; }

        /// <summary>
        /// Nullable, so when no value is set ToString prints an empty type instead of calling
        /// GetDescription.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(typeof (EnumFileConverter<T8Enum>))]
        public T8Enum? TipoAlfabeticoEmpresario { get; set; }


        [FieldFixedLength(55)]
        public string RazonSocial { get; set; }

        /// <summary>
        /// Fills the line up to 80 characters and is left out of ToString.
        /// </summary>
        [FieldFixedLength(20)] public string Reservado { get; set; }

        public override string ToString() {
            string str = string.Empty;

            str += "Indicador de razón social: " +
                    IndicadorRazonSocial + Environment.NewLine;
            str += "Tipo alfabético de empresario: " +
                (TipoAlfabeticoEmpresario.HasValue ? TipoAlfabeticoEmpresario.GetDescription() : string.Empty)
                + Environment.NewLine;
            str += "Razón social: " + RazonSocial;

            return str;
        }

    }
}
