/*
 * Maps the TipoDireccion entity to a code, a description and two flags. The flags record whether
 * the address type applies to clients, to suppliers, or to both.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Validation; 

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
	[MapFrom(typeof(TipoDireccion))]
	public class TipoDireccionDto : BaseDto
	{
		string _codigo;
		string _descripcion;
		bool _cliente;
		bool _proveedor;


		public string Codigo { get => _codigo; set => _codigo = value; }
		public string Descripcion { get => _descripcion; set => _descripcion = value; }
		/// <summary>
		/// Cliente and Proveedor are independent, so both or neither may be true.
		/// </summary>
		public bool Cliente { get => _cliente; set => _cliente = value; }
		public bool Proveedor { get => _proveedor; set => _proveedor = value; }

		/// <summary>
		/// Shows only Descripcion; a null description gives an empty string, not the code.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Descripcion);
		}

	}


}
