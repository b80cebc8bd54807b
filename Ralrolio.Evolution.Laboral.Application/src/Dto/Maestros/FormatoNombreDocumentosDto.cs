/*
 * Stores a named pattern for building document file names and expands it for one worker. Expresion
 * holds literal text mixed with bracketed tokens named after EnumFormatoNombre members.
 * GetNombreDocumento walks every member of that enum, swaps each recognised token for the matching
 * argument and then appends an underscore and the ficha number. The setters notify only on real
 * changes, and the validation attributes require a code between 1 and 999, a description and an
 * expression.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Maestros
{
    [MapFrom(typeof(Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.FormatoNombreDocumentos))]
    public class FormatoNombreDocumentosDto : BaseDto
    {
        [DataMember]
        private int codigo;

        [DataMember]
        private string descripcion;

        [DataMember]
        private string expresion;

        [IsRequired]
        [Range(1, 999)]
        public int Codigo
        {
            get { return this.codigo; }
            set
            {
                if (value != this.codigo)
                {
                    this.codigo = value;
                    this.NotifyOfPropertyChange("Codigo");
                }
            }
        }

        [IsRequired]
        public string Descripcion
        {
            get { return this.descripcion; }
            set
            {
                if (value != this.descripcion)
                {
                    this.descripcion = value;
                    this.NotifyOfPropertyChange("Descripcion");
                }
            }
        }

        [IsRequired]
        public string Expresion
        {
            get { return this.expresion; }
            set
            {
                if (value != this.expresion)
                {
                    this.expresion = value;
                    this.NotifyOfPropertyChange("Expresion");
                }
            }
        }


        /// <summary>
        /// Replaces every "[NAME]" token in Expresion, where NAME is the enum member name, then
        /// appends "_" and numeroFicha. Example: Expresion "[CodEmpresa]-[CodTrabajador]"
        /// with codigoEmpresa "12", codigoTrabajador "7" and numeroFicha "3" gives "12-7_3".
        /// </summary>
        public string GetNombreDocumento(string numeroFicha,string codigoCentro, string codigoEmpresa, string nombreEmpresa, string codigoCuentaCotizacion, string nombreTrabajador, string nifNie, string codigoTrabajador, string naf, string anyo, string mes, string dia,
                                         string fechaAlta)
        {
            // Visits every enum value, so a new enum member needs its own case below or its token
            // stays in the result.
            var enumeraciones = EnumExtensions.GetEnumValues<EnumFormatoNombre>();
            // Works on a local reference, so Expresion itself is never modified; a null Expresion
            // makes the first Replace throw.
            var expresionFinal = Expresion;
            // Replacements run in enum order over the partly expanded text, so an argument value
            // that itself contains a bracketed token for a member handled later gets replaced as
            // well.
            foreach (var enumeracion in enumeraciones)
            {
                switch (enumeracion)
                {
                    case EnumFormatoNombre.CodCentro:
                        {
                            // The token is "[" plus the member name, e.g. "[CodCentro]", matched
                            // case-sensitively; a null replacement removes the token, and an
                            // expression without the token is left unchanged.
                            expresionFinal= expresionFinal.Replace("[" + enumeracion + "]", codigoCentro);
                        }
                        break;


                    case EnumFormatoNombre.CodEmpresa:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", codigoEmpresa);
                        }
                        break;
                    case EnumFormatoNombre.NombreEmpresa:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", nombreEmpresa);
                        }
                        break;

                    case EnumFormatoNombre.CodigoCuentaCotizacion:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", codigoCuentaCotizacion);
                        }
                        break;
                    case EnumFormatoNombre.NombreTrabajador:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", nombreTrabajador);
                        }
                        break;

                    case EnumFormatoNombre.NifTrabajador:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", nifNie);
                        }
                        break;
                    case EnumFormatoNombre.CodTrabajador:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", codigoTrabajador);
                        }
                        break;
                    case EnumFormatoNombre.NAF:
                        {
                            // Slashes are stripped from the NAF before substitution, e.g.
                            // "28/1234567/89" becomes "28123456789".
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", naf.Safe().Replace("/", ""));
                        }
                        break;
                    case EnumFormatoNombre.Anyo:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", anyo);
                        }
                        break;
                    case EnumFormatoNombre.Mes:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", mes);
                        }
                        break;
                    case EnumFormatoNombre.Dia:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", dia);
                        }
                        break;
                    case EnumFormatoNombre.FechaAlta:
                        {
                            expresionFinal = expresionFinal.Replace("[" + enumeracion + "]", fechaAlta);
                        }
                        break;
                    // Enum members without a case keep their bracketed token in the output.
                    default:
                        break;
                }

            }
            // The suffix is added even when numeroFicha is null or empty, which leaves a trailing
            // underscore, e.g. "12-7_".
            expresionFinal = expresionFinal + "_" + numeroFicha;
            return expresionFinal;
        }

        public override string ToString()
        {
            // E.g. code 5, "Nóminas" and "[CodEmpresa]" give "5 - Nóminas - [CodEmpresa]".
            return string.Format("{0} - {1} - {2}", Codigo, Descripcion, Expresion);
        }

    }
}
