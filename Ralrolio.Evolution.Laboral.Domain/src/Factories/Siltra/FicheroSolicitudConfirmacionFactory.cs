/*
 * Creates confirmation-request files and their company entries. The full overload applies the
 * autorizado and the SolicitudRecepcionRNT flag to a new FicheroSolicitudConfirmacion, then adds
 * any companies given.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;


namespace Ralrolio.Evolution.Laboral.Domain.Factories.Siltra
{
    public static class FicheroSolicitudConfirmacionFactory
    {
        public static FicheroSolicitudConfirmacion CreateFicheroSolicitudConfirmacion()
        {
            return new FicheroSolicitudConfirmacion();
        }

        public static EmpresaSolicitudConfirmacion CreateEmpresaSolicitudConfirmacion()
        {
            return new EmpresaSolicitudConfirmacion();
        }

        /// <summary>
        /// The empresas parameter has no default here, so callers must pass it, although null is
        /// still accepted.
        /// </summary>
        public static FicheroSolicitudConfirmacion CreateFicheroSolicitudConfirmacion(AutorizadoSistemaRed autorizado, bool solicitudRecepcionRNT, IList<EmpresaSolicitudConfirmacion> empresas)
        {
            FicheroSolicitudConfirmacion fichero = CreateFicheroSolicitudConfirmacion().WithAutorizado(autorizado).WithSolicitudRecepcionRNT(solicitudRecepcionRNT);

            // A null list skips WithEmpresas instead of passing null on, so the fichero keeps
            // whatever companies it was created with.
            if (empresas != null)
            {
                fichero = fichero.WithEmpresas(empresas);
            }
            return fichero;
        }
    }
}
