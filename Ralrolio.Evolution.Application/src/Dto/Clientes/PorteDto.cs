namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Domain.Entities.Clientes;
    using System;

    /// <summary>
    /// Clase para la gestión de Porte con Dto.
    /// </summary>
    [MapFrom(typeof(Porte))]
    public class PorteDto : BaseDto
    {
        /// <summary>
        /// Nombre del campo privado Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Nombre del campo privado Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Nombre del campo privado PorcentajeBonificacion.
        /// </summary>
        private double porcentajeBonificacion;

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
        /// Initializes a new instance of the <see cref="PorteDto" /> class.
        /// </summary>
        public PorteDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets codigo.
        /// </summary>
        public string Codigo
        {
            // No setter in this class raises a change notification. A bound view is not told when
            // a value is assigned from code.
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
        /// Gets or sets porcentajeBonificacion.
        /// </summary>
        public double PorcentajeBonificacion
        {
            // A plain double with no range check that starts at 0 on a new instance. Negative
            // values or values above 100 are stored as given.
            get
            {
                return this.porcentajeBonificacion;
            }

            set
            {
                this.porcentajeBonificacion = value;
            }
        }

        /// <summary>
        /// Gets or sets fechaAlta.
        /// </summary>
        public DateTime? FechaAlta
        {
            // Nullable, so a missing date stays null rather than becoming DateTime.MinValue.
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
            // UsuarioAlta and UsuarioModificacion are free text. Nothing here ties them to
            // FechaAlta or FechaUltimaModificacion or sets them automatically.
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
            // rather than null. Codigo and PorcentajeBonificacion are not shown.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
