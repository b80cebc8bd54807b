/*
 * Imports companies, collective agreements and workers from three DataTables into the
 * repositories, and keeps lazily loaded reference lists for the import steps to look up against.
 * Each list property reads its repository or service on first access and keeps the result in its
 * field for the life of the instance, so later reads reuse it and do not see rows added
 * afterwards. EjecutarTraspaso sets the order. Master agreements come first, then base companies,
 * then labour companies built from those companies and the agreements. Last come workers attached
 * to those labour companies, each one saved on its own.
 */
using Ralrolio.Core.Domain;
using System.Collections.Generic;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using System.Data;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Traspaso;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Traspaso
{
    public partial class ImportLaboralService : IImportEmpresaLaboralService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Backing fields for the cached reference lists. A null value means the list has not been
        /// loaded yet, and the matching property fills it on first read.
        /// </summary>
        private IList<CodigoCNO> codigosCno;
        private IList<GrupoCNO> gruposCno;
        private IList<ConvenioSeguridadSocial> conveniosSeguridadSocial;
        private IList<ConceptoSalarial> conceptosGenerales;
        private IList<TipoCotizacionTrabajador> tiposCotizacionTrabajador;
        private IList<Regimen> regimenes;
        private IList<Poblacion> poblaciones;
        private IList<Provincia> provincias;
        private IList<TipoVia> tipoVias;
        private IList<AdministracionHacienda> administracionesHacienda;
        private IList<Epigrafe> epigrafes;
        private IList<MutuaAccidente> mutuas;
        private IList<LineaCodigoCNAE> lineasCnae;
        private IList<Banco> bancos;
        private IList<Calendario> calendarios;
        private IList<PeriodoPresentacionIrpf> periodosPresentacionIRPf;
        private IList<TipoCondicionCalculoEmpresa> tiposCondicionesCalculoEmpresa;
        private IList<TipoCondicionCalculoTrabajador> tiposCondicionesCalculoTrabajador;
        private IList<ClavePercepcionIrpf> clavesPercepcionIRPF;
        private IList<SubClavePercepcionIrpf> subClavesPercepcionIRPF;
        private IList<Contrato> contratos;

        private IRepositoryFactoryWithTypeId<string> RepositoryFactoryString { get; set; }
        private IRepositoryFactory RepositoryFactory { get; set; }
        private IEmpresaLaboralService EmpresaLaboralService { get; set; }
        private IConvenioService ConvenioService { get; set; }
        private IList<Pais> paises;

        /// <summary>
        /// The two repository factories are injected, but the two services are resolved from the
        /// container while this object is being built. Both must therefore be registered before the
        /// service is created.
        /// </summary>
        public ImportLaboralService(IRepositoryFactory repositoryFactory, IRepositoryFactoryWithTypeId<string> repositoryFactoryString)
        {
            this.RepositoryFactoryString = repositoryFactoryString;
            this.RepositoryFactory = repositoryFactory;
            this.EmpresaLaboralService = ContainerBootstrapper.Resolve<IEmpresaLaboralService>();
            this.ConvenioService = ContainerBootstrapper.Resolve<IConvenioService>();
        }

        private IList<CodigoCNO> CodigosCno
        {
            get
            {
                // ToList copies the query into memory and never returns null, so the repository is
                // read once per instance. The same pattern is used by every repository-backed list
                // property below.
                if (codigosCno == null)
                    codigosCno = RepositoryFactory.GetAll<CodigoCNO>().ToList();

                return codigosCno;
            }
        }

        private IList<GrupoCNO> GruposCno
        {
            get
            {
                if (gruposCno == null)
                    gruposCno = RepositoryFactory.GetAll<GrupoCNO>().ToList();

                return gruposCno;
            }
        }

        private IList<ConvenioSeguridadSocial> ConveniosSeguridadSocial
        {
            get
            {
                if (conveniosSeguridadSocial == null)
                    conveniosSeguridadSocial = RepositoryFactory.GetAll<ConvenioSeguridadSocial>().ToList();

                return conveniosSeguridadSocial;
            }
        }

        private IList<ConceptoSalarial> ConceptosGenerales
        {
            get
            {
                // Unlike the other lists, this one comes from ConvenioService rather than from a
                // repository. If the service returns null, the field stays null and the next read
                // calls the service again.
                if (conceptosGenerales == null)
                    conceptosGenerales = ConvenioService.GetConceptosGeneralesConvenio();

                return conceptosGenerales;
            }
        }

        private IList<TipoCotizacionTrabajador> TiposCotizacionTrabajador
        {
            get
            {
                if (tiposCotizacionTrabajador == null)
                    tiposCotizacionTrabajador = RepositoryFactory.GetAll<TipoCotizacionTrabajador>().ToList();

                return tiposCotizacionTrabajador;
            }
        }

        private IList<Regimen> Regimenes
        {
            get
            {
                if (regimenes == null)
                    regimenes = RepositoryFactory.GetAll<Regimen>().ToList();

                return regimenes;
            }
        }

        private IList<Poblacion> Poblaciones
        {
            get
            {
                if (poblaciones == null)
                    poblaciones = RepositoryFactory.GetAll<Poblacion>().ToList();

                return poblaciones;
            }
        }

        private IList<Provincia> Provincias
        {
            get
            {
                if (provincias == null)
                    provincias = RepositoryFactory.GetAll<Provincia>().ToList();

                return provincias;
            }
        }

        private IList<TipoVia> TipoVias
        {
            get
            {
                if (tipoVias == null)
                    tipoVias = RepositoryFactory.GetAll<TipoVia>().ToList();

                return tipoVias;
            }
        }

        private IList<AdministracionHacienda> AdministracionesHacienda
        {
            get
            {
                if (administracionesHacienda == null)
                    administracionesHacienda = RepositoryFactory.GetAll<AdministracionHacienda>().ToList();

                return administracionesHacienda;
            }
        }

        private IList<Epigrafe> Epigrafes
        {
            get
            {
                if (epigrafes == null)
                    epigrafes = RepositoryFactory.GetAll<Epigrafe>().ToList();

                return epigrafes;
            }
        }

        private IList<MutuaAccidente> Mutuas
        {
            get
            {
                if (mutuas == null)
                    mutuas = RepositoryFactory.GetAll<MutuaAccidente>().ToList();

                return mutuas;
            }
        }

        private IList<LineaCodigoCNAE> LineasCnae
        {
            get
            {
                if (lineasCnae == null)
                    lineasCnae = RepositoryFactory.GetAll<LineaCodigoCNAE>().ToList();

                return lineasCnae;
            }
        }

        private IList<Banco> Bancos
        {
            get
            {
                if (bancos == null)
                    bancos = RepositoryFactory.GetAll<Banco>().ToList();

                return bancos;
            }
        }

        private IList<Calendario> Calendarios
        {
            get
            {
                if (calendarios == null)
                    calendarios = RepositoryFactory.GetAll<Calendario>().ToList();

                return calendarios;
            }
        }

        private IList<PeriodoPresentacionIrpf> PeriodosPresentacionIRPf
        {
            get
            {
                if (periodosPresentacionIRPf == null)
                    periodosPresentacionIRPf = RepositoryFactory.GetAll<PeriodoPresentacionIrpf>().ToList();

                return periodosPresentacionIRPf;
            }
        }

        private IList<TipoCondicionCalculoEmpresa> TiposCondicionesCalculoEmpresa
        {
            get
            {
                if (tiposCondicionesCalculoEmpresa == null)
                    tiposCondicionesCalculoEmpresa = RepositoryFactory.GetAll<TipoCondicionCalculoEmpresa>().ToList();

                return tiposCondicionesCalculoEmpresa;
            }
        }

        private IList<TipoCondicionCalculoTrabajador> TiposCondicionesCalculoTrabajador
        {
            get
            {
                if (tiposCondicionesCalculoTrabajador == null)
                    tiposCondicionesCalculoTrabajador = RepositoryFactory.GetAll<TipoCondicionCalculoTrabajador>().ToList();

                return tiposCondicionesCalculoTrabajador;
            }
        }

        private IList<ClavePercepcionIrpf> ClavesPercepcionIRPF
        {
            get
            {
                if (clavesPercepcionIRPF == null)
                    clavesPercepcionIRPF = RepositoryFactory.GetAll<ClavePercepcionIrpf>().ToList();

                return clavesPercepcionIRPF;
            }
        }

        private IList<SubClavePercepcionIrpf> SubClavesPercepcionIRPF
        {
            get
            {
                if (subClavesPercepcionIRPF == null)
                    subClavesPercepcionIRPF = RepositoryFactory.GetAll<SubClavePercepcionIrpf>().ToList();

                return subClavesPercepcionIRPF;
            }
        }

        private IList<Contrato> Contratos
        {
            get
            {
                if (contratos == null)
                    contratos = RepositoryFactory.GetAll<Contrato>().ToList();

                return contratos;
            }
        }

        private IList<Pais> Paises
        {
            get
            {
                if (paises == null)
                    paises = RepositoryFactory.GetAll<Pais>().ToList();

                return paises;
            }
        }

        private Pais pais;
        private Pais Pais
        {
            get
            {
                // Picks the country whose Codigo is 724. FirstOrDefault gives null when nothing
                // matches, and a null leaves the field unset, so every later read queries again.
                // The single-value properties below behave the same way.
                if (pais == null)
                    pais = RepositoryFactory.GetAll<Pais>().Where(x => x.Codigo == 724).FirstOrDefault();

                return pais;
            }
        }

        private TipoEntidad tipoEntidadJuridica;
        private TipoEntidad TipoEntidadJuridica
        {
            get
            {
                // Selects the entity type whose Codigo is "J". The property below does the same
                // lookup with "F".
                if (tipoEntidadJuridica == null)
                    tipoEntidadJuridica = RepositoryFactory.GetAll<TipoEntidad>().FirstOrDefault(x => x.Codigo == "J");

                return tipoEntidadJuridica;
            }
        }

        private TipoEntidad tipoEntidadFisica;
        private TipoEntidad TipoEntidadFisica
        {
            get
            {
                if (tipoEntidadFisica == null)
                    tipoEntidadFisica = RepositoryFactory.GetAll<TipoEntidad>().FirstOrDefault(x => x.Codigo == "F");

                return tipoEntidadFisica;
            }
        }

        private FormatoPresentacionIrpf formatoPresentancion;
        private FormatoPresentacionIrpf FormatoPresentancion
        {
            get
            {
                // Keeps the presentation format whose Value is
                // EFormatoPresentacionIrpf.Telematica. It is null when no such row exists.
                if (formatoPresentancion == null)
                    formatoPresentancion = RepositoryFactory.GetAll<FormatoPresentacionIrpf>().Where(x => x.Value == EFormatoPresentacionIrpf.Telematica).FirstOrDefault();

                return formatoPresentancion;
            }
        }

        private AgenciaTributariaPresentacionIrpf agencia;
        private AgenciaTributariaPresentacionIrpf Agencia
        {
            get
            {
                // Keeps the tax agency record whose Value is
                // EAgenciaTributariaPresentacionIrpf.AEAT. Like the others, it is null when no
                // such row exists.
                if (agencia == null)
                    agencia = RepositoryFactory.GetAll<AgenciaTributariaPresentacionIrpf>().Where(x => x.Value == EAgenciaTributariaPresentacionIrpf.AEAT).FirstOrDefault();

                return agencia;
            }
        }

        /// <summary>
        /// Método que ejecuta el traspaso de la generación de los convenios, empresaLaboral, empresa y trabajadores
        /// </summary>
        public void EjecutarTraspaso(ref DataTable empresas, ref DataTable trabajadores, ref DataTable convenios)
        {
            // InsertConveniosMaestros is called even when convenios is null, because the null
            // check comes after it. When convenios is null, the || short-circuits and Any is never
            // evaluated on the result. The base agreement is created when there is no agreements
            // table or when no created agreement has Codigo "999". For example, created codes
            // "100" and "200" trigger CreateConvenioMaestroBase, while a created "999" skips it.
            IList<ConvenioMaestro> conveniosMaestrosCreados = InsertConveniosMaestros(convenios);
            if (convenios == null ||
                !conveniosMaestrosCreados.Any(x => x.Codigo == "999"))
                CreateConvenioMaestroBase();

            IList<EmpresaLaboral> empresasCreadas = null;
            Dictionary<string, DataTable> dictionaryEmpresas = null;

            // When a companies table is given, its rows are turned into base and labour companies.
            // Without one, existing labour companies are reused.
            if (empresas != null)
            {
                // Rows with a null or empty CodigoEmpresa are dropped. Each company code maps to a
                // new DataTable holding only its rows, ordered by CodigoCentro using CustomSort.
                // For example, rows (A, c2), (B, c1), (A, c1) and ("", c3) give two keys, A with
                // two rows and B with one. Each group holds at least one row, so CopyToDataTable,
                // which throws on an empty sequence, does not fail here.
                dictionaryEmpresas = empresas.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.Field<string>("CodigoEmpresa"))).GroupBy(x => x.Field<string>("CodigoEmpresa"))
                                         .ToDictionary(x => x.Key, x => x.OrderBy(y => y.Field<string>("CodigoCentro"), new CustomSort()).CopyToDataTable());
                // Base Empresa records must be inserted first, because InsertEmpresasLaboral
                // builds the labour companies from them. It uses the same grouped rows and the
                // master agreements created above.
                IList<Empresa> empresasBase = InsertEmpresas(dictionaryEmpresas);
                empresasCreadas = InsertEmpresasLaboral(empresasBase, dictionaryEmpresas, conveniosMaestrosCreados);

            }
            else
            {
                // With no companies table, every EmpresaLaboral already stored is loaded, so
                // imported workers can still be linked to companies created earlier.
                empresasCreadas = RepositoryFactory.GetAll<EmpresaLaboral>().ToList();
            }

            if (trabajadores != null)
            {
                // Workers are matched against empresasCreadas. When a companies table was given,
                // that list holds only the companies created in this run, not ones already stored.
                IList<Trabajador> parteTrabajadoresCreados = InsertTrabajadores(empresasCreadas, trabajadores);
                foreach (Trabajador trabajador in parteTrabajadoresCreados)
                {
                    // Each worker returned by InsertTrabajadores is saved or updated individually,
                    // one repository call per worker, in the order the list returns them.
                    RepositoryFactory.SaveOrUpdate(trabajador);
                }
            }
        }
    }
}
