/*
 * Handles registering and deregistering the selected company with a remote client-registration
 * service, which the view model reaches through a WSContabilidad.Evolution proxy. Each handler
 * first loads the shared preferences, which supply the advisory firm's tax id, and does nothing if
 * none exist. It then sends the company's data and treats only the exact reply "OK" as success. On
 * success it records the alta or baja date on SelectedItem and saves; any other reply is shown to
 * the user as the error text.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Configuracion;
using Ralrolio.Evolution.Application.Services.Interfaces.Configuracion;
using Ralrolio.Evolution.Domain.Entities.AplicacionesRalrolio;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Presentation.Resources;
using Ralrolio.Evolution.Presentation.ViewModels.Empresas;
using Caliburn.Micro;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Empresas
{
    public partial class EditEmpresaLaboralViewModel : BaseEditEmpresaViewModel<EmpresaLaboralDto, EmpresaLaboralListDto>, 
        Interfaces.Empresas.IEditEmpresaLaboralViewModel, IHandle<ContextualMenuSelectedItemMessage>, IEditPermissionRestriction
    {
        public void ClickAltaAsesorDesk()
        {
            // A null result ends the method with no call and no message.
            var preferencias = GetPreferenciasComun();

            if (preferencias != null)
            {
                String codConex = CodigoConexionEnum.NORM.ToString();
                String codigoPrograma = AplicacionEnum.LAB.ToString();

                string nifAsesoria = preferencias.NifAsesoria.Safe();
                string nifCliente = SelectedItem.Empresa.NifCif.Safe();
                string nombreCliente = SelectedItem.Empresa.NombreEmpresa.Safe();
                string emailCliente = SelectedItem.Empresa.DomicilioFiscal.Email.Safe();
                string domicilioCliente = SelectedItem.Empresa.DomicilioFiscal.ToString().Safe();
                string codigoPostalCliente = SelectedItem.Empresa.DomicilioFiscal.CodigoPostal.Safe();
                string poblacionCliente = SelectedItem.Empresa.DomicilioFiscal.PoblacionNombre.Safe();
                // Provincia may be absent, so its name is read only when present; otherwise an
                // empty string is sent.
                string provinciaCliente = SelectedItem.Empresa.DomicilioFiscal.Provincia != null ? SelectedItem.Empresa.DomicilioFiscal.Provincia.Nombre.Safe() : string.Empty;
                string telefonoCliente = SelectedItem.Empresa.DomicilioFiscal.Telefono.Safe();
                string movilCliente = SelectedItem.Empresa.DomicilioFiscal.Movil.Safe();
                string faxCliente = SelectedItem.Empresa.DomicilioFiscal.Fax.Safe();

                string result = string.Empty;
                result = Cliente_AltaCompleto(codConex, codigoPrograma, nifAsesoria, nifCliente, nombreCliente, emailCliente,
                    domicilioCliente, codigoPostalCliente,
                    poblacionCliente, provinciaCliente, telefonoCliente, movilCliente, faxCliente);

                // The comparison is exact and case-sensitive, so a reply such as "ok" is shown as
                // an error.
                if (result == "OK")
                {
                    // If an alta date is already set, a successful call changes nothing locally:
                    // there is no notification and no save.
                    if (!SelectedItem.FechaAltaAsesorDesk.HasValue)
                    {
                        SelectedItem.FechaAltaAsesorDesk = DateTime.Now;
                        // Clearing the baja date keeps only one of the two dates set after a
                        // registration.
                        SelectedItem.FechaBajaAsesorDesk = null;
                        DisplayMessagesHelper.ShowNotificationCustom("asesorDESK", Evolution.Laboral.Presentation.WPF.Resources.Labels.AltaAsesorDesk, false);
                        InternalSave();
                    }
                }
                else
                {
                    DisplayMessagesHelper.ShowNotificationCustom(Evolution.Laboral.Presentation.WPF.Resources.Labels.Error, result, true);
                }
            }
        }

        public void ClickBajaAsesorDesk()
        {
            // Declining the confirmation ends the handler before any service call.
            if(DisplayMessagesHelper.ShowConfirmationBox("asesorDESK", Evolution.Laboral.Presentation.WPF.Resources.Labels.BajaAsesorDeskConfirmacion))
            {
                var preferencias = GetPreferenciasComun();

                if (preferencias != null)
                {
                    String codConex = "NORM";
                    String codigoPrograma = "LAB";
                   

                    string nifAsesoria = preferencias.NifAsesoria.Safe();
                    string nifCliente = SelectedItem.Empresa.NifCif.Safe();
                    string result = string.Empty;
                    result = Cliente_BajaPrograma(codConex, codigoPrograma, nifAsesoria, nifCliente);

                    if (result == "OK")
                    {
                        // The dates and the notice change only when no baja date is recorded yet.
                        // Save() still runs on every "OK" reply, so a repeated baja saves again.
                        if (!SelectedItem.FechaBajaAsesorDesk.HasValue)
                        {
                            DisplayMessagesHelper.ShowNotificationCustom(Evolution.Laboral.Presentation.WPF.Resources.Labels.AsesorDesk, Evolution.Laboral.Presentation.WPF.Resources.Labels.BajaAsesorDesk);
                            SelectedItem.FechaAltaAsesorDesk = null;
                            SelectedItem.FechaBajaAsesorDesk = DateTime.Now;
                        }
                        Save();
                    }
                    else
                    {
                        DisplayMessagesHelper.ShowNotificationCustom(Evolution.Laboral.Presentation.WPF.Resources.Labels.Error, result, true);
                    }
                }
            }
        }

        private PreferenciaDto GetPreferenciasComun()
        {
            // The preference service is resolved from the container on each call rather than held
            // in a field.
            return ContainerBootstrapper.Resolve<IPreferenciaService>().GetPreferenciasComun();
        }

        /// <summary>
        /// Creates a new service proxy per call and returns the service's reply string unchanged,
        /// for the caller to check against "OK".
        /// </summary>
        private static String Cliente_BajaPrograma(String codConex, String codigoPrograma, String nifAsesoria, String nifCliente)
        {
            WSContabilidad.Evolution srv = new WSContabilidad.Evolution();
            String result = srv.Cliente_BajaPrograma(codConex, codigoPrograma, nifAsesoria, nifCliente);

            return result;
        }

        private static String Cliente_AltaCompleto(String codConex, String codigoPrograma, String nifAsesoria, String nifCliente, String nombreCliente, String emailCliente,
                                                String domicilioCliente, String codigoPostalCliente, String poblacionCliente, String provinciaCliente
                                                , String telefonoCliente, String movilCliente, String faxCliente)
        {
            // Sent as the division argument when the firm has no activities listed.
            int division = 0;

            WSContabilidad.Evolution srv = new WSContabilidad.Evolution();
            // This lookup passes the literal "NORM" and the firm's tax id, not the codConex
            // argument.
            System.Data.DataSet dsActividades = srv.Actividades_Lista("NORM", nifAsesoria);
            // Each check guards the next indexer, so an empty or missing result leaves division at
            // 0 instead of throwing.
            if (dsActividades != null && dsActividades.Tables != null && dsActividades.Tables.Count > 0 && dsActividades.Tables[0].Rows.Count > 0)
            {
                System.Data.DataColumn columnID = dsActividades.Tables[0].Columns["IdActividad"];
                // Only the first row counts: if the rows hold IdActividad 7 and then 12, division
                // becomes 7.
                division = Convert.ToInt32(dsActividades.Tables[0].Rows[0][columnID]);
            }
      
            String result = srv.Cliente_AltaCompleto(codConex, codigoPrograma, nifAsesoria, nifCliente, nombreCliente, emailCliente,
                domicilioCliente, codigoPostalCliente, poblacionCliente, provinciaCliente, telefonoCliente, movilCliente, faxCliente, division, 0);

            return result;
        }

        public IList<MenuItemLanguage> Languages
        {
            get
            {
                // The list is read once and reused afterwards. If AvailableLanguages returns null,
                // it is read again on the next access.
                if (languages == null)
                {
                    languages = LanguagesManager.AvailableLanguages;
                }
                return languages;
            }
        }
        
     
        protected override string GetEmpresaUserActivity()
        {
            // The company's string form identifies it in the user-activity record.
            return SelectedItem.Empresa.ToString();
        }

        /// <summary>
        /// The explicit interface implementation forwards both get and set to the class's own
        /// EditDisabledByPermissions, so both routes share one value.
        /// </summary>
        bool IEditPermissionRestriction.EditDisabledByPermissions
        {
            get { return EditDisabledByPermissions; }
            set { EditDisabledByPermissions = value; }
        }
    }
}
