/*
 * Declares the contract-clause service, which works at several levels: master clauses, clauses per
 * centre, clauses per worker, and clauses assigned to contracts. Some read methods return plain
 * lists and others return ObservableCollection, which raises change notifications.
 * AsignarClausulasMasivas and BorrarClausulasAsociadas each take whole selections as lists instead
 * of single items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Core.Application.Interfaces;

namespace Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros
{
    public interface IClausulaContratoService : IBaseService<ClausulaContratoDto>
    {
        ObservableCollection<ClausulaContratoTrabajadorDto> GetClausulasContratoCentro(int codigoContrato, int idCentro);

        IList<ClausulaContratoListDto> GetAllList();

        IList<ClausulaContratoCentroDto> GetAllClausulasCentros();

        /// <summary>
        /// The three lists are centres, contracts and clauses, in that order. The three flags are
        /// independent booleans, and every call must pass all three.
        /// </summary>
        void AsignarClausulasMasivas(IList<CentroListadoDto> observableCollection1, IList<ContratoListDto> observableCollection2, IList<ClausulaContratoListDto> observableCollection3, bool ConservarClausulasEspecificasCentros, bool ActualizarClausulasTrabajadores, bool NoModificarClausulasMaestras);

        ClausulaContratoCentroDto NewClausulaContratoCentro();

        IList<ClausulaContratoTrabajadorDto> GetAllClausulasTrabajadores();

        /// <summary>
        /// Takes the worker-level, centre-level and contract-assigned clause lists as separate
        /// arguments, one for each level.
        /// </summary>
        void BorrarClausulasAsociadas(IList<ClausulaContratoTrabajadorDto> maestrasTrabajadores, IList<ClausulaContratoCentroDto> maestrasCentro, IList<ClausulaAsignadaContratoDto> maestrasAsignadasAContratos);

        IList<ClausulaAsignadaContratoDto> GetAllClausulasAsignadasContratoes();

        ObservableCollection<Dto.Empresas.ContratoCentroDto> getContratos(int p);

        /// <summary>
        /// getContratos and GetContratos differ only in letter case and parameter name. Both take
        /// an int, and the first names its element type through the Dto.Empresas qualifier.
        /// </summary>
        ObservableCollection<ContratoCentroDto> GetContratos(int x);
    }
}
