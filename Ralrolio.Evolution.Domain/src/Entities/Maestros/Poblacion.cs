/*
 * Stores a town with its code, name, description, postcode and province. Its only behaviour is a
 * chainable setter for the code.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// A town of a province, with its postcode.
    /// </summary>
    public class Poblacion : Entity
    {
        protected internal Poblacion()
        {
        }

        public string Codigo { get; set; }

        public string Nombre { get; set; }

        public string Descripcion { get; set; }

        public string CodigoPostal { get; set; }

        public virtual Provincia Provincia { get; set; }

        /// <summary>
        /// WithCodigo overwrites Codigo with the value given, which may be null, and returns the
        /// same instance, so calls can be chained, e.g. poblacion.WithCodigo("01").
        /// </summary>
        public Poblacion WithCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
    }
}
