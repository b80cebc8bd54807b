/*
 * Wraps a TipoMujerReincorporadaEnum value as an entity, settable through the constructor or the
 * public Value property.
 */
#region

using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TipoMujerReincorporada : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoMujerReincorporada()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TipoMujerReincorporada"></param>
        protected internal TipoMujerReincorporada(TipoMujerReincorporadaEnum TipoMujerReincorporada)
        {
            // With the parameterless constructor instead, Value keeps the enum's default value.
            Value = TipoMujerReincorporada;
        }

        /// <summary>
        /// </summary>
        public TipoMujerReincorporadaEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The enum member name is returned as is, with no translation lookup.
            return Value.ToString();
        }
    }
}
