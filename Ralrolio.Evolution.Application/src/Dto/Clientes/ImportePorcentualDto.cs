/*
 * Describes one percentage row: a day count, a whole-number percentage, a description and a
 * TipoDocumentoDto. FormaPagoTerceroDto holds these rows in its ImportesPorcentuales collection.
 * The fields carry no validation attributes, so negative days or a percentage above 100 are not
 * rejected here.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using System.Globalization;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(ImportePorcentual))]
    public class ImportePorcentualDto : BaseDto
    {
        int dias;
        int porcentaje;
        string descripcion;
        TipoDocumentoDto tipoEfecto;

        public ImportePorcentualDto()
        {
        }

        public int Dias
        {
            get { return dias; }
            set { dias = value; }
        }

        public int Porcentaje
        {
            get { return porcentaje; }
            set { porcentaje = value; }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public TipoDocumentoDto TipoEfecto
        {
            get { return tipoEfecto; }
            set { tipoEfecto = value; }
        }

        /// <summary>
        /// A null Descripcion yields an empty string, and CurrentCulture has no effect on a plain
        /// string argument.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.Descripcion);
        }
    }
}
