/*
 * Stores a VAT rate with an internal code, description, percentage and validity dates kept both as
 * DateTime and as string. It also holds a list of associated surcharges. The DateTime and string
 * date forms are independent properties.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class IVA : Entity
	{
		string _CodigoInterno;
		string _Descripcion;
		decimal _Porcentaje;
			
		string _FechaDesdeStr;
		DateTime _FechaDesde;

		string _FechaHastaStr;
		DateTime _FechaHasta;

        /// <summary>
        /// Not created by the constructor, so Recargos is null until something assigns it.
        /// </summary>
        IList<RecargoIVA> _Recargos;

		/// <summary>
		/// Both dates start at the current local time, and each is read separately from the clock.
		/// The string date forms and Recargos are left null.
		/// </summary>
		protected internal IVA()
		{
            FechaDesde = DateTime.Now;
            FechaHasta = DateTime.Now;
        }
	
		public string CodigoInterno
		{
		    get { return _CodigoInterno; }
		    set { _CodigoInterno = value; }
		}

		public string Descripcion
		{
		    get { return _Descripcion; }
		    set { _Descripcion = value; }
		}

		public decimal Porcentaje
		{
		    get { return _Porcentaje; }
		    set { _Porcentaje = value; }
		}

        public string FechaDesdeStr
        {
            get { return _FechaDesdeStr; }
            set { _FechaDesdeStr = value; }
        }

        public DateTime FechaDesde
		{
		    get { return _FechaDesde; }
		    set { _FechaDesde = value; }
		}

        public string FechaHastaStr
        {
            get { return _FechaHastaStr; }
            set { _FechaHastaStr = value; }
        }

		public DateTime FechaHasta
		{
		    get { return _FechaHasta; }
		    set { _FechaHasta = value; }
		}

        public virtual IList<RecargoIVA> Recargos
        {
            get { return _Recargos; }
            set { _Recargos = value; }
        }
	}
}
