/*
 * Describes how one document type is printed: a format string and a number of copies. Each is a
 * plain property with no validation.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Clientes;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class FormatoImpresion : Entity
    {
        TipoFormatoImpresion _TipoDocumento;
        string _Formato;
        /// <summary>
        /// No range is enforced, so zero or negative copy counts are stored as given.
        /// </summary>
        int _Copias;

        protected internal FormatoImpresion()
        {
        }

        public virtual TipoFormatoImpresion TipoDocumento
        {
            get { return _TipoDocumento; }
            set { _TipoDocumento = value; }
        }

        public string Formato
        {
            get { return _Formato; }
            set { _Formato = value; }
        }

        public int Copias
        {
            get { return _Copias; }
            set { _Copias = value; }
        }
       
    }
}
