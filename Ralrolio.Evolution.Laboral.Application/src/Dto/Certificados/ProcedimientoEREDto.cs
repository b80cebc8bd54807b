/*
 * Holds one ERE procedure's data, mapped from the ProcedimientoERE entity, as a bindable object
 * for editing, validation and display. Each setter returns early on an unchanged value; otherwise
 * it stores the value and raises a change notification. Changing Naturaleza or CausaAlegada clears
 * dates that no longer apply and refreshes the IsEnabled flags derived from them. The string-name
 * override of NotifyOfPropertyChange runs Validate before passing the notification on. ToValidate
 * appends every worker in Trabajadores to the base validation list, so workers are checked
 * together with the procedure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    [MapFrom(typeof (ProcedimientoERE))]
    public class ProcedimientoEREDto : BaseDto
    {
        private TipoEnvioEnum tipoEnvio;
        private EmpresaLaboralListDto empresaLaboral;
		/// <summary>
		/// Backing field for EmpresaLaboralChanged. It is toggled, not set, each time a different
		/// company is assigned.
		/// </summary>
		public bool empresaLaboralChanged;
        private NaturalezaEmpresaEnum naturaleza;
        private bool? empresaConBeneficios;
        private DateTime fechaDecisionEmpresarial;
        private DateTime? fechaResolAutoridadLaboral;
        private DateTime? fechaInformeAAPP;
        private DateTime? fechaResolucionJudicial;
        private int numeroERE;
        private int anyoERE;
        private AmbitoTerritorialEnum ambitoTerritorial;
        private TipoProcedimientoEnum tipoProcedimiento;
        private CausaAlegadaEnum causaAlegada;
        private bool acuerdo;
        private DateTime periodoAplicacionDesde;
        private DateTime periodoAplicacionHasta;
        private ObservableCollection<TrabajadorListEREDto> trabajadores;

        /// <summary>
        /// Every default goes through the property setters, so change notifications fire during
        /// construction. The application period starts as StartOfMonth and EndOfMonth of the
        /// current time. Trabajadores starts as an empty collection, not null.
        /// </summary>
        public ProcedimientoEREDto()
        {
            PeriodoAplicacionDesde = DateTime.Now.StartOfMonth();
            PeriodoAplicacionHasta = DateTime.Now.EndOfMonth();
            FechaDecisionEmpresarial = DateTime.Now;
            Trabajadores = new ObservableCollection<TrabajadorListEREDto>();
        }
		
		#region Propiedades
        [IsRequired]
        public TipoEnvioEnum TipoEnvio
        {
            get { return tipoEnvio; }
            set
            {
                // The early return skips the notification, and with it validation, when the same
                // value is assigned again. The other setters follow the same pattern.
                if (tipoEnvio == value) return;
                tipoEnvio = value;
                NotifyOfPropertyChange(() => TipoEnvio);
            }
        }

        [IsRequired("Empresa")]
        public EmpresaLaboralListDto EmpresaLaboral
        {
            get { return empresaLaboral; }
            set
            {
                if (empresaLaboral == value) return;
                empresaLaboral = value;
				// Inverting the flag makes every change of company raise a notification for
				// EmpresaLaboralChanged. Its value carries no meaning: two successive changes
				// leave it back at its starting value. Consumers should react to the notification,
				// not read the flag.
				EmpresaLaboralChanged = !EmpresaLaboralChanged;
                NotifyOfPropertyChange(() => EmpresaLaboral);
            }
        }
		
		public bool EmpresaLaboralChanged
		{
			get { return empresaLaboralChanged; }
			set
			{
				if (empresaLaboralChanged == value) return;
				empresaLaboralChanged = value;
				NotifyOfPropertyChange(() => EmpresaLaboralChanged);
			}
		}
        
        [IsRequired]
        public NaturalezaEmpresaEnum Naturaleza
        {
            get { return naturaleza; }
            set
            {
                if (value == naturaleza) return;
                naturaleza = value;
                NotifyOfPropertyChange(() => Naturaleza);

                // Choosing Privada clears the public-administration report date. Other values that
                // are not public-sector keep whatever date was entered.
                if (value == NaturalezaEmpresaEnum.Privada) FechaInformeAAPP = null;

                // Both notifications are raised even when the date was not cleared. The enabled
                // state and the conditional requirement on FechaInformeAAPP depend on Naturaleza,
                // so bindings must re-read them.
                NotifyOfPropertyChange(() => FechaInformeAAPPIsEnabled);
                NotifyOfPropertyChange(() => FechaInformeAAPP);
            }
        }

        /// <summary>
        /// True for Administracion_Publica or OtrasEntidadesSectorPublico. It drives both
        /// FechaInformeAAPPIsEnabled and the requirement on FechaInformeAAPP.
        /// </summary>
        public bool NaturalezaIsOtrasEntidadesSectorPublicoOrAdministracionPublica
        {
            get { return Naturaleza == NaturalezaEmpresaEnum.Administracion_Publica || Naturaleza == NaturalezaEmpresaEnum.OtrasEntidadesSectorPublico; }
        }

        public bool? EmpresaConBeneficios
        {
            get { return empresaConBeneficios.ValueOrNull(); }
            set
            {
                if (empresaConBeneficios == value) return;
                empresaConBeneficios = value;
                NotifyOfPropertyChange(() => EmpresaConBeneficios);
            }
        }
        
        [IsRequired]
        public DateTime FechaDecisionEmpresarial
        {
            get { return fechaDecisionEmpresarial; }
            set
            {
                if (fechaDecisionEmpresarial == value) return;
                fechaDecisionEmpresarial = value;
                NotifyOfPropertyChange(() => FechaDecisionEmpresarial);
            }
        }

        /// <summary>
        /// Required only when CausaAlegada is AutorizacionLaboral, the same condition that enables
        /// the field. The rule names the property as a string, so renaming CausaAlegada silently
        /// breaks it.
        /// </summary>
        [RequiredIfPropertyEqualsTo("CausaAlegada", CausaAlegadaEnum.AutorizacionLaboral)]
        public DateTime? FechaResolAutoridadLaboral
        {
            get { return fechaResolAutoridadLaboral; }
            set
            {
                if (fechaResolAutoridadLaboral == value) return;
                fechaResolAutoridadLaboral = value;
                NotifyOfPropertyChange(() => FechaResolAutoridadLaboral);
            }
        }

        public bool FechaResolAutoridadLaboralIsEnabled
        {
            get { return CausaAlegada == CausaAlegadaEnum.AutorizacionLaboral; }
        }

        /// <summary>
        /// The condition refers to the derived public-sector property by name. Renaming that
        /// property would break this rule without a compile error.
        /// </summary>
        [RequiredIfPropertyEqualsTo("NaturalezaIsOtrasEntidadesSectorPublicoOrAdministracionPublica", true)]
        public DateTime? FechaInformeAAPP
        {
            get { return fechaInformeAAPP; }
            set
            {
                if (FechaInformeAAPP == value) return;
                fechaInformeAAPP = value;
                NotifyOfPropertyChange(() => FechaInformeAAPP);
            }
        }

        public bool FechaInformeAAPPIsEnabled
        {
            get { return NaturalezaIsOtrasEntidadesSectorPublicoOrAdministracionPublica; }
        }

        /// <summary>
        /// Required only when CausaAlegada is ResolJudicial, matching
        /// FechaResolucionJudicialIsEnabled.
        /// </summary>
        [RequiredIfPropertyEqualsTo("CausaAlegada", CausaAlegadaEnum.ResolJudicial)]
        public DateTime? FechaResolucionJudicial
        {
            get { return fechaResolucionJudicial; }
            set
            {
                if (fechaResolucionJudicial == value) return;
                fechaResolucionJudicial = value;
                NotifyOfPropertyChange(() => FechaResolucionJudicial);
            }
        }

        public bool FechaResolucionJudicialIsEnabled
        {
            get { return CausaAlegada == CausaAlegadaEnum.ResolJudicial; }
        }
        
        [IsRequired]
        public int NumeroERE
        {
            get { return numeroERE; }
            set
            {
                if (numeroERE == value) return;
                numeroERE = value;
                NotifyOfPropertyChange(() => NumeroERE);
            }
        }

        [IsRequired]
        public int AnyoERE
        {
            get { return anyoERE; }
            set
            {
                if (anyoERE == value) return;
                anyoERE = value;
                NotifyOfPropertyChange(() => AnyoERE);
            }
        }

        [IsRequired]
        public AmbitoTerritorialEnum AmbitoTerritorial
        {
            get { return ambitoTerritorial; }
            set
            {
                if (ambitoTerritorial == value) return;
                ambitoTerritorial = value;
                NotifyOfPropertyChange(() => AmbitoTerritorial);
            }
        }
        
        [IsRequired]
        public TipoProcedimientoEnum TipoProcedimiento
        {
            get { return tipoProcedimiento; }
            set
            {
                if (tipoProcedimiento == value) return;
                tipoProcedimiento = value;
                NotifyOfPropertyChange(() => TipoProcedimiento);
            }
        }
		
		[IsRequired]
        public CausaAlegadaEnum CausaAlegada
        {
            get { return causaAlegada; }
            set
            {
                if (causaAlegada == value) return;
                causaAlegada = value;
                NotifyOfPropertyChange(() => CausaAlegada);

                // The date that belongs to a cause is cleared when another cause is chosen. For
                // example, switching from ResolJudicial to AutorizacionLaboral sets
                // FechaResolucionJudicial to null and keeps FechaResolAutoridadLaboral.
                if (value != CausaAlegadaEnum.ResolJudicial)
                    FechaResolucionJudicial = null;

                if (value != CausaAlegadaEnum.AutorizacionLaboral)
                    FechaResolAutoridadLaboral = null;

                // Both enabled flags are derived from CausaAlegada. They are notified after the
                // dates are cleared, so bindings see the final state.
                NotifyOfPropertyChange(() => FechaResolucionJudicialIsEnabled);
                NotifyOfPropertyChange(() => FechaResolAutoridadLaboralIsEnabled);
            }
        }
        
        [IsRequired]
        public bool Acuerdo
        {
            get { return acuerdo; }
            set
            {
                if (acuerdo == value) return;
                acuerdo = value;
                NotifyOfPropertyChange(() => Acuerdo);
            }
        }

        [IsRequired]
        public DateTime PeriodoAplicacionDesde
        {
            // The getter returns the stored value passed through StartOfDay, while the setter
            // compares against the raw stored value. A time of day is therefore kept in the field
            // but not exposed.
            get { return periodoAplicacionDesde.StartOfDay(); }
            set
            {
                if (value == periodoAplicacionDesde) return;
                periodoAplicacionDesde = value;
                NotifyOfPropertyChange(() => PeriodoAplicacionDesde);
            }
        }

        /// <summary>
        /// Validated against PeriodoAplicacionDesde by name, so Hasta must not be earlier than the
        /// normalized start date. Hasta itself is returned unchanged.
        /// </summary>
        [IsRequired]
        [GreaterThanOrEqual("PeriodoAplicacionDesde")]
        public DateTime PeriodoAplicacionHasta
        {
            get { return periodoAplicacionHasta; }
            set
            {
                if (value == periodoAplicacionHasta) return;
                periodoAplicacionHasta = value;
                NotifyOfPropertyChange(() => PeriodoAplicacionHasta);
            }
        }
        
        [IsRequired]
        public ObservableCollection<TrabajadorListEREDto> Trabajadores
        {
            get { return trabajadores; }
            set
            {
                // Only replacing the collection reference raises this notification. Adding or
                // removing workers in the existing collection does not pass through the setter.
                if (value == trabajadores) return;
                trabajadores = value;
                NotifyOfPropertyChange(() => Trabajadores);
            }
        }
        #endregion
        
        /// <summary>
        /// Validate runs before the base notification, so listeners reacting to the change already
        /// see the updated validation state. When called with no argument, the caller's member name
        /// is used.
        /// </summary>
        public override void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            Validate();
            base.NotifyOfPropertyChange(propertyName);
        }
        
        public override IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                var result = base.ToValidate;

                // With a null collection, the base list is returned without additions. Otherwise
                // each worker is appended after the base entries.
                if (Trabajadores != null)
                {
                    foreach (var trabajador in Trabajadores) result.Add(trabajador);
                }

                return result;
            }
        }

        public override string ToString()
        {
            // Formats as company and number joined by a dash. When no company is set the company
            // part is empty; for example, NumeroERE 15 yields " - 15".
            return string.Format("{0} - {1}", EmpresaLaboral != null ? EmpresaLaboral.ToString() : string.Empty, NumeroERE.ToString());
        }
    }
}
