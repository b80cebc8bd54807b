namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Dto.Maestros;

    /// <summary>
    /// Clase para la gestión de PersonaContactoTercero con Dto.
    /// </summary>
    [MapFrom(typeof(PersonaContactoTercero))]
    public class PersonaContactoTerceroDto : BaseDto
    {
        /// <summary>
        /// Nombre del campo privado Nombre.
        /// </summary>
        private string nombre;

        /// <summary>
        /// Nombre del campo privado Telefono.
        /// </summary>
        private string telefono;

        /// <summary>
        /// Nombre del campo privado Movil.
        /// </summary>
        private string movil;

        /// <summary>
        /// Nombre del campo privado Email.
        /// </summary>
        private string email;

        /// <summary>
        /// Nombre del campo privado Cargo.
        /// </summary>
        private string cargo;

        /// <summary>
        /// Nombre del campo privado DomicilioCliente.
        /// </summary>
        private DomicilioDto domicilioCliente;

        /// <summary>
        /// Nombre del campo privado TipoContacto.
        /// </summary>
        private TipoContactoDto tipoContacto;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonaContactoTerceroDto" /> class.
        /// </summary>
        public PersonaContactoTerceroDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets nombre.
        /// </summary>
        public string Nombre
        {
            // Every property here is a plain get/set pair with no change notification and no
            // trimming, so values are kept exactly as assigned. The class adds no ToString
            // override, so lists show whatever the base type provides.
            get
            {
                return this.nombre;
            }

            set
            {
                this.nombre = value;
            }
        }
        
        /// <summary>
        /// Gets or sets telefono.
        /// </summary>
        public string Telefono
        {
            // Telefono and Movil are independent free-text fields. Either, both or neither may be
            // set.
            get
            {
                return this.telefono;
            }

            set
            {
                this.telefono = value;
            }
        }

        /// <summary>
        /// Gets or sets movil.
        /// </summary>
        public string Movil
        {
            get
            {
                return this.movil;
            }

            set
            {
                this.movil = value;
            }
        }

        /// <summary>
        /// Gets or sets email.
        /// </summary>
        public string Email
        {
            // Email has no EmailAddress attribute, unlike ProveedorDatosDto.EmailEnvioPedidos. Any
            // text, including an empty string, is accepted at this level.
            get
            {
                return this.email;
            }

            set
            {
                this.email = value;
            }
        }

        /// <summary>
        /// Gets or sets cargo.
        /// </summary>
        public string Cargo
        {
            get
            {
                return this.cargo;
            }

            set
            {
                this.cargo = value;
            }
        }

        /// <summary>
        /// Gets or sets domicilioCliente.
        /// </summary>
        public DomicilioDto DomicilioCliente
        {
            // DomicilioCliente and TipoContacto are references to other DTOs and may stay null.
            // Nothing here requires them to be set.
            get
            {
                return this.domicilioCliente;
            }

            set
            {
                this.domicilioCliente = value;
            }
        }

        /// <summary>
        /// Gets or sets tipoContacto.
        /// </summary>
        public TipoContactoDto TipoContacto
        {
            get
            {
                return this.tipoContacto;
            }

            set
            {
                this.tipoContacto = value;
            }
        }
    }
}
