/*
 * A view model for one variation in a period-IT situation, with the same shape as its sibling
 * class. It forwards year, month, type, variation, worker and file data to
 * SituacionPeriodoITBaseModel and keeps only a part-time contract flag itself.
 */
using System;

using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Application.Services;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores.Variaciones
{
    public class MenstruacionIncapacitantePeriodoITViewModel : SituacionPeriodoITBaseModel
    {
        #region Properties
        /// <summary>
        /// A string literal equal to the class name; renaming the class does not update it.
        /// </summary>
        public const string Nombre = "MenstruacionIncapacitantePeriodoITViewModel";

        /// <summary>
        /// As an auto-property it raises no change notification, and any caller may reset it after
        /// construction.
        /// </summary>
        public Boolean EsContratoTiempoParcial { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// The part-time flag is kept here rather than passed on, and the other arguments are
        /// reordered to match the base constructor's signature.
        /// </summary>
        public MenstruacionIncapacitantePeriodoITViewModel(VariacionPeriodoITDto variacion, TipoSituacionPeriodoEnum tipo, int anyo, MesesDelAnyo mes, 
                                                         Boolean contratoTiempoParcial, TrabajadorDto trabajador, FichaDto ficha)
            : base(anyo, mes, tipo, variacion, trabajador, ficha)
        {
            this.EsContratoTiempoParcial = contratoTiempoParcial;
        }
        #endregion
    }
}
