/*
 * Holds one worker's payroll calculation for display: the worker, the stored payroll, a simulated
 * payroll, the outcome, an error message and a contract code. The flags HasError, HasNomina,
 * MostrarError, Calculada and MostrarModificarFiniquito, and the icon URI, are worked out from
 * Resultado and Nomina each time they are read. Only PeriodoCalculoStr raises a change
 * notification, so bindings to the other properties see a new value only when they read it again.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using System.Linq;
using System.Text;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Nominas
{
    public class CalculoNominaDto : Caliburn.Micro.PropertyChangedBase
    {
        private string periodoCalculoStr;

        private TrabajadorInformeCalculoNominasDto trabajador;
        public TrabajadorInformeCalculoNominasDto Trabajador
        {
            get { return trabajador; }
            set { trabajador = value; }
        }
        private NominaListDto nomina;
        public NominaListDto Nomina
        {
            get { return nomina; }
            set { nomina = value; }
        }

        private NominaDto nominaSimulada;
        public NominaDto NominaSimulada
        {
            get { return nominaSimulada; }
            set { nominaSimulada = value; }
        }


        private ResultadoCalculoNomina resultado;

        public ResultadoCalculoNomina Resultado
        {
            get { return resultado; }
            set { resultado = value; }
        }

        private string mensajeError;
        public string MensajeError
        {
            get { return mensajeError; }
            set { mensajeError = value; }
        }

        public bool HasError
        {
            get
            {
                // NoCalculado counts as an error just like Error, while Calculado and
                // BloqueoCalculoNomina do not.
                return Resultado == ResultadoCalculoNomina.Error || Resultado == ResultadoCalculoNomina.NoCalculado;
            }
        }

        public bool HasNomina
        {
            get
            {
                return Nomina != null;
            }
        }

        public bool MostrarError
        {
            get
            {
                // Depends only on whether Nomina is set, not on Resultado.
                return !HasNomina;
            }
        }

        public bool Calculada
        {
            get
            {
                // True for Calculado and also for BloqueoCalculoNomina, since it just negates
                // HasError.
                return !HasError; ;
            }
        }



        public string ResultadoIcon
        {
            get
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // The file names below are appended to this image folder URI; at most one matches,
                // because Resultado holds a single value, and an unmatched value returns the bare
                // folder URI.
                builder.Append("pack://application:,,,/Ralrolio.Evolution.Presentation;Component/Images/");

                if (Resultado == ResultadoCalculoNomina.Calculado)
                {
                    builder.Append("Ok-24.png");
                }
                if (Resultado == ResultadoCalculoNomina.NoCalculado)
                {
                    builder.Append("NoCalculado.png");
                }
                if (Resultado == ResultadoCalculoNomina.Error)
                {
                    builder.Append("Error.png");
                }

                if (Resultado == ResultadoCalculoNomina.BloqueoCalculoNomina)
                {
                    builder.Append("Lock.png");
                }


                return builder.ToString();
            }
        }

        private string codigoContrato;
        public string CodigoContrato
        {
            get { return codigoContrato; }
            set { codigoContrato = value; }
        }

        public string PeriodoCalculoStr
        {
            get
            {
                return periodoCalculoStr;
            }
            set
            {
                periodoCalculoStr = value;
                // Raised so bound views refresh the period text when it is assigned.
                NotifyOfPropertyChange("PeriodoCalculoStr");
            }
        }

        public bool MostrarModificarFiniquito
        {
            get
            {
                // Without this check, reading HasFiniquito on a null Nomina would throw.
                if (!this.HasNomina) return false;

                return this.Nomina.HasFiniquito;

            }
        }

    }
}
