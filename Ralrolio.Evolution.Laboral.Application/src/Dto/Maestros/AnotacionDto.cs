/*
 * Represents an annotation for editing: a description, an optional date, and optional links to a
 * company, a work centre, a worker and an annotation type. Each setter stores the value and calls
 * NotifyOfPropertyChange with the property name only when the new value differs from the stored
 * one, so reassigning the same value raises nothing. ToString joins all six parts into one line,
 * and IsEmpty reports whether none of them is set.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.Globalization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Anotacion))]
    public class AnotacionDto : BaseDto
    {
        #region # Construct

        public AnotacionDto()
        {

        }

        #endregion

        #region # Properties

        /// <summary>
        /// Descripción
        /// </summary>
        private string descripcion;

        public string Descripcion
        {
            get
            {
                return descripcion;
            }
            set
            {
                // Skipping equal values avoids a notification when the same text is assigned
                // again; the name passed must match the property name exactly.
                if (this.descripcion != value)
                {
                    this.descripcion = value;
                    NotifyOfPropertyChange("Descripcion");
                }
            }
        }


        /// <summary>
        /// Fecha
        /// </summary>
        private DateTime? fecha;

        public DateTime? Fecha
        {
            get
            {
                return fecha;
            }

            set
            {
                // Nullable comparison: null against null counts as equal, and null against a date
                // counts as different, so both clearing and setting the date raise a notification.
                if (this.fecha != value)
                {
                    this.fecha = value;
                    NotifyOfPropertyChange("Fecha");
                }
            }
        }

        /// <summary>
        /// Empresa
        /// </summary>
        private EmpresaLaboralListDto empresaLaboral;

        public EmpresaLaboralListDto EmpresaLaboral
        {
            get
            {
                return empresaLaboral;
            }

            set
            {
                if (this.empresaLaboral != value)
                {
                    this.empresaLaboral = value;
                    NotifyOfPropertyChange("EmpresaLaboral");
                }
            }
        }

        /// <summary>
        /// Centro
        /// </summary>
        private CentroListDto centro;

        public CentroListDto Centro
        {
            get { return centro; }
            set
            {
                if (value != this.centro)
                {
                    centro = value;
                    NotifyOfPropertyChange("Centro");
                }
            }
        }

        /// <summary>
        /// Trabajador
        /// </summary>
        private TrabajadorListadoDto trabajador;

        public TrabajadorListadoDto Trabajador
        {
            get { return trabajador; }
            set
            {
                if (this.trabajador != value)
                {
                    this.trabajador = value;
                    NotifyOfPropertyChange("Trabajador");
                }
            }
        }

        /// <summary>
        /// Tipo anotación
        /// </summary>
        private TipoAnotacionDto tipoAnotacion;

        public TipoAnotacionDto TipoAnotacion
        {
            get { return tipoAnotacion; }
            set
            {
                if (this.tipoAnotacion != value)
                {
                    this.tipoAnotacion = value;
                    NotifyOfPropertyChange("TipoAnotacion");
                }
            }
        }

        #endregion

        #region # Methods

        /// <summary>
        /// Absent parts become empty strings but their separators stay, so a note with only a
        /// description reads as the description followed by five ' - ' separators with empty gaps.
        /// The date is written as day, full month name in the current culture and four-digit year,
        /// joined by hyphens.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1} - {2} - {3} - {4} - {5}",
                Descripcion,
                Fecha != null ? Fecha.Value.ToString("dd-MMMM-yyyy") : string.Empty,
                EmpresaLaboral != null ? EmpresaLaboral.ToString() : string.Empty,
                Centro != null ? Centro.ToString() : string.Empty,
                Trabajador != null ? Trabajador.ToString() : string.Empty,
                TipoAnotacion != null ? TipoAnotacion.ToString() : string.Empty);
        }

        /// <summary>
        /// True only when all six parts are unset; an empty description counts as unset, but a
        /// whitespace-only one does not.
        /// </summary>
        public bool IsEmpty
        {
            get { return String.IsNullOrEmpty(this.Descripcion) && this.Fecha == null && this.EmpresaLaboral == null && this.Centro == null && this.Trabajador == null && this.TipoAnotacion == null; }
        }
        #endregion


    }
}
