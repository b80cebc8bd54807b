using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Traspaso;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Traspaso
{
    /// <summary>
    /// Resultado del traspaso de datos de una empresa, centro o trabajador, con el error encontrado y
    /// si ya se ha revisado.
    /// </summary>
    [MapFrom(typeof(TraspasoResultado))]
    public class TraspasoResultadoDto : BaseDto
    {
        private bool revisado;

        public bool Revisado
        {
            get { return this.revisado; }
            set
            {
                if (Equals(value, this.revisado)) return;
                this.revisado = value;
                this.NotifyOfPropertyChange(() => this.Revisado);
            }
        }

        public string Error { get; set; }

        public string CodigoEmpresa { get; set; }

        public string CodigoCentro { get; set; }

        public string CodigoTrabajador { get; set; }

        public string ExtraLog { get; set; }
    }
}
