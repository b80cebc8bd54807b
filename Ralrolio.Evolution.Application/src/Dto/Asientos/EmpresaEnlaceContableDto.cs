/*
 * Holds one company's posting settings for the accounting link as a bindable object mapped from
 * EmpresaEnlaceContable. It covers the company's identity, the chosen template, the subaccount
 * length, and the entry grouping and transfer options. Each setter stores its field and raises a
 * change notification; the four options from Modelo190 onwards skip both when the value is
 * unchanged. The per-company, per-centre and per-worker groupings share state through
 * ResetAsientosPor, which each of their setters calls before storing true, so setter calls leave
 * at most one grouping true. The constructor assigns through the setters, so the defaults follow
 * the same rules.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    /// <summary>
    /// Posting settings for one company; the three entry groupings exclude each other.
    /// </summary>
    [MapFrom(typeof(EmpresaEnlaceContable))]
    public class EmpresaEnlaceContableDto : BaseDto
    {
        private int idEmpresa;
        private string codigoEmpresa;
        private string nombreEmpresa;
        private string cifEmpresa;
        private PlantillaEnlaceContableDto plantillaElegida;
        private int longitudSubcuentas;
        /// <summary>
        /// ResetAsientosPor writes asientoPorEmpresa, asientoPorCentro and asientoPorTrabajador
        /// directly, but never asientoConDetallePorTrabajador.
        /// </summary>
        private bool asientoPorEmpresa;
        private bool asientoConDetallePorTrabajador;
        private bool asientoPorCentro;
        private bool asientoPorTrabajador;
        private bool modelo190;
        private bool traspasoAContabilidad;
        private string codigoEmpresaContable;
        private bool traspasoAGestionFiscal;

        /// <summary>
        /// New settings default to the tax form 190 option on and one entry per worker.
        /// </summary>
        public EmpresaEnlaceContableDto()
        {
            // Modelo190 goes from false to true here, so its setter stores the value and notifies;
            // assigning true again later would do neither.
            Modelo190 = true;
            // This goes through the setter, so ResetAsientosPor runs and clears the other two
            // groupings, which are still false, before per-worker is stored as the only grouping.
            AsientoPorTrabajador = true;
        }

        public int IdEmpresa
        {
            get
            {
                return idEmpresa;
            }
            set
            {
                idEmpresa = value;
                // This is raised on every assignment, even when the value is unchanged, unlike the
                // option setters further down that compare first.
                NotifyOfPropertyChange(() => IdEmpresa);
            }
        }

        public string CodigoEmpresa
        {
            get
            {
                return codigoEmpresa;
            }
            set
            {
                codigoEmpresa = value;
                NotifyOfPropertyChange(() => CodigoEmpresa);
            }
        }

        public string NombreEmpresa
        {
            get
            {
                return nombreEmpresa;
            }
            set
            {
                nombreEmpresa = value;
                NotifyOfPropertyChange(() => NombreEmpresa);
            }
        }

        public string CIFEmpresa
        {
            get
            {
                return cifEmpresa;
            }
            set
            {
                cifEmpresa = value;
                NotifyOfPropertyChange(() => CIFEmpresa);
            }
        }

        /// <summary>
        /// A template must be chosen for the settings to pass validation.
        /// </summary>
        [IsRequired]
        public PlantillaEnlaceContableDto PlantillaElegida
        {
            get
            {
                return plantillaElegida;
            }
            set
            {
                plantillaElegida = value;
                NotifyOfPropertyChange(() => PlantillaElegida);
            }
        }

        /// <summary>
        /// Subaccount length is validated between 6 and 16 digits.
        /// </summary>
        [Range(6, 16)]
        public int LongitudSubcuentas
        {
            get
            {
                return longitudSubcuentas;
            }

            set
            {
                longitudSubcuentas = value;
                // The 6 to 16 range is only checked by validation, so a value such as 20 is still
                // stored and notified here.
                NotifyOfPropertyChange(() => LongitudSubcuentas);
            }
        }

        public bool AsientoPorEmpresa
        {
            get
            {
                return asientoPorEmpresa;
            }
            set
            {
                // Turning this on clears the other two groupings first; setting false only clears
                // this one, so all three can end up false.
                if (value)
                {
                    // For example, with AsientoPorTrabajador true, setting AsientoPorEmpresa true
                    // clears all three fields and notifies all three properties. This setter then
                    // stores true and notifies AsientoPorEmpresa a second time.
                    ResetAsientosPor();
                }
                asientoPorEmpresa = value;
                NotifyOfPropertyChange(() => AsientoPorEmpresa);
            }
        }

        /// <summary>
        /// Per-worker detail is independent of the three groupings and is not reset by them.
        /// </summary>
        public bool AsientoConDetallePorTrabajador
        {
            get
            {
                return asientoConDetallePorTrabajador;
            }
            set
            {
                asientoConDetallePorTrabajador = value;
                NotifyOfPropertyChange(() => AsientoConDetallePorTrabajador);
            }
        }

        public bool AsientoPorCentro
        {
            get
            {
                return asientoPorCentro;
            }
            set
            {
                // Same exclusive rule as AsientoPorEmpresa.
                if (value)
                {
                    ResetAsientosPor();
                }
                asientoPorCentro = value;
                NotifyOfPropertyChange(() => AsientoPorCentro);
            }
        }

        public bool AsientoPorTrabajador
        {
            get
            {
                return asientoPorTrabajador;
            }
            set
            {
                // Same exclusive rule as AsientoPorEmpresa.
                if (value)
                {
                    // There is no unchanged-value check, so assigning true when it is already true
                    // still clears and re-notifies all three groupings.
                    ResetAsientosPor();
                }
                asientoPorTrabajador = value;
                NotifyOfPropertyChange(() => AsientoPorTrabajador);
            }
        }

        public bool Modelo190
        {
            get
            {
                return modelo190;
            }
            set
            {
                // Comparing first means assigning the current value raises no notification.
                if (value != modelo190)
                {
                    modelo190 = value;
                    NotifyOfPropertyChange(() => Modelo190);
                }
            }
        }

        public bool TraspasoAContabilidad
        {
            get
            {
                return traspasoAContabilidad;
            }
            set
            {
                if (value != traspasoAContabilidad)
                {
                    traspasoAContabilidad = value;
                    NotifyOfPropertyChange(() => TraspasoAContabilidad);
                }
            }
        }

        public string CodigoEmpresaContable
        {
            get
            {
                return codigoEmpresaContable;
            }
            set
            {
                // String inequality compares contents, so an equal code from another string
                // instance counts as unchanged, while null and an empty string count as different.
                if (value != codigoEmpresaContable)
                {
                    codigoEmpresaContable = value;
                    NotifyOfPropertyChange(() => CodigoEmpresaContable);
                }
            }
        }

        public bool TraspasoAGestionFiscal
        {
            get { return traspasoAGestionFiscal; }
            set
            {
                if (value != traspasoAGestionFiscal)
                {
                    traspasoAGestionFiscal = value;
                    NotifyOfPropertyChange(() => TraspasoAGestionFiscal);
                }
            }
        }

        /// <summary>
        /// Writes the fields directly so the setters do not call back into this method, and
        /// notifies all three so every bound option box clears.
        /// </summary>
        private void ResetAsientosPor()
        {
            // All three fields are cleared before any notification, so a handler reading any
            // grouping property during the notifications already sees false.
            asientoPorTrabajador = false;
            asientoPorCentro = false;
            asientoPorEmpresa = false;

            // Properties that were already false are notified as well; the calling setter then
            // notifies its own property again after storing true.
            NotifyOfPropertyChange(() => AsientoPorTrabajador);
            NotifyOfPropertyChange(() => AsientoPorEmpresa);
            NotifyOfPropertyChange(() => AsientoPorCentro);
        }
    }
}
