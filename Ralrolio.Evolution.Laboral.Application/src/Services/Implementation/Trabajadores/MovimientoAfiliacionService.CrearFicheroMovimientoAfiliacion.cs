/*
 * Builds an AFI text file from a list of AFIDto movements, writes it to the authorised user's AFI
 * directory and then marks the movements as processed; a second method fetches the last stored AFI
 * record. CrearFicheroMovimientoAfiliacion assembles one string in memory. It starts with an
 * opening record beginning with ETI. Then, in a fixed order, it appends each non-null field of
 * every movement and of each of its workers, each followed by a line break. It ends with a closing
 * record beginning with ETF that carries the running counts. Accents are stripped from the whole
 * text before writing, and entities are saved through RepositoryFactory only after the write
 * succeeds.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Application; 
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using System.IO;
using Ralrolio.Core.Infraestructure.Utils;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class MovimientoAfiliacionService : BaseService<AFI, AFIDto>, Interfaces.Trabajadores.IMovimientoAfiliacionService
    {

        #region AFI

        /// <summary>
        /// Returns the full path of the written file. autorizado and its ClaveAutorizacion are
        /// dereferenced directly. movimientos is enumerated twice, once to build the text and once
        /// to save, and it may be empty, in which case the file holds only the opening and closing
        /// records.
        /// </summary>
        public string CrearFicheroMovimientoAfiliacion(IList<AFIDto> movimientos, string winSuitVersion, AutorizadoSistemaRedDto autorizado)
        {
            string resultado = string.Empty;
            // Starts at zero and is incremented once for the opening record and once for every
            // field line appended below, at both company and worker level; the closing record
            // writes it plus one so that the closing record is counted as well.
            int nCaracteresCabeceraEmpresaColectivo = 0;
            // Advanced only for IdentificadorEmpresa lines, so it equals the number of movements
            // with a company identifier.
            int nCaracteresCabeceraNormal = 0;

            // These parts are captured here and reused unchanged in both the opening and closing
            // records, so both carry the same date and time text.
            string anyo = DateTime.Now.ToString("yyyy");
            string mes = DateTime.Now.ToString("MM");
            string dia = DateTime.Now.ToString("dd");
            string hora = DateTime.Now.ToString("HH");
            string minuto = DateTime.Now.ToString("mm");

            string fileName = FileHelper.GenerarFileName(autorizado.DirectorioFicherosAfi, "AFI", "afi");

            string ficheroFinal = Path.Combine(autorizado.DirectorioFicherosAfi, fileName);

            // Derived from the final path and written into both records, so it depends on
            // ficheroFinal already being fixed.
            string referenciaExterna = FileHelper.GetReferenciaExterna(ficheroFinal);
            //cabecera tarjeta
            resultado += "ETI";//CABECERA DEL DOCUMENTO
            resultado += "AFI9";//TIPO DE REGISTRO
            resultado += "1";//NUMERO DE REGISTRO
            //codigo winsuite
            resultado += "WS" + StringExtensions.SubstringSafe(StringExtensions.Safe(winSuitVersion), 0, 2).PadRight(2, 'X');
            // For a version value of "123" the two calls produce "WS12" and "3"; PadRight fills
            // any missing characters with X.
            resultado += StringExtensions.SubstringSafe(StringExtensions.Safe(winSuitVersion), 2, 1).PadRight(1, 'X');
            // PadLeft only widens: "123" becomes "00000123", while a key longer than eight
            // characters is written whole and shifts every later column.
            resultado += autorizado.ClaveAutorizacion.PadLeft(8, '0');
            // Written with at least three digits, e.g. 7 becomes "007".
            resultado += GestionLicenciaHelper.GetProveedorNominas().ToString().PadLeft(3, '0');
            resultado += string.Empty.PadRight(5);
            resultado += anyo + mes + dia;
            resultado += hora + minuto;
            resultado += referenciaExterna;
            resultado += "AFI";
            resultado += "N";
            resultado += string.Empty.PadRight(1);
            // The trailing fields here take 17 characters (one blank, fourteen zeros, two blanks),
            // matching the 17 taken by the closing record's blank, two counters and three blanks.
            resultado += string.Empty.PadLeft(14, '0');
            resultado += string.Empty.PadRight(1);
            resultado += string.Empty.PadRight(1);
            nCaracteresCabeceraEmpresaColectivo++;
            resultado += Environment.NewLine;

            // A null field is skipped entirely and leaves the counters unchanged, but an empty
            // string still produces an empty line and is counted.
            foreach (var movimiento in movimientos)
            {
                //CABECERA EMPRESAS/COLECTIVOS
                //Identificador de empresa
                if (movimiento.IdentificadorEmpresa != null)
                {
                    resultado += movimiento.IdentificadorEmpresa;
                    resultado += Environment.NewLine;
                    nCaracteresCabeceraEmpresaColectivo++;
                    // This is the only field that also advances nCaracteresCabeceraNormal.
                    nCaracteresCabeceraNormal++;
                }
                //Razon social
                if (movimiento.RazonSocial != null)
                {
                    resultado += movimiento.RazonSocial;
                    resultado += Environment.NewLine;
                    nCaracteresCabeceraEmpresaColectivo++;
                }
                //explotacion claves
                if (movimiento.ExplotacionClaves != null)
                {
                    resultado += movimiento.ExplotacionClaves;
                    resultado += Environment.NewLine;
                    nCaracteresCabeceraEmpresaColectivo++;
                }
                //fechas control empresa
                if (movimiento.FechasControlEmpresa != null)
                {
                    resultado += movimiento.FechasControlEmpresa;
                    resultado += Environment.NewLine;
                    nCaracteresCabeceraEmpresaColectivo++;
                }
                //Peculiaridades solicitadas al afiliado (peculiaridades que se aplican a todos los trabajadores de una empresa)
                if (movimiento.PeculiaridadesSolicitadas != null)
                {
                    resultado += movimiento.PeculiaridadesSolicitadas;
                    resultado += Environment.NewLine;
                    nCaracteresCabeceraEmpresaColectivo++;
                }
                //DATOS TRABAJADORES
                if (movimiento.DatosTrabajadores != null && movimiento.DatosTrabajadores.Count > 0)
                {
                    // Each worker's fields follow the same rule in the order below, after all
                    // company-level fields of the same movement.
                    foreach (var detalle in movimiento.DatosTrabajadores)
                    {
                        //trabajador
                        if (detalle.Trabajador != null)
                        {
                            resultado += detalle.Trabajador;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //apellidos nombre
                        if (detalle.ApellidosNombre != null)
                        {
                            resultado += detalle.ApellidosNombre;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Domicilio
                        if (detalle.Domicilio != null)
                        {
                            resultado += detalle.Domicilio;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //LocalidadDomicilio
                        if (detalle.LocalidadDomicilio != null)
                        {
                            resultado += detalle.LocalidadDomicilio;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Fechas alta baja
                        if (detalle.FechasAltaBaja != null)
                        {
                            resultado += detalle.FechasAltaBaja;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Datos asociados al movimiento
                        if (detalle.DatosAsociadosMovimiento != null)
                        {
                            resultado += detalle.DatosAsociadosMovimiento;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //OTROS DATOS
                        if (detalle.OtrosDatos != null)
                        {
                            resultado += detalle.OtrosDatos;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Datos subcontratacion/cesion
                        if (detalle.DatosSubcontratacionCesion != null)
                        {
                            resultado += detalle.DatosSubcontratacionCesion;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Datos regimen especial agrario
                        if (detalle.DatosRegimenEspecialAgrario != null)
                        {
                            resultado += detalle.DatosRegimenEspecialAgrario;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                        //Fechas de control
                        if (detalle.FechasControlTrabajadores != null)
                        {
                            resultado += detalle.FechasControlTrabajadores;
                            resultado += Environment.NewLine;
                            nCaracteresCabeceraEmpresaColectivo++;
                        }
                    }

                }

            }
            //Cabecera cierre (tarjeta)
            resultado += "ETF";
            resultado += "AFI9";//TIPO DE REGISTRO
            resultado += "1";//NUMERO DE REGISTRO
            //codigo winsuite
            resultado += "WS" + StringExtensions.SubstringSafe(StringExtensions.Safe(winSuitVersion), 0, 2).PadRight(2, 'X');
            resultado += StringExtensions.SubstringSafe(StringExtensions.Safe(winSuitVersion), 2, 1).PadRight(1, 'X');
            resultado += autorizado.ClaveAutorizacion.PadLeft(8, '0');
            // Eight blanks take the place of the opening record's three-digit provider number and
            // five blanks, so the date, time and reference fields that follow stay in the same
            // columns.
            resultado += string.Empty.PadRight(8);
            resultado += anyo + mes + dia;
            resultado += hora + minuto;
            resultado += referenciaExterna;
            resultado += "AFI";
            resultado += "N";
            resultado += string.Empty.PadRight(1);
            // Five-digit count of movements that wrote an IdentificadorEmpresa line.
            resultado += nCaracteresCabeceraNormal.ToString().PadLeft(5, '0');
            // Example: one movement with IdentificadorEmpresa and RazonSocial and one worker with
            // only Trabajador leaves the counter at 1 + 2 + 1 = 4, so "00000005" is written here
            // and the field before it is "00001".
            resultado += (nCaracteresCabeceraEmpresaColectivo + 1).ToString().PadLeft(8, '0');
            // No line break follows the closing record, so the file ends on it.
            resultado += string.Empty.PadRight(3);

            StreamWriter f = null;
            bool escrito = false;
            try
            {
                // Accents are removed from the full text, including both records, just before
                // writing.
                resultado = resultado.RemoveAccents();
                // The StreamWriter(string) constructor creates the file, or overwrites an existing
                // file at that path.
                f = new StreamWriter(ficheroFinal);
                f.Write(resultado);
                // Set only after Write returns, so the finally block can tell a completed write
                // from one that threw.
                escrito = true;
            }
            catch (Exception ex)
            {                
                // The exception reaches the caller after the finally block has closed the writer.
                throw ex;
            }
            finally
            {
                // This block runs whether or not writing succeeded; movements are marked
                // ProcesadoCorrectamente and saved only when the file was written.
                if (f != null)
                    f.Close();
                if (escrito)
                    foreach (var item in movimientos)
                    {
                        // Each DTO's state is changed in place before it is converted with
                        // EntityFromDto and stored, so the caller's list also shows the new state.
                        item.Estado = EstadoEnum.ProcesadoCorrectamente;
                        var movDto = EntityFromDto(item);
                        RepositoryFactory.SaveOrUpdate<AFI>(movDto);
                    }
            }

            // The same path was used to derive the external reference written into both records.
            return ficheroFinal;
        }

        /// <summary>
        /// Returns null when there are no AFI records; otherwise it projects the last record, in
        /// the order GetAll yields them, to AFIDto through TypeAdapter.
        /// </summary>
        public AFIDto GetLastMovimientoAfiliacion()
        {

            // All records are loaded into a list before LastOrDefault picks the final one.
            var lastMov = RepositoryFactory.GetAll<AFI>().ToList().LastOrDefault();
            AFIDto lastMovDto = null;
            if (lastMov != null)
            {

                lastMovDto = lastMov.ProjectedAs<AFIDto>(TypeAdapter);
            }
            return lastMovDto;
        }

        #endregion
       
    }
}
