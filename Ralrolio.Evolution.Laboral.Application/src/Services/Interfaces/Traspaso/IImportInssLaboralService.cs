using System;
using System.Data;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso
{
    /// <summary>
    /// Traspaso de los ficheros del INSS leídos como tablas.
    /// </summary>
    public interface IImportInssLaboralService
    {
        void TraspasarFichero(DataTable dtFichero, DateTime fecha, string tipoFichero);

        void TraspasarFicheroTotales(DataTable dtFichero, DateTime fecha, string tipoFichero);
    }
}
