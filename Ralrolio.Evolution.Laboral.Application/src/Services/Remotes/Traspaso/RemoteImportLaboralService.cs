/*
 * Forwards the company, worker and agreement import calls through the inherited Invoke helper to
 * an IImportEmpresaLaboralService. Around each call that takes ref tables, it copies them into
 * locals, so any table the callee assigns flows back to the caller.
 */
using System.Linq.Expressions;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;
using Ralrolio.Evolution.WCF.Client;
using System.Data;
using Ralrolio.Evolution.Application;
using System.ServiceModel.Channels;

namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Traspaso
{
    public class RemoteImportLaboralService : InvokationService, IImportEmpresaLaboralService
    {
        public RemoteImportLaboralService(IConfigurationProvider configurationProvider) : base(configurationProvider) { }

        public void EjecutarTraspaso(ref DataTable empresas, ref DataTable trabajadores, ref DataTable convenios)
        {
            // C# lambdas cannot capture ref parameters, so the tables are copied into locals that
            // the lambda can pass by ref.
            DataTable empresasRemoto = empresas;
            DataTable trabajadoresRemoto = trabajadores;
            DataTable conveniosRemoto = convenios;
            Invoke<IImportEmpresaLaboralService>(p => p.EjecutarTraspaso(ref empresasRemoto, ref trabajadoresRemoto, ref conveniosRemoto));
            // Copying back after Invoke returns lets a table replaced inside the call reach the
            // caller's references.
            empresas = empresasRemoto;
            trabajadores = trabajadoresRemoto;
            convenios = conveniosRemoto;
        }

        public void TraspasarTrabajadores(ref DataTable trabajadores)
        {
            DataTable trabajadoresRemoto = trabajadores;
            Invoke<IImportEmpresaLaboralService>(p => p.TraspasarTrabajadores(ref trabajadoresRemoto));
            trabajadores = trabajadoresRemoto;
        }

        public string GetAviso(TrabajadorListadoDto t)
        {
            // The Invoke overload with two type arguments returns the lambda's string result.
            return Invoke<IImportEmpresaLaboralService, string>(p => p.GetAviso(t));
        }
    }
}
