/*
 * Holds one contact person of a third party: name, phone, mobile, email and role as plain strings,
 * plus links to a Domicilio and a TipoContacto. It derives from Entity rather than
 * ValidatableEntity, so it has no Validate method, and every setter stores its value as given.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Domain.Entities.Clientes
{
    public class PersonaContactoTercero : Entity
    {
        #region Members

        private string _nombre;
        private string _telefono;
        private string _movil;
        private string _email;
        private string _cargo;
        private Domicilio _domicilioCliente;
        private TipoContacto _tipoContacto;

        #endregion

        #region Constructor

        /// <summary>
        /// Protected internal, so only code in this assembly or a derived type can create an
        /// instance.
        /// </summary>
        protected internal PersonaContactoTercero() { }
        #endregion
        #region Properties

        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }

        public string Telefono
        {
            get { return _telefono; }
            set { _telefono = value; }
        }

        public string Movil
        {
            get { return _movil; }
            set { _movil = value; }
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Cargo
        {
            get { return _cargo; }
            set { _cargo = value; }
        }

        /// <summary>
        /// Virtual, like TipoContacto, so a derived type may override how the address reference is
        /// read or stored.
        /// </summary>
        public virtual Domicilio DomicilioCliente
        {
            get { return _domicilioCliente; }
            set { _domicilioCliente = value; }
        }

        public virtual TipoContacto TipoContacto
        {
            get { return _tipoContacto; }
            set { _tipoContacto = value; }
        }
        #endregion
    }
}
