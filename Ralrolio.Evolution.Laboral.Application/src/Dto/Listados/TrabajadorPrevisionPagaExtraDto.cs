/*
 * One worker's forecast amount and TC1 cost for one pay type.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class TrabajadorPrevisionPagaExtraDto
    {
        public string NombreTrabajador { get; set; }

        public string CodigoTrabajador { get; set; }

        public string NIFTrabajador { get; set; }

        public string TipoPaga { get; set; }

        public Decimal Importe { get; set; }

        public Decimal CosteTC1 { get; set; }

        /// <summary>
        /// Left-pads with spaces to five characters, so "42" becomes "   42" and sorts before "123"
        /// as text.
        /// </summary>
        public string CodigoTrabajadorSort
        {
            get
            {
                return this.CodigoTrabajador.PadLeft(5);
            }
        }
    }
}
