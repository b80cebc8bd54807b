/*
 * Processes a NetContrata reply object after submission and returns its error text, or null when
 * none of the checked result fields reports a failure. The public entry point picks a handler by
 * the reply's runtime type. Each handler treats a result code of Item1 as failure: it builds the
 * error text and, if showMessage is set, shows it in an error box. On success a handler may decode
 * a base64 document into a PDF file, show a notification, open that file and archive the reply as
 * XML through NetContrataManager.WriteResponse. A successful contract registration also stores its
 * returned identifier on a worker record through a service taken from the container.
 */
using System;
using Ralrolio.Evolution.Laboral.Application.Helpers;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.XML.NetContrata;
using Ralrolio.Core.Presentation.Helpers;
using Ralrolio.Evolution.Application.Helpers;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;

namespace Ralrolio.Evolution.Laboral.Application.Services.Helpers {
    /// <summary>
    /// Holds no state of its own; every call works only from its arguments and the service resolved
    /// on demand.
    /// </summary>
    public static class ManagmentResponseNetContrata {

        #region Service

        /// <summary>
        /// Resolved from the container on every access, with no caching. Only
        /// ActualizarIdentificador uses it.
        /// </summary>
        static ITrabajadorService TrabajadorService { get { return ContainerBootstrapper.Resolve<ITrabajadorService>(); } }

        #endregion

        /// <summary>
        /// filePath and fichaId are passed on only for RESPUESTA_CONTRATA replies. showMessage
        /// controls message boxes, notifications and opening files, but XML archiving runs either
        /// way. A reply of any other type returns null with no side effects.
        /// </summary>
        public static string ManagmentResponse(RespuestaNetContrata respuesta, string filePath = null, bool showMessage = true, int? fichaId = null) {

            string errores = null;

            if (respuesta is RESPUESTA_CONTRATA)
                errores = ManagmentResponseContrata(respuesta, filePath, showMessage, fichaId);
            else if (respuesta is RESPUESTA_CERTIFICA2)
                errores = ManagmentResponseCertifica(respuesta, showMessage);

            // This test is separate from the chain above, so if it matches, its result replaces
            // whatever an earlier handler returned.
            if (respuesta is DATOS)
                errores = ManagmentResponseSistemaRed(respuesta, showMessage);

            return errores;
        }

        /// <summary>
        /// Handles a DATOS reply. On failure it returns the operation message; on success it may
        /// write one PDF and always archives the reply.
        /// </summary>
        static string ManagmentResponseSistemaRed(RespuestaNetContrata respuesta, bool showMessage) {

            string errores = null;

            DATOS _respuesta = respuesta as DATOS;

            if (_respuesta != null) {
                // A result of Item1 is the failure case; the service's own message becomes the
                // returned error text. Nothing is written or archived on this path.
                if (_respuesta.OPERACION.resultado == RESPUESTA_SISTEMARED_RESULTADO.Item1) {
                    errores = _respuesta.OPERACION.mensaje;
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    string filePath = string.Empty;

                    // A PDF file is written only when one of the two base64 fields has content,
                    // and pdf is preferred over pdfIDC. Only one file is ever created.
                    if (!string.IsNullOrEmpty(_respuesta.OPERACION.pdf) || !string.IsNullOrEmpty(_respuesta.OPERACION.pdfIDC)) {
                        // The name comes from the local time in ddMMyyyyhhmmss format. Because
                        // "hh" is the 12-hour hour, 14:05:09 gives the time part "020509".
                        filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SistemaRED_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                        // filePath takes the helper's return value, so the path opened later is
                        // the one the helper reports, not necessarily the one built above.
                        if (!string.IsNullOrEmpty(_respuesta.OPERACION.pdf))
                            filePath = PdfHelper.CreateFileFromBase64String(_respuesta.OPERACION.pdf, filePath);
                        else if (!string.IsNullOrEmpty(_respuesta.OPERACION.pdfIDC))
                            filePath = PdfHelper.CreateFileFromBase64String(_respuesta.OPERACION.pdfIDC, filePath);
                    }

                    // When showMessage is false, the PDF is still written but never opened.
                    if (showMessage) {
                        string message = string.Format("Generado correctamente");
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);

                        // Process.Start only runs when the file exists, so a failed or skipped
                        // decode leaves nothing to open.
                        if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
                            System.Diagnostics.Process.Start(filePath);
                        }
                    }

                    // Archiving runs on every successful reply, whether or not a PDF was produced.
                    string fileName = string.Format("{0}_{1}.xml", "SISTEMA_RED", DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<DATOS>(fileName, _respuesta);
                }
            }

            return errores;
        }

        /// <summary>
        /// Handles a RESPUESTA_CERTIFICA2 reply. The operation block and the worker block are both
        /// checked, and the worker block decides between showing a table, writing a document or
        /// only archiving.
        /// </summary>
        static string ManagmentResponseCertifica(RespuestaNetContrata respuesta, bool showMessage) {

            string errores = null;

            RESPUESTA_CERTIFICA2 _respuesta = respuesta as RESPUESTA_CERTIFICA2;

            if (_respuesta != null) {

                // OPERACION and DATOS_TRABAJADOR are checked independently. If both report
                // failure, two error boxes can appear, and the worker error text replaces the
                // operation text in the return value.
                if (_respuesta.OPERACION != null) {
                    if (_respuesta.OPERACION.resultado == RESPUESTA_SISTEMARED_RESULTADO.Item1) {
                        errores = _respuesta.OPERACION.mensaje;

                        if (showMessage) {
                            DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                        }
                    }
                }

                if (_respuesta.DATOS_TRABAJADOR != null) {
                    if (_respuesta.DATOS_TRABAJADOR.RESULTADO == RESPUESTA_CERTIFICA_RESULTADO.Item1) {
                        // The error text is the worker's DNI followed by a newline and the single
                        // ERROR value.
                        errores = _respuesta.DATOS_TRABAJADOR.DNITRABA + Environment.NewLine + _respuesta.DATOS_TRABAJADOR.ERRORES.ERROR;
                        if (showMessage) {
                            DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                        }
                    }
                    else {
                        // A reply carrying a table is only displayed. No file is written and no
                        // XML is archived on this branch.
                        if (_respuesta.DATOS_TRABAJADOR.TABLA != null) {
                            if (showMessage) {
                                DisplayMessagesHelper.ShowMessageBox("CERTIFICA", _respuesta.DATOS_TRABAJADOR.GetRegistrosTabla());
                            }
                        }
                        else {
                            // Any of the three base64 fields leads to writing a PDF and opening
                            // it; with none of them, the else branch below only notifies and
                            // archives.
                            if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.PDF) || !string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO1) || !string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO2)) {

                                string filePath = string.Empty;

                                // DOCUMENTO1 wins over DOCUMENTO2, and either wins over PDF, so at
                                // most one document is decoded even when several are present.
                                if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO1) || !string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO2)) {
                                    filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CERTIFICA_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                                    if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO1))
                                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.DATOS_TRABAJADOR.DOCUMENTO1, filePath);
                                    else if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.DOCUMENTO2))
                                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.DATOS_TRABAJADOR.DOCUMENTO2, filePath);
                                }
                                else if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.PDF)) {
                                    filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "CERTIFICA_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".pdf");

                                    if (!string.IsNullOrEmpty(_respuesta.DATOS_TRABAJADOR.PDF))
                                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.DATOS_TRABAJADOR.PDF, filePath);
                                }

                                if (showMessage) {
                                    string message = string.Format("Generado correctamente");
                                    DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);

                                    if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
                                        System.Diagnostics.Process.Start(filePath);
                                    }
                                }

                                // The archive name here holds no DNI, unlike the document-free
                                // branch below.
                                string fileName = string.Format("{0}_{1}.xml", "CERTIFICA", DateTime.Now.ToString("ddMMyyyyhhmmss"));
                                NetContrataManager.WriteResponse<RESPUESTA_CERTIFICA2>(fileName, _respuesta);
                            }
                            else {
                                // Counts as a success with nothing to open. The DNI is shown in
                                // the notification and used in the archive name, e.g.
                                // "CERTIFICA_<DNI>_<timestamp>.xml".
                                if (showMessage) {
                                    string message = string.Format("Generado correctamente. DNI: {0}", _respuesta.DATOS_TRABAJADOR.DNITRABA);
                                    DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);
                                }

                                string fileName = string.Format("{0}_{1}_{2}.xml", "CERTIFICA", _respuesta.DATOS_TRABAJADOR.DNITRABA, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                                NetContrataManager.WriteResponse<RESPUESTA_CERTIFICA2>(fileName, _respuesta);
                            }
                        }
                    }
                }
            }

            return errores;
        }

        /// <summary>
        /// Only the first non-null record is handled, in the order CONTRATO_0001, PRORROGA_0001,
        /// TRANSFORMACION_0001, LLAMAMIENTO_0001, HORAS_0001. If all are null, null is returned
        /// with no action. The cast result is not null-checked, so this relies on the caller having
        /// already tested the type.
        /// </summary>
        static string ManagmentResponseContrata(RespuestaNetContrata respuesta, string filePath, bool showMessage = true, int? fichaId = null) {

            string errores = null;

            RESPUESTA_CONTRATA _respuesta = respuesta as RESPUESTA_CONTRATA;

            if (_respuesta.CONTRATO_0001 != null) {
                if (_respuesta.CONTRATO_0001.RESULTADO == RESPUESTA_CONTRATA_RESULTADO.Item1) {
                    // The error text is the worker's DNI, a newline, then whatever
                    // ERRORES.GetErrores() joins together.
                    errores = _respuesta.CONTRATO_0001.DNITRABA + Environment.NewLine + _respuesta.CONTRATO_0001.ERRORES.GetErrores();
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    // The caller's filePath is the target for the decoded document. If DOCHUELLA
                    // is empty, the caller's path is left as it was and is still opened below if a
                    // file exists there.
                    if (!string.IsNullOrEmpty(_respuesta.CONTRATO_0001.DOCHUELLA))
                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.CONTRATO_0001.DOCHUELLA, filePath);

                    // Runs before the notification and the archive step. Any exception raised by
                    // the worker update leaves both undone.
                    ActualizarIdentificador(fichaId, _respuesta.CONTRATO_0001.IDCONTRATO, _respuesta.CONTRATO_0001.FECHACOMUNICACION);

                    if (showMessage) {
                        string message = string.Format("Generado correctamente. Identificador: {0}", _respuesta.CONTRATO_0001.IDCONTRATO);
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);

                        if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
                            System.Diagnostics.Process.Start(filePath);
                        }
                    }

                    // Only the CONTRATO_0001 record is serialised, not the whole reply. The name
                    // is CONTRATA_<DNI>_<IDCONTRATO>_<timestamp>.xml.
                    string fileName = string.Format("{0}_{1}_{2}_{3}.xml", "CONTRATA", _respuesta.CONTRATO_0001.DNITRABA, _respuesta.CONTRATO_0001.IDCONTRATO, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<RESPUESTA_CONTRATACONTRATO_0001>(fileName, _respuesta.CONTRATO_0001);
                }
            }
            else if (_respuesta.PRORROGA_0001 != null) {
                // Extensions follow the contract path but never update the worker record; the
                // identifier comes from IDPRORROGA.
                if (_respuesta.PRORROGA_0001.RESULTADO == RESPUESTA_CONTRATA_RESULTADO.Item1) {
                    errores = _respuesta.PRORROGA_0001.DNITRABA + Environment.NewLine + _respuesta.PRORROGA_0001.ERRORES.GetErrores();
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    if (!string.IsNullOrEmpty(_respuesta.PRORROGA_0001.DOCHUELLA))
                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.PRORROGA_0001.DOCHUELLA, filePath);

                    if (showMessage) {
                        string message = string.Format("Generado correctamente. Identificador: {0}", _respuesta.PRORROGA_0001.IDPRORROGA);
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);

                        if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
                            System.Diagnostics.Process.Start(filePath);
                        }
                    }

                    string fileName = string.Format("{0}_{1}_{2}_{3}.xml", "CONTRATA", _respuesta.PRORROGA_0001.DNITRABA, _respuesta.PRORROGA_0001.IDPRORROGA, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<RESPUESTA_CONTRATAPRORROGA_0001>(fileName, _respuesta.PRORROGA_0001);
                }
            }
            else if (_respuesta.TRANSFORMACION_0001 != null) {
                // Transformations return no identifier in the notification or the archive name, so
                // the file name holds only the DNI and the timestamp.
                if (_respuesta.TRANSFORMACION_0001.RESULTADO == RESPUESTA_CONTRATA_RESULTADO.Item1) {
                    errores = _respuesta.TRANSFORMACION_0001.DNITRABA + Environment.NewLine + _respuesta.TRANSFORMACION_0001.ERRORES.GetErrores();
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    if (!string.IsNullOrEmpty(_respuesta.TRANSFORMACION_0001.DOCHUELLA))
                        filePath = PdfHelper.CreateFileFromBase64String(_respuesta.TRANSFORMACION_0001.DOCHUELLA, filePath);

                    if (showMessage) {
                        string message = string.Format("Generado correctamente.");
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);

                        if (!string.IsNullOrEmpty(filePath) && System.IO.File.Exists(filePath)) {
                            System.Diagnostics.Process.Start(filePath);
                        }
                    }

                    string fileName = string.Format("{0}_{1}_{2}.xml", "CONTRATA", _respuesta.TRANSFORMACION_0001.DNITRABA, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<RESPUESTA_CONTRATATRANSFORMACION_0001>(fileName, _respuesta.TRANSFORMACION_0001);
                }
            }
            else if (_respuesta.LLAMAMIENTO_0001 != null) {
                // The call-up path handles no document at all, so the caller's filePath is ignored
                // and nothing is opened.
                if (_respuesta.LLAMAMIENTO_0001.RESULTADO == RESPUESTA_CONTRATA_RESULTADO.Item1) {
                    errores = _respuesta.LLAMAMIENTO_0001.DNITRABA + Environment.NewLine + _respuesta.LLAMAMIENTO_0001.ERRORES.GetErrores();
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    if (showMessage) {
                        string message = string.Format("Generado correctamente. Identificador: {0}", _respuesta.LLAMAMIENTO_0001.IDLLAMAMIENTO);
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);
                    }

                    string fileName = string.Format("{0}_{1}_{2}_{3}.xml", "CONTRATA", _respuesta.LLAMAMIENTO_0001.DNITRABA, _respuesta.LLAMAMIENTO_0001.IDLLAMAMIENTO, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<RESPUESTA_CONTRATALLAMAMIENTO_0001>(fileName, _respuesta.LLAMAMIENTO_0001);
                }
            }
            else if (_respuesta.HORAS_0001 != null) {
                // The hours path reports IDCONTRATO as its identifier, both in the notification
                // and in the archive name.
                if (_respuesta.HORAS_0001.RESULTADO == RESPUESTA_CONTRATA_RESULTADO.Item1) {
                    errores = _respuesta.HORAS_0001.DNITRABA + Environment.NewLine + _respuesta.HORAS_0001.ERRORES.GetErrores();
                    if (showMessage) {
                        DisplayMessagesHelper.ShowMessageBoxError("Error", errores);
                    }
                }
                else {
                    if (showMessage) {
                        string message = string.Format("Generado correctamente. Identificador: {0}", _respuesta.HORAS_0001.IDCONTRATO);
                        DisplayMessagesHelper.ShowNotificationCustom("NetContrat@", message);
                    }

                    string fileName = string.Format("{0}_{1}_{2}_{3}.xml", "CONTRATA", _respuesta.HORAS_0001.DNITRABA, _respuesta.HORAS_0001.IDCONTRATO, DateTime.Now.ToString("ddMMyyyyhhmmss"));
                    NetContrataManager.WriteResponse<RESPUESTA_CONTRATAHORAS_0001>(fileName, _respuesta.HORAS_0001);
                }
            }

            return errores;
        }

        /// <summary>
        /// Updates the worker record only when a fichaId is given and the identifier is non-empty.
        /// Otherwise it does nothing.
        /// </summary>
        private static void ActualizarIdentificador(int? fichaId, string identificador, string fechaComunicacion) {
            try {
                if (fichaId.HasValue && !string.IsNullOrEmpty(identificador)) {
                    TrabajadorService.UpdateIdentificadorContrato(fichaId.Value, identificador, fechaComunicacion);
                }
            }
            catch (Exception ex) {
                // Any exception from the service is passed back to ManagmentResponseContrata,
                // which does not catch it.
                throw ex;
            }
        }
    }
}
