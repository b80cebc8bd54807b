/*
 * Models a named template of labour accounts, with flags for whether it can be edited and whether
 * it is the standard configuration. Both constructors start with an empty account list. Clone
 * produces a user copy that deep-copies each account.
 */
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class PlantillaEnlaceContable : Entity
    {
        public PlantillaEnlaceContable()
        {
            Cuentas = new List<CuentaContableLaboral>();
        }

        public PlantillaEnlaceContable(string descripcion, bool editable, bool configuracionEstandar)
        {
            Descripcion = descripcion;
            Editable = editable;
            ConfiguracionEstandar = configuracionEstandar;
            Cuentas = new List<CuentaContableLaboral>();
        }

        public string Descripcion { get; set; }

        public bool Editable { get; set; }

        public bool ConfiguracionEstandar { get; set; }

        public virtual IList<CuentaContableLaboral> Cuentas { get; set; }

        /// <summary>
        /// The copy takes the given description and is always editable and non-standard, whatever
        /// the source's flags, so cloning a standard read-only template yields an editable custom
        /// one. A source with null Cuentas gives a copy with an empty list.
        /// </summary>
        public PlantillaEnlaceContable Clone(string descripcion)
        {
            PlantillaEnlaceContable clone = new PlantillaEnlaceContable();
            clone.Descripcion = descripcion;
            clone.Editable = true;
            clone.ConfiguracionEstandar = false;

            if (this.Cuentas != null)
            {
                if (clone.Cuentas == null)
                {
                    clone.Cuentas = new List<CuentaContableLaboral>();
                }
                foreach (var cuanta in this.Cuentas)
                    clone.Cuentas.Add(cuanta.Clone());
            }

            return clone;
        }
    }
}
