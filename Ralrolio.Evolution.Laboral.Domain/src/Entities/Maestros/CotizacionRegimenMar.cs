/*
 * Sea Regime contribution master extending CommonCotizacion with armadores cease-of-activity rates
 * as Empresa, Trabajador and Total, plus three group values; only this assembly or subclasses
 * construct it.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
	public class CotizacionRegimenMar : CommonCotizacion
	{
		protected internal CotizacionRegimenMar() { }
		public decimal CotizacionCeseActividadArmadoresEmpresa { get; set; }
		public decimal CotizacionCeseActividadArmadoresTrabajador { get; set; }
		public decimal CotizacionCeseActividadArmadoresTotal { get; set; }
		public decimal GrupoIIA { get; set; }
		public decimal GrupoIIB { get; set; }
		public decimal GrupoIII { get; set; }
	}

}
