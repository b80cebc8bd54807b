namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    using System;
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Core.Infraestructure.Utils;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
    using Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification;
    using Ralrolio.Evolution.Domain.Entities.Empresas;

    /// <summary>
    /// Clase para la gestión de Persona con Dto.
    /// </summary>
    [MapFrom(typeof(Persona))]
    public class PersonaDto : BaseDto
    {
        /// <summary>
        /// Nombre del campo privado Nombre.
        /// </summary>
        private string nombre;

        /// <summary>
        /// Nombre del campo privado NifCif.
        /// </summary>
        protected string nifCif;

        /// <summary>
        /// Nombre del campo privado Apellido.
        /// </summary>
        private string apellido;

        /// <summary>
        /// Nombre del campo privado SegundoApellido.
        /// </summary>
        private string segundoApellido;

        /// <summary>
        /// Nombre del campo privado TipoPersona.
        /// </summary>
        private TipoPersonaEnum tipoPersona;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersonaDto" /> class.
        /// </summary>
        public PersonaDto()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets nombre.
        /// </summary>
        public virtual string Nombre
        {
            get
            {
                return this.nombre;
            }

            // This setter raises Nombre on every assignment, even when the value is unchanged,
            // unlike the other setters here. NombreCompleto never gets a notification of its own.
            set
            {
                this.nombre = value;
                this.NotifyOfPropertyChange("Nombre");
            }
        }

        /// <summary>
        /// Gets or sets nifCif.
        /// </summary>
        [NifCifValidator]
        [IsRequired]
        public virtual string NifCif
        {
            get
            {
                return this.nifCif;
            }

            set
            {
                // string == compares ordinally, so "b1" and "B1" count as different and a change
                // of case still notifies. Assigning the same value again raises nothing.
                if (value == this.nifCif)
                {
                    return;
                }

                this.nifCif = value;
                this.NotifyOfPropertyChange("NifCif");
            }
        }

        /// <summary>
        /// Gets or sets apellido.
        /// </summary>
        public virtual string Apellido
        {
            get
            {
                return this.apellido;
            }

            set
            {
                if (value == this.apellido)
                {
                    return;
                }

                this.apellido = value;
                this.NotifyOfPropertyChange("Apellido");
            }
        }

        /// <summary>
        /// Gets or sets segundoApellido.
        /// </summary>
        public virtual string SegundoApellido
        {
            get
            {
                return this.segundoApellido;
            }

            set
            {
                if (value == this.segundoApellido)
                {
                    return;
                }

                this.segundoApellido = value;
                this.NotifyOfPropertyChange("SegundoApellido");
            }
        }

        /// <summary>
        /// Gets or sets tipoPersona.
        /// </summary>
        public TipoPersonaEnum TipoPersona
        {
            get
            {
                return this.tipoPersona;
            }

            set
            {
                this.tipoPersona = value;
            }
        }

        /// <summary>
        /// Gets the NombreCompleto.
        /// </summary>
        public string NombreCompleto
        {
            get
            {
                // Trim removes only the leading and trailing spaces. A gap left by an empty middle
                // part stays inside the result.
                return string.Format("{0} {1} {2}", this.Nombre.Safe(), this.Apellido.Safe(), this.SegundoApellido.Safe()).Trim();
            }
        }

        /// <summary>
        /// Permite retornar los datos del Dto en una Cadena Unica
        /// </summary>
        /// <returns>Cadena con toda la información contenida en el Dto</returns>
        public override string ToString()
        {
            // Nothing is trimmed, so missing parts leave their separators. For example, a record
            // with only NifCif "B1" gives "B1 -   ".
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                "{0} - {1} {2} {3}",
                this.NifCif,
                this.Nombre,
                this.Apellido,
                this.SegundoApellido);
        }

        /// <summary>
        /// Permite completar el NIF si la letra no es válida
        /// </summary>
        public virtual void AutocompleteNifLetter()
        {
            if (string.IsNullOrEmpty(this.NifCif))
            {
                return;
            }

            // Only upper-case prefixes match, so a lower-case "x..." carries on to the letter
            // calculation. StartsWith with a string argument compares using the current culture.
            if (this.NifCif.StartsWith("X") ||this.NifCif.StartsWith("Y") || this.NifCif.StartsWith("Z") || this.NifCif.StartsWith("K") || this.NifCif.StartsWith("L") || this.NifCif.StartsWith("M"))
            {
                //Los NIEs actuales empiezan por X, Y o Z (NIFs K y L son para colectivos concretos)
                return;
            }

            // The letter is calculated from the value as it stands, before any letters are
            // stripped below.
            var letter = NifCifValidationFunctions.CalculateNifCharacter(this.NifCif);

            // The comparison is case-sensitive. A final letter in a different case from the
            // computed one is therefore stripped below and replaced.
            if (this.NifCif.EndsWith(letter))
            {
                return;
            }

            // This removes every ASCII letter anywhere in the value, not only the last one:
            // "1234A5678" becomes "12345678". The result is written to the field, so this step
            // raises no notification.
            var re = new System.Text.RegularExpressions.Regex("[a-zA-Z]");
            this.nifCif = re.Replace(this.NifCif, string.Empty);

            if (string.IsNullOrEmpty(letter))
            {
                return;
            }

            // PropertyChanged is suppressed while the letter is appended. IsNotifying is always
            // left true afterwards, even if it was false on entry.
            this.IsNotifying = false;
            this.NifCif += letter;
            this.IsNotifying = true;
        }

        /// <summary>
        /// Permite parsear a Mayúsculas un NifCif
        /// </summary>
        public void NifCifToUpper()
        {
            if (string.IsNullOrEmpty(this.NifCif))
            {
                return;
            }

            // Notification is suppressed as in AutocompleteNifLetter, and ToUpper uses the current
            // culture. IsNotifying ends true whatever it was before.
            this.IsNotifying = false;
            this.NifCif = this.NifCif.ToUpper();
            this.IsNotifying = true;
        }

        protected void SetNifCif(string nuevo)
        {
            
            // This writes the field directly, skipping both the equality check and the NifCif
            // notification.
            this.nifCif = nuevo;
        }

    }
}
