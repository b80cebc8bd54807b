namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using System;

    /// <summary>
    /// Clase para la gestión de SubgrupoCliente con Dto.
    /// </summary>
    [MapFrom(typeof(SubgrupoCliente))]
    public class SubgrupoClienteDto : BaseDto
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
        /// Initializes a new instance of the <see cref="SubgrupoClienteDto" /> class.
        /// </summary>
        public SubgrupoClienteDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets empresa.
        /// </summary>
        public EmpresaDto Empresa
        {
            // Empresa is stored as given and may stay null. This class neither requires nor checks
            // it.
            get
            {
                return this.empresa;
            }

            // None of the setters here raise a change notification, unlike those in PersonaDto. A
            // bound view is therefore not told when a value is assigned from code.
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
            // Nullable, so a subgroup with no date set holds null rather than DateTime.MinValue.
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
            // UsuarioAlta and UsuarioModificacion are plain text. This class never fills them in
            // or keeps them consistent with FechaAlta and FechaUltimaModificacion.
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
            // string.Format turns a null Descripcion into an empty string, so ToString returns ""
            // rather than null. Codigo is left out.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
