using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.CalculosIndemnizacion.IndeminizacionPorDiasCalculators
{
    /// <summary>
    /// Splits indemnity days into taxable and non-taxable parts and applies the day cap. Subclasses
    /// choose the days-per-year rule and the periods.
    /// </summary>
    abstract class IndeminizacionDiasPorAnyoBaseCalculator : IndemnizacionBaseCalculator
    {
        public const int diasXAnyoAntesDeRL = 45;
        public const int diasXAnyoDespuesDeRL = 33;

        public DateTime InicioReformaLaboral
        {
            // End of that day, so a period ending here includes the whole day. The post-reform
            // period therefore starts at the next day's start.
            get { return new DateTime(2012, 02, 11).EndOfDay(); }
        }

        internal IndeminizacionDiasPorAnyoBaseCalculator(DatosContrato datosContrato) : base(datosContrato)
        { }

        /// <summary>
        /// Devuelve la indemnización correspondiente a un período
        /// </summary>
        /// <param name="fechaInicio">fecha de inicio del período</param>
        /// <param name="fechaFin">fecha de fin del período</param>
        /// <param name="salarioBrutoDiario">salario medio diario bruto. Hay que calcularlo antes</param>
        /// <param name="diasXAnyo">cuantos dias corresponden por año trabajado</param>
        /// <param name="numMaxDiasIndemnizacion">maximo de dias de indemnización aplicable</param>
        /// <param name="acumuladoDiasNotributables">el número de días no tributables acumulados, es decir, los días indemnizados
        /// antes de llegar a este período. A partir de 720, los días pasan a ser tributables</param>
        /// <param name="mesesTrabajadosTotales">el número de meses trabajados se calcula por defecto a partir de las fechas de inicio
        /// y fin del período; sin embargo, con este parámetro se puede ajustar o forzar este valor</param>
        /// <param name="tipoDiasPorAnyo">tipo de proporción de días por año trabajado; por defecto, a los días que tenga proporción de
        /// meses igual que la proporción de días por año que corresponda; con el tipo FinContratoDuracionDeterminada, los días se asignan
        /// con la proporción días trabajados días año como si sólo tuviera meses enteros de trabajo; en este caso, el período debe comprender
        /// el total de días a indemnizar</param>
        /// <returns>la indemnización correspondiente a un período</returns>
        protected ImporteIndemnizacion CalcularIndemnizacionPeriodo(DateTime fechaInicio, DateTime fechaFin, decimal salarioBrutoDiario,
            int diasXAnyo, decimal numMaxDiasIndemnizacion, decimal acumuladoDiasNotributables, int? mesesTrabajadosTotales = null,
            DiasPorAnyo? tipoDiasPorAnyo = null, decimal? diasActivosFijosDiscontinuos = null)
        {
            // For fijos discontinuos the real end date is replaced by start plus active days, so
            // only active days count toward seniority.
            DateTime fechaEfectivaFin = fechaFin;
            if(diasActivosFijosDiscontinuos.HasValue)
            {
                fechaEfectivaFin = fechaInicio.AddDays((double)diasActivosFijosDiscontinuos.Value).EndOfDay();
            }

            DiasIndeminizacion tramo = LaboralDateTimeExtensions.CalcularDiasIndemnizacion(fechaInicio, fechaEfectivaFin);

            // A forced month count overrides both whole and partial months, so either calculation
            // mode uses it.
            if (mesesTrabajadosTotales.HasValue)
            {
                tramo.MesesEnteros = mesesTrabajadosTotales.Value;
                tramo.MesesNoEnteros = mesesTrabajadosTotales.Value;
            }

            return CalcularIndemnizacionPeriodo(tramo, salarioBrutoDiario, diasXAnyo, numMaxDiasIndemnizacion, acumuladoDiasNotributables, tipoDiasPorAnyo);
        }

        /// <summary>
        /// Taxable split example: accumulated 700 and 45 days here gives 25 taxable and 20
        /// non-taxable. With accumulated 720 or more, every day is taxable.
        /// </summary>
        protected ImporteIndemnizacion CalcularIndemnizacionPeriodo(DiasIndeminizacion tramo, decimal salarioBrutoDiario,
            int diasXAnyo, decimal numMaxDiasIndemnizacion, decimal acumuladoDiasNotributables,
            DiasPorAnyo? tipoDiasPorAnyo = null)
        {
            // calculamos en base a los meses enteros
            int mesesCalculo = tramo.MesesEnteros;

            decimal diasACalcular = 0;

            // en el caso de tipo días por año a fin de contrato de duración determinada, usamos como proporción días trabajados/días año
            if (tipoDiasPorAnyo.HasValue && tipoDiasPorAnyo == DiasPorAnyo.FinContratoDuracionDeterminada)
            {
                mesesCalculo = tramo.MesesNoEnteros;
                // Forcing the accumulation to 720 makes every day of this mode taxable.
                acumuladoDiasNotributables = 720;

                // Proportion over a 365-day year. For example, 12 days per year and 180 days
                // worked gives 12*180/365, about 5.92 days.
                diasACalcular = (decimal)(diasXAnyo * tramo.Dias) / (decimal)365;
            }
            else if(tipoDiasPorAnyo.HasValue && tipoDiasPorAnyo == DiasPorAnyo.JubilacionEmpresario30Dias)
            {
                // Fixed amount, independent of the time worked.
                diasACalcular = (decimal)diasXAnyo;
            }
            else
            {
            // Whole years plus a twelfth per month. For example, 33 days, 2 years and 6 months
            // gives 66 + 2.75*6 = 82.5 days.
            diasACalcular = (decimal)(diasXAnyo * tramo.Anyos) + (decimal)diasXAnyo / 12 * mesesCalculo;
            }

            decimal diasIndemnizacion = diasACalcular;

            // limite máximo de la indemn.
            if (diasACalcular > numMaxDiasIndemnizacion)
                diasIndemnizacion = numMaxDiasIndemnizacion;

            decimal diasTributables = 0;

            // a partir de 720 días acumulados, comienzan a ser tributables
            if (acumuladoDiasNotributables >= 720)
            {
                diasTributables = diasIndemnizacion;
                diasIndemnizacion = 0;
            }
            else if (diasIndemnizacion + acumuladoDiasNotributables > 720)
            {
                // esta condición será la del último tramo que sea no tributable
                diasTributables = diasIndemnizacion + acumuladoDiasNotributables - 720;
                diasIndemnizacion -= diasTributables;
            }

            // Despite the parameter name, the amount per day is the daily salary, so these are
            // money amounts.
            decimal indemnizacionBruta = diasIndemnizacion * salarioBrutoDiario;
            decimal indemnizacionTributable = diasTributables * salarioBrutoDiario;

            return NominasFactory.CrearImporteIndemnizacion(tramo.FechaInicio, tramo.FechaFin, tramo.Anyos, mesesCalculo, diasXAnyo,
                diasTributables, diasIndemnizacion, indemnizacionTributable, indemnizacionBruta);
        }
    }

    /// <summary>
    /// Single period at 33 days per year. The cap is required and is given in months, 30 days each.
    /// </summary>
    class Indemnizacion33DiasPorAnyoCalculator : IndeminizacionDiasPorAnyoBaseCalculator, IIndeminizacionPorDiasCalculator
    {
        int? mesesTrabajadosTotales;
        public decimal? diasActivosFijosDiscontinuos;

        public Indemnizacion33DiasPorAnyoCalculator(DatosContrato datosContrato) : base(datosContrato)
        { }

        public IEnumerable<ImporteIndemnizacion> Calcular(decimal salarioBrutoAnual)
        {
            // aunque no se use, hay que validar que se proporcione esta fecha para poder calcular la indemnización
            if (!DatosContrato.FechaAlta.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoFechaAltaCalcularIndemnizacion"));

            if (!DatosBaja.ImporteMaximoIndemnizacion.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEspecificadoNumMaxDiasIndemnizacion"));

            var result = new List<ImporteIndemnizacion>();

            // días proporcionales al tiempo trabajado
            decimal diasAnyoProporcional = salarioBrutoAnual / 365;

            // el número máximo de días de indemnización viene en meses: aplicamos la proporción días/año que corresponda
            int numMaxDiasIndemnizacion = DatosBaja.ImporteMaximoIndemnizacion.Value * 30;

            var periodoIndemnizacion = CalcularIndemnizacionPeriodo(FechaInicioIndeminizacion,
                            DatosContrato.FechaBaja.Value, diasAnyoProporcional, 33,
                            numMaxDiasIndemnizacion, result.Sum(x => x.DiasNoTributables), MesesTrabajadosTotales, null,
                            DiasActivosFijosDiscontinuos);
            result.Add(periodoIndemnizacion);

            return result;
        }

        /// <summary>
        /// Days from the indemnity start to the baja date, or to the start plus active days for
        /// fijos discontinuos. Returns 0 when there is no baja date.
        /// </summary>
        public int DiasTrabajadosTotales
        {
            get
            {
                if (!DatosContrato.FechaBaja.HasValue) return 0;

                var fechaEfectivaFin = DatosContrato.FechaBaja.Value;
                if(DiasActivosFijosDiscontinuos.HasValue)
                {
                    fechaEfectivaFin = FechaInicioIndeminizacion.AddDays((double)DiasActivosFijosDiscontinuos.Value).EndOfDay();
                }

                return LaboralDateTimeExtensions.CalcularDiasIndemnizacion(FechaInicioIndeminizacion, fechaEfectivaFin)
                   .Dias;
            }
        }

        public int? MesesTrabajadosTotales
        {
            get
            {
                return mesesTrabajadosTotales;
            }
            set
            {
                if (mesesTrabajadosTotales != value)
                    mesesTrabajadosTotales = value;
            }
        }

        public decimal? DiasActivosFijosDiscontinuos
        {
            get { return this.diasActivosFijosDiscontinuos; }
            set { this.diasActivosFijosDiscontinuos = value; }
        }
    }

    /// <summary>
    /// Splits the time at the reform. Time before it counts 45 days per year and time after it 33.
    /// Both periods share one cap.
    /// </summary>
    class Indemnizacion45Mas33DiasPorAnyoCalculator : IndeminizacionDiasPorAnyoBaseCalculator, IIndeminizacionPorDiasCalculator
    {
        int? mesesTrabajadosTotales;
        public decimal? diasActivosFijosDiscontinuos;

        internal Indemnizacion45Mas33DiasPorAnyoCalculator(DatosContrato datosContrato) : base(datosContrato)
        { }

        public IEnumerable<ImporteIndemnizacion> Calcular(decimal salarioBrutoAnual)
        {
            // aunque no se use, hay que validar que se proporcione esta fecha para poder calcular la indemnización
            if (!DatosContrato.FechaAlta.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoFechaAltaCalcularIndemnizacion"));

            var result = new List<ImporteIndemnizacion>();

            // días proporcionales al tiempo trabajado
            decimal diasAnyoProporcional = salarioBrutoAnual / 365;

            // el número máximo de días de indemnización viene en meses: aplicamos la proporción días/año que corresponda
            if (!DatosBaja.ImporteMaximoIndemnizacion.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEspecificaNumMaxDiasIndemnizacion"));

            decimal numMaxDiasIndemnizacion = DatosBaja.ImporteMaximoIndemnizacion.Value * 30;

            // calculamos el período de tiempo antes y después de la Reforma Laboral
            // cálculo del período de tiempo antes de la Reforma Laboral
            if (FechaInicioIndeminizacion < InicioReformaLaboral)
            {
                var periodoAntesReforma = CalcularIndemnizacionPeriodo(FechaInicioIndeminizacion, InicioReformaLaboral,
                    diasAnyoProporcional, diasXAnyoAntesDeRL, numMaxDiasIndemnizacion, result.Sum(x => x.DiasNoTributables));
                result.Add(periodoAntesReforma);

                // al número de días a indemnizar se le resta los ya tenidos en cuenta
                numMaxDiasIndemnizacion -= periodoAntesReforma.Dias;

                // si ha llegado a cero, no debemos calcular el período posterior a la reforma laboral
                if (numMaxDiasIndemnizacion <= 0)
                    return result;
                
                // si el importe máximo de indemnización está en meses, no puede exceder el tiempo real a indemnizar
                var diasTotalesIndemnizacion = LaboralDateTimeExtensions.CalcularDiasIndemnizacion(FechaInicioIndeminizacion,
                    DatosContrato.FechaBaja.Value.EndOfDay());
                if (MesesTrabajadosTotales.HasValue)
                    diasTotalesIndemnizacion.MesesEnteros = MesesTrabajadosTotales.Value;

                // MesesTrabajadosTotales and fijos-discontinuos days are not applied to either
                // period in this branch.
                var periodoDespuesReforma = CalcularIndemnizacionPeriodo(InicioReformaLaboral.StartOfDay().AddDays(1),
                    DatosContrato.FechaBaja.Value.EndOfDay(), diasAnyoProporcional, diasXAnyoDespuesDeRL,
                    numMaxDiasIndemnizacion, result.Sum(x => x.DiasNoTributables));
                result.Add(periodoDespuesReforma);

                return result;
            }
            else
            {
                var periodoDespuesReforma = CalcularIndemnizacionPeriodo(FechaInicioIndeminizacion, DatosContrato.FechaBaja.Value.EndOfDay(),
                                diasAnyoProporcional, diasXAnyoDespuesDeRL,
                                numMaxDiasIndemnizacion, result.Sum(x => x.DiasNoTributables), MesesTrabajadosTotales, null,
                                DiasActivosFijosDiscontinuos);
                result.Add(periodoDespuesReforma);

                return result;
            }
        }

        public int DiasTrabajadosTotales {
            get
            {
                if (!DatosContrato.FechaBaja.HasValue) return 0;

                var fechaEfectivaFin = DatosContrato.FechaBaja.Value;
                if (DiasActivosFijosDiscontinuos.HasValue)
                {
                    fechaEfectivaFin = FechaInicioIndeminizacion.AddDays((double)DiasActivosFijosDiscontinuos.Value).EndOfDay();
                }

                return LaboralDateTimeExtensions.CalcularDiasIndemnizacion(FechaInicioIndeminizacion, fechaEfectivaFin)
                   .Dias;
            }
        }

        public int? MesesTrabajadosTotales
        {
            get
            {
                return mesesTrabajadosTotales;
            }
            set
            {
                if (mesesTrabajadosTotales != value)
                    mesesTrabajadosTotales = value;
            }
        }
        
        public decimal? DiasActivosFijosDiscontinuos
        {
            get { return this.diasActivosFijosDiscontinuos; }
            set { this.diasActivosFijosDiscontinuos = value; }
        }
    }

    /// <summary>
    /// Days per year come from DatosBaja.NumDiasPorAnyo, which is required. The cap is optional,
    /// and when absent it is decimal.MaxValue, so no limit applies.
    /// </summary>
    class IndemnizacionXDiasPorAnyoCalculator : IndeminizacionDiasPorAnyoBaseCalculator, IIndeminizacionPorDiasCalculator
    {
        int? mesesTrabajadosTotales;
        public decimal? diasActivosFijosDiscontinuos;

        internal IndemnizacionXDiasPorAnyoCalculator(DatosContrato datosContrato) : base(datosContrato)
        { }

        public IEnumerable<ImporteIndemnizacion> Calcular(decimal salarioBrutoAnual)
        {
            // aunque no se use, hay que validar que se proporcione esta fecha para poder calcular la indemnización
            if (!DatosContrato.FechaAlta.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoFechaAltaCalcularIndemnizacion"));

            if(!DatosBaja.NumDiasPorAnyo.HasValue)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoEspecificaNumDiasXAnyoCalcularIndemnizacion"));

            int diasXAnyo = DatosBaja.NumDiasPorAnyo.Value;

            var result = new List<ImporteIndemnizacion>();

            // días proporcionales al tiempo trabajado
            decimal diasAnyoProporcional = salarioBrutoAnual / 365;

            // el número máximo de días de indemnización viene en meses: aplicamos la proporción días/año que corresponda
            decimal numMaxDiasIndemnizacion = decimal.MaxValue;
            if (DatosBaja.ImporteMaximoIndemnizacion.HasValue)
                numMaxDiasIndemnizacion = DatosBaja.ImporteMaximoIndemnizacion.Value * 30;

            var periodoIndemnizacion = CalcularIndemnizacionPeriodo(FechaInicioIndeminizacion, DatosContrato.FechaBaja.Value, diasAnyoProporcional, diasXAnyo,
                            numMaxDiasIndemnizacion, result.Sum(x => x.DiasNoTributables), mesesTrabajadosTotales, 
                            DatosContrato.DatosBaja.SelDiasPorAnyo, DiasActivosFijosDiscontinuos);
            result.Add(periodoIndemnizacion);

            return result;
        }

        public int DiasTrabajadosTotales
        {
            get
            {
                if (!DatosContrato.FechaBaja.HasValue) return 0;

                var fechaEfectivaFin = DatosContrato.FechaBaja.Value;
                if (DiasActivosFijosDiscontinuos.HasValue)
                {
                    fechaEfectivaFin = FechaInicioIndeminizacion.AddDays((double)DiasActivosFijosDiscontinuos.Value).EndOfDay();
                }

                return LaboralDateTimeExtensions.CalcularDiasIndemnizacion(FechaInicioIndeminizacion, fechaEfectivaFin)
                   .Dias;
            }
        }
      
        public int? MesesTrabajadosTotales
        {
            get
            {
                return mesesTrabajadosTotales;
            }
            set
            {
                if (mesesTrabajadosTotales != value)
                    mesesTrabajadosTotales = value;
            }
        }

        public decimal? DiasActivosFijosDiscontinuos
        {
            get { return this.diasActivosFijosDiscontinuos; }
            set { this.diasActivosFijosDiscontinuos = value; }
        }
    }
}
