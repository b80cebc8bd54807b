/*
 * Country record whose three setters store the value and then notify unconditionally, even when it
 * is unchanged; the attributes carry the required and length rules.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// Representa el Dto de Pais
    /// </summary>
    [MapFrom(typeof (Evolution.Domain.Entities.Maestros.Pais))]
    public class PaisDto : BaseDto
    {
        private string codigoISO;
        private int codigo;
        private string nombre;

        public PaisDto()
        {}

        [IsRequired]
        public int Codigo
        {
            get { return codigo; }
            set
            {
                // Being an int, Codigo holds 0 until assigned, never null.
                codigo = value;
                NotifyOfPropertyChange("Codigo");
            }
        }

        [StringLength(2)]
        [IsRequired]
        public string CodigoISO
        {
            get { return codigoISO; }
            set
            {
                codigoISO = value;
                NotifyOfPropertyChange("CodigoISO");
            }
        }

        [StringLength(150)]
        [IsRequired]
        public string Nombre
        {
            get { return nombre; }
            set
            {
                nombre = value;
                NotifyOfPropertyChange("Nombre");
            }
        }

        /// <summary>
        /// Joins code and name with " - ", e.g. CodigoISO "ES" and Nombre "España" give "ES -
        /// España"; a null part prints as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1}", CodigoISO, Nombre);
        }
    }
}
