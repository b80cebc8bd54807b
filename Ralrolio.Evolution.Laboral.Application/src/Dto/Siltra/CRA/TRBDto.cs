/*
 * Builds a worker segment as text: a first line of "TRB", the NAF and 55 spaces, followed by the
 * text of each pay concept in the dictionary on its own line.
 */
using System.Collections.Generic;
using Ralrolio.Evolution.Domain;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA
{
    public class TRBDto
    {
        private string naf;
        private Dictionary<string, CREDto> conceptosRetributivos;

        public TRBDto()
        {
            ConceptosRetributivos = new Dictionary<string, CREDto>();
        }
       

        public  string CabeceraSegmento
        {
            get { return "TRB"; }
        }
        public  string NAF
        {
            get { return naf; }
            set { naf = value; }
        }
        public  string Reservado
        {
            get { return string.Empty.PadLeft(55); }
        }

        public Dictionary<string, CREDto> ConceptosRetributivos
        {
            get { return conceptosRetributivos; }
            set { conceptosRetributivos = value; }
        }

        /// <summary>
        /// A null NAF adds nothing to the concatenation, so the first line then holds only the
        /// header and padding; with no concepts the result is that single line.
        /// </summary>
        public override string ToString()
        {
            var result = CabeceraSegmento + NAF + Reservado;

            foreach (KeyValuePair<string, CREDto> entry in ConceptosRetributivos)
            {
                result += System.Environment.NewLine;
                result += entry.Value.ToString();
            }

            return result;
        }
    }
}
