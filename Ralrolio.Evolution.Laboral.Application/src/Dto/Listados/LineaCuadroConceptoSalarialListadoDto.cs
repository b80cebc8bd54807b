/*
 * Holds one row of a yearly table per salary concept: a code, a description, twelve monthly
 * amounts and a total, with each amount kept twice, once as a decimal and once as display text.
 * Callers fill the decimal properties and then call PasarLosValoresASusStrings. That method
 * formats every month into its string property and, except on the "PORCENTAJE I.R.P.F." row, sums
 * the months into both totals. The two sets are not otherwise linked: setting a string never
 * changes a decimal, and a decimal changed after the call leaves its string stale until the method
 * runs again.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Every member added to BaseDto here is a plain get/set pair except the formatting method at
    /// the end.
    /// </summary>
    public class LineaCuadroConceptoSalarialListadoDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region variables globales

        /// <summary>
        /// Display text for each column. Every call to PasarLosValoresASusStrings overwrites the
        /// month strings, and it overwrites total only on rows other than the "PORCENTAJE I.R.P.F."
        /// row; the code and description are only stored.
        /// </summary>
        private string codigoConceptoSalarial;
        private string descripcionConceptoSalarial;
        private string enero;
        private string febrero;
        private string marzo;
        private string abril;
        private string mayo;
        private string junio;
        private string julio;
        private string agosto;
        private string septiembre;
        private string octubre;
        private string noviembre;
        private string diciembre;
        private string total;

        /// <summary>
        /// Numeric source values, zero by default; the month fields are the input to
        /// PasarLosValoresASusStrings and _total holds the sum it computes.
        /// </summary>
        private decimal _enero;
        private decimal _febrero;
        private decimal _marzo;
        private decimal _abril;
        private decimal _mayo;
        private decimal _junio;
        private decimal _julio;
        private decimal _agosto;
        private decimal _septiembre;
        private decimal _octubre;
        private decimal _noviembre;
        private decimal _diciembre;
        private decimal  _total;
        #endregion
        #region Propiedades
        public string CodigoConceptoSalarial
        {
            get
            {
                return codigoConceptoSalarial;
            }
            set
            {
                codigoConceptoSalarial = value;
            }
        }
        /// <summary>
        /// The description also decides whether a total is computed: an exact, case-sensitive match
        /// with "PORCENTAJE I.R.P.F." makes PasarLosValoresASusStrings skip both totals.
        /// </summary>
        public string DescripcionConceptoSalarial
        {
            get
            {
                return descripcionConceptoSalarial;
            }
            set
            {
                descripcionConceptoSalarial = value;
            }
        }
        public string Enero
        {
            get
            {
                return enero;
            }
            set
            {
                enero = value;
            }
        }
        public string Febrero
        {
            get
            {
                return febrero;
            }
            set
            {
                febrero = value;
            }
        }
        public string Marzo
        {
            get
            {
                return marzo;
            }
            set
            {
                marzo = value;
            }
        }
        public string Abril
        {
            get
            {
                return abril;
            }
            set
            {
                abril = value;
            }
        }
        public string Mayo
        {
            get
            {
                return mayo;
            }
            set
            {
                mayo = value;
            }
        }
        public string Junio
        {
            get
            {
                return junio;
            }
            set
            {
                junio = value;
            }
        }
        public string Julio
        {
            get
            {
                return julio;
            }
            set
            {
                julio = value;
            }
        }
        public string Agosto
        {
            get
            {
                return agosto;
            }
            set
            {
                agosto = value;
            }
        }
        public string Septiembre
        {
            get
            {
                return septiembre;
            }
            set
            {
                septiembre = value;
            }
        }
        public string Octubre
        {
            get
            {
                return octubre;
            }
            set
            {
                octubre = value;
            }
        }
        public string Noviembre
        {
            get
            {
                return noviembre;
            }
            set
            {
                noviembre = value;
            }
        }
        public string Diciembre
        {
            get
            {
                return diciembre;
            }
            set
            {
                diciembre = value;
            }
        }
        /// <summary>
        /// Null until PasarLosValoresASusStrings computes it or a caller assigns it; on the
        /// "PORCENTAJE I.R.P.F." row the method never assigns it.
        /// </summary>
        public string Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }
        /// <summary>
        /// The underscore-prefixed decimal properties are the numeric side of the same columns;
        /// assigning them does not update Enero to Diciembre or Total.
        /// </summary>
        public decimal _Enero
        {
            get
            {
                return _enero;
            }
            set
            {
                _enero = value;
            }
        }
        public decimal _Febrero
        {
            get
            {
                return _febrero;
            }
            set
            {
                _febrero = value;
            }
        }
        public decimal _Marzo
        {
            get
            {
                return _marzo;
            }
            set
            {
                _marzo = value;
            }
        }
        public decimal _Abril
        {
            get
            {
                return _abril;
            }
            set
            {
                _abril = value;
            }
        }
        public decimal _Mayo
        {
            get
            {
                return _mayo;
            }
            set
            {
                _mayo = value;
            }
        }
        public decimal _Junio
        {
            get
            {
                return _junio;
            }
            set
            {
                _junio = value;
            }
        }
        public decimal _Julio
        {
            get
            {
                return _julio;
            }
            set
            {
                _julio = value;
            }
        }
        public decimal _Agosto
        {
            get
            {
                return _agosto;
            }
            set
            {
                _agosto = value;
            }
        }
        public decimal _Septiembre
        {
            get
            {
                return _septiembre;
            }
            set
            {
                _septiembre = value;
            }
        }
        public decimal _Octubre
        {
            get
            {
                return _octubre;
            }
            set
            {
                _octubre = value;
            }
        }
        public decimal _Noviembre
        {
            get
            {
                return _noviembre;
            }
            set
            {
                _noviembre = value;
            }
        }
        public decimal _Diciembre
        {
            get
            {
                return _diciembre;
            }
            set
            {
                _diciembre = value;
            }
        }
        /// <summary>
        /// Can be set by hand, but PasarLosValoresASusStrings overwrites it with the month sum on
        /// every row whose description is not "PORCENTAJE I.R.P.F.".
        /// </summary>
        public decimal  _Total
        {
            get
            {
                return _total;
            }
            set
            {
                _total = value;
            }
        }
        #endregion
        #region metodos propios
        /// <summary>
        /// Must run after all twelve decimal months are set. Each run reformats every month and,
        /// where allowed, recomputes the total, so repeated calls on unchanged input give the same
        /// strings.
        /// </summary>
        public void PasarLosValoresASusStrings()
        {
            // The commas between '#' placeholders only switch on digit grouping, with the group
            // size and the separators taken from the current culture. The trailing "0.00" forces
            // at least one integer digit and exactly two decimals. Under the invariant culture,
            // 1234.5 gives "1,234.50", 0 gives "0.00" and -7.1 gives "-7.10".
            string formato = "###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,###,##0.00";
            #region Añadimos sus valores a sus strings
            this.Enero = _Enero.ToString(formato);
            this.Febrero = _Febrero.ToString(formato);
            this.Marzo = _Marzo.ToString(formato);
            this.Abril = _Abril.ToString(formato);
            this.Mayo = _Mayo.ToString(formato);
            this.Junio = _Junio.ToString(formato);
            this.Julio = _Julio.ToString(formato);
            this.Agosto = _Agosto.ToString(formato);
            this.Septiembre = _Septiembre.ToString(formato);
            this.Octubre = _Octubre.ToString(formato);
            this.Noviembre = _Noviembre.ToString(formato);
            this.Diciembre = _Diciembre.ToString(formato);
            // The != comparison is ordinal and exact, so a description that differs in case or
            // spacing is totalled like any other row, and so is a null description. On the
            // matching row, _Total and Total keep whatever they held before the call.
            if(this.DescripcionConceptoSalarial != "PORCENTAJE I.R.P.F.")
            {
                // Sums the twelve months: 1000 in January and 250.5 in February, with the rest at
                // zero, gives 1250.5. A sum beyond the decimal range throws OverflowException
                // before _Total is assigned, leaving the months already formatted.
                _Total = _Enero + _Febrero + _Marzo + _Abril + _Mayo + _Junio + _Julio + _Agosto + _Septiembre + _Octubre + _Noviembre + _Diciembre;
                // Uses the same pattern as the months, so 1250.5 becomes "1,250.50" under the
                // invariant culture.
                this.Total = _Total.ToString(formato);
            }
            #endregion
        }
        #endregion
    }
}
