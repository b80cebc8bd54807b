/*
 * Reads collective-agreement master records and related concept, contribution and withholding
 * records, and saves agreement records, through a repository factory built over the unit of work
 * passed to the constructor. Every query reaches the data through the RepositoryFactory property,
 * so the factory set in the constructor is shared by all methods of one instance. Most lookups
 * filter GetAll by code or id and return the first match, or null when nothing matches. One lookup
 * converts its result to a DTO with the type adapter resolved from the container. Saving reports
 * success or failure as a boolean instead of letting the exception through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public class WebServiceConvenioService : IWebServiceConvenioService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        private IRepositoryFactory repositoryFactory;
        private ITypeAdapter typeAdapter;


        /// <summary>
        /// Wraps the given unit of work in a new repository factory, so every read and the save in
        /// this instance work on that same unit of work; the type adapter is taken from the
        /// container here and is used only when projecting to a DTO.
        /// </summary>
        public WebServiceConvenioService(EFUnitWork unitOfWork)
        {
            this.RepositoryFactory=new Ralrolio.Core.Infraestructure.Data.Repositories.RepositoryFactory(unitOfWork);
            this.TypeAdapter = ContainerBootstrapper.Resolve<ITypeAdapter>();
        }
     
        public IRepositoryFactory RepositoryFactory
        {
            get
            {
                // Every query goes through this getter, so if the factory has been set to null any
                // call fails here with a generic exception rather than further inside a query.
                if (this.repositoryFactory == null)
                {
                    throw new Exception("Error 008");
                }
                return this.repositoryFactory;
            }

            set
            {
                this.repositoryFactory = value;
            }
        }

        public ITypeAdapter TypeAdapter
        {
            get
            {
                return this.typeAdapter;
            }

            set
            {
                this.typeAdapter = value;
            }
        }

        public IList<ConvenioMaestro> GetListConvenios()
        {
            List<ConvenioMaestro> result = null;
            // The Select keeps only the listed fields, and ToList runs the query once and
            // materialises the rows before the loop builds new objects from them.
            var conveniosMaestrosEnt = RepositoryFactory.GetAll<ConvenioMaestro>().Select(c => new{
                Id = c.Id,
                Codigo=c.Codigo,
                Anyo = c.Anyo,
                Descripcion = c.Descripcion,
                FechaEntradaVigor = c.FechaEntradaVigor,
                FechaAplicacion = c.FechaAplicacion, 
                FechaCaducidad = c.FechaCaducidad,
                ConvenioSeguridadSocial=c.ConvenioSeguridadSocial
            }).ToList();

            result = new List<ConvenioMaestro>();
            foreach (var conveniosMaestroEnt in conveniosMaestrosEnt){
                // The objects returned are new instances filled from the selected fields, not the
                // instances the repository returned; Id is not part of the initializer.
                var conveniosMaestroDto = new ConvenioMaestro {
                    Codigo = conveniosMaestroEnt.Codigo, 
                    Anyo = conveniosMaestroEnt.Anyo,
                    Descripcion = conveniosMaestroEnt.Descripcion,
                    FechaEntradaVigor = conveniosMaestroEnt.FechaEntradaVigor,
                    FechaAplicacion = conveniosMaestroEnt.FechaAplicacion,
                    FechaCaducidad = conveniosMaestroEnt.FechaCaducidad,
                    ConvenioSeguridadSocial=conveniosMaestroEnt.ConvenioSeguridadSocial
                };
                // The key is assigned through SetId after construction, which copies the stored Id
                // onto the new object.
                conveniosMaestroDto.SetId(conveniosMaestroEnt.Id);
                result.Add(conveniosMaestroDto);
            }

            return result;
        }

        public ConvenioMaestro GetConvenioByCodigo(string codigo)
        {
            // Compares codes with Equals; when several records share the code, which one comes
            // first is not fixed by any ordering here, and null is returned when none match.
            var ConvenioMaestro = RepositoryFactory.GetAll<ConvenioMaestro>()
                                                   .Where(c => c.Codigo
                                                   .Equals(codigo))
                                                   .FirstOrDefault();
            return ConvenioMaestro;
        }

        public ConvenioMaestroDto GetLastConvenioByCodigo(string codigo)
        {
            // Descending Id order makes FirstOrDefault take the record with the highest Id among
            // those sharing the code, e.g. Ids 3 and 7 give 7.
            var ConvenioMaestro = RepositoryFactory.GetAll<ConvenioMaestro>()
                                                   .Where(c => c.Codigo
                                                   .Equals(codigo))
                                                   .OrderByDescending(c => c.Id)
                                                   .FirstOrDefault();
            return ConvenioMaestro.ProjectedAs<ConvenioMaestroDto>(this.TypeAdapter);
        }

        //PAGAS GARANTIAS
        public ConceptosPagasGarantias GetConceptosPagasGarantiasById(int id) {
            var concepto = this.RepositoryFactory.GetById<ConceptosPagasGarantias>(id);
            return concepto;
        }

        public int GetMaxCodigoConceptosPagasGarantias() {
            // The empty case is handled before calling Max, because Max over an empty sequence of
            // non-nullable values throws; with codes 4 and 9 the result is 9, with no rows it is
            // 0.
            var registros = RepositoryFactory.GetAll<ConceptosPagasGarantias>().Count();
            if (registros == 0)
                return 0;
            else
                return RepositoryFactory.GetAll<ConceptosPagasGarantias>().Max(c => c.Codigo);
        }

        public ConceptoSalarial GetConceptoSalarialById(int id) {
            var concepto = this.RepositoryFactory.GetById<ConceptoSalarial>(id);
            return concepto;
        }

        //CONCEPTO CRA
        public string GetCodigoConceptoCRAById(int id) {
            // Only the Codigo column is selected, so the result is null when no record has that
            // id.
            var codigoCRA = RepositoryFactory.GetAll<ConceptoCRA>()
                                             .Where(c => c.Id == id)
                                             .Select(c => c.Codigo)
                                             .FirstOrDefault();
            return codigoCRA;

        }

        public ConceptoCRA GetCodigoConceptoCRAByCodigo(string codigo) {
            var ConceptoCRA = RepositoryFactory.GetAll<ConceptoCRA>()
                                                .Where(c => c.Codigo
                                                .Equals(codigo))
                                                .FirstOrDefault();
            return ConceptoCRA;
        }

        public SubClavePercepcionIrpf GetSubclaveRetencionBySubclaveL(string subclave){
                // The subclave argument is matched against the Codigo field of the withholding
                // subkey records.
                var retencion = RepositoryFactory.GetAll<SubClavePercepcionIrpf>()
                                              .Where(c => c.Codigo
                                              .Equals(subclave))
                                              .FirstOrDefault();
            return retencion;
        }
   
        //Convenio Seguridad Social
        public ConvenioSeguridadSocial GetConvenioSeguridadSocialByCodigo(string codigo)
        {
            var ConvenioSeguridadSocial = RepositoryFactory.GetAll<ConvenioSeguridadSocial>()
                                                           .Where(c => c.Codigo
                                                           .Equals(codigo))
                                                           .FirstOrDefault();
            return ConvenioSeguridadSocial;
        }

        public bool SaveConvenioMaestro(ConvenioMaestro convenioMaestro) {
            // Any exception thrown by SaveOrUpdate is caught and turned into false, so callers see
            // only whether the save succeeded and not the cause.
            try
            {
                this.RepositoryFactory.SaveOrUpdate(convenioMaestro);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
