/*
 * Carries one aggregated point for an average-pay chart: a description, the sex and concept type
 * already as text, and the computed average in Media. Properties are plain setters with no checks
 * or notification.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class GraficaRetribucionMediaGroupDto
    {
        private string _descripcion;

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        private string _sexo;

        public string Sexo
        {
            get { return _sexo; }
            set { _sexo = value; }
        }

        private string _tipoConcepto;

        public string TipoConcepto
        {
            get { return _tipoConcepto; }
            set { _tipoConcepto = value; }
        }

        private decimal _media;

        public decimal Media
        {
            get { return _media; }
            set { _media = value; }
        }
    }
}
