/*
 * Describes one labour account inside a template: its account, its debit or credit side, its
 * contra account, flags for adding the worker code and the cost centre, and the salary concepts
 * mapped to it. Clone makes a deep copy by cloning each concept in turn, so the copy's list shares
 * no concept objects with the source.
 */
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class CuentaContableLaboral : Entity
    {
        public CuentaContableLaboral()
        {
            Conceptos = new List<ConceptoSalarialCuentaContable>();           
        }

        public string Descripcion { get; set; }
        public string Cuenta { get; set; }
        public bool AnyadirCodigoTrabajador { get; set; }
        public bool CentroCoste { get; set; }
        public DebeHaberEnum DebeHaber { get; set; }

        public virtual IList<ConceptoSalarialCuentaContable> Conceptos { get; set; }

        public string CuentaContableContraria { get; set; }


        public CuentaContableLaboral Clone()
        {
            CuentaContableLaboral clone = new CuentaContableLaboral();
            clone.Descripcion = this.Descripcion;
            clone.Cuenta = this.Cuenta;
            clone.AnyadirCodigoTrabajador = this.AnyadirCodigoTrabajador;
            clone.CentroCoste = this.CentroCoste;
            clone.DebeHaber = this.DebeHaber;
            clone.CuentaContableContraria = this.CuentaContableContraria;
            // If the source's Conceptos is null, the clone keeps the empty list created by its
            // constructor instead of becoming null.
            if (this.Conceptos != null)
            {
                if (clone.Conceptos == null)
                {
                    clone.Conceptos = new List<ConceptoSalarialCuentaContable>();
                }
                foreach (var concepto in this.Conceptos)
                    clone.Conceptos.Add(concepto.Clone());
            }
            return clone;
        }
    }
}
