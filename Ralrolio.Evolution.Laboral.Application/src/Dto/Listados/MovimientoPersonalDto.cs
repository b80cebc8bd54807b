/*
 * Summarizes staff movement with counts of altas, bajas, excedencias, workers in alta and
 * TrabajadoresMinimoAlta, together with the detail rows as LineaMovimientoPersonalDto items.
 */
using System.Collections.ObjectModel;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
	public class MovimientoPersonalDto : Ralrolio.Core.Application.Dto.Base.BaseDto
	{
		#region Campos

		private int _altas;
		private int _bajas;
		private int _excedencias;
		private int _trabajadoresAlta;
		private int _trabajadoresMinimoAlta;
        /// <summary>
        /// Not created here, so Lineas stays null until a caller assigns a collection;
        /// ObservableCollection raises change notifications as lines are added or removed.
        /// </summary>
        private ObservableCollection<LineaMovimientoPersonalDto> _lineas;

		#endregion

		#region Propiedades

		public int Altas
		{
			get { return _altas; }
			set { _altas = value; }
		}

		public int Bajas
		{
			get { return _bajas; }
			set { _bajas = value; }
		}

		public int Excedencias
		{
			get { return _excedencias; }
			set { _excedencias = value; }
		}

		public int TrabajadoresAlta
		{
			get { return _trabajadoresAlta; }
			set { _trabajadoresAlta = value; }
		}

		public int TrabajadoresMinimoAlta
		{
			get { return _trabajadoresMinimoAlta; }
			set { _trabajadoresMinimoAlta = value; }
		}

		public ObservableCollection<LineaMovimientoPersonalDto> Lineas
		{
			get { return _lineas; }
			set { _lineas = value; }
		}
		#endregion
	}
}
