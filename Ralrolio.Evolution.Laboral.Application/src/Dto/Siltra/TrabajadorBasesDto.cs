/*
 * One selectable worker in a bases listing: employer code, NAF, contribution account and tramo
 * state, plus derived sort keys and NAF checks for display. Changing Seleccionado raises both its
 * property notification and the SeleccionadoActualizado event, so a list owner can react to
 * selection changes.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Evolution.Application.Delegates;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
    using Caliburn.Micro;

    public class TrabajadorBasesDto : BaseDto
    {
        private bool seleccionado;
        /// <summary>
        /// The event fires after the notification, with a null sender and null arguments, so
        /// handlers get no reference to the worker that changed.
        /// </summary>
        public bool Seleccionado { get => seleccionado; set { if (value != seleccionado) { seleccionado = value; NotifyOfPropertyChange("Seleccionado"); SeleccionadoActualizado?.Invoke(null, null); } } }

        private string codigoTrabajador;
        public string CodigoTrabajador { get => codigoTrabajador; set { if (codigoTrabajador != value) { codigoTrabajador = value; NotifyOfPropertyChange("CodigoTrabajador"); } } }

        /// <summary>
        /// Pads to width eight: "123" becomes five spaces followed by "123". Reading it while the
        /// code is null throws.
        /// </summary>
        public string CodigoTrabajadorSorted => codigoTrabajador.PadLeft(8, ' ');

        private string nombreTrabajador;
        public string NombreTrabajador { get => nombreTrabajador; set { if (nombreTrabajador != value) { nombreTrabajador = value; NotifyOfPropertyChange("NombreTrabajador"); } } }

        private int idEmpresa;
        public int IdEmpresa { get => idEmpresa; set { if (idEmpresa != value) { idEmpresa = value; NotifyOfPropertyChange("IdEmpresa"); } } }

        private string codigoEmpresa;
        public string CodigoEmpresa { get => codigoEmpresa; set { if (codigoEmpresa != value) { codigoEmpresa = value; NotifyOfPropertyChange("CodigoEmpresa"); } } }

        public string CodigoEmpresaSorted => codigoEmpresa.PadLeft(8, ' ');

        private string naf;
        public string Naf { get => naf; set { if (naf != value) { naf = value; NotifyOfPropertyChange("Naf"); } } }

        public bool NafIncompleto
        {
            get
            {
                try
                {
                    // Recomputed on each read; the Naf setter notifies only "Naf". It is true for
                    // a null or empty NAF, fewer than 12 characters, or all zeros: "000000000000"
                    // parses to 0. "281234567890" gives false. Text long.Parse rejects, or an
                    // out-of-range number, throws, so the catch returns false.
                    return !(!string.IsNullOrEmpty(Naf) && Naf.Length >= 12 && long.Parse(Naf) != 0);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool NafCorto
        {
            get
            {
                try
                {
                    // Checks length only, so "ABCDEFGHIJKL" is not short even though NafIncompleto
                    // returns false for it through the parse failure.
                    return string.IsNullOrEmpty(Naf) || Naf.Length < 12;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        private EstadoTramo? estado;
        public EstadoTramo? Estado { get => estado; set { if (estado != value) { estado = value; NotifyOfPropertyChange("Estado"); } } }

        private string ccc;
        public string CCC { get => ccc; set { if (ccc != value) { ccc = value; NotifyOfPropertyChange("CCC"); } } }

        /// <summary>
        /// An empty string when Estado is null, otherwise the enum member's name.
        /// </summary>
        public string EstadoString => Estado.HasValue ? Estado.ToString() : string.Empty;

        public event ChangedEventDelegate SeleccionadoActualizado;

        public override string ToString()
        {
            // Renders as "code - name". A null part becomes empty in the interpolation, leaving "
            // - name" or "code - ".
            return $"{CodigoTrabajador} - {NombreTrabajador}";
        }
    }
}
