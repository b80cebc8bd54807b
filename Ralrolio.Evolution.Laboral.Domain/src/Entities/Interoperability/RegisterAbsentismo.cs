/*
 * Flat absence record with all-string fields, most with PR-prefixed names plus a modifier id and
 * timestamp. ToString writes them out as a single semicolon-separated line.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class RegisterAbsentismo
    {

        public string PRCode { get; set; }

        public string PRSoci { get; set; }

        public string PRMatr { get; set; }

        public string PRVoce { get; set; }

        public string PRVocr { get; set; }

        public string PRDaIn { get; set; }

        public string PRDaFi { get; set; }

        public string PRDall { get; set; }

        public string PRAlle { get; set; }

        public string PRTipo { get; set; }

        public string PRVCod { get; set; }

        public string PRVPrg { get; set; }

        public string PRECod { get; set; }

        public string PREPrg { get; set; }

        public string PRDS01 { get; set; }

        public string PRDS02 { get; set; }

        public string PRDS03 { get; set; }

        public string PRDS04 { get; set; }

        public string PRDS05 { get; set; }

        public string PRNote { get; set; }

        public string IdLastModifier { get; set; }

        public string DTLastModify { get; set; }


        /// <summary>
        /// Joins all twenty-two fields in declaration order with ';' and adds no quoting, so values
        /// must not contain ';' if the columns are to stay aligned. Null fields print as empty;
        /// with only PRCode set to "A", the result is "A" followed by twenty-one semicolons.
        /// </summary>
        public override string ToString()
        {
            return PRCode + ";" + PRSoci + ";" + PRMatr + ";" + PRVoce + ";" + PRVocr + ";" +
                   PRDaIn + ";" + PRDaFi + ";" + PRDall + ";" + PRAlle + ";" + PRTipo + ";" + PRVCod + ";" +
                   PRVPrg + ";" + PRECod + ";" + PREPrg + ";" + PRDS01 + ";" + PRDS02 + ";" + PRDS03 + ";" +
                   PRDS04 + ";" + PRDS05 + ";" + PRNote + ";" + IdLastModifier + ";" + DTLastModify;
        }
    }
}
