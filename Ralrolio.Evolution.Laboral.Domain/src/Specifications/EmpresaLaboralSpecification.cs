using System;
using Ralrolio.Core.Domain.Specification;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Specifications.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Specifications
{
    /// <summary>
    /// Filters over payroll companies, and over the master rows a new company or centre starts
    /// with (general regime, Spain, quarterly telematic withholding returns to the State agency).
    /// </summary>
    public class EmpresaLaboralSpecification
    {
        /// <summary>
        /// The company one of whose centres (the main one included) has the contribution account
        /// code <paramref name="ccc"/>.
        /// </summary>
        public static ISpecification<EmpresaLaboral> GetEmpresaByCcc(string ccc)
        {
            return new DirectSpecification<EmpresaLaboral>(x =>
                x.Centros.Any(c => c.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(k => k.Codigo == ccc))
                || x.MainCentro.ConfiguracionSeguridadSocial.CuentasCotizacion.Any(k => k.Codigo == ccc));
        }

        /// <summary>
        /// The company the centre belongs to.
        /// </summary>
        public static ISpecification<EmpresaLaboral> GetEmpresaOfCentro(int centroId)
        {
            return new DirectSpecification<EmpresaLaboral>(x => x.MainCentro.Id == centroId || x.Centros.Any(c => c.Id == centroId));
        }

        /// <summary>
        /// The companies with a centre (the main one or another) under the authorised Social Security
        /// representative, in the given regime (any regime when none is given).
        /// </summary>
        public static ISpecification<EmpresaLaboral> GetEmpresasByAutorizadoRegimen(int autorizadoSistemaRedId, RegimenEnum? regimen)
        {
            bool todosLosRegimenes = !regimen.HasValue;
            RegimenEnum valorRegimen = regimen.GetValueOrDefault();
            return new DirectSpecification<EmpresaLaboral>(x =>
                (x.MainCentro.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == autorizadoSistemaRedId
                 && (todosLosRegimenes || x.MainCentro.ConfiguracionSeguridadSocial.RegimenLaboral.Value == valorRegimen))
                || x.Centros.Any(c => c.ConfiguracionSeguridadSocial.AutorizadoSistemaRed.Id == autorizadoSistemaRedId
                    && (todosLosRegimenes || c.ConfiguracionSeguridadSocial.RegimenLaboral.Value == valorRegimen)));
        }

        /// <summary>
        /// The companies' representatives with that tax id, less the one being modified.
        /// </summary>
        public static ISpecification<Representante> GetRepresentantesByNifCif(string nifCif, int? idToExclude)
        {
            if (string.IsNullOrEmpty(nifCif)) throw new ArgumentNullException("nifCif");
            return new DirectSpecification<Representante>(x => x.Id != idToExclude && x.NifCif == nifCif);
        }

        public static ISpecification<Regimen> GetRegimenGeneral()
        {
            return new DirectSpecification<Regimen>(x => x.Value == RegimenEnum.General);
        }

        public static ISpecification<Pais> GetEspanya()
        {
            return PaisSpecification.GetSpain();
        }

        public static ISpecification<PeriodoPresentacionIrpf> GetPeriodoTrimestral()
        {
            return new DirectSpecification<PeriodoPresentacionIrpf>(x => x.Value == EPeriodoPresentacionIrpf.DeclaracionTrimestral);
        }

        public static ISpecification<FormatoPresentacionIrpf> GetFormatoPresentacionIrpfTelematico()
        {
            return new DirectSpecification<FormatoPresentacionIrpf>(x => x.Value == EFormatoPresentacionIrpf.Telematica);
        }

        /// <summary>
        /// The State tax agency (AEAT), as against the regional ones.
        /// </summary>
        public static ISpecification<AgenciaTributariaPresentacionIrpf> GetAgenciaTributariaPresentacionIrpfEstatal()
        {
            return new DirectSpecification<AgenciaTributariaPresentacionIrpf>(x => x.Value == EAgenciaTributariaPresentacionIrpf.AEAT);
        }
    }
}
