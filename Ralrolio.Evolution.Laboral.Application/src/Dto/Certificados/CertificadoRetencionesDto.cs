/*
 * Holds the figures and identity data of a withholdings certificate as a plain property bag: the
 * payee and payer, work income split into groups of amount, withholdings, valuation and payments
 * on account, per-year detail slots, exempt amounts, and the place, signature and company contact
 * data. No amount is computed here. Every decimal starts at 0 and every string at null until a
 * caller fills it, so an unset amount cannot be told apart from a real zero. Only the day, month
 * and year properties derive a value, reading the system clock each time they are read.
 */
using System;
using Ralrolio.Core.Application.Dto;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    public class CertificadoRetencionesDto
    {
        //Datos del perceptor
        public string nifPerceptor { get; set; }

        public string nombreCompletoPerceptor { get; set; }

        //Datos del Pagador
        public string nifEntidad { get; set; }

        public string nombreCompletoEntidad { get; set; }

        //Rendimientos del Trabajo

        public decimal ImporteIntegroSatisfecho { get; set; }

        /// <summary>
        /// This field, ImporteIntegroSatisfecho above and the next three form a five-value group.
        /// The same shape repeats below once for each suffix, and the fields sharing a suffix
        /// belong together. Spellings vary between groups (IngresosACuenta versus IngresosACuentas,
        /// and RetencionesPRacticadas with a capital R), so any code that maps these properties by
        /// name must use each exact spelling.
        /// </summary>
        public decimal RetencionesPracticadas { get; set; }

        public decimal Valoracion { get; set; }

        public decimal IngresosACuentaEfectuados { get; set; }

        public decimal IngresosACuentasRepercutidos { get; set; }

        //Importes que no pudieron ser objeto de retencion en anteriores períodos

        public decimal ImporteIntegroSatisfechoILT { get; set; }

        public decimal RetencionesPracticadasILT { get; set; }

        public decimal ValoracionILT { get; set; }

        public decimal IngresosACuentasEfectuadosILT { get; set; }

        public decimal IngresosACuentasRepercutidosILT { get; set; }

        // Detalle Otros conceptos

        public decimal ImportePlanesDePensiones { get; set; }

        public decimal ImporteSegurosColectivos { get; set; }

        public decimal ImporteReduccionesArt18 { get; set; }

        public decimal ImporteGastosDeducibles { get; set; }

        /// <summary>
        /// EjercicioDeDevengo1 to 4 are nullable, so an unused slot can stay null while the amounts
        /// in that slot still read 0. Slot 1 pairs with ReduccionesLeyDelImpuesto, which has no
        /// number, while slots 2 to 4 use numbered names throughout.
        /// </summary>
        public int? EjercicioDeDevengo1 { get; set; }

        public decimal ImporteIntegroSatisfecho1 { get; set; }

        public decimal RetencionesPracticadas1 { get; set; }

        public decimal ReduccionesLeyDelImpuesto { get; set; }

        public decimal GastosDeduciblesLeyDelImpuesto1 { get; set; }

        public int? EjercicioDeDevengo2 { get; set; }

        public decimal ImporteIntegroSatisfecho2 { get; set; }

        public decimal RetencionesPracticadas2 { get; set; }

        public decimal ReduccionesLeyDelImpuesto2 { get; set; }

        public decimal GastosDeduciblesLeyDelImpuesto2 { get; set; }

        public int? EjercicioDeDevengo3 { get; set; }

        public decimal ImporteIntegroSatisfecho3 { get; set; }

        public decimal RetencionesPracticadas3 { get; set; }

        public decimal ReduccionesLeyDelImpuesto3 { get; set; }

        public decimal GastosDeduciblesLeyDelImpuesto3 { get; set; }

        public int? EjercicioDeDevengo4 { get; set; }

        public decimal ImporteIntegroSatisfecho4 { get; set; }

        public decimal RetencionesPracticadas4 { get; set; }

        public decimal ReduccionesLeyDelImpuesto4 { get; set; }

        public decimal GastosDeduciblesLeyDelImpuesto4 { get; set; }

        /// <summary>
        /// EjercicioDePercepcion and its 2 and 3 forms are decimal, unlike the nullable int devengo
        /// years, so an unused slot reads 0 rather than null. Each one pairs with the
        /// ImporteIntegroReintegrado and ReduccionesQueCorrespondieron of the same number, and the
        /// first set carries no number.
        /// </summary>
        public decimal EjercicioDePercepcion { get; set; }

        public decimal ImporteIntegroReintegrado { get; set; }

        public decimal ReduccionesQueCorrespondieron { get; set; }

        public decimal EjercicioDePercepcion2 { get; set; }

        public decimal ImporteIntegroReintegrado2 { get; set; }

        public decimal ReduccionesQueCorrespondieron2 { get; set; }

        public decimal EjercicioDePercepcion3 { get; set; }

        public decimal ImporteIntegroReintegrado3 { get; set; }

        public decimal ReduccionesQueCorrespondieron3 { get; set; }

        public decimal DietasExentas { get; set; }

        public decimal RentasExentasIRPF190 { get; set; }

        public decimal ImporteIntegroSatisfechoAP { get; set; }

        public decimal RetencionesPRacticadasAP { get; set; }

        public decimal ValoracionAP { get; set; }

        public decimal IngresosACuentaEfectuadosAP { get; set; }

        public decimal IngresosACuentaRepercutidosAP { get; set; }

        public decimal ImporteIntegroSatisfechoAAG { get; set; }

        public decimal RetencionesPRacticadasAAG { get; set; }

        public decimal ValoracionAAG { get; set; }

        public decimal IngresosACuentaEfectuadosAAG { get; set; }

        public decimal IngresosACuentaRepercutidosAAG { get; set; }

        public decimal ImporteIntegroSatisfechoAF { get; set; }

        public decimal RetencionesPRacticadasAF { get; set; }

        public decimal ValoracionAF { get; set; }

        public decimal IngresosACuentaEfectuadosAF { get; set; }

        public decimal IngresosACuentaRepercutidosAF { get; set; }

        public decimal ImporteIntegroSatisfechoArt95 { get; set; }

        public decimal RetencionesPRacticadasArt95 { get; set; }

        public decimal ValoracionArt95 { get; set; }

        public decimal IngresosACuentaEfectuadosArt95 { get; set; }

        public decimal IngresosACuentaRepercutidosArt95 { get; set; }

        public decimal ImporteIntegroSatisfechoArt75 { get; set; }

        public decimal RetencionesPRacticadasArt75 { get; set; }

        public decimal ValoracionArt75 { get; set; }

        public decimal IngresosACuentaEfectuadosArt75 { get; set; }

        public decimal IngresosACuentaRepercutidosArt75 { get; set; }

        public decimal ImporteIntegroSatisfechoSin { get; set; }

        public decimal RetencionesPracticadasSin { get; set; }

        public decimal ValoracionSin { get; set; }

        public decimal IngresosACuentaEfectuadosSin { get; set; }

        public decimal IngresosACuentaRepercutidosSin { get; set; }

        public decimal ImporteIntegroSatisfechoCon { get; set; }

        public decimal RetencionesPracticadasCon { get; set; }

        public decimal ValoracionCon { get; set; }

        public decimal IngresosACuentasEfectuadosCon { get; set; }

        public decimal IngresosACuentasRepercutidosCon { get; set; }

        /// <summary>
        /// This group has three values only: there is no withholdings field and no repercussion
        /// field, unlike the five-value groups above.
        /// </summary>
        public decimal Contraprestaciones { get; set; }

        public decimal ValoracionContraprestaciones { get; set; }

        public decimal IngresosACuentasEfectuadosContraprestaciones { get; set; }

        public decimal ImporteIntegroSatisfechoPatrimoniales { get; set; }

        public decimal RetencionesPracticadasPatrimoniales { get; set; }

        public decimal ValoracionPatrimoniales { get; set; }

        /// <summary>
        /// The last two fields of this group carry a 2 although no unnumbered set exists for this
        /// group, so its five values are tied together by the Patrimoniales stem, not by the
        /// number.
        /// </summary>
        public decimal IngresosACuentaEfectuadosPatrimoniales2 { get; set; }

        public decimal IngresosACuentaRepercutidosPatrimoniales2 { get; set; }

        public string Ciudad { get; set; }

        /// <summary>
        /// The day is not padded, so the fifth of the month reads "5". The value is taken from the
        /// clock when the property is read, not stored. With no setter, it cannot be assigned when
        /// the object is filled or deserialized.
        /// </summary>
        public string Dia { get { return DateTime.Now.Day.ToString(); } }

        /// <summary>
        /// Format MMMM gives the full month name in the current thread culture, so the text shown
        /// depends on that culture's settings.
        /// </summary>
        public string Mes { get { return DateTime.Today.ToString("MMMM"); } }

        /// <summary>
        /// The year is read from the clock at access time, so a certificate rendered later shows
        /// the year of rendering rather than the year of the amounts.
        /// </summary>
        public string Anyo { get { return DateTime.Now.Year.ToString(); } }

        public string Firma { get; set; }

        /// <summary>
        /// The company signature is held as a FileDto, separate from the Firma string above, and
        /// both start out null.
        /// </summary>
        public FileDto FirmaEmpresa { get; set; }

        /// <summary>
        /// Province of the worker, for the certificate.
        /// </summary>
        public string ProvinciaTrabajador { get; set; }

        /// <summary>
        /// Address of the company, for the certificate.
        /// </summary>
        public string DomicilioEmpresa { get; set; }

        /// <summary>
        /// Province of the company, for the certificate.
        /// </summary>
        public string ProvinciaEmpresa { get; set; }

        /// <summary>
        /// Telephone of the company, for the certificate.
        /// </summary>
        public string TelefonoEmpresa { get; set; }

        /// <summary>
        /// Dismissal or termination compensation of the year.
        /// </summary>
        public decimal IndemnizacionDespido { get; set; }
    }
}
