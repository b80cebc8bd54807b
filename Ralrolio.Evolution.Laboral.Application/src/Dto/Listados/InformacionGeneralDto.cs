/*
 * Groups the data for a general pay report: a list of per-worker or per-group rows and one summary
 * of totals by sex. Each row carries its grouping keys and its separate pay parts (base salary,
 * salary and non-salary complements, overtime bases). The summary holds headcounts, pay per sex
 * and a gap ratio. From these it builds two chart entries, men first and then women, that pair
 * each sex with its pay, its share of the gap scale and its share of the workforce.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class InformacionGeneralDto
    {
        /// <summary>
        /// Starts Registros as an empty list so callers can add rows at once; RetribucionTotal is
        /// left null until it is assigned.
        /// </summary>
        public InformacionGeneralDto()
        {
            this.Registros = new List<RegistroInformacionGeneralDto>();
        }


        private IList<RegistroInformacionGeneralDto> _registros;

        public IList<RegistroInformacionGeneralDto> Registros
        {
            get { return _registros; }
            set { _registros = value; }
        }

        private RetribucionTotalDto _retribucionTotal;

        public RetribucionTotalDto RetribucionTotal
        {
            get { return _retribucionTotal; }
            set { _retribucionTotal = value; }
        }
    }

    /// <summary>
    /// One report row; all members are plain field wrappers, and no total of the pay parts is
    /// computed here.
    /// </summary>
    public class RegistroInformacionGeneralDto
    {
        /// <summary>
        /// Sexo
        /// </summary>
        private TipoSexo _sexo;

        public TipoSexo Sexo
        {
            get { return _sexo; }
            set { _sexo = value; }
        }

        /// <summary>
        /// Grupo tarifa
        /// </summary>
        private string _grupoTarifa;

        public string GrupoTarifa
        {
            get { return _grupoTarifa; }
            set { _grupoTarifa = value; }
        }

        /// <summary>
        /// Categoria
        /// </summary>
        private string _categoriaProfesional;

        public string CategoriaProfesional
        {
            get { return _categoriaProfesional; }
            set { _categoriaProfesional = value; }
        }

        private string _puestoTrabajo;

        public string PuestoTrabajo
        {
            get { return _puestoTrabajo; }
            set { _puestoTrabajo = value; }
        }

        /// <summary>
        /// Grupo profesional
        /// </summary>
        private string _grupoProfesional;

        public string GrupoProfesional
        {
            get { return _grupoProfesional; }
            set { _grupoProfesional = value; }
        }

        /// <summary>
        /// Valor
        /// </summary>
        private string _valor;

        public string Valor
        {
            get { return _valor; }
            set { _valor = value; }
        }

        /// <summary>
        /// Salario base (por grupo tarifa/categoria/etc)
        /// </summary>
        private decimal _salarioBase;

        public decimal SalarioBase
        {
            get { return _salarioBase; }
            set { _salarioBase = value; }
        }

        /// <summary>
        /// Complementos salariales (por contrato)
        /// </summary>
        private decimal _complementoSalarial;

        public decimal ComplementoSalarial
        {
            get { return _complementoSalarial; }
            set { _complementoSalarial = value; }
        }

        /// <summary>
        /// Complementos no salariales (por trabajador)
        /// </summary>
        private decimal _complementoNoSalarial;

        public decimal ComplementoNoSalarial
        {
            get { return _complementoNoSalarial; }
            set { _complementoNoSalarial = value; }
        }

        /// <summary>
        /// Base horas extra
        /// </summary>
        private decimal _baseHorasExtras;

        public decimal BaseHorasExtras
        {
            get { return _baseHorasExtras; }
            set { _baseHorasExtras = value; }
        }

        /// <summary>
        /// Base horas complementarias
        /// </summary>
        private decimal _baseHorasComplementarias;

        public decimal BaseHorasComplementarias
        {
            get { return _baseHorasComplementarias; }
            set { _baseHorasComplementarias = value; }
        }

        /// <summary>
        /// Numeric worker key kept alongside CodigoTrabajador as text; the two are stored
        /// independently.
        /// </summary>
        private int _idTrabajador;

        public int IdTrabajador
        {
            get { return _idTrabajador; }
            set { _idTrabajador = value; }
        }

        private string _codigoTrabajador;

        public string CodigoTrabajador
        {
            get { return _codigoTrabajador; }
            set { _codigoTrabajador = value; }
        }
    }

    public class RetribucionTotalDto
    {
        #region # Properties

        /// <summary>
        /// Descripcion
        /// </summary>
        private string _descripcion;

        public string Descripcion
        {
            get { return _descripcion; }
            set { _descripcion = value; }
        }

        /// <summary>
        /// Numero hombres
        /// </summary>
        private decimal _numeroHombres;

        /// <summary>
        /// Headcounts are decimals, so they divide without integer truncation when
        /// GetGraficaRetribucionTotal computes the workforce shares.
        /// </summary>
        public decimal NumeroHombres
        {
            get { return _numeroHombres; }
            set { _numeroHombres = value; }
        }

        /// <summary>
        /// Numero mujeres
        /// </summary>
        private decimal _numeroMujeres;

        public decimal NumeroMujeres
        {
            get { return _numeroMujeres; }
            set { _numeroMujeres = value; }
        }

        /// <summary>
        /// Retribucion hombre
        /// </summary>
        private decimal _retribucionHombre;

        public decimal RetribucionHombre
        {
            get { return _retribucionHombre; }
            set { _retribucionHombre = value; }
        }

        /// <summary>
        /// Retribucion mujer
        /// </summary>
        private decimal _retribucionMujer;

        public decimal RetribucionMujer
        {
            get { return _retribucionMujer; }
            set { _retribucionMujer = value; }
        }

        /// <summary>
        /// Brecha
        /// </summary>
        private decimal _brecha;

        /// <summary>
        /// Gap as a ratio, not a percentage: GetGraficaRetribucionTotal multiplies it by 100, and a
        /// negative value is shifted onto the 0 to 100 scale.
        /// </summary>
        public decimal Brecha
        {
            get { return _brecha; }
            set { _brecha = value; }
        }

        /// <summary>
        /// Grafica Retribución
        /// </summary>
        private IList<GraficaRetribucionTotalDto> _graficaRetribucion;

        /// <summary>
        /// Not filled by GetGraficaRetribucionTotal, which returns a fresh list and leaves this
        /// property as it was.
        /// </summary>
        public IList<GraficaRetribucionTotalDto> GraficaRetribucion
        {
            get { return _graficaRetribucion; }
            set { _graficaRetribucion = value; }
        }

        #endregion

        /// <summary>
        /// Builds a new two-entry list on each call from the current summary values and changes
        /// nothing on this object. Each entry's Sexo is the TipoSexo member name from ToString. For
        /// workforce shares, 3 men and 1 woman give 3 / 4 * 100 = 75 and 1 / 4 * 100 = 25, each
        /// passed through Redondear. When both headcounts are 0 the division is skipped and both
        /// shares are 0, since decimal division by zero would throw.
        /// </summary>
        public List<GraficaRetribucionTotalDto> GetGraficaRetribucionTotal()
        {
            List<GraficaRetribucionTotalDto> resultado = new List<GraficaRetribucionTotalDto>();

            // Turns the gap ratio into a point on a 0 to 100 scale. A ratio of 0.2 gives 20, while
            // a negative ratio of -0.15 gives -15, which is lifted to 100 + (-15) = 85. The
            // women's entry takes this value and the men's entry takes 100 minus it, so the two
            // always add up to 100.
            decimal brecha = (Brecha * 100) < 0 ? 100 + ((Brecha * 100)) : (Brecha * 100);

            //Hombres
            var grupoHombres = new GraficaRetribucionTotalDto
            {
                Sexo = TipoSexo.Hombre.ToString(),
                Retribucion = RetribucionHombre,
                Brecha = 100 - brecha,
                PorcentajePlantilla = (NumeroHombres + NumeroMujeres > 0) ? (Core.Infraestructure.Utils.DecimalExtensions.Redondear((NumeroHombres / (NumeroHombres + NumeroMujeres)) * 100)) : 0,
                
            };

            //Mujeres
            var grupoMujeres = new GraficaRetribucionTotalDto
            {
                Sexo = TipoSexo.Mujer.ToString(),
                Retribucion = RetribucionMujer,
                Brecha = brecha,
                PorcentajePlantilla = (NumeroHombres + NumeroMujeres > 0) ? Core.Infraestructure.Utils.DecimalExtensions.Redondear((NumeroMujeres / (NumeroHombres + NumeroMujeres)) * 100) : 0,
                
            };

            // This order fixes men at index 0 and women at index 1 of the result.
            resultado.Add(grupoHombres);
            resultado.Add(grupoMujeres);

            return resultado;
        }
    }

    /// <summary>
    /// One chart bar or slice per sex as built by GetGraficaRetribucionTotal; Brecha here is
    /// already on the 0 to 100 scale, not a ratio.
    /// </summary>
    public class GraficaRetribucionTotalDto
    {
        /// <summary>
        /// Sexo
        /// </summary>
        private string _sexo;

        public string Sexo
        {
            get { return _sexo; }
            set { _sexo = value; }
        }

        /// <summary>
        /// Retribucion
        /// </summary>
        private decimal _retribucion;

        public decimal Retribucion
        {
            get { return _retribucion; }
            set { _retribucion = value; }
        }

        /// <summary>
        /// Brecha
        /// </summary>
        private decimal _brecha;

        public decimal Brecha
        {
            get { return _brecha; }
            set { _brecha = value; }
        }

        /// <summary>
        /// Porcentaje plantilla
        /// </summary>
        private decimal _porcentajePlantilla;

        public decimal PorcentajePlantilla
        {
            get { return _porcentajePlantilla; }
            set { _porcentajePlantilla = value; }
        }
    }
}
