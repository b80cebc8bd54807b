/*
 * Models a 345 return as a Declaracion with a representative's NIF/CIF and a list of records. It
 * also declares one empty subclass for each tax authority, which only adds a distinct type.
 */
using System.Collections.Generic;

namespace Ralrolio.Evolution.Domain.Entities.Declaraciones
{
    public class Modelo345 : Declaracion
    {

        public Modelo345()
        {
            // The constructor starts Registros as an empty list so records can be added right
            // away. The public setter can still replace the list, including with null.
            Registros = new List<RegistroModelo>();
        }

        #region Public Properties

        /// <summary>
        /// NIF/CIF del declarante
        /// </summary>
        public string NifCifRepresentante { get; set; }
        /// <summary>
        /// Contenido en sí mismo del modelo.
        /// </summary>
        public virtual IList<RegistroModelo> Registros { get; set; }

        #endregion

    }

    /// <summary>
    /// The AEAT, Alava, Guipuzcoa, Vizcaya and Navarra subtypes share every member with Modelo345
    /// and differ only in runtime type.
    /// </summary>
    public class Modelo345AEAT : Modelo345
    {
        public Modelo345AEAT() : base() { }
    }

    public class Modelo345Alava : Modelo345
    {
        public Modelo345Alava() : base() { }
    }

    public class Modelo345Guipuzcoa : Modelo345
    {
        public Modelo345Guipuzcoa() : base() { }
    }

    public class Modelo345Vizcaya : Modelo345
    {
        public Modelo345Vizcaya() : base() { }
    }

    public class Modelo345Navarra : Modelo345
    {
        public Modelo345Navarra() : base() { }
    }
}
