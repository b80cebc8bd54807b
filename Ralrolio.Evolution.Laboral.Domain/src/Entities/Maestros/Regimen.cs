/*
 * A Social Security regime keyed by a RegimenEnum value, with its code, description, associated
 * code and an optional contribution group.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    using Core.Domain.Entities;

    /// <summary>
    /// Regimen de Seguridad Social.
    /// </summary>
    public class Regimen : Entity
    {
        protected internal Regimen() { }

        protected internal Regimen(RegimenEnum value)
        {
            Value = value;
        }
        
        [DomainSignature]
        public RegimenEnum Value { get; set; }

        public string CodigoSeguridadSocial { get; set; }

        public string Descripcion { get; set; }

        public string CodigoAsociado { get; set; }

        public GrupoCotizacionEnum? GrupoCotizacion { get; set; }

        /// <summary>
        /// Returns only the enum name, which is what GrupoTarifa shows for its Regimen.
        /// </summary>
        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
