/*
 * Holds one authorised sender's key, holder, date, send types and file folders as bindable
 * properties, mapped from AutorizadoSistemaRed. Every setter follows one pattern: it returns early
 * when the new value equals the stored one, and otherwise stores the value and calls
 * NotifyOfPropertyChange. Bound views therefore refresh only on real changes. ToString joins the
 * key and the holder for display.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// Autorizado del Sistema RED de la empresa, con los directorios donde SILTRA deja y recoge los
    /// ficheros de cada tipo (AFI, FDI, CRA, FAN).
    /// </summary>
    [MapFrom(typeof(AutorizadoSistemaRed))]
    public class AutorizadoSistemaRedDto : BaseDto
    {
        /// <summary>
        /// Private backing fields; within this class they are written only by the setters below, so
        /// every change passes the equality check and the notification.
        /// </summary>
        private string claveAutorizacion;
        private string nombreTitularAutorizacion;
        private DateTime fechaAutorizacion;
        private TipoEnvioAutorizadoSistemaRedDto tipoEnvioRed;
        private TipoEnvioAutorizadoSistemaSiltraDto tipoEnvioSiltra;
        private string directorioInstalacionSiltra;
        private string directorioFicherosFan;
        private string directorioFicherosAfi;
        private string directorioFicherosFdi;
        private string directorioFicherosCra;

        /// <summary>
        /// ClaveAutorizacion is the only property marked IsRequired, so all the others may be left
        /// null or at their default.
        /// </summary>
        [IsRequired]
        public string ClaveAutorizacion
        {
            get { return this.claveAutorizacion; }
            set
            {
                // The static object.Equals returns true for two nulls and compares strings by
                // value. Assigning the same text again, or null over null, raises nothing.
                if (Equals(value, this.claveAutorizacion)) return;
                this.claveAutorizacion = value;
                // The lambda names the property to notify, so renaming the property carries over
                // to the notification along with the code.
                this.NotifyOfPropertyChange(() => this.ClaveAutorizacion);
            }
        }

        public string NombreTitularAutorizacion
        {
            get { return this.nombreTitularAutorizacion; }
            set
            {
                if (Equals(value, this.nombreTitularAutorizacion)) return;
                this.nombreTitularAutorizacion = value;
                this.NotifyOfPropertyChange(() => this.NombreTitularAutorizacion);
            }
        }

        /// <summary>
        /// Not nullable, so an unset date reads DateTime.MinValue. DateTime equality compares ticks
        /// only, so a value that differs just in Kind is treated as unchanged.
        /// </summary>
        public DateTime FechaAutorizacion
        {
            get { return this.fechaAutorizacion; }
            set
            {
                if (Equals(value, this.fechaAutorizacion)) return;
                this.fechaAutorizacion = value;
                this.NotifyOfPropertyChange(() => this.FechaAutorizacion);
            }
        }

        public TipoEnvioAutorizadoSistemaRedDto TipoEnvioRed
        {
            get { return this.tipoEnvioRed; }
            set
            {
                // Equals defers to this type's own equality, so whether an equal but distinct
                // instance notifies depends on that type.
                if (Equals(value, this.tipoEnvioRed)) return;
                this.tipoEnvioRed = value;
                this.NotifyOfPropertyChange(() => this.TipoEnvioRed);
            }
        }

        public TipoEnvioAutorizadoSistemaSiltraDto TipoEnvioSiltra
        {
            get { return this.tipoEnvioSiltra; }
            set
            {
                if (Equals(value, this.tipoEnvioSiltra)) return;
                this.tipoEnvioSiltra = value;
                this.NotifyOfPropertyChange(() => this.TipoEnvioSiltra);
            }
        }

        public string DirectorioInstalacionSiltra
        {
            get { return this.directorioInstalacionSiltra; }
            set
            {
                // Folder paths are stored as given, with no trimming, separator handling or
                // existence check in this class.
                if (Equals(value, this.directorioInstalacionSiltra)) return;
                this.directorioInstalacionSiltra = value;
                this.NotifyOfPropertyChange(() => this.DirectorioInstalacionSiltra);
            }
        }

        public string DirectorioFicherosFan
        {
            get { return this.directorioFicherosFan; }
            set
            {
                if (Equals(value, this.directorioFicherosFan)) return;
                this.directorioFicherosFan = value;
                this.NotifyOfPropertyChange(() => this.DirectorioFicherosFan);
            }
        }

        public string DirectorioFicherosAfi
        {
            get { return this.directorioFicherosAfi; }
            set
            {
                if (Equals(value, this.directorioFicherosAfi)) return;
                this.directorioFicherosAfi = value;
                this.NotifyOfPropertyChange(() => this.DirectorioFicherosAfi);
            }
        }

        public string DirectorioFicherosFdi
        {
            get { return this.directorioFicherosFdi; }
            set
            {
                if (Equals(value, this.directorioFicherosFdi)) return;
                this.directorioFicherosFdi = value;
                this.NotifyOfPropertyChange(() => this.DirectorioFicherosFdi);
            }
        }

        public string DirectorioFicherosCra
        {
            get { return this.directorioFicherosCra; }
            set
            {
                if (Equals(value, this.directorioFicherosCra)) return;
                this.directorioFicherosCra = value;
                this.NotifyOfPropertyChange(() => this.DirectorioFicherosCra);
            }
        }

        public override string ToString()
        {
            // Gives "ClaveAutorizacion - NombreTitularAutorizacion", for example "X1 - Holder";
            // null parts print as empty text.
            return string.Format("{0} - {1}", ClaveAutorizacion, NombreTitularAutorizacion);
        }
    }
}
