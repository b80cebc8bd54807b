/*
 * Entities that store the figures of one IRPF calculation for an IdFicha, Mes and ANYO as plain
 * properties, with descendant and ascendant rows in DatosCalculoDescendiente and
 * DatosCalculoAscendiente. OTROSGASTOS is the one value computed on read; no other property
 * derives from another here, so whatever fills the entity must set each one. The two Add methods
 * create their list on first use and return the same instance, so calls chain.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using System.Collections.Generic;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf
{
    /// <summary>
    /// Almacena los datos del descendiente a la hora de calcular el IRPF.
    /// </summary>
    public class DatosCalculoDescendiente : Entity
    {
        /// <summary>
        /// ANODES and ANOADOP are nullable, unlike ANOAS on DatosCalculoAscendiente, so a
        /// descendant row can be stored with neither year set.
        /// </summary>
        public int? ANODES { get; set; }

        public int? ANOADOP { get; set; }

        public bool POR_ENTERO { get; set; }

        public DISCAPACIDAD DISCADES { get; set; }

        public bool MOVILDES { get; set; }

		public int EDADES { get; set; }

        /// <summary>
        /// ENTERO is a decimal stored apart from the POR_ENTERO flag, and nothing in this class
        /// keeps the two consistent.
        /// </summary>
        public decimal ENTERO { get; set; }

    }

    /// <summary>
    /// Almacena los datos del ascendiente a la hora de calcular el IRPF.
    /// </summary>
    public class DatosCalculoAscendiente : Entity
    {
        /// <summary>
        /// ANOAS is a plain int, so an ascendant row always carries a year value, 0 if it was never
        /// set.
        /// </summary>
        public int ANOAS { get; set; }
        public decimal CONVIVENCIA { get; set; }

        public DISCAPACIDAD DISCAS { get; set; }

        public bool MOVILAS { get; set; }

        public int EDADAS { get; set; }
    }

    /// <summary>
    /// Datos del calculo del IRPF.
    /// </summary>
    public class DatosCalculoIRPF : Entity
    {
        /// <summary>
        /// Only derived types or code in the same assembly can create this. It sets no lists, so
        /// DESCENDIENTES, ASCENDIENTES and CausasRegularizacion all start null.
        /// </summary>
        protected internal DatosCalculoIRPF()
        { }

        public string Notas { get; set; }

        public DateTime FechaCreacion { get; set; }

        /// <summary>
        /// Stored as a plain int key rather than a Ficha reference like TrabajadorERE.Ficha.
        /// </summary>
        public int IdFicha { get; set; }

        /// <summary>
        /// Mes is not range-checked here; any int is accepted.
        /// </summary>
        public int Mes { get; set; }

        public int ANYO { get; set; }

        public decimal CuotaRetencionesCalculada { get; set; }

        public decimal BaseLiquidable { get; set; }

        /// <summary>
        /// Same element type as DatosIRPF.CausasAAplicar, but this class has no method that adds to
        /// it or enforces exclusivity between causes, and it stays null until assigned.
        /// </summary>
        public virtual IList<CausaRegularizacionImporteIrpfCalculado> CausasRegularizacion { get; set; }

        /// <summary>
        /// PorcentajeMinimoPactado is a non-nullable decimal here but decimal? on DatosIRPF, so a
        /// missing pacted percentage can only be stored as 0.
        /// </summary>
        public bool EsForzado { get; set; }
        public decimal PorcentajeMinimoPactado { get; set; }
        public decimal PorcentajeForzado { get; set; }

        public string NIF { get; set; }

        public int ANOPER { get; set; }
        public SITUACION_FAMILIAR SITUFAM { get; set; }
        public string NIFCON { get; set; }
        public bool DISCAPACITADO { get; set; }
        public DISCAPACIDAD DISCAPER { get; set; }
        public bool MOVILPER { get; set; }
        public SITUACION_LABORAL SITUPER { get; set; }
        /// <summary>
        /// CONTRATO is the only nullable enum in this group. SITUFAM, DISCAPER and SITUPER hold
        /// their zero value when unset.
        /// </summary>
        public TIPO_CONTRATO? CONTRATO { get; set; }
        public bool MOVIL { get; set; }
        public bool RESICEME { get; set; }

        /// <summary>
        /// Null until AddDescendiente or AddAscendiente runs or a list is assigned. Code that reads
        /// these lists directly must handle null.
        /// </summary>
        public virtual IList<DatosCalculoDescendiente> DESCENDIENTES { get; set; }
        public virtual IList<DatosCalculoAscendiente> ASCENDIENTES { get; set; }

        public decimal RETRIB { get; set; }
        public decimal IRREGULAR1 { get; set; }
        public decimal IRREGULAR2 { get; set; }
        public decimal COTIZACIONES { get; set; }
        public decimal GASTOSGEN { get; set; }
        public decimal INCREGASMOVIL { get; set; }
        public decimal INCREGASDISTRA { get; set; }
        /// <summary>
        /// Always the sum of the three gasto fields. The empty setter discards any value written,
        /// e.g. GASTOSGEN 2000, INCREGASMOVIL 2000 and INCREGASDISTRA 0 read back as 4000 whatever
        /// was assigned.
        /// </summary>
        public decimal OTROSGASTOS
        {
            get { return GASTOSGEN + INCREGASMOVIL + INCREGASDISTRA; }
            set { }
        }

        /// <summary>
        /// GASTOS is stored on its own and is not computed from OTROSGASTOS in this class.
        /// </summary>
        public decimal GASTOS { get; set; }
        public bool RENCEME { get; set; }
        public bool PRESVIV { get; set; }

        public decimal RNT { get; set; }
        public decimal RED20 { get; set; }
        public decimal RNTREDU { get; set; }
        public decimal PENSION { get; set; }
        public decimal HIJOS { get; set; }
        public decimal DESEM { get; set; }


        public decimal MINPER { get; set; }

        /// <summary>
        /// These names begin with an underscore because a C# identifier cannot start with a digit.
        /// </summary>
        public decimal _65PER { get; set; }
        public decimal _75PER { get; set; }
        public decimal MINCON { get; set; }
        public decimal MINDESG { get; set; }
        public decimal MINDES3 { get; set; }
        public decimal MINDES { get; set; }
        public decimal _65AS { get; set; }
        public decimal _75AS { get; set; }
        public decimal MINAS { get; set; }
        public decimal DISPER { get; set; }
        public decimal ASISPER { get; set; }
        public decimal MINDISC { get; set; }
        public decimal DISDES { get; set; }
        public decimal DISAS { get; set; }
        public decimal ASISDES { get; set; }
        public decimal ASISAS { get; set; }
        public decimal MDISDEAS { get; set; }
        public decimal MINDIS { get; set; }
        public decimal MINPERFA { get; set; }
        public decimal CONYUGE { get; set; }

        public decimal BASE { get; set; }
        public decimal ANUALIDADES { get; set; }
        public decimal CUOTA { get; set; }
        public decimal TIPO { get; set; }
        public decimal TIPOREG { get; set; }
        public decimal IMPORTE { get; set; }
        public bool REGULARIZACION { get; set; }
        public decimal PERCIBIDO { get; set; }
        public decimal RETENIDO { get; set; }
        public decimal RETRIBA { get; set; }
        public decimal IMPORTEA { get; set; }
        public bool RENCEMEA { get; set; }
        public decimal BASEA { get; set; }
        public decimal MINPERFAA { get; set; }
        public decimal TIPOA { get; set; }
        public bool MINORADO { get; set; }
        public decimal MINOPAGOA { get; set; }
        public decimal MINOPAGO { get; set; }

        /// <summary>
        /// Eleven independent flags. Nothing here syncs them with CausasRegularizacion or applies
        /// the Causa6 to Causa11 exclusivity that DatosIRPF enforces.
        /// </summary>
        public bool CAUSA1 { get; set; }
        public bool CAUSA2 { get; set; }
        public bool CAUSA3 { get; set; }
        public bool CAUSA4 { get; set; }
        public bool CAUSA5 { get; set; }
        public bool CAUSA6 { get; set; }
        public bool CAUSA7 { get; set; }
        public bool CAUSA8 { get; set; }
        public bool CAUSA9 { get; set; }
        public bool CAUSA10 { get; set; }
        public bool CAUSA11 { get; set; }

        /// <summary>
        /// These counts are int, while NUMDES3365 and the later NUMDES and NUMAS figures are
        /// decimal and can hold fractional values.
        /// </summary>
        public int NUMDES3 { get; set; }
        public int NUMDES3EN { get; set; }
        public int NUMDES325 { get; set; }
        public int NUMDES325EN { get; set; }

        /// <summary>
        /// Exactly three fixed DETALLE_COMPUTO_HIJO slots, not a list, so this class can hold at
        /// most three such entries.
        /// </summary>
        public DETALLE_COMPUTO_HIJO COMHIJO1 { get; set; }
        public DETALLE_COMPUTO_HIJO COMHIJO2 { get; set; }
        public DETALLE_COMPUTO_HIJO COMHIJO3 { get; set; }

        public int NUMDESMAS3 { get; set; }
        public int NUMDESMASEN { get; set; }
        public decimal NUMDES3365 { get; set; }
        public decimal NUMDES3365EN { get; set; }
        public decimal NUMDESMOV { get; set; }
        public decimal NUMDESMOVEN { get; set; }
        public decimal NUMDES65 { get; set; }
        public decimal NUMDES65EN { get; set; }

        /// <summary>
        /// Twelve nullable monthly amounts, so a month with no value (null) stays distinct from a
        /// month of 0.
        /// </summary>
        public decimal? SalarioEnero {get;set;}
	    public decimal? SalarioFebrero { get; set; }
	    public decimal? SalarioMarzo { get; set; }
	    public decimal? SalarioAbril { get; set; }
	    public decimal? SalarioMayo { get; set; }
	    public decimal? SalarioJunio { get; set; }
	    public decimal? SalarioJulio { get; set; }
	    public decimal? SalarioAgosto { get; set; }
	    public decimal? SalarioSeptiembre { get; set; }
	    public decimal? SalarioOctubre { get; set; }
	    public decimal? SalarioNoviembre { get; set; }
	    public decimal? SalarioDiciembre { get; set; }

        public decimal NUMAS { get; set; }
        public decimal NUMAS65A { get; set; }
        public decimal NUMAS65AEN { get; set; }
        public decimal NUMAS75A { get; set; }
        public decimal NUMAS75AEN { get; set; }
        public decimal NUMAS3365 { get; set; }
        public decimal NUMAS3365EN { get; set; }
        public decimal NUMASMOV { get; set; }
        public decimal NUMASMOVEN { get; set; }
        public decimal NUMAS65 { get; set; }
        public decimal NUMAS65EN { get; set; }
        /// <summary>
        /// NUMDES is an int, while the NUMAS counts above are decimal.
        /// </summary>
        public int NUMDES { get; set; }
        public decimal REDU { get; set; }
        public bool EXENTOS { get; set; }
        public decimal BASE1 { get; set; }
        public decimal BASE2 { get; set; }
        public decimal CUOTA1_1 { get; set; }
        public decimal CUOTA1_2 { get; set; }
        public decimal CUOTA1 { get; set; }
        public decimal CUOTA2 { get; set; }
        public decimal LIMITE { get; set; }
        public bool CEUMELI { get; set; }
        public decimal DIFERENCIAPOSITIVA { get; set; }
        public decimal DIFERENCIA { get; set; }
        public decimal IMPORTEREG { get; set; }
        public bool REVISAR { get; set; }
        public decimal INCREBASEMIN { get; set; }
        public decimal INCREIMPORTE { get; set; }

        /// <summary>
        /// Throws on null, creates DESCENDIENTES if it is still null, then appends without checking
        /// for duplicates and returns this for chaining.
        /// </summary>
        public DatosCalculoIRPF AddDescendiente(DatosCalculoDescendiente descendiente)
        {
            if (descendiente == null)
            {
                throw new ArgumentNullException("descendiente");
            }

            if (DESCENDIENTES == null)
            {
                DESCENDIENTES = new List<DatosCalculoDescendiente>();
            }

            DESCENDIENTES.Add(descendiente);

            return this;
        }

        /// <summary>
        /// Same steps as AddDescendiente, applied to ASCENDIENTES.
        /// </summary>
        public DatosCalculoIRPF AddAscendiente(DatosCalculoAscendiente ascendiente)
        {
            if (ascendiente == null)
            {
                throw new ArgumentNullException("ascendiente");
            }

            if (ASCENDIENTES == null)
            {
                ASCENDIENTES = new List<DatosCalculoAscendiente>();
            }

            ASCENDIENTES.Add(ascendiente);

            return this;
        }
    }
}
