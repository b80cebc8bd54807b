/*
 * Holds a code and description for the SituacionCatastral entity. Its text form shows only the
 * description, as when it is listed for selection.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
	[MapFrom(typeof(SituacionCatastral))]
	public class SituacionCatastralDto : BaseDto
	{
		string _codigo;
		string _descripcion;

		public string Codigo { get => _codigo; set => _codigo = value; }
		public string Descripcion { get => _descripcion; set => _descripcion = value; }

		/// <summary>
		/// Formats with the current culture, though a single string argument gives the same text in
		/// any culture; a null Descripcion yields an empty string.
		/// </summary>
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}", Descripcion);
		}

	}


}
