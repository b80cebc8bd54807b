/*
 * Holds one worker's withholding data for a journal entry. It carries the worker's NIF and name,
 * the IRPF perception key and subkey, a separate non-resident key, the withholding type, and the
 * decimal amounts and child count grouped under the model properties.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    public class RegistroRetencion : Entity
    {

        public RegistroRetencion ()

        {}

        #region propiedades no objetuales
        public string NifTrabajador { get; set; }

        public string NombreTrabajador { get; set; }

        #endregion

        #region propiedades objetuales

        /// <summary>
        /// Only these two key references carry the Clonable attribute.
        /// ClavePercepcionIrpfNoResidente is neither marked nor virtual.
        /// </summary>
        [Clonable]
        public virtual Entities.Maestros.ClavePercepcionIrpf ClavePercepcionIrpf { get; set; }

        [Clonable]
        public virtual Entities.Maestros.SubClavePercepcionIrpf SubClavePercepcionIrpf { get; set; }

        #endregion

        #region propiedades de modelos
  
        /// <summary>
        /// These amounts are non-nullable decimals, so a value that was never set reads as zero,
        /// not null.
        /// </summary>
        public decimal Porcentaje { get; set; }

        public decimal ERetIntegra { get; set; }

        public decimal ERetencion { get; set; }
 
        public decimal Valoracion { get; set; }

        public decimal ICuenta { get; set; }

        public decimal IRepercutido { get; set; }

        public decimal GastosSS { get; set; }

        public decimal Devengo { get; set; }

        public decimal CosteSSEmpresa { get; set; }

        public int NumeroHijos { get; set; }
        #endregion

        public string TipoRetencion { get; set; }


        public Entities.Maestros.ClavePercepcionIrpf ClavePercepcionIrpfNoResidente { get; set; }

        public decimal ReduccionesAplicables { get; set; }
    }
}
