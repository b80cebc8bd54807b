/*
 * Models an overtime listing for one company and centre. ListadoHorasExtraDto carries the company
 * and centre codes and names plus a list of ListadoHorasExtraTrabajadorDto rows. Each row holds a
 * worker's NIF, name, year, month and overtime hours, and rebuilds its Periodo text from Mes and
 * Anyo on every read. The header's only constructor starts the row list empty, so callers add rows
 * after building it.
 */
using System;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ListadoHorasExtraTrabajadorDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region Campos

        private string _nif;
        private string _trabajador;
        private int _anyo;
        private int _mes;
        private decimal _horasExtra;

        #endregion

        #region Propiedades

        public string Nif
        {
            get 
            {
                return _nif;
            }
            set 
            {
                _nif = value;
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

        public int Anyo 
        {
            get 
            {
                return _anyo;
            }
            set 
            {
                _anyo = value;
            }
        }

        public int Mes
        {
            get
            {
                return _mes;
            }
            set 
            {
                _mes = value;
            }
        }

        /// <summary>
        /// Zero-pads the month to two digits and appends the year unpadded: Mes 3 gives "03/"
        /// followed by Anyo, and Mes 11 gives "11/". Mes is not range-checked, so 0 gives "00/" and
        /// -1 gives "0-1/".
        /// </summary>
        public string Periodo
        {
            get
            {
                return String.Format("{0}{1}/{2}", Mes < 10 ? "0" : String.Empty, Mes, Anyo);
            }
        }
        /// <summary>
        /// Decimal, so fractional hours such as 1.5 are kept exactly.
        /// </summary>
        public decimal HorasExtra 
        {
            get
            {
                return _horasExtra;
            }
            set
            {
                _horasExtra = value;
            }
        }

        #endregion
    }

    public class ListadoHorasExtraDto : Ralrolio.Core.Application.Dto.Base.BaseDto
    {
        #region Constructores

        /// <summary>
        /// All four header values are required up front, as the class declares no parameterless
        /// constructor.
        /// </summary>
        public ListadoHorasExtraDto(string empresaCodigo, string empresaNombre, string centroCodigo, string centroNombre)
        {
            // Created first, so Trabajadores is an empty list rather than null right after
            // construction; only the setter can replace it, null included.
            Trabajadores = new List<ListadoHorasExtraTrabajadorDto>();
            EmpresaCodigo = empresaCodigo;
            EmpresaNombre = empresaNombre;
            CentroCodigo = centroCodigo;
            CentroNombre = centroNombre;
        }

        #endregion

        #region Campos

        IList<ListadoHorasExtraTrabajadorDto> _trabajadores;
        private string _empresaCodigo;
        private string _empresaNombre;
        private string _centroCodigo;
        private string _centroNombre;

        #endregion

        #region Propiedades

        public IList<ListadoHorasExtraTrabajadorDto> Trabajadores
        {
            get { return _trabajadores; }
            set { _trabajadores = value; }
        }

        public string EmpresaCodigo
        {
            get { return _empresaCodigo; }
            set { _empresaCodigo = value; }
        }

        public string EmpresaNombre
        {
            get { return _empresaNombre; }
            set { _empresaNombre = value; }
        }

        public string CentroCodigo
        {
            get { return _centroCodigo; }
            set { _centroCodigo = value; }
        }

        public string CentroNombre
        {
            get { return _centroNombre; }
            set { _centroNombre = value; }
        }

        #endregion
    }

}
