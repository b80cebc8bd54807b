namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Define el tipo de domicilio para la ubicación de las sucursales de una empresa
    /// </summary>
    public class TipoDomicilio : EntityWithTypedId<string>
    {
        /// <summary>
        /// This field backs the overridden Id, so the identifier lives here rather than in any base
        /// storage.
        /// </summary>
        private string id;
        private string descripcion;

        /// <summary>
        /// Without an argument, Id stays null until it is assigned.
        /// </summary>
        protected internal TipoDomicilio() { }

        /// <summary>
        /// The Id setter is protected, so outside the type hierarchy the string identifier can only
        /// be fixed through this constructor.
        /// </summary>
        protected internal TipoDomicilio(string id)
        {
            this.Id = id;
        }

        #region Properties

        /// <summary>
        /// Obtiene o estable el id del <see cref="TipoDomicilio">tipo de domicilio</see>.
        /// </summary>
        [DomainSignature]
        public override string Id
        {
            get { return this.id; }
            protected set { this.id = value; }
        }

        /// <summary>
        /// Obtiene o estable la descripcion del <see cref="TipoDomicilio">tipo de domicilio</see>.
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        #endregion Properties
    }
}
