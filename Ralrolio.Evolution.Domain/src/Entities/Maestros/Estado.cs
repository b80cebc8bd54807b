/*
 * Holds a coded master record with a code, a name and a boolean date-visibility flag, all as plain
 * read/write properties with no checks. Its text form joins code and name, for example "01 -
 * Abierto".
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class Estado : Entity
	{
		string _Codigo;
		string _Nombre;
		bool _fechaVisible;

		/// <summary>
		/// Being protected internal, only derived types or code in the same assembly can create an
		/// instance.
		/// </summary>
		protected internal Estado()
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

        public bool FechaVisible
        {
            get { return _fechaVisible; }
            set { _fechaVisible = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Nombre);
        }
    }
}
