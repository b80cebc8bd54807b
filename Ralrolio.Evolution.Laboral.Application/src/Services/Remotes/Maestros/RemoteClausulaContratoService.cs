/*
 * Forwards clause-contract operations to a remote IClausulaContratoService: bulk assignment,
 * deletion of associated clauses, lists by worker, centre and contract, and creation of a centre
 * clause. Each method wraps its interface call in a lambda and hands it to the inherited Invoke,
 * returning whatever Invoke yields. The lambdas capture the method arguments, so the forwarded
 * values are those held when Invoke runs the delegate.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Client = System.ServiceModel.ClientBase<Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros.IClausulaContratoService>;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.WCF.Client;


namespace Ralrolio.Evolution.Laboral.Application.Services.Remotes.Maestros
{
    /// <summary>
    /// Implements the same IClausulaContratoService it forwards to, so it can stand wherever that
    /// interface is expected. Every member only passes the matching contract call to Invoke.
    /// </summary>
    public class RemoteClausulaContratoService : RemoteBaseService<ClausulaContrato, ClausulaContratoDto, IClausulaContratoService>, IClausulaContratoService
    {
        /// <summary>
        /// Only passes configurationProvider to the base class; this class keeps no state of its
        /// own.
        /// </summary>
        public RemoteClausulaContratoService(IConfigurationProvider configurationProvider) : base(configurationProvider)
        {
        }

        public void AsignarClausulasMasivas(IList<CentroListadoDto> observableCollection1, IList<ContratoListDto> observableCollection2, IList<ClausulaContratoListDto> observableCollection3, bool ConservarClausulasEspecificasCentros, bool ActualizarClausulasTrabajadores, bool NoModificarClausulasMaestras)
        {
            // The three bool flags are forwarded by position in the same order, so swapping two of
            // them would still compile.
            Invoke<IClausulaContratoService>(p => p.AsignarClausulasMasivas(observableCollection1, observableCollection2, observableCollection3, ConservarClausulasEspecificasCentros, ActualizarClausulasTrabajadores, NoModificarClausulasMaestras));
        }

        public void BorrarClausulasAsociadas(IList<ClausulaContratoTrabajadorDto> maestrasTrabajadores, IList<ClausulaContratoCentroDto> maestrasCentro, IList<ClausulaAsignadaContratoDto> maestrasAsignadasAContratos)
        {
            // The three lists have different element types, so passing them in the wrong order
            // fails to compile.
            Invoke(p => p.BorrarClausulasAsociadas(maestrasTrabajadores, maestrasCentro, maestrasAsignadasAContratos));
        }

        public IList<ClausulaAsignadaContratoDto> GetAllClausulasAsignadasContratoes()
        {
            // The returned list is passed back as Invoke gives it, with no copying, filtering or
            // null check here.
            return Invoke(p => p.GetAllClausulasAsignadasContratoes());
        }

        public IList<ClausulaContratoCentroDto> GetAllClausulasCentros()
        {
            return Invoke(p => p.GetAllClausulasCentros());
        }

        public IList<ClausulaContratoTrabajadorDto> GetAllClausulasTrabajadores()
        {
            return Invoke(p => p.GetAllClausulasTrabajadores());
        }

        public IList<ClausulaContratoListDto> GetAllList()
        {
            return Invoke(p => p.GetAllList());
        }

        /// <summary>
        /// Both parameters are int, with codigoContrato first and idCentro second. The compiler
        /// will not catch a swap.
        /// </summary>
        public ObservableCollection<ClausulaContratoTrabajadorDto> GetClausulasContratoCentro(int codigoContrato, int idCentro)
        {
            // The call passes codigoContrato first and idCentro second, matching this method's own
            // parameter order.
            return Invoke(p => p.GetClausulasContratoCentro(codigoContrato,idCentro));
        }

        public ObservableCollection<ContratoCentroDto> GetContratos(int x)
        {
            return Invoke(p => p.GetContratos(x));
        }

        public ClausulaContratoCentroDto NewClausulaContratoCentro()
        {
            return Invoke(p => p.NewClausulaContratoCentro());
        }

        /// <summary>
        /// This name differs from GetContratos only in letter case, so the two are separate members
        /// and each forwards to its own interface method.
        /// </summary>
        public ObservableCollection<Dto.Empresas.ContratoCentroDto> getContratos(int p)
        {
            // The lambda parameter is named s because p is already the int argument, and reusing p
            // inside the lambda would not compile.
            return Invoke<IClausulaContratoService, ObservableCollection<Dto.Empresas.ContratoCentroDto>>(s => s.getContratos(p));
        }
    }
}
