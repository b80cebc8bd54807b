/*
 * Describes one result row of a CRA file listing: Centro, CodigoCuentaCotizacion, Regimen,
 * Trabajador, ConceptoCRA, Importe, IncluidoBBCC, ExcluidoBBCC, NumeroTrabajadores and ErrorInfo.
 * Only Importe is numeric. Every other value, the worker count included, is kept as a string, so
 * any formatting or parsing happens wherever the row is filled or shown. The class adds nothing
 * but plain get/set pairs to BaseDto.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class LineaResultadoFicheroCRAListadoDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region Campos

        private string _centro;
        private string _codigoCuentaCotizacion;
        private string _regimen;
        private string _trabajador;
        private string _conceptoCRA;
        /// <summary>
        /// The only numeric field, so it reads as 0 when never set, while every string field reads
        /// as null.
        /// </summary>
        private decimal _importe;
        private string _incluidoBBCC;
        /// <summary>
        /// IncluidoBBCC and ExcluidoBBCC are independent strings; nothing here stops both, or
        /// neither, from being filled.
        /// </summary>
        private string _excluidoBBCC;
        /// <summary>
        /// Text rather than a number, so summing or comparing worker counts needs a parse by the
        /// caller.
        /// </summary>
        private string _numeroTrabajadores;
        /// <summary>
        /// Free text; nothing here ties it to the other fields or checks whether it is set.
        /// </summary>
        private string _errorInfo;

        #endregion

        #region Propiedades

        public string Centro
        {
            get
            {
                return _centro;
            }
            set
            {
                _centro = value;
            }
        }

        public string CodigoCuentaCotizacion
        {
            get
            {
                return _codigoCuentaCotizacion;
            }
            set
            {
                _codigoCuentaCotizacion = value;
            }
        }

        public string Regimen
        {
            get
            {
                return _regimen;
            }
            set
            {
                _regimen = value;
            }
        }

        public string Trabajador
        {
            get
            {
                return _trabajador;
            }
            set
            {
                _trabajador = value;
            }
        }

        public string ConceptoCRA
        {
            get
            {
                return _conceptoCRA;
            }
            set
            {
                _conceptoCRA = value;
            }
        }

        public decimal Importe
        {
            get
            {
                return _importe;
            }
            set
            {
                _importe = value;
            }
        }

        public string IncluidoBBCC
        {
            get
            {
                return _incluidoBBCC;
            }
            set
            {
                _incluidoBBCC = value;
            }
        }

        public string ExcluidoBBCC
        {
            get
            {
                return _excluidoBBCC;
            }
            set
            {
                _excluidoBBCC = value;
            }
        }

        public string NumeroTrabajadores
        {
            get
            {
                return _numeroTrabajadores;
            }
            set
            {
                _numeroTrabajadores = value;
            }
        }

        public string ErrorInfo
        {
            get
            {
                return _errorInfo;
            }
            set
            {
                _errorInfo = value;
            }
        }
        #endregion
    }
}
