/*
 * Holds one row of a variations listing as text ready for display. Worker, record, date, listing
 * date and the variation itself are all plain strings, so any formatting must happen before they
 * are assigned. The setters only store values and raise no change notification.
 */
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class VariacionesListadoDto : BaseDto
    {
        #region extends BaseDto

        private string trabajador;
        private string ficha;
        private string fecha;
        private string fechaEnListado;
        private string variacion;

        public string Trabajador
        {
            get { return trabajador; }
            set { trabajador = value; }
        }

        public string Ficha
        {
            get { return ficha; }
            set { ficha = value; }
        }

        public string Fecha
        {
            get { return fecha; }
            set { fecha = value; }
        }

        public string FechaEnListado
        {
            get { return fechaEnListado; }
            set { fechaEnListado = value; }
        }

        public string Variacion
        {
            get { return variacion; }
            set { variacion = value; }
        }

        #endregion
    }
}
