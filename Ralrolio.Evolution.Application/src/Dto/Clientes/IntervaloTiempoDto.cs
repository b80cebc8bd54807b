/*
 * Pairs a code with a description and displays only the description; FormaPagoTerceroDto refers to
 * one of these through its IntervaloTiempo property.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using System.Globalization;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
        [MapFrom(typeof(IntervaloTiempo))]
    public class IntervaloTiempoDto : BaseDto
    {
        string codigo;
        string descripcion;

        public IntervaloTiempoDto()
        {
        }

        public string Codigo
        {
            get { return codigo; }
            set { codigo = value; }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public override string ToString()
        {
            // A null Descripcion prints as empty text, and the culture argument does not change a
            // string value.
            return string.Format(CultureInfo.CurrentCulture, "{0}", this.Descripcion);
        }
    }
}
