/*
 * An entity naming a worker calculation condition type by code and description, with an optional
 * CodigoCondicionCalculoCentro that may be null. The public constructor sets all three values; the
 * protected internal one leaves them unset, for use inside the assembly or by derived types.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
	public class TipoCondicionCalculoTrabajador : Entity
	{
        protected internal TipoCondicionCalculoTrabajador()
		{			
		}

        public TipoCondicionCalculoTrabajador(string codigo, string descripcion, int? codigoCondicionCalculoCentro)
        {
            Codigo = codigo;
            Descripcion = descripcion;
            CodigoCondicionCalculoCentro = codigoCondicionCalculoCentro;
        }

        public string Codigo { get; set; }
        public string Descripcion { get; set; }
        public int? CodigoCondicionCalculoCentro { get; set; }
	}
}
