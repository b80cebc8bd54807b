/*
 * Holds a formula's code, description and expression for binding, with MapFrom pointing at the
 * Formula entity. All three properties are marked IsRequired, and Range limits Codigo to 1–999.
 * Each setter stores the value and calls NotifyOfPropertyChange only when it differs from the
 * stored one, so repeating a value raises nothing. ToString joins the three values into a single
 * line for display.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa una Fórmula.
    /// </summary>
    [MapFrom(typeof(Formula))]
    public class FormulaDto : BaseDto
    {
        private Int32 codigo;
        private String descripcion;
        private String expresion;

        /// <summary>
        /// Código
        /// </summary>
        [IsRequired]
        [Range(1, 999)]
        public Int32 Codigo
        {
            get { return this.codigo; }
            set
            {
                // Equality guard: assigning the code already held stores nothing and raises no
                // notification.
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
        /// Expresion
        /// </summary>
        [IsRequired]
        public String Expresion
        {
            get { return this.expresion; }
            set
            {
                if (value != this.expresion)
                {
                    this.expresion = value;
                    this.NotifyOfPropertyChange(() => this.Expresion);
                }
            }
        }

        /// <summary>
        /// Sobrecarga de impresión
        /// </summary>
        /// <returns>Cadena con impresión</returns>       
		public override string ToString()
		{
			// Joins code, description and expression with " - ". For example, Codigo 12,
			// Descripcion "Base" and Expresion "A+B" give "12 - Base - A+B".
			return string.Format("{0} - {1} - {2}", this.Codigo, this.Descripcion, this.Expresion);
		}
    }
}
