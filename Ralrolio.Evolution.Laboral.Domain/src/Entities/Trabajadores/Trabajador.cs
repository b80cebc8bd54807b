/*
 * Keeps a worker's list of Ficha records and answers date-range questions about them: which ficha
 * is active in a period, which fichas overlap it, and which ones form unbroken chains of
 * contracts. From the active or latest ficha it follows the link DatosIdentificacion →
 * CentroTrabajo → ConfiguracionSeguridadSocial to derive an 11-character contribution account code
 * and a regime code. The public CccBases overloads first pick a ficha (by range, by month or the
 * latest), classify it through the Es* methods, which mostly query a fresh
 * ParticularidadesCalculator, and then choose and pad one account. The Fichas and Deudas
 * collections are the shared state; Deudas is created lazily, while Fichas is created by the
 * constructor but may be replaced through its setter.
 */
using System;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Worker entity built on Persona; NombreCompleto, Nombre and the surnames used below come from
    /// that base.
    /// </summary>
    public class Trabajador : Persona
    {
        #region Constructors

        /// <summary>
        /// Fichas starts as an empty collection so AddFicha and GetLastFicha work on a new
        /// instance; Deudas stays null until AddDeuda creates it.
        /// </summary>
        protected internal Trabajador()
        {
            Fichas = new ObservableCollection<Ficha>();
        }

        #endregion Constructors
        #region Properties

        public virtual EmpresaLaboral Empresa { get; set; }
        /// <summary>
        /// Foreign key of the Empresa navigation; its setter is protected, so outside code sets it
        /// through WorksAtEmpresa, which rejects 0.
        /// </summary>
        [ForeignKey("Empresa")]
        [DomainSignature]
        [Ignore]
        public virtual int EmpresaId { get; protected set; }

        /// <summary>
        /// Marked as part of the domain signature together with EmpresaId.
        /// </summary>
        [DomainSignature]
        public string CodigoTrabajador { get; set; }

        public virtual TipoDocumentoNif TipoDocumento { get; set; }

        /// <summary>
        /// The setter lets the collection be replaced, so several queries below test it for null
        /// before use.
        /// </summary>
        [Ignore]
        public virtual ObservableCollection<Ficha> Fichas { get; set; }

        /// <summary>
        /// May be null; AddDeuda creates it on first use, while RemoveDeuda and DeudasPendientes
        /// treat null as an empty list.
        /// </summary>
        public virtual IList<DeudaBase> Deudas { get; set; }

        public DateTime? FechaNacimiento { get; set; }

        public string LugarNacimiento { get; set; }

        public virtual Pais Nacionalidad { get; set; }

        public virtual Provincia ProvinciaNacimiento { get; set; }

        public string NombrePadre { get; set; }

        public string NombreMadre { get; set; }

        public string NombreTc2 { get; set; }

        public Int32 CodigoContable { get; set; }

        /// <summary>
        /// Marked obsolete; CentroCosteTrabajador holds the cost centre as an entity.
        /// </summary>
        [Obsolete]
        public string CentroCoste { get; set; }

        public virtual CentroCoste CentroCosteTrabajador { get; set; }

        public string NAF { get; set; }

        public string Pasaporte { get; set; }

        public string CIN { get; set; }

        public string NumeroTarjetaSanitaria { get; set; }

        public DateTime? FechaCaducidadNIF { get; set; }

        public ValoracionTrabajadorEnum? Valoracion { get; set; }

        public string PasswordDocumento { get; set; }

        public string Idioma { get; set; }
        #endregion Properties

        /// <summary>
        /// Sets the company id and returns this so the call can be chained; an id of 0 throws
        /// ArgumentException with the translated "EmpresaNoNueva" label.
        /// </summary>
        public Trabajador WorksAtEmpresa(int empresaLaboralId)
        {
            if (empresaLaboralId == 0)
            {
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("EmpresaNoNueva"));
            }

            EmpresaId = empresaLaboralId;

            return this;
        }

        /// <summary>
        /// Looks at every ficha with the given number and keeps the last non-null FechaBaja met in
        /// collection order, which is not necessarily the latest date. One day is then added, so a
        /// baja of 31/03 gives 01/04; with no baja it returns null.
        /// </summary>
        public DateTime? GetNextFechaBaja(int numeroFicha)
        {
            DateTime? date = null;
            foreach (var f in Fichas.Where(ficha => ficha.Numero == numeroFicha))
            {
                if (f.DatosContrato.FechaBaja.HasValue)
                {
                    date = f.DatosContrato.FechaBaja;
                }
            }
            if (date.HasValue)
            {
                date = date.Value.AddDays(1);
            }
            return date;
        }

        /// <summary>
        /// Throws on null; duplicates are not checked, so adding the same ficha twice stores it
        /// twice.
        /// </summary>
        public Trabajador AddFicha(Ficha ficha)
        {
            if (ficha == null)
            {
                throw new ArgumentNullException("ficha");
            }

            Fichas.Add(ficha);

            return this;
        }

        /// <summary>
        /// Blocks every ficha that is not yet blocked, then appends a new ficha that starts the day
        /// after the given ficha's FechaBaja and returns it. The given ficha must have a FechaBaja,
        /// or reading its Value throws. Blocking runs before the clone, so a failure while cloning
        /// leaves the existing fichas already blocked.
        /// </summary>
        public Ficha DuplicateFicha(Ficha ficha, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            Ficha originalFicha = null;

            if(Fichas == null)
            {
                Fichas = new ObservableCollection<Ficha>();
            }

            foreach (var ficha1 in Fichas.Where(buf => !buf.Bloqueado))
            {
                ficha1.BlockFicha();
            }

            GetLastFicha();

            originalFicha = CloneFicha(ficha, defaultClavePercepcionIrpf);
            Fichas.Add(originalFicha);
            return originalFicha;
        }


        /// <summary>
        /// The new ficha comes from TrabajadorFactory for this worker with the default IRPF key.
        /// Apart from FechaAlta, nothing is copied from the source ficha, so a baja of 15/06 gives
        /// only an alta of 16/06.
        /// </summary>
        private Ficha CloneFicha(Ficha ficha, ClavePercepcionIrpf defaultClavePercepcionIrpf)
        {
            var fichaDuplicada = TrabajadorFactory.CreateFicha(this, defaultClavePercepcionIrpf);

            // La fichaClone es la siguiente a la fichaOriginal. Su fecha de alta es el dia siguiente a la fecha de baja de la fichaOriginal
            fichaDuplicada.WithFechaAlta(ficha.DatosContrato.FechaBaja.Value.AddDays(1));

            return fichaDuplicada;
        }



        /// <summary>
        /// Calls the search in non-throwing mode, so it is true as soon as at least one ficha
        /// overlaps the range, even when several do.
        /// </summary>
        public bool HasFichaActiva(DateTime fechaInicio, DateTime fechaFin)
        {
            return InternalFichaActiva(fechaInicio, fechaFin, false) != null;
        }

        /// <summary>
        /// By default it throws when no ficha, or more than one ficha, overlaps the range; with
        /// false it returns the first match or null.
        /// </summary>
        public Ficha FichaActiva(DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException = true)
        {
            return InternalFichaActiva(fechaInicio, fechaFin, shouldThrowException);
        }

        /// <summary>
        /// Fichas without DatosContrato are ignored. A missing FechaAlta counts as MinValue and a
        /// missing FechaBaja as MaxValue, so an open contract overlaps every later range. When
        /// exceptions are off, the first overlapping ficha in collection order is returned.
        /// </summary>
        private Ficha InternalFichaActiva(DateTime fechaInicio, DateTime fechaFin, bool shouldThrowException)
        {
            if (Fichas == null & shouldThrowException)
            {
                throw new TrabajadorNoTieneFichaActivaException(NombreCompleto);
            }
            if (Fichas == null)
            {
                return null;
            }
            if ((Fichas.Count == 0) & shouldThrowException)
            {
                throw new TrabajadorNoTieneFichaActivaException(NombreCompleto);
            }
            var fichasActivas = new List<Ficha>();
            foreach (var f in Fichas)
            {
                if (f.DatosContrato != null)
                {
                    // Both contract dates are cut to midnight before comparing, while the range
                    // bounds keep their time. With a range of 01/05 00:00–31/05 23:59, a baja at
                    // 30/04 18:00 becomes 30/04 and is not active, and an alta at 31/05 10:00
                    // becomes 31/05 and is active.
                    DateTime sFechaAlta = f.DatosContrato.FechaAlta.HasValue
                                              ? new DateTime(f.DatosContrato.FechaAlta.Value.Year,
                                                             f.DatosContrato.FechaAlta.Value.Month,
                                                             f.DatosContrato.FechaAlta.Value.Day)
                                              : DateTime.MinValue;

                    DateTime sFechaBaja = f.DatosContrato.FechaBaja.HasValue
                                              ? new DateTime(f.DatosContrato.FechaBaja.Value.Year,
                                                             f.DatosContrato.FechaBaja.Value.Month,
                                                             f.DatosContrato.FechaBaja.Value.Day)
                                              : DateTime.MaxValue;
                    // Overlap is inclusive at both ends: the contract starts on or before fechaFin
                    // and ends on or after fechaInicio.
                    if (sFechaAlta <= fechaFin && sFechaBaja >= fechaInicio)
                    {
                        fichasActivas.Add(f);
                    }
                }
            }

            // Zero matches and several matches are separate errors, and the second one carries the
            // competing fichas.
            if (fichasActivas.Count == 0 & shouldThrowException)
            {
                throw new TrabajadorNoTieneFichaActivaException(NombreCompleto);
            }

            if ((fichasActivas.Count > 1) & shouldThrowException)
            {
                throw new TrabajadorTieneMasDeUnaFichaActivaException(fechaInicio, fechaFin, fichasActivas, NombreCompleto);
            }

            return fichasActivas.FirstOrDefault();
        }

        /// <summary>
        /// Applies the same date cutting and overlap test as InternalFichaActiva but never throws
        /// and tolerates a null Fichas. It returns false only when exactly one ficha overlaps, so
        /// any other count, zero included, returns true.
        /// </summary>
        public bool TieneMasDeUnaFichaActivaMismoMes(DateTime fechaInicio, DateTime fechaFin)
        {
            var fichasActivas = new List<Ficha>();
            if (Fichas != null)
            {
                foreach (var f in Fichas)
                {
                    if (f.DatosContrato != null)
                    {
                        DateTime sFechaAlta = f.DatosContrato.FechaAlta.HasValue
                                                  ? new DateTime(f.DatosContrato.FechaAlta.Value.Year,
                                                                 f.DatosContrato.FechaAlta.Value.Month,
                                                                 f.DatosContrato.FechaAlta.Value.Day)
                                                  : DateTime.MinValue;

                        DateTime sFechaBaja = f.DatosContrato.FechaBaja.HasValue
                                                  ? new DateTime(f.DatosContrato.FechaBaja.Value.Year,
                                                                 f.DatosContrato.FechaBaja.Value.Month,
                                                                 f.DatosContrato.FechaBaja.Value.Day)
                                                  : DateTime.MaxValue;
                        if (sFechaAlta <= fechaFin && sFechaBaja >= fechaInicio)
                        {
                            fichasActivas.Add(f);
                        }
                    }
                }
            }

            if (fichasActivas.Count == 1)
            {
                return false;
            }

            return true;
        }

        public IList<Ficha> GetFichasEnMismoMes(DateTime fechaInicio, DateTime fechaFin)
        {
            IList<Ficha> fichasActivas = new List<Ficha>();

            if (Fichas == null || Fichas.Count == 0)
            {
                return fichasActivas;
            }

            // FechaAlta is compared with its time part, and FechaBaja passes through EndOfDay()
            // first. Every ficha must have DatosContrato, because it is read without a null check.
            // Results keep collection order.
            fichasActivas = Fichas.Where(x => (!x.DatosContrato.FechaAlta.HasValue || x.DatosContrato.FechaAlta <= fechaFin) && (!x.DatosContrato.FechaBaja.HasValue || x.DatosContrato.FechaBaja.Value.EndOfDay() >= fechaInicio)).ToList();

            return fichasActivas;
        }

        /// <summary>
        /// Returns the number for the next ficha rather than the last ficha itself: numbers 1, 2
        /// and 4 give 5, and an empty list gives 1. Fichas must not be null.
        /// </summary>
        public int GetLastFicha()
        {
            if (Fichas.Count <= 0)
            {
                return 1;
            }
            else
            {
                return Fichas.Max(x => x.Numero) + 1;
            }
        }

        public Ficha UltimaFicha()
        {
            // Only fichas with a contract alta take part; the latest alta wins, and ties keep
            // collection order because OrderByDescending is stable. Returns null if no ficha
            // qualifies.
            return Fichas.Where(x => x.DatosContrato != null && x.DatosContrato.FechaAlta.HasValue).OrderByDescending(x => x.DatosContrato.FechaAlta.GetValueOrDefault()).FirstOrDefault();
        }


        /// <summary>
        /// Already blocked fichas are skipped, so BlockFicha runs only once per ficha.
        /// </summary>
        public Trabajador BlockAllFichas()
        {
            foreach (var ficha in Fichas.Where(x => !x.Bloqueado))
            {
                ficha.BlockFicha();
            }
            return this;
        }

        /// <summary>
        /// Returns the work centre's Social Security configuration, or null at the first missing
        /// link in the chain.
        /// </summary>
        private ConfiguracionSeguridadSocial CSSActiva(Ficha ficha)
        {
            ConfiguracionSeguridadSocial cssActiva = null;

            if ((ficha != null) && (ficha.DatosIdentificacion != null) && (ficha.DatosIdentificacion.CentroTrabajo != null))
            {
                cssActiva = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial;
            }

            return cssActiva;
        }

        private CuentaCotizacion CuentaCotizacionActiva(Ficha ficha, DateTime fechaInicio, DateTime fechaFin, bool esFormacion, bool esDirectivo, bool esPracticasNoRemuneradas, bool shouldThrowException = true)
        {
            return InternalCuentaCotizacionActiva(ficha, fechaInicio, fechaFin, esFormacion, esDirectivo, esPracticasNoRemuneradas, shouldThrowException);
        }

        /// <summary>
        /// Missing ficha, or an account list that is present but empty, throws when exceptions are
        /// on. Then it filters by account type and dates, keeps the special account asked for by
        /// the flags, falls back to the General account, and finally expects exactly one account.
        /// </summary>
        private CuentaCotizacion InternalCuentaCotizacionActiva(Ficha ficha, DateTime fechaInicio, DateTime fechaFin, bool esFormacion, bool esDirectivo, bool esPracticasNoRemuneradas, bool shouldThrowException)
        {


            if ((ficha == null) & shouldThrowException)
            {
                throw new CentroNoTieneCuentaCotizacionActivaException(NombreCompleto);
            }
            if (ficha == null)
            {
                return null;
            }
            if (((ficha != null) && (ficha.DatosIdentificacion != null) && (ficha.DatosIdentificacion.CentroTrabajo != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null) && ((ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.CuentasCotizacion == null) || (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.CuentasCotizacion.Count == 0))) & shouldThrowException)
            {
                throw new CentroNoTieneCuentaCotizacionActivaException(NombreCompleto);
            }

            var cuentascotizacionactiva = new List<CuentaCotizacion>();

            // The loop reads the whole chain without null checks, so the ficha must have
            // DatosIdentificacion, a CentroTrabajo and a configuration with a non-null account
            // list.
            foreach (var c in ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.CuentasCotizacion)
            {
                // Accounts of the three special types are considered only when their flag is set;
                // every other type is always considered. Then the account's dates are cut to
                // midnight, a missing FechaHasta means open-ended, and the same inclusive overlap
                // test as for fichas is applied.
                if ((c.Tipo != TipoCuentaCotizacionEnum.PracticasNoRemuneradas || esPracticasNoRemuneradas) &&
                    (c.Tipo != TipoCuentaCotizacionEnum.Formacion || esFormacion) &&
                    (c.Tipo != TipoCuentaCotizacionEnum.Directivos || esDirectivo))
                {
                    var sFechaDesde = new DateTime(c.FechaDesde.Year, c.FechaDesde.Month, c.FechaDesde.Day);
                    var sFechaHasta = c.FechaHasta.HasValue
                                          ? new DateTime(c.FechaHasta.Value.Year, c.FechaHasta.Value.Month, c.FechaHasta.Value.Day)
                                          : DateTime.MaxValue;
                    if (sFechaDesde <= fechaFin && sFechaHasta >= fechaInicio)
                    {
                        cuentascotizacionactiva.Add(c);
                    }
                }
            }
            // The flags are checked in this order, and each match shrinks the list to that one
            // account. PracticasNoRemuneradas therefore takes priority over Formacion, and
            // Formacion over Directivos. Example: with esFormacion and esDirectivo both true and
            // open General, Formacion and Directivos accounts, the list ends as Formacion.
            if (cuentascotizacionactiva.Count > 0)
            {
                if (esPracticasNoRemuneradas)
                {
                    var cuentacotizacion = cuentascotizacionactiva.Where(x => x.Tipo == TipoCuentaCotizacionEnum.PracticasNoRemuneradas).FirstOrDefault();
                    if (cuentacotizacion != null)
                    {
                        cuentascotizacionactiva.Clear();
                        cuentascotizacionactiva.Add(cuentacotizacion);
                    }
                }
                if (esFormacion)
                {
                    var cuentacotizacion = cuentascotizacionactiva.Where(x => x.Tipo == TipoCuentaCotizacionEnum.Formacion).FirstOrDefault();
                    if (cuentacotizacion != null)
                    {
                        cuentascotizacionactiva.Clear();
                        cuentascotizacionactiva.Add(cuentacotizacion);
                    }
                }

                if (esDirectivo)
                {
                    var cuentacotizacion = cuentascotizacionactiva.Where(x => x.Tipo == TipoCuentaCotizacionEnum.Directivos).FirstOrDefault();
                    if (cuentacotizacion != null)
                    {
                        cuentascotizacionactiva.Clear();
                        cuentascotizacionactiva.Add(cuentacotizacion);
                    }
                }
            }

            // If no account matched, the General account is taken from the configuration without
            // any date check; that lookup is asked not to throw.
            if (cuentascotizacionactiva.Count == 0)
            {
                var ctaGeneral = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCuentaCotizacion(TipoCuentaCotizacionEnum.General, false);

                if (ctaGeneral != null)
                {
                    cuentascotizacionactiva.Add(ctaGeneral);
                }
            }
            if ((cuentascotizacionactiva.Count == 0) & shouldThrowException)
            {
                throw new CentroNoTieneCuentaCotizacionActivaException(NombreCompleto);
            }
            // Two overlapping accounts of the same kind, such as two General accounts covering the
            // range, end up here.
            if ((cuentascotizacionactiva.Count > 1) & shouldThrowException)
            {
                throw new CentroTieneMasDeUnaCuentaCotizacionActivaException(fechaInicio, fechaFin, cuentascotizacionactiva.Count(), NombreCompleto);
            }

            return cuentascotizacionactiva.FirstOrDefault();
        }

        /// <summary>
        /// Every classifier of this kind builds a new ParticularidadesCalculator for the ficha and
        /// asks about one particularity.
        /// </summary>
        public bool EsDirectivo(Ficha ficha)
        {
            var particularidadesCalculator = new ParticularidadesCalculator(ficha);
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorEsDirectivo);
        }

        public bool EsSistemaEspecialFrutasHortalizasConservasVegetales(Ficha ficha)
        {
            var particularidadesCalculator = new ParticularidadesCalculator(ficha);
            return particularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorSistemaEspecialFrutasHortalizasConservasVegetales);
        }

        public bool EsFormacion(Ficha ficha)
        {
            // A ficha counts as formacion when its contract modality is FormacionAprendizaje, or
            // when the training-programme particularity applies. Failing both, EsPracticas or
            // EsFormacionEnAlternancia decides. A null ficha skips the first two tests and is
            // decided by those two methods alone. Because any practicas counts as formacion here,
            // CuentaCotizacionUltima checks PracticasNoRemuneradas first.
            if (((ficha == null)) || (((ficha.DatosContrato == null) || (ficha.DatosContrato.Contrato == null) || (ficha.DatosContrato.Contrato.Modalidad == null) || (ficha.DatosContrato.Contrato.Modalidad.Value != ModalidadContratoEnum.FormacionAprendizaje)) && !(new ParticularidadesCalculator(ficha)).Aplica(ParticularidadesEnum.TrabajadorParticipanteProgramaFormacion)))
            {
                if (!EsPracticas(ficha))
                {
                    return EsFormacionEnAlternancia(ficha);
                }
            }

            return true;

        }

        /// <summary>
        /// True only when the contract code is one of the four listed values and the special hiring
        /// situation code is one of the two listed values; any missing link gives false.
        /// </summary>
        public bool EsFormacionEnAlternancia(Ficha ficha)
        {
            if ((ficha != null) && (ficha.DatosContrato != null) && (ficha.DatosContrato.Contrato != null))
            {
                if ((ficha.DatosContrato.Contrato.Codigo == 421) || (ficha.DatosContrato.Contrato.Codigo == 521) || (ficha.DatosContrato.Contrato.Codigo == 450) || (ficha.DatosContrato.Contrato.Codigo == 550))
                {
                    if ((ficha.DatosContrato.DatosContratoAfiliacion != null) && (ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial != null))
                    {
                        return ((ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9935") || (ficha.DatosContrato.DatosContratoAfiliacion.SituacionDesempleoContratacionCaracterEspecial.Codigo == "9936"));
                    }
                }
            }

            return false;
        }

        public bool EsPracticas(Ficha ficha)
        {

            // Covers both paid and unpaid practicas.
            return (new ParticularidadesCalculator(ficha)).Aplica(ParticularidadesEnum.TrabajadorPracticasRemuneradas) || EsPracticasNoRemuneradas(ficha);

        }

        public bool EsPracticasNoRemuneradas(Ficha ficha)
        {
            return (new ParticularidadesCalculator(ficha)).Aplica(ParticularidadesEnum.TrabajadorPracticasNoRemuneradas);

        }

        public bool EsPracticasRemuneradas(Ficha ficha)
        {
            return (new ParticularidadesCalculator(ficha)).Aplica(ParticularidadesEnum.TrabajadorPracticasRemuneradas);

        }

        /// <summary>
        /// Requires the General regime and the CotizacionCleroDiocesano flag. It assumes that a
        /// configuration whose regime is General is a ConfiguracionSeguridadSocialGeneral, because
        /// it casts to that type.
        /// </summary>
        public bool EsClero(Ficha ficha)
        {
            return ((ficha != null) && (ficha.DatosIdentificacion != null) && (ficha.DatosIdentificacion.CentroTrabajo != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum.General) && ((ConfiguracionSeguridadSocialGeneral)(ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial)).CotizacionCleroDiocesano);

        }

        public bool EsRegimenMarZonaGrupo(Ficha ficha)
        {
            // Once the regime is Mar, GrupoCotizacion.Value is read directly, so that group must
            // be set. The result is true for groups IIA, IIB and III only.
            if ((ficha != null) && (ficha.DatosIdentificacion != null) && (ficha.DatosIdentificacion.CentroTrabajo != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null) && (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum.Mar))
            {
                return ((ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIA) || (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIIB) || (ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.GrupoCotizacion.Value == GrupoCotizacionEnum.GrupoIII));
            }

            return false;
        }

        /// <summary>
        /// Answers from the RefundirNominas particularity of the ficha.
        /// </summary>
        public bool RefundirNominas(Ficha ficha)
        {
            var particularidadesCalculator = new ParticularidadesCalculator(ficha);
            return particularidadesCalculator.Aplica(ParticularidadesEnum.RefundirNominas);
        }

        public string CccBases(DateTime? periodo)
        {
            // The period is widened to the month bounds given by StartOfMonth and EndOfMonth. A
            // null period takes the undated path, which uses the latest ficha.
            if (periodo != null)
            {
                var fechaInicio = periodo.Value.StartOfMonth();
                var fechaFin = periodo.Value.EndOfMonth();

                return CccBases(fechaInicio, fechaFin);
            }

            return CccBases((Ficha)null);

        }

        public string CccBases(Ficha ficha, DateTime? periodo)
        {
            // Same as the overload above, but for a ficha chosen by the caller, so no active-ficha
            // search happens.
            if (periodo != null)
            {
                var fechaInicio = periodo.Value.StartOfMonth();
                var fechaFin = periodo.Value.EndOfMonth();

                return CccBases(ficha, fechaInicio, fechaFin);
            }

            return CccBases(ficha);
        }

        /// <summary>
        /// Si el trabajador es formacion cogemos cta.
        /// formacion<br />
        /// Si es directivo, cta. directivos<br />
        /// Si no es ninguna especial sera la cta. general
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        public string CccBases(DateTime fechaInicio, DateTime fechaFin)
        {
            // FichaActiva throws unless exactly one ficha overlaps the range. The ficha is found
            // here to compute the flags, and the private overload then looks it up again for the
            // same range.
            string cccBases = string.Empty;

            var ficha = FichaActiva(fechaInicio, fechaFin);

            if (ficha != null)
            {
                cccBases = CccBases(fechaInicio, fechaFin, EsFormacion(ficha), EsDirectivo(ficha), EsPracticasNoRemuneradas(ficha));
            }

            return cccBases;
        }

        public string CccBases(Ficha ficha, DateTime fechaInicio, DateTime fechaFin)
        {
            // Classifies the given ficha itself instead of searching by date.
            return CccBases(ficha, fechaInicio, fechaFin, EsFormacion(ficha), EsDirectivo(ficha), EsPracticasNoRemuneradas(ficha));
        }

        private string CccBases(DateTime fechaInicio, DateTime fechaFin, bool esFormacion, bool esDirectivo, bool esPracticasNoRemuneradas)
        {
            string cccBases = string.Empty;

            var ficha = FichaActiva(fechaInicio, fechaFin, true);

            return CccBases(ficha, fechaInicio, fechaFin, esFormacion, esDirectivo, esPracticasNoRemuneradas);
        }

        /// <summary>
        /// Shared end of the dated path: picks the one active account, uses its Codigo, turns a
        /// null code into an empty string and left-pads to 11 characters.
        /// </summary>
        private string CccBases(Ficha ficha, DateTime fechaInicio, DateTime fechaFin, bool esFormacion, bool esDirectivo, bool esPracticasNoRemuneradas)
        {

            string codigoCuentaCotizacion = string.Empty;

            var cuentaCotizacion = CuentaCotizacionActiva(ficha, fechaInicio, fechaFin, esFormacion, esDirectivo, esPracticasNoRemuneradas);

            if (cuentaCotizacion != null)
            {
                codigoCuentaCotizacion = cuentaCotizacion.Codigo;
            }
            if (codigoCuentaCotizacion == null)
            {
                codigoCuentaCotizacion = string.Empty;
            }

            // Pads with leading zeros: "123" becomes "00000000123", a null code becomes eleven
            // zeros, and a code longer than 11 characters is left unchanged.
            while (codigoCuentaCotizacion.Length < 11)
            {
                codigoCuentaCotizacion = "0" + codigoCuentaCotizacion;
            }

            return codigoCuentaCotizacion;
        }

        /// <summary>
        /// Undated variant. The account is chosen by type only, with no date filtering, from the
        /// given ficha or, when null, the latest ficha, and is then padded to 11 characters like
        /// the dated path.
        /// </summary>
        public string CccBases(Ficha ficha = null)
        {
            string codigoCuentaCotizacion = string.Empty;

            codigoCuentaCotizacion = CuentaCotizacionUltima(ficha);

            if (codigoCuentaCotizacion == null)
            {
                codigoCuentaCotizacion = string.Empty;
            }

            while (codigoCuentaCotizacion.Length < 11)
            {
                codigoCuentaCotizacion = "0" + codigoCuentaCotizacion;
            }

            return codigoCuentaCotizacion;
        }

        private string CuentaCotizacionUltima(Ficha ficha)
        {
            string codigoCuentaCotizacion = string.Empty;

            // UltimaFicha decides when no ficha is given; the chain from the ficha to its
            // configuration is then read without null checks.
            if (ficha == null)
            {
                ficha = UltimaFicha();
            }

            // Order matters: unpaid practicas also satisfy EsFormacion, so they are tested first
            // to get their own account. Paid practicas fall into the Formacion branch, and the
            // General account is used only when no other branch applies.
            if (EsPracticasNoRemuneradas(ficha))
            {
                codigoCuentaCotizacion = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.PracticasNoRemuneradas, false, false);
            }
            else if (EsFormacion(ficha))
            {
                codigoCuentaCotizacion = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Formacion, false, false);
            }
            else if (EsDirectivo(ficha))
            {
                codigoCuentaCotizacion = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Directivos, false, false);
            }
            else
            {
                codigoCuentaCotizacion = ficha.DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General, false, false);
            }

            return codigoCuentaCotizacion;
        }

        /// <summary>
        /// RegimenSS -> c/b 2 digitos segun tabla de datos fijos
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        /// <returns></returns>
        public string RegimenBases(DateTime fechaInicio, DateTime fechaFin)
        {
            var ficha = FichaActiva(fechaInicio, fechaFin, true); // if null throw exception // if more than one throw exception

            return RegimenBases(ficha);

        }

        /// <summary>
        /// Returns the regime's Social Security code from the ficha's configuration, or null when
        /// the configuration or its regime is missing.
        /// </summary>
        public string RegimenBases(Ficha ficha)
        {
            string codigoCampo = null;

            var cssActiva = CSSActiva(ficha);

            if ((cssActiva != null) && (cssActiva.RegimenLaboral != null))
            {
                codigoCampo = cssActiva.RegimenLaboral.CodigoSeguridadSocial;
            }

            return codigoCampo;
        }

        public Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum RegimenEnumBases(Ficha ficha)
        {
            // Defaults to General, so a missing configuration or regime gives the same result as a
            // real General regime.
            Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum codigoCampo = Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.RegimenEnum.General;

            var cssActiva = CSSActiva(ficha);

            if ((cssActiva != null) && (cssActiva.RegimenLaboral != null))
            {
                codigoCampo = cssActiva.RegimenLaboral.Value;
            }

            return codigoCampo;
        }

        /// <summary>
        /// Groups fichas into chains in which each contract starts the day after the previous one
        /// ends, keyed by the FechaAlta of the first ficha in the chain. Example: A 01/01–31/03, B
        /// 01/04–30/06 and C from 15/07 give {01/01: [A, B], 15/07: [C]}.
        /// </summary>
        public Dictionary<DateTime?, IList<Ficha>> GetFichasConsecutivas()
        {
            if (Fichas == null || Fichas.Count == 0)
            {
                return new Dictionary<DateTime?, IList<Ficha>>();
            }

            if (Fichas.Count == 1)
            {
                Dictionary<DateTime?, IList<Ficha>> fichas = new Dictionary<DateTime?, IList<Ficha>>();
                // With a single ficha, the value is the Fichas collection object itself, and it is
                // keyed by that ficha's alta.
                var ficha = new KeyValuePair<DateTime?, IList<Ficha>>(Fichas.FirstOrDefault().DatosContrato.FechaAlta, Fichas);
                fichas.Add(ficha.Key, ficha.Value);
                return fichas;
            }

            if (Fichas.Count > 1)
            {
                Dictionary<DateTime?, IList<Ficha>> fichas = new Dictionary<DateTime?, IList<Ficha>>();
                Ficha fichaDelGrupoConsecutivo = null;
                // Fichas without FechaAlta are left out, and the rest are walked in alta order.
                // Two chains starting on the same date would make Dictionary.Add throw, because
                // keys must be unique.
                foreach (var ficha in Fichas.Where(x => x.DatosContrato.FechaAlta.HasValue).OrderBy(x => x.DatosContrato.FechaAlta.Value))
                {
                    if (fichaDelGrupoConsecutivo == null)
                    {
                        fichaDelGrupoConsecutivo = ficha;
                    }

                    if (fichas.Count == 0)
                    {
                        fichas.Add(ficha.DatosContrato.FechaAlta, new List<Ficha> { ficha });
                    }
                    else
                    {
                        // A previous ficha with no baja is open-ended, so nothing can follow it
                        // and the current ficha starts a new chain.
                        if (fichaDelGrupoConsecutivo.DatosContrato.FechaBaja.HasValue)
                        {
                            // Only the dates are compared, via StartOfDay, so time parts do not
                            // break a chain.
                            if (fichaDelGrupoConsecutivo.DatosContrato.FechaBaja.Value.AddDays(1).StartOfDay() == ficha.DatosContrato.FechaAlta.Value.StartOfDay())
                            {
                                fichas.LastOrDefault().Value.Add(ficha);
                            }
                            else
                            {
                                fichas.Add(ficha.DatosContrato.FechaAlta, new List<Ficha> { ficha });
                            }
                        }
                        else
                        {
                            fichas.Add(ficha.DatosContrato.FechaAlta, new List<Ficha> { ficha });
                        }
                    }

                    // From here on this variable holds the previous ficha, which the next ficha is
                    // compared against.
                    fichaDelGrupoConsecutivo = ficha;
                }

                return fichas;

            }

            return new Dictionary<DateTime?, IList<Ficha>>();
        }

        public DateTime? FechaAltaOriginalFicha(Ficha ficha)
        {
            // Returns the alta of the first ficha in the chain that contains the given ficha, so B
            // in the example above gives 01/01. A ficha outside any chain returns its own
            // FechaAlta.
            var lneasConsecutivas = this.GetFichasConsecutivas();
            if (lneasConsecutivas != null && lneasConsecutivas.Count > 0)
            {
                foreach (var key in lneasConsecutivas)
                {
                    if (key.Value.Contains(ficha))
                    {
                        return key.Key;
                    }
                }
            }
            return ficha.DatosContrato.FechaAlta;
        }

        #region Overrides of Object

        public override string ToString()
        {
            // Formats as "code - name surname second-surname" with the current culture.
            return String.Format(CultureInfo.CurrentCulture, "{0} - {1} {2} {3}", CodigoTrabajador, Nombre, Apellido, SegundoApellido);
        }

        #endregion

        #region Overrides of SelfValidatableEntity<Trabajador>

        public override InternalValidationResult Validate()
        {
            // Runs every rule of TrabajadorValidation against this worker.
            return new TrabajadorValidation().Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Runs only the rules in the named rule set.
            return DefaultValidators.Validate(new TrabajadorValidation(), this, null, ruleSet);
        }

        #endregion

        #region Transient properties
        [Ignore]
        public Ficha FichaToValidate
        {
            // Returns the ficha with the highest Numero, or null when Fichas is null or empty.
            get
            {
                if (Fichas == null)
                {
                    return null;
                }
                else
                {
                    return Fichas.OrderByDescending(x => x.Numero).FirstOrDefault();
                }
            }
        }

        public Ficha FichaReferida { get; }
        #endregion

        #region Deudas
        /// <summary>
        /// Creates the list on first use and skips a debt that Contains already finds, so adding
        /// the same debt twice keeps one entry.
        /// </summary>
        public Trabajador AddDeuda(DeudaBase deuda)
        {
            if (deuda == null)
            {
                throw new ArgumentNullException("deuda");
            }
            if (this.Deudas == null)
            {
                this.Deudas = new List<DeudaBase>();
            }
            if (!this.Deudas.Contains(deuda))
            {
                this.Deudas.Add(deuda);
            }
            return this;
        }

        /// <summary>
        /// Removing a debt that is absent, or removing from a null list, leaves the worker
        /// unchanged.
        /// </summary>
        public Trabajador RemoveDeuda(DeudaBase deuda)
        {
            if (deuda == null)
            {
                throw new ArgumentNullException("deuda");
            }
            if (this.Deudas == null)
            {
                return this;
            }
            if (this.Deudas.Contains(deuda))
            {
                this.Deudas.Remove(deuda);
            }
            return this;
        }

        public IEnumerable<DeudaBase> DeudasPendientes(DateTime fechaInicio, DateTime fechaFin)
        {
            // A range with its end before its start throws, with both dates inserted into the
            // translated message.
            if(fechaFin < fechaInicio)
            {
                throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoBuscarDeudasXFechaInicioMayorFin"), fechaInicio, fechaFin));
            }

            if (this.Deudas != null)
            {                                
                // Returns debts that are not cancelled and overlap the range. The start test
                // reduces to FechaInicio <= fechaFin, and the end test to an open end or FechaFin
                // >= fechaInicio. Example for 01/05–31/05: a debt from 10/04 to 02/05 is returned,
                // one ending 30/04 is not. The query is deferred, so it reflects the list as it is
                // when enumerated.
                return Deudas.Where(x => !x.Cancelado).Where(x => x.FechaInicio < fechaInicio || (x.FechaInicio >= fechaInicio && x.FechaInicio <= fechaFin)).Where(x => !(x.FechaFin.HasValue) || (x.FechaFin.HasValue && (x.FechaFin.Value > fechaFin || (x.FechaFin.Value >= fechaInicio && x.FechaFin.Value <= fechaFin))));                
            }
            return new List<DeudaBase>();
        }
        #endregion
        /// <summary>
        /// Método para encontrar la ficha de un trabajador en un periodo. Se coge primero aquella que este dentro de el mes
        /// de la fechafin, si no se encuentra, se coge la ultima que haya en su lista de fichas.
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        /// <returns></returns>
        public Ficha GetFichaDelPeriodo(DateTime fechaInicio, DateTime fechaFin)
        {
            // Among the fichas that overlap the range, the highest Numero wins. Without any
            // overlap, the highest Numero of all fichas is used, which throws if Fichas is empty.
            Ficha fichaReferida = null;

            var listaFichasMesReferencia = GetFichasEnMismoMes(fechaInicio, fechaFin).OrderBy(x => x.Numero).ToList();
            if (listaFichasMesReferencia != null && listaFichasMesReferencia.Count > 0)
            {
                fichaReferida = listaFichasMesReferencia.Last();
            }
            else
            {
                fichaReferida = Fichas.OrderBy(x => x.Numero).Last();
            }

            return fichaReferida;
        }
        /// <summary>
        /// Método para encontrar la ficha de un trabajador en un periodo. Se coge aquella que este dentro de el mes
        /// de la fechafin. Si no se encuentra se devuelve null.
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        /// <returns></returns>
        public Ficha GetFichaDelPeriodoIfHave(DateTime fechaInicio, DateTime fechaFin)
        {
            // Same choice as GetFichaDelPeriodo, but it returns null instead of falling back when
            // no ficha overlaps.
            Ficha fichaReferida = null;

            var listaFichasMesReferencia = GetFichasEnMismoMes(fechaInicio, fechaFin).OrderBy(x => x.Numero).ToList();
            if (listaFichasMesReferencia != null && listaFichasMesReferencia.Count > 0)
            {
                fichaReferida = listaFichasMesReferencia.Last();
            }

            return fichaReferida;
        }
        /// <summary>
        /// Metodo que puede devolver más de una ficha
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        /// <returns></returns>
        public IList<Ficha> GetFichasDelPeriodo(DateTime fechaInicio, DateTime fechaFin)
        {
            // Uses the same filter as GetFichasEnMismoMes, except that FechaBaja is compared as
            // stored rather than after EndOfDay(). Fichas and every ficha's DatosContrato must be
            // non-null.
            return Fichas.Where(ficha => (!ficha.DatosContrato.FechaAlta.HasValue || ficha.DatosContrato.FechaAlta <= fechaFin) && (!ficha.DatosContrato.FechaBaja.HasValue || ficha.DatosContrato.FechaBaja >= fechaInicio)).ToList();
        }



    }
}
