/*
 * Backs an edit screen for a ConceptoSalarialTrabajador, shown beside the
 * ConceptoSalarialDelConvenio and ConceptoSalarialCentro it relates to. Accept copies the edited
 * ConceptoSalarialTrabajador onto OriginalConcepto and closes with true, while Cancel closes with
 * false and copies nothing. Five change handlers receive the edited DTO. When the flag a handler
 * watches becomes true, it clears that DTO's contingencias. If the agreement concept's CRA code
 * then does not end in the suffix tied to that flag, the handler shows a message and reassigns the
 * CRA. All handlers share the lazily loaded ConceptosCRA list and dereference
 * ConceptoSalarialDelConvenio, so both must be available before any handler runs.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.BaseViewModel;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Caliburn.Micro;
using Unity;
using Unity.Resolution;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public class EditConceptoSalarialTrabajadorViewModel : DXDockingScreen, IEditConceptoSalarialTrabajadorViewModel
    {
        readonly PropertyChangedViewModel propertyChangedViewModel;

        /// <summary>
        /// Receives the copied values only on Accept; Cancel leaves it as it was.
        /// </summary>
        ConceptoSalarialTrabajadorDto OriginalConcepto { get; set; }
        public ConceptoSalarialConvenioDto ConceptoSalarialDelConvenio { get; set; }
        public ConceptoSalarialTrabajadorDto ConceptoSalarialTrabajador { get; set; }
        public ConceptoSalarialDto ConceptoSalarialCentro { get; set; }


        /// <summary>
        /// Rebuilt on every read, so each binding gets fresh items; the null entry gives nullable
        /// bool flags a third choice, labelled ValorCentro, besides true and false.
        /// </summary>
        public IList<BoolValue> Values
        {
            get
            {
                var val = new List<BoolValue>();
                val.Add(new BoolValue() { DisplayName = Labels.ValorCentro, Value = null });
                val.Add(new BoolValue() { DisplayName = Labels.Si, Value = true });
                val.Add(new BoolValue() { DisplayName = Labels.No, Value = false });

                return val;
            }
        }

        /// <summary>
        /// Loaded once, on first read, through the container; if the service resolves to null the
        /// field stays null and the next read tries again.
        /// </summary>
        IList<ConceptoCRADto> conceptosCRA;
        public IList<ConceptoCRADto> ConceptosCRA
        {
            get
            {
                if (conceptosCRA == null)
                {
                    var service = ContainerBootstrapper.Container.Resolve<IConceptosSalarialesService>();
                    if (service != null)
                        conceptosCRA = service.GetConceptosCRA();
                }

                return conceptosCRA;
            }
        }

        public void Accept()
        {
            // The replicator's return value replaces OriginalConcepto, so the copy is kept even if
            // a different instance comes back; this runs before TryClose(true) so the accepted
            // values are in place when the screen reports success.
            OriginalConcepto = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto(OriginalConcepto, ConceptoSalarialTrabajador, false);
            this.TryClose(true);
        }

        public void Cancel()
        {
            this.TryClose(false);
        }


        /// <summary>
        /// Handles Dietas with suffix 043. Example: Dietas is set to true while the agreement
        /// concept's CRA has a Codigo ending in 041; contingencias are cleared, the message is
        /// shown and the CRA becomes the first entry ending in 043, or null if none does. Setting
        /// Dietas to false or null changes nothing.
        /// </summary>
        public void DietaChangedDietaPenoctacionEspaña(object changed)
        {
            var concepto = changed as ConceptoSalarialTrabajadorDto;
            if (concepto != null)
            {

                // On a bool? the == true test is false for null, so only an explicit true clears
                // contingencias.
                if (concepto.Dietas == true)
                    concepto.UnmarkContingencias();


                ConceptoCRADto cra = null;
                // The CRA is looked up again by Id in ConceptosCRA, so a CRA missing from that
                // list counts as null and triggers reassignment.
                if (ConceptoSalarialDelConvenio.ConceptoCRA != null)
                    cra = ConceptosCRA.Where(c => c.Id == ConceptoSalarialDelConvenio.ConceptoCRA.Id).FirstOrDefault();

                if (concepto.Dietas.HasValue)
                {
                    if (concepto.Dietas.Value)
                    {
                        if (cra == null || !cra.Codigo.EndsWith("043"))
                        {
                            var mensaje = string.Format(Labels.AsignarCRA043, concepto.ToString());

                            DisplayMessagesHelper.ShowMessageBox(string.Empty, mensaje);

                            // FirstOrDefault leaves ConceptoCRA null if no code ends in 043.
                            ConceptoSalarialDelConvenio.ConceptoCRA = ConceptosCRA.Where(c => c.Codigo.EndsWith("043")).FirstOrDefault();

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the Dietas handler for DietaSinPernoctacionEspanya with suffix 045; the message
        /// is shown before the CRA is replaced.
        /// </summary>
        public void DietaChangedDietaSinPernoctacionEspaña(object changed)
        {
            var concepto = changed as ConceptoSalarialTrabajadorDto;
            if (concepto != null)
            {

                if (concepto.DietaSinPernoctacionEspanya == true)
                    concepto.UnmarkContingencias();


                ConceptoCRADto cra = null;
                if (ConceptoSalarialDelConvenio.ConceptoCRA != null)
                    cra = ConceptosCRA.Where(c => c.Id == ConceptoSalarialDelConvenio.ConceptoCRA.Id).FirstOrDefault();

                if (concepto.DietaSinPernoctacionEspanya.HasValue)
                {
                    if (concepto.DietaSinPernoctacionEspanya.Value)
                    {
                        // The null check comes first so Codigo is never read on a null cra; any
                        // CRA whose code lacks the suffix is replaced, even one chosen by the
                        // user.
                        if (cra == null || !cra.Codigo.EndsWith("045"))
                        {
                            var mensaje = string.Format(Labels.AsignarCRA045, concepto.ToString());

                            DisplayMessagesHelper.ShowMessageBox(string.Empty, mensaje);

                            ConceptoSalarialDelConvenio.ConceptoCRA = ConceptosCRA.Where(c => c.Codigo.EndsWith("045")).FirstOrDefault();

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same check for DietaPernoctacionExtranjero, with suffix 044 and the Extranjero message.
        /// </summary>
        public void DietaChangedDietaPernoctacionExtranjero(object changed)
        {
            var concepto = changed as ConceptoSalarialTrabajadorDto;
            if (concepto != null)
            {

                if (concepto.DietaPernoctacionExtranjero == true)
                    concepto.UnmarkContingencias();


                ConceptoCRADto cra = null;
                if (ConceptoSalarialDelConvenio.ConceptoCRA != null)
                    cra = ConceptosCRA.Where(c => c.Id == ConceptoSalarialDelConvenio.ConceptoCRA.Id).FirstOrDefault();

                if (concepto.DietaPernoctacionExtranjero.HasValue)
                {
                    if (concepto.DietaPernoctacionExtranjero.Value)
                    {
                        if (cra == null || !cra.Codigo.EndsWith("044"))
                        {
                            var mensaje = string.Format(Labels.AsignarCRA044Extranjero, concepto.ToString());

                            DisplayMessagesHelper.ShowMessageBox(string.Empty, mensaje);

                            ConceptoSalarialDelConvenio.ConceptoCRA = ConceptosCRA.Where(c => c.Codigo.EndsWith("044")).FirstOrDefault();

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same check for DietaSinPernoctacionExtranjero, with suffix 046.
        /// </summary>
        public void DietaChangedDietaSinPernoctacionExtranjero(object changed)
        {
            var concepto = changed as ConceptoSalarialTrabajadorDto;
            if (concepto != null)
            {

                if (concepto.DietaSinPernoctacionExtranjero == true)
                    concepto.UnmarkContingencias();


                ConceptoCRADto cra = null;
                if (ConceptoSalarialDelConvenio.ConceptoCRA != null)
                    cra = ConceptosCRA.Where(c => c.Id == ConceptoSalarialDelConvenio.ConceptoCRA.Id).FirstOrDefault();

                if (concepto.DietaSinPernoctacionExtranjero.HasValue)
                {
                    if (concepto.DietaSinPernoctacionExtranjero.Value)
                    {
                        if (cra == null || !cra.Codigo.EndsWith("046"))
                        {
                            var mensaje = string.Format(Labels.AsignarCRA046Extranjero, concepto.ToString());

                            DisplayMessagesHelper.ShowMessageBox(string.Empty, mensaje);

                            ConceptoSalarialDelConvenio.ConceptoCRA = ConceptosCRA.Where(c => c.Codigo.EndsWith("046")).FirstOrDefault();

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kilometraje uses suffix 050; as in the diet handlers, a true flag clears contingencias
        /// before the CRA check, and false or null leaves the CRA as it is.
        /// </summary>
        public void KilometrajeChanged(object changed)
        {
            var concepto = changed as ConceptoSalarialTrabajadorDto;
            if (concepto != null)
            {

                if (concepto.Kilometraje == true)
                    concepto.UnmarkContingencias();


                ConceptoCRADto cra = null;
                if (ConceptoSalarialDelConvenio.ConceptoCRA != null)
                    cra = ConceptosCRA.Where(c => c.Id == ConceptoSalarialDelConvenio.ConceptoCRA.Id).FirstOrDefault();

                if (concepto.Kilometraje.HasValue)
                {
                    if (concepto.Kilometraje.Value)
                    {
                        if (cra == null || !cra.Codigo.EndsWith("050"))
                        {
                            var mensaje = string.Format(Labels.AsignarCRA050, concepto.ToString());

                            DisplayMessagesHelper.ShowMessageBox(string.Empty, mensaje);

                            ConceptoSalarialDelConvenio.ConceptoCRA = ConceptosCRA.Where(c => c.Codigo.EndsWith("050")).FirstOrDefault();

                        }
                    }
                }
            }
        }
    }
}
