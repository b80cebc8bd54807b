using System;
using Ralrolio.Core.Application.Dto.Base;
using System.Globalization;

namespace Ralrolio.Evolution.Application.Dto.Facturacion.Articulos
{
	/// <summary>
	/// Versión limitada del Dto con los campos que se usarán en la vista principal
	/// </summary>
	public class MovimientoStockListDto : BaseDto
	{
		public string Codigo { get; set; }
		public string Descripcion { get; set; }
		public DateTime? Fecha { get; set; }
		public string Tipo { get; set; }

		public string Origen { get; set; }

		public string AlmacenDestino { get; set; }

		public string Articulo { get; set; }

		public int Cantidad { get; set; }

		public override string ToString()
		{
			// Formats with the current culture, although both values are strings.
			return String.Format(CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
		}
    }
}
