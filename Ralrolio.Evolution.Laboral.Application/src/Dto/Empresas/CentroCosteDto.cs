/*
 * Holds a cost centre's code and description, mapped from the CentroCoste entity, and raises a
 * change notification only when either value really changes.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// DTO de CentroCoste
    /// </summary>
    [Ralrolio.Core.Domain.Entities.MapFrom(typeof(CentroCoste))]
    public class CentroCosteDto : BaseDto
    {
        #region Constructores
        /// <summary>
        /// Constructor. Inicializar los DTOs asociados a las propiedades de colección
        /// si se usan
        /// </summary>
        public CentroCosteDto()
        {
        }
        #endregion
        #region Métodos públicos
        /// <summary>
        /// Método ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Renders as code and description joined by " - ", e.g. Codigo "01" and Descripcion
            // "Central" give "01 - Central"; a null value appears as empty text.
            return $"{Codigo} - {Descripcion}";
        }
        #endregion
        #region Atributos
        [DataMember]
        private string codigo;
        [DataMember]
        private string descripcion;
        #endregion
        #region Propiedades
        /// <summary>
        /// Codigo
        /// </summary>
        [Ralrolio.Core.Infraestructure.Validation.DataAnnotations.IsRequired(),
        Ralrolio.Core.Domain.Entities.DomainSignature()]
        public string Codigo
        {
            get
            {
                return this.codigo;
            }
            set
            {
                // String != compares by value, so setting an equal string, even a distinct
                // instance, keeps the field and raises no notification.
                if (value != this.codigo)
                {
                    this.codigo = value;
                    // The notification comes after the assignment, so listeners that read Codigo
                    // get the new value.
                    this.NotifyOfPropertyChange(() => this.Codigo);
                }
            }
        }
        

        /// <summary>
        /// Descripcion
        /// </summary>
        public string Descripcion
        {
            get
            {
                return this.descripcion;
            }
            set
            {
                // Same value-equality guard as Codigo: an unchanged description sends no
                // notification.
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    this.NotifyOfPropertyChange(() => this.Descripcion);
                }
            }
        }
        
        #endregion
    }
}
