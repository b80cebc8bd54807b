/*
 * Converts between laboral company entities and their DTOs: it builds list rows, checks for
 * duplicates before saving, deep-clones an existing company with all its work centres, and
 * rebuilds an entity from an edit DTO. Clone reloads the source, clones the base Empresa, creates
 * a new EmpresaLaboral through the factory with master-data defaults, copies the source values,
 * and then rebuilds the main centre and each extra centre with CloneCentro. CloneCentro then
 * copies convenios, child lists, calendars with their holidays, and the IRPF configuration.
 * EntityFromDto either creates a fresh entity the same way or loads the stored one with its
 * Centros, and then overlays the DTO. All master-data lookups go through RepositoryFactory.
 */
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Evolution.Application.Services.Implementation.Empresas;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;
using Ralrolio.Evolution.Domain.Entities.Bancos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Bancos;
using Ralrolio.Evolution.Domain.Factories.Clientes;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Specifications;
using Ralrolio.Evolution.Laboral.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Domain.Factories;
using Empresa = Ralrolio.Evolution.Domain.Entities.Empresas.Empresa;
using Persona = Ralrolio.Evolution.Domain.Entities.Empresas.Persona;
using ConceptosPagasGarantias = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ConceptosPagasGarantias;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Empresas
{
    public partial class EmpresaLaboralService : ConcreteEmpresaService<EmpresaLaboral, EmpresaLaboralDto, EmpresaLaboralListDto>,
        Interfaces.Empresas.IEmpresaLaboralService
    {
        /// <summary>
        /// Builds a flat list row. Both casts to Persona require the runtime company to be a
        /// Persona. RazonSocial takes the person's full name when EsPersonaFisicia is true, and the
        /// stored business name otherwise.
        /// </summary>
        private static EmpresaLaboralListDto CrearListDto(Empresa empresa)
        {
            return new EmpresaLaboralListDto
            {
                Codigo = empresa.Codigo,
                NifCif = ((Persona)empresa).NifCif,
                RazonSocial = empresa.EsPersonaFisicia ? ((Persona)empresa).NombreCompleto : empresa.RazonSocial,
                CodigoPostal = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.CodigoPostal : string.Empty,
                Telefono = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Telefono : string.Empty,
                Movil = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Movil : string.Empty,
                Email = empresa.DomicilioFiscal != null ? empresa.DomicilioFiscal.Email : string.Empty
            };
        }

        protected override void CheckDuplicateEntity(EmpresaLaboral empresaLaboral)
        {
            // The base Empresa is checked for duplicates only when the laboral entity has not been
            // persisted yet; existing companies skip that check.
            if (empresaLaboral.IsTransient())
            {
                EmpresaService.CheckDuplicateEntity(empresaLaboral.Empresa);
            }

            // Self-join on Codigo that keeps pairs of distinct centre instances. Example: centres
            // A(01), B(01), C(02) give the pairs (A,A),(A,B),(B,A),(B,B),(C,C); the filter leaves
            // (A,B),(B,A), so A and B are reported. The query is deferred and runs again at each
            // Count or FirstOrDefault.
            var codigosDuplicados = empresaLaboral.GetAllCentros()
                .Join(empresaLaboral.GetAllCentros(), c => c.Codigo, c2 => c2.Codigo, (c, c2) => new { c, c2 })
                .Where(a => a.c != a.c2)
                .Select(a => a.c);

            if (codigosDuplicados.Count() > 0)
            {
                // The exception describes only the first duplicated centre, using its text, its
                // signature property names and their values joined with commas.
                throw new DuplicateException(
                    codigosDuplicados.FirstOrDefault().ToString(),
                    string.Join(", ", codigosDuplicados.FirstOrDefault().GetSignatureProperties().Select(x => x.Name)),
                    string.Join(", ", codigosDuplicados.FirstOrDefault().GetSignaturePropertiesValues()));
            }

            // The base duplicate check runs only after the centre codes have passed.
            base.CheckDuplicateEntity(empresaLaboral);
        }

        public override EmpresaLaboralDto Clone(int entityId)
        {
            var entity = GetEntityById(entityId);

            // Reloads the base company with DomicilioFiscal included so that the cloned Empresa
            // carries the fiscal address.
            var rawEmpresa = ObtenerEmpresaPorId(entity.Empresa.Id);
            Empresa clonedEmpresa = CloneEmpresa(rawEmpresa);
            // The factory needs the calculation conditions of the source main centre and the
            // default regime, IRPF period, format, agency, country and ConceptosPagasGarantias
            // code 2, each fetched as a single match from the repository.
            EmpresaLaboral clonedEntity =
                Domain.Factories.Empresas.EmpresaLaboralFactory.CreateEmpresa(
                    CloneCondicionesCalculoEmpresas(entity.MainCentro),
                    RepositoryFactory.GetSingleMatching<Regimen>(
                        EmpresaLaboralSpecification.GetRegimenGeneral()),
                    RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                    RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                    RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal()),
                    RepositoryFactory.GetSingleMatching<Pais>(
                        EmpresaLaboralSpecification.GetEspanya()),
                     RepositoryFactory.GetSingleMatching<Domain.Entities.Maestros.ConceptosPagasGarantias>(
                        ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2))
                    );
            // The cloned Empresa is attached before the values are copied, so that the clone's
            // centres can be built using the cloned Empresa's code.
            clonedEntity.AssignEmpresa(clonedEmpresa);
            clonedEntity = clonedEntity.CopyPropertyValuesFromDto(entity, true);


            // The main centre and every entry in Centros are rebuilt against the cloned company
            // code, not shared with the source.
            clonedEntity.AssignMainCentro(CloneCentro(entity.MainCentro, clonedEmpresa.Codigo));

            foreach (Centro centro in entity.Centros)
            {
                clonedEntity.AddCentro(CloneCentro(centro, clonedEmpresa.Codigo));
            }

            // Returns the clone as a DTO; nothing in this method persists it.
            return clonedEntity.ProjectedAs<EmpresaLaboralDto>(TypeAdapter);
        }

        private Empresa ObtenerEmpresaPorId(int id)
        {
            return RepositoryFactory.GetById<Empresa>(id, x => x.DomicilioFiscal);
        }

        private Centro CloneCentro(Centro source, string codigoEmpresa)
        {
            // The same ConceptosPagasGarantias lookup by code 2 is used for the company in Clone
            // and in EntityFromDto.
            var concptosPAsGarantias = RepositoryFactory.GetSingleMatching<Domain.Entities.Maestros.ConceptosPagasGarantias>(
                   ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2));
            // The new centre keeps the source's regime but takes the country and IRPF defaults
            // from the repository; the copy in the next step overlays the source values.
            var clonedCentro =
                Domain.Factories.Empresas.CentroFactory.CreateCentro(
                    CloneCondicionesCalculoEmpresas(source),
                    false,
                    source.ObtenerRegimen(),
                    RepositoryFactory.GetSingleMatching<Pais>(
                        EmpresaLaboralSpecification.GetEspanya()),
                        concptosPAsGarantias,
                    RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                    RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                    RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal()));

            clonedCentro = clonedCentro.CopyPropertyValuesFromDto(source, true);
            // Codigo and Nombre are assigned explicitly after the bulk copy, so the clone always
            // carries the source's code and name.
            clonedCentro.Codigo = source.Codigo;
            clonedCentro.Nombre = source.Nombre;

            foreach (ConvenioEmpresa convenioEmpresa in source.Convenios)
            {
                // Each convenio is cloned by id, given the source centre code and the target
                // company code.
                ConvenioEmpresa clonedConvenio = ConveniosCloner.CloneEntity<ConvenioEmpresa>(convenioEmpresa.Id, source.Codigo, codigoEmpresa);
                clonedCentro.AddConvenio(clonedConvenio);
            }

            // Each CloneList call takes a source collection, the factory that builds one copy of
            // an item, and the add method of the cloned centre.
            CloneList(source.CuentasBanco, CuentaBancoFactory.CreateCuentaBanco, clonedCentro.AddCuentaBanco);
            CloneList(source.Domicilios, Ralrolio.Evolution.Domain.Factories.Empresas.DomicilioFactory.CreateDomicilio, clonedCentro.AddDomicilio);
            CloneList(source.Representantes, CentroFactory.CreateRepresentante, clonedCentro.AddRepresentante);
            CloneList(source.Variaciones, CentroFactory.CreateVariacion, clonedCentro.AddVariacion);
            // CNAE lines pass an extra false argument to CloneList, unlike the other collections.
            CloneList(source.ConfiguracionSeguridadSocial.CodigosCnae, CodigoCNAEFactory.CreateLineaCodigoCNAE,
                clonedCentro.ConfiguracionSeguridadSocial.AddCodigoCnae, false);
            CloneList(source.ConfiguracionSeguridadSocial.CuentasCotizacion, CentroFactory.CreateCuentaCotizacion,
                clonedCentro.ConfiguracionSeguridadSocial.AddCuentaCotizacion);

            // Calendars must be cloned before the loop below, because each holiday list is
            // attached to the cloned calendar found by matching Calendario.Codigo.
            CloneList(source.DatosCalendarios, CentroFactory.CreateDatosCalendario, clonedCentro.WithDatosCalendarioWithoutExceptions);
            foreach (var calendario in source.DatosCalendarios)
            {
                var c = clonedCentro.DatosCalendarios.Where(x => x.Calendario.Codigo == calendario.Calendario.Codigo).FirstOrDefault();
                CloneList(calendario.Festivos, CalendarioFactory.CreateFestivoCentro, c.AddFestivo);
            }
            CloneList(source.Departamentos, DepartamentoFactory.CreateDepartamento, clonedCentro.AddDepartamento);

            // Actividad economica and administracion de hacienda are assigned to the configuration
            // the factory created, before AssignConfiguracionIrpf is called.
            clonedCentro.ConfiguracionIrpf.AssignActividadEconomica(source.ConfiguracionIrpf.ActividadEconomica);
            clonedCentro.ConfiguracionIrpf.AssignAdministracionHacienda(source.ConfiguracionIrpf.AdministracionHacienda);
            // Builds an IRPF configuration from the source's period, format and agency, then
            // copies the remaining source values onto it.
            clonedCentro.AssignConfiguracionIrpf(
                CentroFactory.CreateConfiguracionIrpf(
                    source.ConfiguracionIrpf.PeriodoPresentacionIrpf,
                    source.ConfiguracionIrpf.FormatoPresentacionIrpf,
                    source.ConfiguracionIrpf.AgenciaTributariaPresentacionIrpf));
            clonedCentro.ConfiguracionIrpf = clonedCentro.ConfiguracionIrpf.CopyPropertyValuesFromDto(source.ConfiguracionIrpf, true);

            return clonedCentro;
        }


        public override EmpresaLaboral EntityFromDto(EmpresaLaboralDto dto)
        {
            EmpresaLaboral empresaLaboral;
            // New DTOs start from a factory-built entity with fresh calculation conditions and
            // repository defaults, while existing ones are loaded by id together with their
            // Centros.
            if (dto.IsNew)
            {
                empresaLaboral = Domain.Factories.Empresas.EmpresaLaboralFactory.CreateEmpresa(
                    CreateCondicionesCalculoEmpresa(),
                    RepositoryFactory.GetSingleMatching<Regimen>(
                        EmpresaLaboralSpecification.GetRegimenGeneral()), 
                    RepositoryFactory.GetSingleMatching<PeriodoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetPeriodoTrimestral()),
                    RepositoryFactory.GetSingleMatching<FormatoPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetFormatoPresentacionIrpfTelematico()),
                    RepositoryFactory.GetSingleMatching<AgenciaTributariaPresentacionIrpf>(
                        EmpresaLaboralSpecification.GetAgenciaTributariaPresentacionIrpfEstatal()),
                    RepositoryFactory.GetSingleMatching<Pais>(
                        EmpresaLaboralSpecification.GetEspanya()),
                    RepositoryFactory.GetSingleMatching<Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.ConceptosPagasGarantias>(
                        ConceptosPagasGarantiasSpecification.GetConceptosPagasGarantiasByCodigo(2))
                    );
            }
            else
            {
                empresaLaboral =
                    RepositoryFactory.GetById<EmpresaLaboral>(dto.Id,
                        x => x.Centros);
            }

            // The DTO values overlay the new or loaded entity, and the steps after this one
            // resolve references and nested parts that need their own handling.
            empresaLaboral = empresaLaboral.CopyPropertyValuesFromDto(dto, false);

            // AgenciaTributariaPresentacionIrpf is resolved through CopyReference by property name
            // rather than taken from the bulk copy.
            empresaLaboral.AgenciaTributariaPresentacionIrpf =
                CopyReference<EmpresaLaboral, EmpresaLaboralDto, AgenciaTributariaPresentacionIrpf>(empresaLaboral, dto,
                    "AgenciaTributariaPresentacionIrpf");
            // The base company is rebuilt by EmpresaService from the nested DTO and attached.
            empresaLaboral.AssignEmpresa(EmpresaService.EntityFromDto(dto.Empresa));

            // Selected-centre data and the prevention-plan mode are filled on every call, and the
            // FLC values only when SetFLCCentros is set.
            FillCentroFromSelectedCentro(empresaLaboral, dto);
            FillModalidadPlanPrevencionRiesgosLaborales(empresaLaboral, dto);
            if (dto.SetFLCCentros) FillFLCCentros(empresaLaboral, dto.SelectedCentro);

            return empresaLaboral;
        }

        /// <summary>
        /// Añadimos aqui la logica que permite que los centros puedan tener para el cálculo del recibo datos que sólo tendremos en la empresa
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="centroDto"></param>
        private void FillFLCCentros(EmpresaLaboral entity, CentroDto centroDto)
        {
            // Does nothing when the entity or its Centros is null; centroDto itself is not
            // null-checked.
            if (entity != null && entity.Centros != null)
            {
                // Copies the four FLC values of the selected centre DTO onto every centre in
                // Centros, overwriting whatever each centre had.
                for (int f = 0; f < entity.Centros.Count; f++)
                {
                    entity.Centros[f].FLC1FundacionLaboralConstruccionAsturias = centroDto.FLC1FundacionLaboralConstruccionAsturias;
                    entity.Centros[f].FLCPagoAnual = centroDto.FLCPagoAnual;
                    entity.Centros[f].FLCPagoMensual = centroDto.FLCPagoMensual;
                    entity.Centros[f].FLCPagoSemestral = centroDto.FLCPagoSemestral;
                }
            }
        }
    }
}
