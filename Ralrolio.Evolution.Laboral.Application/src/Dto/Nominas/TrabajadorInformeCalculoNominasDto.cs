/*
 * Holds a worker's identity, centre and company for a calculation report, plus padded copies of
 * the code and centre that are used for ordering.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class TrabajadorInformeCalculoNominasDto : BaseDto
    {
        /// <summary>
        /// PadLeft(8) right-aligns the text, so under ordinal ordering "7" (seven spaces then 7)
        /// sorts before padded "12". Values longer than eight characters are unchanged, and a null
        /// code throws here.
        /// </summary>
        public string CodigoTrabajadorSorted
        {
            get { return CodigoTrabajador.PadLeft(8, ' '); }
        }

        public string CentroTrabajoSorted
        {
            get { return CentroTrabajo.PadLeft(8, ' '); }
        }

        public string EmpresaSorted { get; set; }

        public string CodigoTrabajador { get; set; }

        public string Nombre { get; set; }

        public string Apellido { get; set; }

        public string SegundoApellido { get; set; }

        public string NifCif { get; set; }

        public string CentroTrabajo { get; set; }

        public string Empresa { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1} {2} {3}", CodigoTrabajador, Nombre, Apellido, SegundoApellido);
        }
    }
}
