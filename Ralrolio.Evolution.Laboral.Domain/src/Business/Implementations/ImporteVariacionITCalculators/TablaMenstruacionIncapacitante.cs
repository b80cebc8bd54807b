/*
 * Temporary-disability table that skips the waiting and company-paid stretches: days at 0% and at
 * 60% paid by the company are zero, and the company benefit is null. Only INSS pays, through the
 * 60% and 75% segments and the indemnity taken from TablaEnfermedadComun. The length of the INSS
 * 60% stretch comes from the variation, or defaults to 20 days.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ImporteVariacionITCalculators
{
    /// <summary>
    /// Baja por incapacidad temporal desde el día siguiente a la reincorporación del embarazo, con alumbramiento incompleto o parto prematuro con cumplimiento dle período de descanso obligatorio (menstruación incapacitante) 
    /// </summary>
    public class TablaMenstruacionIncapacitante : TablaEnfermedadComun
    {
        public TablaMenstruacionIncapacitante(VariacionPeriodoIT variacion, CalculoNominaBase calculo, decimal? baseRegDiariaAtrasoCC = null) : base(variacion, calculo,baseRegDiariaAtrasoCC)
        {
        }

        /// <summary>
        /// Zero, so no unpaid waiting days come before the INSS stretch.
        /// </summary>
        public override decimal DiasAlCeroPorciento => decimal.Zero;

        public override decimal DiasAl60PorcientoEmpresa => decimal.Zero;

        public override decimal DiasAl60PorcientoINSS => base.DiasAl60PorcientoINSS;
        public override decimal DiasAl75PorcientoINSS => base.DiasAl75PorcientoINSS;

        /// <summary>
        /// Returning null means no company-paid segment is built for the period.
        /// </summary>
        internal override Tramo CrearTramoPrestacionEmpresa(PeriodoCalculoNomina periodo)
        {
            return null;
        }

        /// <summary>
        /// The general INSS segment is not created; INSS payment comes from the 60% and 75%
        /// segments instead.
        /// </summary>
        internal override Tramo CrearTramoPrestacionINSS(PeriodoCalculoNomina periodo, Tramo tramoEmpresa)
        {
            return null;
        }

        internal Tramo CrearTramoPrestacionINSS60(PeriodoCalculoNomina periodo, Tramo tramoEmpresa)
        {
            return base.CrearTramoPrestacionINSS60(periodo, tramoEmpresa);
        }

        internal override Tramo CrearTramoPrestacionINSS75(PeriodoCalculoNomina periodo, Tramo tramo)
        {
            return base.CrearTramoPrestacionINSS75(periodo,tramo);
        }

        internal override ImportePrestacionOGarantia PrestacionEmpresa(decimal diaIt)
        {
            return null;
        }

        internal override ImportePrestacionOGarantia IndemnizacionINSS(decimal diaIt)
        {
            return base.IndemnizacionINSS(diaIt);
        }

        /// <summary>
        /// Both the 0% and the company 60% day counts are 0, so GetDiasAl60INSS receives 0 as
        /// diasAl60Empresa.
        /// </summary>
        internal override int GetDiasAl0()
        {
            return 0;
        }

        internal override int GetDiasAl60Empresa(int diasAl0)
        {
            return 0;
        }

        /// <summary>
        /// Adds the variation's NumDiasAl60PorcientoINSS to diasAl60Empresa, or adds 20 when that
        /// count is unset; for example, a stored 15 with 0 company days gives 15.
        /// </summary>
        internal override int GetDiasAl60INSS(int diasAl60Empresa)
        {
            if (!this.variacion.NumDiasAl60PorcientoINSS.HasValue)
            {
                return diasAl60Empresa + 20;
            }
            else
            {
                return this.variacion.NumDiasAl60PorcientoINSS.Value + diasAl60Empresa;
            }
        }
    }
}
