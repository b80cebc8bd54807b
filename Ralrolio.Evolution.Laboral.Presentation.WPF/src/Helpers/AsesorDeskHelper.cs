/*
 * Routes both upload calls through Subir, which turns the service's bool result or a thrown
 * exception into a message string. Each public method passes a label for the message, an
 * ignoreErrors choice and the upload itself as a delegate, so the service call runs only inside
 * Subir's try block.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.AsesorDesk;
using Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    /// <summary>
    /// Uploads a document of a company or a worker to the advisory portal (AsesorDESK) when the
    /// portal is active; each upload answers the error text, empty when there is none.
    /// </summary>
    public class AsesorDeskHelper
    {
        private readonly IAsesorDeskService asesorDeskService;

        public AsesorDeskHelper(IAsesorDeskService asesorDeskService)
        {
            this.asesorDeskService = asesorDeskService;
        }

        public string UpDocumentoLaboral(string cifEmpresa, string titulo, DateTime periodo, string filePath, TipoDocumentoAsesorDeskEnum tipoDocumento,
            string periodoString = null, int? idTrabajador = null, string codigoCentro = null, bool? showOnlyMessagesError = null, bool ignoreErrors = false)
        {
            // A null showOnlyMessagesError is passed to the service as false.
            return Subir(titulo, ignoreErrors, () => asesorDeskService.UpDocumentoLaboral(cifEmpresa, titulo, periodo, filePath, tipoDocumento, periodoString, idTrabajador, codigoCentro, showOnlyMessagesError ?? false));
        }

        public string UpDocumentoLaboralTrabajador(DateTime periodo, string cifEmpresa, string codigoEmpresa, string codigoCentro, TrabajadorListadoDto trabajador,
            IList<string> filesPaths, TipoDocumentoAsesorDeskEnum tipoDocumento)
        {
            // Worker uploads never ignore errors, and their message is labelled with the worker's
            // full name.
            return Subir(trabajador.NombreCompleto, false, () => asesorDeskService.UpDocumentoLaboralTrabajador(periodo, cifEmpresa, codigoEmpresa, codigoCentro, trabajador, filesPaths, tipoDocumento));
        }

        private string Subir(string documento, bool ignoreErrors, Func<bool> subida)
        {
            try
            {
                // The || short-circuits: when the portal is inactive the upload delegate is never
                // called and the result is empty, exactly as on success; only a false return from
                // the upload reaches the next line.
                if (!asesorDeskService.AsesorDeskIsActive() || subida())
                {
                    return string.Empty;
                }
                return ignoreErrors ? string.Empty : ResourceProviderFactory.TranslateDialogLabel("ErrorSubidaAsesorDesk") + " " + documento;
            }
            catch (Exception ex)
            {
                // Any exception, including one from AsesorDeskIsActive, yields its Message unless
                // ignoreErrors is set, in which case every failure returns the same empty string
                // as success.
                return ignoreErrors ? string.Empty : ex.Message;
            }
        }
    }
}
