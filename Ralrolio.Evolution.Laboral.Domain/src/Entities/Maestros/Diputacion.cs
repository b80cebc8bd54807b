/*
 * Wraps a DiputacionEnum value as an entity whose text form is the name of the enum member.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class Diputacion : Entity
    {
        protected internal Diputacion() { }

        [DomainSignature]
        public DiputacionEnum Value { get; set; }

        public override string ToString()
        {
            return Value.ToString();
        }

        /// <summary>
        /// Needs a non-null instance, since it calls ToString on it directly.
        /// </summary>
        public static explicit operator string(Diputacion x)
        {
            return x.ToString();
        }
    }
}
