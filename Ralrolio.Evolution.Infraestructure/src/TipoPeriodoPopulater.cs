using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Infraestructure.Data.Populaters
{
	/// <summary>
	/// Loads the periods of the periodic tax returns from their CSV seed files (the rows of the
	/// AddModelo303 migration): the months "01" to "12" and the quarters "1T" to "4T".
	/// </summary>
	internal class PeriodoMensualPopulater : CsvPopulater<PeriodoMensual>
	{
		public PeriodoMensualPopulater() : base() { }
	}

	internal class PeriodoTrimestralPopulater : CsvPopulater<PeriodoTrimestral>
	{
		public PeriodoTrimestralPopulater() : base() { }
	}
}
