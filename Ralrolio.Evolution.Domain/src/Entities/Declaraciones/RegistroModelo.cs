/*
 * Holds one detail record of an annual withholding return as a flat bag of values. The values
 * cover amounts with their ILT counterparts, keys, family counts, address, loan data and pension
 * plan data. The class computes nothing: each value stays exactly as the caller sets it.
 * Non-nullable numbers start at 0 and flags start false. The nullable members start null, which
 * lets callers tell an unset value apart from a real zero.
 */
using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Declaraciones
{
    /// <summary>
    /// One detail line of an annual withholding return (perceptor, keys, amounts and personal
    /// data).
    /// </summary>
    public class RegistroModelo : Entity
    {
        /// <summary>
        /// Unlike most entities here, this constructor is public, so any code can create a record
        /// directly without a factory.
        /// </summary>
        public RegistroModelo()
        {
        }

        public int TipoRegistro { get; set; }

        public string NIF { get; set; }

        public string NombreCompleto { get; set; }

        public string CodigoTrabajador { get; set; }

        public string Mes { get; set; }

        public string TipoPercepcion { get; set; }

        /// <summary>
        /// Percepcion, Retenciones, Valoracion and the two IngresoACuenta amounts are non-nullable
        /// decimals. A missing amount is therefore stored as 0, not as null.
        /// </summary>
        public decimal Percepcion { get; set; }

        public decimal Retenciones { get; set; }

        public decimal Valoracion { get; set; }

        public decimal IngresoACuenta { get; set; }

        public decimal IngresoACuentaRepercutido { get; set; }

        public string Clave { get; set; }

        public string Subclave { get; set; }

        /// <summary>
        /// Each ILT amount mirrors one of the plain amounts above under the same name. The class
        /// keeps the two sets separate and never adds one to the other.
        /// </summary>
        public decimal ILTPercepcion { get; set; }

        public decimal ILTRetenciones { get; set; }

        public decimal ILTValoracion { get; set; }

        public decimal ILTIngresoACuenta { get; set; }

        public decimal ILTIngresoACuentaRepercutido { get; set; }

        public int TipoContrato { get; set; }

        public decimal ReduccionesAplicables { get; set; }

        public decimal GastosDeducibles { get; set; }

        public decimal PensionesCompensatorias { get; set; }

        public decimal AnualidadesPorAlimentos { get; set; }

        /// <summary>
        /// These three values are nullable. For example, a record with no AnyoNacimiento holds null
        /// rather than 0.
        /// </summary>
        public int? EjercicioDevengo { get; set; }

        public string NifRepresentante { get; set; }

        public string CodigoProvincia { get; set; }

        public int? AnyoNacimiento { get; set; }

        public int SituacionFamiliar { get; set; }

        public string NifConyuge { get; set; }

        public int Discapacidad { get; set; }

        public bool MovilidadGeografica { get; set; }

        public bool PrestamoVivienda { get; set; }

        public bool CeutaOMelilla { get; set; }

        /// <summary>
        /// Every descendant and ascendant count has an Entero twin. No code here derives one count
        /// from its twin, so callers must set both.
        /// </summary>
        public int DescendientesMenos3 { get; set; }

        public int DescendientesMenos3PorEntero { get; set; }

        public int DescendientesMas3 { get; set; }

        public int DescendientesMas3PorEntero { get; set; }

        public int DescendientesDisc33_65 { get; set; }

        public int DescendientesDisc33_65Entero { get; set; }

        public int DescendientesDisc33_65MovRed { get; set; }

        public int DescendientesDisc33_65MovRedEntero { get; set; }

        public int DescendientesDiscMas65 { get; set; }

        public int DescendientesDiscMas65Entero { get; set; }

        /// <summary>
        /// TotalDescendientes is stored, not summed from the counts above. If a caller sets three
        /// descendant counts of 1 but never sets this value, it still reads 0.
        /// </summary>
        public int TotalDescendientes { get; set; }

        public int AscendientesMenos75 { get; set; }

        public int AscendientesMenos75Entero { get; set; }

        public int AscendientesMas75 { get; set; }

        public int AscendientesMas75Entero { get; set; }

        public int AscendientesDisc33_65 { get; set; }

        public int AscendientesDisc33_65Entero { get; set; }

        public int AscendientesDisc33_65MovRed { get; set; }

        public int AscendientesDisc33_65MovRedEntero { get; set; }

        public int AscendientesDiscMas65 { get; set; }

        public int AscendientesDiscMas65Entero { get; set; }

        public int ComputoHijo1 { get; set; }

        public int ComputoHijo2 { get; set; }

        public int ComputoHijo3 { get; set; }

        /// <summary>
        /// A plain flag with no logic attached here, stored alongside the record's other data.
        /// </summary>
        public bool NoDeclarar { get; set; }

        public string FisicaJuridica { get; set; }

        public DateTime? FechaDevengo { get; set; }

        public string Naturaleza { get; set; }

        public decimal PorcentajeIRPF { get; set; }

        public string Domicilio { get; set; }

        public string ComplementoDomicilio { get; set; }

        public string Poblacion { get; set; }

        public string Provincia { get; set; }

        public string CodigoPostal { get; set; }

        public string CodigoPais { get; set; }

        public string NifPaisResidencia { get; set; }

        public DateTime? FechaNacimiento { get; set; }

        public string CiudadNacimiento { get; set; }

        public string CodigoPaisNacimiento { get; set; }

        public string PaisResidenciaFiscal { get; set; }

        public string Mediador { get; set; }

        /// <summary>
        /// Codigo is a nullable int here, while most other entities in the domain keep Codigo as a
        /// string.
        /// </summary>
        public int? Codigo { get; set; }

        public string CodigoEmisor { get; set; }

        public int? Pago { get; set; }

        public string TipoCodigo { get; set; }

        public string CodigoCuentaValores { get; set; }

        public string Pendiente { get; set; }

        /// <summary>
        /// The loan dates and amounts are all nullable, so records without a loan can leave them
        /// unset instead of zero.
        /// </summary>
        public DateTime? FechaInicioPrestamo { get; set; }

        public DateTime? FechaVencimientoPrestamo { get; set; }

        public decimal? RemuneracionPrestamista { get; set; }

        public decimal? Compensaciones { get; set; }

        public decimal? Garantias { get; set; }

        /// <summary>
        /// The contribution to a pension plan and the plan it goes to (form 345).
        /// </summary>
        public decimal ImportePlan { get; set; }

        /// <summary>
        /// The plan name, the registration numbers and the fund NIFs are free text with no format
        /// check in this class.
        /// </summary>
        public string DenominacionPlan { get; set; }

        public string NumeroRegistroFondoPension { get; set; }

        public string NifFondoPension { get; set; }

        public string NifRegistroFondoPension { get; set; }

        public string NifBeneficiarioPersonaDiscapacidad { get; set; }

        public bool ReintegroExcesoAportaciones { get; set; }

        public bool RendimientosNoSuperior60 { get; set; }
    }
}
