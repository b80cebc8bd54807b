/*
 * Builds a document file name from a template: Expresion holds bracketed tokens named after
 * EnumFormatoNombre values, and GetNombreDocumento swaps each known token for the matching
 * argument, then appends the record number.
 */
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Enums.Listados;



namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    public class FormatoNombreDocumentos: Entity
    {
        public FormatoNombreDocumentos()
        {
        }

        /// <summary>
        /// Codigo
        /// </summary>
        [Clonable]
        [DomainSignature]
        [DataMember]
        public int Codigo
        {
            get;
            set;
        }

        /// <summary>
        /// Descripción
        /// </summary>
        [DataMember]
        public string Descripcion
        {
            get;
            set;
        }

        /// <summary>
        /// Expresión para generar el nombre del fichero
        /// </summary>
        [DataMember]
        public string Expresion
        {
            get;
            set;
        }

        /// <summary>
        /// Every value arrives as plain text, so any date or number formatting is done by the
        /// caller before this method runs.
        /// </summary>
        public string GetNombreDocumento(
                            string numeroFicha,
                            string codigoCentro,
                            string codigoEmpresa, 
                            string nombreEmpresa,
                            string codigoCuentaCotizacion,
                            string nombreTrabajador,
                            string nifNie,
                            string codigoTrabajador,
                            string naf, 
                            string anyo, 
                            string mes, 
                            string dia,
                            string fechaAlta)
        {
            // Each value returned here is tried in turn; a token is replaced wherever it appears,
            // and values with no case in the switch leave their bracketed text unchanged.
            var formatos = Ralrolio.Core.Infraestructure.Utils.EnumExtensions.GetEnumValues<EnumFormatoNombre>();
            // Working on a local variable keeps the stored template untouched; a null Expresion
            // makes the first Replace throw.
            var expresion = this.Expresion;

            // Replacements run one after another, so an argument that itself contains the text of
            // a token handled later is replaced as well.
            foreach (var f in formatos)
            {
                switch (f)
                {
                    case EnumFormatoNombre.CodCentro:
                        // String.Replace is ordinal and case-sensitive, so only the exact text
                        // "[CodCentro]" matches; a null argument removes the token instead of
                        // inserting anything.
                        expresion = expresion.Replace("[" + f.ToString() + "]", codigoCentro);
                        break;
                    case EnumFormatoNombre.CodEmpresa:
                        expresion = expresion.Replace("[" + f.ToString() + "]", codigoEmpresa);
                        break;
                    case EnumFormatoNombre.NombreEmpresa:
                        expresion = expresion.Replace("[" + f.ToString() + "]", nombreEmpresa);
                        break;
                    case EnumFormatoNombre.CodigoCuentaCotizacion:
                        expresion = expresion.Replace("[" + f.ToString() + "]", codigoCuentaCotizacion);
                        break;
                    case EnumFormatoNombre.NombreTrabajador:
                        expresion = expresion.Replace("[" + f.ToString() + "]", nombreTrabajador);
                        break;
                    case EnumFormatoNombre.NifTrabajador:
                        expresion = expresion.Replace("[" + f.ToString() + "]", nifNie);
                        break;
                    case EnumFormatoNombre.CodTrabajador:
                        expresion = expresion.Replace("[" + f.ToString() + "]", codigoTrabajador);
                        break;
                    case EnumFormatoNombre.NAF:
                        expresion = expresion.Replace("[" + f.ToString() + "]", naf);
                        break;
                    case EnumFormatoNombre.Anyo:
                        expresion = expresion.Replace("[" + f.ToString() + "]", anyo);
                        break;
                    case EnumFormatoNombre.Mes:
                        expresion = expresion.Replace("[" + f.ToString() + "]", mes);
                        break;
                    case EnumFormatoNombre.Dia:
                        expresion = expresion.Replace("[" + f.ToString() + "]", dia);
                        break;
                    case EnumFormatoNombre.FechaAlta:
                        expresion = expresion.Replace("[" + f.ToString() + "]", fechaAlta);
                        break;
                }
            }
            // The record number is always appended after an underscore; for Expresion
            // "[CodEmpresa]-[Mes]", codigoEmpresa "12", mes "03" and numeroFicha "7" the result is
            // "12-03_7".
            expresion = expresion + "_" + numeroFicha;

            return expresion;
        }
    }
}
