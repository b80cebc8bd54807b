/*
 * Reacts to edits of a worker's contract and IRPF data inside the worker edit view model, changing
 * dependent fields and informing or asking the user through message boxes. OnContratoChanged is
 * the main path: it finds calculation conditions by code in SelectedFicha's parameters, checks the
 * work centre's CCC accounts, sets tariff and special relation for practice contracts, runs the
 * unemployment-contribution dialogs on the UI dispatcher, refreshes the selectable bonificaciones
 * and may switch the contribution type to monthly. The IRPF handlers form a chain: a residency
 * change reloads the keys and picks the first, a key change clears the subkey and reloads the
 * subkeys, and a subkey change decides the forced percentage. All of them share SelectedFicha and
 * the lookup lists in TrabajadorData, which the TrabajadorService calls replace.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Presentation.BaseViewModel.Edit;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Core.Presentation.Messages.Operations;
using Caliburn.Micro;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Business.Messages;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Trabajadores;
using Ralrolio.Core.Presentation.Messages;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Trabajadores
{
    public partial class EditTrabajadorViewModel : BaseEditWithListViewModel<TrabajadorDto, TrabajadorListDto>, IEditTrabajadorViewModel,
        IHandle<DuplicateDtoMessage>,
        IHandle<ContextualMenuSelectedItemMessage>,
        IHandle<CrearSalariosTramitacionMessage>,
        IHandle<SelectedEmpresaChanged>,
        IHandle<DeudaFinalizadaMessage>,
        IHandle<Liquidacion>,
        IHandle<UpdateDtoMessage>
    {
        #region OnChanged

        #region OnContratoChanged

        private void OnContratoChanged(object changed)
        {
            // A direct cast, so a non-null argument of another type throws InvalidCastException,
            // while null reaches the guard below and returns quietly.
            var datosContrato = (DatosContratoDto)changed;

            if (datosContrato == null || datosContrato.Contrato == null)
            {
                return;
            }

            // Any contract change clears both duration fields, so the user has to enter the
            // duration again for the new contract.
            datosContrato.DuracionContratoMeses = null;
            datosContrato.DuracionContratoDias = null;

            // FirstOrDefault yields null when a code is missing; conditions 03 and 04 are later
            // passed to ShowCondicionesCalculoMessage, which reads them without null checks and so
            // expects both to exist.
            var condicionCalculo3 = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "03");
            var condicionCalculo4 = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "04");

            var condicionCalculo7 = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "07");
            var condicionCalculo42 = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "42");

            var condicionCalculo43 = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "43");

            // A condition counts only when IsApplied is true; null and false both leave it out.
            // This block is entered for the FormacionAprendizaje modality or when any of 07, 42 or
            // 43 is applied.
            if (datosContrato.Contrato.Modalidad?.Value == ModalidadContratoEnum.FormacionAprendizaje
                    || (condicionCalculo7 != null && condicionCalculo7.IsApplied.HasValue && condicionCalculo7.IsApplied.Value)
                    || (condicionCalculo42 != null && condicionCalculo42.IsApplied.HasValue && condicionCalculo42.IsApplied.Value)
                    || (condicionCalculo43 != null && condicionCalculo43.IsApplied.HasValue && condicionCalculo43.IsApplied.Value))
            {
                if ((SelectedFicha != null) && (SelectedFicha.DatosIdentificacion != null) && (selectedFicha.DatosIdentificacion.CentroTrabajo != null))
                {
                    // Condition 43 is left out here on purpose of the branch: 07, 42 and the
                    // apprenticeship modality need a formation CCC, while 43 is checked against a
                    // different account type below.
                    if (datosContrato.Contrato.Modalidad?.Value == ModalidadContratoEnum.FormacionAprendizaje
                            || (condicionCalculo7 != null && condicionCalculo7.IsApplied.HasValue && condicionCalculo7.IsApplied.Value)
                            || (condicionCalculo42 != null && condicionCalculo42.IsApplied.HasValue && condicionCalculo42.IsApplied.Value))
                    {

                        // Only informs the user; nothing is changed or blocked when the work
                        // centre lacks a formation CCC.
                        if (!EmpresaLaboralService.ExistCCCByCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, TipoCuentaCotizacionEnum.Formacion))
                        {
                            DisplayMessagesHelper.ShowMessageBox(
                            string.Empty,
                            Resources.Dialogs.CCCFormacionNoInformadoCentro);
                        }
                    }
                }

                if ((SelectedFicha != null) && (SelectedFicha.DatosIdentificacion != null) && (selectedFicha.DatosIdentificacion.CentroTrabajo != null))
                {
                    if (condicionCalculo43 != null && condicionCalculo43.IsApplied.HasValue)
                    {
                        // Same check as above but for the unpaid-practice CCC type, and again only
                        // a warning is shown.
                        if (condicionCalculo43.IsApplied.Value && !EmpresaLaboralService.ExistCCCByCentro(SelectedFicha.DatosIdentificacion.CentroTrabajo.Id, TipoCuentaCotizacionEnum.PracticasNoRemuneradas))
                        {
                            DisplayMessagesHelper.ShowMessageBox(
                            string.Empty,
                            Resources.Dialogs.CCCPracticasNoRemuneradasNoInformadoCentro);
                        }
                    }
                }

                // The chosen conditions or modality do not match a contract flagged as practice,
                // so after the warning the ficha switches to the tab at index 2.
                if (!datosContrato.EsContratoPracticas)
                {
                    DisplayMessagesHelper.ShowMessageBox(
                        Resources.Dialogs.ContratoModified,
                        Resources.Dialogs.ModalidadPracticasFormacionWarning);
                    SelectedFichaTab = 2;
                }



                // Applying condition 07 also marks condition 32 as applied when it exists; nothing
                // here ever turns 32 back off.
                if (condicionCalculo7 != null)
                {
                    if (condicionCalculo7.IsApplied.HasValue)
                    {
                        if (condicionCalculo7.IsApplied.Value)
                        {
                            var contratoTiempoParcial = SelectedFicha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.FirstOrDefault(x => x.CondicionCalculo.Codigo == "32");
                            if (contratoTiempoParcial != null)
                            {
                                contratoTiempoParcial.IsApplied = true;
                            }

                        }

                    }

                }


            }



            // For practice contracts the tariff is set only once a practice type is chosen. If 42
            // and 43 both exist and neither reads as applied through Safe(), the user is asked to
            // pick one; if either of them is missing, the else branch runs instead.
            if (datosContrato.EsContratoPracticas)
            {
                if (condicionCalculo42 != null && !condicionCalculo42.IsApplied.Safe() && condicionCalculo43 != null && !condicionCalculo43.IsApplied.Safe())
                {
                    DisplayMessagesHelper.ShowMessageBox(
                        Resources.Dialogs.ContratoModified,
                        Resources.Dialogs.SeleccionTipoPractica);
                }
                else
                {
                    if ((condicionCalculo42 != null && condicionCalculo42.IsApplied.Safe()) || (condicionCalculo43 != null && condicionCalculo43.IsApplied.Safe()))
                    {
                        // Tarifa is overwritten with 7 whenever 42 or 43 is applied, discarding
                        // any earlier value.
                        datosContrato.Tarifa = 7;
                    }
                }

                if (condicionCalculo42 != null && condicionCalculo42.IsApplied.Safe())
                {
                    // Condition 42 picks the special-character relation with code 9939 from the
                    // loaded list; the field becomes null if that code is not in the list.
                    datosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial = TrabajadorData
                        .TiposRelacionLaboralCaracterEspecial.FirstOrDefault(x => x.Codigo == "9939");
                }
            }

            // Casts Contrato to ContratoDto, which throws for any other runtime type.
            // Dispatcher.Invoke runs the dialog synchronously on the UI thread, so any change the
            // user accepts to conditions 03 and 04 is made before the bonificaciones refresh
            // below.
            if (((ContratoDto)datosContrato.Contrato).TiempoParcial || ((ContratoDto)datosContrato.Contrato).TiempCompleto)
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    ShowCondicionesCalculoMessage(datosContrato, condicionCalculo3, condicionCalculo4)
                );
            }
            else
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    ShowUncheckCondicionesCalculoMessage(datosContrato, condicionCalculo3, condicionCalculo4)
                );
            }

            // Returns at once for a null contract; otherwise the selectable bonificaciones are
            // rebuilt for the current modality.
            RefreshBonficaciones(datosContrato.Contrato);

            // The part-time state is captured before SetContratotTiempoParcial recalculates it,
            // because only a change from part-time to not part-time clears the reduction
            // percentage and the part-time coefficient.
            var originalEstado = datosContrato.ContratoTiempoParcial;

            datosContrato.SetContratotTiempoParcial();

            if (originalEstado && !selectedFicha.DatosContrato.ContratoTiempoParcial)
            {
                selectedFicha.DatosConceptosSalariales.PorcentajeReduccionSalarios = null;
                selectedFicha.DatosContrato.CoeficienteTiempoParcial = null;

                // The habitual working day is recomputed only when the category rule says it
                // applies; otherwise the existing value is kept.
                if (selectedFicha.DatosContrato.AplicaActualizarJornadaHabitualPorCategoria())
                {
                    SelectedFicha.DatosContrato.ActualizarJornadaHabitual();
                }
            }

            // Only an agrarian-regime, indefinite contract without a full working day that is paid
            // on actual days falls into this branch.
            if (HasRegimenAgrario && (datosContrato.Contrato.Tipo?.Value == TipoContratoEnum.Indefinido) && (datosContrato.Contrato.Jornada?.Value != JornadaContratoEnum.Completo)
                && (datosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null) && datosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales)
            {
                //Tenemos que cambiarlo a mensual por tema de jornadas reales
                if (TrabajadorData.TiposCotizacionTrabajador == null)
                {
                    // Loads the contribution types first, so the lookup for the monthly entry
                    // below has a list to search.
                    LoadTiposCotizacionTrabajador();
                }

                DisplayMessagesHelper.ShowMessageBox(
                Resources.Dialogs.CotizacionModificada,
                Resources.Dialogs.CambioJornadasRealesAMensual);
                // Becomes null if the loaded list has no monthly entry.
                datosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador = TrabajadorData.TiposCotizacionTrabajador
                    .Where(t => t.Value == TipoCotizacionTrabajadorEnum.CotizacionMensual).FirstOrDefault();
            }
        }

        /// <summary>
        /// Full-time wins when the contract reports both flags. With full-time, both 03 and 04
        /// applied means nothing to do; neither applied asks once and sets 03 if accepted; 04
        /// applied without 03 asks to swap them. When only 03 is applied, no dialog appears.
        /// Part-time mirrors this with the roles of 03 and 04 reversed.
        /// </summary>
        private static void ShowCondicionesCalculoMessage(DatosContratoDto datosContrato, CondicionCalculoTrabajadorDto condicionCalculo3, CondicionCalculoTrabajadorDto condicionCalculo4)
        {
            if (datosContrato.Contrato.TiempCompleto)
            {
                if ((condicionCalculo3.IsApplied.HasValue && condicionCalculo3.IsApplied.Value) && (condicionCalculo4.IsApplied.HasValue && condicionCalculo4.IsApplied.Value))
                {
                    return;
                }

                if ((!condicionCalculo3.IsApplied.HasValue || !condicionCalculo3.IsApplied.Value) &&
                    (!condicionCalculo4.IsApplied.HasValue || !condicionCalculo4.IsApplied.Value))
                {
                    var result = DisplayMessagesHelper.ShowMessageConfirmation(Resources.Dialogs.CotizaDesempleoTiempoCompleto, Resources.Dialogs.ContratoModified);
                    if (result)
                    {
                        condicionCalculo3.IsApplied = true;
                    }

                    return;
                }

                if (condicionCalculo4.IsApplied.HasValue && condicionCalculo4.IsApplied.Value)
                {
                    if (!condicionCalculo3.IsApplied.HasValue || !condicionCalculo3.IsApplied.Value)
                    {
                        var result = DisplayMessagesHelper.ShowMessageConfirmation(Resources.Dialogs.CotizaDesempleoTiempoCompletoNoCotizaDesempleoTiempoParcial, Resources.Dialogs.ContratoModified);
                        if (result)
                        {
                            condicionCalculo3.IsApplied = true;
                            // A condition being switched off is set to null, not false, which is
                            // the same state that ShowUncheckCondicionesCalculoMessage treats as
                            // already cleared.
                            condicionCalculo4.IsApplied = null;
                        }
                        else
                        {
                            // Declining keeps 04 applied and 03 off, so the contract stays
                            // full-time while its condition still says part-time.
                            return;
                        }
                    }
                }
            }
            else if (datosContrato.Contrato.TiempoParcial)
            {
                if ((condicionCalculo4.IsApplied.HasValue && condicionCalculo4.IsApplied.Value) && (condicionCalculo3.IsApplied.HasValue && condicionCalculo3.IsApplied.Value))
                {
                    return;
                }

                if ((!condicionCalculo4.IsApplied.HasValue || !condicionCalculo4.IsApplied.Value) &&
                    (!condicionCalculo3.IsApplied.HasValue || !condicionCalculo3.IsApplied.Value))
                {
                    var result = DisplayMessagesHelper.ShowMessageConfirmation(Resources.Dialogs.CotizaDesempleoTiempoParcial, Resources.Dialogs.ContratoModified);
                    if (result)
                    {
                        condicionCalculo4.IsApplied = true;
                    }

                    return;
                }

                if (condicionCalculo3.IsApplied.HasValue && condicionCalculo3.IsApplied.Value)
                {
                    if (condicionCalculo4.IsApplied.HasValue && condicionCalculo4.IsApplied.Value)
                    {
                        return;
                    }

                    var result = DisplayMessagesHelper.ShowMessageConfirmation(Resources.Dialogs.CotizaDesempleoTiempoParcialNoCotizaDesempleoTimepoCompleto, Resources.Dialogs.ContratoModified);
                    if (result)
                    {
                        // Accepting leaves 04 as the only applied condition for the part-time
                        // contract.
                        condicionCalculo3.IsApplied = null;
                        condicionCalculo4.IsApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Used when the contract is neither full-time nor part-time. No dialog appears when both
        /// conditions are missing or null; a condition holding false still counts as set and
        /// triggers the question. Accepting clears every condition that exists back to null.
        /// </summary>
        private static void ShowUncheckCondicionesCalculoMessage(DatosContratoDto datosContrato, CondicionCalculoTrabajadorDto condicionCalculo3, CondicionCalculoTrabajadorDto condicionCalculo4)
        {
            if ((condicionCalculo3 == null || (condicionCalculo3.IsApplied == null)) &&
                (condicionCalculo4 == null || (condicionCalculo4.IsApplied == null)))
            {
                return;
            }

            var result = DisplayMessagesHelper.ShowMessageConfirmation(Resources.Dialogs.NoCotizaDesempleoTiempoCompletoParcial, Resources.Dialogs.ContratoModified);
            if (result)
            {
                if (condicionCalculo3 != null) condicionCalculo3.IsApplied = null;
                if (condicionCalculo4 != null) condicionCalculo4.IsApplied = null;
            }
        }

        /// <summary>
        /// Only the null check uses the argument; the refresh itself reads the contract again from
        /// SelectedFicha.
        /// </summary>
        private void RefreshBonficaciones(ContratoConTiposDto contrato)
        {
            if (contrato == null)
            {
                return;
            }

            RefreshSelectableBonificaciones(null);
        }


        /// <summary>
        /// The argument is ignored. The catalog of bonificaciones is reloaded for the contract's
        /// modality, or for a null modality when none is set, replacing the whole list in
        /// TrabajadorData.
        /// </summary>
        private void RefreshSelectableBonificaciones(object obj)
        {
            var modalidad = SelectedFicha.DatosContrato.Contrato.Modalidad != null
                ? SelectedFicha.DatosContrato.Contrato.Modalidad.Value
                : (ModalidadContratoEnum?)null;

            TrabajadorData.Bonificaciones = TrabajadorService.GetBonificaciones(modalidad);

            // Without bonificaciones on the contract, the full catalog just loaded stays
            // selectable.
            if (SelectedFicha.DatosContrato.Bonificaciones == null)
            {
                return;
            }

            foreach (var bonificacion in SelectedFicha.DatosContrato.Bonificaciones)
            {
                // A bonificación already on the contract with no expiry date is removed from the
                // catalog by matching Codigo, so it cannot be added twice; entries that have an
                // expiry date stay selectable.
                if (bonificacion.Bonificacion != null && bonificacion.FechaVencimiento.HasValue == false)
                {
                    var bonificacionAEliminar = TrabajadorData.Bonificaciones.FirstOrDefault(x => x.Codigo == bonificacion.Bonificacion.Codigo);
                    if (bonificacionAEliminar != null)
                    {
                        TrabajadorData.Bonificaciones.Remove(bonificacionAEliminar);
                    }
                }
            }
        }

        /// <summary>
        /// The subkey is always cleared first, since a subkey belongs to one key and the previous
        /// one would not match the new key.
        /// </summary>
        private void ClavePercepcionIrpfChanged(object o)
        {
            var irpf = o as DatosIRPFDto;
            if (irpf != null)
            {
                irpf.SubClavePercepcionIrpf = null;
            }

            if (irpf == null || irpf.ClavePercepcionIrpf == null)
            {
                // Without a key there are no subkeys to offer, so the list is emptied to null
                // instead of being loaded.
                TrabajadorData.SubClavesPercepcionIrpf = null;
            }
            else
            {
                TrabajadorData.SubClavesPercepcionIrpf = TrabajadorService.GetSubClavesPercepcionIrpf(irpf.ClavePercepcionIrpf);
            }
        }

        /// <summary>
        /// The applied percentage is forced only when a subkey with a non-zero reduction is
        /// selected; otherwise the forced flag is turned off and PorcentajeAplicado is left as it
        /// was.
        /// </summary>
        private void SubClavePercepcionIrpfChanged(object o)
        {
            var irpf = o as DatosIRPFDto;

            if (irpf.SubClavePercepcionIrpf != null)
            {
                if (irpf.SubClavePercepcionIrpf.PorcentajeReduccion != 0)
                {
                    decimal factorReduccion = new decimal(0);

                    if (irpf.ResidenciaHabitualCeutaMelilla) {
                        // The reduction factor applies only to residents of Ceuta or Melilla whose
                        // key is present and is not H, I, J or K.
                        if ((irpf.ClavePercepcionIrpf != null) && (irpf.ClavePercepcionIrpf.Codigo != "H" && irpf.ClavePercepcionIrpf.Codigo != "I" && irpf.ClavePercepcionIrpf.Codigo != "J" && irpf.ClavePercepcionIrpf.Codigo != "K")) {
                            // The La Palma case depends on the clock when the edit happens,
                            // through DateTime.Now, and is taken only once the current year meets
                            // the threshold in the code.
                            if (irpf.RendimientosCeutaMelilla || (irpf.RendimientosLaPalma && System.DateTime.Now.Year >= 2023))
                            {
                                factorReduccion = 0.6m;
                            }
                        }
                    }

                    irpf.PorcentajeIrpfForzado = true;
                    // Applied = reduction minus reduction times factor. For a reduction of 20 with
                    // factor 0.6 this gives 20 - 12 = 8; with factor 0 the full 20 is applied.
                    irpf.PorcentajeAplicado = irpf.SubClavePercepcionIrpf.PorcentajeReduccion - (irpf.SubClavePercepcionIrpf.PorcentajeReduccion * factorReduccion);
                }
                else
                {
                    irpf.PorcentajeIrpfForzado = false;
                }
            }
            else
            {
                irpf.PorcentajeIrpfForzado = false;
            }
        }

        private void TrabajadorResidenteChanged(object o)
        {
            var irpf = o as DatosIRPFDto;

            if (irpf == null)
            {
                return;
            }

            // The keys are reloaded for the new residency state and the first one is picked, which
            // is null when the service returns an empty list.
            TrabajadorData.ClavesPercepcionIrpf = TrabajadorService.GetClavesPercepcionIrpf(irpf.TrabajadorNoResidente);
            irpf.ClavePercepcionIrpf = TrabajadorData.ClavesPercepcionIrpf.FirstOrDefault();
            // Subkey 01 is looked up in the subkey list currently held in TrabajadorData, which
            // this method does not reload; it is null when no list is loaded or code 01 is absent.
            irpf.SubClavePercepcionIrpf = (TrabajadorData.SubClavesPercepcionIrpf == null) ? null
                : TrabajadorData.SubClavesPercepcionIrpf.FirstOrDefault(x => x.Codigo == "01");

            if (selectedFicha.DatosIdentificacion.Domicilio != null)
            {
                // The address is filled in only while the IRPF address is empty, so anything the
                // user already entered is kept.
                if (string.IsNullOrEmpty(irpf.Domicilio))
                {
                    irpf.Domicilio = selectedFicha.DatosIdentificacion.Domicilio.ComponerDireccion();
                    irpf.ComplementoDomicilio = selectedFicha.DatosIrpf.Domicilio;
                    irpf.Poblacion = (selectedFicha.DatosIdentificacion.Domicilio.Poblacion != null) ? selectedFicha.DatosIdentificacion.Domicilio.Poblacion.Nombre : null;
                    irpf.Provincia = (selectedFicha.DatosIdentificacion.Domicilio.Provincia != null) ? selectedFicha.DatosIdentificacion.Domicilio.Provincia.Nombre : null;
                    irpf.CodigoPostal = selectedFicha.DatosIdentificacion.Domicilio.CodigoPostal.Safe();
                    // A missing country id on the address is stored as 0, and a missing
                    // nationality below is also stored as 0.
                    irpf.PaisResidenciaId = selectedFicha.DatosIdentificacion.Domicilio.PaisId.HasValue ? selectedFicha.DatosIdentificacion.Domicilio.PaisId.Value : 0;
                    irpf.NifPaisResidenciaFiscal = SelectedItem.NifCif;
                    irpf.CiudadNacimiento = SelectedItem.LugarNacimiento;
                    irpf.PaisNacimientoId = SelectedItem.Nacionalidad != null ? SelectedItem.Nacionalidad.Id : 0;
                    // The fiscal-residence territory starts out as the residence country just set
                    // above.
                    irpf.PaisTerritorioResidenciaFiscalId = irpf.PaisResidenciaId;
                }
            }
        }

        #endregion
        #endregion
    }
}
