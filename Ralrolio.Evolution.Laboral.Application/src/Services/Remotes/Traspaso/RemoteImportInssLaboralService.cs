/*
 * Exposes the INSS file transfer operations by passing each call, with its arguments unchanged,
 * through the inherited Invoke helper to the IImportInssLaboralService given as the lambda
 * parameter, doing no work of its own.
 */
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.WCF.Client;
using System;
using System.Data;
using Ralrolio.Evolution.Application;
using System.Linq.Expressions;
using System.ServiceModel.Channels;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Traspaso
{
    public class RemoteImportInssLaboralService : InvokationService, IImportInssLaboralService
    {
        /// <summary>
        /// The configuration provider goes straight to the base class, and every Invoke call in
        /// this class depends on it.
        /// </summary>
        public RemoteImportInssLaboralService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }
        public void TraspasarFichero(DataTable dtFichero, DateTime fecha, string tipoFichero)
        {
            Invoke<IImportInssLaboralService>(p => p.TraspasarFichero(dtFichero, fecha, tipoFichero));
        }

        public void TraspasarFicheroTotales(DataTable dtFichero, DateTime fecha, string tipoFichero)
        {
            Invoke<IImportInssLaboralService>(p => p.TraspasarFicheroTotales(dtFichero, fecha, tipoFichero));
        }
    }
}
