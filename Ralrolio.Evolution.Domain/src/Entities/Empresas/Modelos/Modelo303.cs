/*
 * Holds the values of one filled-in form as plain mutable state: a set of boolean options, one
 * optional date and forty-six optional decimal amounts, each kept in a private field and exposed
 * through a property that reads or replaces it with no checks. No member derives one value from
 * another, so callers set every box they need themselves, and any rule linking the values has to
 * be enforced outside this class. A new instance starts with every flag false, the date null and
 * every amount null.
 */
namespace Ralrolio.Evolution.Domain.Entities.Empresas.Modelos
{
    using System;

    /// <summary>
    /// Inherits from Modelo; this class adds only the form-specific data listed below.
    /// </summary>
    public class Modelo303 : Modelo
    {
        /// <summary>
        /// Null means no date was recorded. Nothing here ties this date to
        /// HaDeclaradoEnConcursoDeAcreedores, so a date can be present while that flag is false,
        /// and the reverse.
        /// </summary>
        private DateTime? fechaAutoDeclaracionConcurso;
        /// <summary>
        /// Each flag starts false on a new instance and changes only through its property.
        /// </summary>
        private bool inscritoEnRegistroDevolucionMensual;
        private bool tributaExclusivoRegimenSimplificado;
        private bool esAutoliquidacionConjunta;
        private bool haDeclaradoEnConcursoDeAcreedores;
        private bool haOptadoRegimenEspecialCriterioCaja;
        private bool esDestinatarioDeOperaciones;
        /// <summary>
        /// OpcionProrrataEspecial and RevocacionDeOpcionProrrataEspecial are stored separately, and
        /// no code makes setting one clear the other.
        /// </summary>
        private bool opcionProrrataEspecial;
        private bool revocacionDeOpcionProrrataEspecial;
        /// <summary>
        /// EsPreconcursal and EsPostConcursal are independent booleans, so nothing here keeps them
        /// from being both true or both false.
        /// </summary>
        private bool esPreconcursal;
        private bool esPostConcursal;
        /// <summary>
        /// Each amount is a nullable decimal, so an empty box stays distinct from an entered zero.
        /// For example, after Campo01 = 0m it reads back as 0, while an untouched Campo01 reads
        /// back as null. No totals across boxes are computed in this class.
        /// </summary>
        private decimal? campo01;
        private decimal? campo02;
        private decimal? campo03;
        private decimal? campo04;
        private decimal? campo05;
        private decimal? campo06;
        private decimal? campo07;
        private decimal? campo08;
        private decimal? campo09;
        private decimal? campo10;
        private decimal? campo11;
        private decimal? campo12;
        private decimal? campo13;
        private decimal? campo14;
        private decimal? campo15;
        private decimal? campo16;
        private decimal? campo17;
        private decimal? campo18;
        private decimal? campo19;
        private decimal? campo20;
        private decimal? campo21;
        private decimal? campo22;
        private decimal? campo23;
        private decimal? campo24;
        private decimal? campo25;
        private decimal? campo26;
        private decimal? campo27;
        private decimal? campo28;
        private decimal? campo29;
        private decimal? campo30;
        private decimal? campo31;
        private decimal? campo32;
        private decimal? campo33;
        private decimal? campo34;
        private decimal? campo35;
        private decimal? campo36;
        private decimal? campo37;
        private decimal? campo38;
        private decimal? campo39;
        private decimal? campo40;
        private decimal? campo41;
        private decimal? campo42;
        private decimal? campo43;
        private decimal? campo44;
        private decimal? campo45;
        /// <summary>
        /// The numbered amounts run without gaps from campo01 to campo46 with two-digit names, so
        /// adding a box means adding both a field and a matching property.
        /// </summary>
        private decimal? campo46;

        /// <summary>
        /// protected internal limits construction to this assembly and to derived types. The empty
        /// body sets nothing, so the initial state is the field defaults.
        /// </summary>
        protected internal Modelo303()
        {
        }

        /// <summary>
        /// Every property from here on is a pass-through: the getter returns the backing field and
        /// the setter overwrites it, with no validation, rounding or change notification.
        /// </summary>
        public DateTime? FechaAutoDeclaracionConcurso { get => this.fechaAutoDeclaracionConcurso; set => this.fechaAutoDeclaracionConcurso = value; }

        public bool InscritoEnRegistroDevolucionMensual { get => this.inscritoEnRegistroDevolucionMensual; set => this.inscritoEnRegistroDevolucionMensual = value; }

        public bool TributaExclusivoRegimenSimplificado { get => this.tributaExclusivoRegimenSimplificado; set => this.tributaExclusivoRegimenSimplificado = value; }

        public bool EsAutoliquidacionConjunta { get => this.esAutoliquidacionConjunta; set => this.esAutoliquidacionConjunta = value; }

        public bool HaDeclaradoEnConcursoDeAcreedores { get => this.haDeclaradoEnConcursoDeAcreedores; set => this.haDeclaradoEnConcursoDeAcreedores = value; }

        public bool HaOptadoRegimenEspecialCriterioCaja { get => this.haOptadoRegimenEspecialCriterioCaja; set => this.haOptadoRegimenEspecialCriterioCaja = value; }

        public bool EsDestinatarioDeOperaciones { get => this.esDestinatarioDeOperaciones; set => this.esDestinatarioDeOperaciones = value; }

        public bool OpcionProrrataEspecial { get => this.opcionProrrataEspecial; set => this.opcionProrrataEspecial = value; }

        public bool RevocacionDeOpcionProrrataEspecial { get => this.revocacionDeOpcionProrrataEspecial; set => this.revocacionDeOpcionProrrataEspecial = value; }

        public bool EsPreconcursal { get => this.esPreconcursal; set => this.esPreconcursal = value; }

        public bool EsPostConcursal { get => this.esPostConcursal; set => this.esPostConcursal = value; }

        /// <summary>
        /// Assigning null clears an amount, and any other decimal is stored exactly as given.
        /// </summary>
        public decimal? Campo01 { get => this.campo01; set => this.campo01 = value; }

        public decimal? Campo02 { get => this.campo02; set => this.campo02 = value; }

        public decimal? Campo03 { get => this.campo03; set => this.campo03 = value; }

        public decimal? Campo04 { get => this.campo04; set => this.campo04 = value; }

        public decimal? Campo05 { get => this.campo05; set => this.campo05 = value; }

        public decimal? Campo06 { get => this.campo06; set => this.campo06 = value; }

        public decimal? Campo07 { get => this.campo07; set => this.campo07 = value; }

        public decimal? Campo08 { get => this.campo08; set => this.campo08 = value; }

        public decimal? Campo09 { get => this.campo09; set => this.campo09 = value; }

        public decimal? Campo10 { get => this.campo10; set => this.campo10 = value; }

        public decimal? Campo11 { get => this.campo11; set => this.campo11 = value; }

        public decimal? Campo12 { get => this.campo12; set => this.campo12 = value; }

        public decimal? Campo13 { get => this.campo13; set => this.campo13 = value; }

        public decimal? Campo14 { get => this.campo14; set => this.campo14 = value; }

        public decimal? Campo15 { get => this.campo15; set => this.campo15 = value; }

        public decimal? Campo16 { get => this.campo16; set => this.campo16 = value; }

        public decimal? Campo17 { get => this.campo17; set => this.campo17 = value; }

        public decimal? Campo18 { get => this.campo18; set => this.campo18 = value; }

        public decimal? Campo19 { get => this.campo19; set => this.campo19 = value; }

        public decimal? Campo20 { get => this.campo20; set => this.campo20 = value; }

        public decimal? Campo21 { get => this.campo21; set => this.campo21 = value; }

        public decimal? Campo22 { get => this.campo22; set => this.campo22 = value; }

        public decimal? Campo23 { get => this.campo23; set => this.campo23 = value; }

        public decimal? Campo24 { get => this.campo24; set => this.campo24 = value; }

        public decimal? Campo25 { get => this.campo25; set => this.campo25 = value; }

        public decimal? Campo26 { get => this.campo26; set => this.campo26 = value; }

        public decimal? Campo27 { get => this.campo27; set => this.campo27 = value; }

        public decimal? Campo28 { get => this.campo28; set => this.campo28 = value; }

        public decimal? Campo29 { get => this.campo29; set => this.campo29 = value; }

        public decimal? Campo30 { get => this.campo30; set => this.campo30 = value; }

        public decimal? Campo31 { get => this.campo31; set => this.campo31 = value; }

        public decimal? Campo32 { get => this.campo32; set => this.campo32 = value; }

        public decimal? Campo33 { get => this.campo33; set => this.campo33 = value; }

        public decimal? Campo34 { get => this.campo34; set => this.campo34 = value; }

        public decimal? Campo35 { get => this.campo35; set => this.campo35 = value; }

        public decimal? Campo36 { get => this.campo36; set => this.campo36 = value; }

        public decimal? Campo37 { get => this.campo37; set => this.campo37 = value; }

        public decimal? Campo38 { get => this.campo38; set => this.campo38 = value; }

        public decimal? Campo39 { get => this.campo39; set => this.campo39 = value; }

        public decimal? Campo40 { get => this.campo40; set => this.campo40 = value; }

        public decimal? Campo41 { get => this.campo41; set => this.campo41 = value; }

        public decimal? Campo42 { get => this.campo42; set => this.campo42 = value; }

        public decimal? Campo43 { get => this.campo43; set => this.campo43 = value; }

        public decimal? Campo44 { get => this.campo44; set => this.campo44 = value; }

        public decimal? Campo45 { get => this.campo45; set => this.campo45 = value; }

        public decimal? Campo46 { get => this.campo46; set => this.campo46 = value; }
    }
}
