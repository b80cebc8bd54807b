/*
 * Holds a fiscal identification type as a code and a name. ToString joins them with " - ", as
 * other coded master entities here do.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class IdentificacionFiscal : Entity
    {
        string _Codigo;
        string _Nombre;
        
        protected internal IdentificacionFiscal()
        {
        }

        public string Codigo
        {
            get { return _Codigo; }
            set { _Codigo = value; }
        }

        public string Nombre
        {
            get { return _Nombre; }
            set { _Nombre = value; }
        }


        /// <summary>
        /// For example, code "NIF" and name "Número" produce "NIF - Número". A null part prints as
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Nombre);
        }
    }
}
