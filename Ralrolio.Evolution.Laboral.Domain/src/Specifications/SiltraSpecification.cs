using System.Linq.Expressions;

using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;
using Ralrolio.Core.Domain.Specification;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications
{
	/// <summary>
	/// Specifications related to Siltra entities.
	/// </summary>
	public class SiltraSpecification
	{
		
		#region Public Methods

		/// <summary>
		/// Gets a <see cref="ISpecification{FicheroSiltraLectura}"/> through a file name.
		/// </summary>
		/// <param name="fichero">
		/// The name of the file whose specification will be able to be created.
		/// </param>
		/// <returns>
		/// The specification created.
		/// </returns>
		public static ISpecification<FicheroSiltraLectura> GetFicheroSiltraLectura(string fichero)
		{
			// Matches the file name exactly as stored; no trimming or case folding is applied, so
			// a null name selects only records whose Fichero is null.
			return new DirectSpecification<FicheroSiltraLectura>(x =>  x.Fichero ==  fichero);
		}

		#endregion Specification factory methods
	}
}
