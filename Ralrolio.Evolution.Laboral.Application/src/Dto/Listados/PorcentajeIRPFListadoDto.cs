/*
 * Holds one worker's IRPF percentage for each month as twelve text values, alongside Trabajador
 * and Ficha, with no numeric fields and no total. Values are stored as given, so any formatting
 * (decimal places, percent signs) is done by whoever fills the row. Unlike
 * LineaCuadroConceptoSalarialListadoDto, this class has no method that turns numbers into these
 * strings.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
	public class PorcentajeIRPFListadoDto : Ralrolio.Core.Application.Dto.Base.BaseDto
	{
        #region Campos

        /// <summary>
        /// Every field, the identifiers included, reads as null until a caller sets it.
        /// </summary>
        private string _trabajador;
        private string _ficha;
		private string _enero;
		private string _febrero;
		private string _marzo;
		private string _abril;
		private string _mayo;
		private string _junio;
		private string _julio;
		private string _agosto;
		private string _septiembre;
		private string _octubre;
		private string _noviembre;
		private string _diciembre;
        #endregion

        #region Propiedades

        public string Trabajador
		{
			get { return _trabajador; }
			set { _trabajador = value; }
		}

        public string Ficha
		{
			get { return _ficha; }
			set { _ficha = value; }
		}

		/// <summary>
		/// Each month is an independent string; a month never set stays null rather than empty or
		/// "0".
		/// </summary>
		public string Enero
		{
			get { return _enero; }
			set { _enero = value; }
		}

		public string Febrero
		{
			get { return _febrero; }
			set { _febrero = value; }
		}

		public string Marzo
		{
			get { return _marzo; }
			set { _marzo = value; }
		}

		public string Abril
		{
			get { return _abril; }
			set { _abril = value; }
		}

		public string Mayo
		{
			get { return _mayo; }
			set { _mayo = value; }
		}

		public string Junio
		{
			get { return _junio; }
			set { _junio = value; }
		}

		public string Julio
		{
			get { return _julio; }
			set { _julio = value; }
		}

		public string Agosto
		{
			get { return _agosto; }
			set { _agosto = value; }
		}

		public string Septiembre
		{
			get { return _septiembre; }
			set { _septiembre = value; }
		}

		public string Octubre
		{
			get { return _octubre; }
			set { _octubre = value; }
		}

		public string Noviembre
		{
			get { return _noviembre; }
			set { _noviembre = value; }
		}

		public string Diciembre
		{
			get { return _diciembre; }
			set { _diciembre = value; }
		}
        #endregion
    }
}
