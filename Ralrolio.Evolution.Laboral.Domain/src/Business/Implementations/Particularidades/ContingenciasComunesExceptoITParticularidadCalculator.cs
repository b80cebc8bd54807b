/*
 * Decides whether the particularity applies by looking only at the worker's contract data. It
 * returns true when any of the contract's bonuses has a non-null Bonificacion.Tipo and a
 * ClaveDeduccion of "17". A null DatosContrato, a null Bonificaciones list or an empty list all
 * give false.
 */
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.Particularidades
{
	internal class ContingenciasComunesExceptoITParticularidadCalculator : IParticularidadCalculator
	{
		public bool Aplica(Ficha ficha, Centro centro)
		{
			var datos = ficha.DatosContrato;
			if (datos == null) return false;

			var bonificaciones = datos.Bonificaciones;
			if (bonificaciones == null) return false;

			return bonificaciones.FirstOrDefault(x => x.Bonificacion.Tipo != null && x.Bonificacion.ClaveDeduccion == "17") != null;
		}
	}
}
