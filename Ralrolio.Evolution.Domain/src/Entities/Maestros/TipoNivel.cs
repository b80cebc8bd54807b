using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	/// <summary>
	/// Nivel is a non-nullable enum, so it defaults to Nivel0, its only declared member.
	/// </summary>
	public class TipoNivel : Entity
	{
        #region Constructors

        protected internal TipoNivel(): base()
        { }
        #endregion

        /// <summary>
        /// Código del tipo de nivel.
        /// </summary>
        [DomainSignature]
        public string Codigo { get; set; }

		/// <summary>
		/// Descripción libre para el nivel.
		/// </summary>
		public string Descripcion { get; set; }
      
        /// <summary>
        /// Nivel.
        /// </summary>
        public Nivel Nivel { get; set; }
	}
}
