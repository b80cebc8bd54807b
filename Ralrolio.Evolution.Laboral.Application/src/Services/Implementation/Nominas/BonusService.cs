/*
 * Builds the bonus listing by hand. GetAll reads every stored Bonus, copies its own fields into a
 * new BonusDto, and projects its linked Empresa, Centro, Trabajador, Ficha and Atrasos into their
 * DTO shapes. The constructor only hands its dependencies to ComplementariaService, and GetAll
 * uses that base's RepositoryFactory and TypeAdapter.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Authorization.Interfaces;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Nominas
{
    public partial class BonusService : ComplementariaService<Bonus, BonusDto>, IBonusService, IBaseService<BonusDto>, IBaseService<BonusDto, BonusDto>, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
		#region CONSTRUCTORES

        /// <summary>
        /// Holds no state of its own. Every collaborator is passed straight to the base class.
        /// </summary>
        public BonusService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter, IAuthorizationManager authorizacionManager, INominasService nominasService, ICalculoNominasService calculoNominasService, IConceptosCalculadosService conceptosCalculadosService, IConceptosSalarialesService conceptosSalarialesService, IEntityDuplicateChecker duplicateChecker)
            : base(repositoryFactory, typeAdapter, authorizacionManager, nominasService, calculoNominasService, conceptosCalculadosService, conceptosSalarialesService, duplicateChecker)
        {
        }

		#endregion CONSTRUCTORES

		public override IList<BonusDto> GetAll()
        {
            // Created up front so that an empty table gives an empty list, never null.
            IList<BonusDto> listaBonus = new List<BonusDto>();
            // The rows are read first: the loop loads each bonus's company, worker and arrears, which
            // the connection can't do while the query's reader is still open.
            IList<Bonus> lista = base.RepositoryFactory.GetAll<Bonus>().ToList();
            // With zero rows the loop is skipped and the empty list from above is returned.
            if (lista.Count > 0)
            {
                foreach (Bonus bon in lista)
                {
                    BonusDto bonDTO = new BonusDto();
                    // The Id is set through SetId rather than by the field copies that follow.
                    bonDTO.SetId(bon.Id);
                    bonDTO.Importe = bon.Importe;
                    bonDTO.ModoGeneracion = bon.ModoGeneracion;
                    bonDTO.Motivo = bon.Motivo;
                    bonDTO.FechaControl = bon.FechaControl;
                    bonDTO.PeriodoDevengo = bon.PeriodoDevengo;
                    // These four links are projected through the TypeAdapter into list DTOs, not
                    // full ones.
                    bonDTO.Empresa = bon.Empresa.ProjectedAs<EmpresaListDto>(base.TypeAdapter);
                    bonDTO.Centro = bon.Centro.ProjectedAs<CentroListDto>(base.TypeAdapter);
                    bonDTO.Trabajador = bon.Trabajador.ProjectedAs<TrabajadorListDto>(base.TypeAdapter);
                    bonDTO.Ficha = bon.Ficha.ProjectedAs<FichaListDto>(base.TypeAdapter);
                    // The DTO is added before its arrears are filled. The list holds the same
                    // object, so the arrears added below still appear in the result.
                    listaBonus.Add(bonDTO);
                    foreach (Atraso at in bon.Atrasos)
                    {
                        // This relies on BonusDto already holding a non-null Atrasos list. Unlike
                        // the projections above, it is called without the TypeAdapter.
                        bonDTO.Atrasos.Add(at.ProjectedAs<AtrasoDto>());
                    }
                }
            }
            return listaBonus;
        }
    }
}
