/*
 * Entity that tracks one absence record: a PRCode, the related VariacionBase and Trabajador, the
 * measure type, the raw Registro text, a file path and a processing Estado.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfinityAbsentismo : Entity
    {
        public string PRCode { get; set; }
        public VariacionBase Variacion { get; set; }
        public virtual Trabajador Trabajador { get; set; }
        public TipoMedidaEnum TipoMedida { get; set; }
        public string Registro { get; set; }
        public string PathFile { get; set; }
        public EstadoEnum Estado { get; set; }
    }
}
