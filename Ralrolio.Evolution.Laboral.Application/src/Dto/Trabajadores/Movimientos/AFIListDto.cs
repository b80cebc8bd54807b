using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Movimiento de afiliación (AFI) pendiente de enviar, en la lista para elegir los que van al
    /// fichero.
    /// </summary>
    public class AFIListDto : BaseDto
    {
        private bool isSelected;

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (Equals(value, this.isSelected)) return;
                this.isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        public string Empresa { get; set; }

        public string Trabajador { get; set; }

        public string NAF { get; set; }

        public int NumeroFicha { get; set; }

        public AFIDto Movimiento { get; set; }
    }
}
