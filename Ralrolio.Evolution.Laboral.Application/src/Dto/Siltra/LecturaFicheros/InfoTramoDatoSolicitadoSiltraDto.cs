/*
 * Carries three text fields, a data type, a code and a mandatory indicator. Instances are stored
 * in InfoTramoSiltraDto.DatosSolicitados.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    public class InfoTramoDatoSolicitadoSiltraDto : BaseDto
    {

        private string tipoDato;
        public string TipoDato
        {
            get { return tipoDato; }
            set { tipoDato = value; }
        }

        private string codigo;
        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        /// <summary>
        /// Kept as raw text. No values are checked or converted here.
        /// </summary>
        private string indicadorObligatoriedad;
        public string IndicadorObligatoriedad
        {
            get { return indicadorObligatoriedad; }
            set { indicadorObligatoriedad = value; }
        }
    }
}
