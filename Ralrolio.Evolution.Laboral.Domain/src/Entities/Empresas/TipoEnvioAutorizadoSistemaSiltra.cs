/*
 * An entity pairing a string Codigo with a TipoEnvioAutorizadoSistemaSiltraEnum value,
 * constructible only inside the assembly or by derived types.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	/// <summary>
	/// <see cref="Entity"/> para TipoEnvioAutorizadoSistemaSiltra.
	/// </summary>
	public class TipoEnvioAutorizadoSistemaSiltra : Entity
	{
		#region Construcción
		protected internal TipoEnvioAutorizadoSistemaSiltra()
		{}
		#endregion Construcción

		#region Propiedades

		public string Codigo { get; set; }

        public TipoEnvioAutorizadoSistemaSiltraEnum Value { get; set; }

		#endregion Propiedades

	}
}
