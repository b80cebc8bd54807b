/*
 * Builds the fixed-width text file for a Model 190 declaration in two layouts, one per regional
 * DTO type. Each layout writes a single type 1 header line and then one type 2 line for each entry
 * in Registros, in their original order. Every line is made by appending fields, each cut or
 * padded to a set width, and ends with Environment.NewLine. The public overloads accept a DTO or
 * an Id, load the Declaracion entity through RepositoryFactory and pass it to the overload that
 * takes the entity.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// DeclaracionService.
    /// </summary>
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region METODOS AUXILIARES

        /// <summary>
        /// Obtiene el fichero telemático del Modelo190 de Navarra.
        /// </summary>
        /// <param name="declaracion"></param>
        /// <returns></returns>
        private string GetFicheroTelematicoModelo190Navarra(Modelo190NavarraDto declaracion)
        {
            // Stays empty when the declaration is null, so callers get an empty string instead of
            // an exception.
            var result = string.Empty;

            if (declaracion != null)
            {
                #region Registro de Tipo 1: 
                var lineaTipo1 = string.Empty;

                // Header record. The width arguments on this line add up to 500 characters before
                // the line break. Fixed literals mark the record type (1) and the model (190).
                StringBuilder registro1 = new StringBuilder();
                registro1.Append("1");
                registro1.Append("190");
                // The year is left-padded with '0' to four characters. For example, 2023 gives
                // "2023".
                registro1.Append(declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));

                // The NIF is left-padded with '0' to nine characters, while names are trimmed and
                // right-padded with spaces to forty.
                registro1.Append(declaracion.NifCif.Safe().SubstringPadLeftSafe(9, '0'));
                registro1.Append(declaracion.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40));
                // A fixed "T" goes before the contact phone and contact name.
                registro1.Append("T");
                registro1.Append(declaracion.TelefonoPersonaContacto.Safe().SubstringPadLeftSafe(9, '0'));
                registro1.Append(declaracion.NombrePersonaContacto.Safe().Trim().SubstringPadRightSafe(40));

                registro1.Append(declaracion.Justificante.Safe().SubstringPadLeftSafe(13, '0'));
                // Complementary and substitutive are separate one-character flags, and each is a
                // space when not set. Both can be set at once, because nothing here checks that
                // they exclude each other.
                registro1.Append(declaracion.Complementaria ? "C" : " ");
                registro1.Append(declaracion.Sustitutiva ? "S" : " ");

                registro1.Append(declaracion.JustificanteDeclaracionAnterior.Safe().SubstringPadLeftSafe(13, '0'));
                // The count of recipients is left-padded to nine digits. For example, 25 gives
                // "000000025".
                registro1.Append(declaracion.TotalPerceptores.ToString().SubstringPadLeftSafe(9, '0'));
                // A negative total is shown only by this "N" flag in front of the amount. The
                // retentions total that follows has no sign flag.
                registro1.Append(declaracion.TotalPercepciones < 0 ? "N" : " ");
                registro1.Append(declaracion.TotalPercepciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0'));
                registro1.Append(declaracion.TotalRetenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0'));
                registro1.Append(declaracion.EmailPersonaContacto.Safe().SubstringPadRightSafe(50));
                // Blank filler of 262 characters, then 13 more blanks for the field named in the
                // comment below.
                registro1.Append(string.Empty.SubstringPadRightSafe(250 + 12));
                //COLEGIO DE ABOGADOS
                registro1.Append(string.Empty.SubstringPadRightSafe(13));

                //Salto de linea
                registro1.Append(Environment.NewLine);
                lineaTipo1 = registro1.ToString();
                #endregion

                #region Registro tipo 2
                // Collects one detail line per entry. An empty Registros collection gives a file
                // that holds only the header line.
                IList<string> lineasTipo2 = new List<string>();

                foreach (var r in declaracion.Registros)
                {

                    // The detail record repeats the year and the declarant NIF on every line, so
                    // each line can be read without the header.
                    StringBuilder registro2 = new StringBuilder();
                    registro2.Append("2");
                    registro2.Append("190");
                    registro2.Append(declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));
                    registro2.Append(declaracion.NifCif.Safe().SubstringPadLeftSafe(9, '0'));
                    // The recipient NIF is left-padded with '0' to nine characters.
                    registro2.Append(r.NIF.Safe().SubstringPadLeftSafe(9, '0'));

                    // A missing representative NIF becomes nine spaces, not nine zeros like the
                    // other NIF fields.
                    registro2.Append(!string.IsNullOrEmpty(r.NifRepresentante.Safe()) ? r.NifRepresentante.Safe().SubstringPadLeftSafe(9, '0') : string.Empty.SubstringPadRightSafe(9));

                    registro2.Append(r.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40));
                    // The province code and the subclave are padded on the right with '0', unlike
                    // the amount fields, which are padded on the left.
                    registro2.Append(r.CodigoProvincia.Safe().SubstringPadRightSafe(2, '0'));
                    registro2.Append(r.Clave.Safe().SubstringPadRightSafe(1));
                    registro2.Append(r.Subclave.Safe().SubstringPadRightSafe(2, '0'));
                    // Only perception and valuation get an "N" sign flag. Retentions and payments
                    // on account go straight into their 13-digit fields.
                    registro2.Append(r.Percepcion < 0 ? "N" : " ");
                    registro2.Append(r.Percepcion.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.Retenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.Valoracion < 0 ? "N" : " ");
                    registro2.Append(r.Valoracion.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.IngresoACuenta.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.IngresoACuentaRepercutido.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    // With no accrual year, four '0' characters are written, so the field width
                    // stays the same.
                    registro2.Append(r.EjercicioDevengo.HasValue ? r.EjercicioDevengo.Value.ToString().SubstringPadLeftSafe(4, '0') : string.Empty.SubstringPadLeftSafe(4, '0'));
                    // Writes "1" when the Ceuta or Melilla flag is set and "0" otherwise.
                    registro2.Append(r.CeutaOMelilla ? "1" : "0");
                    // The contract type is written with ToString and no width control, so its
                    // length depends on the value.
                    registro2.Append(r.TipoContrato.ToString());
                    // When present, the birth year is written without the pad helper, so its width
                    // is its digit count. When absent, it is four '0' characters.
                    registro2.Append(r.AnyoNacimiento.HasValue ? r.AnyoNacimiento.Value.ToString() : string.Empty.SubstringPadLeftSafe(4, '0'));
                     //DEPRECIADO: TOTAL ANTIGÜEDAD
                    registro2.Append(string.Empty.SubstringPadLeftSafe(21, '0'));

                    registro2.Append(r.TotalDescendientes.ToString().SubstringPadLeftSafe(2, '0'));

                    registro2.Append(r.ReduccionesAplicables.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.GastosDeducibles.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.PensionesCompensatorias.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));


                    registro2.Append(r.AnualidadesPorAlimentos.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    // Twenty-two blanks come between the maintenance annuities and the temporary
                    // incapacity block.
                    registro2.Append(string.Empty.SubstringPadRightSafe(22));

                    // The temporary incapacity block repeats the layout of the main amounts: a
                    // sign flag and perception, retentions, then a sign flag and valuation, and
                    // two payments on account.
                    registro2.Append(r.ILTPercepcion < 0 ? "N" : " ");
                    registro2.Append(r.ILTPercepcion.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTRetenciones.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTValoracion < 0 ? "N" : " ");
                    registro2.Append(r.ILTValoracion.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTIngresoACuenta.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTIngresoACuentaRepercutido.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));

                    // 179 blanks of trailing filler end the detail record.
                    registro2.Append(string.Empty.SubstringPadRightSafe(179));

                    //Salto de linea
                    registro2.Append(Environment.NewLine);
                    lineasTipo2.Add(registro2.ToString());
                }
                #endregion

                // The header is written first and the detail lines follow it, each already ending
                // with its own line break.
                StringBuilder registroSalida = new StringBuilder();

                registroSalida.Append(lineaTipo1);
                foreach (var linea in lineasTipo2)
                    registroSalida.Append(linea);

                result = registroSalida.ToString();
            }
            
            // Returns an empty string for a null declaration. Otherwise it returns the header and
            // detail lines joined together.
            return result;
        }

        /// <summary>
        /// Obtiene el fichero telemático.
        /// </summary>
        /// <param name="declaracion"></param>
        /// <returns></returns>
        private string GetFicheroTelematicoModelo190Guipuzcoa(Modelo190GuipuzcoaDto declaracion)
        {
            // Same null rule as the Navarra layout: a null declaration yields an empty string.
            var result = string.Empty;

            if (declaracion != null)
            {
                #region Registro de Tipo 1: 
                var lineaTipo1 = string.Empty;

                // The header is built field by field exactly like the Navarra header, with the
                // same widths and flags.
                StringBuilder registro1 = new StringBuilder();
                registro1.Append("1");
                registro1.Append("190");
                registro1.Append(declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));

                registro1.Append(declaracion.NifCif.Safe().SubstringPadLeftSafe(9, '0'));
                registro1.Append(declaracion.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40));
                registro1.Append("T");
                registro1.Append(declaracion.TelefonoPersonaContacto.Safe().SubstringPadLeftSafe(9, '0'));
                registro1.Append(declaracion.NombrePersonaContacto.Safe().Trim().SubstringPadRightSafe(40));

                registro1.Append(declaracion.Justificante.Safe().SubstringPadLeftSafe(13, '0'));
                registro1.Append(declaracion.Complementaria ? "C" : " ");
                registro1.Append(declaracion.Sustitutiva ? "S" : " ");

                registro1.Append(declaracion.JustificanteDeclaracionAnterior.Safe().SubstringPadLeftSafe(13, '0'));
                registro1.Append(declaracion.TotalPerceptores.ToString().SubstringPadLeftSafe(9, '0'));
                registro1.Append(declaracion.TotalPercepciones < 0 ? "N" : " ");
                registro1.Append(declaracion.TotalPercepciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0'));
                registro1.Append(declaracion.TotalRetenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0'));
                registro1.Append(declaracion.EmailPersonaContacto.Safe().SubstringPadRightSafe(50));
                registro1.Append(string.Empty.SubstringPadRightSafe(250 + 12));
                //COLEGIO DE ABOGADOS
                registro1.Append(string.Empty.SubstringPadRightSafe(13));

                //Salto de linea
                registro1.Append(Environment.NewLine);
                lineaTipo1 = registro1.ToString();
                #endregion

                #region Registro tipo 2
                IList<string> lineasTipo2 = new List<string>();

                // The detail record matches the Navarra layout up to the accrual year, then places
                // later fields differently.
                foreach (var r in declaracion.Registros)
                {

                    StringBuilder registro2 = new StringBuilder();
                    registro2.Append("2");
                    registro2.Append("190");
                    registro2.Append(declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));
                    registro2.Append(declaracion.NifCif.Safe().SubstringPadLeftSafe(9, '0'));
                    registro2.Append(r.NIF.Safe().SubstringPadLeftSafe(9, '0'));

                    registro2.Append(!string.IsNullOrEmpty(r.NifRepresentante.Safe()) ? r.NifRepresentante.Safe().SubstringPadLeftSafe(9, '0') : string.Empty.SubstringPadRightSafe(9));

                    registro2.Append(r.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40));
                    registro2.Append(r.CodigoProvincia.Safe().SubstringPadRightSafe(2, '0'));
                    registro2.Append(r.Clave.Safe().SubstringPadRightSafe(1));
                    registro2.Append(r.Subclave.Safe().SubstringPadRightSafe(2, '0'));
                    registro2.Append(r.Percepcion < 0 ? "N" : " ");
                    registro2.Append(r.Percepcion.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.Retenciones.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.Valoracion < 0 ? "N" : " ");
                    registro2.Append(r.Valoracion.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.IngresoACuenta.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.IngresoACuentaRepercutido.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    // A missing accrual year becomes four '0' characters, as in the Navarra
                    // layout.
                    registro2.Append(r.EjercicioDevengo.HasValue ? r.EjercicioDevengo.Value.ToString().SubstringPadLeftSafe(4, '0') : string.Empty.SubstringPadLeftSafe(4, '0'));

                    //TURISMO ACTIVO
                    registro2.Append(string.Empty.SubstringPadRightSafe(15));

                    // The disability value and the contract type are appended as they are, with no
                    // width control, so their lengths come from their values.
                    registro2.Append(r.Discapacidad);
                    registro2.Append(r.TipoContrato.ToString());
                    // In this layout there is no Ceuta or Melilla flag and no birth year. Two
                    // blanks stand in their area.
                    registro2.Append(string.Empty.SubstringPadRightSafe(2));

                    registro2.Append(r.ReduccionesAplicables.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.GastosDeducibles.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.PensionesCompensatorias.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0'));

                    // Seventeen blanks come before the descendants count, which in this layout
                    // follows the deductible expenses and compensatory pensions.
                    registro2.Append(string.Empty.SubstringPadRightSafe(17));

                    // The descendants count is left-padded to two digits, followed by 26 blanks.
                    // There is no maintenance annuities field here.
                    registro2.Append(r.TotalDescendientes.ToString().SubstringPadLeftSafe(2, '0'));
                    registro2.Append(string.Empty.SubstringPadRightSafe(26));
                    
                    // The temporary incapacity block matches the Navarra one: "N" flags only on
                    // perception and valuation, with 13-digit amounts.
                    registro2.Append(r.ILTPercepcion < 0 ? "N" : " ");
                    registro2.Append(r.ILTPercepcion.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTRetenciones.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTValoracion < 0 ? "N" : " ");
                    registro2.Append(r.ILTValoracion.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTIngresoACuenta.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));
                    registro2.Append(r.ILTIngresoACuentaRepercutido.ObtenerValorDeDecimal().ToString().SubstringPadLeftSafe(13, '0'));

                    // The same 179 blanks of trailing filler as in the Navarra detail record.
                    registro2.Append(string.Empty.SubstringPadRightSafe(179));

                    //Salto de linea
                    registro2.Append(Environment.NewLine);
                    lineasTipo2.Add(registro2.ToString());
                }
                #endregion

                StringBuilder registroSalida = new StringBuilder();

                registroSalida.Append(lineaTipo1);
                foreach (var linea in lineasTipo2)
                    registroSalida.Append(linea);

                // The header comes first, then each detail line in Registros order.
                result = registroSalida.ToString();
            }
            
            return result;
        }
        #endregion

        #region IDeclaracionService

        /// <summary>
        /// Obtiene el fichero telemático para el Modelo 190.
        /// </summary>
        /// <param name="declaracionDto"></param>
        /// <returns></returns>
        public string GetFicheroTelematico(DeclaracionDto declaracionDto)
        {
            // Only the Id of the DTO is used. The file reflects the stored declaration, not any
            // other values held in the DTO.
            return this.GetFicheroTelematico(declaracionDto.Id);
        }

        /// <summary>
        /// Obtiene el fichero telemático para el Modelo 190.
        /// </summary>
        /// <param name="declaracionId"></param>
        /// <returns></returns>
        public string GetFicheroTelematico(int declaracionId)
        {
            // Loads the stored entity by Id through RepositoryFactory, then builds the file with
            // the overload that takes a Declaracion.
            var declaracion = this.RepositoryFactory.GetById<Declaracion>(declaracionId);
            return this.GetFicheroTelematico(declaracion);

        }
        #endregion
    }
}
