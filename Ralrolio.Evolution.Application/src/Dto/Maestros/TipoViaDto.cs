/*
 * Street-type record holding a code and a description. GetCodigoSiltra translates the code into a
 * two-letter code through a fixed table; the rest is display text.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de TipoVia
    /// </summary>
    [MapFrom(typeof(TipoVia))]
    public class TipoViaDto : BaseDto
    {
        public TipoViaDto()
        { }

        #region Atributos

        public string Codigo { get; set; }
        public string Descripcion { get; set; }

        #endregion

        /// <summary>Convierte en string con el formato "CÓDIGO - DESCRIPCION".
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null part prints as empty, e.g. Codigo "CALLE" with no description gives "CALLE -
            // ".
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
        }

        /// <summary>Obtiene el código de Siltra a partir del código.
        /// </summary>
        /// <returns></returns>
        public string GetCodigoSiltra()
        {
            // Null or empty codes skip the table and come back as they are, so null gives null and
            // "" gives "".
            if (!string.IsNullOrEmpty(this.Codigo))
            {
                // A string switch compares ordinally and with case, so only exact upper-case codes
                // match: "CALLE" gives "CL", while "Calle" or "CALLE " with a trailing space fall
                // to the default.
                switch (this.Codigo)
                {
                    case "ACEQ":
                        return "AQ";
                    case "ACERA":
                        return "AC";
                    case "ALAMEDA":
                        return "AL";
                    case "ALDEA":
                        return "AD";
                    case "ANGTA":
                        return "AN";
                    // Two source codes share one result: both APTES and APTOS give "AP".
                    case "APTES":
                    case "APTOS":
                        return "AP";
                    case "ATAJO":
                        return "AT";
                    case "AVDA":
                        return "AV";
                    case "BJADA":
                        return "BA";
                    case "BRANC":
                        return "BC";
                    case "BARDA":
                        return "BD";
                    case "BARRO":
                        return "BO";
                    case "BLQUE":
                        return "BL";
                    case "CALLE":
                        return "CL";
                    case "CLLJA":
                        return "CA";
                    case "CLLON":
                        return "CJ";
                    case "CJLA":
                        return "CE";
                    case "CZADA":
                        return "CZ";
                    case "CMNO":
                        return "CM";
                    case "CRA":
                        return "CR";
                    case "CTRA":
                        return "CT";
                    case "CSRIO":
                        return "CS";
                    case "CHLET":
                        return "CH";
                    case "COL":
                        return "CO";
                    case "COOP":
                        return "CP";
                    case "CRRAL":
                        // Results don't always start with the code's first letter, e.g. CRRAL
                        // gives "KO", so the table can't be replaced by a prefix rule.
                        return "KO";
                    case "CSTAN":
                        return "CN";
                    case "CUSTA":
                        return "CU";
                    case "EDIFC":
                        return "ED";
                    case "ESC":
                        // Similar codes map to different results: ESC gives "EA", ESCA gives "ES"
                        // and ESCAL gives "EL"; each case matches only the whole string.
                        return "EA";
                    case "ESCA":
                        return "ES";
                    case "ESCAL":
                        return "EL";
                    case "ESTDA":
                        return "ET";
                    case "GTA":
                        return "GL";
                    case "GRUPO":
                        return "GR";
                    case "LUGAR":
                        return "LG";
                    case "MERC":
                        return "MC";
                    case "PQUE":
                        return "PQ";
                    case "PARTI":
                        return "PC";
                    case "PZO":
                        return "PD";
                    case "PSAJE":
                        return "PJ";
                    case "PASEO":
                        return "PA";
                    case "PSLLO":
                        return "PI";
                    case "PATIO":
                        return "PT";
                    case "PLCET":
                        return "PL";
                    case "PLAZA":
                        return "PZ";
                    case "PZTA":
                        return "PE";
                    case "PLZLA":
                        return "PU";
                    case "PBDO":
                        return "PB";
                    case "POLIG":
                        return "PG";
                    case "RAMAL":
                        return "RA";
                    case "RBLA":
                        return "RB";
                    case "RAMPA":
                        return "RP";
                    case "RBRA":
                        return "RR";
                    case "RCON":
                        return "RN";
                    case "RCDA":
                        return "RC";
                    case "RONDA":
                        return "RD";
                    case "SECT":
                        return "SC";
                    case "SENDA":
                        return "SD";
                    // SENDA and SEND are separate entries giving "SD" and "SR"; a code never
                    // matches by prefix.
                    case "SEND":
                        return "SR";
                    case "SBIDA":
                        return "SU";
                    case "TRRNT":
                        return "TT";
                    case "TRVAL":
                        return "TL";
                    case "TRVA":
                        return "TR";
                    case "URB":
                        return "UR";
                    case "VIA":
                        return "VI";
                    case "ZONA":
                        return "ZO";
                    default:
                        // Any non-empty code not listed returns null, the same result as a null
                        // code.
                        return null;
                }
            }
            else
            {
                return this.Codigo;
            }
        }
    }
}
