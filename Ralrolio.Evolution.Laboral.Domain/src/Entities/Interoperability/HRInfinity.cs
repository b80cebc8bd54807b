/*
 * Entity that tracks one measure record for a Trabajador and Ficha. It stores the measure type and
 * subtype, the Json payload as text, an SND_Id, a processing Estado and any Error text.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
    public class HRInfinity : Entity
    {
        public virtual Trabajador Trabajador { get; set; }
        public virtual Ficha Ficha { get; set; }
        public TipoMedidaEnum TipoMedida { get; set; }
        /// <summary>
        /// The subtype is nullable, so measures without one store null.
        /// </summary>
        public SubTipoMedidaEnum? SubtipoMedida { get; set; }
        public string Json { get; set; }
        public string SND_Id { get; set; }
        public EstadoEnum Estado { get; set; }
        public string Error { get; set; }
    }
}
