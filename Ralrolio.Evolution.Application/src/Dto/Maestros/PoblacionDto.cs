/*
 * Town record holding a code and a name in plain fields.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de Poblacion
    /// </summary>
    [MapFrom(typeof(Poblacion))]
    public class PoblacionDto : BaseDto
    {

        #region Atributos

        private string codigo;
        /// <summary>
        /// Get and set del codigo
        /// </summary>
        public string Codigo
        {
            get { return codigo; }
            // Unlike the other DTOs here, these setters call no NotifyOfPropertyChange.
            set { codigo = value; }
        }


        private string nombre;
        /// <summary>
        /// Get and set del nombre
        /// </summary>
        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }
        #endregion

        /// <summary>
        /// Método de conversión a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns just Nombre; a null name formats as an empty string.
            return string.Format(CultureInfo.CurrentCulture, "{0}", Nombre);

        }

    }
}
