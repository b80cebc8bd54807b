/*
 * A loan variant of the debt DTO that adds the amount to deduct and flags for deducting from the
 * payroll and from extra payments. Each of these notifies only on a real change. Its description
 * is rebuilt from the salary concept when the base Concepto setter runs.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas
{
    [MapFrom(typeof(Prestamo))]
    public class PrestamoDto: DeudaBaseDto
    {
        #region Listas de Einstein

        decimal importeADeducir;

        public decimal ImporteADeducir
        {
            get { return importeADeducir; }
            set
            {
                if(value ==importeADeducir) return;
                importeADeducir = value;
                NotifyOfPropertyChange(() => ImporteADeducir);
            }
        }

        /// <summary>
        /// Payroll deduction starts enabled for a new loan.
        /// </summary>
        bool descontarNomina = true;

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
       
        bool descontarPagaExtra;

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

        #endregion

        public override void ActualizarDescripcion()
        {
            // With no concept the previous description is kept, whereas the advance variant resets
            // it to its bare prefix. Otherwise it becomes "Préstamo: " plus the concept's
            // description.
            if (Concepto != null)
            {
                Descripcion = "Préstamo: " + (Concepto != null ? Concepto.Descripcion : string.Empty);    
            }
            

        }
    }
}
