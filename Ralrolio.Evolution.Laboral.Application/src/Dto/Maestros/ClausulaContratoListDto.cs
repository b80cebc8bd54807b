/*
 * Represents one contract clause in a selectable list: a selection flag, a number limited by
 * attribute to 1 to 999, a title and a description. IsSelected and Titulo notify only on a real
 * change, while Numero and Descripcion notify on every assignment, even of the same value.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(ClausulaContrato))]
    public class ClausulaContratoListDto : BaseDto
    {
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    NotifyOfPropertyChange("IsSelected");
                }
            }
        }

        /// <summary>
        /// The required and range attributes only describe the rule for validation; the setter
        /// itself stores any int, including 0 or values above 999.
        /// </summary>
        [IsRequired]
        [Range(1, 999)]
        public int Numero
        {
            get { return numero; }
            set
            {
                numero = value;
                NotifyOfPropertyChange("Numero");
            }
        }

        public string Titulo
        {
            get { return titulo; }
            set
            {
                if (value == titulo) return;
                titulo = value;
                NotifyOfPropertyChange("Titulo");
            }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                descripcion = value;
                NotifyOfPropertyChange("Descripcion");
            }
        }

        private bool isSelected;
        private int numero;
        private string descripcion;
        private string titulo;
    }
}
