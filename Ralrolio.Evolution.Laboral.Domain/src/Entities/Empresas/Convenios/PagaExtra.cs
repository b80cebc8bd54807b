using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Calculos;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Paga extra del convenio 
    /// </summary>
    [DataContract]
    public class PagaExtra : Entity
    {
        /// <summary>
        /// Constructor sin parámetros requerido por el framework EF
        /// </summary>
        protected internal PagaExtra() { }

        /// <summary>
        /// Código nacional de la paga
        /// </summary>
        [DataMember]
        public string Codigo { get; set; }

        /// <summary>
        /// Nombre de la paga
        /// </summary>
        [DataMember]
        public string Nombre { get; set; }

        /// <summary>
        /// Fecha de cálculo de la paga
        /// </summary>
        [DataMember]
        public DateTime? FechaCalculo { get; set; }

        /// <summary>
        ///  Fecha de cobro de la paga
        /// </summary>
        [DataMember]
        public DateTime? FechaCobro { get; set; }

        /// <summary>
        ///  Tipo de prorrateo de la paga extra del convenio
        /// </summary>
        [DataMember]
        public TipoProrarrateo TipoProrrateo { get; set; }

        /// <summary>
        /// Tipo de descuento por IT de la paga extra del convenio.  No entra al prorrateo (proceso de embargo).
        /// No se reservan de nómina, luego es conveniente que si se ingresan características por la percepción
        /// al inicio del periodo, siempre se considere cuando descontar.  Por otro lado mensualmente se podría
        /// implementar esta opción siempre y cuando se ingrese la característica manualmente
        /// </summary>
        [DataMember]
        public TipoDescuentoIt TipoDescuentoIt { get; set; }

        /// <summary>
        /// Si el tipo de descuento por IT es variable se especifica aquí el porcentaje
        /// </summary>
        [DataMember]
        public decimal? PorcentajeDescuentoIT { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar enfermedad (no profesional)
        /// </summary>
        [DataMember]
        public bool DescontarEnfermedad { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar accidente de trabajo
        /// </summary>
        [DataMember]
        public bool DescontarAccidente { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar maternidad y paternidad
        /// </summary>
        [DataMember]
        public bool DescontarMaternidadPaternidad { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar riesgo por embarazo
        /// </summary>
        [DataMember]
        public bool DescontarRiesgoEmbarazo { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar absentismo
        /// </summary>
        [DataMember]
        public bool DescontarAbsentismo { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar huelga
        /// </summary>
        [DataMember]
        public bool DescontarHuelga { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar inactividad
        /// </summary>
        [DataMember]
        public bool DescontarInactividad { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar ERE
        /// </summary>
        [DataMember]
        public bool DescontarEre { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar sanción
        /// </summary>
        [DataMember]
        public bool DescontarSancion { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar permiso no retribuido
        /// </summary>
        [DataMember]
        public bool DescontarPermisoNoRetribuido { get; set; }

        /// <summary>
        /// Propiedad que indica si hay que descontar asuntos propios
        /// </summary>
        [DataMember]
        public bool DescontarAsuntosPropios { get; set; }

        /// <summary>
        /// Propiedad que indica el estilo de como calcular y a que concepto  imputar. Solo se calcula en tarifas 
        /// diarias y mensuales y no en tarifas compuestas por antiguedad o km. Si el convenio no define nada se 
        /// calcula igual que las tarifas diarias.
        /// Si se calcula a tarifa diaria o hay descuentos hay que informar días de paga que tendrá en 
        /// cuenta para el cálculo de la paga extra.  En caso de ingresar fecha fin de paga 
        /// calculará la paga extra como un prorrateo de días en el periodo de cobro
        /// </summary>
        [DataMember]
        public TipoImpresionPagaExtraEnum ImprimirPagaExtraEnNomina { get; set; }

        /// <summary>
        /// Días de la paga cuando se calcula la paga extra a tarifas mensuales
        /// </summary>
        [DataMember]
        public int DiasPagaExtraTarifasMensuales { get; set; }

        /// <summary>
        /// Días de la paga cuando se calcula la paga extra a tarifas diarias
        /// </summary>
        [DataMember]
        public int DiasPagaExtraTarifasDiarias { get; set; }

        /// <summary>
        /// Código Concepto para imputar la paga extra cuando se calcula a tarifas mensuales
        /// </summary>
        [DataMember, Clonable]
        public virtual ConceptosPagasGarantias PagasTarifasMensuales { get; set; }

        /// <summary>
        /// Código Concepto para imputar la paga extra cuando se calcula a tarifas diarias
        /// </summary>
        [DataMember, Clonable]
        public virtual ConceptosPagasGarantias PagasTarifasDiarias { get; set; }

        /// <summary>
        /// Objeto de valor con los datos de la distribución 
        /// </summary>
        [DataMember]
        public DistribucionPagasExtra DistribucionPagasExtra { get; set; }

        /// <summary>
        /// Propiedad especial para evolution 
        /// </summary>
        [DataMember]
        public string Texto { get; set; }

        /// <summary>
        /// Forma en que se calcula la paga extra
        /// </summary>
        [DataMember]
        public FormaCalculoPagaExtra FormaCalculoPagaExtra { get; set; }

        /// <summary>
        /// Propiedad que indica el porcentaje a aplicar cuando la forma de calcular la paga extra
        /// sea TanPorCiento con respecto a otra paga o en mercantil
        /// </summary>
        [DataMember]
        public decimal PorcentajeAAplicar { get; set; }

        /// <summary>
        /// Propiedad que indica si la paga en inembargable para el cálculo de la distribución
        /// </summary>
        [DataMember]
        public bool InEmbargable { get; set; }
        #region Métodos de cascade operations

        /// <summary>
        /// Aplica el código a la paga extra
        /// </summary>
        /// <param name="codigo"></param>
        /// <returns></returns>
        public PagaExtra WithCodigo(string codigo)
        {
            this.Codigo = codigo;
            return this;
        }

        /// <summary>
        /// Aplica el nombre a la paga extra
        /// </summary>
        /// <param name="nombre"></param>
        /// <returns></returns>
        public PagaExtra WithNombre(string nombre)
        {
            this.Nombre = nombre;
            return this;
        }

        /// <summary>
        /// Aplica el texto a la paga extra
        /// </summary>
        /// <param name="texto"></param>
        /// <returns></returns>
        public PagaExtra WithTexto(string texto)
        {
            this.Texto = texto;
            return this;
        }

        /// <summary>
        /// Aplica la fecha de cálculo a la paga
        /// </summary>
        /// <param name="fechaCalculo"></param>
        /// <returns></returns>
        public PagaExtra WithFechaCalculo(DateTime fechaCalculo)
        {
            this.FechaCalculo = fechaCalculo;
            return this;
        }

        /// <summary>
        /// Aplica la fecha de cobro a la paga
        /// </summary>
        /// <param name="fechaCobro"></param>
        /// <returns></returns>
        public PagaExtra WithFechaCobro(DateTime fechaCobro)
        {
            this.FechaCobro = fechaCobro;
            return this;
        }

        /// <summary>
        /// Asigna el concepto para las tarifas diarias
        /// </summary>
        /// <param name="concepto">Concepto asignado</param>
        /// <returns></returns>
        public PagaExtra WithPagasTarifasDiarias(ConceptosPagasGarantias concepto)
        {
            CheckNotNewAggregateAssignation(concepto);
            PagasTarifasDiarias = concepto;
            return this;
        }

        /// <summary>
        /// Asigna el concepto para las tarifas mensuales
        /// </summary>
        /// <param name="concepto">Concepto asignado</param>
        /// <returns></returns>
        public PagaExtra WithPagasTarifasMensuales(ConceptosPagasGarantias concepto)
        {
            CheckNotNewAggregateAssignation(concepto);
            PagasTarifasMensuales = concepto;
            return this;
        }

        /// <summary>
        /// Asigna la distribución de la paga extra
        /// </summary>
        /// <param name="distribucionPagasExtra">Distribución de la paga extra asignada</param>
        /// <returns></returns>
        public PagaExtra WithDistribucionPagasExtra(DistribucionPagasExtra distribucionPagasExtra)
        {
            this.DistribucionPagasExtra = distribucionPagasExtra;
            return this;
        }
        /// <summary>
        /// Indicar si la paga es InEmbargable
        /// </summary>
        /// <returns>La paga extra actualizada</returns>
        protected internal PagaExtra SetAsInEmbargable()
        {
            this.InEmbargable = true;
            return this;
        }
        #endregion


        /// <summary>
        /// Devuelve la fecha de cobro de la paga para el periodo del cálculo
        /// </summary>
        /// <param name="calculo"></param>
        /// <param name="esCalculoProrrata">Indica si el cálculo es de prorrateo de beneficios</param>
        /// <returns></returns>
        public DateTime FechaCobroPeriodo(CalculoNominaBase calculo, bool esCalculoProrrata = false)
        {
            // With no payment date nothing can be placed in the period, so it throws with the code
            // and name of the instalment.
            if (!this.FechaCobro.HasValue)
                throw new InvalidOperationException(
                    string.Format(ResourceProviderFactory.TranslateLabel("NoAnyadirPagaExtraSiNoFechaCobroReferencia"), this.Codigo, this.Nombre));

            DateTime resultado;
            // Only when the calculation date falls in an earlier year than the payment date, and
            // this is not a proration run, is the payment placed in the following year. For
            // example, calculation 01/12/2023, payment 15/01/2024 and a period starting in 2024
            // give 15/01/2025. FechaCalculo must have a value here, or reading .Value throws.
            if (!esCalculoProrrata && this.FechaCalculo.Value.Year < this.FechaCobro.Value.Year)
                resultado = new DateTime(calculo.FechaInicio.Year + 1, this.FechaCobro.Value.Month, Math.Min(this.FechaCobro.Value.Day, DateTime.DaysInMonth(calculo.FechaInicio.Year + 1, this.FechaCobro.Value.Month))).EndOfDay();
            else
            {
                try
                {
                    // The day and month of FechaCobro are carried into the year of the period, at
                    // end of day.
                    resultado = new DateTime(calculo.FechaInicio.Year, this.FechaCobro.Value.Month, this.FechaCobro.Value.Day).EndOfDay();
                }
                catch
                {
                    // This runs when the day does not exist in the period's year, as 29 February
                    // in a non-leap year, so it moves back one day to the 28th. Any other failure
                    // of the constructor is also caught here.
                    resultado = new DateTime(calculo.FechaInicio.Year, this.FechaCobro.Value.Month, this.FechaCobro.Value.Day - 1).EndOfDay();
                }
            }

            return resultado;
        }
        /// <summary>
        /// Devuelve la fecha de calculo de la paga para el periodo del cálculo
        /// </summary>
        /// <param name="calculo"></param>
        /// <param name="esCalculoProrrateo">Indica si el cálculo es de prorrateo de beneficios</param>
        /// <returns></returns>
        public DateTime FechaCalculoPeriodo(CalculoNominaBase calculo, bool esCalculoProrrateo = false)
        {
            if (!this.FechaCalculo.HasValue)
                throw new InvalidOperationException(
                    string.Format(ResourceProviderFactory.TranslateLabel("NoCalcularFechaInicioSiNoFechaCalculoReferencia"), this.Codigo, this.Nombre));

            // This initial value is always overwritten by one of the branches below.
            DateTime resultado = this.FechaCalculo.Value;
            // This is the mirror of FechaCobroPeriodo. When calculation and payment straddle a
            // year end, the calculation date goes in the year before the period. FechaCobro must
            // have a value here, or reading .Value throws.
            if (!esCalculoProrrateo && this.FechaCalculo.Value.Year < this.FechaCobro.Value.Year)
            {
                try
                {
                    resultado = new DateTime(calculo.FechaInicio.Year - 1, this.FechaCalculo.Value.Month, this.FechaCalculo.Value.Day).EndOfDay();
                }
                catch (Exception)
                {
                    // This fallback keeps the period's year rather than the previous one, and
                    // drops EndOfDay, so it returns midnight, unlike the main branch.
                    resultado = new DateTime(calculo.FechaInicio.Year, this.FechaCalculo.Value.Month, this.FechaCalculo.Value.Day - 1);
                }
            }
            else
            {
                try
                {
                    resultado = new DateTime(calculo.FechaInicio.Year, this.FechaCalculo.Value.Month, this.FechaCalculo.Value.Day).EndOfDay();
                }
                catch (Exception)
                {
                    // This fallback also returns midnight rather than end of day. For 29 February
                    // in a non-leap year it gives the 28th at 00:00.
                    resultado = new DateTime(calculo.FechaInicio.Year, this.FechaCalculo.Value.Month, this.FechaCalculo.Value.Day - 1);
                }
            }
            return resultado;
        }
        /// <summary>
        /// devuelve la fecha fin de la paga según fecha de calculo y el tipo de prorrateo
        /// </summary>
        /// <param name="calculo">calculo como referencia</param>
        /// <param name="esCalculoProrrateo">Indica si el cálculo es de prorrateo de beneficios</param>
        /// <param name="fechaInicio">fecha a calcular</param>
        /// <returns></returns>
        public DateTime FechaFinDeLaPaga(CalculoNominaBase calculo, bool esCalculoProrrateo = false, DateTime? fechaInicio = null)
        {
            // The end is counted forward from the start of the instalment. A fechaInicio passed in
            // replaces the computed start.
            var fechafin = this.FechaInicioDeLaPaga(calculo, esCalculoProrrateo);
            if (fechaInicio != null)
                fechafin = (DateTime)fechaInicio;

            // Annual types, and the types that do not prorate or pay in full, all span 12 months.
            if (this.TipoProrrateo == TipoProrarrateo.Anual || this.TipoProrrateo == TipoProrarrateo.AnualMesEntero || this.TipoProrrateo == TipoProrarrateo.NoProrratea ||
                this.TipoProrrateo == TipoProrarrateo.Entera)
            {
                // When the start and end months have different lengths, the code checks whether
                // AddMonths clamped the day. For example, 28/02 + 12 months gives 28/02 of the
                // next year. In a leap target year the 29th exists, so a day is added to land on
                // month end.
                int dia1 = fechafin.EndOfMonth().Day;
                int dia2 = fechafin.AddMonths(12).EndOfMonth().Day;
                if (dia1 != dia2 && fechafin.Day == dia1)
                {
                    if(dia2 != fechafin.AddMonths(12).EndOfDay().Day)
                    {
                        return fechafin.AddMonths(12).EndOfDay().AddDays(1);
                    }
                }
                return fechafin.AddMonths(12).EndOfDay();
            }
            if (this.TipoProrrateo == TipoProrarrateo.Semestral || this.TipoProrrateo == TipoProrarrateo.SemestralMesEntero)
            {
                int dia1 = fechafin.EndOfMonth().Day;
                int dia2 = fechafin.AddMonths(6).EndOfMonth().Day;
                if (dia1 != dia2 && fechafin.Day == dia1)
                {
                    if(dia2 != fechafin.AddMonths(6).EndOfDay().Day)
                    {
                        return fechafin.AddMonths(6).EndOfDay().AddDays(1);
                    }
                }

                return fechafin.AddMonths(6).EndOfDay();
            }
            if (this.TipoProrrateo == TipoProrarrateo.Trimestral || this.TipoProrrateo == TipoProrarrateo.TrimestralMesEntero)
            {
                int dia1 = fechafin.EndOfMonth().Day;
                int dia2 = fechafin.AddMonths(3).EndOfMonth().Day;
                if (dia1 != dia2 && fechafin.Day == dia1)
                {
                    if(dia2 != fechafin.AddMonths(3).EndOfDay().Day)
                    {
                        return fechafin.AddMonths(3).EndOfDay().AddDays(1);
                    }
                }
                return fechafin.AddMonths(3).EndOfDay();
            }
            // Any other type of proration has no period, so the call fails rather than returning a
            // date.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("PagaExtraNoProrratea"));
        }

        /// <summary>
        /// devuelve la fecha inicio de la paga según fecha de calculo y el tipo de prorrateo
        /// </summary>
        /// <param name="calculo">calculo como referencia</param>
        /// <param name="esCalculoProrrateo">Indica si el cálculo es de prorrateo de beneficios</param>
        /// <returns></returns>
        public DateTime FechaInicioDeLaPaga(CalculoNominaBase calculo, bool esCalculoProrrateo = false)
        {
            // The start is counted back from the calculation date placed in the period, so it
            // depends on the same year-straddling rule.
            var fecha = this.FechaCalculoPeriodo(calculo, esCalculoProrrateo);

            
            if (this.TipoProrrateo == TipoProrarrateo.Anual || this.TipoProrrateo == TipoProrarrateo.AnualMesEntero || this.TipoProrrateo == TipoProrarrateo.NoProrratea ||
                this.TipoProrrateo == TipoProrarrateo.Entera)
            {
                int dia1 = fecha.EndOfMonth().Day; // dia1 y dia 2 son para saber si la paga a de estar a fin de mes o no para que cuadre con las fechas de fin de paga
                int dia2 = fecha.AddMonths(-12).EndOfMonth().Day;

                if (dia1 != dia2 && fecha.Day == dia1)
                {
                    // This is the backwards counterpart of the end-date adjustment. If AddMonths
                    // clamped the day, as with 31/08 - 6 months giving 28/02, one day is added.
                    // This keeps start and end consistent for month-end dates.
                    if (dia2 != fecha.AddMonths(-12).EndOfDay().Day)
                    {
                        return fecha.AddMonths(-12).EndOfDay().AddDays(1);
                    }
                }
                return fecha.AddMonths(-12).EndOfDay();
            }
            if (this.TipoProrrateo == TipoProrarrateo.Semestral || this.TipoProrrateo == TipoProrarrateo.SemestralMesEntero)
            {
                int dia1 = fecha.EndOfMonth().Day;
                int dia2 = fecha.AddMonths(-6).EndOfMonth().Day;
                if (dia1 != dia2 && fecha.Day == dia1)
                {
                    if(dia2 != fecha.AddMonths(-6).EndOfDay().Day)
                    {
                        return fecha.AddMonths(-6).EndOfDay().AddDays(1);
                    }
                }
                
                // Semester types reach back 6 months. For example, 30/06 goes back to 30/12 of the
                // previous year, at end of day.
                return fecha.AddMonths(-6).EndOfDay();
            }
            if (this.TipoProrrateo == TipoProrarrateo.Trimestral || this.TipoProrrateo == TipoProrarrateo.TrimestralMesEntero)
            {
                int dia1 = fecha.EndOfMonth().Day;
                int dia2 = fecha.AddMonths(-3).EndOfMonth().Day;
                if (dia1 != dia2 && fecha.Day == dia1)
                {
                    if (dia2 != fecha.AddMonths(-3).EndOfDay().Day)
                    {
                        return fecha.AddMonths(-3).EndOfDay().AddDays(1);
                    }
                }
                // Quarter types reach back 3 months.
                return fecha.AddMonths(-3).EndOfDay();
            }
            // Any type not listed above cannot produce a start date.
            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("PagaExtraNoProrratea"));
        }

        /// <summary>
        /// Método que indica si la paga se abona en el periodo
        /// </summary>
        /// <param name="calculo">Cálculo para determinar el período de cobro</param>
        internal bool SeAbonaEnElPeriodo(CalculoNominaBase calculo)
        {
            // Without a payment date the instalment is never paid in any period.
            if(this.FechaCobro == null)
            {
                return false;
            }

            var mesDelPeriodoPagar = calculo.FechaInicio;
            // A 29 February payment date in a period year that is not a leap year becomes the last
            // day of that month.
            var mesDelPagoDelaPaga = new DateTime(calculo.FechaInicio.Year, FechaCobro.Value.Month, Math.Min(FechaCobro.Value.Day, DateTime.DaysInMonth(calculo.FechaInicio.Year, FechaCobro.Value.Month)));

            // Only the month and year are compared, so any period starting in the payment month
            // counts. For example, a period starting 01/06 matches a payment date of 30/06.
            return mesDelPeriodoPagar.StartOfMonth().Equals(mesDelPagoDelaPaga.StartOfMonth());

        }

    }
}
