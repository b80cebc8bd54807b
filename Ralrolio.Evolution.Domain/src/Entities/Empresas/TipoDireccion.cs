namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Define el tipo de dirección de los terceros (clientes o proveedores).
    /// </summary>
    public class TipoDireccion : Entity
    {
        private string codigo;
        private string descripcion;
        /// <summary>
        /// Cliente and Proveedor are separate flags. A type can be marked for both, for one, or for
        /// neither, and nothing here enforces at least one.
        /// </summary>
        private bool cliente;
        private bool proveedor;

        /// <summary>
        /// Code outside this assembly cannot create it directly; it is built inside the assembly,
        /// by derived types or by reflection.
        /// </summary>
        protected internal TipoDireccion() { }

        #region Properties

        /// <summary>
        /// Obtiene o establece el codigo del <see cref="TipoDireccion">tipo de direccion</see>.
        /// </summary>
        [DomainSignature]
        public string Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        /// <summary>
        /// Obtiene o establece la descripción del <see cref="TipoDireccion">tipo de direccion</see>.
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        /// <summary>
        /// Obtiene o establece si el tipo de domicilio es para uso de Clientes.
        /// </summary>
        public bool Cliente
        {
            get { return this.cliente; }
            set { this.cliente = value; }
        }

        /// <summary>
        /// Obtiene o establece si el tipo de domicilio es para uso de Proveedores.
        /// </summary>
        public bool Proveedor
        {
            get { return this.proveedor; }
            set { this.proveedor = value; }
        }

        #endregion Properties

        public override string ToString()
        {
            // This shows only Descripcion, not Codigo. Two types with the same description print
            // the same, and a null description prints as empty text.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
