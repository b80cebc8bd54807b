/*
 * Holds the settings of one fiscal year for a company as plain stored state: one or two date
 * ranges, flags for the taxpayer type, parallel IVA and IGIC groups of flags and prorrata figures,
 * per-territory taxation figures, insolvency dates, filing and payment options, and a bank
 * account. Each numbered form is its own ModeloAPresentar reference, which says whether and how
 * often that form is filed. Every property just reads or writes its backing field, so no checks,
 * conversions or links between fields happen here. Callers must keep related values consistent
 * themselves, and no call order is required.
 */
using System;
using Ralrolio.Core.Domain.Entities;


namespace Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales
{
    using Ralrolio.Evolution.Domain.Entities.Bancos;

    /// <summary>
    /// Adds only stored values on top of Entity; no member declared here computes, validates or
    /// reacts to another member.
    /// </summary>
    public class EjercicioFiscal: Entity
    {
        /// <summary>
        /// Only code in this assembly or a derived type can create an instance, so outside code
        /// gets instances from whatever in the assembly builds them, not by calling new.
        /// </summary>
        protected internal EjercicioFiscal() {}

        /// <summary>
        /// Owning company; stays null until assigned, and the virtual accessor lets a derived type
        /// override how it is read or written.
        /// </summary>
        private Empresa empresa;

        public virtual Empresa Empresa
        {
            get { return empresa; }
            set { empresa = value; }
        }

        /// <summary>
        /// When true, the year is read as split into two spans, Desde1–Hasta1 and Desde2–Hasta2;
        /// the flag and the second pair are set independently, so either can be present without the
        /// other.
        /// </summary>
        private bool esPeriodoPartido;

        public bool EsPeriodoPartido
        {
            get { return esPeriodoPartido; }
            set { esPeriodoPartido = value; }
        }

        /// <summary>
        /// Null means the bound is not set; nothing checks that Desde1 is on or before Hasta1.
        /// </summary>
        private DateTime? desde1;

        public DateTime? Desde1
        {
            get { return desde1; }
            set { desde1 = value; }
        }

        private DateTime? hasta1;

        public DateTime? Hasta1
        {
            get { return hasta1; }
            set { hasta1 = value; }
        }

        /// <summary>
        /// Second span, meaningful alongside EsPeriodoPartido; like the first, its bounds may be
        /// null or in any order.
        /// </summary>
        private DateTime? desde2;

        public DateTime? Desde2
        {
            get { return desde2; }
            set { desde2 = value; }
        }

        private DateTime? hasta2;

        public DateTime? Hasta2
        {
            get { return hasta2; }
            set { hasta2 = value; }
        }

        /// <summary>
        /// Free text that may be null; ModeloAPresentar has its own separate Descripcion.
        /// </summary>
        private String descripcion;

        public String Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }  

        /// <summary>
        /// EsPersonaJuridica and EsPersonaFisica are separate flags, so both, one or neither can be
        /// true; code that reads them must decide how to treat both or neither.
        /// </summary>
        private bool esPersonaJuridica;

        public bool EsPersonaJuridica
        {
            get { return esPersonaJuridica; }
            set { esPersonaJuridica = value; }
        }

        private bool esPersonaFisica;

        public bool EsPersonaFisica
        {
            get { return esPersonaFisica; }
            set { esPersonaFisica = value; }
        }

        /// <summary>
        /// Independent of the two taxpayer-type flags above; setting it changes nothing else in
        /// this object.
        /// </summary>
        private bool enRegimenDeAtribucionRentas;

        public bool EnRegimenDeAtribucionRentas
        {
            get { return enRegimenDeAtribucionRentas; }
            set { enRegimenDeAtribucionRentas = value; }
        }

        /// <summary>
        /// TieneIVA opens the IVA group that runs down to TieneRegimenEspecialIVA; the IGIC group
        /// below repeats the same layout, and neither group's values depend on the other.
        /// </summary>
        private bool tieneIVA;

        public bool TieneIVA
        {
            get { return tieneIVA; }
            set { tieneIVA = value; }
        }

        /// <summary>
        /// TieneProrrataIVA, TieneProrrataIVAGeneral and TieneProrrataIVAEspecial are stored apart;
        /// nothing forces the general and special flags to follow the main one or to exclude each
        /// other.
        /// </summary>
        private bool tieneProrrataIVA;

        public bool TieneProrrataIVA
        {
            get { return tieneProrrataIVA; }
            set { tieneProrrataIVA = value; }
        }

        private bool tieneProrrataIVAGeneral;

        public bool TieneProrrataIVAGeneral
        {
            get { return tieneProrrataIVAGeneral; }
            set { tieneProrrataIVAGeneral = value; }
        }

        private bool tieneProrrataIVAEspecial;

        public bool TieneProrrataIVAEspecial
        {
            get { return tieneProrrataIVAEspecial; }
            set { tieneProrrataIVAEspecial = value; }
        }

        /// <summary>
        /// Stored as int, so only whole numbers fit; a value such as 73.5 cannot be held here,
        /// unlike the decimal ProrrataProvisional further down.
        /// </summary>
        private int prorrataIVAProvisional;

        public int ProrrataIVAProvisional
        {
            get { return prorrataIVAProvisional; }
            set { prorrataIVAProvisional = value; }
        }

        /// <summary>
        /// Final IVA prorrata, kept beside the provisional one; neither value updates the other
        /// when set.
        /// </summary>
        private int prorrataIVADefinitiva;

        public int ProrrataIVADefinitiva
        {
            get { return prorrataIVADefinitiva; }
            set { prorrataIVADefinitiva = value; }
        }

        private bool tieneRegimenEspecialIVA;

        public bool TieneRegimenEspecialIVA
        {
            get { return tieneRegimenEspecialIVA; }
            set { tieneRegimenEspecialIVA = value; }
        }

        /// <summary>
        /// IGIC counterpart of TieneIVA; the flags and ints through TieneRegimenEspecialIGIC mirror
        /// the IVA ones one for one.
        /// </summary>
        private bool tieneIGIC;

        public bool TieneIGIC
        {
            get { return tieneIGIC; }
            set { tieneIGIC = value; }
        }

        private bool tieneProrrataIGIC;

        public bool TieneProrrataIGIC
        {
            get { return tieneProrrataIGIC; }
            set { tieneProrrataIGIC = value; }
        }

        private bool tieneProrrataIGICGeneral;

        public bool TieneProrrataIGICGeneral
        {
            get { return tieneProrrataIGICGeneral; }
            set { tieneProrrataIGICGeneral = value; }
        }

        private bool tieneProrrataIGICEspecial;

        public bool TieneProrrataIGICEspecial
        {
            get { return tieneProrrataIGICEspecial; }
            set { tieneProrrataIGICEspecial = value; }
        }

        /// <summary>
        /// Whole-number IGIC prorrata, held separately from the IVA ints and from the decimal
        /// prorrata fields.
        /// </summary>
        private int prorrataIGICProvisional;

        public int ProrrataIGICProvisional
        {
            get { return prorrataIGICProvisional; }
            set { prorrataIGICProvisional = value; }
        }

        private int prorrataIGICDefinitiva;

        public int ProrrataIGICDefinitiva
        {
            get { return prorrataIGICDefinitiva; }
            set { prorrataIGICDefinitiva = value; }
        }

        private bool tieneRegimenEspecialIGIC;

        public bool TieneRegimenEspecialIGIC
        {
            get { return tieneRegimenEspecialIGIC; }
            set { tieneRegimenEspecialIGIC = value; }
        }

        /// <summary>
        /// Independent flag; setting it does not touch any ModeloAPresentar reference or filing
        /// option.
        /// </summary>
        private bool soloImpresos;

        public bool SoloImpresos
        {
            get { return soloImpresos; }
            set { soloImpresos = value; }
        }

        /// <summary>
        /// Decimal prorrata figures kept in addition to the per-tax int ones; nothing copies
        /// between them, so a caller that changes one set must update the other if both are used.
        /// </summary>
        private decimal prorrataProvisional;

        public decimal ProrrataProvisional
        {
            get { return prorrataProvisional; }
            set { prorrataProvisional = value; }
        }

        private decimal prorrataDefinitiva;

        public decimal ProrrataDefinitiva
        {
            get { return prorrataDefinitiva; }
            set { prorrataDefinitiva = value; }
        }

        /// <summary>
        /// Null bounds mean no insolvency period is recorded; the range is not checked against
        /// Desde1–Hasta2 or against FechaAutoDeclaracionConcursoAcreedores.
        /// </summary>
        private DateTime? concursoAcreedoresDesde;

        public DateTime? ConcursoAcreedoresDesde
        {
            get { return concursoAcreedoresDesde; }
            set { concursoAcreedoresDesde = value; }
        }

        private DateTime? concursoAcreedoresHasta;

        public DateTime? ConcursoAcreedoresHasta
        {
            get { return concursoAcreedoresHasta; }
            set { concursoAcreedoresHasta = value; }
        }

        /// <summary>
        /// Each ModeloXXX property is a separate reference that stays null until assigned; a null
        /// form has no APresentar or periodicity to read, so callers must test for null first.
        /// </summary>
        private ModeloAPresentar modelo111;

        public virtual ModeloAPresentar Modelo111
        {
            get { return modelo111; }
            set { modelo111 = value; }
        }

        private ModeloAPresentar modelo115;

        public virtual ModeloAPresentar Modelo115
        {
            get { return modelo115; }
            set { modelo115 = value; }
        }

        private ModeloAPresentar modelo123;

        public virtual ModeloAPresentar Modelo123
        {
            get { return modelo123; }
            set { modelo123 = value; }
        }

        private ModeloAPresentar modelo130;

        public virtual ModeloAPresentar Modelo130
        {
            get { return modelo130; }
            set { modelo130 = value; }
        }

        private ModeloAPresentar modelo131;

        public virtual ModeloAPresentar Modelo131
        {
            get { return modelo131; }
            set { modelo131 = value; }
        }

        private ModeloAPresentar modelo216;

        public virtual ModeloAPresentar Modelo216
        {
            get { return modelo216; }
            set { modelo216 = value; }
        }

        private ModeloAPresentar modelo202;

        public virtual ModeloAPresentar Modelo202
        {
            get { return modelo202; }
            set { modelo202 = value; }
        }

        private ModeloAPresentar modelo190;

        public virtual ModeloAPresentar Modelo190
        {
            get { return modelo190; }
            set { modelo190 = value; }
        }

        private ModeloAPresentar modelo180;

        public virtual ModeloAPresentar Modelo180
        {
            get { return modelo180; }
            set { modelo180 = value; }
        }

        private ModeloAPresentar modelo193;

        public virtual ModeloAPresentar Modelo193
        {
            get { return modelo193; }
            set { modelo193 = value; }
        }

        private ModeloAPresentar modelo296;

        public virtual ModeloAPresentar Modelo296
        {
            get { return modelo296; }
            set { modelo296 = value; }
        }

        private ModeloAPresentar modelo184;

        public virtual ModeloAPresentar Modelo184
        {
            get { return modelo184; }
            set { modelo184 = value; }
        }

        private ModeloAPresentar modelo140;

        public virtual ModeloAPresentar Modelo140
        {
            get { return modelo140; }
            set { modelo140 = value; }
        }

        /// <summary>
        /// Nothing stops two form properties from pointing at the same ModeloAPresentar instance,
        /// in which case a change through one shows through the other.
        /// </summary>
        private ModeloAPresentar modelo303;

        public virtual ModeloAPresentar Modelo303
        {
            get { return modelo303; }
            set { modelo303 = value; }
        }

        private ModeloAPresentar modelo322;

        public virtual ModeloAPresentar Modelo322
        {
            get { return modelo322; }
            set { modelo322 = value; }
        }

        private ModeloAPresentar modelo353;

        public virtual ModeloAPresentar Modelo353
        {
            get { return modelo353; }
            set { modelo353 = value; }
        }

        private ModeloAPresentar modelo349;

        public virtual ModeloAPresentar Modelo349
        {
            get { return modelo349; }
            set { modelo349 = value; }
        }

        private ModeloAPresentar modelo390;

        public virtual ModeloAPresentar Modelo390
        {
            get { return modelo390; }
            set { modelo390 = value; }
        }

        private ModeloAPresentar modelo347;

        public virtual ModeloAPresentar Modelo347
        {
            get { return modelo347; }
            set { modelo347 = value; }
        }

        private ModeloAPresentar modelo340;

        public virtual ModeloAPresentar Modelo340
        {
            get { return modelo340; }
            set { modelo340 = value; }
        }

        private ModeloAPresentar modelo420;

        public virtual ModeloAPresentar Modelo420
        {
            get { return modelo420; }
            set { modelo420 = value; }
        }

        private ModeloAPresentar modelo410;

        public virtual ModeloAPresentar Modelo410
        {
            get { return modelo410; }
            set { modelo410 = value; }
        }

        private ModeloAPresentar modelo411;

        public virtual ModeloAPresentar Modelo411
        {
            get { return modelo411; }
            set { modelo411 = value; }
        }

        private ModeloAPresentar modelo421;

        public virtual ModeloAPresentar Modelo421
        {
            get { return modelo421; }
            set { modelo421 = value; }
        }

        private ModeloAPresentar modelo425;

        public virtual ModeloAPresentar Modelo425
        {
            get { return modelo425; }
            set { modelo425 = value; }
        }

        private ModeloAPresentar modelo415;

        public virtual ModeloAPresentar Modelo415
        {
            get { return modelo415; }
            set { modelo415 = value; }
        }

        /// <summary>
        /// IVADiferido, IVALiquidacionACompensar and IVALiquidacionADevolver are independent flags,
        /// so the compensate and refund options can both be true; the IGIC trio below follows the
        /// same pattern.
        /// </summary>
        private bool ivaDiferido;

        public bool IVADiferido
        {
            get { return ivaDiferido; }
            set { ivaDiferido = value; }
        }

        private bool ivaLiquidacionACompensar;

        public bool IVALiquidacionACompensar
        {
            get { return ivaLiquidacionACompensar; }
            set { ivaLiquidacionACompensar = value; }
        }

        private bool ivaLiquidacionADevolver;

        public bool IVALiquidacionADevolver
        {
            get { return ivaLiquidacionADevolver; }
            set { ivaLiquidacionADevolver = value; }
        }

        /// <summary>
        /// IGIC copies of the three IVA liquidation flags, stored separately so each tax can be set
        /// on its own.
        /// </summary>
        private bool igicDiferido;

        public bool IGICDiferido
        {
            get { return igicDiferido; }
            set { igicDiferido = value; }
        }

        private bool igicLiquidacionACompensar;

        public bool IGICLiquidacionACompensar
        {
            get { return igicLiquidacionACompensar; }
            set { igicLiquidacionACompensar = value; }
        }

        private bool igicLiquidacionADevolver;

        public bool IGICLiquidacionADevolver
        {
            get { return igicLiquidacionADevolver; }
            set { igicLiquidacionADevolver = value; }
        }    

        /// <summary>
        /// These two options for form 130 live on the fiscal year, not on the Modelo130 object, so
        /// they keep their value even when Modelo130 is null or replaced.
        /// </summary>
        private bool modelo130PagosViviendaHabitual;

        public bool Modelo130PagosViviendaHabitual
        {
            get { return modelo130PagosViviendaHabitual; }
            set { modelo130PagosViviendaHabitual = value; }
        }

        private bool modelo130ReduccionArt110IRPF;

        public bool Modelo130ReduccionArt110IRPF
        {
            get { return modelo130ReduccionArt110IRPF; }
            set { modelo130ReduccionArt110IRPF = value; }
        }

        /// <summary>
        /// Taxation figures come in provisional and final pairs for the State and four territories;
        /// they are double, so sums of them may carry binary rounding, and nothing here checks that
        /// any set of them adds up to a total.
        /// </summary>
        private double tributacionEstadoProvisional;

        public double TributacionEstadoProvisional
        {
            get { return tributacionEstadoProvisional; }
            set { tributacionEstadoProvisional = value; }
        }

        private double tributacionEstadoDefinitivo;

        public double TributacionEstadoDefinitivo
        {
            get { return tributacionEstadoDefinitivo; }
            set { tributacionEstadoDefinitivo = value; }
        }

        private double tributacionAlavaProvisional;

        public double TributacionAlavaProvisional
        {
            get { return tributacionAlavaProvisional; }
            set { tributacionAlavaProvisional = value; }
        }

        private double tributacionAlavaDefinitivo;

        public double TributacionAlavaDefinitivo
        {
            get { return tributacionAlavaDefinitivo; }
            set { tributacionAlavaDefinitivo = value; }
        }

        /// <summary>
        /// Vizcaya pair, stored with the same provisional and final split as the other territories.
        /// </summary>
        private double tributacionVizcayaProvisional;

        public double TributacionVizcayaProvisional
        {
            get { return tributacionVizcayaProvisional; }
            set { tributacionVizcayaProvisional = value; }
        }

        private double tributacionVizcayaDefinitivo;

        public double TributacionVizcayaDefinitivo
        {
            get { return tributacionVizcayaDefinitivo; }
            set { tributacionVizcayaDefinitivo = value; }
        }

        private double tributacionGuipuzcoaProvisional;

        public double TributacionGuipuzcoaProvisional
        {
            get { return tributacionGuipuzcoaProvisional; }
            set { tributacionGuipuzcoaProvisional = value; }
        }

        private double tributacionGuipuzcoaDefinitivo;

        public double TributacionGuipuzcoaDefinitivo
        {
            get { return tributacionGuipuzcoaDefinitivo; }
            set { tributacionGuipuzcoaDefinitivo = value; }
        }

        /// <summary>
        /// Navarra pair, the last of the per-territory figures; defaults to 0 until set.
        /// </summary>
        private double tributacionNavarraProvisional;

        public double TributacionNavarraProvisional
        {
            get { return tributacionNavarraProvisional; }
            set { tributacionNavarraProvisional = value; }
        }

        private double tributacionNavarraDefinitivo;

        public double TributacionNavarraDefinitivo
        {
            get { return tributacionNavarraDefinitivo; }
            set { tributacionNavarraDefinitivo = value; }
        }

        /// <summary>
        /// Stored apart from ConcursoAcreedoresDesde and ConcursoAcreedoresHasta; null means no
        /// date recorded.
        /// </summary>
        private DateTime? fechaAutoDeclaracionConcursoAcreedores;

        public DateTime? FechaAutoDeclaracionConcursoAcreedores
        {
            get { return fechaAutoDeclaracionConcursoAcreedores; }
            set { fechaAutoDeclaracionConcursoAcreedores = value; }
        }

        /// <summary>
        /// Null until set; not tied to TieneProrrataIVAEspecial or TieneProrrataIGICEspecial, so it
        /// can exist while both are false.
        /// </summary>
        private DateTime? fechaInicioNuevaActividadDeProrrataEspecial;

        public DateTime? FechaInicioNuevaActividadDeProrrataEspecial
        {
            get { return fechaInicioNuevaActividadDeProrrataEspecial; }
            set { fechaInicioNuevaActividadDeProrrataEspecial = value; }
        }

        /// <summary>
        /// The four telematic options are separate flags with no rule limiting how many are true at
        /// once.
        /// </summary>
        private bool telematicaDomiciliacionBancaria;

        public bool TelematicaDomiciliacionBancaria
        {
            get { return telematicaDomiciliacionBancaria; }
            set { telematicaDomiciliacionBancaria = value; }
        }

        private bool telematicaIngreso;

        public bool TelematicaIngreso
        {
            get { return telematicaIngreso; }
            set { telematicaIngreso = value; }
        }

        private bool telematicaCuentaCorriente;

        public bool TelematicaCuentaCorriente
        {
            get { return telematicaCuentaCorriente; }
            set { telematicaCuentaCorriente = value; }
        }

        private bool telematicaPresentacion;

        public bool TelematicaPresentacion
        {
            get { return telematicaPresentacion; }
            set { telematicaPresentacion = value; }
        }

        /// <summary>
        /// Paper options sit beside the telematic ones; a caller can set paper and telematic flags
        /// together, so readers must choose which group applies.
        /// </summary>
        private bool papelEfectivo;

        public bool PapelEfectivo
        {
            get { return papelEfectivo; }
            set { papelEfectivo = value; }
        }

        private bool papelAdeudo;

        public bool PapelAdeudo
        {
            get { return papelAdeudo; }
            set { papelAdeudo = value; }
        }

        private bool papelPagoFraccionado;

        public bool PapelPagoFraccionado
        {
            get { return papelPagoFraccionado; }
            set { papelPagoFraccionado = value; }
        }

        /// <summary>
        /// Bank account for this fiscal year, null until assigned; like the other references it is
        /// virtual and is not validated against the company.
        /// </summary>
        private CuentaBanco cuentaBanco;
        
        public virtual CuentaBanco CuentaBanco
        {
            get { return this.cuentaBanco; }
            set { this.cuentaBanco = value; }
        }
        
    }
}
