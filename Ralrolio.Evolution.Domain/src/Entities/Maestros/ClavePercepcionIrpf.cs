/*
 * Describes a withholding key as a code, a description, a non-resident flag and a reduction
 * percentage. It is marked as a data contract, and only these four properties are data members.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Validation;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// Se utiliza en Retenciones para identificar el perceptor del mismo y asignar un porcentaje de reducción
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ClavePercepcionIrpf : Entity
    {
        #region Propiedades

        /// <summary>
        /// No constructor is declared, so the implicit public one lets any caller create a key.
        /// Because it derives from Entity rather than ValidatableEntity, it has no Validate
        /// overrides.
        /// </summary>
        private string _codigo;

        [System.Runtime.Serialization.DataMember]
        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value; }
        }


        private string _descripcion;

        [System.Runtime.Serialization.DataMember]
        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        private bool _trabajadorNoResidente;

        [System.Runtime.Serialization.DataMember]
        public bool TrabajadorNoResidente
        {
            get { return _trabajadorNoResidente; }
            set { _trabajadorNoResidente = value; }
        }

        private decimal _porcentajeReduccion;

        /// <summary>
        /// No range check is made, so any decimal is accepted, including negative values and values
        /// over 100.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public decimal PorcentajeReduccion
        {
            get { return _porcentajeReduccion; }
            set { _porcentajeReduccion = value; }
        }

        #endregion Propiedades

        /// <summary>
        /// Display text is 'Codigo - Descripcion'; a null part appears as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }
    }
}
