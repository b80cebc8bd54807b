/*
 * Describes a calculation listing template: a code, a description, a listing title and the
 * ColumnaPlantillaDto columns it contains, mapped through MapFrom to PlantillaListadoDeCalculos.
 * Codigo, Descripcion and TituloListado are marked IsRequired. The scalar setters store and notify
 * only when the value changes, and ToString builds a one-line label for display.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa un Dto de PlantillaListadoDeCalculos.                
    /// </summary>
    [MapFrom(typeof(PlantillaListadoDeCalculos))]
    public class PlantillaListadoDeCalculosDto : BaseDto
    {
        private Int32 codigo;
        private String descripcion;
        private String tituloListado;
        private ObservableCollection<ColumnaPlantillaDto> columnasPlantilla;

        /// <summary>
		/// Constructor.
		/// </summary>
        public PlantillaListadoDeCalculosDto() : base()
        {
            // The collection is assigned through the property, so it is never null on a new
            // instance, and this first assignment also raises a ColumnasPlantilla notification.
            this.ColumnasPlantilla = new ObservableCollection<ColumnaPlantillaDto>();
        }

        /// <summary>
        /// Código
        /// </summary>
        [IsRequired]
        public Int32 Codigo
        {
            get { return this.codigo; }
            set
            {
                if (value != this.codigo)
                {
                    this.codigo = value;
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }

        /// <summary>
        /// Descripcion
        /// </summary>
        [IsRequired]
        public String Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    this.NotifyOfPropertyChange(() => this.Descripcion);
                }
            }
        }

        /// <summary>
        /// TituloListado
        /// </summary>
        [IsRequired]
        public String TituloListado
        {
            get
            {
                return this.tituloListado;
            }
            set
            {
                if (this.tituloListado != value)
                {
                    this.tituloListado = value;
                    this.NotifyOfPropertyChange(() => this.TituloListado);
                }
            }
        }

        /// <summary>
        /// Columnas de Plantilla
        /// </summary>
        public ObservableCollection<ColumnaPlantillaDto> ColumnasPlantilla
        {
            get { return this.columnasPlantilla; }
            set
            {
                // Only replacing the collection object notifies. Adding or removing columns inside
                // the collection does not pass through this setter.
                if (value != this.columnasPlantilla)
                {
                    this.columnasPlantilla = value;
                    this.NotifyOfPropertyChange(() => this.ColumnasPlantilla);
                }
            }
        }

        /// <summary>
		/// Sobrecarga de Método
		/// </summary>
		public override string ToString()
		{
			// Joins code, title and description with " - ", passing the two strings through
			// Safe(). For example, Codigo 3, TituloListado "Nominas" and Descripcion "Mensual"
			// give "3 - Nominas - Mensual".
			return string.Format(this.Codigo.ToString() + " - " + this.TituloListado.Safe() + " - " + this.Descripcion.Safe());
		}
    }
}
