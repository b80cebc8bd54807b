/*
 * Holds a cost centre's code, description and owning Empresa. The fluent With* setters change the
 * same instance and return it, so a new centre can be configured in one chained expression; none
 * of them checks its argument.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class CentroDeCoste : Entity
	{
		#region Propiedades

		private string _codigo;

		public string Codigo
		{
			get { return _codigo; }
			set { _codigo = value; }
		}

		private string _descripcion;

		public string Descripcion
		{
			get { return _descripcion; }
			set { _descripcion = value; }
		}


		private Empresa _empresa;

		public virtual Empresa Empresa
		{
			get { return _empresa; }
			set { _empresa = value; }
		}

		#endregion

		/// <summary>
		/// Protected internal, so outside code cannot create a centre directly.
		/// </summary>
		protected internal CentroDeCoste()
		{

		}

		public CentroDeCoste WithCodigo(string codigo)
		{
			Codigo = codigo;
			return this;
		}

		public CentroDeCoste WithDescription(string description)
		{
			Descripcion = description;
			return this;
		}

		public CentroDeCoste WithCompany(Empresa empresa)
		{
			Empresa = empresa;
			return this;
		}
	}
}
