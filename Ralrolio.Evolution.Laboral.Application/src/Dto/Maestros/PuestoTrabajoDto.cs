/*
 * Represents a job position with a code, a description, a functions text and a numeric value,
 * mapped to PuestoTrabajo through MapFrom. Codigo carries DomainSignature, IsRequired and Range(1,
 * 999), and Valor is limited to the same range. Every setter except the one for Codigo skips
 * storing and notifying when the value is unchanged.
 */
using System;

using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    /// <summary>
    /// Representa los Puestos de Trabajo.
    /// </summary>
    [MapFrom(typeof(PuestoTrabajo))]
    public class PuestoTrabajoDto : BaseDto
    {
        /// <summary>
        /// A new instance starts with Codigo at 0, which lies outside its Range(1, 999).
        /// </summary>
        private int codigo;
        private string descripcion;
        private string funciones;
        /// <summary>
        /// Valor starts at 0, which stays outside the Range(1, 999) declared on Valor until a value
        /// is assigned.
        /// </summary>
        private int valor;
                
        /// <summary>
        /// Constructor
        /// </summary>
        public PuestoTrabajoDto()
        {
            
        }

        /// <summary>
        /// Código
        /// </summary>
        [DomainSignature]
        [IsRequired]
        [Range(1, 999)]
        public int Codigo
        {
            get { return this.codigo; }
            set
            {
                // This setter has no equality check, unlike the others, so assigning the same code
                // again still calls NotifyOfPropertyChange.
                this.codigo = value;
                this.NotifyOfPropertyChange(() => this.Codigo);
            }
        }
                
        /// <summary>
        /// Descripcion
        /// </summary>
        public string Descripcion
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
        /// Funciones del puesto: the worker's record takes them while its own are empty.
        /// </summary>
        public string Funciones
        {
            get { return this.funciones; }
            set
            {
                if (value != this.funciones)
                {
                    this.funciones = value;
                    this.NotifyOfPropertyChange(() => this.Funciones);
                }
            }
        }

        /// <summary>
        /// Valor
        /// </summary>        
        [Range(1, 999)]
        public int Valor
        {
            get
            {
                return this.valor;
            }
            set
            {
                if (value != this.valor)
                {
                    this.valor = value;
                    this.NotifyOfPropertyChange(() => this.Valor);
                }
            }
        }        

        /// <summary>
        /// Vuelca en una cadena el contenido
        /// </summary>
        public override string ToString()
        {
            // Formats the code, the description (passed through Safe()) and the value, joined by "
            // - ". For example, Codigo 5, Descripcion "Soldador" and Valor 2 give "5 - Soldador -
            // 2".
            return String.Format("{0} - {1} - {2}", this.Codigo.ToString(), this.Descripcion.Safe(), this.Valor.ToString());
        }   
    }
}
