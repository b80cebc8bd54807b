/*
 * Links a stored file to an attachment category through two navigable references. It has no
 * behaviour of its own beyond getting and setting them.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class FicheroAdjunto : Entity
    {
        File _Fichero;
        CategoriaFicheroAdjunto _Categoria;
      
        /// <summary>
        /// Only derived types or code in the same assembly can construct it. Both references start
        /// as null.
        /// </summary>
        protected internal FicheroAdjunto()
        {
        }

        public virtual File Fichero
        {
            get { return _Fichero; }
            set { _Fichero = value; }
        }

        public virtual CategoriaFicheroAdjunto Categoria
        {
            get { return _Categoria; }
            set { _Categoria = value; }
        }

    }
}
