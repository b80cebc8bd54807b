/*
 * Wraps a TipoTrabajadorExcedenteSectorIndustrialEnum value as an entity whose constructors are
 * limited to this assembly and derived types.
 */
#region

using System;
using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// </summary>
    public class TipoTrabajadorExcedenteSectorIndustrial : Entity
    {
        /// <summary>
        /// </summary>
        protected internal TipoTrabajadorExcedenteSectorIndustrial()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="TipoTrabajadorExcedenteSectorIndustrial"></param>
        protected internal TipoTrabajadorExcedenteSectorIndustrial(TipoTrabajadorExcedenteSectorIndustrialEnum TipoTrabajadorExcedenteSectorIndustrial)
        {
            // Copies the argument into Value; the parameter name shadows the class name only
            // inside this constructor.
            Value = TipoTrabajadorExcedenteSectorIndustrial;
        }

        /// <summary>
        /// </summary>
        public TipoTrabajadorExcedenteSectorIndustrialEnum Value { get; set; }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Returns the untranslated enum member name, unlike the contract entities, which call
            // GetTranslatedValue.
            return Value.ToString();
        }
    }
}
