/*
 * A view model for one variation in a period-IT situation. Its constructor hands year, month,
 * situation type, variation data, worker and file data to SituacionPeriodoITBaseModel, and it
 * stores one part-time contract flag of its own.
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
    public class InterrupcionEmbarazoGestacionSemana39PeriodoITViewModel : SituacionPeriodoITBaseModel
    {
        #region Properties
        /// <summary>
        /// Holds the class's own name as a literal, so renaming the class leaves this value
        /// unchanged.
        /// </summary>
        public const string Nombre = "InterrupcionEmbarazoGestacionSemana39PeriodoITViewModel";
        /// <summary>
        /// A plain auto-property: it raises no change notification, and its public setter lets
        /// callers overwrite the value given at construction.
        /// </summary>
        public Boolean EsContratoTiempoParcial { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The base receives the arguments in a different order (anyo, mes, tipo, variacion,
        /// trabajador, ficha), and contratoTiempoParcial never reaches it.
        /// </summary>
        public InterrupcionEmbarazoGestacionSemana39PeriodoITViewModel(VariacionPeriodoITDto variacion, TipoSituacionPeriodoEnum tipo, int anyo, 
                                                                    MesesDelAnyo mes, Boolean contratoTiempoParcial, TrabajadorDto trabajador, FichaDto ficha)
            : base(anyo, mes, tipo, variacion, trabajador, ficha)
        {
            this.EsContratoTiempoParcial = contratoTiempoParcial;
        }
        #endregion
    }
}
