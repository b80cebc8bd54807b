/*
 * Holds Codigo, Descripcion, TrabajadorNoResidente and PorcentajeReduccion for a
 * ClavePercepcionIrpf behind private backing fields. Each setter compares the incoming value with
 * the stored one and returns early when they are equal, so NotifyOfPropertyChange runs only when a
 * value really changes. ToString joins the code and description.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    [MapFrom(typeof(ClavePercepcionIrpf))]
    public class ClavePercepcionIrpfDto : BaseDto
    {
        #region Fields

        private string codigo;
        private string descripcion;
        private bool trabajadorNoResidente;
        private decimal porcentajeReduccion;

        #endregion

        #region Properties

        public string Codigo
        {
            get { return codigo; }
            set
            {
                // String equality here compares by value, so assigning an equal but distinct
                // string instance is ignored. Assigning null while null is stored is also ignored.
                if (value == codigo) return;
                codigo = value;
                NotifyOfPropertyChange("Codigo");
            }
        }
        public string Descripcion
        {
            get { return descripcion; }
            set
            {
                if (value == descripcion) return;
                descripcion = value;
                NotifyOfPropertyChange("Descripcion");
            }
        }
        public bool TrabajadorNoResidente
        {
            get { return trabajadorNoResidente; }
            set
            {
                // A bool has only two states, so the notification fires only when the flag
                // actually flips.
                if (value == trabajadorNoResidente) return;
                trabajadorNoResidente = value;
                NotifyOfPropertyChange("TrabajadorNoResidente");
            }
        }
        public decimal PorcentajeReduccion
        {
            get { return porcentajeReduccion; }
            set
            {
                // Decimal equality ignores scale. With 5.0 stored, assigning 5.00 returns early,
                // so the stored value keeps its scale of 1 and no notification is raised.
                if (value == porcentajeReduccion) return;
                porcentajeReduccion = value;
                NotifyOfPropertyChange("PorcentajeReduccion");
            }
        }

        #endregion

        #region Constructor

        #endregion

        #region Methods

        public override string ToString()
        {
            // Uses the same "Codigo - Descripcion" layout as CentroDeCosteDto; a null part prints
            // as empty text.
            return string.Format("{0} - {1}", Codigo, Descripcion);
        }

        #endregion
    }
}
