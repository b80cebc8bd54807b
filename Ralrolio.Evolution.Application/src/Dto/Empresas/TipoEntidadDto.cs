/*
 * Maps the TipoEntidad entity to a code, a description and a MostrarERAR flag. Its text form is
 * the description alone.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Core.Infraestructure.Validation; 

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
	[MapFrom(typeof(TipoEntidad))]
	public class TipoEntidadDto : BaseDto
	{
		string _codigo;
		string _descripcion;
		bool _mostrarERAR;

		public string Codigo { get => _codigo; set => _codigo = value; }
		public string Descripcion { get => _descripcion; set => _descripcion = value; }
		public bool MostrarERAR { get => _mostrarERAR; set => _mostrarERAR = value; }


		public override string ToString()
		{
			// No culture is passed here, unlike the sibling DTOs, but with one string argument the
			// output is the same; null gives an empty string.
			return string.Format("{0}", Descripcion);
		}


	}


}
