using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Facturacion;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
    /// <summary>
    /// DTO de Ubicacion.
    /// </summary>
    [MapFrom(typeof(Ubicacion))]
    public class UbicacionDto : BaseDto
    {
        /// <summary>
        /// Codigo.
        /// </summary>
        private string codigo;

        /// <summary>
        /// Codigo.
        /// </summary>
        public string Codigo { get => codigo; set => codigo = value; }

        /// <summary>
        /// Descripcion.
        /// </summary>
        private string descripcion;

        /// <summary>
        /// Descripcion.
        /// </summary>
        public string Descripcion { get => descripcion; set => descripcion = value; }

        /// <summary>
        /// Pasillo.
        /// </summary>
        private string pasillo;

        /// <summary>
        /// Pasillo.
        /// </summary>
        public string Pasillo { get => pasillo; set => pasillo = value; }

        /// <summary>
        /// PosicionEstanteria.
        /// </summary>
        private int posicionEstanteria;

        /// <summary>
        /// PosicionEstanteria.
        /// </summary>
        public int PosicionEstanteria { get => posicionEstanteria; set => posicionEstanteria = value; }

        /// <summary>
        /// AlturaEstante.
        /// </summary>
        private int alturaEstante;

        /// <summary>
        /// AlturaEstante.
        /// </summary>
        public int AlturaEstante { get => alturaEstante; set => alturaEstante = value; }

        /// <summary>
        /// SituacionOrientacion.
        /// </summary>
        private int situacionOrientacion;

        /// <summary>
        /// SituacionOrientacion.
        /// </summary>
        public int SituacionOrientacion { get => situacionOrientacion; set => situacionOrientacion = value; }

        /// <summary>
        /// Shows "Codigo - Descripcion" with the current culture, as in the other DTOs. Pasillo and
        /// the position fields are left out, so two locations with the same code and description
        /// look alike.
        /// </summary>
        public override string ToString()
        {
            // A null Codigo or Descripcion is written as empty text, so an empty location shows as
            // " - ".
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
