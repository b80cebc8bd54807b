/*
 * Builds an AFI affiliation message as text and writes it to a new file in the authorised user's
 * AFI folder. CrearFicheroMovimientoAfiliacion composes a header, then one line for each non-null
 * record of each movement and of each of its worker entries, then a footer. The footer's counters
 * come from tallies kept while the body is built. After accents are stripped and the text is
 * written, every movement is set to Enviado and saved through the injected service, and the file's
 * full path is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public class MovimientoAfiliacionHelper
    {

        /// <summary>
        /// The injected service is used only to persist the Enviado state after a successful write.
        /// </summary>
        private IMovimientoAfiliacionService MovimientoAfiliacionService { get; set; }

        public MovimientoAfiliacionHelper(IMovimientoAfiliacionService movimientoAfiliacionService)
        {
            MovimientoAfiliacionService = movimientoAfiliacionService;
        }

        /// <summary>
        /// Every movement in the list is marked as sent once the content has been written to the
        /// file.
        /// </summary>
        public string CrearFicheroMovimientoAfiliacion(IList<AFIDto> movimientos, string winSuitVersion, AutorizadoSistemaRedDto autorizado)
        {

            string contenido = string.Empty;
            // lineas counts every emitted line, the header included. numeroTrabajadores counts
            // movements that carry a company identifier, not worker entries.
            int numeroTrabajadores = 0;
            int lineas = 0;
            // Date and time are formatted as yyyy, MM, dd, HH and mm, and the same strings are
            // reused in both header and footer.
            string year = DateTime.Now.ToString("yyyy");
            string month = DateTime.Now.ToString("MM");
            string day = DateTime.Now.ToString("dd");
            string hh = DateTime.Now.ToString("HH");
            string mi = DateTime.Now.ToString("mm");

            // The file name comes from FileHelper for the AFI folder. The external reference
            // derived from the full path appears in both header and footer so the two match.
            string fileName = FileHelper.GenerarFileName(autorizado.DirectorioFicherosAfi, "AFI", "afi");
            string fullFileName = Path.Combine(autorizado.DirectorioFicherosAfi, fileName);
            string referencia = FileHelper.GetReferenciaExterna(fullFileName);

            #region CABECERA

            contenido += "ETI";
            contenido += "AFI9";
            contenido += "7";
            // The version block is W0 followed by a two-character and a one-character segment
            // taken from winSuitVersion. PadRight fills short segments with X, so a first segment
            // of "1" is written as W01X.
            contenido += "W0" + winSuitVersion.Safe().SubstringSafe(0, 2).PadRight(2, 'X');
            contenido += winSuitVersion.Safe().SubstringSafe(2, 1).PadRight(1, 'X');

            // The authorisation key is left-padded with zeros to eight characters, so 1234 becomes
            // 00001234. A longer key is not truncated and lengthens the line instead.
            contenido += autorizado.ClaveAutorizacion.PadLeft(8, '0');
            contenido += string.Empty.PadRight(8);
            contenido += year + month + day;
            contenido += hh + mi;

            contenido += referencia;

            contenido += "AFI";
            contenido += "N"; //Informador
            contenido += string.Empty.PadRight(1);
            // The header's counter fields stay blank or zero; the real counts appear only in the
            // footer.
            contenido += string.Empty.PadLeft(14, '0');
            contenido += string.Empty.PadRight(1);
            contenido += string.Empty.PadRight(1);

            // The header counts as the first line. It ends with a newline, while the footer below
            // does not.
            ++lineas;

            contenido += Environment.NewLine;

            #endregion

            #region CUERPO

            // A null list throws here before any file is written. An empty list yields only a
            // header and a footer, and the footer then reports 00000 workers and 00000002 lines.
            foreach (var mov in movimientos)
            {
                #region DATOS RELACION

                // A movement adds to the worker count only when it carries IdentificadorEmpresa.
                // Each non-null record is written through ToString and adds one to lineas.
                if (mov.IdentificadorEmpresa != null)
                {
                    contenido += mov.IdentificadorEmpresa.ToString();
                    contenido += Environment.NewLine;

                    ++lineas;
                    ++numeroTrabajadores;
                }

                if (mov.RazonSocial != null)
                {
                    contenido += mov.RazonSocial.ToString();
                    contenido += Environment.NewLine;

                    ++lineas;
                }

                if (mov.ExplotacionClaves != null)
                {
                    contenido += mov.ExplotacionClaves.ToString();
                    contenido += Environment.NewLine;

                    ++lineas;
                }

                if (mov.FechasControlEmpresa != null)
                {
                    contenido += mov.FechasControlEmpresa.ToString();
                    contenido += Environment.NewLine;

                    ++lineas;
                }

                if (mov.PeculiaridadesSolicitadas != null)
                {
                    contenido += mov.PeculiaridadesSolicitadas.ToString();
                    contenido += Environment.NewLine;

                    ++lineas;
                }

                #endregion

                #region DATOS AFILIACION TRABAJADOR/A

                // Worker records follow their movement's company records in a fixed order, and
                // null records are skipped without leaving a blank line.
                if (mov.DatosTrabajadores != null && mov.DatosTrabajadores.Count > 0)
                {
                    foreach (var datostrabajador in mov.DatosTrabajadores)
                    {
                        if (datostrabajador.Trabajador != null)
                        {
                            contenido += datostrabajador.Trabajador.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.ApellidosNombre != null)
                        {
                            contenido += datostrabajador.ApellidosNombre.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.Domicilio != null)
                        {
                            contenido += datostrabajador.Domicilio.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.LocalidadDomicilio != null)
                        {
                            contenido += datostrabajador.LocalidadDomicilio.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.FechasAltaBaja != null)
                        {
                            contenido += datostrabajador.FechasAltaBaja.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.DatosAsociadosMovimiento != null)
                        {
                            contenido += datostrabajador.DatosAsociadosMovimiento.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.OtrosDatosLaborables != null)
                        {
                            contenido += datostrabajador.OtrosDatosLaborables.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.OtrosDatos != null)
                        {
                            contenido += datostrabajador.OtrosDatos.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.DatosSubcontratacionCesion != null)
                        {
                            contenido += datostrabajador.DatosSubcontratacionCesion.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.DatosRegimenEspecialAgrario != null)
                        {
                            contenido += datostrabajador.DatosRegimenEspecialAgrario.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                        if (datostrabajador.FechasControlTrabajadores != null)
                        {
                            contenido += datostrabajador.FechasControlTrabajadores.ToString();
                            contenido += Environment.NewLine;

                            ++lineas;
                        }

                    }
                }

                #endregion

            }

            #endregion

            #region FOOTER

            contenido += "ETF";
            contenido += "AFI9";
            contenido += "7";
            contenido += "W0" + winSuitVersion.Safe().SubstringSafe(0, 2).PadRight(2, 'X');
            contenido += winSuitVersion.Safe().SubstringSafe(2, 1).PadRight(1, 'X');

            contenido += autorizado.ClaveAutorizacion.PadLeft(8, '0');
            contenido += string.Empty.PadRight(8);
            contenido += year + month + day;
            contenido += hh + mi;

            contenido += referencia;

            contenido += "AFI";
            contenido += "N"; //Informador

            contenido += string.Empty.PadRight(1);
            // The worker count is padded to five digits and the line count to eight, and lineas +
            // 1 includes this footer. Example: a header, one movement with IdentificadorEmpresa
            // and RazonSocial, and one worker with Trabajador give lineas 4, so the footer writes
            // 00001 and 00000005.
            contenido += numeroTrabajadores.ToString().PadLeft(5, '0');
            contenido += (lineas + 1).ToString().PadLeft(8, '0');
            contenido += string.Empty.PadRight(3);

            #endregion

            StreamWriter swFicheroMensaje = null;
            bool escrito = false;
            try
            {
                // Accents are removed from the whole text, header and footer included, before it
                // is written.
                contenido = contenido.RemoveAccents();

                // StreamWriter(path) overwrites any existing file at that path and writes UTF-8.
                swFicheroMensaje = new StreamWriter(fullFileName);
                swFicheroMensaje.Write(contenido);
                escrito = true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closing flushes the text and releases the file whether or not the write
                // succeeded.
                if(swFicheroMensaje != null)
                {
                    swFicheroMensaje.Close();
                }

                // Runs in the finally block, but status is only saved as sent when the write
                // succeeded.
                if (escrito)
                {
                    // Movements are updated one at a time. If SaveOrUpdate fails part-way, the
                    // earlier movements stay saved as Enviado and the exception leaves the method
                    // from the finally block.
                    foreach (var mov in movimientos)
                    {
                        mov.Estado = EstadoEnum.Enviado;
                        MovimientoAfiliacionService.SaveOrUpdate(mov);
                    }
                }

            }


            // The returned path is the one written, combined from DirectorioFicherosAfi and the
            // generated name.
            return fullFileName;
        }

    }
}
