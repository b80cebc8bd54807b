/*
 * Holds a company's IRPF settings as a bindable DTO: insurer and pension-plan identifiers, the
 * pension plan's name, an automatic-calculation flag and label letters. It also references the
 * economic activity, the tax administration and the presentation period, format and agency DTOs.
 * Each public property is backed by a private field. Only when the incoming value differs from the
 * stored one does it assign the value and then call NotifyOfPropertyChange with a lambda naming
 * that same property. DTO-typed properties compare with object.Equals and string or bool ones with
 * ==, so assigning the current value changes nothing and raises nothing.
 */
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    /// <summary>
    /// The MapFrom attribute links this DTO to the domain ConfiguracionIrpf entity, and the
    /// NotifyOfPropertyChange called by every setter below is not defined in this class.
    /// </summary>
    [MapFrom(typeof(ConfiguracionIrpf))]
    public class ConfiguracionIrpfDto : BaseDto
    {
        private string nifEntidadAseguradora;
        private string nifEpsvFondoPensiones;
        private string numeroRegistroFondoPensiones;
        private string denominacionPlanPensiones;
        private bool calculoAutomatico;
        private int? agenciaTributariaPresentacionIrpfId;
        private int? formatoPresentacionIrpfId;
        private int? periodoPresentacionIrpfId;
        private string letrasEtiqueta;
        private EpigrafeDto actividadEconomica;
        private AdministracionHaciendaSummaryDto administracionHacienda;
        private PeriodoPresentacionIrpfDto periodoPresentacionIrpf;
        private FormatoPresentacionIrpfDto formatoPresentacionIrpf;
        private AgenciaTributariaPresentacionIrpfDto agenciaTributariaPresentacionIrpf;

        /// <summary>
        /// The lambda passed to NotifyOfPropertyChange refers to the property symbol rather than a
        /// string, so renaming the property with a refactoring tool keeps the notification pointing
        /// at it.
        /// </summary>
        public EpigrafeDto ActividadEconomica
        {
            get { return actividadEconomica; }
            set
            {
                // object.Equals treats two nulls as equal and a single null as different;
                // otherwise the incoming object's own Equals decides. If that Equals reports a
                // distinct instance as equal, the stored instance is kept and no notification is
                // raised.
                if (Equals(value, actividadEconomica)) return;
                actividadEconomica = value;
                NotifyOfPropertyChange(() => ActividadEconomica);
            }
        }

        public AdministracionHaciendaSummaryDto AdministracionHacienda
        {
            get { return administracionHacienda; }
            set
            {
                if (Equals(value, administracionHacienda)) return;
                administracionHacienda = value;
                NotifyOfPropertyChange(() => AdministracionHacienda);
            }
        }

        public string LetrasEtiqueta
        {
            get { return letrasEtiqueta; }
            set
            {
                // String == compares characters, not references, and null differs from an empty
                // string, so replacing null with "" stores it and notifies.
                if (value == letrasEtiqueta) return;
                letrasEtiqueta = value;
                NotifyOfPropertyChange(() => LetrasEtiqueta);
            }
        }

        public PeriodoPresentacionIrpfDto PeriodoPresentacionIrpf
        {
            get { return periodoPresentacionIrpf; }
            set
            {
                if (Equals(value, periodoPresentacionIrpf)) return;
                periodoPresentacionIrpf = value;
                NotifyOfPropertyChange(() => PeriodoPresentacionIrpf);
            }
        }

        public FormatoPresentacionIrpfDto FormatoPresentacionIrpf
        {
            get { return formatoPresentacionIrpf; }
            set
            {
                if (Equals(value, formatoPresentacionIrpf)) return;
                formatoPresentacionIrpf = value;
                NotifyOfPropertyChange(() => FormatoPresentacionIrpf);
            }
        }

        public AgenciaTributariaPresentacionIrpfDto AgenciaTributariaPresentacionIrpf
        {
            get { return agenciaTributariaPresentacionIrpf; }
            set
            {
                if (Equals(value, agenciaTributariaPresentacionIrpf)) return;
                agenciaTributariaPresentacionIrpf = value;
                NotifyOfPropertyChange(() => AgenciaTributariaPresentacionIrpf);
            }
        }

        public bool CalculoAutomatico
        {
            get { return calculoAutomatico; }
            set
            {
                // Only a real flip, false to true or true to false, passes this guard and
                // notifies.
                if (value == calculoAutomatico) return;
                calculoAutomatico = value;
                NotifyOfPropertyChange(() => CalculoAutomatico);
            }
        }

        public string DenominacionPlanPensiones
        {
            get { return denominacionPlanPensiones; }
            set
            {
                if (value == denominacionPlanPensiones) return;
                denominacionPlanPensiones = value;
                NotifyOfPropertyChange(() => DenominacionPlanPensiones);
            }
        }

        public string NumeroRegistroFondoPensiones
        {
            get { return numeroRegistroFondoPensiones; }
            set
            {
                if (value == numeroRegistroFondoPensiones) return;
                numeroRegistroFondoPensiones = value;
                NotifyOfPropertyChange(() => NumeroRegistroFondoPensiones);
            }
        }

        public string NifEpsvFondoPensiones
        {
            get { return nifEpsvFondoPensiones; }
            set
            {
                if (value == nifEpsvFondoPensiones) return;
                nifEpsvFondoPensiones = value;
                NotifyOfPropertyChange(() => NifEpsvFondoPensiones);
            }
        }

        public string NifEntidadAseguradora
        {
            get { return nifEntidadAseguradora; }
            set
            {
                if (value == nifEntidadAseguradora) return;
                nifEntidadAseguradora = value;
                NotifyOfPropertyChange(() => NifEntidadAseguradora);
            }
        }
    }
}
