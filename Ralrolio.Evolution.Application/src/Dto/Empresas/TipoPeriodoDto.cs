/*
 * Maps period-type entities to a code and description, with a derived quarterly test on the code.
 * Two subclasses add no members and differ only in the entity each is mapped from.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
	[MapFrom(typeof(TipoPeriodo))]
	public class TipoPeriodoDto : BaseDto
	{
		string _codigo;
		string _descripcion;

		public TipoPeriodoDto() { }

		public string Codigo
		{
			get { return _codigo; }
			set { _codigo = value; }
		}

		public string Descripcion
		{
			get { return _descripcion; }
			set { _descripcion = value; }
		}

		public bool EsTrimestral
		{
			// True only for the exact codes "1T" to "4T", compared case-sensitively: "3T" gives
			// true, while "3t", "5T" or a null code give false.
			get { return Codigo == "1T" || Codigo == "2T" || Codigo == "3T" || Codigo == "4T"; }
		}

		public override string ToString()
		{
			// Joins code and description with " - "; a null part becomes empty, so a missing
			// description still leaves the separator.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - {1}", Codigo, Descripcion);
		}


	}

	/// <summary>
	/// Inherits everything, including EsTrimestral, which still depends only on the code value.
	/// </summary>
	[MapFrom(typeof(PeriodoMensual))]
	public class PeriodoMensualDto : TipoPeriodoDto
	{
		public PeriodoMensualDto() 
		{
		
		}
		
	}

	[MapFrom(typeof(PeriodoTrimestral))]
	public class PeriodoTrimestralDto : TipoPeriodoDto
	{
		public PeriodoTrimestralDto()
		{

		}

	}
}
