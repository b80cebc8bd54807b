/*
 * An advance variant of the debt DTO that adds flags for deducting from the payroll and from extra
 * payments, a maximum amount and a forced-amount flag. Each of these raises change notification
 * only when the value differs. Its description is rebuilt from the salary concept whenever the
 * base class's Concepto setter runs.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas
{
    [MapFrom(typeof(Anticipo))]
    public class AnticipoDto :  DeudaBaseDto
    {
        #region Listas de Einstein

        /// <summary>
        /// Deduction from the payroll starts enabled, so a new advance is deducted there unless the
        /// flag is cleared.
        /// </summary>
        private bool descontarNomina = true;
        public bool DescontarNomina
        {
            get { return descontarNomina; }
            set
            {
                if ( value ==descontarNomina) return;
                descontarNomina = value;
                NotifyOfPropertyChange(() => DescontarNomina);
            }
        }

        private bool descontarPagaExtra;
        public bool DescontarPagaExtra
        {
            get { return descontarPagaExtra; }
            set
            {
                if ( value ==descontarPagaExtra) return;
                descontarPagaExtra = value;
                NotifyOfPropertyChange(() => DescontarPagaExtra);
            }
        }

        private decimal importeMaximoAnticipo;
        public decimal ImporteMaximoAnticipo
        {
            get { return importeMaximoAnticipo; }
            set
            {
                if (value != importeMaximoAnticipo)
                {
                    importeMaximoAnticipo = value;
                    NotifyOfPropertyChange(() => ImporteMaximoAnticipo);
                }
            }
        }

        private bool importeForzado;
        public bool ImporteForzado
        {
            get { return importeForzado; }
            set
            {
                if (importeForzado == value)
                    return;
                importeForzado = value;
                NotifyOfPropertyChange(() => ImporteForzado);
            }
        }

        #endregion

        public override void ActualizarDescripcion()
        {
            // Called by the base Concepto setter after it notifies. With no concept the text is
            // just "Anticipo: ", and assigning it raises a Descripcion notification if the text
            // changed.
            Descripcion = "Anticipo: " + (Concepto != null ? Concepto.Descripcion : string.Empty);
        }
    }
}
