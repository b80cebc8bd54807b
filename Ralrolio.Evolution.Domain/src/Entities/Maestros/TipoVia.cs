/*
 * Stores a street kind by code and description, validates it through TipoViaValidation, and
 * translates its code to a two-letter Siltra code. The translation uses a static table that is
 * shared by all instances and built once. The lookup compares codes exactly as stored.
 */
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A kind of street (CALLE, AVDA ...), by code and description.
    /// </summary>
    public class TipoVia : ValidatableEntity
    {
        protected internal TipoVia()
        {
        }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        public override InternalValidationResult Validate()
        {
            return new TipoViaValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            return DefaultValidators.Validate(new TipoViaValidation(), this, ruleSet);
        }

        /// <summary>
        /// Keys are the codes stored in Codigo, and values are the Siltra codes. Some codes share a
        /// value: both APTES and APTOS map to AP. The dictionary uses the default comparer, so keys
        /// match case-sensitively and "Calle" does not find CALLE.
        /// </summary>
        private static readonly IDictionary<string, string> CodigosSiltra = new Dictionary<string, string>
        {
            { "ACEQ", "AQ" }, { "ACERA", "AC" }, { "ALAMEDA", "AL" }, { "ALDEA", "AD" }, { "ANGTA", "AN" }, { "APTES", "AP" },
            { "APTOS", "AP" }, { "ATAJO", "AT" }, { "AVDA", "AV" }, { "BJADA", "BA" }, { "BRANC", "BC" }, { "BARDA", "BD" },
            { "BARRO", "BO" }, { "BLQUE", "BL" }, { "CALLE", "CL" }, { "CLLJA", "CA" }, { "CLLON", "CJ" }, { "CJLA", "CE" },
            { "CZADA", "CZ" }, { "CMNO", "CM" }, { "CRA", "CR" }, { "CTRA", "CT" }, { "CSRIO", "CS" }, { "CHLET", "CH" },
            { "COL", "CO" }, { "COOP", "CP" }, { "CRRAL", "KO" }, { "CSTAN", "CN" }, { "CUSTA", "CU" }, { "EDIFC", "ED" },
            { "ESC", "EA" }, { "ESCA", "ES" }, { "ESCAL", "EL" }, { "ESTDA", "ET" }, { "GTA", "GL" }, { "GRUPO", "GR" },
            { "LUGAR", "LG" }, { "MERC", "MC" }, { "PQUE", "PQ" }, { "PARTI", "PC" }, { "PZO", "PD" }, { "PSAJE", "PJ" },
            { "PASEO", "PA" }, { "PSLLO", "PI" }, { "PATIO", "PT" }, { "PLCET", "PL" }, { "PLAZA", "PZ" }, { "PZTA", "PE" },
            { "PLZLA", "PU" }, { "PBDO", "PB" }, { "POLIG", "PG" }, { "RAMAL", "RA" }, { "RBLA", "RB" }, { "RAMPA", "RP" },
            { "RBRA", "RR" }, { "RCON", "RN" }, { "RCDA", "RC" }, { "RONDA", "RD" }, { "SECT", "SC" }, { "SENDA", "SD" },
            { "SEND", "SR" }, { "SBIDA", "SU" }, { "TRRNT", "TT" }, { "TRVAL", "TL" }, { "TRVA", "TR" }, { "URB", "UR" },
            { "VIA", "VI" }, { "ZONA", "ZO" }
        };

        /// <summary>
        /// The two-letter code of the street kind in the Social Security files; null for a kind they
        /// do not list, the empty code as it is.
        /// </summary>
        public string GetCodigoSiltra()
        {
            // A null or empty Codigo is returned as it is, so null gives null and "" gives "".
            // This also keeps null away from TryGetValue, which would throw on a null key.
            if (string.IsNullOrEmpty(Codigo)) return Codigo;
            string codigoSiltra;
            // For example, AVDA gives AV and CALLE gives CL. An unlisted code or a different
            // casing gives null.
            return CodigosSiltra.TryGetValue(Codigo, out codigoSiltra) ? codigoSiltra : null;
        }
    }
}
