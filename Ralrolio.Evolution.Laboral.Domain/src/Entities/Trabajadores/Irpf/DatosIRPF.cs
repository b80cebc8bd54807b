/*
 * Worker-level IRPF settings and the rules that keep them consistent. DatosIRPF owns the
 * Descendiente, Ascendiente, ImporteFijoIrpf and regularization-cause lists; their setters are
 * protected, so outside code changes them through the Add methods. AddImporteFijo allows one
 * fixed-amount entry per Ejercicio. AddCausaRegularizacion keeps one entry per cause, and
 * CausaRegularizacionAppliedChanged then clears IsApplied on causes that exclude the one that
 * changed. The With methods run CheckNotNewAggregateAssignation before assigning a reference, and
 * the sub-clave can only be set after the clave.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    /// <summary>
    /// Descendant data owned by DatosIRPF. Both years are nullable, so either may be left unset.
    /// </summary>
    public class Descendiente : Entity
    {
        /// <summary>
        /// Only derived types or code in the same assembly can create this.
        /// </summary>
        protected internal Descendiente()
        { }

        public int? AnyoNacimiento { get; set; }
        public int? AnyoAdopcion { get; set; }
        public DiscapacidadEnum SituacionMinusvalia { get; set; }
        public bool DescendientePorEntero { get; set; }
        public bool MovilidadReducida { get; set; }
    }

    /// <summary>
    /// Unlike Descendiente, AnyoNacimiento is a plain int, so it reads 0 when never set.
    /// </summary>
    public class Ascendiente : Entity
    {
        protected internal Ascendiente()
        { }

        public int AnyoNacimiento { get; set; }
        public DiscapacidadEnum GradoMinusvalia { get; set; }
        public decimal PorcentajeConvivencia { get; set; }
        public bool MovilidadReducida { get; set; }
    }

    /// <summary>
    /// Fixed annual amounts for one Ejercicio. DatosIRPF.AddImporteFijo allows only one such entry
    /// per Ejercicio.
    /// </summary>
    public class ImporteFijoIrpf : Entity
    {
        protected internal ImporteFijoIrpf()
        { }

        public int Ejercicio { get; set; }

        /// <summary>
        /// The fixed amounts apply to the salaries of one fiscal year, their Ejercicio, which is
        /// both the first and the last year of their period.
        /// </summary>
        public int AnyoPeriodoFiscalSalarios
        {
            get { return Ejercicio; }
        }

        /// <summary>
        /// Returns the same Ejercicio as AnyoPeriodoFiscalSalarios, so changing Ejercicio moves
        /// both values.
        /// </summary>
        public int AnyoFinPeriodoFiscalSalarios
        {
            get { return Ejercicio; }
        }

        public decimal RetribucionBrutaAnual { get; set; }
        public decimal ReduccionesArticulo182 { get; set; }
        public decimal ReduccionesArticulo183 { get; set; }
        public decimal GastosDeduciblesArticulo192 { get; set; }
        public decimal PensionCompensatoriaConyuge { get; set; }
        public decimal AnualidadesAlimentosHijos { get; set; }
        public decimal RetribucionBrutaContratosAnteriores { get; set; }
        public decimal RetencionContratosAnteriores { get; set; }
    }

    public class DatosIRPF : Entity
    {
        #region constructores
        /// <summary>
        /// Creates all four lists up front. AddImporteFijo depends on this, since it reads
        /// ImportesFijosIrpf without a null check.
        /// </summary>
        protected internal DatosIRPF()
        {
            Ascendientes = new List<Ascendiente>();
            Descendientes = new List<Descendiente>();
            ImportesFijosIrpf = new List<ImporteFijoIrpf>();
            CausasAAplicar = new List<CausaRegularizacionImporteIrpfCalculado>();
        }
        #endregion

        #region propiedades
        public bool EspeciesLiquidas { get; set; }
        /// <summary>
        /// Nullable, unlike PorcentajeAplicado, so "no pacted minimum" is null rather than 0.
        /// </summary>
        public decimal? PorcentajeMinimoPactado { get; set; }
        public decimal? UltimoPorcentajeCalculado { get; set; }
        public decimal PorcentajeAplicado { get; set; }
        public bool PorcentajeIrpfForzado { get; set; }
        public int NumAfectadosRealDecreto439 { get; set; }

        public SituacionFamiliar? SituacionFamiliar { get; set; }
        public string NifConyuge { get; set; }
        public DiscapacidadEnum Discapacidad { get; set; }
        public bool NecesidadAyudaMovilidadReducida { get; set; }
        public bool ResidenciaHabitualCeutaMelilla { get; set; }

        public SituacionLaboral SituacionLaboral { get; set; }
        public bool SituacionLaboralGeneral { get; set; }
        public bool SituacionLaboralDuracionInferiorAnyo { get; set; }
        public bool SituacionLaboralEspecialCaracterDependiente { get; set; }
        public bool SituacionLaboralEsporadicaPeonadasJornales { get; set; }

        public bool RendimientosCeutaMelilla { get; set; }
        public bool RendimientosLaPalma { get; set; }

        public bool MovilidadGeografica { get; set; }
        /// <summary>
        /// Nullable dates, set independently of the MovilidadGeografica flag; nothing here checks
        /// that they agree with it.
        /// </summary>
        public DateTime? InicioMovilidadGeografica { get; set; }
        public DateTime? FinMovilidadGeografica { get; set; }

        public bool DestinaPagosAdquisicionRehabilitacionVivienda { get; set; }

        /// <summary>
        /// The protected setters leave outside code only the Add methods (or direct list access)
        /// for changing these collections.
        /// </summary>
        public virtual IList<Descendiente> Descendientes { get; protected set; }
        public virtual IList<Ascendiente> Ascendientes { get; protected set; }
        public virtual IList<ImporteFijoIrpf> ImportesFijosIrpf { get; protected set; }
        public virtual IList<CausaRegularizacionImporteIrpfCalculado> CausasAAplicar { get; protected set; }

        public bool TrabajadorNoResidente { get; set; }
        public string Domicilio { get; set; }
        public string ComplementoDomicilio { get; set; }
        public string Poblacion { get; set; }
        public string Provincia { get; set; }
        public string CodigoPostal { get; set; }
        /// <summary>
        /// Assigned only through the matching With method or by a derived type.
        /// </summary>
        public virtual Pais PaisResidencia { get; protected set; }
        public string NifPaisResidenciaFiscal { get; set; }
        public virtual Pais PaisTerritorioResidenciaFiscal { get; protected set; }
        public string CiudadNacimiento { get; set; }
        public virtual Pais PaisNacimiento { get; protected set; }

        public virtual ClavePercepcionIrpf ClavePercepcionIrpf { get; protected set; }
        public virtual SubClavePercepcionIrpf SubClavePercepcionIrpf { get; protected set; }

        public bool CalculoPorcentajeSinFechaVcto { get; set; }
        #endregion

        #region Metodos publicos
        /// <summary>
        /// Throws on null, recreates the list if a derived type set it to null, appends and returns
        /// this. AddAscendiente follows the same steps.
        /// </summary>
        public DatosIRPF AddDescendiente(Descendiente descendiente)
        {
            if (descendiente == null)
            {
                throw new ArgumentNullException("descendiente");
            }

            if (Descendientes == null)
            {
                Descendientes = new List<Descendiente>();
            }

            Descendientes.Add(descendiente);

            return this;
        }

        public DatosIRPF AddAscendiente(Ascendiente ascendiente)
        {
            if (ascendiente == null)
            {
                throw new ArgumentNullException("ascendiente");
            }

            if (Ascendientes == null)
            {
                Ascendientes = new List<Ascendiente>();
            }

            Ascendientes.Add(ascendiente);

            return this;
        }

        /// <summary>
        /// Throws ArgumentNullException on null input, and InvalidOperationException when another
        /// entry already uses the same Ejercicio.
        /// </summary>
        public DatosIRPF AddImporteFijo(ImporteFijoIrpf importeFijo)
        {
            if (importeFijo == null)
            {
                throw new ArgumentNullException("importeFijo");
            }

            // The conflict test skips entries with the same Id, e.g. adding Ejercicio 2020 throws
            // when an entry with a different Id already has 2020, but passes when the only 2020
            // entry shares its Id.
            if (ImportesFijosIrpf.ToList().Exists(x => x.Id != importeFijo.Id && x.Ejercicio == importeFijo.Ejercicio))
            {
                // The translated label is used as a format string and receives Ejercicio as
                // argument 0.
                throw new InvalidOperationException(String.Format(
                    ResourceProviderFactory.TranslateLabel("YaExisteImporteFijoEjercicioX"), importeFijo.Ejercicio));
            }

            ImportesFijosIrpf.Add(importeFijo);

            return this;
        }

        /// <summary>
        /// Upserts by cause value, so this method never adds a second entry for the same
        /// CausaRegularizacion.
        /// </summary>
        public DatosIRPF AddCausaRegularizacion(CausaRegularizacionImporteIrpfCalculado causa)
        {
            if (causa == null)
            {
                throw new ArgumentNullException("causa");
            }

            if (CausasAAplicar == null)
            {
                CausasAAplicar = new List<CausaRegularizacionImporteIrpfCalculado>();
            }

            // Entries are matched by CausaRegularizacion value, not by entity identity.
            var causaExistente = CausasAAplicar.ToList().Where(x => x.CausaRegularizacion == causa.CausaRegularizacion)
                .FirstOrDefault();

            if (causaExistente != null)
            {
                // The existing entry keeps its identity; only IsApplied is copied and the passed
                // object is discarded. No exclusivity rule runs here; that happens in
                // CausaRegularizacionAppliedChanged.
                causaExistente.IsApplied = causa.IsApplied;
            }
            else
            {
                CausasAAplicar.Add(causa);
            }

            return this;
        }

        public DatosIRPF WithPaisResidencia(Pais pais)
        {
            // The check runs before the assignment, so PaisResidencia stays unchanged if it
            // throws. The other With methods follow the same order.
            this.CheckNotNewAggregateAssignation(pais);

            PaisResidencia = pais;

            return this;
        }

        public DatosIRPF WithPaisTerritorioResidenciaFiscal(Pais pais)
        {
            this.CheckNotNewAggregateAssignation(pais);

            PaisTerritorioResidenciaFiscal = pais;

            return this;
        }

        public DatosIRPF WithPaisNacimiento(Pais pais)
        {
            this.CheckNotNewAggregateAssignation(pais);

            PaisNacimiento = pais;

            return this;
        }

        public DatosIRPF WithClavePercepcionIrpf(ClavePercepcionIrpf clavePercepcionIrpf)
        {
            this.CheckNotNewAggregateAssignation(clavePercepcionIrpf);

            ClavePercepcionIrpf = clavePercepcionIrpf;

            return this;
        }

        /// <summary>
        /// Order matters: ClavePercepcionIrpf must already be set, or this throws
        /// InvalidOperationException after the check and before SubClavePercepcionIrpf changes.
        /// </summary>
        public DatosIRPF WithSubClavePercepcionIrpf(SubClavePercepcionIrpf subClavePercepcionIrpf)
        {
            this.CheckNotNewAggregateAssignation(subClavePercepcionIrpf);

            if (ClavePercepcionIrpf == null)
            {
                throw new InvalidOperationException(
                    ResourceProviderFactory.TranslateLabel("ClavePercepcionIRPFAsignarseAntesSubclave"));
            }

            SubClavePercepcionIrpf = subClavePercepcionIrpf;

            return this;
        }

        /// <summary>
        /// First applies the exclusion rules for the changed cause, then re-applies them for each
        /// cause still applied, so the set of applied causes ends mutually consistent. For example,
        /// with Causa6 and Causa2 applied, a change on Causa7 clears Causa6 and leaves Causa2.
        /// </summary>
        public DatosIRPF CausaRegularizacionAppliedChanged(CausaRegularizacionImporteIrpfCalculado changed)
        {
            this.CalculateIsApplied(changed);

            // Where is evaluated lazily: an entry that an earlier CalculateIsApplied call has
            // cleared is no longer yielded by the loop.
            var isAppliedList = this.CausasAAplicar.Where(x => x.IsApplied);
            foreach (var isApplied in isAppliedList)
            {
                this.CalculateIsApplied(isApplied);
            }

            return this;
        }

        /// <summary>
        /// Clears IsApplied on causes that exclude the given one. Entries are compared with != and
        /// the given entry itself is never cleared.
        /// </summary>
        private void CalculateIsApplied(CausaRegularizacionImporteIrpfCalculado causa)
        {
            // Causa9, Causa10 and Causa11 each exclude every other entry in CausasAAplicar,
            // including each other.
            if (causa.CausaRegularizacion == CausaRegularizacion.Causa9 ||
                causa.CausaRegularizacion == CausaRegularizacion.Causa10 ||
                causa.CausaRegularizacion == CausaRegularizacion.Causa11)
            {
                foreach (var causaAAplicar in this.CausasAAplicar)
                {
                    if (causa != causaAAplicar)
                    {
                        causaAAplicar.CausaIsApplied(false);
                    }
                }
            }

            // Causa6, Causa7 and Causa8 exclude only one another; entries for other causes keep
            // their flag.
            if (causa.CausaRegularizacion == CausaRegularizacion.Causa6 ||
                causa.CausaRegularizacion == CausaRegularizacion.Causa7 ||
                causa.CausaRegularizacion == CausaRegularizacion.Causa8)
            {
                // ToList takes a snapshot of the entries for Causa6, Causa7 and Causa8 before any
                // flag is cleared.
                var causas = CausasAAplicar.Where(x =>
                    x.CausaRegularizacion == CausaRegularizacion.Causa6 ||
                    x.CausaRegularizacion == CausaRegularizacion.Causa7 ||
                    x.CausaRegularizacion == CausaRegularizacion.Causa8).ToList();

                foreach (var causaAAplicar in causas)
                {
                    if (causa != causaAAplicar)
                    {
                        causaAAplicar.CausaIsApplied(false);
                    }
                }
            }
        }
        #endregion
    }
}
