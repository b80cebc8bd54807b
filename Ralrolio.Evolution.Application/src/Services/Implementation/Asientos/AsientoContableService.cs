/*
 * Converts accounting entries (AsientoContable) and their lines (ApunteContable) between entities
 * and DTOs, numbers new entries per Empresa, and answers the lookups and listings that screens
 * need, filtered by Empresa, fiscal year, entry number and date. EntityFromDto loads or creates
 * the entity, copies the DTO values, resolves references by id, rebuilds the Apuntes collection in
 * DTO order and deletes lines the DTO no longer holds. Delete takes the same steps in reverse,
 * removing lines before the entry. Work on single lines is handed to IApunteContableService, and
 * account code formatting and balance calculation go to ICuentaYSubcuentaService. Both services
 * are received once in the constructor.
 */
namespace Ralrolio.Evolution.Application.Services.Implementation.Asientos
{
    using Ralrolio.Core.Application;
    using Ralrolio.Core.Application.Authorization.Interfaces;
    using Ralrolio.Core.Domain;
    using Ralrolio.Core.Domain.Specification;
    using Ralrolio.Core.Infraestructure.Utils;
    using Dto.Asientos;
    using Dto.Empresas;
    using Dto.Empresas.EjerciciosFiscales;
    using Dto.Listados;
    using Dto.Maestros;
    using Domain.Entities.Asientos;
    using Domain.Factories.Maestros;
    using Domain.Factories.Asientos;
    using Domain.Validation;
    using Domain.Business.Interfaces;
    using Domain.Entities.Maestros;

    using System.Collections.Generic;
    using System.Linq;
    using System;
    using Services.Interfaces.Asientos;
    using Ralrolio.Core.Application.Dto;
    using Domain.Entities.Empresas;
    using Domain.Entities.Empresas.EjerciciosFiscales;

    /// <summary>
    /// Application service for AsientoContable built on BaseService. It adds per-Empresa queries,
    /// flattened list rows and the child-line handling that the generic base does not do.
    /// </summary>
    public class AsientoContableService : Core.Application.BaseService<AsientoContable, AsientoContableDto, AsientoContableListDto>, IAsientoContableService
    {
        /// <summary>
        /// Set only by the constructor through the private property. It handles conversion and
        /// cloning of single lines.
        /// </summary>
        private IApunteContableService apunteContableService;
        /// <summary>
        /// Set only by the constructor. It formats account codes and recalculates balances.
        /// </summary>
        private ICuentaYSubcuentaService cuentaYSubcuentaService;

        /// <summary>
        /// The two extra services are stored for later calls, and the rest of the dependencies go
        /// to BaseService.
        /// </summary>
        public AsientoContableService(IRepositoryFactory repositoryFactory, ITypeAdapter typeAdapter,
           IAuthorizationManager authorizationManager, IEntityDuplicateChecker duplicateChecker, ICuentaYSubcuentaService cuentaYSubcuentaService,
             IApunteContableService apunteContableService)
            : base(repositoryFactory, typeAdapter, authorizationManager, duplicateChecker)
        {
            this.ApunteContableService = apunteContableService;
            this.CuentaYSubcuentaService = cuentaYSubcuentaService;
        }

        private IApunteContableService ApunteContableService
        {
            get { return apunteContableService; }
            set { apunteContableService = value; }
        }

        private ICuentaYSubcuentaService CuentaYSubcuentaService
        {
            set { cuentaYSubcuentaService = value; }
            get { return cuentaYSubcuentaService; }
        }


        /// <summary>
        /// Creates a line through the factory and projects it to a DTO. It does no repository
        /// lookup and no numbering.
        /// </summary>
        public ApunteContableDto NewApunteContable()
        {
            return ApunteContableFactory.CreateApunteContable().ProjectedAs<ApunteContableDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Returns null when no Empresa is given. Otherwise it loads the Empresa by id, builds an
        /// account for it through the factory and reduces it to a list row whose Saldo is 0.
        /// </summary>
        public CuentaContableEmpresaListDto NewCuentaContable(EmpresaDto empresa)
        {
            if (empresa == null) return null;
            var cc = CuentaContableFactory.CreateCuentaContable(this.RepositoryFactory.GetById<Empresa>(empresa.Id)).ProjectedAs<CuentaContableEmpresaDto>(this.TypeAdapter);
            return Dto2List(cc);
        }

        /// <summary>
        /// Builds a fresh account for the Empresa and copies only the four code and description
        /// fields from the list row. The Id comes from the factory, not from cuentaContable, and a
        /// null cuentaContable throws at the first property read.
        /// </summary>
        public CuentaContableEmpresaDto CuentaContableListToDto(EmpresaDto empresa, CuentaContableEmpresaListDto cuentaContable)
        {
            if (empresa == null) return null;
            var cc = CuentaContableFactory.CreateCuentaContable(this.RepositoryFactory.GetById<Empresa>(empresa.Id)).ProjectedAs<CuentaContableEmpresaDto>(this.TypeAdapter);
            cc.Cuenta = cuentaContable.Cuenta;
            cc.Descripcion = cuentaContable.Descripcion;
            cc.EsSubcuenta = cuentaContable.EsSubCuenta;
            cc.Subcuenta = cuentaContable.Subcuenta;            
            return cc;
        }


        /// <summary>
        /// Builds an unsaved copy of a stored entry. Scalar values are copied first, and then the
        /// EjercicioFiscal and TipoDiario references are assigned explicitly. Each line is cloned
        /// through ApunteContableService.CloneEntity, so the copy shares no line instances with the
        /// original.
        /// </summary>
        public override AsientoContableDto Clone(int entityId)
        {
            var asiento = this.RepositoryFactory.GetById<AsientoContable>(entityId);
            var asientoClone = AsientoContableFactory.CreateAsientoContable();
            asientoClone = asientoClone.CopyPropertyValuesFromDto(asiento, true);

            asientoClone.EjercicioFiscal = asiento.EjercicioFiscal;
            asientoClone.TipoDiario = asiento.TipoDiario;

            foreach (var apunte in asiento.Apuntes)
            {               
                asientoClone.Apuntes.Add(ApunteContableService.CloneEntity(apunte));
            }            

            return asientoClone.ProjectedAs<AsientoContableDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Turns a DTO into an entity that is ready to persist. New DTOs get a factory entity and
        /// existing ones are reloaded by Id. Reference fields are reloaded by id, and the line
        /// collection is reconciled so that it matches the DTO exactly.
        /// </summary>
        public override AsientoContable EntityFromDto(AsientoContableDto dto)
        {
            AsientoContable entity;
            if (dto.IsNew)
            {
                entity = AsientoContableFactory.CreateAsientoContable();
            }
            else
                entity = this.RepositoryFactory.GetById<AsientoContable>(dto.Id);

            entity = entity.CopyPropertyValuesFromDto(dto, false);
            // Only new entries get a number here, after the DTO values are copied, so an
            // existing entry keeps the number stored with it.
            if (dto.IsNew)
                entity.NumeroAsiento = CalculaSiguienteNumeroAsiento(dto.Empresa);

            // A null DTO reference clears the entity's reference. A non-null one is always
            // reloaded from the repository, so fields on the nested DTO are ignored.
            entity.EjercicioFiscal = dto.EjercicioFiscal == null ? null : this.RepositoryFactory.GetById<EjercicioFiscal>(dto.EjercicioFiscal.Id);
            entity.TipoDiario = dto.TipoDiario == null ? null : this.RepositoryFactory.GetById<Domain.Entities.Asientos.TipoDiario>(dto.TipoDiario.Id);
            // The Empresa is set only when the entity has none, so an existing entry keeps its
            // Empresa even if the DTO names another one. When it is needed, dto.Empresa must not
            // be null.
            if (entity.Empresa==null)
                entity.Empresa = this.RepositoryFactory.GetById<Empresa>(dto.Empresa.Id);
            var listapuntes = new List<ApunteContable>();
            ApunteContable apunte;
            // A line whose Subcuenta has Id 0 (such as a row from BuscarCuentaContable) is
            // resolved by its Subcuenta code within dto.Empresa, and the line DTO is updated in
            // place.
            foreach (var acdto in dto.Apuntes) {                
                if (acdto.Subcuenta.Id == 0)
                    acdto.Subcuenta = GetCuentaContableByCodeSubcuenta(acdto.Subcuenta.Subcuenta, dto.Empresa);

                apunte = null;
                // For a stored line, the loaded instance is reused only when acdto.Equals reports
                // it equal. Otherwise the line is rebuilt from the DTO through
                // ApunteContableService. New lines (Id 0) are always built from the DTO.
                if (acdto.Id != 0)
                {
                    apunte = entity.Apuntes.Where(c => c.Id == acdto.Id).FirstOrDefault();
                    if (!acdto.Equals(apunte))
                        apunte = ApunteContableService.PublicEntityFromDto(acdto);
                }
                else
                    apunte = ApunteContableService.PublicEntityFromDto(acdto);
                
                listapuntes.Add(apunte);
            }

            var delapuntes = new List<ApunteContable>();
            foreach (var p in entity.Apuntes)
            {
                if (listapuntes.Where(a => a.Id == p.Id).FirstOrDefault() == null)
                    delapuntes.Add(p);
            }
            // The collection is cleared and refilled, so its order follows the DTO's line order.
            entity.Apuntes.Clear();
            foreach (var p in listapuntes){                
                apunte = p;                
                entity.Apuntes.Add(apunte);
            }
            // Removed lines are deleted through the repository by Id after they have left the
            // collection.
            foreach (var p in delapuntes)
            {
                apunte = p;                
                this.RepositoryFactory.Delete<ApunteContable>(apunte.Id);
            }
            return entity;
        }

        /// <summary>
        /// Fecha and FechaGrabacion start at the current local time. NumeroAsiento is assigned
        /// later, in EntityFromDto.
        /// </summary>
        public override AsientoContableDto NewDto()
        {
            var a = AsientoContableFactory.CreateAsientoContable().ProjectedAs<AsientoContableDto>(this.TypeAdapter);
            a.Fecha = DateTime.Now;
            a.FechaGrabacion = DateTime.Now;
            return a;
        }

        /// <summary>
        /// A null validator result counts as invalid, so both a missing result and a failed one
        /// return false.
        /// </summary>
        protected override bool Validate(AsientoContable entity)
        {
            var validator = new AsientoContableValidator();
            var result = validator.Validate(entity);
            return result != null && result.IsValid;
        }

        /// <summary>
        /// Loads the Empresa by the DTO's Id and builds one flat row per line.
        /// </summary>
        public IList<AsientoContableListDto> GetAllByEmpresa(EmpresaDto empresa)
        {
            Empresa emp = this.RepositoryFactory.GetById<Empresa>(empresa.Id);
            return BuildAsientoContableList(emp);
        }

        /// <summary>
        /// Loads the Empresa by the DTO's Id and builds one row per entry with its lines nested
        /// inside.
        /// </summary>
        public IList<AsientoContableListDto> GetAllByEmpresaAnidado(EmpresaDto empresa)
        {
            Empresa emp = this.RepositoryFactory.GetById<Empresa>(empresa.Id);
            return BuildAsientoContableListAnidado(emp);
        }

        /// <summary>
        /// Flattens each entry of the Empresa into one row per line, and each row repeats the
        /// entry's header fields. For example, an entry with three lines gives three rows. An entry
        /// with no lines still gets one header-only row, so no entry is dropped.
        /// </summary>
        private IList<AsientoContableListDto> BuildAsientoContableList(Empresa empresa)
        {            
            var spec = new DirectSpecification<AsientoContable>(x => x.Empresa.Id == empresa.Id);            
            var lista = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).ToList();
            var listDto = new List<AsientoContableListDto>();
            foreach(var i in lista)
            {
                // The lines are copied into a new list before iterating.
                var apuntes = new List<ApunteContable>(i.Apuntes);
                if (apuntes.Count == 0)
                    listDto.Add(CrearListDto(i, false));
                else
                    foreach (var a in apuntes)
                    {
                        var list = CrearListDto(i, false);
                        FillListDto(i, a, list);
                        listDto.Add(list);
                    }
            }                                
            return listDto;
        }

        /// <summary>
        /// Produces exactly one row per entry of the Empresa and attaches its lines as projected
        /// DTOs.
        /// </summary>
        private IList<AsientoContableListDto> BuildAsientoContableListAnidado(Empresa empresa)
        {
            var spec = new DirectSpecification<AsientoContable>(x => x.Empresa.Id == empresa.Id);
            var lista = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).ToList();
            var listDto = new List<AsientoContableListDto>();
            foreach (var i in lista)
            {
                listDto.Add(CrearListDto(i, true));
            }
            return listDto;
        }

        /// <summary>
        /// Fills the header fields of a row. When incluirApuntes is true, it also fills the nested
        /// Apuntes list.
        /// </summary>
        private AsientoContableListDto CrearListDto(AsientoContable asiento, bool incluirApuntes)
        {
            var list = new AsientoContableListDto();
            list.Id = asiento.Id;
            // The placeholders are used out of order, so the text reads Id, Fecha, then
            // FechaGrabacion with Usuario in brackets, then the TipoDiario description. The Id is
            // used here, not NumeroAsiento. Missing dates or a missing TipoDiario become empty
            // text.
            list.DescripcionAsiento = string.Format("{0} {1} ({3} [{2}]) - {4}", asiento.Id, asiento.Fecha.HasValue ? asiento.Fecha.Value.ToString("dd/MM/yyyy") : string.Empty,
                asiento.Usuario, asiento.FechaGrabacion.HasValue ? asiento.FechaGrabacion.Value.ToString("dd/MM/yyyy") : string.Empty, asiento.TipoDiario == null ? string.Empty : asiento.TipoDiario.Descripcion);
            list.Fecha = asiento.Fecha;
            list.FechaGrabacion = asiento.FechaGrabacion;
            list.Usuario = asiento.Usuario;
            list.NumeroAsiento = asiento.NumeroAsiento;
            list.TipoDiario = asiento.TipoDiario == null ? string.Empty : asiento.TipoDiario.Descripcion;
            if (incluirApuntes)
            {
                list.Apuntes = new List<ApunteContableDto>();
                foreach (var a in asiento.Apuntes)
                    list.Apuntes.Add((a as ApunteContable).ProjectedAs<ApunteContableDto>(this.TypeAdapter));
            }
            return list;
        }

        /// <summary>
        /// Copies one line's values into a row that already carries its entry header.
        /// </summary>
        private void FillListDto(AsientoContable asiento, ApunteContable apunte, AsientoContableListDto list)
        {
            // NumeroApunte is parsed from its text into ulong, so it must be a non-negative whole
            // number, or Parse throws.
            list.Apunte = ulong.Parse(apunte.NumeroApunte.ToString());
            list.Auxiliar1 = apunte.Auxiliar1;
            list.Auxiliar2 = apunte.Auxiliar2;
            list.CentroDeCoste = apunte.CentroDeCoste == null ? string.Empty : apunte.CentroDeCoste.Descripcion;
            list.Concepto = apunte.Concepto;
            // Debe and Haber become empty text when null. Otherwise they use the default ToString
            // of the value, which follows the current culture.
            list.Debe = apunte.Debe.HasValue ? apunte.Debe.Value.ToString() : string.Empty;
            list.Documento = apunte.Documento;
            list.Factura = apunte.Factura;
            list.Haber = apunte.Haber.HasValue ? apunte.Haber.Value.ToString() : string.Empty;
            list.Referencia = apunte.Referencia;
            // Shown as the account's Cuenta followed by its Descripcion, separated by a space.
            list.Subcuenta = apunte.Subcuenta == null ? string.Empty : string.Format("{0} {1}", apunte.Subcuenta.Cuenta, apunte.Subcuenta.Descripcion);
        }

        /// <summary>
        /// Returns every account of the Empresa, with no filter on EsSubcuenta.
        /// </summary>
        public IList<CuentaContableEmpresaDto> GetSubCuentas(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<CuentaContableEmpresa>(x => x.Empresa.Id == empresa.Id);
                       
            return this.RepositoryFactory.GetAllMatching<CuentaContableEmpresa>(spec).ProjectedAsCollection<CuentaContableEmpresa, CuentaContableEmpresaDto>();
        }

        /// <summary>
        /// Returns every fiscal year in the repository, with no Empresa filter.
        /// </summary>
        public IList<Dto.Empresas.EjerciciosFiscales.EjercicioFiscalDto> GetEjerciciosFiscales()
        {
            return this.RepositoryFactory.GetAll<EjercicioFiscal>().ProjectedAsCollection<EjercicioFiscal, EjercicioFiscalDto>();
        }

        public IList<TipoDiarioDto> GetTiposDiario(EmpresaDto empresa)
        {
            // Includes journal types that have no Empresa as well as those belonging to the given
            // one.
            var spec = new DirectSpecification<Domain.Entities.Asientos.TipoDiario>(x => x.Empresa == null || x.Empresa.Id == empresa.Id);
            return this.RepositoryFactory.GetAllMatching<Domain.Entities.Asientos.TipoDiario>(spec).ProjectedAsCollection<Domain.Entities.Asientos.TipoDiario, TipoDiarioDto>();
        }

        public IList<AsientoContableDto> GetAsientosContables(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<AsientoContable>(x => x.Empresa.Id == empresa.Id);
            return this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).ProjectedAsCollection<AsientoContable, AsientoContableDto>();
        }

        /// <summary>
        /// Hands back the DTO's own list, with no repository access.
        /// </summary>
        public IList<ApunteContableDto> GetApuntesContables(AsientoContableDto asiento)
        {
            return asiento.Apuntes;
        }

        /// <summary>
        /// Lists the lines that post to one account, across the Empresa's entries within the date
        /// range. Entries without a Fecha pass both date bounds. Each row carries the entry's Id
        /// and NumeroAsiento together with the line's values.
        /// </summary>
        public IList<ApunteContableListadoDto> GetApuntesContables(EmpresaDto empresa, CuentaContableEmpresaDto cuentaContable, DateTime? fechaDesde, DateTime? fechaHasta)
        {
            var listado = new List<ApunteContableListadoDto>();            
            var spec = new DirectSpecification<AsientoContable>(item => item.Empresa.Id == empresa.Id && 
                (!item.Fecha.HasValue || item.Fecha.Value >= fechaDesde) && (!item.Fecha.HasValue || item.Fecha.Value <= fechaHasta));

            var asientos = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).ToList();

            foreach (var asiento in asientos)
            {
                // Lines are matched on the account Id, so cuentaContable must be a stored account
                // rather than one that is known only by its code.
                var cuentas = asiento.Apuntes.Where(a => a.Subcuenta.Id == cuentaContable.Id);
                foreach (var apunte in cuentas)
                {
                    var item = new ApunteContableListadoDto()
                    {
                        Id = asiento.Id,
                        Fecha = asiento.Fecha,
                        Asiento = asiento.NumeroAsiento,
                        Apunte = apunte.NumeroApunte,
                        Factura = apunte.Factura,
                        Documento = apunte.Documento,
                        Contrapartida = apunte.Contrapartida,
                        Concepto = apunte.Concepto,
                        Debe = apunte.Debe,
                        Haber = apunte.Haber
                    };
                    listado.Add(item);
                }
            }
            return listado;
        }

        /// <summary>
        /// Like the two lookups after it, this returns every record of one kind that belongs to the
        /// Empresa, projected to DTOs.
        /// </summary>
        public IList<CentroDeCosteDto> GetCentrosDeCoste(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<CentroDeCoste>(x => x.Empresa.Id == empresa.Id);
            return this.RepositoryFactory.GetAllMatching<CentroDeCoste>(spec).ProjectedAsCollection<CentroDeCoste, CentroDeCosteDto>();
        }

        public IList<ReferenciaApunteContableDto> GetReferencias(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<ReferenciaApunteContable>(x => x.Empresa.Id == empresa.Id);
            return this.RepositoryFactory.GetAllMatching<ReferenciaApunteContable>(spec).ProjectedAsCollection<ReferenciaApunteContable, ReferenciaApunteContableDto>();
        }

        public IList<ConceptoApunteContableDto> GetConceptos(EmpresaDto empresa)
        {
            var spec = new DirectSpecification<ConceptoApunteContable>(x => x.Empresa.Id == empresa.Id);
            return this.RepositoryFactory.GetAllMatching<ConceptoApunteContable>(spec).ProjectedAsCollection<ConceptoApunteContable, ConceptoApunteContableDto>();
        }

        /// <summary>
        /// Picks the first fiscal year that IsFechaInEjercicioFiscal accepts for the date, or null
        /// when none matches.
        /// </summary>
        public EjercicioFiscalDto GetEjercicioFiscal(DateTime fecha)
        {
            var spec = new DirectSpecification<EjercicioFiscal>(x => IsFechaInEjercicioFiscal(x, fecha));
            return this.RepositoryFactory.GetAllMatching<EjercicioFiscal>(spec).ProjectedAsCollection<EjercicioFiscal, EjercicioFiscalDto>(this.TypeAdapter).FirstOrDefault();            
        }

        /// <summary>
        /// Searches the Empresa's subaccounts. An empty code returns all of them. Otherwise the
        /// code is formatted first, and a subaccount matches when its Subcuenta starts with the
        /// formatted code or its Descripcion contains it.
        /// </summary>
        public IList<CuentaContableEmpresaListDto> BuscarCuentaContable(string codigo, EmpresaDto empresa)
        {
            var codigoFormateado = CuentaYSubcuentaService.FormatCuentaContable(codigo, empresa.Id);            
                        
            var spec = new DirectSpecification<CuentaContableEmpresa>(x => (x.EsSubcuenta && x.Empresa.Id == empresa.Id) && 
                (string.IsNullOrEmpty(codigo) || x.Subcuenta.StartsWith(codigoFormateado) || x.Descripcion.Contains(codigoFormateado)));

            var cc = this.RepositoryFactory.GetAllMatching<CuentaContableEmpresa>(spec).Select(c => new { c.Id, c.Cuenta, c.Subcuenta, c.Descripcion }).ToList();
            var ccd = new List<CuentaContableEmpresaListDto>();
            foreach(var c in cc){
                // Only the code fields are set and EsSubCuenta is forced to true. The Id is not
                // set here, and callers such as EntityFromDto and GetSaldoDeSubcuenta treat Id 0
                // as a signal to look the account up again by its Subcuenta code.
                var cd = new CuentaContableEmpresaListDto();
                cd.Cuenta = c.Cuenta;
                cd.Subcuenta = c.Subcuenta;
                cd.Descripcion = c.Descripcion;
                cd.EsSubCuenta = true;
                ccd.Add(cd);
            }
            
            return ccd;
        }
        
        /// <summary>
        /// Searches the Empresa's entries with inclusive ranges on NumeroAsiento and Fecha. For
        /// example, asientoDesde 1 and asientoHasta 10 include both entry 1 and entry 10. Entries
        /// without a Fecha fail the date comparisons. A null ejercicio drops the fiscal year
        /// filter.
        /// </summary>
        public IList<AsientoContableListDto> BuscarAsientos(EmpresaDto empresa, EjercicioFiscalDto ejercicio, int asientoDesde, int asientoHasta, DateTime fechaDesde, DateTime fechaHasta)
        {
            // A null Empresa yields an empty list rather than null.
            if (empresa == null) return new List<AsientoContableListDto>();
            if (ejercicio == null)
            {
                return
                RepositoryFactory.GetAll<AsientoContable>().Where(c => c.Empresa != null && c.Empresa.Id == empresa.Id
                    && (c.NumeroAsiento >= asientoDesde && c.NumeroAsiento <= asientoHasta) && (c.Fecha >= fechaDesde && c.Fecha <= fechaHasta)).ToList()
                    .ProjectedAsCollection<AsientoContable, AsientoContableListDto>(this.TypeAdapter);
            }
            else
            {
                return
                RepositoryFactory.GetAll<AsientoContable>().Where(c => c.Empresa != null && c.Empresa.Id == empresa.Id && (c.EjercicioFiscal != null && c.EjercicioFiscal.Id == ejercicio.Id)
                    && (c.NumeroAsiento >= asientoDesde && c.NumeroAsiento <= asientoHasta) && (c.Fecha >= fechaDesde && c.Fecha <= fechaHasta)).ToList()
                    .ProjectedAsCollection<AsientoContable, AsientoContableListDto>(this.TypeAdapter);
            }
        }

        /// <summary>
        /// Returns a compact summary for each entry, including the count of its lines. Unlike
        /// BuscarAsientos, this requires both the Empresa and the ejercicio and returns an empty
        /// list if either is missing.
        /// </summary>
        public IList<AsientoContableReducidoListDto> BuscarAsientosReducido(EmpresaDto empresa, EjercicioFiscalDto ejercicio, int asientoDesde, int asientoHasta, DateTime fechaDesde, DateTime fechaHasta)
        {
            var listado = new List<AsientoContableReducidoListDto>();
            if (empresa == null || ejercicio == null) return listado;            
            var list = RepositoryFactory.GetAll<AsientoContable>().Where(c => c.Empresa != null && c.Empresa.Id == empresa.Id && (c.EjercicioFiscal != null && c.EjercicioFiscal.Id == ejercicio.Id)
                    && (c.NumeroAsiento >= asientoDesde && c.NumeroAsiento <= asientoHasta) && (c.Fecha >= fechaDesde && c.Fecha <= fechaHasta))
                    .Select(p => new { p.Id, p.Fecha, 
                        p.TipoDiario.Descripcion, 
                        p.NumeroAsiento, 
                        p.Apuntes.Count, 
                        p.Usuario, 
                        p.FechaGrabacion }).ToList();

            foreach (var a in list)
            {
                var ar = new AsientoContableReducidoListDto() { 
                    Fecha = a.Fecha, 
                    Id = a.Id, 
                    NumeroAsiento = a.NumeroAsiento, 
                    TipoDiario = a.Descripcion, 
                    NumeroDeApuntes = a.Count, 
                    Usuario = a.Usuario, 
                    FechaGrabacion = a.FechaGrabacion 
                };
                listado.Add(ar);
            }
            return listado;
        }

        /// <summary>
        /// Public wrapper around EntityFromDto. It has the same effects, including numbering new
        /// entries and deleting lines that were removed.
        /// </summary>
        public AsientoContable PublicEntityFromDto(AsientoContableDto asiento)
        {
            return EntityFromDto(asiento);
        }

        /// <summary>
        /// Reads the stored balance of a subaccount for one fiscal year and does not compute it
        /// from lines. It returns 0 when the subaccount is null, cannot be resolved by code, has no
        /// Saldos, or has no Saldo for that fiscal year.
        /// </summary>
        public double GetSaldoDeSubcuenta(CuentaContableEmpresaListDto subcuenta, EjercicioFiscalDto ejercicio)
        {
            double valor = 0;

            if (subcuenta != null)
            {
                // An account known only by its code is resolved within ejercicio.Empresa, so in
                // that case ejercicio must not be null.
                if (subcuenta.Id == 0)
                    subcuenta = GetCuentaContableByCodeSubcuenta(subcuenta.Subcuenta, ejercicio.Empresa);
                if (subcuenta == null)
                    return valor;

                var saldos = this.RepositoryFactory.GetById<CuentaContableEmpresa>(subcuenta.Id).Saldos;

                if (saldos != null)
                {
                    var saldo = saldos.Where(c => c.Ejercicio.Id == ejercicio.Id).FirstOrDefault();
                    if (saldo != null) valor = saldo.Valor;
                }
            }
            return valor;
        }

        /// <summary>
        /// Returns null without an Empresa. With an ejercicio, the match must also belong to that
        /// fiscal year. Without one, it takes the first entry of the Empresa that has the number.
        /// </summary>
        public AsientoContableDto GetAsientoContableByNumeroAsiento(int numeroAsiento, EmpresaDto empresa, EjercicioFiscalDto ejercicio)
        {
            if (empresa == null)
                return null;

            DirectSpecification<AsientoContable> spec;
            if (ejercicio != null)
            {
                spec = new DirectSpecification<AsientoContable>(c => c.Empresa.Id == empresa.Id && c.NumeroAsiento == numeroAsiento && c.EjercicioFiscal.Id == ejercicio.Id);
            }
            else {
                spec = new DirectSpecification<AsientoContable>(c => c.Empresa.Id == empresa.Id && c.NumeroAsiento == numeroAsiento);
            }

            var asiento = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).FirstOrDefault();
            return asiento == null ? null : (AsientoContableDto) asiento.ProjectedAs<AsientoContableDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Finds the entry whose lines include the given line's Id and projects the first such
        /// entry.
        /// </summary>
        public AsientoContableDto GetAsientoContableOfApunte(ApunteContableDto apunte)
        {
            var spec = new DirectSpecification<AsientoContable>(c => c.Apuntes.Select(x => x.Id).Contains(apunte.Id));
            var asiento = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).FirstOrDefault();
            return asiento.ProjectedAs<AsientoContableDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Numbers run per Empresa across all fiscal years: the result is the highest existing
        /// number plus one, or 1 when the Empresa has none. For example, existing numbers 1, 2 and
        /// 5 give 6, and gaps are not filled. A null Empresa returns -1.
        /// </summary>
        public int CalculaSiguienteNumeroAsiento(EmpresaDto empresa)
        {
            if (empresa == null) return -1;
            var spec = new DirectSpecification<AsientoContable>(x => x.Empresa.Id == empresa.Id);
            var numerosAsiento = this.RepositoryFactory.GetAllMatching<AsientoContable>(spec).OrderBy(c => c.NumeroAsiento).Select(c => c.NumeroAsiento).ToList();
            return numerosAsiento.Count > 0 ? numerosAsiento[numerosAsiento.Count - 1] + 1 : 1;
        }

        /// <summary>
        /// Finds the Empresa's account whose Subcuenta exactly equals the code (CompareTo returns
        /// 0). It returns null for an empty code or a null Empresa.
        /// </summary>
        public CuentaContableEmpresaListDto GetCuentaContableByCodeSubcuenta(string Subcuenta, EmpresaDto empresa)
        {
            if (string.IsNullOrEmpty(Subcuenta) || empresa==null)
                return null;

            var spec = new DirectSpecification<CuentaContableEmpresa>(x => x.Empresa.Id == empresa.Id && (x.Subcuenta.CompareTo(Subcuenta)==0));
            var c = this.RepositoryFactory.GetAllMatching<CuentaContableEmpresa>(spec).FirstOrDefault().ProjectedAs<CuentaContableEmpresaDto>(this.TypeAdapter);
            return Dto2List(c);
        }

        /// <summary>
        /// Id 0 is treated as "no account" and returns null without a lookup.
        /// </summary>
        public CuentaContableEmpresaDto GetCuentaContableById(int id)
        {
            if (id == 0)
                return null;

            return this.RepositoryFactory.GetById<CuentaContableEmpresa>(id).ProjectedAs<CuentaContableEmpresaDto>(this.TypeAdapter);
        }

        /// <summary>
        /// Reduces an account DTO to a list row and passes null through. Saldo is always 0 here,
        /// and the real balance comes from GetSaldoDeSubcuenta.
        /// </summary>
        private CuentaContableEmpresaListDto Dto2List(CuentaContableEmpresaDto dto)
        {
            if (dto == null)
                return null;

            return new CuentaContableEmpresaListDto()
            {
                Id = dto.Id,
                Cuenta = dto.Cuenta,
                Descripcion = dto.Descripcion,
                EsSubCuenta = dto.EsSubcuenta,
                Subcuenta = dto.Subcuenta,
                Saldo = 0
            };
        }

        /// <summary>
        /// Takes the TipoDiario of the entry with the highest Id in the repository. It returns null
        /// when there are no entries or when that entry has no TipoDiario.
        /// </summary>
        public TipoDiarioDto GetLastTipoDiario(EmpresaDto empresa)
        {
            var asiento = RepositoryFactory.GetAll<AsientoContable>().OrderByDescending(c => c.Id).Select(c => c.TipoDiario).FirstOrDefault();
            if (asiento == null) return null;
            return asiento.ProjectedAs<TipoDiarioDto>(this.TypeAdapter);
        }

        /// <summary>
        /// For a fiscal year that is not split, a date matches when the text of its Year equals the
        /// Descripcion. For a split period, the date must fall inside one of the two inclusive
        /// ranges, Desde1 to Hasta1 or Desde2 to Hasta2.
        /// </summary>
        private bool IsFechaInEjercicioFiscal(EjercicioFiscal ejercicio, DateTime fecha)
        {
            if (!ejercicio.EsPeriodoPartido)
                return ejercicio.Descripcion == fecha.Year.ToString();

            return ((ejercicio.Desde1 <= fecha && ejercicio.Hasta1 >= fecha) || (ejercicio.Desde2 <= fecha && ejercicio.Hasta2 >= fecha));
        }
        public string FormatCuentaContable(string codigo, EmpresaDto empresa)
        {
            return CuentaYSubcuentaService.FormatCuentaContable(codigo, empresa.Id);
        }

        /// <summary>
        /// Has the balances of every subaccount used by the entry's lines recalculated, then
        /// returns a fresh copy of the stored entry rather than the DTO that was passed in. When no
        /// ejercicio is given, it uses the first fiscal year of the Empresa whose FechaInicio to
        /// FechaFin range contains the entry's Fecha.
        /// </summary>
        public AsientoContableDto CalcularSaldoDeSubcuentas(AsientoContableDto asiento, EjercicioFiscalDto ejercicio)
        {
            var cuentas = asiento.Apuntes.Select(c => c.Subcuenta.Id).ToList();
            if(ejercicio==null)
                ejercicio = asiento.Empresa.EjerciciosFiscales.Where(x => x.FechaInicio <= asiento.Fecha && x.FechaFin >= asiento.Fecha).FirstOrDefault();
            
            // -1 is passed when no fiscal year could be resolved.
            int ej = ejercicio == null ? -1 : ejercicio.Id;
                        
            CuentaYSubcuentaService.CalculaSaldo(cuentas, ej);
            // The entry is reloaded by number. With a null ejercicio, the fiscal year filter is
            // dropped, and the result is null if the entry is not stored.
            return GetAsientoContableByNumeroAsiento(asiento.NumeroAsiento, asiento.Empresa, ejercicio);
        }
                
        /// <summary>
        /// Removes an entry together with its lines. The lines are copied out before the collection
        /// is cleared, then each one is deleted by Id, and the entry itself is deleted last.
        /// </summary>
        public virtual void Delete(int entityId)
        {
            var asiento = this.RepositoryFactory.GetById<AsientoContable>(entityId);
            var lista = new List<ApunteContable>();
            ApunteContable apunte;
            foreach (var a in asiento.Apuntes)
            {
                apunte = a;
                lista.Add(apunte);
            }
            asiento.Apuntes.Clear();
            foreach (var a in lista)
            {
                apunte = a;
                this.RepositoryFactory.Delete<ApunteContable>(apunte.Id);
            }                      
            this.RepositoryFactory.Delete<AsientoContable>(entityId);
        }        
    }
}
