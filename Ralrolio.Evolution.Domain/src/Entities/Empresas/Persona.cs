/*
 * Abstract base holding a name, two surnames and an identifier, from which it builds display
 * strings and a coarse classification of the identifier's format. Derived types such as
 * RepresentanteComercial supply the Validate overrides.
 */
using System;

using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;

using Ralrolio.Evolution.Domain.Entities.Maestros;
using System.Text.RegularExpressions;

namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    public abstract class Persona : ValidatableEntity
    {
        #region Members

        private string _nombre;
        private string _nifCif;
        private string _nombrePersona;
        private string _apellido;
        private string _segundoApellido;

        #endregion

        #region Constructor

        protected internal Persona() { }
        #endregion

        #region Properties

        public string Nombre
        {
            get { return _nombre; }
            set { _nombre = value; }
        }

        public string NifCif
        {
            get { return _nifCif; }
            set { _nifCif = value; }
        }

        public string NombrePersona
        {
            get { return _nombrePersona; }
            set { _nombrePersona = value; }
        }

        public string Apellido
        {
            get { return _apellido; }
            set { _apellido = value; }
        }

        public string SegundoApellido
        {
            get { return _segundoApellido; }
            set { _segundoApellido = value; }
        }

        public String NombreCompleto
        {
            get
            {
                // Joins name, first and second surname with single spaces, trims, then turns
                // double spaces into single ones: "Ana", "", "Ruiz" gives "Ana  Ruiz" and then
                // "Ana Ruiz". Unlike GetApellidosNombre, the second surname is not trimmed before
                // joining.
                return string.Format("{0} {1} {2}", _nombre.Safe().Trim(), _apellido.Safe().Trim(), _segundoApellido.Safe()).Trim().Trim().Replace("  ", " ");
            }
        }

        public string GetApellidosNombre()
        {
            // Surnames come first: name "Ana", surnames "Gil" and "Ruiz" yield "Gil Ruiz Ana".
            return string.Format("{0} {1} {2}", _apellido.Safe().Trim(), _segundoApellido.Safe().Trim(), _nombre.Safe().Trim()).Trim().Replace("  ", " ");
        }
        #endregion

        #region Conveniences

        public string GetTipoIdentificacion()
        {
            // Patterns are tried in order, so a value matching both returns "1". The first matches
            // text that starts with 1–8 digits and a listed letter, or that ends with K, L or M,
            // then 1–7 digits and a letter; "12345678Z" returns "1".
            if (Regex.IsMatch(_nifCif.Safe(), "^[0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[KLM][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
            {
                return "1";
            }
            else if (Regex.IsMatch(_nifCif.Safe(), "[X][0-9]{1,8}[TRWAGMYFPDXBNJZSQVHLCKE]|[XYZ][0-9]{1,7}[TRWAGMYFPDXBNJZSQVHLCKE]$"))
            {
                // Reached only when the first pattern fails: X with 1–8 digits and a letter
                // anywhere, or X, Y or Z with 1–7 digits and a letter at the end, as in
                // "X1234567L".
                return "6";
            }
            else
            {
                // Any value matching neither pattern gets "9".
                return "9";
            }
        }
        #endregion
    }
}
