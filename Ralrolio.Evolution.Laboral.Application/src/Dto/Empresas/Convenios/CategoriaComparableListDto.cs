/*
 * Holds a year, a code and a description, all set through the single constructor. Its display text
 * combines the code and the description. Unlike the other objects here, its setters raise no
 * change notifications.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class CategoriaComparableListDto : BaseDto
    {
        private int anyo;
        private int codigo;
        private string descripcion;

        public int Anyo
        {
            get { return anyo; }
            set { anyo = value; }
        }

        public int Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        /// <summary>
        /// Read-only alias for ToString, for example Codigo 12 with Descripcion "Oficial" gives "12
        /// - Oficial".
        /// </summary>
        public string CodigoDescripcion
        {
            get { return this.ToString(); }
        }

        /// <summary>
        /// There is no parameterless constructor, so callers must supply all three values.
        /// </summary>
        public CategoriaComparableListDto(int anyo, int codigo, string descripcion)
        {
            this.Anyo = anyo;
            this.Codigo = codigo;
            this.Descripcion = descripcion;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture,"{0} - {1}", Codigo, Descripcion);
        }
    }
}
