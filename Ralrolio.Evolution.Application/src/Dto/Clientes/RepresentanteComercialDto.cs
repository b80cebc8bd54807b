namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Maestros;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Application.Dto.Maestros;

    /// <summary>
    /// Clase para la gestión de RepresentanteComercial con Dto.
    /// </summary>
    [MapFrom(typeof(RepresentanteComercial))]
    public class RepresentanteComercialDto : PersonaDto
    {
        /// <summary>
        /// Nombre del campo privado Poblacion.
        /// </summary>
        private PoblacionDto poblacion;

        /// <summary>
        /// Nombre del campo privado Provincia.
        /// </summary>
        private ProvinciaDto provincia;

        /// <summary>
        /// Nombre del campo privado Empresa.
        /// </summary>
        private EmpresaDto empresa;

        /// <summary>
        /// Nombre del campo privado Domicilio1.
        /// </summary>
        private string domicilio1;

        /// <summary>
        /// Nombre del campo privado Domicilio2.
        /// </summary>
        private string domicilio2;

        /// <summary>
        /// Nombre del campo privado CodigoPostal.
        /// </summary>
        private string codigoPostal;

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
        /// Nombre del campo privado Web.
        /// </summary>
        private string web;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepresentanteComercialDto" /> class.
        /// </summary>
        public RepresentanteComercialDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets nifCif.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(13)]
        public new virtual string NifCif
        {
            // Declared with new, this property hides PersonaDto.NifCif instead of overriding it.
            // Code holding a PersonaDto reference uses the base property, and that includes
            // AutocompleteNifLetter and NifCifToUpper.
            get
            {
                return base.NifCif;
            }

            set
            {
                // Writing through the base setter keeps its equality check and NifCif
                // notification. StringLength(13) allows up to 13 characters and lets null through.
                base.NifCif = value;
            }
        }

        /// <summary>
        /// Gets or sets empresa.
        /// </summary>
        public EmpresaDto Empresa
        {
            get
            {
                return this.empresa;
            }

            // This is a plain assignment with no notification, like the address, phone, email and
            // web setters. Only Poblacion and Provincia notify.
            set
            {
                this.empresa = value;
            }
        }

        /// <summary>
        /// Gets or sets domicilio1.
        /// </summary>
        public string Domicilio1
        {
            get
            {
                return this.domicilio1;
            }

            set
            {
                this.domicilio1 = value;
            }
        }

        /// <summary>
        /// Gets or sets domicilio2.
        /// </summary>
        public string Domicilio2
        {
            get
            {
                return this.domicilio2;
            }

            set
            {
                this.domicilio2 = value;
            }
        }

        /// <summary>
        /// Gets or sets codigoPostal.
        /// </summary>
        public string CodigoPostal
        {
            get
            {
                return this.codigoPostal;
            }

            set
            {
                this.codigoPostal = value;
            }
        }

        /// <summary>
        /// Gets or sets poblacion.
        /// </summary>
        public PoblacionDto Poblacion
        {
            get
            {
                return this.poblacion;
            }

            set
            {
                // Poblacion notifies on every assignment, even when the same value is set again.
                // Provincia below behaves the same way.
                this.poblacion = value;
                this.NotifyOfPropertyChange("Poblacion");
            }
        }

        /// <summary>
        /// Gets or sets provincia.
        /// </summary>
        public ProvinciaDto Provincia
        {
            get
            {
                return this.provincia;
            }

            set
            {
                this.provincia = value;
                this.NotifyOfPropertyChange("Provincia");
            }
        }

        /// <summary>
        /// Gets or sets telefono.
        /// </summary>
        public string Telefono
        {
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
        /// Gets or sets web.
        /// </summary>
        public string Web
        {
            get
            {
                return this.web;
            }

            set
            {
                this.web = value;
            }
        }

        public override string ToString()
        {
            // The field is read to test for a phone and the property to print it; both hold the
            // same value. Without a phone a trailing space remains, as in "N A S ", and with one
            // the result reads "N A S (600)". A missing middle part leaves a double space. Unlike
            // PersonaDto.ToString, the NIF is not included and no culture is passed.
            return string.Format("{0} {1} {2} {3}", this.Nombre, this.Apellido, this.SegundoApellido, string.IsNullOrEmpty(this.telefono) ? string.Empty : string.Format("({0})", this.Telefono));
        }
    }
}
