/*
 * Reads trabajadores from the repository, turns them into DTOs and prepares their fichas for
 * payroll calculation. Lookups filter RepositoryFactory.GetAll queries by company, worker code or
 * id, and project the results through the shared TypeAdapter. The list mapping reads the latest
 * ficha's contract, identification and IRPF data, and uses empty strings where a part is missing.
 * GetById and GetFichaByTrabajador run CalculateCondicionesCalculo on the loaded entities before
 * projecting them. As a result, their DTOs carry a defaulted cotization type and the centre
 * conditions applied to each worker condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class TrabajadorService : BaseService<Trabajador, TrabajadorDto, TrabajadorListDto>, ITrabajadorService
    {
        #region Private Code

        /// <summary>
        /// Builds the flat list row by hand instead of through the TypeAdapter. Every field after
        /// FechaNacimiento comes from the ficha returned by UltimaFicha, so a worker with no fichas
        /// gets a row with only identity data and EstaActivo.
        /// </summary>
        private TrabajadorListDto GetTrabajadorListFromEntity(Trabajador trabajador)
        {
            var dto = new TrabajadorListDto();
            dto.Id = trabajador.Id;
            dto.CodigoTrabajador = trabajador.CodigoTrabajador;
            dto.Nombre = trabajador.Nombre;
            dto.Apellido = trabajador.Apellido;
            dto.SegundoApellido = trabajador.SegundoApellido;
            dto.NifCif = trabajador.NifCif;
            dto.NAF = trabajador.NAF;
            // Active means having a ficha active within today's window, from 00:00:00 to 23:59:59.
            // A call on any day at 15:30 checks that date from midnight to one second before the
            // next midnight.
            dto.EstaActivo = trabajador.HasFichaActiva(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day), new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
            dto.FechaNacimiento = trabajador.FechaNacimiento;
           
            Ficha ultimaFicha = trabajador.UltimaFicha();
            if (ultimaFicha != null)
            {
                if (ultimaFicha.DatosContrato != null)
                {
                    dto.FechaAlta = ultimaFicha.DatosContrato.FechaAlta;
                    dto.FechaBaja = ultimaFicha.DatosContrato.FechaBaja;
                    dto.FechaAntiguedad = ultimaFicha.DatosContrato.FechaAntiguedad;
                    // Missing references become empty strings rather than null, so list columns
                    // always hold text.
                    dto.Contrato = ultimaFicha.DatosContrato.Contrato != null ? ultimaFicha.DatosContrato.Contrato.ToString() : string.Empty;
                    dto.Tarifa = GetTarifa(ultimaFicha.DatosContrato);
                    // Joins code and description as "Codigo - Value": a code A1 with value X shows
                    // "A1 - X". It is empty when there are no baja data or no CENDAR code.
                    dto.CausaBajaCendar = (ultimaFicha.DatosContrato.DatosBaja == null || ultimaFicha.DatosContrato.DatosBaja.CodigoCENDAR == null) ? string.Empty : ultimaFicha.DatosContrato.DatosBaja.CodigoCENDAR.Codigo + " - " + ultimaFicha.DatosContrato.DatosBaja.CodigoCENDAR.Value ;
                    dto.CausaBajaCertificadoEmpresa = (ultimaFicha.DatosContrato.DatosBaja == null || ultimaFicha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa == null) ? string.Empty : ultimaFicha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Codigo + " - " + ultimaFicha.DatosContrato.DatosBaja.CodigoBajaCertificadoEmpresa.Value;
                }

                // Each group of ficha data is optional, and a null group leaves its columns at
                // their default values.
                if (ultimaFicha.DatosIdentificacion != null)
                {
                    dto.CentroTrabajo = ultimaFicha.DatosIdentificacion.CentroTrabajo == null
                                            ? string.Empty
                                            : ultimaFicha.DatosIdentificacion.CentroTrabajo.ToString();
                    dto.CategoriaConvenio = ultimaFicha.DatosIdentificacion.CategoriaConvenio == null
                                            ? string.Empty
                                            : ultimaFicha.DatosIdentificacion.CategoriaConvenio.ToString();
                    dto.PuestoTrabajo = ultimaFicha.DatosIdentificacion.PuestoTrabajo;
                    dto.Matricula = ultimaFicha.DatosIdentificacion.NumeroMatricula;
                    dto.CodigoOcupacion = ultimaFicha.DatosIdentificacion.CodigoOcupacionProfesional;
                    dto.Email = ultimaFicha.DatosIdentificacion.Domicilio == null
                                    ? string.Empty
                                    : ultimaFicha.DatosIdentificacion.Domicilio.Email;
                    // Both the domicilio and its poblacion are checked, because either one may be
                    // absent.
                    dto.Poblacion = (ultimaFicha.DatosIdentificacion.Domicilio == null || ultimaFicha.DatosIdentificacion.Domicilio.Poblacion == null)
                        ? string.Empty
                            : ultimaFicha.DatosIdentificacion.Domicilio.Poblacion.Nombre;
                }

                if (ultimaFicha.DatosIrpf != null)
                {
                    dto.ClavePercepcionIrpf = ultimaFicha.DatosIrpf.ClavePercepcionIrpf != null
                        ? ultimaFicha.DatosIrpf.ClavePercepcionIrpf.ToString()
                        : string.Empty;
                }
            }

            return dto;
        }

        #endregion

        #region Public Code

        public TrabajadorDto GetTrabajadorByCode(EmpresaDto empresa, string code)
        {
            // Matches on the id of the empresa behind the worker's company link and on an exact
            // code comparison. The first match is projected, or null is returned when nothing
            // matches.
            Trabajador trabajador = RepositoryFactory.GetAll<Trabajador>().Where(t => t.Empresa.Empresa.Id.Equals(empresa.Id) && t.CodigoTrabajador.CompareTo(code) == 0).FirstOrDefault();
            return trabajador == null ? null : trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter);
        }

        public int GetIdTrabajadorByCodes(string codeEmpresa, string codeTrabajador)
        {
            // Projects only the id, so no full entity is mapped. When nothing matches,
            // FirstOrDefault on int gives 0, so callers must treat 0 as not found.
            int idTrabajador =
                RepositoryFactory
                .GetAll<Trabajador>()
                .Where(t => t.Empresa.Empresa.Codigo.Equals(codeEmpresa) && t.CodigoTrabajador.CompareTo(codeTrabajador) == 0)
                .Select(t => t.Id)
                .FirstOrDefault()
                ;
            return idTrabajador;
        }

        public IList<TrabajadorDto> GetTrabajadores()
        {
            // Materialises every worker in the repository before projecting them, with no company
            // filter.
            IList<Trabajador> trabajadores = RepositoryFactory.GetAll<Trabajador>().ToList();
            return trabajadores.ProjectedAsCollection<Trabajador, TrabajadorDto>(TypeAdapter);
        }

        public ITypeAdapter GetTypeAdapter()
        {
            return TypeAdapter;
        }

        #endregion

        #region ITrabajadorService members

        private IList<ConceptoSalarial> GetConceptosSalarialesMaestro()
        {
            // Keeps only master concepts (EsMaestro) and loads them into memory, so the lookup in
            // GetConceptoSalarialMaestro filters this list in memory.
            return RepositoryFactory.GetAll<ConceptoSalarial>().Where(c => c.EsMaestro).ToList();
        }

        public ConceptoSalarialDto GetConceptoSalarialMaestro(int codigo)
        {
            var concepto = GetConceptosSalarialesMaestro().FirstOrDefault(c => c.Codigo == codigo);

            if (concepto == null) return null;
            return concepto.ProjectedAs<ConceptoSalarialDto>(TypeAdapter);
        }

        public FichaDto GetFichaByTrabajador(TrabajadorDto trabajador, int numero)
        {
            try
            {
                // Selects the fichas of the worker with the given id and takes the one with the
                // requested numero. The outer FirstOrDefault picks the worker and the inner one
                // picks the ficha.
                Ficha ficha = RepositoryFactory.GetAll<Trabajador>()
                        .Where(t => t.Id == trabajador.Id)
                        .Select(t => t.Fichas.Where(f => f.Numero == numero))
                        .FirstOrDefault()
                        .FirstOrDefault();
                // Calculation conditions are filled in before projection, so the DTO reflects the
                // defaulted cotization type and the applied centre conditions.
                CalculateCondicionesCalculo(ficha);

                // Gives the ficha an empty seniority block from the factory when it has none, so
                // the projected DTO always carries DatosAntiguedad.
                if (ficha.DatosAntiguedad == null) ficha.DatosAntiguedad = TrabajadorFactory.CreateDatosAntiguedad();

                return ficha == null ? null : ficha.ProjectedAs<FichaDto>(TypeAdapter);
            }
            catch (Exception)
            {
                // Any exception in the lookup or preparation ends here as null. This includes the
                // case where no worker or no ficha matches and a later step dereferences null.
                return null;
            }
        }

        private string GetTarifa(DatosContrato datosContrato)
        {
            // Pairs the social security regime of the contract's affiliation data with the
            // contract's tarifa and lets the helper format the text shown in lists.
            return TarifaToStringInListHelper.GetTarifa(datosContrato.DatosContratoAfiliacion.RegimenSS, datosContrato.Tarifa);
        }

        private string GetTarifa(Regimen regimen, int? Tarifa)
        {
            return TarifaToStringInListHelper.GetTarifa(regimen, Tarifa);
        }

        #endregion

        #region Overriden Methods

        public override TrabajadorDto GetById(int entityId)
        {
            Trabajador trabajador = GetEntityById(entityId);
            // Runs the condition calculation on every ficha of the worker before mapping, unlike
            // the base GetById.
            CalculateCondicionesCalculo(trabajador);
            return trabajador.ProjectedAs<TrabajadorDto>(TypeAdapter);
        }

        /// <summary>
        /// Applies the per-ficha calculation to each ficha of the worker in turn, and changes the
        /// entities in place.
        /// </summary>
        public void CalculateCondicionesCalculo(Trabajador trabajador)
        {
            foreach (Ficha ficha in trabajador.Fichas)
            {
                CalculateCondicionesCalculo(ficha);
            }
        }

        /// <summary>
        /// Takes two steps on a loaded ficha and accepts null, doing nothing in that case. First it
        /// defaults the worker's cotization type. Then it links each worker calculation condition
        /// to the matching condition of its work centre.
        /// </summary>
        public void CalculateCondicionesCalculo(Ficha ficha)
        {
            if (ficha != null)
            {
                // The default applies only when the whole chain from centre to regime exists, the
                // regime is General and no cotization type is set yet. A type chosen earlier is
                // never overwritten.
                if (ficha.DatosIdentificacion != null && ficha.DatosIdentificacion.CentroTrabajo != null
                    && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null
                    && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null
                    && ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.General
                    && ficha.DatosContrato != null && ficha.DatosContrato.DatosContratoAfiliacion != null
                    && ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador == null)
                {
                    // Takes the first POR_ARCHIVO cotization type from the repository. If there is
                    // none, the field stays null.
                    ficha.DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador =
                        RepositoryFactory.GetAll<TipoCotizacionTrabajador>().Where(t => t.Value == TipoCotizacionTrabajadorEnum.POR_ARCHIVO).FirstOrDefault();
                }

                if (ficha.DatosParametros != null && ficha.DatosParametros.IndicadoresCalculo != null)
                {
                    foreach (CondicionCalculoTrabajador condicionCalculo in ficha.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador)
                    {
                        // Skips conditions with no master condition or no centre condition code,
                        // since there is nothing to match them against.
                        if (condicionCalculo.CondicionCalculo == null || !condicionCalculo.CondicionCalculo.CodigoCondicionCalculoCentro.HasValue)
                            continue;

                        // Looks up the centre's condition whose master code equals the worker
                        // condition's CodigoCondicionCalculoCentro. A worker condition pointing at
                        // code 7 matches the centre condition whose CondicionCalculo.Codigo is 7.
                        CondicionCalculoEmpresa condCalculoEmpresa =
                            ficha.DatosIdentificacion.CentroTrabajo.CondicionesCalculo.FirstOrDefault(c => c.CondicionCalculo.Codigo == condicionCalculo.CondicionCalculo.CodigoCondicionCalculoCentro);
                        
                        if (condCalculoEmpresa == null)
                        {
                            continue;
                        }

                        // Hands the matched centre condition to the worker condition, which
                        // updates itself.
                        condicionCalculo.CondicionCentroIsApplied(condCalculoEmpresa);
                    }
                }
            }
        }

        public IList<TipoDocumentoNifDto> GetTiposDocumentoNif()
        {
            // Returns every NIF document type, ordered by Value before projection.
            return RepositoryFactory.GetAll<TipoDocumentoNif>().OrderBy(x => x.Value).ProjectedAsCollection<TipoDocumentoNif, TipoDocumentoNifDto>(TypeAdapter);
        }

        
        #endregion
    }
}
