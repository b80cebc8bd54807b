/*
 * Stores an IGIC tax rate with a description, a percentage and a validity period. The period is
 * kept both as DateTime values and as separate string properties. Nothing links each pair, so
 * setting one form leaves the other unchanged.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	public class IGIC : Entity
	{
		string _Descripcion;
		decimal _Porcentaje;

		string _FechaDesdeStr;
		DateTime _FechaDesde;

		string _FechaHastaStr;
		DateTime _FechaHasta;

		/// <summary>
		/// Both bounds start at the current local time, so a new instance has a near-zero validity
		/// period until it is set. The string forms stay null.
		/// </summary>
		protected internal IGIC()
		{
            FechaDesde = DateTime.Now;
            FechaHasta = DateTime.Now;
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
	}
}
