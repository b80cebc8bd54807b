namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using System;

    /// <summary>
    /// Clase para la gestión de PeriodoFacturacion con Dto.
    /// </summary>
    [MapFrom(typeof(PeriodoFacturacion))]
    public class PeriodoFacturacionDto : BaseDto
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
        /// Initializes a new instance of the <see cref="PeriodoFacturacionDto" /> class.
        /// </summary>
        public PeriodoFacturacionDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets empresa.
        /// </summary>
        public EmpresaDto Empresa
        {
            // Empresa is stored as given and may be left null; nothing in this class requires it
            // or checks it.
            get
            {
                return this.empresa;
            }

            // None of the setters in this class raise a change notification, unlike those in
            // PersonaDto. A bound view is therefore not told when a value is assigned from code.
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
            // Nullable, so a period that has no date set holds null rather than DateTime.MinValue.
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
            // FechaAlta, FechaUltimaModificacion, UsuarioAlta and UsuarioModificacion are only
            // stored here. Nothing in this class fills them in or keeps them consistent with each
            // other.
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
