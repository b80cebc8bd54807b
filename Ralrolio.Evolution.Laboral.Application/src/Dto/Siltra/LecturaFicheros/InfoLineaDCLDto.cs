using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    /// <summary>
    /// Línea de la liquidación de cotizaciones de un fichero de SILTRA: su descripción con la base y el
    /// importe que trae el recibo (RLC) y la base y la cuota de aplicación que se recalculan al
    /// comprobar el fichero.
    /// </summary>
    public class InfoLineaDCLDto : BaseDto
    {
        public InfoLineaDCLDto()
        {
        }

        public InfoLineaDCLDto(string descripcion)
        {
            Descripcion = descripcion;
        }

        public string Descripcion { get; set; }

        public decimal Base { get; set; }

        public decimal Importe { get; set; }

        public decimal BaseAplicacion { get; set; }

        public decimal ImporteCuotaAplicacion { get; set; }

        public override string ToString()
        {
            return Descripcion;
        }
    }
}
