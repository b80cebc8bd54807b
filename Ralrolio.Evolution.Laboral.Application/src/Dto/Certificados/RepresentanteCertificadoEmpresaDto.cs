/*
 * Holds a representative's name parts, identifier and position, with setters that notify only on
 * change. NombreCompleto is rebuilt from the three name parts on every read. Two methods normalise
 * NifCif in place. One uppercases it. The other strips its letters and appends the character
 * returned by IxroraValidator. Both assign the new value through the property with IsNotifying
 * switched off around the assignment.
 */
using System;
using System.Text.RegularExpressions;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using IxroraValidator = Ralrolio.Core.Infraestructure.Validation.DataAnnotations.Identification.NifCifValidationFunctions;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    public class RepresentanteCertificadoEmpresaDto : BaseDto
    {
        #region Atributos

        private string nombre;
        private string apellido1;
        private string apellido2;
        private string nifCif;
        private string cargo;

        #endregion

        #region Propiedades
        public string NombreCompleto
        {
            // The parts are joined with single spaces and a null part concatenates as empty. A
            // missing Apellido2 therefore leaves a trailing space, and a missing Nombre leaves a
            // leading one.
            get { return this.Nombre + " " + this.Apellido1 + " " + this.Apellido2; }
        }

        [IsRequired]
        public string Nombre
        {
            get { return nombre; }
            set
            {
                if (value != nombre)
                {
                    nombre = value;
                    this.NotifyOfPropertyChange("Nombre");
                }
            }
        }

        [IsRequired]
        public string Apellido1
        {
            get { return apellido1; }
            set
            {
                if (value != apellido1)
                {
                    apellido1 = value;
                    this.NotifyOfPropertyChange("Apellido1");
                }
            }
        }

        public string Apellido2
        {
            get { return apellido2; }
            set
            {
                if (value != apellido2)
                {
                    apellido2 = value;
                    this.NotifyOfPropertyChange("Apellido2");
                }
            }
        }

        public string NifCif
        {
            get { return nifCif; }
            set
            {
                if (value != nifCif)
                {
                    nifCif = value;
                    this.NotifyOfPropertyChange("NifCif");
                }
            }
        }

        public string Cargo
        {
            get { return cargo; }
            set
            {
                if (value != cargo)
                {
                    cargo = value;
                    this.NotifyOfPropertyChange("Cargo");
                }
            }
        }
        #endregion

        #region Metodos
        public void NifConyugeToUpper()
        {
            if (string.IsNullOrEmpty(NifCif))
            {
                return;
            }
            // The null-or-empty check above guarantees ToUpper is never called on null.
            // IsNotifying is off only for this assignment and is set back to true afterwards.
            this.IsNotifying = false;
            this.NifCif = this.NifCif.ToUpper();
            this.IsNotifying = true;
        }

        public virtual void AutocompleteNifLetter()
        {
            if (String.IsNullOrEmpty(NifCif))
                return;

            // Only uppercase X, Y or Z prefixes are skipped, and such values are left exactly as
            // entered.
            if (NifCif.StartsWith("X") || NifCif.StartsWith("Y") || NifCif.StartsWith("Z"))
                return;

            string calculatedLetter = IxroraValidator.CalculateNifCharacter(NifCif);
            // An empty calculated character also ends the method here, because every string ends
            // with the empty string.
            if (NifCif.EndsWith(calculatedLetter))
            {
                return;
            }

            string patternToCheck = "[a-zA-Z]";

            // Every ASCII letter is removed wherever it appears, and the field is written directly
            // so no notification fires. For example, with a calculated character of B, the value
            // 12A34 becomes 1234 here and 1234B below.
            this.nifCif = new Regex(patternToCheck).Replace(NifCif, string.Empty);

            if (!string.IsNullOrEmpty(calculatedLetter))
            {
                this.IsNotifying = false;
                NifCif += calculatedLetter;
                this.IsNotifying = true;
            }
        }
        #endregion
    }
}
