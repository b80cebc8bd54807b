/*
 * Declares operations that take a file path and parse it into a FicheroRLC, upload it (isManual
 * defaults to false, outcome returned as bool) or build a ReportBase from it, plus a company
 * lookup by CCC string.
 */
using Ralrolio.Evolution.Reports;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Siltra.LecturaFicheros
{
    public interface ILecturaFicheroRLCService : ITransientDependency
    {
        FicheroRLC LeerFichero(string path);
        bool UpDocumentoLaboralRLCAsesorDesk(string path, bool isManual = false);
        ReportBase CreateReport(string path);

        EmpresaLaboralListadoDto ObtenerEmpresaPorCcc(string cccProvinciaNumero);
    }
}
