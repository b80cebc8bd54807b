namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using System;

    /// <summary>
    /// Clase para la gestión de RutaCliente con Dto.
    /// </summary>
    [MapFrom(typeof(RutaCliente))]
    public class RutaClienteDto : BaseDto
    {
        /// <summary>
        /// Nombre del campo privado Empresa.
        /// </summary>
        private EmpresaDto empresa;

        /// <summary>
        /// Nombre del campo privado Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Nombre del campo privado Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Nombre del campo privado FechaAlta.
        /// </summary>
        private DateTime? fechaAlta;

        /// <summary>
        /// Nombre del campo privado FechaUltimaModificacion.
        /// </summary>
        private DateTime? fechaUltimaModificacion;

        /// <summary>
        /// Nombre del campo privado UsuarioAlta.
        /// </summary>
        private string usuarioAlta;

        /// <summary>
        /// Nombre del campo privado UsuarioModificacion.
        /// </summary>
        private string usuarioModificacion;

        /// <summary>
        /// Initializes a new instance of the <see cref="RutaClienteDto" /> class.
        /// </summary>
        public RutaClienteDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets empresa.
        /// </summary>
        public EmpresaDto Empresa
        {
            // Empresa is stored as given and may be left null. Nothing in this class requires or
            // checks it.
            get
            {
                return this.empresa;
            }

            // No setter in this class raises a change notification, unlike PersonaDto. A bound
            // view is not told when a value is assigned from code.
            set
            {
                this.empresa = value;
            }
        }

        /// <summary>
        /// Gets or sets codigo.
        /// </summary>
        public string Codigo
        {
            get
            {
                return this.codigo;
            }

            set
            {
                this.codigo = value;
            }
        }

        /// <summary>
        /// Gets or sets descripcion.
        /// </summary>
        public string Descripcion
        {
            get
            {
                return this.descripcion;
            }

            set
            {
                this.descripcion = value;
            }
        }

        /// <summary>
        /// Gets or sets fechaAlta.
        /// </summary>
        public DateTime? FechaAlta
        {
            // Nullable, so a route with no date set holds null instead of DateTime.MinValue.
            get
            {
                return this.fechaAlta;
            }

            set
            {
                this.fechaAlta = value;
            }
        }

        /// <summary>
        /// Gets or sets fechaUltimaModificacion.
        /// </summary>
        public DateTime? FechaUltimaModificacion
        {
            get
            {
                return this.fechaUltimaModificacion;
            }

            set
            {
                this.fechaUltimaModificacion = value;
            }
        }

        /// <summary>
        /// Gets or sets usuarioAlta.
        /// </summary>
        public string UsuarioAlta
        {
            // UsuarioAlta and UsuarioModificacion are free text. Nothing in this class fills them
            // in or ties them to the matching dates.
            get
            {
                return this.usuarioAlta;
            }

            set
            {
                this.usuarioAlta = value;
            }
        }

        /// <summary>
        /// Gets or sets usuarioModificacion.
        /// </summary>
        public string UsuarioModificacion
        {
            get
            {
                return this.usuarioModificacion;
            }

            set
            {
                this.usuarioModificacion = value;
            }
        }

        public override string ToString()
        {
            // string.Format writes a null Descripcion as an empty string, so ToString returns ""
            // rather than null. Codigo is not part of the text.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
