/*
 * Holds one worker's accumulated income-tax amounts for a file (IdFicha), year and month, stored
 * as many nullable decimal buckets grouped by kind: ordinary pay, extra payments, sick leave,
 * current-year and four numbered groups of earlier arrears, in-kind pay, image rights and prizes.
 * The Get… and …Total methods each add up a fixed subset of those buckets through Safe() and
 * return a plain decimal. No method changes state, so they can be called in any order and give the
 * same result until a property is set. The start and end dates are read from the linked worker's
 * Fichas collection.
 */
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    /// <summary>
    /// Each instance is one accumulation row. The tax-form totals below choose different buckets
    /// from the same set of properties, so adding a bucket means deciding which of those sums it
    /// belongs in.
    /// </summary>
    public class AcumuladoIRPF : Entity
    {
        /// <summary>
        /// Both the navigation property and IdTrabajador hold the worker; nothing in this class
        /// keeps the two in step.
        /// </summary>
        [Clonable]
        public virtual Trabajador Trabajador { get; set; }
        public int IdTrabajador { get; set; }
        /// <summary>
        /// IdFicha selects which of the worker's Fichas the FechaAlta and FechaBaja lookups return;
        /// Anyo and Mes place the row in time.
        /// </summary>
        public int IdFicha { get; set; }
        public int Anyo { get; set; }
        public int Mes { get; set; }
        public int? IdOriginal { get; set; }

        public decimal? IRPF { get; set; }

        public decimal? DescuentosSeguridadSocial { get; set; }

        public decimal? ReduccionesIrregulares { get; set; }

        public decimal? Retribuciones { get; set; }

        public decimal? OtrasRetribuciones { get; set; }

        public decimal? Retenciones { get; set; }

        public decimal? ValoracionEnEspecie { get; set; }

        public decimal? IngresoACuentaEnEspecie { get; set; }

        public decimal? IngresoRepercutidoEnEspecie { get; set; }

        /// <summary>
        /// Read-only and not stored: every read computes it again from IngresoACuentaEnEspecie and
        /// IngresoRepercutidoEnEspecie, so changing either of those changes this value.
        /// </summary>
        public decimal? IngresoACuentaEnEspecieNoRepercutido
        {
            get
            {
                // Only the positive excess of paid-in-advance over passed-on amounts is returned;
                // 0 when nothing was passed on or it covers the advance. Example: 300 advance, 120
                // passed on gives 180; 300 and 350 gives 0.
                return this.IngresoRepercutidoEnEspecie.HasValue && this.IngresoACuentaEnEspecie.Safe() - this.IngresoRepercutidoEnEspecie.Safe() > 0 ? this.IngresoACuentaEnEspecie.Safe() - this.IngresoRepercutidoEnEspecie.Safe() : 0;
            }
        }

        /// <summary>
        /// The extra-payment, sick-leave (ILT) and arrears groups repeat the ordinary buckets with
        /// a prefix. The 111/216 totals take income and withholding from all of them, while the
        /// form 190 totals take only the extra-payment and current-year arrears groups.
        /// </summary>
        public decimal? PagasExtraPercepcionesDinerarias { get; set; }
        public decimal? PagasExtraRetencionesDinerarias { get; set; }
        public decimal? ILTPercepcionesDinerarias { get; set; }
        public decimal? ILTRetencionesDinerarias { get; set; }
        public decimal? ILTValoracionPercepcionesEnEspecie { get; set; }
        public decimal? ILTIngresosACuenta { get; set; }
        public decimal? ILTIngresosACuentaRepercutidos { get; set; }
        public decimal? AtrasosActualPercepcionesDinerarias { get; set; }
        public decimal? AtrasosActualRetencionesDinerarias { get; set; }
        public decimal? AtrasosActualDescuentoSegSocial { get; set; }
        public decimal? AtrasosActualValoracionEnEspecie { get; set; }
        public decimal? AtrasosActualIngresoACuenta { get; set; }
        /// <summary>
        /// The four numbered earlier-arrears groups each have the same five buckets. All four are
        /// summed in the 111/216, in-kind valuation and cash-advance totals, and none of them is in
        /// the form 190 totals or in GetGastosDeducibles.
        /// </summary>
        public decimal? AtrasosAnterior_1PercepcionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_1RetencionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_1DescuentoSegSocial { get; set; }
        public decimal? AtrasosAnterior_1ValoracionEnEspecie { get; set; }
        public decimal? AtrasosAnterior_1IngresoACuenta { get; set; }
        public decimal? AtrasosAnterior_2PercepcionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_2RetencionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_2DescuentoSegSocial { get; set; }
        public decimal? AtrasosAnterior_2ValoracionEnEspecie { get; set; }
        public decimal? AtrasosAnterior_2IngresoACuenta { get; set; }
        public decimal? AtrasosAnterior_3PercepcionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_3RetencionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_3DescuentoSegSocial { get; set; }
        public decimal? AtrasosAnterior_3ValoracionEnEspecie { get; set; }
        public decimal? AtrasosAnterior_3IngresoACuenta { get; set; }
        public decimal? AtrasosAnterior_4PercepcionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_4RetencionesDinerarias { get; set; }
        public decimal? AtrasosAnterior_4DescuentoSegSocial { get; set; }
        public decimal? AtrasosAnterior_4ValoracionEnEspecie { get; set; }
        public decimal? AtrasosAnterior_4IngresoACuenta { get; set; }
        /// <summary>
        /// From here down to EducacionCentrosAutorizados, the amounts are added only in
        /// GetTotalAcumulado and in no other total method of this class.
        /// </summary>
        public decimal? DietasGastosViajes { get; set; }
        public decimal? IndemnizacionDespido { get; set; }
        public decimal? AportacionEmpresaRD4392007 { get; set; }
        public decimal? OtrasRetribucionesImporte { get; set; }
        public decimal? PrimerCicloEducacionInfantil { get; set; }
        public decimal? EducacionCentrosAutorizados { get; set; }
        /// <summary>
        /// Marked [Clonable] like Trabajador, while the Contrato navigation further down has no
        /// such attribute. No code here links it to OtrasRetribucionesImporte.
        /// </summary>
        [Clonable]
        public virtual SubClavePercepcionIrpf OtrasRetribucionesImporteSubclaveClaveL { get; set; }
        public decimal? EnEspecie { get; set; }
        public decimal? AportacionEmpresaPlanesPensiones { get; set; }
        public decimal? AportaconEmpresaMutuaPreSoc { get; set; }
        public decimal? DerechosPasivosMutualidad { get; set; }
        /// <summary>
        /// DescuentosPrestamos is not summed in GetTotalAcumulado, although DescuentosEmbargos
        /// beside it is.
        /// </summary>
        public decimal? DescuentosPrestamos { get; set; }
        public decimal? DescuentosEmbargos { get; set; }
        /// <summary>
        /// The image-rights group holds cash amount, withholding, in-kind amount, in-kind advance
        /// and passed-on advance. CDImagenTotal and CDImagenRetencionTotal combine the first four.
        /// </summary>
        public decimal? CDImagen { get; set; }
        public decimal? RetenDImagen { get; set; }
        public decimal? CDImagenEnEspecie { get; set; }
        public decimal? ImgresoACuentaEnEspecie { get; set; }
        public decimal? IngresoRepercutidoCDImagenEnEspecie { get; set; }
        /// <summary>
        /// The prizes group has the same five-way split as image rights, but no dedicated total
        /// method here; its buckets are added only in GetTotalAcumulado.
        /// </summary>
        public decimal? Premios { get; set; }
        public decimal? RetenPremios { get; set; }
        public decimal? PremiosEnEspecie { get; set; }
        public decimal? PremiosImgresoACuentaEnEspecie { get; set; }
        public decimal? PremiosIngresoRepercutidoEnEspecie { get; set; }
        // Opciones

        public bool NoDeclarar111 { get; set; }
        /// <summary>
        /// Plain bools, so each flag is false on a new instance until set. None of the total
        /// methods in this class reads them.
        /// </summary>
        public bool NoDeclarar190 { get; set; }
        public bool NoDeclarar190Atraso_1 { get; set; }
        public bool NoDeclarar190Atraso_2 { get; set; }
        public bool NoDeclarar216 { get; set; }
        public bool NoDeclarar296 { get; set; }

        /// <summary>
        /// The contract is reached only through this navigation property, with no id property
        /// beside it. The duration fields are nullable and are not computed from the contract here.
        /// </summary>
        public virtual Contrato Contrato { get; set; }
        public int? DuracionContratoMeses { get; set; }
        public int? DuracionContratoDias { get; set; }
        public bool ContratoTiempoParcial { get; set; }

        /// <summary>
        /// The start and end of the worker's file (IdFicha) the amounts were accumulated under.
        /// </summary>
        public System.DateTime? FechaAlta
        {
            // Returns null when Trabajador is null or no ficha has Id equal to IdFicha. Each read
            // scans the collection again, so FechaAlta and FechaBaja do two separate lookups.
            get { return Trabajador?.Fichas.FirstOrDefault(f => f.Id == IdFicha)?.FechaInicio; }
        }

        public System.DateTime? FechaBaja
        {
            // Same lookup as FechaAlta, but returns FechaFin. It is null when the matching ficha
            // has no end date or when no ficha matches.
            get { return Trabajador?.Fichas.FirstOrDefault(f => f.Id == IdFicha)?.FechaFin; }
        }

        // funciones
        public decimal GetPercepcionesDinerariasTotalesModelo111_216()
        {
            // Forms 111 and 216 take every cash income bucket, including sick-leave pay and
            // arrears from the current year and up to four earlier years. Missing values count as
            // zero through Safe().
            return this.Retribuciones.Safe() +
                this.PagasExtraPercepcionesDinerarias.Safe() +
                this.ILTPercepcionesDinerarias.Safe() +
                this.AtrasosActualPercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_1PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_2PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_3PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_4PercepcionesDinerarias.Safe();
        }

        /// <summary>
        /// Example: Retenciones 150 and PagasExtraRetencionesDinerarias 30, with every other bucket
        /// null, gives 180.
        /// </summary>
        public decimal GetRetencionesDinerariasTotalesModelo111_216()
        {
            // Mirrors the income total above bucket for bucket, so withholdings pair with the same
            // income; a bucket added to one method must be added to the other.
            return this.Retenciones.Safe() +
                this.PagasExtraRetencionesDinerarias.Safe() +
                this.ILTRetencionesDinerarias.Safe() +
                this.AtrasosActualRetencionesDinerarias.Safe() +
                this.AtrasosAnterior_1RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_2RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_3RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_4RetencionesDinerarias.Safe();
        }

        /// <summary>
        /// Form 190 keeps only ordinary pay, extra payments and current-year arrears. Sick-leave
        /// pay and earlier-year arrears stay out, unlike the 111/216 total.
        /// </summary>
        public decimal GetPercepcionesDinerariasTotalesModelo190()
        {
            // Example: Retribuciones 1000, PagasExtra 200 and ILT 300 give 1200 here, but 1500
            // from GetPercepcionesDinerariasTotalesModelo111_216, because the ILT bucket is
            // skipped.
            return this.Retribuciones.Safe() +
                this.PagasExtraPercepcionesDinerarias.Safe() +
                this.AtrasosActualPercepcionesDinerarias.Safe();
        }

        /// <summary>
        /// Uses the same three buckets as the form 190 income total, so amounts and withholdings
        /// stay aligned.
        /// </summary>
        public decimal GetRetencionesDinerariasTotalesModelo190()
        {
            // Example: Retenciones 150, PagasExtra 30 and ILTRetenciones 45 give 180; the 45
            // counts only in the 111/216 withholding total.
            return this.Retenciones.Safe() +
                this.PagasExtraRetencionesDinerarias.Safe() +
                this.AtrasosActualRetencionesDinerarias.Safe();
        }



        /// <summary>
        /// Adds the ordinary, sick-leave and all arrears valuations of payment in kind; null
        /// buckets count as zero.
        /// </summary>
        public decimal GetValoracionPercepcionesEnEspecieTotal()
        {
            // EnEspecie, CDImagenEnEspecie and PremiosEnEspecie are not part of this total; image
            // rights and prizes in kind are summed elsewhere.
            return this.ValoracionEnEspecie.Safe() +
                this.ILTValoracionPercepcionesEnEspecie.Safe() +
                this.AtrasosActualValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_1ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_2ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_3ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_4ValoracionEnEspecie.Safe();
        }

        /// <summary>
        /// In-kind advance plus the cash advance buckets. IngresoACuentaEnEspecieNoRepercutido is
        /// not used here; the whole advance is counted.
        /// </summary>
        public decimal GetIngresoACuentaTotal()
        {
            // Example: IngresoACuentaEnEspecie 50 and ILTIngresosACuenta 20, with the arrears
            // advances null, gives 50 + 20 = 70.
            return this.IngresoACuentaEnEspecie.Safe() + GetIngresoACuentaDinerariaTotal();
        }
        /// <summary>
        /// Only the sick-leave and arrears advances fall in this total; the ordinary in-kind
        /// advance is added by the caller above.
        /// </summary>
        public decimal GetIngresoACuentaDinerariaTotal()
        {
            // ILTIngresosACuentaRepercutidos is not included here; it is counted in
            // GetIngresoACuentaRepercutidoTotal instead.
            return this.ILTIngresosACuenta.Safe() +
                this.AtrasosActualIngresoACuenta.Safe() +
                this.AtrasosAnterior_1IngresoACuenta.Safe() +
                this.AtrasosAnterior_2IngresoACuenta.Safe() +
                this.AtrasosAnterior_3IngresoACuenta.Safe() +
                this.AtrasosAnterior_4IngresoACuenta.Safe();
        }

        /// <summary>
        /// Cash plus in-kind image rights, for example 400 + 100 = 500. Withholding is kept apart
        /// in CDImagenRetencionTotal.
        /// </summary>
        public decimal CDImagenTotal()
        {
            return this.CDImagen.Safe() + this.CDImagenEnEspecie.Safe();
        }

        public decimal CDImagenRetencionTotal()
        {
            // Withholding on image rights joins cash withholding with the in-kind advance stored
            // in ImgresoACuentaEnEspecie.
            return this.RetenDImagen.Safe() + this.ImgresoACuentaEnEspecie.Safe();
        }

        /// <summary>
        /// Only the ordinary and sick-leave passed-on advances are added. The arrears groups have
        /// no passed-on bucket, and the image-rights and prizes passed-on amounts are not part of
        /// this sum.
        /// </summary>
        public decimal GetIngresoACuentaRepercutidoTotal()
        {
            return this.IngresoRepercutidoEnEspecie.Safe() + this.ILTIngresosACuentaRepercutidos.Safe();
        }

        /// <summary>
        /// Deductible expenses come to worker social-security contributions, mutual-society and
        /// passive-rights payments, plus current-year social-security arrears only. Earlier-year
        /// arrears deductions are left out.
        /// </summary>
        public decimal GetGastosDeducibles()
        {
            // Example: DescuentosSeguridadSocial 64 and AtrasosActualDescuentoSegSocial 10, with
            // the mutual-society and passive-rights amounts null, gives 74.
            return this.DescuentosSeguridadSocial.Safe() +
                this.AportaconEmpresaMutuaPreSoc.Safe() +
                this.DerechosPasivosMutualidad.Safe() +
                this.AtrasosActualDescuentoSegSocial.Safe();
        }

        /// <summary>
        /// Sum of nearly every stored amount, income and withholding mixed, so it is not a monetary
        /// figure. IngresoACuentaEnEspecie appears twice, and it is used here and not in the other
        /// total methods.
        /// </summary>
        public decimal GetTotalAcumulado()
        {
            // IRPF, OtrasRetribuciones, DescuentosPrestamos and ImgresoACuentaEnEspecie are not
            // among the summed terms. The IngresoACuentaEnEspecieNoRepercutido property is not
            // used either; the raw advance amounts are added instead.
            return this.DescuentosSeguridadSocial.Safe() +
                this.ReduccionesIrregulares.Safe() +
                this.Retribuciones.Safe() +
                this.Retenciones.Safe() +
                this.ValoracionEnEspecie.Safe() +
                this.IngresoACuentaEnEspecie.Safe() +
                this.IngresoRepercutidoEnEspecie.Safe() +
                this.PagasExtraPercepcionesDinerarias.Safe() +
                this.PagasExtraRetencionesDinerarias.Safe() +
                this.ILTPercepcionesDinerarias.Safe() +
                this.ILTRetencionesDinerarias.Safe() +
                this.ILTValoracionPercepcionesEnEspecie.Safe() +
                this.ILTIngresosACuenta.Safe() +
                this.ILTIngresosACuentaRepercutidos.Safe() +
                this.AtrasosActualPercepcionesDinerarias.Safe() +
                this.AtrasosActualRetencionesDinerarias.Safe() +
                this.AtrasosActualDescuentoSegSocial.Safe() +
                this.AtrasosActualValoracionEnEspecie.Safe() +
                this.AtrasosActualIngresoACuenta.Safe() +
                this.AtrasosAnterior_1PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_1RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_1DescuentoSegSocial.Safe() +
                this.AtrasosAnterior_1ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_1IngresoACuenta.Safe() +
                this.AtrasosAnterior_2PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_2RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_2DescuentoSegSocial.Safe() +
                this.AtrasosAnterior_2ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_2IngresoACuenta.Safe() +
                this.AtrasosAnterior_3PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_3RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_3DescuentoSegSocial.Safe() +
                this.AtrasosAnterior_3ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_3IngresoACuenta.Safe() +
                this.AtrasosAnterior_4PercepcionesDinerarias.Safe() +
                this.AtrasosAnterior_4RetencionesDinerarias.Safe() +
                this.AtrasosAnterior_4DescuentoSegSocial.Safe() +
                this.AtrasosAnterior_4ValoracionEnEspecie.Safe() +
                this.AtrasosAnterior_4IngresoACuenta.Safe() +
                this.DietasGastosViajes.Safe() +
                this.IndemnizacionDespido.Safe() +
                this.AportacionEmpresaRD4392007.Safe() +
                this.PrimerCicloEducacionInfantil.Safe() +
                this.EducacionCentrosAutorizados.Safe() +
                this.OtrasRetribucionesImporte.Safe() +
                this.EnEspecie.Safe() +
                this.AportacionEmpresaPlanesPensiones.Safe() +
                this.AportaconEmpresaMutuaPreSoc.Safe() +
                this.DerechosPasivosMutualidad.Safe() +
                this.DescuentosEmbargos.Safe() +
                this.CDImagen.Safe() +
                this.RetenDImagen.Safe() +
                this.CDImagenEnEspecie.Safe() +
                this.IngresoACuentaEnEspecie.Safe() +
                this.IngresoRepercutidoCDImagenEnEspecie.Safe() +
                this.Premios.Safe() +
                this.PremiosEnEspecie.Safe() +
                this.RetenPremios.Safe() +
                this.PremiosImgresoACuentaEnEspecie.Safe() +
                this.PremiosIngresoRepercutidoEnEspecie.Safe();
        }

    }
}
