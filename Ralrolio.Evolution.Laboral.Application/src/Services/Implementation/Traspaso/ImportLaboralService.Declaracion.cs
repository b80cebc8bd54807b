namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : Interfaces.Traspaso.IImportEmpresaLaboralService
    {
    }
}
