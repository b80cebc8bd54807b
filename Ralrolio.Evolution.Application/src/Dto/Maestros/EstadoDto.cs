/*
 * Data transfer object mapped from the Estado entity, holding a code, a name and a date-visibility
 * flag as plain fields.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(Estado))]
    public class EstadoDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        private string codigo;
        public string Codigo
        {
            get { return codigo; }
            // Unlike EpigrafeDto, these setters raise no change notification, so bound listeners
            // are not told of edits.
            set { codigo = value; }
        }

        private string nombre;
        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        private bool fechaVisible;
        public bool FechaVisible
        {
            get { return fechaVisible; }
            set { fechaVisible = value; }
        }
        
        public EstadoDto()
            : base() {
        }

        public override string ToString()
        {
            // Returns Nombre unchanged, so a null name yields null.
            return Nombre;
        }
    }
}
