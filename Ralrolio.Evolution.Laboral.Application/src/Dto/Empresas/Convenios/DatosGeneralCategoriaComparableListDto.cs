/*
 * Holds one Convenio's general data for a category as bindable properties: GrupoTarifa, Contrato,
 * PuestoTrabajo, DiasPeriodoPrueba, DiasVacaciones, HorasTrabajo and DiasTrabajo. Each nullable
 * number getter passes its field through ValueOrNull. Each setter stores the value and calls
 * NotifyOfPropertyChange with the property name only when the new value differs.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    public class DatosGeneralCategoriaComparableListDto : BaseDto
    {
        #region Propiedades
        private int? grupoTarifa;
        public int? GrupoTarifa
        {
            get { return grupoTarifa.ValueOrNull(); }
            set
            {
                // Nullable comparison is lifted: null against null counts as equal, so clearing an
                // already empty value raises nothing, while going from null to 3 or from 3 to null
                // notifies.
                if (grupoTarifa != value)
                {
                    grupoTarifa = value;
                    NotifyOfPropertyChange("GrupoTarifa");
                }
            }
        }

        private ContratoListDto contrato;
        public ContratoListDto Contrato
        {
            get { return contrato; }
            set
            {
                // The property holds a class, so unless ContratoListDto overloads !=, a different
                // instance holding equal data still counts as a change and notifies.
                if (contrato != value)
                {
                    contrato = value;
                    NotifyOfPropertyChange("Contrato");
                }
            }
        }

        /// <summary>
        /// The field is spelled puestroTrabajo, but the property and its notification string use
        /// PuestoTrabajo; renaming the property means changing the string literal too.
        /// </summary>
        private PuestoTrabajoDto puestroTrabajo;
        public PuestoTrabajoDto PuestoTrabajo
        {
            get { return puestroTrabajo; }
            set
            {
                if (puestroTrabajo != value)
                {
                    puestroTrabajo = value;
                    NotifyOfPropertyChange("PuestoTrabajo");
                }
            }
        }

        private int? diasPeriodoPrueba;
        public int? DiasPeriodoPrueba
        {
            get { return diasPeriodoPrueba.ValueOrNull(); }
            set
            {
                if (diasPeriodoPrueba != value)
                {
                    diasPeriodoPrueba = value;
                    NotifyOfPropertyChange("DiasPeriodoPrueba");
                }
            }
        }

        private  int? diasVacaciones;
        public  int? DiasVacaciones{
            get { return diasVacaciones.ValueOrNull(); }
            set
            {
                if (diasVacaciones != value)
                {
                    diasVacaciones = value;
                    NotifyOfPropertyChange("DiasVacaciones");
                }
            }
        }

        private decimal? horasTrabajo;
        public decimal? HorasTrabajo
        {
            get { return horasTrabajo.ValueOrNull(); }
            set
            {
                // decimal? compares by value, so setting 40.0 over 40 raises no event.
                if (horasTrabajo != value)
                {
                    horasTrabajo = value;
                    NotifyOfPropertyChange("HorasTrabajo");
                }
            }
        }

        private int? diasTrabajo;
        public int? DiasTrabajo
        {
            get { return diasTrabajo.ValueOrNull(); }
            set
            {
                if (diasTrabajo != value)
                {
                    diasTrabajo = value;
                    NotifyOfPropertyChange("DiasTrabajo");
                }
            }
        }
        #endregion
    }
}
